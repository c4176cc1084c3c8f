// The host's part, in short: creates the add-on as the host does and offers each of its jobs from
// the command line.
using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using RemoteDesktopManager.AddOn;
using RemoteDesktopManager.AddOn.SecureFXAddOn;

namespace Example
{
    internal static class Program
    {
        [STAThread]
        private static int Main(string[] args)
        {
            // With no arguments the command is empty and falls to the default branch, so running
            // the program bare prints the usage and exits with 2.
            string command = args.Length > 0 ? args[0] : string.Empty;
            SecureFXAddOn addOn = new SecureFXAddOn();

            switch (command)
            {
                case "info":
                    Console.WriteLine("Name: " + addOn.Name);
                    Console.WriteLine("Id: " + addOn.AddOnID);
                    Console.WriteLine("Description: " + addOn.AddOnDescription);
                    Console.WriteLine("Version: " + addOn.AddOnVersion);
                    Console.WriteLine("Category: " + addOn.ConnectionCategory);
                    Console.WriteLine("Pre-connect: " + addOn.SupportPreConnect);
                    Console.WriteLine("Small image: " + addOn.SmallImage.Width + "x" + addOn.SmallImage.Height);
                    Console.WriteLine("Large image: " + addOn.LargeImage.Width + "x" + addOn.LargeImage.Height);
                    // No path is set in this branch, so the stub gives back the directory
                    // registered under the add-on's Name, or null when nothing was registered.
                    Console.WriteLine("Installation path: " + AddOnServices.GetInstallationPath(addOn.Name));
                    return 0;
                case "connect":
                    // An optional third argument stands for the folder a user configures in the
                    // host's options. It overrides the registered default for this run only, since
                    // the stub keeps paths in memory.
                    if (args.Length > 2)
                    {
                        AddOnServices.SetInstallationPath(addOn.Name, args[2]);
                    }

                    // The entry file's whole text is passed to the add-on as the connection
                    // parameters.
                    Process process = addOn.ConnectExternal(File.ReadAllText(args[1]));

                    Console.WriteLine(process == null
                        ? "Nothing was started."
                        : "Started process " + process.Id + " with arguments: " + process.StartInfo.Arguments);
                    // A null process, where the add-on started nothing, gives exit code 1.
                    return process == null ? 1 : 0;
                case "opened":
                    Process[] processes = addOn.GetOpenedConnections();

                    foreach (Process opened in processes)
                    {
                        Console.WriteLine(opened.Id + " " + opened.ProcessName);
                    }

                    // When the add-on reports no connections, this message is printed so the
                    // output is not blank.
                    if (processes.Length == 0)
                    {
                        Console.WriteLine("No opened connections.");
                    }
                    return 0;
                case "host":
                    // A null host name is printed as a fixed message rather than as an empty line.
                    Console.WriteLine(addOn.GetHost(File.ReadAllText(args[1])) ?? "No host name.");
                    return 0;
                case "edit":
                    // The path may name a file that does not exist yet; Edit then opens the editor
                    // in Add mode and creates the file on OK.
                    return Edit(addOn.CreateEditor(), args[1]);
                default:
                    Console.Error.WriteLine("usage: Example.exe info | connect ENTRY.xml [FOLDER] | opened | host ENTRY.xml | edit ENTRY.xml");
                    return 2;
            }
        }

        /// <summary>
        /// The host's entry dialog: the add-on's editor with OK and Cancel; OK saves only what the
        /// editor accepts.
        /// </summary>
        private static int Edit(ISessionEditorUserControl editor, string path)
        {
            // The editor interface has no UI members, so it is cast to Control to be placed in the
            // form; an editor that is not a Control throws InvalidCastException here.
            Control control = (Control)editor;
            Button butOK = new Button { Text = "OK", Dock = DockStyle.Right };
            // Only Cancel closes the form by itself, through its DialogResult. OK has none, so the
            // form stays open until the click handler decides.
            Button butCancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Dock = DockStyle.Right };
            Panel panButtons = new Panel { Dock = DockStyle.Bottom, Height = 30, Padding = new Padding(4) };
            // The client area adds the 30-pixel button panel below the editor's own height, so the
            // editor keeps its designed size.
            Form form = new Form { Text = "Session entry", ClientSize = new System.Drawing.Size(control.Width, control.Height + 30), CancelButton = butCancel };

            // An existing file is loaded in Edit mode with its text; otherwise the editor starts
            // empty in Add mode with null XML.
            if (File.Exists(path))
            {
                editor.LoadInControls(File.ReadAllText(path), SessionAddOnEditMode.Edit);
            }
            else
            {
                editor.LoadInControls(null, SessionAddOnEditMode.Add);
            }

            butOK.Click += delegate
            {
                // When the editor refuses its values, nothing is written and the dialog stays open
                // for corrections.
                if (editor.CanSaveFromControls())
                {
                    File.WriteAllText(path, editor.SaveFromControls());
                    Console.WriteLine("Saved " + editor.DefaultName);
                    // Setting DialogResult on the modal form closes it and makes ShowDialog return
                    // OK.
                    form.DialogResult = DialogResult.OK;
                }
            };

            control.Dock = DockStyle.Fill;
            panButtons.Controls.Add(butOK);
            panButtons.Controls.Add(butCancel);
            // The Fill control is added before the bottom panel. Windows Forms docks the
            // later-added panel first, so the editor fills only the space above the buttons.
            form.Controls.Add(control);
            form.Controls.Add(panButtons);

            // Exit code 0 means an entry was saved; cancelling or closing the window gives 1.
            return form.ShowDialog() == DialogResult.OK ? 0 : 1;
        }
    }
}
