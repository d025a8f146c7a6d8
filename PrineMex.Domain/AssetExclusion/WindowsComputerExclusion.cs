using System.Runtime.InteropServices;

namespace PrineMex.Domain.AssetExclusion
{
    [ComVisible(false)]
    public class WindowsComputerExclusion : AssetExclusion
    {
        public string AssetName { get; set; }
        public string Comment { get; set; }
        public string ServerName { get; set; }
        public int? AssetExclusionReasonId { get; set; }
    }
}
