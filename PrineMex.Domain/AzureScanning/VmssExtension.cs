/*
 * Records one extension configured on a scale set: its name, type, publisher, handler version and
 * provisioning state, and whether minor versions upgrade automatically. It is linked by
 * VirtualMachineScaleSetId.
 */
using System.Runtime.InteropServices;

namespace PrineMex.Domain.AzureScanning
{
    [ComVisible(false)]
    public class VmssExtension
    {
        public int Id { get; set; }

        public int VirtualMachineScaleSetId { get; set; }

        public string Name { get; set; }

        public string Type { get; set; }

        public string TypeHandlerVersion { get; set; }

        public bool IsAutoUpgradeMinorVersionEnabled { get; set; }

        public string PublisherName { get; set; }

        public string ProvisioningState { get; set; }
    }
}
