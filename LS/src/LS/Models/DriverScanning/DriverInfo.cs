using System.Collections.Generic;
using System.Data;

namespace LS.Models.DriverScanning
{
    /// <summary>What the asset's drivers tab (Asset/Drivers.aspx) shows; filled by LS.WS.DriverData.Load.</summary>
    public class DriverInfo
    {
        public int AssetId { get; set; }

        /// <summary>The scan item's last scan: CFGname, Waitdays (-1: not scanned), Lasttime, Scantime; null before the first scan.</summary>
        public DataRow SystemDriverScanTime { get; set; }
        public DataRow PnpSignedDriverScanTime { get; set; }
        public DataRow PrinterDriversScanTime { get; set; }

        public bool IsSystemDriverScanningEnabled { get; set; }
        public bool IsPnpSignedDriverScanningEnabled { get; set; }
        public bool IsPrinterDriverScanningEnabled { get; set; }

        /// <summary>The scanning service's driver scanner error of the asset (its printer driver scan timing out).</summary>
        public string PrinterDriverErrorText { get; set; }

        public List<SystemDriver> SystemDrivers { get; set; } = new List<SystemDriver>();
        public List<PnpSignedDriver> PnpSignedDrivers { get; set; } = new List<PnpSignedDriver>();
        public List<PrinterDriver> PrinterDrivers { get; set; } = new List<PrinterDriver>();
    }

    public class SystemDriver
    {
        public string Caption { get; set; }
        public string Name { get; set; }
        public string PathName { get; set; }
        public string ServiceType { get; set; }
        public string StartMode { get; set; }
        public string State { get; set; }
    }

    public class PnpSignedDriver
    {
        public string DeviceName { get; set; }
        public string Description { get; set; }
        public string FriendlyName { get; set; }
        public string DeviceClass { get; set; }
        public string DriverProviderName { get; set; }
        public string DriverVersion { get; set; }
        public string HardwareId { get; set; }
        public string Pdo { get; set; }
        public string DeviceId { get; set; }
    }

    public class PrinterDriver
    {
        public string Name { get; set; }
        public string DriverPath { get; set; }
        public string Provider { get; set; }
        public string Version { get; set; }
        public string DriverVersion { get; set; }
        public string PrintProcessor { get; set; }
        public string HardwareId { get; set; }
    }
}
