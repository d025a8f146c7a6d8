using System;
using System.Collections.Generic;

namespace LS.Models.Sccm
{
    /// <summary>An asset as an SCCM site reported it (Inv.SccmAsset), with its installed software and network adapters.</summary>
    public class SccmAsset
    {
        public int SccmAssetId { get; set; }
        public int SccmSiteId { get; set; }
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
        public List<SccmSoftware> SccmSoftwares { get; set; } = new List<SccmSoftware>();
        public List<SccmNetworkAdapter> SccmNetworkAdapters { get; set; } = new List<SccmNetworkAdapter>();
    }

    /// <summary>A program an SCCM site reported installed on an asset.</summary>
    public class SccmSoftware
    {
        public string DisplayName { get; set; }
        public string Version { get; set; }
        public string Publisher { get; set; }
        public DateTime? InstallDate { get; set; }
        public string Is64Bit { get; set; }
    }

    /// <summary>A network adapter an SCCM site reported for an asset (DataAccess.SccmNetworkAdapters).</summary>
    public class SccmNetworkAdapter
    {
        public int Index { get; set; }
        public string IpAddress { get; set; }
        public string IpSubnet { get; set; }
        public string MacAddress { get; set; }
        public string ServiceName { get; set; }
    }
}
