/*
 * Describes one data disk attached to a virtual machine: its Lun, caching and acceleration flags,
 * and an optional link to a Disk resource through DiskId and Disk.
 */
using System.Runtime.InteropServices;

namespace PrineMex.Domain.AzureScanning
{
    [ComVisible(false)]
    public class DataDisk
    {
        public int Id { get; set; }

        public int AzureVirtualMachineId { get; set; }

        public int? DiskId { get; set; }

        public string DiskType { get; set; }

        public int? Lun { get; set; }

        public string VhdUri { get; set; }

        public string ImageUri { get; set; }

        public string CachingType { get; set; }

        public bool IsWriteAcceleratorEnabled { get; set; }

        public bool IsDiskEncryptionEnabled { get; set; }

        public Disk Disk { get; set; }

        public override string ToString()
        {
            // Falls back to the type name from object.ToString when there is no linked Disk or the
            // Disk has no name.
            var stringValue = Disk?.Name ?? base.ToString();
            return stringValue;
        }
    }
}
