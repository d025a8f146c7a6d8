using System.Threading;
using PrineMex.BL;
using PrineMex.BL.BriviVel;
using PrineMex.BL.Deployment;
using PrineMex.BL.Echo;
using PrineMex.Domain.Deployment;
using PrineMex.Domain.Scanning;
using PrineMex.Queue;
using PrineMex.Utilities.BaseClasses;
using PrineMex.Utilities.License;
using Xunit;

namespace Enterprise.Tests
{
    /// <summary>
    /// The scanning queue page (ScanningQueueManager) over the service's own queues.
    /// </summary>
    public class ScanningQueueTests
    {
        [Fact]
        public void GenerateScanningQueuePage_CountsEachListOnItsRow_AndListsIpScansByAddress()
        {
            var deployments = new PackageDeploymentQueues();
            deployments.DeploymentScheduleList.Add(new DeploymentPackage());
            deployments.DeploymentRunNowList.AddRange(new[] { new DeploymentPackage(), new DeploymentPackage() });
            var license = Fake<ILicenseCache>.Of((m, a) => Fake<ILicense>.Of((n, b) => null));
            var config = Fake<IScanConfig>.Of((m, a) => m == "LicenseCache" ? license : m == "PackageDeploymentQueues" ? deployments : null);
            var queue = new TestWaitQueue().Put(0, new ScanningAsset { Domain = "D", AssetName = "<pc1>" })
                .Put(1, new ScanningAsset { ScanOnIP = true, IpAddress = "10.0.0.9", AssetName = "pc2" })
                .Put(1, new ScanningAsset { Domain = "D", AssetName = "pc3" });
            var threads = new ThreadListManager();
            threads.IpThreadList.Add(new ScanThread { TheThread = new Thread(() => { }) { Name = "ip-1" } });
            var agents = Fake<IAgentScanQueueManager>.Of((m, a) => 4);

            string page = new ScanningQueueManager(config, queue, new IpWaitQueue(), threads, agents).GenerateScanningQueuePage();

            Assert.Contains("<tr><td>Queue</td><td>4</td></tr>", page);
            Assert.Contains("<tr><td>DeploymentScheduleList</td><td>1</td></tr>", page);
            Assert.Contains("<tr><td>DeploymentRunNowList</td><td>2</td></tr>", page);
            Assert.Contains("<tr><td>WaitQueue</td><td>1</td></tr>", page);
            Assert.Contains("<tr><td>RemoteQueue</td><td>2</td></tr>", page);
            Assert.Contains("D\\&lt;pc1&gt;<br />", page);
            Assert.Contains("\t10.0.0.9<br />", page);
            Assert.DoesNotContain("pc2", page);
            Assert.Contains("D\\pc3<br />", page);
            Assert.Contains("ip-1<br />", page);
        }
    }
}
