using RemoteDesktopManager.AddOn;
using RemoteDesktopManager.AddOn.SecureFXAddOn;
using Xunit;

// The host's services are static, and Windows Forms wants one thread at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace SecureFXAddOn.Tests
{
    public class SecureFXAddOnTests
    {
        [Fact]
        public void RegistersWithTheHost()
        {
            var addOn = new RemoteDesktopManager.AddOn.SecureFXAddOn.SecureFXAddOn();

            Assert.Equal("SecureFX", addOn.Name);
            Assert.Equal(SessionAddOnConnectionCategory.FileTransfer, addOn.ConnectionCategory);
            Assert.Equal(16, addOn.SmallImage.Width);
            Assert.Equal(32, addOn.LargeImage.Height);
            Assert.False(string.IsNullOrEmpty(AddOnServices.GetInstallationPath(addOn.Name)));
        }
    }
}
