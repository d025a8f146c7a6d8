using PrineMex.Domain.Scanning;
using PrineMex.Queue;
using PrineMex.Utilities.BaseClasses;
using Xunit;

namespace Enterprise.Tests
{
    /// <summary>
    /// The service's asset wait queue with assets put straight into its priority slots.
    /// </summary>
    public class TestWaitQueue : ComputerWaitQueue
    {
        public TestWaitQueue Put(int slot, ScanningAsset asset)
        {
            Queues[slot].Enqueue(asset);
            return this;
        }
    }

    /// <summary>
    /// The duplicate rules of the asset wait queue (ComputerWaitQueue).
    /// </summary>
    public class WaitQueueTests
    {
        [Fact]
        public void AlreadyInQueue_MatchesTheUniqueInAnyCase_PerScanMethod_PerformanceCountersApart()
        {
            var queue = new TestWaitQueue().Put(1, new ScanningAsset { AssetUnique = "PC1", ScanMethod = ScanMethod.IpRange })
                .Put(0, new ScanningAsset { AssetUnique = "PC2", ScanMethod = ScanMethod.PerformanceCounters });

            Assert.True(queue.AlreadyInQueue(ScanMethod.IpRange, "pc1"));
            Assert.False(queue.AlreadyInQueue(ScanMethod.Scheduled, "pc1"));
            Assert.True(queue.AlreadyInQueueForNonPerformanceCounterScan("pc1"));
            Assert.False(queue.AlreadyInQueueForNonPerformanceCounterScan("pc2"));
        }
    }
}
