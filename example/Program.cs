// The host's part, in short: creates the add-on as the host does and offers each of its jobs from
// the command line.
using System;
using System.Diagnostics;
using System.IO;
using RemoteDesktopManager.AddOn;
using RemoteDesktopManager.AddOn.SecureFXAddOn;

namespace Example
{
    internal static class Program
    {
        private static int Main(string[] args)
        {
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
                    Console.WriteLine("Installation path: " + AddOnServices.GetInstallationPath(addOn.Name));
                    return 0;
                case "connect":
                    if (args.Length > 2)
                    {
                        AddOnServices.SetInstallationPath(addOn.Name, args[2]);
                    }

                    Process process = addOn.ConnectExternal(File.ReadAllText(args[1]));

                    Console.WriteLine(process == null
                        ? "Nothing was started."
                        : "Started process " + process.Id + " with arguments: " + process.StartInfo.Arguments);
                    return process == null ? 1 : 0;
                case "opened":
                    Process[] processes = addOn.GetOpenedConnections();

                    foreach (Process opened in processes)
                    {
                        Console.WriteLine(opened.Id + " " + opened.ProcessName);
                    }

                    if (processes.Length == 0)
                    {
                        Console.WriteLine("No opened connections.");
                    }
                    return 0;
                case "host":
                    Console.WriteLine(addOn.GetHost(File.ReadAllText(args[1])) ?? "No host name.");
                    return 0;
                default:
                    Console.Error.WriteLine("usage: Example.exe info | connect ENTRY.xml [FOLDER] | opened | host ENTRY.xml");
                    return 2;
            }
        }
    }
}
