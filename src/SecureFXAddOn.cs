/*
 * Plugs an external file-transfer client into the session host. It registers where the client is
 * installed, launches it with switches built from a `SecureFXConfiguration`, and reports its
 * running processes. `ConnectExternal` and `GetHost` both deserialize the stored XML parameters. A
 * blank `SharedSessionsDirectory` selects the per-user session folder read from the registry;
 * otherwise the stored shared folder is used. `GetHost` finds the host by scanning the session's
 * `.ini` file for a hostname line. Registry access goes through `GetValue`, which turns every
 * failure into null.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using Microsoft.Win32;

namespace RemoteDesktopManager.AddOn.SecureFXAddOn
{
    public class SecureFXAddOn : BaseSessionAddOn2
    {
        /// <summary>
        /// `AddOnID` parses this string into a new `Guid` on every read.
        /// </summary>
        public const string ADDON_ID = "{CE032128-2121-4630-8E7D-99E95EB7A9F6}";

        private const string APPLICATION_EXECUTABLE = "SecureFX.exe";
        private const string APPLICATION_NAME = "SecureFX";

        /// <summary>
        /// Relative to Program Files; the constructor combines the two to form the default install
        /// directory.
        /// </summary>
        private const string DEFAULT_PATH = "VanDyke Software\\Clients\\";

        /// <summary>
        /// Registers install-path details with the host when constructed: the default directory,
        /// the executable to look for, the parameter label, the download page and the images. The
        /// application path and registry directory are passed empty.
        /// </summary>
        public SecureFXAddOn()
            : base()
        {
            string applicationPath = string.Empty;
            string applicationName = APPLICATION_NAME;
            string defaultInstallationDirectory = Path.Combine(
                Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles),
                DEFAULT_PATH);
            string[] executables = new string[] { APPLICATION_EXECUTABLE };
            string parameterName = APPLICATION_NAME + " (" + APPLICATION_EXECUTABLE + ") Installation Path";
            string registryDirectory = string.Empty;
            string downloadUrl = "http://www.vandyke.com/download/index.html";
            Image smallImage = Resources.SecureFXSmall;
            Image largeImage = Resources.SecureFXLarge;

            AddOnServices.RegisterInstallationPath(
                applicationPath,
                applicationName,
                defaultInstallationDirectory,
                executables,
                parameterName,
                registryDirectory,
                downloadUrl,
                smallImage,
                largeImage);
        }


        /// <summary>
        /// Reads the `Config Path` value from the current user's hive. It is null when the key or
        /// value is absent, or when the value is not a string.
        /// </summary>
        public static string LocalSessionFolder
        {
            get
            {
                return GetStringValue(Registry.CurrentUser, "Software\\VanDyke\\SecureFX", "Config Path");
            }
        }

        public override string AddOnDescription
        {
            get { return "SecureFX AddOn"; }
        }

        public override Guid AddOnID
        {
            get { return new Guid(ADDON_ID); }
        }

        /// <summary>
        /// Reports this assembly's version, so it changes with each build of the add-on.
        /// </summary>
        public override string AddOnVersion
        {
            get { return this.GetType().Assembly.GetName().Version.ToString(); }
        }

        public override SessionAddOnConnectionCategory ConnectionCategory
        {
            get { return SessionAddOnConnectionCategory.FileTransfer; }
        }

        public override Image LargeImage
        {
            get { return Resources.SecureFXLarge; }
        }

        public override string Name
        {
            get { return APPLICATION_NAME; }
        }

        public override Image SmallImage
        {
            get { return Resources.SecureFXSmall; }
        }

        public override bool SupportPreConnect
        {
            get { return true; }
        }

        /// <summary>
        /// The `as string` cast turns non-string registry values, such as numbers, into null.
        /// </summary>
        public static string GetStringValue(RegistryKey registryKey, string subKey, string name)
        {
            return GetValue(registryKey, subKey, name) as string;
        }

        /// <summary>
        /// Returns null for a null root, for a missing subkey, or when opening or reading throws.
        /// The subkey is closed in `finally` on every path once it has been opened.
        /// </summary>
        public static object GetValue(RegistryKey registryKey, string subKey, string name)
        {
            if (registryKey == null)
            {
                return null;
            }

            RegistryKey registrySubKey = null;

            try
            {
                registrySubKey = registryKey.OpenSubKey(subKey);

                if (registrySubKey == null)
                {
                    return null;
                }

                return registrySubKey.GetValue(name, null);
            }
            catch
            {
                return null;
            }
            finally
            {
                if (registrySubKey != null)
                {
                    registrySubKey.Close();
                }
            }
        }

        /// <summary>
        /// Returns null if the install path is not configured or the executable is missing there.
        /// Otherwise it starts the process with switches built using a `/` prefix: `T` when
        /// `NewTab` is set, `F` with the quoted shared folder only when one is stored, and `S` with
        /// the quoted session name.
        /// </summary>
        public override Process ConnectExternal(string parameters)
        {
            if (!AddOnServices.EnsureConfiguredInstallationPath(APPLICATION_NAME))
            {
                return null;
            }

            SecureFXConfiguration configuration = SecureFXConfiguration.FromXml(parameters);
            ProcessArgumentBuilder arguments = new ProcessArgumentBuilder("/");

            if (configuration.NewTab)
            {
                arguments.AddSwitch("T");
            }

            if (!String.IsNullOrEmpty(configuration.SharedSessionsDirectory))
            {
                arguments.AddSwitchAndValue("F", ProcessArgumentBuilder.QuoteString(configuration.SharedSessionsDirectory));
            }

            arguments.AddSwitchAndValue("S", ProcessArgumentBuilder.QuoteString(configuration.SessionName));

            string installationPath = AddOnServices.GetInstallationPath(APPLICATION_NAME);

            string executablePath = Path.Combine(installationPath, APPLICATION_EXECUTABLE);

            if (!File.Exists(executablePath))
            {
                AddOnServices.ShowWarningMessage(Resources.MsgUnableToFindExecutable);
                return null;
            }

            // `OtherParameters` is appended unquoted after a space, so whatever the user typed
            // reaches the command line as it stands.
            return Process.Start(executablePath, arguments + " " + configuration.OtherParameters);
        }

        public override ISessionEditorUserControl CreateEditor()
        {
            return new SecureFXEditor();
        }

        /// <summary>
        /// Picks the session folder the same way `ConnectExternal` does: the shared folder when one
        /// is stored, the registry's local folder otherwise.
        /// </summary>
        public override string GetHost(string parameters)
        {
            SecureFXConfiguration configuration = SecureFXConfiguration.FromXml(parameters);

            if (String.IsNullOrEmpty(configuration.SharedSessionsDirectory))
            {
                return GetHostName(LocalSessionFolder, configuration.SessionName);
            }
            else
            {
                return GetHostName(configuration.SharedSessionsDirectory, configuration.SessionName);
            }
        }

        /// <summary>
        /// Matches processes by executable name without `.exe`, so instances not started by this
        /// add-on are returned too.
        /// </summary>
        public override Process[] GetOpenedConnections()
        {
            return Process.GetProcessesByName(Path.GetFileNameWithoutExtension(APPLICATION_EXECUTABLE));
        }

        /// <summary>
        /// Returns null if the folder or name is blank, if `Sessions` or `&lt;name&gt;.ini` is
        /// missing, or if no matching line is found. Only the first matching line is used.
        /// </summary>
        private static string GetHostName(string folder, string sessionName)
        {
            if (String.IsNullOrEmpty(folder))
            {
                return null;
            }

            if (String.IsNullOrEmpty(sessionName))
            {
                return null;
            }

            folder = Path.Combine(folder, "Sessions");

            if (!Directory.Exists(folder))
            {
                return null;
            }

            string sessionFile = Path.Combine(folder, sessionName + ".ini");

            if (!File.Exists(sessionFile))
            {
                return null;
            }

            string[] lines = File.ReadAllLines(sessionFile);

            foreach (string line in lines)
            {
                // Case-insensitive match, via `ToUpper`, for a line holding both `S:` and
                // `"HOSTNAME"`. For example, `S:"Hostname"=srv01 ` gives `srv01`, taken after the
                // first `=` and trimmed.
                if (line.ToUpper().Contains("S:") && line.ToUpper().Contains("\"HOSTNAME\""))
                {
                    string host = line.Substring(line.IndexOf("=") + 1).Trim();

                    // A matching line with nothing after `=` yields null, not an empty string.
                    if (String.IsNullOrEmpty(host))
                    {
                        return null;
                    }

                    return host;
                }
            }

            return null;
        }
    }
}
