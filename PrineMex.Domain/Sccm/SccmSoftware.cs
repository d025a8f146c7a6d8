using System.Runtime.InteropServices;

namespace PrineMex.Domain.Sccm
{
    [ComVisible(false)]
    public partial class SccmSoftware
    {
        public int Id { get; set; }
        public int SccmAssetId { get; set; }
        public string DisplayName { get; set; }
        public string Version { get; set; }
        public string Publisher { get; set; }
        public DateTime? InstallDate { get; set; }
        public string Is64Bit { get; set; }
        public SccmAsset SccmAsset { get; set; }
    }
}
