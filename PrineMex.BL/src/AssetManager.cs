/*
 * Business logic for assets: most lookups and removals go straight to the asset repository, while
 * the creation paths build Asset entities with manufacturer/model custom records and MAC address
 * children, derive the unique key, numeric IP, location and radar timestamps, and then save.
 * Single assets are saved at once through AddAndSave. Bulk creation is two steps:
 * BuildAssetsForBulkInsert prepares unsaved entities, then BulkInsertAssets inserts them in chunks
 * and inserts their children once the generated IDs are known. The class also decides whether a
 * scan item is due from its wait period, collects last-scan times per config code, and finds the
 * earliest first-seen date.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Linq.Expressions;
using Ralvorix.EF.Toolkit;
using Ralvorix.Lookups.MacOui;
using PrineMex.Domain;
using PrineMex.Domain.Enums;
using PrineMex.Domain.Scanning;
using PrineMex.IBL;
using PrineMex.IDL;
using PrineMex.Logging;
using PrineMex.Utilities;
using PrineMex.Utilities.BaseClasses;
using PrineMex.Utilities.DateSources;
using PrineMex.Utilities.IpAddresses;
using Microsoft.Data.SqlClient;

namespace PrineMex.BL;

[CLSCompliant(false)]
public class AssetManager : IAssetManager
{
    private readonly IAssetRepository _assetRepository;
    private readonly IAssetCustomManager _assetCustomManager;
    private readonly IAssetMacAddressManager _assetMacAddressManager;
    private readonly IAssetGroupManager _assetGroupManager;
    private readonly ILastScanRepository _lastScanRepository;
    private readonly IDateTimeService _dateTimeService;
    /// <summary>
    /// Supplies this server's name, the IP-to-location mapping and the manufacturer translation
    /// used whenever an asset is built.
    /// </summary>
    private readonly IScanConfig _scanConfig;
    /// <summary>
    /// Used only to build the ContextManager in IsScanNow and GetFirstFirstSeen.
    /// </summary>
    private readonly IDbContextFactory _dbContextFactory;

    /// <summary>
    /// Every dependency is required; a null one throws ArgumentNullException naming that parameter.
    /// </summary>
    public AssetManager(IAssetRepository assetRepository, IAssetCustomManager assetCustomManager, IAssetMacAddressManager assetMacAddressManager, IAssetGroupManager assetGroupManager, ILastScanRepository lastScanRepository, IDateTimeService dateTimeService, IScanConfig scanConfig, IDbContextFactory dbContextFactory)
    {
        _assetRepository = assetRepository ?? throw new ArgumentNullException(nameof(assetRepository));
        _assetCustomManager = assetCustomManager ?? throw new ArgumentNullException(nameof(assetCustomManager));
        _assetMacAddressManager = assetMacAddressManager ?? throw new ArgumentNullException(nameof(assetMacAddressManager));
        _assetGroupManager = assetGroupManager ?? throw new ArgumentNullException(nameof(assetGroupManager));
        _lastScanRepository = lastScanRepository ?? throw new ArgumentNullException(nameof(lastScanRepository));
        _dateTimeService = dateTimeService ?? throw new ArgumentNullException(nameof(dateTimeService));
        _scanConfig = scanConfig ?? throw new ArgumentNullException(nameof(scanConfig));
        _dbContextFactory = dbContextFactory ?? throw new ArgumentNullException(nameof(dbContextFactory));
    }

    public Asset GetAsset(int assetId, IDbContext context)
    {
        return _assetRepository.GetAsset(assetId, context);
    }

    public Asset GetAssetAsNoTracking(int assetId, IDbContext context)
    {
        return _assetRepository.GetAssetAsNoTracking(assetId, context);
    }

    public Asset GetAssetByAssetNameInDomain(string assetName, string domainName, IDbContext context)
    {
        return _assetRepository.GetAssetByAssetNameInDomain(assetName, domainName, context);
    }
    
    public Asset GetAssetByAssetUnique(string computerUnique, IDbContext context)
    {
        return _assetRepository.GetAssetByAssetUnique(computerUnique, context, false);
    }

    public Asset GetAssetByMacAddress(string macAddress, IDbContext context)
    {
        return _assetRepository.GetAssetByMacAddress(macAddress, context, false);
    }

    public Dictionary<string, Asset> GetAssetsByMacAddresses(List<string> macAddresses, IDbContext context)
    {
        return _assetRepository.GetAssetsByMacAddresses(macAddresses, context);
    }

    public Dictionary<string, Asset> GetAssetsByAssetUniques(List<string> assetUniques, IDbContext context)
    {
        // Keys are compared case-insensitively, so "PC-1" and "pc-1" land on one entry and the
        // asset read later wins.
        var dict = new Dictionary<string, Asset>(StringComparer.OrdinalIgnoreCase);

        // A null or empty list returns the empty dictionary without querying the repository.
        if (assetUniques == null || assetUniques.Count == 0)
            return dict;

        var results = _assetRepository.GetAssetByAssetUnique(assetUniques, context);

        foreach (var asset in results)
        {
            // Assets without an AssetUnique cannot be keyed and are left out of the result.
            if (!string.IsNullOrEmpty(asset.AssetUnique))
                dict[asset.AssetUnique] = asset;
        }

        return dict;
    }
    
    public Dictionary<string, List<Asset>> GetAssetsByIpAddresses(List<string> ipAddresses, IDbContext context)
    {
        return _assetRepository.GetAssetsByIpAddresses(ipAddresses, context);
    }

    public List<Asset> GetAssetsByIpAddress(string ipAddress, IDbContext context)
    {
        return _assetRepository.GetAssetsByIpAddress(ipAddress, context);
    }

    public IEnumerable<int> GetAllAssetIds(IDbContext dbContext)
    {
        return _assetRepository.GetAllAssetIds(dbContext);
    }
    
    public IEnumerable<int> GetAllAssetIds(string scanserver, IDbContext dbContext)
    {
        return _assetRepository.GetAllAssetIds(scanserver, dbContext);
    }

    public Asset AddAndSaveHyperV(IDbContext dbContext, Asset tempAsset, string hyperVGuestManufacturer, string hyperVGuestModel)
    {
        // addMac is false, so Lastseen stays unset; the asset joins the default asset group only
        // after it has been saved.
        var asset = AddAndSaveAssetInternal(tempAsset, hyperVGuestManufacturer, hyperVGuestModel, dbContext, addMac: false);

        _assetGroupManager.AddAssetToDefaultAssetGroup(asset, dbContext);

        return asset;
    }

    public Asset AddAndSaveCdpOrLldpAsset(IDbContext dbContext, Asset tempAsset, string manufacturer, string model)
    {
        // Same defaults as the Hyper-V path, but the asset is not put into any asset group.
        var asset = AddAndSaveAssetInternal(tempAsset, manufacturer, model, dbContext, addMac: false);
        return asset;
    }

    public Asset AddAndSaveAsset(string deviceName, string ipAddress, string mac, string manufacturer, ScannedBy scannedBy, IDbContext dbContext)
    {
        // A blank or whitespace-only device name falls back to the IP address as the asset name.
        var assetName = string.IsNullOrWhiteSpace(deviceName)
            ? ipAddress
            : deviceName;

        // The location lookup result is used only when it is present and non-zero; a missing
        // mapping or a result of 0 both give -1. First-seen comes from the static
        // DateTimeServiceHelper, not the injected date service.
        return AddAndSaveAssetInternal(
            manufacturer: manufacturer,
            model: null,
            assetName: assetName,
            mac: mac,
            assetType: AssetTypes.Device,
            assetUnique: null,
            locationId: (_scanConfig.TsysIPLocations?.GetLocationIdForIp(ipAddress) is { } id and not 0 ? id : -1),
            memory: null,
            ipAddress: ipAddress,
            scanServer: _scanConfig.ThisServer,
            firstSeen: DateTimeServiceHelper.GetDatabaseDateTime(),
            scannedBy: scannedBy,
            dbContext: dbContext,
            addMac: false);
    }

    /// <summary>
    /// Same behaviour as the overload above, with the name made an optional last parameter.
    /// </summary>
    public Asset AddAndSaveAsset(string ipAddress, string mac, string manufacturer, ScannedBy scannedBy, IDbContext dbContext, string assetName = null)
    {
        var name = string.IsNullOrWhiteSpace(assetName) ? ipAddress : assetName;

        return AddAndSaveAssetInternal(
            manufacturer: manufacturer,
            model: null,
            assetName: name,
            mac: mac,
            assetType: AssetTypes.Device,
            assetUnique: null,
            locationId: (_scanConfig.TsysIPLocations?.GetLocationIdForIp(ipAddress) is { } id and not 0 ? id : -1),
            memory: null,
            ipAddress: ipAddress,
            scanServer: _scanConfig.ThisServer,
            firstSeen: DateTimeServiceHelper.GetDatabaseDateTime(),
            scannedBy: scannedBy,
            dbContext: dbContext,
            addMac: false);
    }

    /// <summary>
    /// Applies MAC vendor lookup to an asset's ASSETCUSTOM manufacturer if the lock is not set.
    /// </summary>
    public bool ApplyMacVendorToAsset(Asset asset, string macAddress)
    {
        // Only the first AssetCustom record is considered; an asset without any returns false and
        // is left unchanged.
        if (asset.AssetCustom == null || asset.AssetCustom.Count == 0)
            return false;

        var customRecord = asset.AssetCustom[0];

        // A null lock counts as unlocked; only an explicit true blocks the change.
        if (customRecord.ManufacturerLock.HasValue && customRecord.ManufacturerLock.Value)
            return false;

        // Apply MAC vendor lookup, then translate the manufacturer
        string oui = Lookup.TryGetVendor(macAddress, out var vendor)
            ? _scanConfig.TranslateManufacturer(vendor)
            : null;

        // When the vendor lookup fails, oui is null, so an existing manufacturer is replaced with
        // null. The comparison ignores case, so "Acme" against "ACME" reports no change. The
        // method returns true only when it wrote a new value.
        if (string.Equals(customRecord.Manufacturer, oui, StringComparison.OrdinalIgnoreCase))
            return false;

        customRecord.Manufacturer = oui;

        return true;
    }
    
    /// <summary>
    /// Builds asset entities from ARP entries without saving them.
    /// Sets scan defaults (Firstseen, ScannedBy, LastChanged) and applies MAC vendor lookup to ASSETCUSTOM.
    /// </summary>
    public List<Asset> BuildAssetsForBulkInsert(List<ArpTableEntry> arpEntries, IDbContext dbContext, ScannedBy scannedBy)
    {
        var assets = new List<Asset>(arpEntries.Count);
        // One timestamp is read for the whole list, so every built asset gets identical Firstseen
        // and LastChanged values.
        var databaseTime = DateTimeServiceHelper.GetDatabaseDateTime();

        foreach (var arpEntry in arpEntries)
        {
            // Only a null host name falls back to the IP address; an empty string is kept as the
            // name.
            var assetName = arpEntry.HostName ?? arpEntry.IpAddress;
            var locationId = _scanConfig.TsysIPLocations?.GetLocationIdForIp(arpEntry.IpAddress);

            var asset = new Asset
            {
                AssetName = assetName,
                Mac = arpEntry.MacAddress,
                Assettype = AssetTypes.Device,
                LocationID = (locationId is null or 0 ? -1 : locationId.Value),
                IPAddress = arpEntry.IpAddress,
                Scanserver = _scanConfig.ThisServer,
                Firstseen = databaseTime,
                ScannedBy = scannedBy,
                LastChanged = databaseTime
            };

            // forBulk makes the MAC child in memory rather than through the MAC address manager,
            // and the custom record starts with null manufacturer and model; the following line
            // then fills the manufacturer from the MAC vendor. Its return value is not needed
            // here.
            AddAssetDefaultsWithoutInsert(asset, null, null, dbContext, addMac: false, scannedBy: scannedBy, forBulk: true);
            ApplyMacVendorToAsset(asset, arpEntry.MacAddress);

            assets.Add(asset);
        }

        return assets;
    }
     
    /// <summary>
    /// Bulk-inserts a list of pre-built asset entities and then wires up the generated
    /// identity values onto their dependent ASSETCUSTOM and ASSETMACADDRESS children.
    /// </summary>
    public void BulkInsertAssets(List<Asset> assets, IDbContext dbContext)
    {
        // A null or empty list is a no-op.
        if (assets == null || assets.Count == 0)
            return;

        // Dedup MAC addresses within the batch to avoid unique constraint violations
        var seenMacs = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

        // Assets without a MAC are always kept; of several assets sharing a MAC, compared
        // case-insensitively, only the first is inserted and the rest are dropped. The filter runs
        // once through ToList before chunking into groups of 100, so 250 assets give batches of
        // 100, 100 and 50.
        foreach (var batch in Utils.Chunk(assets.Where(a =>
                     string.IsNullOrEmpty(a.Mac) || seenMacs.Add(a.Mac)).ToList(), 100))
        {
            var batchList = batch.ToList();
            var generatedIds = new List<int>();

            // The repository fills generatedIds with the identity values of the inserted rows.
            _assetRepository.BulkInsertAndSave(batchList, dbContext, insertedIds: generatedIds);

            // With no IDs returned, the children cannot be linked, so this batch's custom and MAC
            // records are not inserted.
            if (generatedIds.Count == 0)
                continue;

            // IDs are matched to assets by position, so a count mismatch makes the mapping
            // unreliable; the batch is logged and its children are skipped.
            if (generatedIds.Count != batchList.Count)
            {
                Logger.LogSection(LogSection.IpRange_SearchingIPRange, LogLevel.Warning, $"BulkInsert: batch size ({batchList.Count}) does not match generated ID count ({generatedIds.Count})", LoggingType.Verbose);
                continue;
            }

            // Assumes generatedIds is in the same order as batchList; the i-th ID becomes the
            // asset's Id and the AssetID of all its children.
            for (var i = 0; i < batchList.Count; i++)
            {
                batchList[i].Id = generatedIds[i];
                batchList[i].AssetCustom?.ForEach(ac => ac.AssetID = generatedIds[i]);
                batchList[i].AssetMacAddresses?.ForEach(mac => mac.AssetID = generatedIds[i]);
            }

            // Bulk insert custom records (manufacturer etc.)
            var customRecords = batchList
                .Where(a => a.AssetCustom != null && a.AssetCustom.Count > 0)
                .SelectMany(a => a.AssetCustom)
                .ToList();
            // Children go in only after their AssetID has been set from the generated identity.
            _assetCustomManager.BulkInsertAssetCustoms(customRecords, dbContext);

            // Bulk insert MAC address records
            var macRecords = batchList
                .Where(a => a.AssetMacAddresses != null && a.AssetMacAddresses.Count > 0)
                .SelectMany(a => a.AssetMacAddresses)
                .ToList();
            _assetMacAddressManager.BulkInsertAssetMacAddresses(macRecords, dbContext);
        }
    }

    /// <summary>
    /// Fills in the defaults, then returns whatever the repository's AddAndSave returns.
    /// </summary>
    private Asset AddAndSaveAssetInternal(Asset asset, string manufacturer, string model, IDbContext dbContext, bool addMac, ScannedBy? scannedBy = null)
    {
        AddAssetDefaultsWithoutInsert(asset, manufacturer, model, dbContext, addMac, scannedBy);
        return _assetRepository.AddAndSave(asset, dbContext);
    }
    
    private void AddAssetDefaultsWithoutInsert(Asset asset, string manufacturer, string model, IDbContext dbContext, bool addMac, ScannedBy? scannedBy = null, bool forBulk = false)
    {
        // The custom record list always comes from the given manufacturer and model, even when
        // both are null.
        var customData = _assetCustomManager.CreateAssetCustomList(manufacturer, model);
        // On the bulk path with a MAC present, a single MAC child is built in memory, stamped with
        // the database time. Otherwise the MAC address manager produces the list from asset.Mac
        // and the context.
        var macAddresses = forBulk && !string.IsNullOrEmpty(asset.Mac)
            ? new List<AssetMacAddress>(1)
              {
                  new()
                  {
                      LastChanged = _dateTimeService.GetDatabaseDateTime(),
                      Mac = asset.Mac
                  }
              }
            : _assetMacAddressManager.FillMacAddressesWithNewMacAddress(asset.Mac, dbContext);

        // The scan-type bitmask is set only when a scanner is given; the Hyper-V and CDP/LLDP
        // paths pass none and leave it unset.
        if (macAddresses.Count > 0 && scannedBy.HasValue)
        {
            macAddresses.ForEach(mac => mac.FoundByLastScanTypeBitmask = scannedBy.Value);
        }

        // Any children already on the asset are replaced, not merged.
        asset.AssetMacAddresses = macAddresses;
        asset.AssetCustom = customData;
        // IPNumeric stays null when there is no IP address, so no conversion is tried on an empty
        // string.
        asset.IPNumeric = !string.IsNullOrEmpty(asset.IPAddress) ? IpTools.IPtoIPnumeric(asset.IPAddress) : null;

        // An AssetUnique that was already set is kept; only a missing one is derived from the
        // asset's own data.
        if (string.IsNullOrEmpty(asset.AssetUnique))
        {
            asset.AssetUnique = asset.CreateAssetUnique();
        }

        // Assets found by AssetRadar count their first sighting as their latest radar scan.
        if (asset.ScannedBy == ScannedBy.AssetRadar)
        {
            asset.LastAssetRadarScan = asset.Firstseen;
        }

        // With addMac, a new asset is also treated as last seen at the moment it was first seen.
        if (addMac)
        {
            asset.Lastseen = asset.Firstseen;
        }
    }

    private Asset AddAndSaveAssetInternal(string manufacturer,
                                             string model,
                                             string assetName,
                                             string mac,
                                             AssetTypes assetType,
                                             string assetUnique,
                                             int locationId,
                                             decimal? memory,
                                             string ipAddress,
                                             string scanServer,
                                             DateTime firstSeen,
                                             ScannedBy scannedBy,
                                             IDbContext dbContext,
                                             bool addMac = true)
    {
        // Builds a new Asset from plain values and always uses the MAC address manager, with no
        // in-memory bulk path.
        var customData = _assetCustomManager.CreateAssetCustomList(manufacturer, model);

        // get MAC address
        var macAddresses = _assetMacAddressManager.FillMacAddressesWithNewMacAddress(mac, dbContext);

        // scannedBy is not nullable here, so every MAC child gets the bitmask.
        if (macAddresses.Count > 0)
        {
            macAddresses.ForEach(macAddress => macAddress.FoundByLastScanTypeBitmask = scannedBy);
        }

        var asset = new Asset
        {
            AssetName = assetName,
            Mac = mac,
            Assettype = assetType,
            AssetUnique = assetUnique,
            LocationID = locationId,
            Memory = memory,
            IPAddress = ipAddress,
            AssetMacAddresses = macAddresses,
            AssetCustom = customData,
            Scanserver = scanServer,
            Firstseen = firstSeen,
            ScannedBy = scannedBy,
            IPNumeric = !string.IsNullOrEmpty(ipAddress) ? IpTools.IPtoIPnumeric(ipAddress) : null,
        };

        if (string.IsNullOrEmpty(asset.AssetUnique))
        {
            asset.AssetUnique = asset.CreateAssetUnique();
        }

        if (asset.ScannedBy == ScannedBy.AssetRadar)
        {
            asset.LastAssetRadarScan = asset.Firstseen;
        }

        if (addMac)
        {
            asset.Lastseen = asset.Firstseen;
        }

        // The locally built asset is returned, not the repository's return value as in the other
        // overload.
        _assetRepository.AddAndSave(asset, dbContext);

        return asset;
    }

    public Asset GetHyperVGuestAssetByMac(string mac, IDbContext context)
    {
        return _assetRepository.GetHyperVGuestAssetByMac(mac, context);
    }

    public Asset GetVmwareGuestAssetByMac(string mac, IDbContext context)
    {
        return _assetRepository.GetVmwareGuestAssetByMac(mac, context);
    }

    public void UpdateAndSave(Asset asset, IDbContext context)
    {
        _assetRepository.UpdateAndSave(asset, context);
    }

    public void UpdateAndSaveBulk(List<Asset> assets, IDbContext context)
    {
        _assetRepository.BulkUpdateAndSave(assets, context);
    }

    public void InsertAssetMacAddressesBulk(List<AssetMacAddress> macAddresses, IDbContext context)
    {
        _assetMacAddressManager.BulkInsertAssetMacAddresses(macAddresses, context);
    }

    public void UpdateAssetCustomsBulk(List<AssetCustom> assetCustoms, IDbContext context)
    {
        _assetCustomManager.BulkUpdateAssetCustoms(assetCustoms, context);
    }

    public void RemoveAndSave(Asset asset, IDbContext context)
    {
        _assetRepository.RemoveAndSave(asset, context);
    }

    public void RemoveBy(int assetId, IDbContext context)
    {
        _assetRepository.RemoveBy(a => a.Id == assetId, context);
    }

    public void Remove(List<int> assetIds, IDbContext context)
    {
        _assetRepository.Remove(assetIds, context);
    }

    public List<Asset> GetAssetRadarAssetsNotLastSeen(DateTime olderThanDateTime, List<AssetTypes> assetTypes, string scanserver, IDbContext context)
    {
        return _assetRepository.GetAssetRadarAssetsNotLastSeen(olderThanDateTime, assetTypes, scanserver, context);
    }

    public int RefreshLastAssetRadarScanFromDevices(string scanserver, IDbContext context)
    {
        return _assetRepository.RefreshLastAssetRadarScanFromDevices(scanserver, context);
    }

    public IList<Asset> GetAssetsNotYetAddedToRecognition(IDbContext context)
    {
        return _assetRepository.GetAssetsNotYetAddedToRecognition(context);
    }

    public bool IsScanNow(int myAssetAssetIdNumeric, int waitDays, ScanItemMode mode, LogSection logSection, IDbContext context)
    {
        // Only Mandatory and Once are evaluated; any other mode returns false without touching the
        // database.
        switch (mode)
        {
            case ScanItemMode.Mandatory:
            case ScanItemMode.Once:
            {
                // The ContextManager is built from the factory and the caller's context, and is
                // disposed in finally on both return paths.
                ContextManager contextManager = new ContextManager(_dbContextFactory, context);
                try
                {
                    var asset = GetAsset(myAssetAssetIdNumeric, contextManager.Context);

                    // The item runs when waitDays is 0, the asset is missing, it has never been
                    // seen, or the wait has passed. With waitDays 5, an asset last seen 6 days ago
                    // is due because its wait ended a day ago; one seen 3 days ago still has 2
                    // days left and is not due.
                    if (waitDays == 0 || (asset?.Lastseen == null || asset.Lastseen.Value.AddDays(waitDays) < _dateTimeService.GetDatabaseDateTime()))
                    {
                        return true;
                    }

                    Logger.LogSection(logSection, LogLevel.Iteration, "   Not executing item as wait period not expired", LoggingType.Verbose);
                    return false;
                }
                finally 
                { 
                    contextManager.Dispose();
                }
            }
        }

        return false;
    }

    public Dictionary<int, LastScannedField> GetLastScannedTimes(int assetId, IDbContext context)
    {
        var dicLastScannedTimes = new Dictionary<int, LastScannedField>();

        // An asset id of 0 returns an empty dictionary without querying last scans.
        if (assetId == 0)
        {
            return dicLastScannedTimes;
        }

        var list = _lastScanRepository.GetLastScanByAssetId(assetId, context);

        foreach (var lastScan in list)
        {
            try
            {
                dicLastScannedTimes[lastScan.CFGcode] = new LastScannedField(lastScan.Lasttime, Convert.ToDouble(lastScan.Scantime));
            }
            catch
            {
                // invalid custom query already
            }
        }

        return dicLastScannedTimes;
    }
    
    /// <summary>
    /// Get the lowest first firstseen date from the assets
    /// </summary>
    public DateTime? GetFirstFirstSeen()
    {
        // Passes a null context, so the ContextManager supplies its own through the factory; it is
        // disposed in finally once the query returns.
        ContextManager contextManager = new ContextManager(_dbContextFactory, null);
        try
        {
            return _assetRepository.GetFirstFirstseen(contextManager.Context);
        }
        finally 
        { 
            contextManager.Dispose();
        }
    }
}
