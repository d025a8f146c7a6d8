using System.Runtime.InteropServices;

namespace PrineMex.Domain.DriverScanning
{
    [ComVisible(false)]
    public class PnpSignedDriverUni : IDriverUni
    {
        public int Id { get; set; }
        public string DeviceName { get; set; }
        public string Description { get; set; }
        public string DeviceClass { get; set; }
        public string DriverProviderName { get; set; }
        public string Signer { get; set; }
        public DateTime CreationDate { get; set; }
        public List<PnpSignedDriver> PnpSignedDrivers { get; set; } = new List<PnpSignedDriver>();
    }
}
