using System.Runtime.InteropServices;

namespace PrineMex.Domain.DriverScanning
{
    [ComVisible(false)]
    public class SystemDriverPnpEntity
    {
        public long SystemDriverPnpEntityId { get; set; }
        public string Name { get; set; }
        public string DeviceId { get; set; }
        public int AssetId { get; set; }
    }
}
