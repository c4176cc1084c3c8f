/*
 * Presents a settings panel for choosing between a local and a shared session folder, and for
 * picking a session name from the `.ini` files found under that folder's `Sessions` subfolder. The
 * host editor calls `LoadInControls` to fill the controls and `CanSaveFromControls` to validate
 * them, then calls `SaveFromControls` to copy them back into a `SecureFXConfiguration`. An empty
 * `SharedSessionsDirectory` is what marks a local session, both when loading and when saving. The
 * two "..." buttons open a folder browser and a session picker. Changing the folder or switching
 * the radio buttons clears the session name, because a name only means something relative to one
 * folder.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace RemoteDesktopManager.AddOn.SecureFXAddOn
{
    public class FreSecureFXConfiguration : UserControl
    {
        /// <summary>
        /// Owns the tooltip and is disposed in `Dispose`.
        /// </summary>
        private IContainer components;
        private FolderBrowserDialog folderBrowserDialog;
        private Button butSelectConfigPath;
        private TextBox txtSharedSessionsDirectory;
        private Label lblSharedConfigFolder;
        private RadioButton rbSharedSession;
        private RadioButton rbLocalSession;
        private Label lblSession;
        /// <summary>
        /// Shows the full session name over the session box, so long relative names stay readable.
        /// </summary>
        private ToolTip toolTip;
        private TextBox txtSessionName;
        private Button butSelectSession;

        public FreSecureFXConfiguration()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Drops any subfolder part of the chosen session, e.g. `Lab\host1` gives `host1`.
        /// </summary>
        public string DefaultName
        {
            get
            {
                return Path.GetFileName(txtSessionName.Text);
            }
        }

        /// <summary>
        /// Set by `LoadInControls`; only `CanSaveFromControls` reads it.
        /// </summary>
        private SessionAddOnEditMode Mode
        {
            get;
            set;
        }

        /// <summary>
        /// Stops at the first failed rule, shows its message and returns false. A blank session
        /// name is accepted when editing, but not when adding. A blank folder only fails when the
        /// shared option is selected.
        /// </summary>
        public bool CanSaveFromControls()
        {
            if (String.IsNullOrEmpty(txtSessionName.Text) && Mode == SessionAddOnEditMode.Add)
            {
                AddOnServices.ShowValidationMessage(Resources.MsgSessionNameRequired);
                return false;
            }

            if (String.IsNullOrEmpty(txtSharedSessionsDirectory.Text) && rbSharedSession.Checked)
            {
                AddOnServices.ShowValidationMessage(Resources.MsgSharedSessionFolderRequired);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Turns off column auto-generation so the bound `DataTable` column is not added a second
        /// time. Clears any existing columns so a repeated call still leaves exactly one
        /// `SessionName` column. The width of 2000 lets that column span the grid.
        /// </summary>
        public void InitializeSessionDataGridView(DataGridView dataGridView)
        {
            DataGridViewTextBoxColumn sessionNameColumn = new DataGridViewTextBoxColumn();

            sessionNameColumn.Name = "SessionName";
            sessionNameColumn.HeaderText = Resources.ChooseSessionName;
            sessionNameColumn.DataPropertyName = "SessionName";
            sessionNameColumn.Width = 2000;

            dataGridView.AutoGenerateColumns = false;
            dataGridView.Columns.Clear();
            dataGridView.Columns.Add(sessionNameColumn);
            dataGridView.MultiSelect = false;
        }


        /// <summary>
        /// The radio buttons are set before `SetControlStates`, because that method derives the
        /// enabled state of the folder controls from `rbLocalSession`.
        /// </summary>
        public void LoadInControls(SecureFXConfiguration configuration, SessionAddOnEditMode mode)
        {
            rbLocalSession.Checked = String.IsNullOrEmpty(configuration.SharedSessionsDirectory);
            rbSharedSession.Checked = !String.IsNullOrEmpty(configuration.SharedSessionsDirectory);
            txtSharedSessionsDirectory.Text = configuration.SharedSessionsDirectory;
            Mode = mode;
            SetControlStates();
            txtSessionName.Text = configuration.SessionName;
        }

        /// <summary>
        /// Always returns true. Validation belongs to `CanSaveFromControls`, which should be called
        /// first.
        /// </summary>
        public bool SaveFromControls(SecureFXConfiguration configuration)
        {
            configuration.SessionName = txtSessionName.Text;

            if (rbSharedSession.Checked)
            {
                configuration.SharedSessionsDirectory = txtSharedSessionsDirectory.Text;

                // Removes a single trailing backslash, e.g. `D:\cfg\` becomes `D:\cfg`; a second
                // trailing backslash would remain.
                if (configuration.SharedSessionsDirectory.EndsWith("\\"))
                {
                    configuration.SharedSessionsDirectory = configuration.SharedSessionsDirectory.Remove(configuration.SharedSessionsDirectory.Length - 1);
                }
            }
            else
            {
                // Storing empty rather than the typed path is what lets `LoadInControls` and
                // `GetHost` treat this configuration as local.
                configuration.SharedSessionsDirectory = String.Empty;
            }

            return true;
        }

        /// <summary>
        /// The folder box, its label and its browse button are enabled only while the shared option
        /// is chosen.
        /// </summary>
        public void SetControlStates()
        {
            if (rbLocalSession.Checked)
            {
                txtSharedSessionsDirectory.Enabled = false;
                lblSharedConfigFolder.Enabled = false;
                butSelectConfigPath.Enabled = false;
            }
            else
            {
                txtSharedSessionsDirectory.Enabled = true;
                lblSharedConfigFolder.Enabled = true;
                butSelectConfigPath.Enabled = true;
            }
        }

        /// <summary>
        /// Lets the filters below call `ToUpper` on `Path` results without a null check.
        /// </summary>
        private static string NullToEmpty(string value)
        {
            if (value == null)
            {
                return String.Empty;
            }

            return value;
        }

        /// <summary>
        /// Returns session names relative to `&lt;directory&gt;\Sessions`, without the `.ini`
        /// extension. A blank directory, or one with no `Sessions` subfolder, gives an empty list
        /// rather than null.
        /// </summary>
        private IEnumerable<string> GetSessionFiles(string directory)
        {
            if (String.IsNullOrEmpty(directory))
            {
                return new List<string>();
            }

            directory = Path.Combine(directory, "Sessions");

            if (!Directory.Exists(directory))
            {
                return new List<string>();
            }

            List<string> sessions = new List<string>();
            // Searches all nested folders, so sessions kept in subfolders keep their folder
            // prefix.
            string[] files = Directory.GetFiles(directory, "*.ini", SearchOption.AllDirectories);

            foreach (string file in files)
            {
                // Keeps only files whose extension is exactly `.ini` in any case, and skips
                // `Default.ini` and `__FolderData__.ini`, so those two never appear as sessions.
                if (String.IsNullOrEmpty(file) ||
                    (NullToEmpty(Path.GetExtension(file)).ToUpper() != ".INI") ||
                    (NullToEmpty(Path.GetFileName(file)).ToUpper() == "DEFAULT.INI") ||
                    (NullToEmpty(Path.GetFileName(file)).ToUpper() == "__FOLDERDATA__.INI"))
                {
                    continue;
                }

                // Cuts off the `Sessions` path and its separator. For example, directory
                // `C:\cfg\Sessions` and file `C:\cfg\Sessions\Lab\host1.ini` give `Lab\host1.ini`.
                string session = file.Substring(directory.Length + 1);

                // Drops the four characters of `.ini`, so `Lab\host1.ini` becomes `Lab\host1`.
                session = session.Remove(session.Length - 4);

                if (!String.IsNullOrEmpty(session))
                {
                    sessions.Add(session);
                }
            }

            return sessions;
        }

        /// <summary>
        /// Returns null when the folder yields no sessions or when the picker is not closed with
        /// OK. Otherwise it returns the `SessionName` value of the picker's current row.
        /// </summary>
        private string SelectSessionName(string directory)
        {
            DataTable dtSessions = new DataTable();

            dtSessions.Columns.Add(new DataColumn("SessionName"));

            IEnumerable<string> sessionNames = GetSessionFiles(directory);

            if (sessionNames == null)
            {
                return null;
            }

            foreach (string s in sessionNames)
            {
                if (!String.IsNullOrEmpty(s))
                {
                    dtSessions.Rows.Add(new Object[] { s });
                }
            }


            if (dtSessions.Rows.Count == 0)
            {
                return null;
            }

            // Shows the picker modally over a one-column table of names. The `using` block
            // disposes the form after the choice is read.
            using (FrmSelectSession frmSelectSession = new FrmSelectSession(dtSessions))
            {
                InitializeSessionDataGridView(frmSelectSession.DataGridView);

                if (frmSelectSession.ShowDialog() != System.Windows.Forms.DialogResult.OK)
                {
                    return null;
                }

                return frmSelectSession.CurrentRow["SessionName"].ToString();
            }
        }

        /// <summary>
        /// Opens the browser at the folder already typed, if any. A new folder clears the session
        /// name, since the old name may not exist there.
        /// </summary>
        private void butSelectConfigPath_Click(object sender, EventArgs e)
        {
            if (!String.IsNullOrEmpty(txtSharedSessionsDirectory.Text))
            {
                folderBrowserDialog.SelectedPath = txtSharedSessionsDirectory.Text;
            }

            if (folderBrowserDialog.ShowDialog() == DialogResult.OK)
            {
                txtSharedSessionsDirectory.Text = folderBrowserDialog.SelectedPath;
                txtSessionName.Text = String.Empty;
            }
        }

        /// <summary>
        /// Falls back to the local session folder when the local option is chosen or the shared
        /// path is blank. A cancelled or empty pick leaves the current name untouched.
        /// </summary>
        private void butSelectSession_Click(object sender, EventArgs e)
        {
            string session;

            if (rbLocalSession.Checked || String.IsNullOrEmpty(txtSharedSessionsDirectory.Text))
            {
                session = SelectSessionName(SecureFXAddOn.LocalSessionFolder);
            }
            else
            {
                session = SelectSessionName(txtSharedSessionsDirectory.Text);
            }

            if (String.IsNullOrEmpty(session))
            {
                return;
            }

            txtSessionName.Text = session;
        }

        /// <summary>
        /// Bound to the Click event of both radio buttons and to the shared-folder box's Leave
        /// event. Each of these clears the session name and refreshes which controls are enabled.
        /// </summary>
        private void rbLocalSession_Click(object sender, EventArgs e)
        {
            txtSessionName.Text = String.Empty;
            SetControlStates();
        }

        private void txtSessionName_TextChanged(object sender, EventArgs e)
        {
            toolTip.SetToolTip(txtSessionName, txtSessionName.Text);
        }

        /// <summary>
        /// Disposing `components` also disposes the tooltip, which was created with it as its
        /// container.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the controls, lays them out, and wires the button, radio button, Leave and
        /// TextChanged handlers used above.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.folderBrowserDialog = new System.Windows.Forms.FolderBrowserDialog();
            this.butSelectConfigPath = new System.Windows.Forms.Button();
            this.txtSharedSessionsDirectory = new System.Windows.Forms.TextBox();
            this.lblSharedConfigFolder = new System.Windows.Forms.Label();
            this.rbSharedSession = new System.Windows.Forms.RadioButton();
            this.rbLocalSession = new System.Windows.Forms.RadioButton();
            this.lblSession = new System.Windows.Forms.Label();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.txtSessionName = new System.Windows.Forms.TextBox();
            this.butSelectSession = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // butSelectConfigPath
            // 
            this.butSelectConfigPath.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.butSelectConfigPath.Location = new System.Drawing.Point(394, 61);
            this.butSelectConfigPath.Name = "butSelectConfigPath";
            this.butSelectConfigPath.Size = new System.Drawing.Size(28, 22);
            this.butSelectConfigPath.TabIndex = 11;
            this.butSelectConfigPath.Text = "...";
            this.butSelectConfigPath.UseVisualStyleBackColor = true;
            this.butSelectConfigPath.Click += new System.EventHandler(this.butSelectConfigPath_Click);
            // 
            // txtSharedSessionsDirectory
            // 
            this.txtSharedSessionsDirectory.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtSharedSessionsDirectory.Location = new System.Drawing.Point(14, 62);
            this.txtSharedSessionsDirectory.Name = "txtSharedSessionsDirectory";
            this.txtSharedSessionsDirectory.Size = new System.Drawing.Size(374, 20);
            this.txtSharedSessionsDirectory.TabIndex = 10;
            this.txtSharedSessionsDirectory.Leave += new System.EventHandler(this.rbLocalSession_Click);
            // 
            // lblSharedConfigFolder
            // 
            this.lblSharedConfigFolder.AutoSize = true;
            this.lblSharedConfigFolder.Location = new System.Drawing.Point(14, 44);
            this.lblSharedConfigFolder.Name = "lblSharedConfigFolder";
            this.lblSharedConfigFolder.Size = new System.Drawing.Size(106, 13);
            this.lblSharedConfigFolder.TabIndex = 9;
            this.lblSharedConfigFolder.Text = "Shared 'config' folder";
            // 
            // rbSharedSession
            // 
            this.rbSharedSession.AutoSize = true;
            this.rbSharedSession.Location = new System.Drawing.Point(144, 18);
            this.rbSharedSession.Name = "rbSharedSession";
            this.rbSharedSession.Size = new System.Drawing.Size(99, 17);
            this.rbSharedSession.TabIndex = 8;
            this.rbSharedSession.TabStop = true;
            this.rbSharedSession.Text = "Shared Session";
            this.rbSharedSession.UseVisualStyleBackColor = true;
            this.rbSharedSession.Click += new System.EventHandler(this.rbLocalSession_Click);
            // 
            // rbLocalSession
            // 
            this.rbLocalSession.AutoSize = true;
            this.rbLocalSession.Location = new System.Drawing.Point(14, 18);
            this.rbLocalSession.Name = "rbLocalSession";
            this.rbLocalSession.Size = new System.Drawing.Size(91, 17);
            this.rbLocalSession.TabIndex = 7;
            this.rbLocalSession.TabStop = true;
            this.rbLocalSession.Text = "Local Session";
            this.rbLocalSession.UseVisualStyleBackColor = true;
            this.rbLocalSession.Click += new System.EventHandler(this.rbLocalSession_Click);
            // 
            // lblSession
            // 
            this.lblSession.AutoSize = true;
            this.lblSession.Location = new System.Drawing.Point(14, 93);
            this.lblSession.Name = "lblSession";
            this.lblSession.Size = new System.Drawing.Size(73, 13);
            this.lblSession.TabIndex = 12;
            this.lblSession.Text = "Session name";
            // 
            // txtSessionName
            // 
            this.txtSessionName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtSessionName.Location = new System.Drawing.Point(14, 109);
            this.txtSessionName.Name = "txtSessionName";
            this.txtSessionName.Size = new System.Drawing.Size(374, 20);
            this.txtSessionName.TabIndex = 14;
            this.txtSessionName.TextChanged += new System.EventHandler(this.txtSessionName_TextChanged);
            // 
            // butSelectSession
            // 
            this.butSelectSession.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.butSelectSession.Location = new System.Drawing.Point(394, 107);
            this.butSelectSession.Name = "butSelectSession";
            this.butSelectSession.Size = new System.Drawing.Size(28, 22);
            this.butSelectSession.TabIndex = 15;
            this.butSelectSession.Text = "...";
            this.butSelectSession.UseVisualStyleBackColor = true;
            this.butSelectSession.Click += new System.EventHandler(this.butSelectSession_Click);
            // 
            // FreSecureFXConfiguration
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.butSelectSession);
            this.Controls.Add(this.txtSessionName);
            this.Controls.Add(this.butSelectConfigPath);
            this.Controls.Add(this.txtSharedSessionsDirectory);
            this.Controls.Add(this.lblSharedConfigFolder);
            this.Controls.Add(this.rbSharedSession);
            this.Controls.Add(this.rbLocalSession);
            this.Controls.Add(this.lblSession);
            this.Name = "FreSecureFXConfiguration";
            this.Size = new System.Drawing.Size(432, 277);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
