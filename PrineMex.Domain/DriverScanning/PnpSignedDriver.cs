using System.Runtime.InteropServices;

namespace PrineMex.Domain.DriverScanning
{
    [ComVisible(false)]
    public class PnpSignedDriver
    {
        public long Id { get; set; }
        public int AssetId { get; set; }
        public int DriverUniId { get; set; }
        public string DeviceId { get; set; }
        public string CompatId { get; set; }
        public string DevLoader { get; set; }
        public string DriverName { get; set; }
        public string FriendlyName { get; set; }
        public DateTime? DriverDate { get; set; }
        public string DriverVersion { get; set; }
        public string HardwareId { get; set; }
        public string InfName { get; set; }
        public bool IsSigned { get; set; }
        public string Location { get; set; }
        public string Pdo { get; set; }
        public string Manufacturer { get; set; }
        public DateTime LastChanged { get; set; }
        public PnpSignedDriverUni PnpSignedDriverUni { get; set; }
        public Asset Asset { get; set; }
    }
}
