using System.Runtime.InteropServices;

namespace PrineMex.Domain
{
    [ComVisible(false)]
    public class Antivirus
    {
        public int Id { get; set; }
        public string DisplayName { get; set; }
        public bool? onAccessScanningEnabled { get; set; }
        public DateTime? productUpToDate { get; set; }
        public DateTime LastChanged { get; set; }
        public string ProductState { get; set; }
        public int AssetID { get; set; }
        public Asset Asset { get; set; }
    }
}
