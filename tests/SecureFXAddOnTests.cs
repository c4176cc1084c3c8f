/*
 * Tests the side of the add-on that faces the host. It covers what the add-on registers and how
 * ConnectExternal starts the client from the installation folder with arguments built from an
 * entry. It also checks that nothing starts without the client executable and that started clients
 * appear among the opened connections. Connect points the host's installation path at a folder and
 * launches through the add-on. Every process it gets back is recorded so that Dispose can kill it
 * when the test ends.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using RemoteDesktopManager.AddOn;
using RemoteDesktopManager.AddOn.SecureFXAddOn;
using Xunit;

// The host's services are static, and Windows Forms wants one thread at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace SecureFXTests
{
    public class SecureFXAddOnTests : IDisposable
    {
        // Where the build puts the client stand-in, seen from tests/bin/Debug/net48.
        private static readonly string ClientFolder = Path.GetFullPath(
            Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../stubs/bin/client"));

        private readonly SecureFXAddOn addOn = new SecureFXAddOn();

        /// <summary>
        /// Filled by Connect; without the kill in Dispose, each launched client would keep running
        /// after its test.
        /// </summary>
        private readonly List<Process> started = new List<Process>();

        public void Dispose()
        {
            foreach (Process process in started)
            {
                process.Kill();
            }
        }

        private Process Connect(string folder, SecureFXConfiguration configuration)
        {
            // The path is held in the static services and outlives this instance, so every test
            // that connects sets it first rather than relying on an earlier test.
            AddOnServices.SetInstallationPath(addOn.Name, folder);
            Process process = addOn.ConnectExternal(configuration.ToXml());

            if (process != null)
            {
                started.Add(process);
            }

            return process;
        }

        [Fact]
        public void RegistersWithTheHost()
        {
            Assert.Equal("SecureFX", addOn.Name);
            Assert.Equal(SessionAddOnConnectionCategory.FileTransfer, addOn.ConnectionCategory);
            Assert.Equal(16, addOn.SmallImage.Width);
            Assert.Equal(32, addOn.LargeImage.Height);
            // The stub falls back to the default directory registered under the name. This passes
            // once creating the add-on has registered one, or once an earlier test has set a path.
            Assert.False(string.IsNullOrEmpty(AddOnServices.GetInstallationPath(addOn.Name)));
        }

        [Fact]
        public void ConnectStartsTheClientOnTheSession()
        {
            Process shared = Connect(ClientFolder, new SecureFXConfiguration
            {
                SharedSessionsDirectory = "/srv/cfg",
                SessionName = "Prod/web01",
                OtherParameters = "-x 1"
            });
            Process local = Connect(ClientFolder, new SecureFXConfiguration { SessionName = "web02", NewTab = false });

            // The executable is expected as SecureFX.exe inside the configured folder.
            Assert.Equal(Path.Combine(ClientFolder, "SecureFX.exe"), shared.StartInfo.FileName);
            // NewTab defaults to true, giving /T. The shared folder and session name are each
            // quoted after /F and /S, and OtherParameters is appended as it stands.
            Assert.Equal("/T /F \"/srv/cfg\" /S \"Prod/web01\" -x 1", shared.StartInfo.Arguments);
            // With NewTab false and no shared folder, /T and /F are left out. TrimEnd allows for a
            // trailing space where the empty OtherParameters would go.
            Assert.Equal("/S \"web02\"", local.StartInfo.Arguments.TrimEnd());
        }

        [Fact]
        public void ConnectStartsNothingWithoutTheClient()
        {
            SecureFXConfiguration configuration = new SecureFXConfiguration { SessionName = "web01" };

            // The first folder does not exist; the temp folder exists but holds no SecureFX.exe.
            // Both must give null.
            Assert.Null(Connect(Path.Combine(ClientFolder, "missing"), configuration));
            Assert.Null(Connect(Path.GetTempPath(), configuration));
        }

        [Fact]
        public void OpenedConnectionsListTheStartedClient()
        {
            Process process = Connect(ClientFolder, new SecureFXConfiguration { SessionName = "web01" });

            // Processes are matched by Id rather than by object, so the list may hold other
            // Process objects for the same client.
            Assert.Contains(process.Id, addOn.GetOpenedConnections().Select(opened => opened.Id));
        }
    }
}
