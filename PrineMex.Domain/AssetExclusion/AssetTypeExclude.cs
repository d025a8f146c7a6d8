using System.Runtime.InteropServices;

namespace PrineMex.Domain.AssetExclusion
{
    [ComVisible(false)]
    public class AssetTypeExclude : AssetExclusion
    {
        public int AssetTypeId { get; set; }
        public string ServerName { get; set; }
        public string Comment { get; set; }
        public int? AssetExclusionReasonId { get; set; }
        public bool ScanServer { get; set; }
        public AssetType AssetType { get; set; }
        public AssetExclusionReason AssetExclusionReason { get; set; }
    }
}
