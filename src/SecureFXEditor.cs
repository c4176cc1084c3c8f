/*
 * Hosts the session editor. It owns the other-parameters box and the new-tab checkbox, and hands
 * the folder and session fields to the embedded `FreSecureFXConfiguration` panel. Loading parses
 * the stored XML and fills both parts. Saving rebuilds a fresh configuration from them and returns
 * it as XML.
 */
using System.Drawing;
using System.Windows.Forms;

namespace RemoteDesktopManager.AddOn.SecureFXAddOn
{
    public partial class SecureFXEditor : UserControl, ISessionEditorUserControl
    {
        /// <summary>
        /// Kept from `LoadInControls` and passed on to the panel, which uses it for validation.
        /// </summary>
        private SessionAddOnEditMode mode;

        public SecureFXEditor()
        {
            InitializeComponent();
            pictureBox.Image = Resources.SecureFXLarge;
        }

        public string DefaultName
        {
            get
            {
                return freSecureFxConfiguration.DefaultName;
            }
        }

        public bool CanSaveFromControls()
        {
            return freSecureFxConfiguration.CanSaveFromControls();

        }

        public void LoadInControls(string xml, SessionAddOnEditMode sessionMode)
        {
            mode = sessionMode;
            SecureFXConfiguration configuration = SecureFXConfiguration.FromXml(xml);

            txtOtherParameter.Text = configuration.OtherParameters;
            chkNewTab.Checked = configuration.NewTab;
            freSecureFxConfiguration.LoadInControls(configuration, mode);

        }

        public void NotifyEmbeddedModeChanged(bool embeddedMode)
        {

        }

        public void NotifyNameChanged(string name)
        {

        }

        /// <summary>
        /// Starts from a new configuration, so every field comes from the controls and no earlier
        /// values carry over. The panel's return value is ignored.
        /// </summary>
        public string SaveFromControls()
        {

            SecureFXConfiguration configuration = new SecureFXConfiguration();

            configuration.OtherParameters = txtOtherParameter.Text;
            configuration.NewTab = chkNewTab.Checked;
            freSecureFxConfiguration.SaveFromControls(configuration);

            return configuration.ToXml();

        }

        public void SetControlStates()
        {
            freSecureFxConfiguration.SetControlStates();
        }
    }
}
