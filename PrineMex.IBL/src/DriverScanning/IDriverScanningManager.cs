/*
 * Declares driver handling in three groups. Scan methods read system drivers, PnP entities,
 * printer drivers and signed PnP drivers from a WmiScanningTarget. Save methods store those lists
 * for an IScanningAsset, and each takes an optional IDbContext, so several saves can share one
 * context. RemoveOld methods take only an asset id and no context.
 * SaveWindowsDriverDataRetrievedFromXml saves XmlDriverData instead of a scan result.
 */
using Ralvorix.EF.Toolkit;
using PrineMex.Domain.DriverScanning;
using PrineMex.Domain.Scanning;

namespace PrineMex.IBL.DriverScanning
{
    public interface IDriverScanningManager
    {
        IEnumerable<SystemDriver> ScanSystemDrivers(WmiScanningTarget target);

        IEnumerable<SystemDriverPnpEntity> ScanSystemDriverPnPEntities(WmiScanningTarget target);

        IEnumerable<PrinterDriver> ScanPrinterDrivers(WmiScanningTarget target);

        /// <summary>
        /// The only Scan method that also takes the IScanningAsset.
        /// </summary>
        IEnumerable<PrinterDriver> ScanPrinterDriverCompletelyAndSaveLinkedDevices(WmiScanningTarget target, IScanningAsset myScanningAsset);

        IEnumerable<PnpSignedDriver> ScanPnpSignedDrivers(WmiScanningTarget target);

        void SaveSystemDrivers(IList<SystemDriver> systemDrivers, IScanningAsset myScanningAsset, IDbContext? dbContext = null);

        void SavePnpSignedDrivers(IList<PnpSignedDriver> pnpSignedDrivers, IScanningAsset myScanningAsset, IDbContext? dbContext = null);

        void SavePrinterDrivers(IList<PrinterDriver> printerDrivers, IScanningAsset myScanningAsset, IDbContext? dbContext = null);

        /// <summary>
        /// Takes the asset first and the list second, the reverse of the other Save methods.
        /// </summary>
        void SaveSystemDriversPnpEntities(IScanningAsset myScanningAsset, IList<Domain.DriverScanning.SystemDriverPnpEntity> systemDriversPnpEntities, IDbContext? dbContext = null);

        void SaveWindowsDriverDataRetrievedFromXml(IScanningAsset myScanningAsset, XmlDriverData driverData, IDbContext? dbContext = null);

        void RemoveOldSystemDriversByAssetId(int assetId);

        void RemoveOldPnpSignedDriversByAssetId(int assetId);

        void RemoveOldPrinterDriversByAssetId(int assetId);

        void RemoveOldSystemDriverPnpEntitiesByAssetId(int assetId);

        void RemoveOldPrinterDriverDeviceByAssetId(int assetId);

        void RemoveOldPrinterDriverScanErrors(int assetId);
    }
}
