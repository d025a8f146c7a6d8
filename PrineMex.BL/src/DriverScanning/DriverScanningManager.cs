/*
 * Scans Windows drivers on a WMI target through an injected driver scanner, stores the results
 * through one repository per driver kind, and prunes the shared driver "uni" tables. Each scan
 * method passes the target and the configured server to the scanner. The printer path also scans
 * the linked devices, saves them, and then fills in the printer drivers with registry data. The
 * XML save path handles each driver kind on its own: when a kind has data, that asset's old rows
 * are removed and the new ones are saved. Three caches map a driver's unique string to its uni id,
 * each guarded by its own reader-writer lock, and cleanup clears a cache whenever rows were
 * removed from its table.
 */
using System.Collections.Concurrent;
using System.Linq.Expressions;
using Ralvorix.EF.Toolkit;
using PrineMex.Domain.DriverScanning;
using PrineMex.Domain.DriverScanning.Lookups;
using PrineMex.Domain.Scanning;
using PrineMex.BL.Helpers;
using PrineMex.IBL;
using PrineMex.IBL.DriverScanning;
using PrineMex.IBL.UniTables;
using PrineMex.IDL.DriverScanning;
using PrineMex.Logging;
using PrineMex.Utilities.BaseClasses;
using PrineMex.Utilities.Data;
using PrineMex.Utilities.ELinq;
using PrineMex.Utilities.Exceptions;
using Ralvorix.Scanning.Windows.DriverScanning;
using System.Management;
using System.Text;

namespace PrineMex.BL.DriverScanning;

[System.CLSCompliant(false)]
public partial class DriverScanningManager(
    IDriverScanner driverScanner, ISystemDriverRepository systemDriverRepository,
    IPnpSignedDriverRepository pnpSignedDriverRepository, IPrinterDriverRepository printerDriverRepository,
    ISystemDriverPnpEntityRepository systemDriverPnpEntityRepository,
    IPrinterDriverDeviceRepository printerDriverDeviceRepository, IScanConfig scanConfig,
    ISystemDriverUniRepository systemDriverUniRepository,
    IPnpSignedDriverUniRepository pnpSignedDriverUniRepository,
    IPrinterDriverUniRepository printerDriverUniRepository,
    IAssetErrorManager assetErrorManager, IDatabase db)
    : IDriverScanningManager, IUniCleanupManager
{
    /// <summary>
    /// Every constructor parameter is null-checked here, so a missing dependency throws
    /// ArgumentNullException when the manager is created, not later during a scan.
    /// </summary>
    private readonly IDriverScanner _driverScanner = driverScanner ?? throw new ArgumentNullException(nameof(driverScanner));

    private readonly ISystemDriverRepository _systemDriverRepository =
        systemDriverRepository ?? throw new ArgumentNullException(nameof(systemDriverRepository));

    private readonly IPnpSignedDriverRepository _pnpSignedDriverRepository =
        pnpSignedDriverRepository ?? throw new ArgumentNullException(nameof(pnpSignedDriverRepository));

    private readonly IPrinterDriverRepository _printerDriverRepository =
        printerDriverRepository ?? throw new ArgumentNullException(nameof(printerDriverRepository));

    private readonly ISystemDriverPnpEntityRepository _systemDriverPnpEntityRepository =
        systemDriverPnpEntityRepository ?? throw new ArgumentNullException(nameof(systemDriverPnpEntityRepository));

    private readonly IPrinterDriverDeviceRepository _printerDriverDeviceRepository =
        printerDriverDeviceRepository ?? throw new ArgumentNullException(nameof(printerDriverDeviceRepository));

    private readonly IScanConfig _scanConfig = scanConfig ?? throw new ArgumentNullException(nameof(scanConfig));

    private readonly ISystemDriverUniRepository _systemDriverUniRepository =
        systemDriverUniRepository ?? throw new ArgumentNullException(nameof(systemDriverUniRepository));

    private readonly IPnpSignedDriverUniRepository _pnpSignedDriverUniRepository =
        pnpSignedDriverUniRepository ?? throw new ArgumentNullException(nameof(pnpSignedDriverUniRepository));

    private readonly IPrinterDriverUniRepository _printerDriverUniRepository =
        printerDriverUniRepository ?? throw new ArgumentNullException(nameof(printerDriverUniRepository));

    private readonly IAssetErrorManager _assetErrorManager = assetErrorManager ?? throw new ArgumentNullException(nameof(assetErrorManager));

    private readonly IDatabase _database = db ?? throw new ArgumentNullException(nameof(db));

    /// <summary>
    /// These locks are static, so every instance of the manager shares them. Each one guards the
    /// cache of the same driver kind while it is rebuilt or cleared.
    /// </summary>
    private static readonly ReaderWriterLockSlim _systemDriverUniLock = new();
    private static readonly ReaderWriterLockSlim _pnpSignedDriverUniLock = new();
    private static readonly ReaderWriterLockSlim _printerDriverUniLock = new();

    /// <summary>
    /// The keys are a driver's unique string and the values are uni ids. Keys compare
    /// case-insensitively under the invariant culture, so strings that differ only in case share
    /// one entry.
    /// </summary>
    private ConcurrentDictionary<string, int> _systemDriverUniCache = new(StringComparer.InvariantCultureIgnoreCase);
    private ConcurrentDictionary<string, int> _pnpSignedDriverUniCache = new(StringComparer.InvariantCultureIgnoreCase);
    private ConcurrentDictionary<string, int> _printerDriverUniCache = new(StringComparer.InvariantCultureIgnoreCase);

    #region ScanningManager methods

    /// <summary>
    /// The scan methods below forward the target and this server's configuration to the scanner,
    /// and return whatever it yields without checking it.
    /// </summary>
    public IEnumerable<SystemDriver> ScanSystemDrivers(WmiScanningTarget target) =>
        _driverScanner.ScanSystemDrivers(target, _scanConfig.ThisServer);

    public IEnumerable<SystemDriverPnpEntity> ScanSystemDriverPnPEntities(WmiScanningTarget target) =>
        _driverScanner.ScanSystemDriverPnPEntities(target, _scanConfig.ThisServer);

    private IEnumerable<PrinterDriverDevice> ScanPrinterDriverDevices(WmiScanningTarget target) => _driverScanner.ScanDriverForDevice(target, _scanConfig.ThisServer);

    public IEnumerable<PrinterDriver> ScanPrinterDrivers(WmiScanningTarget target) =>
        _driverScanner.ScanPrinterDrivers(target, _scanConfig.ThisServer);

    /// <summary>
    /// Returns the printer drivers completed with registry data. A null scan result counts as a
    /// timeout, and any exception is logged instead of thrown; both cases return an empty sequence.
    /// </summary>
    public IEnumerable<PrinterDriver> ScanPrinterDriverCompletelyAndSaveLinkedDevices(WmiScanningTarget target,
        IScanningAsset myScanningAsset)
    {
        // Holds the error text returned by the device save step. If a later step throws, this text
        // is logged in place of the generic failure message.
        var text = string.Empty;

        try
        {
            var items = ScanPrinterDrivers(target);
            // The scanner signals a timeout with null, not with an empty sequence. An asset error
            // is recorded without a db context, and the method returns early.
            if (items == null)
            {
                AddPrinterDriverTimeoutError(myScanningAsset, null);

                return [];
            }

            // The drivers are materialized once so the registry completion step works on a
            // concrete list.
            var list = items.ToList();

            List<PrinterDriverDevice> list2 = [.. ScanPrinterDriverDevices(target)];
            // The devices are enumerated for logging only when Driver debug output is enabled,
            // which avoids building one string per device when it is not.
            if (Logger.ShouldBeLogged(LogSection.Driver, LogLevel.Debug))
            {
                Logger.LogSection(LogSection.Driver, LogLevel.Debug, $"{list2.Count} devices found");
                foreach (var item in list2)
                {
                    Logger.LogSection(LogSection.Driver, LogLevel.Debug, "name: " + item.Name + ", deviceid: " +
                        (string.IsNullOrWhiteSpace(item.DeviceId)
                            ? "no device id"
                            : "\r\ndevice id: " + item.DeviceId));
                }
            }

            // Devices are saved before the drivers are completed. A failed save does not throw, so
            // driver completion still runs.
            text = SavePrinterDriverDevices(list2);
            return CompletePrinterDriversWithRegistryData(list, myScanningAsset.WmiInfo.OmsWMI, myScanningAsset.WmiInfo.Options);
        }
        catch (Exception ex)
        {
            var text2 = text.IsNullOrEmpty()
                ? "Scanning printer drivers failed on " + target.AssetUnique + " (ID: " + target.AssetId +
                    ", IP: " + target.IpAddress +
                    ")\r\n"
                : text;
            Logger.Error(text2, ex);
        }

        return [];
    }

    public IEnumerable<PnpSignedDriver> ScanPnpSignedDrivers(WmiScanningTarget target) =>
        _driverScanner.ScanPnpSignedDrivers(target, _scanConfig.ThisServer);

    /// <summary>
    /// Returns without any repository call when the list is null or empty. A repository failure is
    /// logged together with the asset's unique name, id and IP, and is not rethrown.
    /// </summary>
    public void SaveSystemDriversPnpEntities(IScanningAsset myScanningAsset,
        IList<SystemDriverPnpEntity> systemDriversPnpEntities, IDbContext dbContext = null)
    {
        try
        {
            if (systemDriversPnpEntities.IsNullOrEmpty())
            {
                return;
            }

            _systemDriverPnpEntityRepository.AddRange(systemDriversPnpEntities, dbContext);
        }
        catch (Exception ex)
        {
            Logger.Error("Saving system drivers pnp entities failed on " + myScanningAsset.AssetUnique + " (ID: " +
                         myScanningAsset.AssetIdNumeric +
                         ", IP: " + myScanningAsset.IpAddress + ")\r\n", ex);
        }
    }

    /// <summary>
    /// Returns an empty string on success or when there is nothing to save. On failure it returns a
    /// message built from the innermost exception instead of throwing, so the caller decides
    /// whether to log it.
    /// </summary>
    private string SavePrinterDriverDevices(IList<PrinterDriverDevice> devices)
    {
        try
        {
            if (devices.IsNullOrEmpty())
            {
                return string.Empty;
            }

            _printerDriverDeviceRepository.AddRange(devices);

            return string.Empty;
        }
        catch (Exception ex)
        {
            return "save printer driver devices failed: " + ex.GetInnermostExceptionMessage();
        }
    }

    /// <summary>
    /// Records a printer-driver timeout for the asset under a fixed config name and error type.
    /// RemoveOldPrinterDriverScanErrors removes errors by that same type.
    /// </summary>
    private void AddPrinterDriverTimeoutError(IScanningAsset scanningAsset, IDbContext dbContext)
    {
        AssetError assetError = new()
        {
            AssetId = Convert.ToInt32(scanningAsset.AssetID),
            CFGname = "DriverScanning",
            ErrorText = "Timeout while printer driver scanning",
            Errortype = AssetErrorType.DriverScanner_ScanningPrinterDrivers
        };

        _assetErrorManager.Add(assetError, dbContext);
    }

    #endregion

    #region ScanningSaveManager methods


    /// <summary>
    /// Double-checked under the write lock: the cache is replaced only if it is null or empty, so
    /// concurrent callers load it from the database at most once until it is cleared again. The
    /// cache is passed by ref so the caller's field receives the new dictionary.
    /// </summary>
    public static void InitializeDriverUniCacheIfEmpty(ref ConcurrentDictionary<string, int> cache,
        ReaderWriterLockSlim @lock, Func<IDbContext, Dictionary<string, int>> loadCache, IDbContext dbContext)
    {
        @lock.EnterWriteLock();
        try
        {
            if (cache.IsNullOrEmpty())
            {
                var dictionary = loadCache(dbContext);
                // A null load result becomes an empty dictionary. The cache then stays empty, so
                // the next call will try to load it again.
                dictionary ??= new Dictionary<string, int>(0, StringComparer.InvariantCultureIgnoreCase);
                cache = new ConcurrentDictionary<string, int>(dictionary, StringComparer.InvariantCultureIgnoreCase);
            }
        }
        finally
        { @lock.ExitWriteLock(); }
    }

    /// <summary>
    /// Cuts each oversized text field to its length limit: DeviceName 300, Description 400,
    /// DeviceClass 60, DriverProviderName 200, Signer 200. Each original value is logged before it
    /// is replaced.
    /// </summary>
    private static void TrimPnpSignedDriverUniFields(PnpSignedDriverUni driverUni)
    {
        StringBuilder stringBuilder = new();

        if (TryTruncateField(driverUni.DeviceName, 300, out var newPropertyValue))
        {
            // The interpolation runs before the assignment below, so the log shows the full,
            // untrimmed value.
            stringBuilder.AppendLine($"PlugAndPlayManager.Service:   Trimming long DeviceName: '{driverUni.DeviceName}'");
            driverUni.DeviceName = newPropertyValue;
        }

        if (TryTruncateField(driverUni.Description, 400, out var newPropertyValue2))
        {
            stringBuilder.AppendLine($"PlugAndPlayManager.Service:   Trimming long Description: '{driverUni.Description}'");
            driverUni.Description = newPropertyValue2;
        }

        if (TryTruncateField(driverUni.DeviceClass, 60, out var newPropertyValue3))
        {
            stringBuilder.AppendLine($"PlugAndPlayManager.Service:   Trimming long DeviceClass: '{driverUni.DeviceClass}'");
            driverUni.DeviceClass = newPropertyValue3;
        }

        if (TryTruncateField(driverUni.DriverProviderName, 200, out var newPropertyValue4))
        {
            stringBuilder.AppendLine($"PlugAndPlayManager.Service:   Trimming long DriverProviderName: '{driverUni.DriverProviderName}'");
            driverUni.DriverProviderName = newPropertyValue4;
        }

        if (TryTruncateField(driverUni.Signer, 200, out var newPropertyValue5))
        {
            stringBuilder.AppendLine($"PlugAndPlayManager.Service:   Trimming long Signer: '{driverUni.Signer}'");
            driverUni.Signer = newPropertyValue5;
        }

        // All trimmed fields are reported in one warning, and nothing is logged when no field was
        // cut.
        string text = stringBuilder.ToString();
        if (!string.IsNullOrWhiteSpace(text))
        {
            Logger.LogSection(LogSection.Driver, LogLevel.Warn, text);
        }

    }

    /// <summary>
    /// For each driver kind present in the XML data, the asset's old rows are deleted first, so a
    /// re-import replaces that kind instead of adding duplicates. A kind that is null or empty
    /// leaves its existing rows untouched.
    /// </summary>
    public void SaveWindowsDriverDataRetrievedFromXml(IScanningAsset myScanningAsset, XmlDriverData driverData,
        IDbContext dbContext = null)
    {
        var text = string.Empty;
        try
        {
            if (!driverData.SystemDrivers.IsNullOrEmpty())
            {
                RemoveOldSystemDriversByAssetId(myScanningAsset.AssetIdNumeric);
                SaveSystemDrivers(driverData.SystemDrivers, myScanningAsset, dbContext);
            }

            if (!driverData.PnpSignedDrivers.IsNullOrEmpty())
            {
                RemoveOldPnpSignedDriversByAssetId(myScanningAsset.AssetIdNumeric);
                SavePnpSignedDrivers(driverData.PnpSignedDrivers, myScanningAsset, dbContext);
            }

            if (!driverData.PrinterDrivers.IsNullOrEmpty())
            {
                RemoveOldPrinterDriversByAssetId(myScanningAsset.AssetIdNumeric);
                SavePrinterDrivers(driverData.PrinterDrivers, myScanningAsset, dbContext);
            }

            if (!driverData.PrinterDriverDevices.IsNullOrEmpty())
            {
                RemoveOldPrinterDriverDeviceByAssetId(myScanningAsset.AssetIdNumeric);
                // A device save failure comes back as text instead of an exception. That text is
                // used only if a later step throws.
                text = SavePrinterDriverDevices(driverData.PrinterDriverDevices);
            }

            // PnP entities come last, so the early return here skips only their removal and save.
            if (driverData.SystemDriverPnpEntities.IsNullOrEmpty())
            {
                return;
            }

            RemoveOldSystemDriverPnpEntitiesByAssetId(myScanningAsset.AssetIdNumeric);
            SaveSystemDriversPnpEntities(myScanningAsset, driverData.SystemDriverPnpEntities);
        }
        catch (Exception ex)
        {
            // The device save error, when there is one, replaces the generic message naming the
            // asset.
            var text2 = text.IsNullOrEmpty()
                ? "Saving driver data from XMLs failed on " + myScanningAsset.AssetUnique + " (ID: " +
                    myScanningAsset.AssetIdNumeric +
                    ", IP: " + myScanningAsset.IpAddress + ")\r\n"
                : text;

            Logger.Error(text2, ex);
        }
    }

    /// <summary>
    /// Each RemoveOld method removes, through its repository, the rows whose AssetId equals the
    /// given id.
    /// </summary>
    public void RemoveOldSystemDriversByAssetId(int assetId)
    {
        _systemDriverRepository.RemoveBy(y => y.AssetId == assetId);
    }

    public void RemoveOldPnpSignedDriversByAssetId(int assetId)
    {
        _pnpSignedDriverRepository.RemoveBy(y => y.AssetId == assetId);
    }

    public void RemoveOldPrinterDriversByAssetId(int assetId)
    {
        _printerDriverRepository.RemoveBy(y => y.AssetId == assetId);
    }

    public void RemoveOldSystemDriverPnpEntitiesByAssetId(int assetId)
    {
        _systemDriverPnpEntityRepository.RemoveBy(y => y.AssetId == assetId);
    }

    public void RemoveOldPrinterDriverDeviceByAssetId(int assetId)
    {
        _printerDriverDeviceRepository.RemoveBy(y => y.AssetId == assetId);
    }

    /// <summary>
    /// Clears the timeout errors added by AddPrinterDriverTimeoutError for this asset.
    /// </summary>
    public void RemoveOldPrinterDriverScanErrors(int assetId)
    {
        _assetErrorManager.RemoveErrorByAssetIdAndErrorType(assetId, AssetErrorType.DriverScanner_ScanningPrinterDrivers);
    }

    #endregion

    /// <summary>
    /// Runs only when this server's cached configuration enables uni cleanup. Each of the three uni
    /// tables is pruned in turn, under its own write lock.
    /// </summary>
    public void RemoveAndSaveMultipleOlderThanDays(int numberOfDays, IDbContext dbContext)
    {
        if (!_scanConfig.TsysAsServersCache.ThisServer.ShouldCleanDriverUnis)
        {
            return;
        }

        _pnpSignedDriverUniLock.EnterWriteLock();
        try
        {
            // The cache is cleared only when rows were actually removed, because it may still hold
            // ids of the deleted rows. Once it is empty, InitializeDriverUniCacheIfEmpty reloads
            // it from the database.
            var num = _pnpSignedDriverUniRepository.RemoveAndSaveMultipleOlderThanDays(numberOfDays, dbContext);
            if (num > 0)
            {
                _pnpSignedDriverUniCache.Clear();
            }
        }
        finally
        {
            _pnpSignedDriverUniLock.ExitWriteLock();
        }

        // The locks are taken one at a time and each is released in a finally block, so a failure
        // in one table still releases its lock. A failure does, however, stop the pruning of the
        // tables that follow it.
        _printerDriverUniLock.EnterWriteLock();
        try
        {
            var num2 = _printerDriverUniRepository.RemoveAndSaveMultipleOlderThanDays(numberOfDays, dbContext);
            if (num2 > 0)
            {
                _printerDriverUniCache.Clear();
            }
        }
        finally
        {
            _printerDriverUniLock.ExitWriteLock();
        }

        _systemDriverUniLock.EnterWriteLock();
        try
        {
            var num3 = _systemDriverUniRepository.RemoveAndSaveMultipleOlderThanDays(numberOfDays, dbContext);
            if (num3 > 0)
            {
                _systemDriverUniCache.Clear();
            }
        }
        finally
        {
            _systemDriverUniLock.ExitWriteLock();
        }
    }

    /// <summary>
    /// Passes the WMI scope and connection options from the asset, so registry reads use the same
    /// connection as the scan.
    /// </summary>
    private IEnumerable<PrinterDriver> CompletePrinterDriversWithRegistryData(List<PrinterDriver> printerDrivers, ManagementScope scope, ConnectionOptions options)
    {
        return _driverScanner.CompletePrinterDriverDataInListWithRegistryData(printerDrivers, scope, options);
    }

    /// <summary>
    /// Returns the drivers that end up with a positive DriverUniId. A cache hit assigns the id
    /// without calling the database. On a miss, the upsert is tried, and tried once more if it
    /// returns zero or less. A successful id is cached for later drivers with the same unique
    /// string.
    /// </summary>
    private static List<TDriver> ResolveDriverUniIds<TDriver>(IEnumerable<TDriver> drivers, Func<TDriver, int> upsertDriverUni,
        ConcurrentDictionary<string, int> cache) where TDriver : class, IDriver
    {
        List<TDriver> list = [];
        foreach (var item in drivers)
        {
            // A driver without a uni reference is skipped before any cache lookup or upsert, and
            // it is left out of the result.
            if (!item.HasDriverUniReference())
            {
                Logger.LogSection(LogSection.Driver, LogLevel.Debug, $"UserMessage: Skipping driver because it had no driver uni reference. Driver: {item}");
                continue;
            }

            var uniqueString = item.ToUniqueString();
            if (cache.TryGetValue(uniqueString, out var value))
            {
                item.DriverUniId = value;
            }
            else
            {
                var num = upsertDriverUni(item);
                if (num <= 0)
                {
                    Logger.LogSection(LogSection.Driver, LogLevel.Debug, $"UserMessage: Returned driver uni id was 0. Retrying upsert of driver. Driver: {item}, DriverUni: {uniqueString}");
                    num = upsertDriverUni(item);
                }

                if (num <= 0)
                {
                    Logger.LogSection(LogSection.Driver, LogLevel.Debug, $"UserMessage: Returned driver uni id was still 0. Skipping. Driver: {item}, Driver uni: {uniqueString}");
                }
                else
                {
                    // TryAdd keeps an existing entry if another caller cached the same key first.
                    cache.TryAdd(uniqueString, num);
                    item.DriverUniId = num;
                }
            }

            // The uni reference is cleared for every driver that reaches this point, whether or
            // not it received an id.
            item.ClearDriverUniReference();
            if (item.DriverUniId > 0)
            {
                list.Add(item);
            }
        }

        return list;
    }

    /// <summary>
    /// Warns only when fewer rows were inserted than expected, and puts the difference in the
    /// message. For example, 10 expected and 7 inserted gives 3.
    /// </summary>
    private static void LogPartialInsert(string methodName, int expectedCount, int insertedCount, IScanningAsset scanningAsset)
    {
        int num = expectedCount - insertedCount;
        if (num <= 0)
        {
            return;
        }

        Logger.LogSection(LogSection.Driver, LogLevel.Warn, $"{methodName}: Inserted {num} of {expectedCount} for {scanningAsset.AssetUnique} (ID: {scanningAsset.AssetIdNumeric}, IP: {scanningAsset.IpAddress})  Timestamps on the DB will not correspond to these values.");
    }

    /// <summary>
    /// Returns true only when the value was cut. Null, empty and short values come back unchanged
    /// with false. For example, "abcdef" with a limit of 4 gives "abcd" and true.
    /// </summary>
    internal static bool TryTruncateField(string value, int maxLength, out string truncated)
    {
        if (string.IsNullOrEmpty(value) || value.Length <= maxLength)
        {
            truncated = value;
            return false;
        }

        // The range slice keeps the first maxLength characters, counted in UTF-16 code units.
        truncated = value[..maxLength];
        return true;
    }
}
