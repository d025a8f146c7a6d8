using System.ComponentModel.DataAnnotations.Schema;
using PrineMex.Utilities.BaseClasses;

namespace PrineMex.Domain.Sccm
{
    /// <summary>
    /// What the SCCM save (SccmScanningManager) does with a scanned asset: it copies the scanned values
    /// onto the stored row, reads the asset's MAC addresses from its adapters and tells whether the asset names enough
    /// to become an asset of its own.
    /// </summary>
    public partial class SccmAsset
    {
        /// <summary>
        /// Copies what the scan read onto a stored row; the row's keys (Id, site, linked asset) and its children stay.
        /// </summary>
        public void CopyScanDataTo(SccmAsset target)
        {
            target.ResourceId = ResourceId;
            target.Name = Name;
            target.OperatingSystemNameandVersion = OperatingSystemNameandVersion;
            target.ResourceDomainORWorkgroup = ResourceDomainORWorkgroup;
            target.FullDomainName = FullDomainName;
            target.PcManufacturer = PcManufacturer;
            target.PcModel = PcModel;
            target.NumberOfProcessors = NumberOfProcessors;
            target.TotalPhysicalMemory = TotalPhysicalMemory;
            target.BiosSerialNumber = BiosSerialNumber;
            target.OsCaption = OsCaption;
            target.OsName = OsName;
            target.CsdVersion = CsdVersion;
            target.OsManufacturer = OsManufacturer;
            target.OsSerialNumber = OsSerialNumber;
            target.OsVersion = OsVersion;
            target.NormSpeed = NormSpeed;
            target.NumberOfCores = NumberOfCores;
            target.CpuManufacturer = CpuManufacturer;
            target.IpAddress = IpAddress;
            target.IpNumeric = IpNumeric;
            target.AssetType = AssetType;
            target.HasClient = HasClient;
            target.ClientEdition = ClientEdition;
            target.ClientVersion = ClientVersion;
            target.CreationDate = CreationDate;
            target.CpuType = CpuType;
        }

        /// <summary>
        /// The MAC addresses of the adapters, lowest index first, each once.
        /// </summary>
        public List<string> GetMacAddresses()
        {
            return SccmNetworkAdapters
                .Where(adapter => adapter is not null && !string.IsNullOrWhiteSpace(adapter.MacAddress))
                .OrderBy(adapter => adapter.Index)
                .Select(adapter => adapter.MacAddress)
                .Distinct(StringComparer.OrdinalIgnoreCase)
                .ToList();
        }

        /// <summary>
        /// The asset's main MAC address (its first adapter's); null when no adapter has one.
        /// </summary>
        public string GetMacAddress()
        {
            return GetMacAddresses().FirstOrDefault();
        }

        /// <summary>
        /// Whether the asset can be stored as an asset: a Windows asset by its name, another by a MAC address.
        /// </summary>
        public bool HasValidAssetData()
        {
            return AssetType == AssetTypes.Windows ? !string.IsNullOrWhiteSpace(Name) : GetMacAddresses().Count > 0;
        }
    }

    public partial class SccmNetworkAdapter
    {
        /// <summary>
        /// What tells one adapter of an asset from another between scans: its index and MAC address (computed, not
        /// stored).
        /// </summary>
        [NotMapped]
        public string AdapterGuid => $"{Index}|{MacAddress}";
    }

    public partial class SccmSoftware
    {
        /// <summary>
        /// What tells one installed product of an asset from another between scans: its name, version and bitness
        /// (computed, not stored).
        /// </summary>
        [NotMapped]
        public string ProductCode => $"{DisplayName}|{Version}|{Is64Bit}";
    }

    public partial class SccmSite
    {
        /// <summary>
        /// The site's devices (the SCCM scanning job's name for its assets).
        /// </summary>
        [NotMapped]
        public List<SccmAsset> SccmDevices => SccmAssets;

        /// <summary>
        /// A copy of the site's own values (no Id, no server); with children, its assets too.
        /// </summary>
        public SccmSite Clone(bool withChildren)
        {
            return new SccmSite
            {
                Code = Code,
                Name = Name,
                Version = Version,
                BuildNumber = BuildNumber,
                Status = Status,
                SccmAssets = withChildren ? new List<SccmAsset>(SccmAssets) : new List<SccmAsset>()
            };
        }
    }

    public partial class SccmServer
    {
        /// <summary>
        /// A copy of the server's own values (no Id); with children, its sites (cloned with their assets) too.
        /// </summary>
        public SccmServer Clone(bool withChildren)
        {
            return new SccmServer
            {
                AssetId = AssetId,
                LastScanDate = LastScanDate,
                ServerName = ServerName,
                Domain = Domain,
                SccmSites = withChildren ? SccmSites.Select(site => site.Clone(true)).ToList() : new List<SccmSite>()
            };
        }
    }
}
