/*
 * Two processor counter properties: PercentIdleTime (0) and TimeStamp_Sys100NS (1).
 */
using System.Runtime.InteropServices;

namespace PrineMex.Domain.PerformanceCounters
{
    [ComVisible(false)]
    public enum ProcessorPerformanceProperties
    {
        PercentIdleTime = 0,
        TimeStamp_Sys100NS = 1
    }
}
