using System;
using System.Runtime.InteropServices;

namespace PrineMex.Domain.Enums
{
    /// <summary>
    /// Enum to define each wait type.
    /// We can't use the name as a parameter because it's not accepted as arguments to attributes.
    /// So the value is used instead.
    /// </summary>
    [ComVisible(false)]
    public enum WaitTimeType
    {
        /// <summary>
        /// Attributes take these numbers as arguments, so changing a value changes which wait type
        /// an attribute refers to.
        /// </summary>
        Exchange = 82,
        WindowsClusterLog = 83,
        WindowsCluster = 84,
        HyperV = 85,
        HyperVLog = 86,
        // The Linux scan's items, after LS's WaitTimeType (82-89).
        WaitingForUnattendedRestart = 90,
        BLPhysicalProcessorScan = 91,
        LinuxScanningSettling = 92,
        None = 0
    }
}
