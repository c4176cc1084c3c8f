// Stand-in for the host's add-on SDK: the types that a session add-on derives from or implements,
// with only the members that the add-on uses.
using System;
using System.Diagnostics;
using System.Drawing;

namespace RemoteDesktopManager.AddOn
{
    public enum SessionAddOnEditMode
    {
        Add,
        Edit
    }

    public enum SessionAddOnConnectionCategory
    {
        FileTransfer
    }

    public interface ISessionEditorUserControl
    {
        string DefaultName { get; }

        bool CanSaveFromControls();

        void LoadInControls(string xml, SessionAddOnEditMode sessionMode);

        void NotifyEmbeddedModeChanged(bool embeddedMode);

        void NotifyNameChanged(string name);

        string SaveFromControls();

        void SetControlStates();
    }

    public abstract class BaseSessionAddOn2
    {
        public abstract string AddOnDescription { get; }

        public abstract Guid AddOnID { get; }

        public abstract string AddOnVersion { get; }

        public abstract SessionAddOnConnectionCategory ConnectionCategory { get; }

        public abstract Image LargeImage { get; }

        public abstract string Name { get; }

        public abstract Image SmallImage { get; }

        public abstract bool SupportPreConnect { get; }

        public abstract Process ConnectExternal(string parameters);

        public abstract ISessionEditorUserControl CreateEditor();

        public abstract string GetHost(string parameters);

        public abstract Process[] GetOpenedConnections();
    }
}
