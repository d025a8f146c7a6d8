using System.Runtime.InteropServices;

namespace PrineMex.Domain.AzureScanning
{
    [ComVisible(false)]
    public partial class AzureVirtualMachine : AzureBaseType, IHasResourceGroup
    {
        public int AssetId { get; set; }
        public int ResourceGroupId { get; set; }
        public string BootDiagnosticsStorageUri { get; set; }
        public bool IsBootDiagnosticsEnabled { get; set; }
        public bool IsManagedDiskEnabled { get; set; }
        public bool IsManagedServiceIdentityEnabled { get; set; }
        public string LicenseType { get; set; }
        public string PowerState { get; set; }
        public string Size { get; set; }
        public int MaxDataDiskCount { get; set; }
        public int MemoryInMb { get; set; }
        public int NumberOfCores { get; set; }
        public int OsDiskSizeInMb { get; set; }
        public int ResourceDiskSizeInMb { get; set; }
        public string ManagedServiceIdentityType { get; set; }
        public string OsType { get; set; }
        public string OsName { get; set; }
        public string OsVersion { get; set; }
        public string DiskImageOffer { get; set; }
        public string DiskImagePublisher { get; set; }
        public string DiskImageSku { get; set; }
        public string DiskImageVersion { get; set; }
        public DateTime? LastChanged { get; set; }
        public List<DataDisk> DataDisks { get; set; } = new List<DataDisk>();
        public List<VirtualMachineExtension> Extensions { get; set; } = new List<VirtualMachineExtension>();
        public List<NetworkInterface> NetworkInterfaces { get; set; } = new List<NetworkInterface>();
        public Asset Asset { get; set; }
    }
}
