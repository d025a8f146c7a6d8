using System;

namespace PrineMex.Domain.PerformanceCounters
{
    /// <summary>
    /// The metrics a performance counter target scans (its Metrics bitmask), numbered as the console's
    /// PerformanceMetricType numbers them. Percentage is the processor's percent usage (the console's
    /// CPUPercentUSage).
    /// </summary>
    [Flags]
    public enum ServerMetrics : long
    {
        None = 0,
        Processor = 1,
        Percentage = Processor,
        FreePhysicalMemory = 2,
        UsedPhysicalMemory = 4,
        TotalVisibleMemorySize = 8,
        NetworkBytesTotalPerSec = 16,
        NetworkBytesReceivedPerSec = 32,
        NetworkBytesSentPerSec = 64,
        DiskUsedSpace = 128,
        DiskSize = 256,
        DiskTransfersPerSec = 512,
        DiskWritesPerSec = 1024,
        DiskReadsPerSec = 2048,
        All = 4095
    }
}
