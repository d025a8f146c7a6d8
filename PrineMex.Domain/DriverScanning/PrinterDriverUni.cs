using System.Runtime.InteropServices;

namespace PrineMex.Domain.DriverScanning
{
    [ComVisible(false)]
    public class PrinterDriverUni : IDriverUni
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string Manufacturer { get; set; }
        public string Provider { get; set; }
        public string SupportedPlatform { get; set; }
        public DateTime CreationDate { get; set; }
        public List<PrinterDriver> PrinterDrivers { get; set; } = new List<PrinterDriver>();
    }
}
