// Stand-in for the host's add-on SDK: the services that the host offers to add-ons. Installation
// paths are kept in memory; messages go to standard error.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;

namespace RemoteDesktopManager.AddOn
{
    public static class AddOnServices
    {
        private static readonly Dictionary<string, string> defaultDirectories = new Dictionary<string, string>();
        private static readonly Dictionary<string, string> configuredPaths = new Dictionary<string, string>();

        public static void RegisterInstallationPath(string applicationPath, string applicationName,
            string defaultInstallationDirectory, string[] executables, string parameterName,
            string registryDirectory, string downloadUrl, Image smallImage, Image largeImage)
        {
            defaultDirectories[applicationName] = defaultInstallationDirectory;
        }

        /// <summary>
        /// What the host's options set when the user configures the application's folder.
        /// </summary>
        public static void SetInstallationPath(string applicationName, string path)
        {
            configuredPaths[applicationName] = path;
        }

        /// <summary>
        /// The configured path, else the registered default directory, else null.
        /// </summary>
        public static string GetInstallationPath(string applicationName)
        {
            string path;

            if (configuredPaths.TryGetValue(applicationName, out path) || defaultDirectories.TryGetValue(applicationName, out path))
            {
                return path;
            }

            return null;
        }

        public static bool EnsureConfiguredInstallationPath(string applicationName)
        {
            string path = GetInstallationPath(applicationName);

            if (String.IsNullOrEmpty(path) || !Directory.Exists(path))
            {
                ShowWarningMessage("The installation path of " + applicationName + " is not configured.");
                return false;
            }

            return true;
        }

        public static void ShowWarningMessage(string message)
        {
            Console.Error.WriteLine(message);
        }

        public static void ShowValidationMessage(string message)
        {
            Console.Error.WriteLine(message);
        }
    }
}
