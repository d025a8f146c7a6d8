using System.Runtime.InteropServices;

namespace PrineMex.Domain.Linux
{
    [ComVisible(false)]
    public partial class LinuxProcessor
    {
        public int Id { get; set; }
        public int AssetId { get; set; }
        public string Socket { get; set; }
        public string Type { get; set; }
        public string Family { get; set; }
        public string Manufacturer { get; set; }
        public string ID { get; set; }
        public string Version { get; set; }
        public string Voltage { get; set; }
        public string ExternalClock { get; set; }
        public string MaxSpeed { get; set; }
        public string CurrentSpeed { get; set; }
        public string Status { get; set; }
        public string SerialNumber { get; set; }
        public DateTime LastChanged { get; set; }
        public Asset Asset { get; set; }
    }
}
