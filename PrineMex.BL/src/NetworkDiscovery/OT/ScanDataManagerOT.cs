/*
 * Turns an encrypted OT scan data package into stored assets and a stored module tree.
 * HandleOTAssetJson decrypts and deserializes the package into main modules. For each one,
 * ResolveModuleKey prepares its bus-config tree, adding a one-module bus config when no module
 * matches the main module. PersistBusConfigModules then walks the tree in Index order and upserts
 * one asset per module through the deduplication manager, and ReplaceMainModule deletes the stored
 * main module with its bus configs and modules before adding the new one. Each asset upsert, the
 * removal and the re-add open their own ContextManager, and many failures are logged rather than
 * thrown.
 */
using System.Configuration;
using System.Data;
using System.Linq.Expressions;
using System.Text.Json;
using System.Text.Json.Serialization;
using Ralvorix.EF.Toolkit;
using Ralvorix.IpTools;
using PrineMex.Domain;
using PrineMex.Domain.Enums.NetworkDiscovery.OT;
using PrineMex.Domain.Exceptions.OT;
using PrineMex.Domain.OT;
using PrineMex.IBL.NetworkDiscovery.OT;
using PrineMex.IDL;
using PrineMex.IDL.OT;
using PrineMex.Logging;
using PrineMex.Utilities;
using PrineMex.Utilities.BaseClasses;
using PrineMex.Utilities.Exceptions;
using PrineMex.Utilities.IpAddresses;
using PrineMex.Utilities.JSON;
using PrineMex.Utilities.MacAddresses;
using Microsoft.EntityFrameworkCore;
using Asset = PrineMex.Domain.Asset;

namespace PrineMex.BL.NetworkDiscovery.OT;

public partial class ScanDataManagerOT : IScanDataManagerOT
{
    private readonly IScanConfig scanConfig;
    private readonly IAssetRepository assetRepository;
    private readonly IAssetCustomRepository assetCustomRepository;
    private readonly IOTModuleRepository moduleRepository;
    private readonly IDbContextFactory dbContextFactory;
    private readonly IOTBusConfigRepository busConfigRepository;
    private readonly IEncryptionManagerOT encryptionManager;
    private readonly IOTMainModuleRepository mainModuleRepository;
    private readonly IDateTimeService dateTimeService;
    private readonly IAssetGroupRepository assetGroupRepository;
    /// <summary>
    /// Finds an already stored asset for a module and decides whether incoming scan data may
    /// overwrite it.
    /// </summary>
    private readonly IDeduplicationManagerOT deduplicationManager;

    /// <summary>
    /// Every dependency except mainModuleRepository and dateTimeService is null-checked, and a null
    /// for a checked one throws ArgumentNullException.
    /// </summary>
    public ScanDataManagerOT(
        IScanConfig scanConfig,
        IAssetRepository assetRepository,
        IAssetCustomRepository assetCustomRepository,
        IOTModuleRepository moduleRepository,
        IDbContextFactory dbContextFactory,
        IOTBusConfigRepository busConfigRepository,
        IEncryptionManagerOT encryptionManager,
        IOTMainModuleRepository mainModuleRepository,
        IDateTimeService dateTimeService,
        IAssetGroupRepository assetGroupRepository,
        IDeduplicationManagerOT deduplicationManager)
    {
        this.scanConfig = scanConfig ?? throw new ArgumentNullException(nameof(scanConfig));
        this.assetRepository = assetRepository ?? throw new ArgumentNullException(nameof(assetRepository));
        this.assetCustomRepository =
            assetCustomRepository ?? throw new ArgumentNullException(nameof(assetCustomRepository));
        this.moduleRepository = moduleRepository ?? throw new ArgumentNullException(nameof(moduleRepository));
        this.dbContextFactory = dbContextFactory ?? throw new ArgumentNullException(nameof(dbContextFactory));
        this.busConfigRepository = busConfigRepository ?? throw new ArgumentNullException(nameof(busConfigRepository));
        this.encryptionManager = encryptionManager ?? throw new ArgumentNullException(nameof(encryptionManager));
        this.mainModuleRepository = mainModuleRepository;
        this.dateTimeService = dateTimeService;
        this.assetGroupRepository = assetGroupRepository ?? throw new ArgumentNullException(nameof(assetGroupRepository));
        this.deduplicationManager = deduplicationManager ?? throw new ArgumentNullException(nameof(deduplicationManager));
    }

    /// <summary>
    /// Entry point for one data package; it holds no state between calls, so each main module in
    /// the package is handled independently, and a failure in one does not undo work already saved
    /// for another.
    /// </summary>
    public void HandleOTAssetJson(DataPackage dataPackage)
    {
        var dataPackageJson = encryptionManager.DecryptDataPackage(dataPackage);

        // When deserialization fails, DeserializeMainModules returns null, and the empty list
        // means the package is skipped without further work.
        foreach (var mainModule in DeserializeMainModules(dataPackageJson) ?? new List<MainModule>())
        {
            if (mainModule is null)
            {
                // A null entry only gets a debug log. ReadRootProperty expects the root JSON to be
                // an object with a Name property, because JsonElement.GetProperty throws when the
                // property is absent.
                var mainModuleName = ReadRootProperty(dataPackageJson);

                Logging.Logger.LogSection(LogSection.Application, LogLevel.Debug,
                    $"mainModuleTuple detected null. {mainModuleName}", LoggingType.File);
                continue;
            }

            var mainModuleTuple = ResolveModuleKey(mainModule);

            Logging.Logger.LogSection(LogSection.Application, LogLevel.Debug,
                "Calling insert of the MainModule and BusConfigs trough mainModuleTuple", LoggingType.File);

            // Starts the recursive walk at the top-level bus configs of the prepared tree, which
            // at this point include any synthesized single-module bus config.
            var insertedMainModule = PersistBusConfigModules(mainModuleTuple.MainModule.BusConfigs, mainModuleTuple);

            // Null means one module's asset was left unchanged, which ends the walk, so the stored
            // tree is not replaced. Assets already upserted earlier in the walk stay saved.
            if (insertedMainModule != null)
            {
                ReplaceMainModule(insertedMainModule);
            }
        }
    }

    /// <summary>
    /// The MainModule converter is added to a fresh options instance on each call. Any exception is
    /// logged with its innermost cause, and the method then returns null instead of throwing.
    /// </summary>
    internal List<MainModule>? DeserializeMainModules(string mainModuleJson)
    {
        Logging.Logger.LogSection(LogSection.Application, LogLevel.Debug,
            $"{nameof(DeserializeMainModules)} in {nameof(ScanDataManagerOT)}. Start Deserializing json",
            LoggingType.File);

        List<MainModule>? result = null;

        var options = new JsonSerializerOptions();
        options.Converters.Add(new SingleOrArrayJsonConverter<MainModule>());
        try
        {
            result = JsonSerializer.Deserialize<List<MainModule>>(mainModuleJson, options);
        }
        catch (Exception e)
        {
            Logging.Logger.LogSection(LogSection.Application, LogLevel.Error, e.GetInnermostException());
        }

        return result;
    }

    /// <summary>
    /// Used only for logging a null main module entry; it returns the root object's Name as a
    /// string.
    /// </summary>
    internal string ReadRootProperty(string mainModuleJson)
    {
        var jsonElement = JsonDocument.Parse(mainModuleJson).RootElement;
        var mainModuleNameElem = jsonElement.GetProperty("Name");
        return mainModuleNameElem.GetString();
    }

    /// <summary>
    /// Prepares a main module for persisting. Example: if no module in its tree has the main
    /// module's Mac or serial number, a bus config whose single module reuses mainModule.Id is
    /// added, and the key's AssetId becomes mainModule.Id. If module X matches, AssetId is X.Id and
    /// no bus config is added.
    /// </summary>
    private static ModuleKey ResolveModuleKey(MainModule mainModule)
    {
        Logging.Logger.LogSection(LogSection.Application, LogLevel.Debug, $"In {nameof(ResolveModuleKey)}",
            LoggingType.File);

        var busconfigId = FindMatchingBusConfigId(mainModule);

        if (busconfigId == null)
        {
            Logging.Logger.LogSection(LogSection.Application, LogLevel.Debug,
                $"Creating initialbusconfig for {nameof(MainModule)}", LoggingType.File);

            var busConfig = CreateBusConfigFor(mainModule);
            mainModule.BusConfigs.Add(busConfig);
        }

        Logging.Logger.LogSection(LogSection.Application, LogLevel.Debug,
            "Gathering all the BusConfigs of the mainmodule", LoggingType.File);
        // Stamps the main module's Id on every bus config at every depth; the same instance is
        // returned.
        mainModule = ResolveMainModuleInBusConfigs(mainModule.BusConfigs, mainModule);

        // The fallback to mainModule.Id lines up with the Id given to the synthesized module, so
        // BuildAssetFromModule later treats that module as the main module.
        return new ModuleKey(mainModule, busconfigId ?? mainModule.Id);
    }

    /// <summary>
    ///     Get the BusConfig Id to which the <paramref name="mainModule" /> will come.
    ///     When this is null, there are no BusConfigs.
    /// </summary>
    /// <param name="mainModule"></param>
    /// <returns></returns>
    private static Guid? FindMatchingBusConfigId(MainModule mainModule)
    {
        // Despite the name, this yields the Id of the first module, in flattened order, whose Mac
        // or serial number equals the main module's, or null when none does.
        return GetAllModules(mainModule.BusConfigs)
            .Select(module => MatchModuleId(module, mainModule))
            .FirstOrDefault(busconfigId => busconfigId.HasValue);
    }

    private static Guid? MatchModuleId(Module module, MainModule mainModule)
    {
        // One equal field is enough, so Mac and SerialNumber are not both required to match.
        return module.Mac == mainModule.Mac || module.SerialNumber == mainModule.SerialNumber ? module.Id : null;
    }

    private static IEnumerable<Module> GetAllModules(List<BusConfig> busConfigs)
    {
        return busConfigs.FlattenModules().Where(x => true);
    }

    /// <summary>
    ///     We wanted to work with busConfigs towards the code base.
    ///     That's why a busconfig is created if there isn't any (like this can be a BusConfig with a single device).
    /// </summary>
    /// <param name="mainModule"></param>
    private static BusConfig CreateBusConfigFor(MainModule mainModule)
    {
        // The single module reuses mainModule.Id. Index -1 sorts this bus config ahead of
        // non-negative indexes in PersistBusConfigModules, and MaxSize 1 reflects its one module.
        var id = Guid.NewGuid();
        return new BusConfig
        {
            Id = id,
            MainModuleId = mainModule.Id,
            Name = mainModule.Name,
            Index = -1,
            MaxSize = 1,
            Modules =
            [
                new Module
                {
                    Id = mainModule.Id,
                    BusConfigId = id,
                    Name = mainModule.Name,
                    Firmware = mainModule.FirmwareVersion,
                    Mac = mainModule.Mac,
                    Manufacturer = mainModule.Manufacturer,
                    Model = mainModule.Model,
                    SerialNumber = mainModule.SerialNumber,
                    Route = mainModule.Route,
                    ComponentType = mainModule.ComponentType,
                    PartNumber = mainModule.PartNumber,
                    ExtendedInformation = ConvertExtendedInformation(mainModule.ExtendedInformation),
                    FirmwareHistory = ConvertToModuleFirmwareHistory(mainModule.FirmwareHistory)
                }
            ]
        };
    }

    /// <summary>
    /// A null list stays null, and each entry keeps its Id and ModuleId.
    /// </summary>
    private static List<ModuleExtendedInformation>? ConvertExtendedInformation(
        List<MainModuleExtendedInformation>? mainModuleExtendedInformations)
    {
        if (mainModuleExtendedInformations == null)
        {
            return null;
        }

        // Just switching the object type
        return mainModuleExtendedInformations.Select(extendedInformation =>
            new ModuleExtendedInformation
            {
                Id = extendedInformation.Id,
                Name = extendedInformation.Name,
                SpaceType = extendedInformation.SpaceType,
                Description = extendedInformation.Description,
                ModuleId = extendedInformation.ModuleId
            }).ToList();
    }

    /// <summary>
    /// Copies each firmware history entry field by field. ModuleId is later overwritten with the
    /// owning module's Id in PersistBusConfigModules.
    /// </summary>
    private static List<ModuleFirmwareHistory> ConvertToModuleFirmwareHistory(
        List<MainModuleFirmwareHistory> mainModuleFirmwareHistories)
    {
        // Just switching the object type
        return mainModuleFirmwareHistories.Select(extendedInformation =>
            new ModuleFirmwareHistory
            {
                Id = extendedInformation.Id,
                Name = extendedInformation.Name,
                Firmware = extendedInformation.Firmware,
                SpaceType = extendedInformation.SpaceType,
                DateApplied = extendedInformation.DateApplied,
                ModuleId = extendedInformation.ModuleId
            }).ToList();
    }

    /// <summary>
    /// Recurses through each module's own bus configs, so nested buses at any depth get the same
    /// MainModuleId.
    /// </summary>
    private static MainModule ResolveMainModuleInBusConfigs(List<BusConfig> busConfigs, MainModule mainModule)
    {
        busConfigs.ForEach(x => x.MainModuleId = mainModule.Id);

        foreach (var module in busConfigs.SelectMany(x => x.Modules))
        {
            ResolveMainModuleInBusConfigs(module.BusConfigs, mainModule);
        }

        return mainModule;
    }

    /// <summary>
    ///     Recursive method which loops over all the modules in the busconfigs given as a parameter.<br />
    ///     Afterwards the same bus is given to it and the loop is repeated.<br />
    ///     The busconfigs are also given to this method but aren't looped over.
    /// </summary>
    /// <param name="busConfigs"></param>
    /// <param name="mainModuleTuple"></param>
    /// <returns>
    ///     When the module couldn't be found or inserted in the <see cref="busConfigs" /> together with the
    ///     <see cref="mainModuleTuple" />
    /// </returns>
    private MainModule? PersistBusConfigModules(List<BusConfig> busConfigs, ModuleKey mainModuleTuple)
    {
        // Bus configs are handled in ascending Index order at each level, and modules in list
        // order, so assets are upserted depth-first in that sequence.
        var orderedBusConfigs = busConfigs.OrderBy(x => x.Index);
        foreach (var busConfig in orderedBusConfigs)
        {
            foreach (var module in busConfig.Modules)
            {
                // A main module without FirstSeen gives every module the database's current time,
                // and every module copies the main module's LastChanged, so BuildAssetFromModule
                // converts these shared values.
                module.FirstSeen = mainModuleTuple.MainModule.FirstSeen ?? dateTimeService.GetDatabaseDateTime();
                module.LastChanged = mainModuleTuple.MainModule.LastChanged;
                // Re-links children to this module's Id before saving, so extended information,
                // firmware history and nested bus configs point at the module even if the incoming
                // JSON carried other ids.
                module.ExtendedInformation?.ForEach(x => x.ModuleId = module.Id);
                module.FirmwareHistory.ForEach(x => x.ModuleId = module.Id);
                module.BusConfigId = busConfig.Id;
                module.BusConfigs.ForEach(x => x.ModuleId = module.Id);

                var asset = UpsertModuleAsset(module, mainModuleTuple);
                if (asset is null)
                {
                    // Stops the whole walk at the first module whose asset was left unchanged, so
                    // later modules at this level are not upserted.
                    return null;
                }

                module.AssetId = asset.Id;

                // The nested call's result is not checked, so an unchanged asset deeper down stops
                // only the remaining modules of that nested level, and this level carries on.
                PersistBusConfigModules(module.BusConfigs, mainModuleTuple);
            }
        }

        return mainModuleTuple.MainModule;
    }

    /// <summary>
    /// Builds the candidate asset and asks the deduplication manager for a stored match. A match is
    /// merged and saved only when the incoming ScannedBy ranks higher; otherwise the method returns
    /// null. Without a match, the candidate is saved and added to the asset group.
    /// </summary>
    private Asset? UpsertModuleAsset(Module module, ModuleKey mainModuleTuple)
    {
        using ContextManager contextManager = new(dbContextFactory);
        var context = contextManager.Context;
        var createAssetUniqueModel = BuildAssetFromModule(module, mainModuleTuple);
        var asset = deduplicationManager.GetExistingAsset(module, createAssetUniqueModel);
        try
        {
            if (asset != null)
            {
                Logging.Logger.LogSection(LogSection.Application, LogLevel.Debug, $"Asset mathing the uniqness of the module and given decive is {asset.Id}", LoggingType.File);
                // Returning null here is the signal that makes PersistBusConfigModules stop and
                // HandleOTAssetJson skip replacing the module tree.
                if (!deduplicationManager.IsIncomingDataMoreImportant(mainModuleTuple.MainModule.ScannedBy))
                {
                    Logging.Logger.LogSection(LogSection.Application, LogLevel.Debug, $"No changes are made for the asset", LoggingType.File);
                    return null;
                }
                // updateHighPriority is true, so the stored AssetCustom State is overwritten by
                // the incoming one.
                asset = MergeAsset(asset, createAssetUniqueModel, true);
                createAssetUniqueModel = SaveAsset(asset, context);
            }
            else
            {
                createAssetUniqueModel = SaveAsset(createAssetUniqueModel, context);
                // Only newly created assets are added to the group; merged ones keep their
                // existing memberships.
                AddAssetToGroup(createAssetUniqueModel, context);
            }
        }
        catch (DbUpdateException e)
        {
            Logging.Logger.LogSection(LogSection.Application, LogLevel.Error, e.GetInnermostException(), $"Error in {nameof(UpsertModuleAsset)} in {nameof(ScanDataManagerOT)}");
        }
        catch (Exception e)
        {
            Logging.Logger.LogSection(LogSection.Application, LogLevel.Error, e.GetInnermostException(), $"Error in {nameof(UpsertModuleAsset)} in {nameof(ScanDataManagerOT)}");
        }

        // After a caught exception this is still non-null: it is the built candidate or whatever
        // SaveAsset last returned, so callers cannot tell a failure from a success by null.
        return createAssetUniqueModel;
    }

    /// <summary>
    ///     Creates an asset based on the <see cref="Module"/> and <see cref="ModuleKey"/>
    /// </summary>
    /// <param name="module"></param>
    /// <param name="mainModuleTuple"></param>
    /// <returns></returns>
    private Asset BuildAssetFromModule(Module module, ModuleKey mainModuleTuple)
    {
        Logging.Logger.LogSection(LogSection.Application, LogLevel.Debug, $"Creating Asset based on module with id {module.Id}", LoggingType.File);
        var mainModule = mainModuleTuple.MainModule;
        // The module whose Id equals the key's AssetId takes name, Mac, IP, and AssetCustom values
        // from the main module. Example: with the synthesized bus config, the module whose Id
        // equals mainModule.Id gets mainModule.IPAddress, and every other module gets a null IP
        // and IsNetworkNode false.
        var isMainModule = module.Id == mainModuleTuple.AssetId;

        var macAddressCleaner = new MacAddressCleaner();
        var mac = macAddressCleaner.Convert(isMainModule ? mainModule.Mac : module.Mac);

        // The unique key is derived from the asset type, a null domain, the module name and the
        // module Id, so the Id feeds into it.
        var createAssetModel = new Asset.CreateAssetUniqueModel
        {
            AssetType = AssetTypes.ASSET_TYPE_OTDEVICE,
            Domain = null,
            AssetName = module.Name,
            DeviceGuid = module.Id,
        };

        // All three timestamps are converted from UTC to database time, and Lastseen is set from
        // LastChanged rather than FirstSeen.
        var asset = new Asset
        {
            Assettype = AssetTypes.ASSET_TYPE_OTDEVICE,
            AssetUnique = Asset.CreateAssetUnique(createAssetModel),
            AssetName = isMainModule ? mainModule.Name : module.Name,
            Mac = mac,
            IPAddress = isMainModule ? mainModule.IPAddress : null,
            IPNumeric = isMainModule ? Utilities.IpAddresses.IpTools.IPtoIPnumeric(mainModule.IPAddress) : null,
            Firstseen = dateTimeService.UtcToDatabaseDateTime(module.FirstSeen.ToUniversalTime()),
            LastChanged = dateTimeService.UtcToDatabaseDateTime(module.LastChanged.ToUniversalTime()),
            Lastseen = dateTimeService.UtcToDatabaseDateTime(module.LastChanged.ToUniversalTime()),
            AssetTypeLock = false,
            ManualMAC = false,
            CreatedBy = AssetCreatedBy.CreatedByManual,
            ScannedBy = ScannedBy.OTScan,
            AssetCustom =
            [
                new AssetCustom
                {
                    State = 1,
                    Manufacturer = isMainModule ? mainModule.Manufacturer : module.Manufacturer,
                    Model = isMainModule ? mainModule.Model : module.Model,
                    Serialnumber = isMainModule ? mainModule.SerialNumber : module.SerialNumber,
                    SerialNumberScanned = isMainModule ? mainModule.SerialNumber : module.SerialNumber,
                    IsNetworkNode = isMainModule ? mainModule.IsNetworkNode : false,
                    FirmwareVersion = isMainModule ? mainModule.FirmwareVersion : module.Firmware
                }
            ]
        };

        // Non-main modules pass a null IP here because IPAddress was only set for the main module.
        var ipLocation = scanConfig.TsysIPLocations?.GetLocationIdForIp(asset.IPAddress);

        // A missing lookup or a location id of 0 both store -1; for example, 7 is kept as 7.
        asset.LocationID = ipLocation == null || ipLocation == 0 ? -1 : ipLocation.Value;

        return asset;
    }

    /// <summary>
    /// Folds a freshly built asset into a stored one. Utils.GetValueToAssign receives the field's
    /// lock flag as its third argument where one exists, and only the first AssetCustom entry of
    /// each side is merged.
    /// </summary>
    private static Asset MergeAsset(Asset asset, Asset assetUnique, bool updateHighPriority)
    {
        Logging.Logger.LogSection(LogSection.Application, LogLevel.Debug, $"{nameof(MergeAsset)} Asset Id: {asset.Id} in {nameof(ScanDataManagerOT)}", LoggingType.File);

        asset.AssetName =
            Utils.GetValueToAssign(asset.AssetName, assetUnique.AssetName, asset.AssetNameLock, false, false);
        asset.Assettype = Utils.GetValueToAssign(asset.Assettype, assetUnique.Assettype, asset.AssetTypeLock, false, false);

        // OTScan is OR-ed into the existing ScannedBy value instead of replacing it.
        asset.ScannedBy |= ScannedBy.OTScan;

        if ((ConfigurationManager.AppSettings["LIMIT_IP_TO_NETWORK_RANGE"] ?? string.Empty) == "Y"
            && !string.IsNullOrWhiteSpace(assetUnique.IPAddress)
            || (asset.IPAddress?.ToIpAddress()?.IsPublic() ?? false)
            && (assetUnique.IPAddress?.ToIpAddress()?.IsPrivate() ?? false)
            || !string.IsNullOrWhiteSpace(assetUnique.IPAddress)
            && !asset.IPNumeric.Equals(assetUnique.IPNumeric))
        {
            asset.IPAddress = assetUnique.IPAddress;
            asset.IPNumeric = assetUnique.IPNumeric;
        }

        // SiteID and Mac pass a constant true where the other fields pass their lock flag.
        asset.SiteID = Utils.GetValueToAssign(asset.SiteID, assetUnique.SiteID, true, false, false);

        asset.Mac = Utils.GetValueToAssign(asset.Mac, assetUnique.Mac, true, false, false);
        asset.Description = Utils.GetValueToAssign(asset.Description, assetUnique.Description,
            asset.Descriptionlock, false, false);

        // Lastseen only moves forward, so an older scan never pulls it back.
        if (assetUnique.Lastseen > asset.Lastseen)
        {
            asset.Lastseen = assetUnique.Lastseen;
        }

        // Nothing in AssetCustom is merged unless both sides have at least one entry.
        if (asset.AssetCustom is not null && asset.AssetCustom.Any() && assetUnique.AssetCustom is not null &&
            assetUnique.AssetCustom.Any())
        {
            var assetCustomExisting = asset.AssetCustom[0];
            var assetNew = assetUnique.AssetCustom[0];

            if (updateHighPriority)
            {
                assetCustomExisting.State = assetNew.State;
            }

            assetCustomExisting.Manufacturer = Utils.GetValueToAssign(assetCustomExisting.Manufacturer,
                assetNew.Manufacturer, assetCustomExisting.ManufacturerLock, false, false);
            assetCustomExisting.Model = Utils.GetValueToAssign(assetCustomExisting.Model
                , assetNew.Model, assetCustomExisting.ModelLock, false, false);

            assetCustomExisting.Serialnumber = Utils.GetValueToAssign(assetCustomExisting.Serialnumber,
                assetNew.Serialnumber, assetCustomExisting.SerialnumberLock, false, false);

            // FirmwareVersion passes a constant false where other fields pass their lock flag.
            assetCustomExisting.FirmwareVersion = Utils.GetValueToAssign(assetCustomExisting.FirmwareVersion,
                assetNew.FirmwareVersion, false, false, false);

            // An empty or null incoming serial number keeps the previously scanned one.
            assetCustomExisting.SerialNumberScanned = string.IsNullOrEmpty(assetNew.Serialnumber)
                ? assetCustomExisting.SerialNumberScanned
                : assetNew.Serialnumber;

            assetCustomExisting.Location = Utils.GetValueToAssign(assetCustomExisting.Location,
                assetNew.Location, assetCustomExisting.LocationLock, true, false);
            assetCustomExisting.Lastchanged = assetNew.Lastchanged;
            assetCustomExisting.IsNetworkNode = assetNew.IsNetworkNode;
        }

        return asset;
    }

    /// <summary>
    /// Saves the asset first and then its AssetCustom list in the same context. On an exception, it
    /// logs the error and returns the asset it was given, so a new asset can come back with an Id
    /// of 0 or less.
    /// </summary>
    private Asset SaveAsset(Asset asset, IDbContext context)
    {
        Logging.Logger.LogSection(LogSection.Application, LogLevel.Debug, $"Adding Or Updateing asset with id {asset.Id} in {nameof(ScanDataManagerOT)}", LoggingType.File);
        var assetResult = asset;

        try
        {
            // The asset is saved before its custom rows; the returned instance is the one whose Id
            // is used afterwards.
            assetResult = assetRepository.AddOrUpdateAndSave(asset, context);
            assetCustomRepository.AddOrUpdateAndSave(asset.AssetCustom, context);
        }
        catch (Exception e)
        {
            Logging.Logger.LogSection(LogSection.Application, LogLevel.Error, e.GetInnermostException());
        }

        return assetResult;
    }

    /// <summary>
    /// Removal and re-add run in separate contexts. Errors inside the two removal helpers are
    /// caught there, so AddMainModule still runs after a failed removal.
    /// </summary>
    private void ReplaceMainModule(MainModule mainModule)
    {
        try
        {
            //remove old mainModule and related busconfigs and modules
            RemoveMainModuleData(mainModule);
            //Save the new updated data
            AddMainModule(mainModule);
        }
        catch (Exception ex)
        {
            Logging.Logger.LogSection(LogSection.Application, LogLevel.Error, ex.GetInnermostException(),
                $"Something went wrong while removing OT module: {mainModule.Id}");
        }
    }

    private void RemoveMainModuleData(MainModule mainModule)
    {
        Logging.Logger.LogSection(LogSection.Application, LogLevel.Debug, $"{nameof(RemoveMainModuleData)} in {nameof(ScanDataManagerOT)}",
            LoggingType.File);
        using ContextManager contextManager = new(dbContextFactory);
        var context = contextManager.Context;

        // Bus configs and their modules are removed before the main module row.
        RemoveBusConfigModules(mainModule.Id, context);
        RemoveMainModuleById(mainModule.Id, context);
    }

    private void AddMainModule(MainModule mainModule)
    {
        Logging.Logger.LogSection(LogSection.Application, LogLevel.Debug, $"{nameof(AddMainModule)} in {nameof(ScanDataManagerOT)}", LoggingType.File);
        using ContextManager contextManager = new(dbContextFactory);
        var context = contextManager.Context;

        // Adds the main module in a fresh context after removal; an exception here is caught and
        // logged by ReplaceMainModule.
        mainModuleRepository.AddAndSave(mainModule, context);
    }

    /// <summary>
    ///     Removes all the busconfigs and modules related with the given <see cref="mainModuleId" />.
    /// </summary>
    /// <param name="mainModuleId"></param>
    /// <param name="context"></param>
    private void RemoveBusConfigModules(Guid mainModuleId, IDbContext context)
    {
        try
        {
            // For each bus config, its modules are removed before the bus config itself. An
            // exception stops the remaining bus configs, and that exception is logged instead of
            // rethrown.
            foreach (var busConfig in busConfigRepository.GetByMainModuleId(mainModuleId, context))
            {
                var modules = busConfig.Modules;
                Logging.Logger.LogSection(LogSection.Application, LogLevel.Debug, $"Removing modules from busconfig {busConfig.Id}", LoggingType.File);
                moduleRepository.RemoveMultiple(modules, context);
                Logging.Logger.LogSection(LogSection.Application, LogLevel.Debug, $"Removing busconfig {busConfig.Id}", LoggingType.File);
                busConfigRepository.RemoveBy(config => config.Id == busConfig.Id, context);
            }
        }
        catch (Exception ex)
        {
            Logging.Logger.LogSection(LogSection.Application, LogLevel.Error, ex.GetInnermostException(),
                $"Something went removing the OT modules related to the id: {mainModuleId}");
        }
    }

    /// <summary>
    ///     Removes the main module with the given id from the set.
    /// </summary>
    /// <param name="mainModuleId"></param>
    /// <param name="context"></param>
    private void RemoveMainModuleById(Guid mainModuleId, IDbContext context)
    {
        try
        {
            Logging.Logger.LogSection(LogSection.Application, LogLevel.Debug, $"Removing main module with id {mainModuleId}", LoggingType.File);
            // Errors are logged here, so ReplaceMainModule still goes on to re-add the module.
            mainModuleRepository.RemoveBy(module => module.Id == mainModuleId, context);
        }
        catch (Exception ex)
        {
            Logging.Logger.LogSection(LogSection.Application, LogLevel.Error, ex.GetInnermostException(), $"Something went wrong while removing main module: {mainModuleId}");
        }
    }

    /// <summary>
    /// Assets with an Id of 0 or less, such as a new asset whose save failed in SaveAsset, are not
    /// grouped.
    /// </summary>
    private void AddAssetToGroup(Asset asset, IDbContext context)
    {
        if (asset.Id <= 0)
        {
            return;
        }

        // Looks up the group with id 0 and silently skips grouping when it does not exist.
        var assetGroup = assetGroupRepository.GetAssetGroupById(0, context);
        if (assetGroup is null)
        {
            return;
        }

        assetGroup.Assets.Add(asset);
        assetGroupRepository.UpdateAndSave(assetGroup, context);
    }

    /// <summary>
    /// Pairs the prepared main module with the Id of the module that BuildAssetFromModule treats as
    /// the main one: either the matched module's Id or the main module's own Id.
    /// </summary>
    private sealed record ModuleKey(MainModule MainModule, Guid AssetId);
}
