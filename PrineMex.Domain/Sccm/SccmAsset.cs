using System.Runtime.InteropServices;
using PrineMex.Utilities.BaseClasses;

namespace PrineMex.Domain.Sccm
{
    [ComVisible(false)]
    public partial class SccmAsset
    {
        public int Id { get; set; }
        public int SccmSiteId { get; set; }
        public int? AssetId { get; set; }
        public long ResourceId { get; set; }
        public string Name { get; set; }
        public string OperatingSystemNameandVersion { get; set; }
        public string ResourceDomainORWorkgroup { get; set; }
        public string FullDomainName { get; set; }
        public string PcManufacturer { get; set; }
        public string PcModel { get; set; }
        public int? NumberOfProcessors { get; set; }
        public long? TotalPhysicalMemory { get; set; }
        public string BiosSerialNumber { get; set; }
        public string OsCaption { get; set; }
        public string OsName { get; set; }
        public string CsdVersion { get; set; }
        public string OsManufacturer { get; set; }
        public string OsSerialNumber { get; set; }
        public string OsVersion { get; set; }
        public int? NormSpeed { get; set; }
        public int? NumberOfCores { get; set; }
        public string CpuManufacturer { get; set; }
        public DateTime LastScanDate { get; set; }
        public string IpAddress { get; set; }
        public decimal? IpNumeric { get; set; }
        public AssetTypes AssetType { get; set; }
        public bool HasClient { get; set; }
        public int? ClientEdition { get; set; }
        public string ClientVersion { get; set; }
        public DateTime? CreationDate { get; set; }
        public string CpuType { get; set; }
        public SccmSite SccmSite { get; set; }
        public Asset Asset { get; set; }
        public List<SccmNetworkAdapter> SccmNetworkAdapters { get; set; } = new List<SccmNetworkAdapter>();
        public List<SccmSoftware> SccmSoftwares { get; set; } = new List<SccmSoftware>();
    }
}
