/*
 * Disk counter properties numbered 0 to 5, with Name last; FreeSpace takes the default 0.
 */
using System.Runtime.InteropServices;

namespace PrineMex.Domain.PerformanceCounters
{
    [ComVisible(false)]
    public enum DiskPerformanceProperties
    {
        FreeSpace = 0,
        Size = 1,
        DiskTransfersPersec = 2,
        DiskWritesPersec = 3,
        DiskReadsPersec = 4,
        Name = 5
    }
}
