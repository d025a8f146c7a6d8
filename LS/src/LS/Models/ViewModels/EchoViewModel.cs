using System.Collections.Generic;
using System.Data;

namespace LS.Models.ViewModels
{
    /// <summary>What the Echo (relay) configuration pages show: groups, their URLs and assets, the relay settings and config row, schedules and scan servers, and the asset list's paging.</summary>
    public class EchoViewModel
    {
        public DalteLorGroup Group { get; set; }
        public List<DalteLorGroup> Groups { get; set; }
        public List<DalteLorGroup> EchoAssetGroups { get; set; }
        public DalteLorRelayConfig RelayConfig { get; set; }
        public DataTable Config { get; set; }
        public DataTable Schedules { get; set; }
        public DataTable Scanservers { get; set; }
        public List<ScanServer> Urls { get; set; }
        public List<DalteLorAsset> GroupAssets { get; set; }
        public DataTable Assets { get; set; }
        public int TotalAssets { get; set; }
        public int Sort { get; set; }
        public string Order { get; set; }
        public int Page { get; set; }
    }
}
