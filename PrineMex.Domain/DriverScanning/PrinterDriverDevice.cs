using System.Runtime.InteropServices;

namespace PrineMex.Domain.DriverScanning
{
    [ComVisible(false)]
    public class PrinterDriverDevice
    {
        public long PrinterDriverDeviceId { get; set; }
        public string Name { get; set; }
        public string DeviceId { get; set; }
        public int AssetId { get; set; }
    }
}
