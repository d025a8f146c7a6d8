/*
 * Member names are spelled as WMI class names, so ToString() yields the class name directly.
 */
using System.Runtime.InteropServices;

namespace PrineMex.Domain.PerformanceCounters
{
    [ComVisible(false)]
    public enum WmiClasses
    {
        Win32_OperatingSystem,
        Win32_LogicalDisk,
        Win32_PerfRawData_PerfDisk_PhysicalDisk,
        Win32_PerfRawData_Tcpip_NetworkInterface,
        Win32_PerfRawData_PerfOS_Processor
    }
}
