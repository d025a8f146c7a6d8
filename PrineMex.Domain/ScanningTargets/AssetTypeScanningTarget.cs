using System.Runtime.InteropServices;
using PrineMex.Domain.ScanSchedules;

namespace PrineMex.Domain.ScanningTargets
{
    [ComVisible(false)]
    public class AssetTypeScanningTarget : ScanningTarget<RecurringScanSchedule>
    {
        public string Type { get; set; }
        public string AssetType { get; set; }
        public DateTime? LastAssetTypescan { get; set; }
        public string DNS { get; set; }
        public string Report { get; set; }
        public int AssetGroupId { get; set; }
        public AsServer ScanningServer { get; set; }
        public SystemReport SystemReport { get; set; }
        public AssetGroup AssetGroup { get; set; }
    }
}
