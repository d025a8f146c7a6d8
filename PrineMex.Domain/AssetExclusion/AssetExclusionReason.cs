using System.Runtime.InteropServices;

namespace PrineMex.Domain.AssetExclusion
{
    [ComVisible(false)]
    public class AssetExclusionReason
    {
        public int Id { get; set; }
        public string AssetExclusionReasonText { get; set; }
    }
}
