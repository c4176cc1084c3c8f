namespace RemoteDesktopManager.AddOn.SecureFXAddOn
{
    partial class SecureFXEditor
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.tabControl = new System.Windows.Forms.TabControl();
            this.tpGeneral = new System.Windows.Forms.TabPage();
            this.groupBox = new System.Windows.Forms.GroupBox();
            this.txtOtherParameter = new System.Windows.Forms.TextBox();
            this.lblOtherParameters = new System.Windows.Forms.Label();
            this.pictureBox = new System.Windows.Forms.PictureBox();
            this.chkNewTab = new System.Windows.Forms.CheckBox();
            this.freSecureFxConfiguration = new RemoteDesktopManager.AddOn.SecureFXAddOn.FreSecureFXConfiguration();
            this.tabControl.SuspendLayout();
            this.tpGeneral.SuspendLayout();
            this.groupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox)).BeginInit();
            this.SuspendLayout();
            // 
            // tabControl
            // 
            this.tabControl.Controls.Add(this.tpGeneral);
            this.tabControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl.Location = new System.Drawing.Point(0, 0);
            this.tabControl.Name = "tabControl";
            this.tabControl.SelectedIndex = 0;
            this.tabControl.Size = new System.Drawing.Size(493, 335);
            this.tabControl.TabIndex = 0;
            // 
            // tpGeneral
            // 
            this.tpGeneral.Controls.Add(this.groupBox);
            this.tpGeneral.Location = new System.Drawing.Point(4, 22);
            this.tpGeneral.Name = "tpGeneral";
            this.tpGeneral.Padding = new System.Windows.Forms.Padding(3);
            this.tpGeneral.Size = new System.Drawing.Size(485, 309);
            this.tpGeneral.TabIndex = 0;
            this.tpGeneral.Text = "General";
            this.tpGeneral.UseVisualStyleBackColor = true;
            // 
            // groupBox
            // 
            this.groupBox.Controls.Add(this.chkNewTab);
            this.groupBox.Controls.Add(this.txtOtherParameter);
            this.groupBox.Controls.Add(this.lblOtherParameters);
            this.groupBox.Controls.Add(this.pictureBox);
            this.groupBox.Controls.Add(this.freSecureFxConfiguration);
            this.groupBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox.Location = new System.Drawing.Point(3, 3);
            this.groupBox.Name = "groupBox";
            this.groupBox.Size = new System.Drawing.Size(479, 303);
            this.groupBox.TabIndex = 0;
            this.groupBox.TabStop = false;
            // 
            // txtOtherParameter
            // 
            this.txtOtherParameter.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtOtherParameter.Location = new System.Drawing.Point(77, 178);
            this.txtOtherParameter.Name = "txtOtherParameter";
            this.txtOtherParameter.Size = new System.Drawing.Size(280, 20);
            this.txtOtherParameter.TabIndex = 19;
            // 
            // lblOtherParameters
            // 
            this.lblOtherParameters.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblOtherParameters.AutoSize = true;
            this.lblOtherParameters.Location = new System.Drawing.Point(76, 162);
            this.lblOtherParameters.Name = "lblOtherParameters";
            this.lblOtherParameters.Size = new System.Drawing.Size(88, 13);
            this.lblOtherParameters.TabIndex = 18;
            this.lblOtherParameters.Text = "Other parameters";
            // 
            // pictureBox
            // 
            this.pictureBox.BackColor = System.Drawing.Color.Transparent;
            this.pictureBox.Location = new System.Drawing.Point(17, 20);
            this.pictureBox.Name = "pictureBox";
            this.pictureBox.Size = new System.Drawing.Size(32, 32);
            this.pictureBox.TabIndex = 14;
            this.pictureBox.TabStop = false;
            // 
            // chkNewTab
            // 
            this.chkNewTab.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.chkNewTab.Checked = true;
            this.chkNewTab.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkNewTab.Location = new System.Drawing.Point(370, 180);
            this.chkNewTab.Name = "chkNewTab";
            this.chkNewTab.Size = new System.Drawing.Size(103, 17);
            this.chkNewTab.TabIndex = 21;
            this.chkNewTab.Text = "New tab";
            this.chkNewTab.UseVisualStyleBackColor = true;
            // 
            // freSecureFxConfiguration
            // 
            this.freSecureFxConfiguration.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.freSecureFxConfiguration.Location = new System.Drawing.Point(63, 19);
            this.freSecureFxConfiguration.Name = "freSecureFxConfiguration";
            this.freSecureFxConfiguration.Size = new System.Drawing.Size(410, 142);
            this.freSecureFxConfiguration.TabIndex = 20;
            // 
            // SecureFXEditor
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.tabControl);
            this.Name = "SecureFXEditor";
            this.Size = new System.Drawing.Size(493, 335);
            this.tabControl.ResumeLayout(false);
            this.tpGeneral.ResumeLayout(false);
            this.groupBox.ResumeLayout(false);
            this.groupBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TabControl tabControl;
        private System.Windows.Forms.TabPage tpGeneral;
        private System.Windows.Forms.GroupBox groupBox;
        private System.Windows.Forms.PictureBox pictureBox;
        private System.Windows.Forms.TextBox txtOtherParameter;
        private System.Windows.Forms.Label lblOtherParameters;
        private FreSecureFXConfiguration freSecureFxConfiguration;
        private System.Windows.Forms.CheckBox chkNewTab;
    }
}
