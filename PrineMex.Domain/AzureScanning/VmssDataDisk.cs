/*
 * Describes one data disk defined in a scale set's model, with its Lun, size in GB, caching and
 * create option, linked to the scale set through VirtualMachineScaleSetId. Unlike DataDisk, it has
 * no link to a separate disk resource.
 */
using System.Runtime.InteropServices;

namespace PrineMex.Domain.AzureScanning
{
    [ComVisible(false)]
    public class VmssDataDisk
    {
        public int Id { get; set; }

        public int VirtualMachineScaleSetId { get; set; }

        public string DiskType { get; set; }

        public int? Lun { get; set; }

        public string ImageUri { get; set; }

        public string CachingType { get; set; }

        public bool IsWriteAcceleratorEnabled { get; set; }

        public string Name { get; set; }

        public string CreateOption { get; set; }

        public int? DiskSizeGB { get; set; }
    }
}
