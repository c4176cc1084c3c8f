/*
 * Checks that GetHost reads the host name from a SecureFX session file. The file is found under
 * the entry's shared sessions folder or, when that is empty, under the folder stored in the
 * current user's SecureFX registry value. The constructor lays out a temporary folder with a full
 * session under Sessions/Prod and one whose Hostname is empty. xUnit builds a new instance for
 * each test, so each test gets its own folder, which Dispose deletes.
 */
using System;
using System.IO;
using Microsoft.Win32;
using RemoteDesktopManager.AddOn.SecureFXAddOn;
using Xunit;

namespace SecureFXTests
{
    public class GetHostTests : IDisposable
    {
        /// <summary>
        /// A random name under the temp folder keeps instances from sharing files.
        /// </summary>
        private readonly string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());

        private readonly SecureFXAddOn addOn = new SecureFXAddOn();

        public GetHostTests()
        {
            Directory.CreateDirectory(Path.Combine(folder, "Sessions", "Prod"));
            // Only the Hostname line is asserted on; the other lines are there for the parser to
            // skip.
            File.WriteAllLines(Path.Combine(folder, "Sessions", "Prod", "web01.ini"), new[]
            {
                "S:\"Username\"=alice",
                "S:\"Hostname\"=files.example.com",
                "D:\"Port\"=00000016"
            });
            // The key is present but its value is empty, which the second test expects to give
            // null rather than an empty string.
            File.WriteAllText(Path.Combine(folder, "Sessions", "empty.ini"), "S:\"Hostname\"=\n");
        }

        public void Dispose()
        {
            Directory.Delete(folder, true);
        }

        private string GetHost(string sharedFolder, string session)
        {
            return addOn.GetHost(new SecureFXConfiguration { SharedSessionsDirectory = sharedFolder, SessionName = session }.ToXml());
        }

        [Fact]
        public void GetHostReadsTheSessionFile()
        {
            // The session name "Prod/web01" maps onto Sessions/Prod/web01.ini under the given
            // folder.
            Assert.Equal("files.example.com", GetHost(folder, "Prod/web01"));

            // This writes to the registry of the user running the tests. The earlier value is kept
            // and put back in finally, even when the assertion fails.
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey("Software\\VanDyke\\SecureFX"))
            {
                object previous = key.GetValue("Config Path");
                key.SetValue("Config Path", folder);

                try
                {
                    // An empty shared folder sends the lookup to the registry path, which now
                    // points at the same test folder.
                    Assert.Equal("files.example.com", GetHost(string.Empty, "Prod/web01"));
                }
                finally
                {
                    // A value that did not exist before is deleted rather than left behind holding
                    // the test folder's path.
                    if (previous == null)
                    {
                        key.DeleteValue("Config Path");
                    }
                    else
                    {
                        key.SetValue("Config Path", previous);
                    }
                }
            }
        }

        [Fact]
        public void GetHostGivesNullForAMissingFileOrAnEmptyHostname()
        {
            // A session with no file gives null rather than an exception.
            Assert.Null(GetHost(folder, "Prod/missing"));
            Assert.Null(GetHost(folder, "empty"));
        }
    }
}
