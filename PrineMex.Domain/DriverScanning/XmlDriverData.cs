namespace PrineMex.Domain.DriverScanning
{
    /// <summary>
    /// Driver data of one asset as read from an agent's XML scan file.
    /// </summary>
    public class XmlDriverData
    {
        public List<SystemDriver> SystemDrivers { get; set; } = new List<SystemDriver>();
        public List<SystemDriverPnpEntity> SystemDriverPnpEntities { get; set; } = new List<SystemDriverPnpEntity>();
        public List<PnpSignedDriver> PnpSignedDrivers { get; set; } = new List<PnpSignedDriver>();
        public List<PrinterDriver> PrinterDrivers { get; set; } = new List<PrinterDriver>();
        public List<PrinterDriverDevice> PrinterDriverDevices { get; set; } = new List<PrinterDriverDevice>();

        public List<SystemDriver> SystemDriverList { get; set; } = new List<SystemDriver>();
        public List<SystemDriverUni> SystemDriverUniList { get; set; } = new List<SystemDriverUni>();
        public List<SystemDriverPnpEntity> SystemDriverPnpEntityList { get; set; } = new List<SystemDriverPnpEntity>();
        public List<PrinterDriverUni> PrinterDriverUniList { get; set; } = new List<PrinterDriverUni>();
        public List<PrinterDriverDevice> PrinterDriverDeviceList { get; set; } = new List<PrinterDriverDevice>();
    }
}
