using System.Runtime.InteropServices;

namespace PrineMex.Domain.DriverScanning
{
    [ComVisible(false)]
    public class SystemDriver
    {
        public long Id { get; set; }
        public int AssetId { get; set; }
        public int DriverUniId { get; set; }
        public bool AcceptPause { get; set; }
        public bool AcceptStop { get; set; }
        public string DesktopInteract { get; set; }
        public bool Started { get; set; }
        public string StartMode { get; set; }
        public string StartName { get; set; }
        public string State { get; set; }
        public string Status { get; set; }
        public string PathName { get; set; }
        public string ErrorControl { get; set; }
        public string ServiceType { get; set; }
        public long? ExitCode { get; set; }
        public long? ServiceSpecificExitCode { get; set; }
        public long? TagId { get; set; }
        public DateTime LastChanged { get; set; }
        public SystemDriverUni SystemDriverUni { get; set; }
    }
}
