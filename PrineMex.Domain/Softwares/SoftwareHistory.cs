using System.Runtime.InteropServices;

namespace PrineMex.Domain.Softwares
{
    [ComVisible(false)]
    public class SoftwareHistory
    {
        public string TrackerCode { get; set; }
        public double? Action { get; set; }
        public string SoftwareVersion { get; set; }
        public int AssetId { get; set; }
        public string CurrentUser { get; set; }
        public DateTime? InstallDate { get; set; }
        public DateTime LastChanged { get; set; }
        public string Is32Bit { get; set; }
        public string MSI { get; set; }
        public bool MsStore { get; set; }
        public int? SoftwareId { get; set; }
        public Asset Asset { get; set; }
    }
}
