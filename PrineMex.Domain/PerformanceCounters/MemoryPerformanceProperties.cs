/*
 * Two memory counter properties: FreePhysicalMemory (0) and TotalVisibleMemorySize (1).
 */
using System.Runtime.InteropServices;

namespace PrineMex.Domain.PerformanceCounters
{
    [ComVisible(false)]
    public enum MemoryPerformanceProperties
    {
        FreePhysicalMemory = 0,
        TotalVisibleMemorySize = 1
    }
}
