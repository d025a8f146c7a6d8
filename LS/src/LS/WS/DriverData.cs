using System;
using System.Data;
using LS.Models.DriverScanning;

namespace LS.WS
{
    /// <summary>Code for Asset/Drivers.aspx: the system, PnP signed and printer drivers the scanning service's driver
    /// scanner saved for an asset, with each scan item's last scan and wait time.</summary>
    public static class DriverData
    {
        // The scan items' tsysWaittime names (the page's tab ids).
        private const string SystemDriverItem = "SystemDrivers";
        private const string PnpSignedDriverItem = "PnpSignedDrivers";
        private const string PrinterDriverItem = "PrinterDrivers";

        /// <summary>The service's AssetErrorType.DriverScanner (AssetError.Errortype).</summary>
        private const int DriverScannerError = 8;

        public static DriverInfo Load(DriverInfo info)
        {
            IDbDataParameter asset() => DB.NewDBParameter("@assetid", info.AssetId);

            info.SystemDriverScanTime = ScanTime(info.AssetId, SystemDriverItem);
            info.PnpSignedDriverScanTime = ScanTime(info.AssetId, PnpSignedDriverItem);
            info.PrinterDriversScanTime = ScanTime(info.AssetId, PrinterDriverItem);
            info.IsSystemDriverScanningEnabled = IsScanned(SystemDriverItem);
            info.IsPnpSignedDriverScanningEnabled = IsScanned(PnpSignedDriverItem);
            info.IsPrinterDriverScanningEnabled = IsScanned(PrinterDriverItem);

            info.SystemDrivers = DB.ExecuteDataset("SELECT u.Caption, u.Name, d.PathName, d.ServiceType, d.StartMode, d.State " +
                                                   "FROM Ralvorix.SystemDrivers d INNER JOIN PCH_SystemDriversUni u ON u.SystemDriversUniId = d.DriverUniId " +
                                                   "WHERE d.AssetId = @assetid ORDER BY u.Name", true, asset()).DataTableToList<SystemDriver>();
            // The uni table of the PnP signed drivers and the printer drivers' table are hidden strings in the
            // service's mappings: named by the placeholders those yield, as the schema holds them.
            info.PnpSignedDrivers = DB.ExecuteDataset("SELECT u.DeviceName, u.Description, d.FriendlyName, u.DeviceClass, u.DriverProviderName, d.DriverVersion, d.HardwareId, d.Pdo, d.DeviceId " +
                                                      "FROM Relations.PnpSignedDriver d INNER JOIN [[string -2003549132]]].[[string -2003433684]]] u ON u.[[string -2003433490]]] = d.DriverUniId " +
                                                      "WHERE d.AssetId = @assetid ORDER BY u.DeviceName", true, asset()).DataTableToList<PnpSignedDriver>();
            info.PrinterDrivers = DB.ExecuteDataset("SELECT u.Name, d.DriverPath, u.Provider, d.Version, d.DriverVersion, d.PrintProcessor, d.HardwareId " +
                                                    "FROM [[MappingStrings.DriverScanningSchema]]].[[MappingStrings.PrinterDriverTable]]] d INNER JOIN PRINTER_DRIVER_UNI u ON u.pdu_id = d.[[MappingStrings.DriverUniIdColumnName]]] " +
                                                    "WHERE d.AssetId = @assetid ORDER BY u.Name", true, asset()).DataTableToList<PrinterDriver>();
            info.PrinterDriverErrorText = Convert.ToString(DB.ExecuteScalar("SELECT TOP 1 ErrorText FROM AssetError WHERE AssetId = @assetid AND Errortype = @errortype",
                                                                            true, asset(), DB.NewDBParameter("@errortype", DriverScannerError)));
            return info;
        }

        /// <summary>The item's last scan of the asset (LastScans) with its wait time, in the columns the page reads.</summary>
        private static DataRow ScanTime(int assetId, string item)
        {
            DataTable scan = DB.ExecuteDataset("SELECT tsysWaittime.CFGname, tsysWaittime.Waitdays, LastScans.Lasttime, LastScans.Scantime " +
                                               "FROM LastScans INNER JOIN tsysWaittime ON tsysWaittime.CFGCode = LastScans.CFGcode " +
                                               "WHERE LastScans.AssetID = @assetid AND tsysWaittime.CFGname = @cfgname",
                                               true, DB.NewDBParameter("@assetid", assetId), DB.NewDBParameter("@cfgname", item));
            return scan.Rows.Count > 0 ? scan.Rows[0] : null;
        }

        /// <summary>An item is scanned unless its wait time is -1, as the item wait-time page sets it.</summary>
        private static bool IsScanned(string item) =>
            Convert.ToString(DB.ExecuteScalar("SELECT Waitdays FROM tsysWaittime WHERE CFGname = @cfgname", true, DB.NewDBParameter("@cfgname", item))) != "-1";
    }
}
