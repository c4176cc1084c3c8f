/*
 * Each test loads an entry into the editor as XML built from SecureFXConfiguration and works its
 * controls by name, as a user would. It then reads the result back through SaveFromControls and
 * FromXml. The tests cover what a load and save keeps or normalises, which entries
 * CanSaveFromControls refuses, and picking a session from the shared folder's Sessions tree in the
 * picker dialog. The picker cannot be clicked directly while it is open, so a Windows Forms timer
 * finds the open picker and accepts a row.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using RemoteDesktopManager.AddOn;
using RemoteDesktopManager.AddOn.SecureFXAddOn;
using Xunit;

namespace SecureFXTests
{
    /// <summary>
    /// Drives the editor from CreateEditor() in a shown window, as the host's entry dialog holds it.
    /// </summary>
    public class SecureFXEditorTests : IDisposable
    {
        private readonly Form form = new Form();
        private readonly ISessionEditorUserControl editor = new SecureFXAddOn().CreateEditor();

        public SecureFXEditorTests()
        {
            form.Controls.Add((Control)editor);
            // Showing the form makes the controls visible, which PerformClick on buttons and radio
            // buttons needs; on a hidden form those clicks do nothing.
            form.Show();
        }

        public void Dispose()
        {
            form.Dispose();
        }

        private void Load(SecureFXConfiguration configuration, SessionAddOnEditMode mode)
        {
            editor.LoadInControls(configuration.ToXml(), mode);
        }

        private SecureFXConfiguration Save()
        {
            return SecureFXConfiguration.FromXml(editor.SaveFromControls());
        }

        private T Find<T>(string name) where T : Control
        {
            // The search goes through all nested controls. Single throws when the name is missing
            // or used twice, so a renamed control fails the test at once.
            return (T)((Control)editor).Controls.Find(name, true).Single();
        }

        [Fact]
        public void EditorSavesTheEntryItLoaded()
        {
            Load(new SecureFXConfiguration
            {
                SharedSessionsDirectory = "C:\\Cfg\\",
                SessionName = "Prod/web01",
                OtherParameters = "-x 1",
                NewTab = false
            }, SessionAddOnEditMode.Edit);

            SecureFXConfiguration saved = Save();

            // The loaded folder "C:\Cfg\" comes back as "C:\Cfg", without its trailing backslash.
            Assert.Equal("C:\\Cfg", saved.SharedSessionsDirectory);
            Assert.Equal("Prod/web01", saved.SessionName);
            Assert.Equal("-x 1", saved.OtherParameters);
            Assert.False(saved.NewTab);
            // The default name is the last segment of the session path: "Prod/web01" gives
            // "web01".
            Assert.Equal("web01", editor.DefaultName);

            // Switching to a local session clears the shared folder on the next save.
            Find<RadioButton>("rbLocalSession").PerformClick();

            Assert.Equal(string.Empty, Save().SharedSessionsDirectory);
        }

        [Fact]
        public void EditorRefusesAnEntryWithoutNameOrSharedFolder()
        {
            Load(new SecureFXConfiguration(), SessionAddOnEditMode.Add);
            // A new, empty entry cannot be saved.
            Assert.False(editor.CanSaveFromControls());

            Load(new SecureFXConfiguration { SessionName = "web01" }, SessionAddOnEditMode.Edit);
            // A shared session with no folder is refused even though it has a name.
            Find<RadioButton>("rbSharedSession").PerformClick();
            Assert.False(editor.CanSaveFromControls());

            Load(new SecureFXConfiguration(), SessionAddOnEditMode.Edit);
            // The same empty entry passes in Edit mode, so the test expects the check on an empty
            // entry to depend on the mode it was loaded in.
            Assert.True(editor.CanSaveFromControls());
        }

        [Fact]
        public void SessionButtonPicksASessionFromTheFolder()
        {
            string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            string sessions = Path.Combine(folder, "Sessions");

            Directory.CreateDirectory(Path.Combine(sessions, "Prod"));
            // Only a.ini and Prod/web01.ini are expected in the picker; Default.ini,
            // __FolderData__.ini and the .txt file must be left out. Names are shown relative to
            // Sessions, with "/" and no extension.
            foreach (string file in new[] { "a.ini", "Prod/web01.ini", "Default.ini", "__FolderData__.ini", "notes.txt" })
            {
                File.WriteAllText(Path.Combine(sessions, file), string.Empty);
            }

            string[] listed = null;
            Timer timer = new Timer { Interval = 100 };

            // Accepts the picker through its own OK once it is open, on the row of Prod/web01.
            timer.Tick += delegate
            {
                FrmSelectSession picker = Application.OpenForms.OfType<FrmSelectSession>().FirstOrDefault();

                // The picker's grid gets its rows only once its table is bound on load, so earlier
                // ticks return and wait for the next one.
                if (picker == null || picker.DataGridView.Rows.Count == 0)
                {
                    return;
                }

                timer.Stop();
                DataGridViewRow[] rows = picker.DataGridView.Rows.Cast<DataGridViewRow>().ToArray();
                // Ordinal order puts "Prod/web01" before "a", since 'P' comes before 'a' by
                // character code.
                listed = rows.Select(row => row.Cells[0].Value.ToString()).OrderBy(name => name, StringComparer.Ordinal).ToArray();
                picker.DataGridView.CurrentCell = rows.Single(row => row.Cells[0].Value.ToString() == "Prod/web01").Cells[0];
                // The accept button closes the picker as a user's OK would, after the current cell
                // has moved to the wanted row.
                picker.AcceptButton.PerformClick();
            };

            try
            {
                Load(new SecureFXConfiguration { SharedSessionsDirectory = folder }, SessionAddOnEditMode.Edit);
                timer.Start();
                // The assertions below rely on this click returning only after the timer has found
                // and accepted the picker.
                Find<Button>("butSelectSession").PerformClick();
            }
            finally
            {
                // The timer stops only on a tick that finds the picker, so it is disposed here
                // even when the picker never appeared, along with the temporary folder.
                timer.Dispose();
                Directory.Delete(folder, true);
            }

            Assert.Equal(new[] { "Prod/web01", "a" }, listed);
            // The row accepted in the picker becomes the entry's session name.
            Assert.Equal("Prod/web01", Save().SessionName);
        }
    }
}
