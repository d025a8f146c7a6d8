using System.Runtime.InteropServices;

namespace PrineMex.Domain.DriverScanning
{
    [ComVisible(false)]
    public class PrinterDriver
    {
        public int Id { get; set; }
        public int AssetId { get; set; }
        public int DriverUniId { get; set; }
        public string Version { get; set; }
        public string DriverVersion { get; set; }
        public DateTime? DriverDate { get; set; }
        public string ConfigFile { get; set; }
        public string DataFile { get; set; }
        public string DriverPath { get; set; }
        public string FilePath { get; set; }
        public string HelpFile { get; set; }
        public string InfPath { get; set; }
        public string HardwareId { get; set; }
        public string PrintProcessor { get; set; }
        public string PrinterEnvironment { get; set; }
        public string DefaultDataType { get; set; }
        public string MonitorName { get; set; }
        public string OemUrl { get; set; }
        public DateTime LastChanged { get; set; }
        public PrinterDriverUni PrinterDriverUni { get; set; }
    }
}
