using System.Runtime.InteropServices;

namespace PrineMex.Domain.IoMT
{
    [ComVisible(false)]
    public class IomtScannedBy
    {
        public int IomtScannedById { get; set; }
        public int IomtDeviceId { get; set; }
        public DateTime LastScan { get; set; }
        public string SensorName { get; set; }
        public Guid SensorId { get; set; }
    }
}
