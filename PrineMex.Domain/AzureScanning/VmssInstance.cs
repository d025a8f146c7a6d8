/*
 * Represents one instance of a scale set, inheriting name, tags and identity from AzureBaseType
 * and adding its instance id, power state, size and whether it has the latest scale set update.
 */
using System.Runtime.InteropServices;

namespace PrineMex.Domain.AzureScanning
{
    [ComVisible(false)]
    public class VmssInstance : AzureBaseType
    {
        public int VirtualMachineScaleSetId { get; set; }

        public string InstanceId { get; set; }

        public string PowerState { get; set; }

        public bool IsLatestScaleSetUpdateApplied { get; set; }

        public bool IsBootDiagnosticEnabled { get; set; }

        public bool IsManagedDiskEnabled { get; set; }

        public string Size { get; set; }
    }
}
