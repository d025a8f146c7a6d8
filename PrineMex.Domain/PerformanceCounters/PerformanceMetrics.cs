/*
 * Bit flags stored as long that select performance metrics; twelve single bits combine into
 * per-area groups.
 */
using System;
using System.Runtime.InteropServices;

namespace PrineMex.Domain.PerformanceCounters
{
    [Flags]
    [ComVisible(false)]
    public enum PerformanceMetrics : long
    {
        None = 0,
        CpuUsage = 0x1,
        FreePhysicalMemory = 0x1 << 1,
        UsedPhysicalMemory = 0x1 << 2,
        TotalVisibleMemorySize = 0x1 << 3,
        NetworkBytesTotalPerSec = 0x1 << 4,
        NetworkBytesReceivedPerSec = 0x1 << 5,
        NetworkBytesSentPerSec = 0x1 << 6,
        DiskUsedSpace = 0x1 << 7,
        DiskSize = 0x1 << 8,
        DiskTransfersPerSec = 0x1 << 9,
        DiskWritesPerSec = 0x1 << 10,
        DiskReadsPerSec = 0x1 << 11,

        Cpu = CpuUsage,
        /// <summary>
        /// Memory is 0x2|0x4|0x8 = 14, Network 0x70 = 112, DiskSizeInfo 0x180 = 384, DiskIoInfo
        /// 0xE00 = 3584.
        /// </summary>
        Memory = FreePhysicalMemory | // 10
            UsedPhysicalMemory | // 100
            TotalVisibleMemorySize, // 1000
        Network = NetworkBytesTotalPerSec | // 10000
            NetworkBytesReceivedPerSec | // 100000
            NetworkBytesSentPerSec, // 1000000
        DiskSizeInfo = DiskUsedSpace | // 10000000
            DiskSize, // 100000000
        DiskIoInfo = DiskTransfersPerSec | // 1000000000
            DiskWritesPerSec | // 10000000000
            DiskReadsPerSec, // 100000000000
        /// <summary>
        /// 0xFFF is 4095, the union of all twelve bits and of the five groups; a flag at 1 &lt;&lt;
        /// 12 or higher falls outside it.
        /// </summary>
        All = 0xFFF // = 1111 1111 1111
    }
}
