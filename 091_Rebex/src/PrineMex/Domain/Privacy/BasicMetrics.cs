using System;
using System.Runtime.InteropServices;

namespace PrineMex.Domain.Privacy
{
    [ComVisible(false)]
    public class BasicMetrics
    {
        public Guid InstallState { get; set; }
        public string OrderReference { get; set; }
        public DateTime LastCheckInDate { get; set; }
        public string CurrentVersion { get; set; }
        public int NrOfAssets { get; set; }
        public string Email { get; set; }
        public string WebServer { get; set; }
        public string Database { get; set; }
        public string OS { get; set; }
        public string LicenseType { get; set; }
        public string LicenseState { get; set; }
    }
}
