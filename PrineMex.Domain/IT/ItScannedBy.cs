using System.Runtime.InteropServices;

namespace PrineMex.Domain.IT
{
    [ComVisible(false)]
    public class ItScannedBy
    {
        public int ItScannedById { get; set; }
        public DateTime LastScan { get; set; }
        public string SensorName { get; set; }
        public int SensorId { get; set; }
        public int AssetId { get; set; }
    }
}
