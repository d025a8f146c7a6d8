/*
 * Links inventory software on Windows, Linux and macOS assets to catalog software records. It
 * gathers raw software data through the repository, has the recognition API turn that data into
 * catalog entries, and keeps the catalog ids stored on software rows in step with those entries.
 * There are three flows: new software ids, processed in batches; software updated in the last 72
 * hours, re-sent to the API and relinked; and assets marked for rescan, handled one asset at a
 * time. Each flow keeps an in-memory dictionary from RawHash to catalog id. It loads the
 * dictionary from the repository, extends it after every save, and reloads it whenever an unknown
 * hash turns up. The updated and rescan flows also collect replaced catalog ids and hand them to
 * DeleteCatalogSoftwareIdIfNotLinked once their loop ends. Every flow catches, logs and swallows
 * its own exceptions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Ralvorix.EF.Toolkit;
using PrineMex.Domain.Configuration;
using PrineMex.DL.Extensions;
using PrineMex.Domain.Interfaces;
using PrineMex.Domain.Recognition;
using PrineMex.Domain.Softwares;
using PrineMex.IBL.CatalogSoftware;
using PrineMex.IDL.Recognition;
using PrineMex.ISA.Recognition;
using PrineMex.Logging;
using PrineMex.Utilities;
using PrineMex.Utilities.BaseClasses;
using PrineMex.Utilities.Data;
using PrineMex.Utilities.ELinq;
using PrineMex.Utilities.Exceptions;
using PrineMex.Domain.Linux;
using PrineMex.Domain.Mac;

namespace PrineMex.BL.CatalogSoftware
{
    using CatalogSoftware = global::PrineMex.Domain.Recognition.CatalogSoftware;

    /// <summary>
    /// Each platform's public entry points only choose the repository fetch, the save and the
    /// AssetTypes value. They then hand these to one of three shared private flows.
    /// </summary>
    [CLSCompliant(false)]
    public class CatalogSoftwareFetcher : ICatalogSoftwareFetcher
    {
        /// <summary>
        /// Used as the batch size for Windows, Linux and macOS alike. It is read once from the
        /// RecognitionApiMaxRequestSize setting, falling back to 20000.
        /// </summary>
        private readonly int defaultLinuxNumberOfAssetsToProcessInOneBatch;
        private readonly IDbContextFactory dbContextFactory;
        private readonly IRecognitionApiCommunicator recognitionApiCommunicator;
        /// <summary>
        /// Passed to repository calls that take a database handle, such as relinking, deleting and
        /// saving catalog ids. The entity context comes separately from dbContextFactory.
        /// </summary>
        private readonly IDB db;
        private readonly ICatalogSoftwareRepository catalogSoftwareRepository;

        private readonly IDateTimeService dateTimeService;

        public CatalogSoftwareFetcher(IDateTimeService dateTimeService, IDbContextFactory dbContextFactory, IRecognitionApiCommunicator recognitionApiCommunicator, IDB db, ICatalogSoftwareRepository catalogSoftwareRepository)
        {
            this.dateTimeService = dateTimeService ?? throw new ArgumentNullException(nameof(dateTimeService));
            this.dbContextFactory = dbContextFactory ?? throw new ArgumentNullException(nameof(dbContextFactory));
            this.recognitionApiCommunicator = recognitionApiCommunicator ?? throw new ArgumentNullException(nameof(recognitionApiCommunicator));
            this.db = db ?? throw new ArgumentNullException(nameof(db));
            this.catalogSoftwareRepository = catalogSoftwareRepository ?? throw new ArgumentNullException(nameof(catalogSoftwareRepository));
            // Reading the setting in the constructor fixes the batch size for the lifetime of this
            // instance.
            defaultLinuxNumberOfAssetsToProcessInOneBatch = ConfigurationReader.GetIntSetting(ConfigurationSettingKeys.RecognitionApiMaxRequestSize, 20000);
        }

        /// <summary>
        /// The ids are parsed with int.Parse before the helper's try block runs. A non-numeric id
        /// therefore throws FormatException to the caller instead of being logged.
        /// </summary>
        public Task NormalizeWindowsSoftwareMarkedForRescan(List<string> windowsAssetIds, RecognitionConfiguration recognitionConfiguration)
        {
            return NormalizeSoftwareMarkedForRescanAsync(recognitionConfiguration, windowsAssetIds.Select(int.Parse).ToList(), GetRawWindowsSoftwareDataToNormalizeAsync, SaveCatalogSoftwareIdForWindowsSoftware, AssetTypes.Windows);
        }

        public Task NormalizeLinuxSoftwareMarkedForRescan(List<string> linuxAssetIds, RecognitionConfiguration recognitionConfiguration)
        {
            return NormalizeSoftwareMarkedForRescanAsync(recognitionConfiguration, linuxAssetIds.Select(int.Parse).ToList(), GetRawLinuxSoftwareDataToNormalizeAsync, SaveCatalogSoftwareIdForLinuxSoftware, AssetTypes.Linux);
        }

        public Task NormalizeMacOsSoftwareMarkedForRescan(List<string> macAssetIds, RecognitionConfiguration recognitionConfiguration)
        {
            return NormalizeSoftwareMarkedForRescanAsync(recognitionConfiguration, macAssetIds.Select(int.Parse).ToList(), GetRawMacOsSoftwareDataToNormalizeAsync, SaveCatalogSoftwareIdForMacOsSoftware, AssetTypes.Macintosh);
        }

        /// <summary>
        /// The recently updated flow runs first, then the new-software flow. Each swallows its own
        /// errors, so a failure in the first still lets the second run.
        /// </summary>
        public async Task AddAndUpdateWindowsCatalogSoftwareAsync(RecognitionConfiguration recognitionConfiguration)
        {
            await RecognizeRecentUpdatedWindowsSoftwareAsync(recognitionConfiguration);
            await AddWindowsCatalogSoftwareAsync(recognitionConfiguration);
        }

        public Task AddWindowsCatalogSoftwareAsync(RecognitionConfiguration recognitionConfiguration)
        {
            // New software uses forceSendSoftwareData false. The fetch also stamps timestamps on
            // the requested rows before the API call.
            return NormalizeNewSoftwareAsync(recognitionConfiguration,
                () => catalogSoftwareRepository.GetNewSoftwareIdsToNormalize<SoftwareInlineInventory>(), 
                (softwareIds, configuration) => GetWindowsSoftwareDataToNormalizeAsync(softwareIds, configuration, false),
                SaveCatalogSoftwareIdForWindowsSoftware, AssetTypes.Windows);
        }

        private Task RecognizeRecentUpdatedWindowsSoftwareAsync(RecognitionConfiguration recognitionConfiguration)
        {
            // The value 72 is a number of hours. The repository receives the cutoff DateTime
            // computed from it, not a count of days.
            return RecognizeRecentUpdatedSoftwareAsync<CatalogSoftware>(recognitionConfiguration, 72,
                (daysToCheck) => catalogSoftwareRepository.GetExistingSoftwareIdsToNormalize<SoftwareInlineInventory>(daysToCheck),
                (softwareIds, configuration) => GetWindowsSoftwareDataToNormalizeAsync(softwareIds, configuration, true), AssetTypes.Windows);
        }

        public async Task AddAndUpdateLinuxCatalogSoftwareAsync(RecognitionConfiguration recognitionConfiguration)
        {
            await RecognizeRecentUpdatedLinuxSoftwareAsync(recognitionConfiguration);
            await AddLinuxCatalogSoftwareAsync(recognitionConfiguration);
        }

        public Task AddLinuxCatalogSoftwareAsync(RecognitionConfiguration recognitionConfiguration)
        {
            return NormalizeNewSoftwareAsync(recognitionConfiguration,
                () => catalogSoftwareRepository.GetNewSoftwareIdsToNormalize<SoftwareLinuxInventory>(),
                (softwareIds, configuration) => GetLinuxSoftwareDataToNormalizeAsync(softwareIds, configuration, false),
                SaveCatalogSoftwareIdForLinuxSoftware, AssetTypes.Linux);
        }

        private Task RecognizeRecentUpdatedLinuxSoftwareAsync(RecognitionConfiguration recognitionConfiguration)
        {
            return RecognizeRecentUpdatedSoftwareAsync<CatalogSoftware>(recognitionConfiguration, 72,
                (daysToCheck) => catalogSoftwareRepository.GetExistingSoftwareIdsToNormalize<SoftwareLinuxInventory>(daysToCheck),
                (softwareIds, configuration) => GetLinuxSoftwareDataToNormalizeAsync(softwareIds, configuration, true), AssetTypes.Linux);
        }

        public async Task AddAndUpdateMacCatalogSoftwareAsync(RecognitionConfiguration recognitionConfiguration)
        {
            await RecognizeRecentUpdatedMacOsSoftwareAsync(recognitionConfiguration);
            await AddMacOsCatalogSoftwareAsync(recognitionConfiguration);
        }

        public Task AddMacOsCatalogSoftwareAsync(RecognitionConfiguration recognitionConfiguration)
        {
            return NormalizeNewSoftwareAsync(recognitionConfiguration,
                () => catalogSoftwareRepository.GetNewSoftwareIdsToNormalize<SoftwareMacOsInventory>(),
                (softwareIds, configuration) => GetMacOsSoftwareDataToNormalizeAsync(softwareIds, configuration, false),
                SaveCatalogSoftwareIdForMacOsSoftware, AssetTypes.Macintosh);
        }

        private Task RecognizeRecentUpdatedMacOsSoftwareAsync(RecognitionConfiguration recognitionConfiguration)
        {
            return RecognizeRecentUpdatedSoftwareAsync<CatalogSoftware>(recognitionConfiguration, 72,
                (daysToCheck) => catalogSoftwareRepository.GetExistingSoftwareIdsToNormalize<SoftwareMacOsInventory>(daysToCheck),
                (softwareIds, configuration) => GetMacOsSoftwareDataToNormalizeAsync(softwareIds, configuration, true), AssetTypes.Macintosh);
        }

        /// <summary>
        /// Each asset is fetched and saved separately, so the catalog dictionary grows between
        /// assets. A later asset sees hashes inserted for an earlier one.
        /// </summary>
        private async Task NormalizeSoftwareMarkedForRescanAsync(RecognitionConfiguration recognitionConfiguration,
            IList<int> assetsIds, Func<IList<string>, RecognitionConfiguration, Task<IList<CatalogSoftware>>> getData, Action<IList<CatalogSoftware>> saveData, AssetTypes assetType)
        {
            try
            {
                if (assetsIds.IsNullOrEmpty())
                    return;

                Logger.LogSection(LogSection.CatalogSoftwareRecognition, LogLevel.Debug,
                    $"Normalizing {assetsIds.Count} software previously normalized by version prior to 13.1");

                // A null result becomes an empty dictionary, so the ContainsKey and TryGetValue
                // lookups below never run on null.
                var softwareCatalogData = catalogSoftwareRepository.LoadCatalogSoftwareData(assetType) ??
                                          new Dictionary<string, long>();

                using (var contextManager = new ContextManager(dbContextFactory))
                {
                    // Collects catalog ids that were moved off software rows across all assets. It
                    // is handed to DeleteCatalogSoftwareIfNotLinked after the loop.
                    var softwareInUse = new List<long>();

                    foreach (var assetId in assetsIds)
                    {
                        // This getData passes the asset id as the repository's fourth argument and
                        // does not update timestamps.
                        var softwareWithImportantDataList = await getData(new List<string> { assetId.ToString() }, recognitionConfiguration);

                        // With false the filter passes every item, so only an empty API result
                        // makes the asset be skipped.
                        var changedSoftwareRelationship = ValidateRawHashes(softwareWithImportantDataList, false).ToList();

                        if (!changedSoftwareRelationship.Any())
                            continue;

                        // Step one relinks rows whose hash already maps to a different catalog id.
                        // If any hash was unknown, the dictionary is reloaded from the repository
                        // before inserting.
                        if (await SaveWindowsCatalogSoftwareDataAsync(assetType, changedSoftwareRelationship, softwareCatalogData, softwareInUse, contextManager))
                            softwareCatalogData = catalogSoftwareRepository.LoadCatalogSoftwareData(assetType);

                        // Step two fills in known ids and inserts unknown hashes as new catalog
                        // rows. Step three, saveData, then writes the resulting ids onto the
                        // platform's software rows.
                        await SaveWindowsCatalogSoftwareDataAsync(changedSoftwareRelationship, softwareCatalogData, contextManager);
                        saveData(changedSoftwareRelationship);
                        // Step four runs only after the ids are written. It handles items whose
                        // hash is still unknown but whose non-zero Id points at a stored row with
                        // a different hash.
                        await SaveWindowsCatalogSoftwareDataAsync(changedSoftwareRelationship, softwareCatalogData, softwareInUse, contextManager);
                    }

                    catalogSoftwareRepository.DeleteCatalogSoftwareIfNotLinked(db, assetType, softwareInUse);
                }

                Logger.LogSection(LogSection.CatalogSoftwareRecognition, LogLevel.Debug,
                    $"Normalized {assetsIds.Count} {assetType} software previously normalized by version prior to 13.1");
                
            }
            catch (Exception ex)
            {
                // The error is logged with the innermost exception message and not rethrown, so
                // the returned Task completes normally.
                Logger.LogSection(LogSection.CatalogSoftwareRecognition, LogLevel.Error, ex,
                    $"Error occurred trying to normalize software {assetType} marked for rescan{Environment.NewLine}{ex.GetInnermostExceptionMessage()}");
            }
        }

        /// <summary>
        /// Returns true when at least one item's RawHash is absent from the dictionary, which tells
        /// the caller to reload it. For example, with dictionary {"h1": 10} and an item {RawHash
        /// "h1", Id 7}, the software is moved from 7 to 10. The item's Id becomes 10 and 7 is added
        /// to softwareInUse. An item with an unknown hash "h2" makes the result true.
        /// </summary>
        private async Task<bool> SaveWindowsCatalogSoftwareDataAsync<T>(AssetTypes assetType, IList<T> softwareWithImportantData,
            Dictionary<string, long> softwareCatalogData, List<long> softwareInUse, ContextManager contextManager) where T : class, ICatalogSoftwareEntity
        {
            var hasNewSoftwareCatalogData = false;

            foreach (var software in softwareWithImportantData)
            {
                // Only a known hash mapped to a different id triggers a relink. A known hash with
                // a matching id just falls through to Edit.
                if (softwareCatalogData.ContainsKey(software.RawHash) &&
                    softwareCatalogData[software.RawHash] != software.Id)
                {
                    var previousIdCatalogSoftware = software.Id;
                    var newIdCatalogSoftware =  softwareCatalogData[software.RawHash];
                    
                    // The move is done in the database first, then the entity's Id is set to
                    // match, so the later Edit carries the new id.
                    catalogSoftwareRepository.ChangeCatalogSoftwareIdOnSoftware(db, assetType, previousIdCatalogSoftware, newIdCatalogSoftware);
                    
                    software.Id = newIdCatalogSoftware;
                    
                    softwareInUse.Add(previousIdCatalogSoftware);
                }

                if(!softwareCatalogData.ContainsKey(software.RawHash))
                   hasNewSoftwareCatalogData = true;

                // Every item goes through Edit, changed or not, and all of them are written by the
                // single save below.
                contextManager.Context.Edit(software);
            }

            // Saving and clearing after each batch keeps the context from holding entities across
            // batches.
            await contextManager.Context.SaveAndClearAsync();
            return hasNewSoftwareCatalogData;
        }

        private async Task NormalizeNewSoftwareAsync(RecognitionConfiguration recognitionConfiguration, Func<IList<int>> getNewSoftwareIdsToNormalize,
            Func<IList<int>, RecognitionConfiguration, Task<IList<CatalogSoftware>>> getData, Action<IList<CatalogSoftware>> saveData, AssetTypes assetType)
        {
            try
            {
                // A null or empty id list ends the flow without loading catalog data or opening a
                // context.
                var softwareIdsToFetchAndNormalize = getNewSoftwareIdsToNormalize();

                if (softwareIdsToFetchAndNormalize.IsNullOrEmpty())
                    return;

                Logger.LogSection(LogSection.CatalogSoftwareRecognition, LogLevel.Debug,
                    $"Normalizing {softwareIdsToFetchAndNormalize.Count} new standalone {assetType} software");

                var softwareCatalogData = catalogSoftwareRepository.LoadCatalogSoftwareData(assetType) ??
                                          new Dictionary<string, long>();

                using (var contextManager = new ContextManager(dbContextFactory))
                {
                    // Slice receives the configured batch size. Each slice gets its own fetch, API
                    // call and saves.
                    var groupedAssets = softwareIdsToFetchAndNormalize.Slice(defaultLinuxNumberOfAssetsToProcessInOneBatch);

                    foreach (var softwareIdsBatch in groupedAssets)
                    {
                        var softwareWithImportantDataList = await getData(softwareIdsBatch, recognitionConfiguration);

                        // With true, items whose timestamp is still default(DateTimeOffset) are
                        // dropped before saving.
                        var softwareNormalized = ValidateRawHashes(softwareWithImportantDataList, true).ToList();
                    
                        if (!softwareNormalized.Any()) 
                            continue;

                        // Ids must be resolved and inserted before saveData runs, since saveData
                        // writes those ids onto the software rows. The new-software flow does not
                        // relink or delete anything.
                        await SaveWindowsCatalogSoftwareDataAsync(softwareNormalized, softwareCatalogData, contextManager);
                        saveData(softwareNormalized);
                    }
                }

                Logger.LogSection(LogSection.CatalogSoftwareRecognition, LogLevel.Debug,
                    $"Normalized {softwareIdsToFetchAndNormalize.Count} new standalone {assetType} software");
            }
            catch (Exception ex)
            {
                Logger.LogSection(LogSection.CatalogSoftwareRecognition, LogLevel.Error, ex,
                    $"Error occurred trying to normalize new software {assetType}{Environment.NewLine}{ex.GetInnermostExceptionMessage()}");
            }
        }

        /// <summary>
        /// Unlike the other two flows, this one applies no timestamp filter and does not insert
        /// unknown hashes. It only relinks, then deletes catalog entries whose ids were moved away
        /// from.
        /// </summary>
        private async Task RecognizeRecentUpdatedSoftwareAsync<T>(RecognitionConfiguration recognitionConfiguration, int hoursToCheck,
            Func<DateTime, IList<int>> getExistingSoftwareIdsToNormalize, Func<IList<int>, RecognitionConfiguration, Task<IList<T>>> getData, AssetTypes assetType) where T : class, ICatalogSoftwareEntity
        {
            try
            {
                var utcNow = dateTimeService.GetUtcDateTime();
                // Subtracting hoursToCheck from the current UTC time gives the cutoff. With 72 and
                // a current time of 12:00, the cutoff is 12:00 three days earlier.
                var daysToCheckForSoftware = utcNow.AddHours(-hoursToCheck);

                // ToHashSet removes duplicate ids before batching, so each software id is fetched
                // at most once.
                var softwareIdsToLoadAndCheck = getExistingSoftwareIdsToNormalize(daysToCheckForSoftware).ToHashSet();
                if (softwareIdsToLoadAndCheck.IsNullOrEmpty())
                    return;

                var softwareCatalogData = catalogSoftwareRepository.LoadCatalogSoftwareData(assetType);
                Logger.LogSection(LogSection.CatalogSoftwareRecognition, LogLevel.Debug,
                    $"Normalizing {softwareIdsToLoadAndCheck.Count} updated software {assetType}");

                // The using declaration keeps the context open until the method returns, which
                // covers every batch and the delete call.
                var softwareInUse = new List<long>();
                using var contextManager = new ContextManager(dbContextFactory);
                var groupedAssets = softwareIdsToLoadAndCheck.Slice(defaultLinuxNumberOfAssetsToProcessInOneBatch);

                foreach (var softwareIdsBatch in groupedAssets)
                {
                    var softwareWithImportantDataList = await getData(softwareIdsBatch, recognitionConfiguration);

                    // When a batch contains unknown hashes, the dictionary is reloaded so the next
                    // batch compares against current catalog data.
                    if (await SaveWindowsCatalogSoftwareDataAsync(assetType, softwareWithImportantDataList, softwareCatalogData, softwareInUse, contextManager)) 
                        softwareCatalogData = catalogSoftwareRepository.LoadCatalogSoftwareData(assetType);
                }

                // This runs once after all batches, with every id moved off a software row in this
                // run.
                catalogSoftwareRepository.DeleteCatalogSoftwareIfNotLinked(db, assetType, softwareInUse);


                Logger.LogSection(LogSection.CatalogSoftwareRecognition, LogLevel.Debug,
                    $"Normalized {softwareIdsToLoadAndCheck.Count} updated software {assetType}");
            }
            catch (Exception ex)
            {
                Logger.LogSection(LogSection.CatalogSoftwareRecognition, LogLevel.Error, ex,
                    $"Error occurred trying to normalize updated software {assetType}{Environment.NewLine}{ex.GetInnermostExceptionMessage()}");
            }
        }

        /// <summary>
        /// Items whose hash is not in the dictionary and whose Id is non-zero are looked up by that
        /// Id. If the stored row has a different RawHash, the item's Id is reset to 0 and it is
        /// added as a new catalog row. Its former id is remembered under its hash for relinking
        /// after the save.
        /// </summary>
        private async Task SaveWindowsCatalogSoftwareDataAsync(List<CatalogSoftware> softwareWithImportantData,
            Dictionary<string, long> softwareCatalogData, List<long> softwareInUse, ContextManager contextManager)
        {
            var missingSoftwareToInsert = new Dictionary<string, long>();
            
            foreach (var software in softwareWithImportantData)
            {
                // Items with Id 0, and items whose hash is already known, are left untouched here.
                if (!softwareCatalogData.TryGetValue(software.RawHash, out _) && software.Id != 0)
                {
                    var possibleMissingCatalogSoftware = contextManager.Context.Set<CatalogSoftware>().Find(software.Id);
                    // A null Find result, or a stored row with the same hash, leaves the item as
                    // it is.
                    if (possibleMissingCatalogSoftware != null && possibleMissingCatalogSoftware.RawHash != software.RawHash)
                    {
                        Logger.LogSection(LogSection.CatalogSoftwareRecognition, LogLevel.Warning,
                        $"Error when adding software with {software.Id}, trying to add again");

                        // Dictionary.Add throws on a repeated key, so each RawHash can be queued
                        // here only once per call.
                        missingSoftwareToInsert.Add(software.RawHash, software.Id);
                        software.Id = 0;
                        contextManager.Context.Set<CatalogSoftware>().Add(software);
                    }
                }
            }

            await contextManager.Context.SaveAndClearAsync();

            // Only items with a non-zero Id and a hash not yet present are merged. A re-inserted
            // row enters the dictionary here under its store-assigned Id.
            softwareCatalogData.AddRange(softwareWithImportantData.Where(swid => swid.Id != 0 && !softwareCatalogData.ContainsKey(swid.RawHash)).ToDictionary(swid => swid.RawHash, swid => swid.Id),
                    true);

            RelinkReinsertedCatalogSoftware(softwareWithImportantData, softwareCatalogData, softwareInUse, missingSoftwareToInsert);
        }

        /// <summary>
        /// For each re-inserted hash that now has a dictionary entry, it finds the first item with
        /// that hash. It then calls ChangeCatalogSoftwareIdOnSoftware with the dictionary id and
        /// the remembered id, using the item's AssetType. Finally it adds the dictionary id to
        /// softwareInUse.
        /// </summary>
        private void RelinkReinsertedCatalogSoftware(List<CatalogSoftware> softwareWithImportantData,
            Dictionary<string, long> softwareCatalogData, List<long> softwareInUse, Dictionary<string, long> missingSoftwareToInsert)
        {
            foreach (var missingSoftware in missingSoftwareToInsert)
            {
                // A hash with no dictionary entry after the save is skipped, with no relink and no
                // id recorded.
                if (!softwareCatalogData.TryGetValue(missingSoftware.Key, out var idCatalogSoftware))
                    continue;

                var missingIdCatalogSoftware = missingSoftware.Value;
                var software = softwareWithImportantData.FirstOrDefault(cs => cs.RawHash == missingSoftware.Key);
                if (software != null)
                {
                    catalogSoftwareRepository.ChangeCatalogSoftwareIdOnSoftware(db, (AssetTypes)software.AssetType, idCatalogSoftware, missingIdCatalogSoftware);
                    softwareInUse.Add(idCatalogSoftware);
                }
            }
        }

        /// <summary>
        /// If an item's hash is known, its Id is set from the dictionary. Unknown hashes with Id 0
        /// are added as new rows, and unknown hashes with a non-zero Id are left for the caller.
        /// For example, with {"h1": 10}, item h1 gets Id 10, while item h3 with Id 0 is inserted
        /// and merged after the save.
        /// </summary>
        private static async Task SaveWindowsCatalogSoftwareDataAsync(List<CatalogSoftware> softwareWithImportantData,
            Dictionary<string, long> softwareCatalogData, ContextManager contextManager)
        {
            foreach (var software in softwareWithImportantData)
            {
                if (softwareCatalogData.TryGetValue(software.RawHash, out var idCatalogSoftware))
                {
                    software.Id = idCatalogSoftware;
                    continue;
                }
                
                // Ids taken from the dictionary skip this check through the continue above. Only
                // new rows still at 0 are added.
                if (software.Id == 0)
                    contextManager.Context.Set<CatalogSoftware>().Add(software);
            }

            await contextManager.Context.SaveAndClearAsync();
            
            // Rows still at Id 0 after the save are not merged. ToDictionary throws if two merged
            // items share a RawHash.
            softwareCatalogData.AddRange(softwareWithImportantData.Where(swid => swid.Id != 0 && !softwareCatalogData.ContainsKey(swid.RawHash)).ToDictionary(swid => swid.RawHash, swid => swid.Id), true);
        }

        private static IEnumerable<CatalogSoftware> ValidateRawHashes(IList<CatalogSoftware> catalogSoftware, bool checkTimestamp)
        {
            // With checkTimestamp false the predicate is always true and every item passes.
            return catalogSoftware.Where(cs => !checkTimestamp || cs.timestamp != default(DateTimeOffset));
        }

        private Task<IList<CatalogSoftware>> GetRawWindowsSoftwareDataToNormalizeAsync(IList<string> previousNormalizedWindowsSoftwareIds,
            RecognitionConfiguration recognitionConfiguration)
        {
            // No software ids are given, and forceSendSoftwareData is false. The asset ids go in
            // as the fourth argument, so data is selected by asset.
            var allWindowsSoftwareLookup = catalogSoftwareRepository.GetRawWindowsSoftwareDataToNormalize(db, null, false, previousNormalizedWindowsSoftwareIds);

            return recognitionApiCommunicator.GetCatalogSoftware(allWindowsSoftwareLookup, recognitionConfiguration, AssetTypes.Windows);
        }

        /// <summary>
        /// This wrapper gives the repository call the Action signature that the shared flows expect
        /// as saveData.
        /// </summary>
        private void SaveCatalogSoftwareIdForWindowsSoftware(IList<CatalogSoftware> softwareCatalogs)
        {
            catalogSoftwareRepository.SaveCatalogSoftwareIdForWindowsSoftware(db, softwareCatalogs);
        }

        private Task<IList<CatalogSoftware>> GetRawLinuxSoftwareDataToNormalizeAsync(IList<string> previousNormalizedLinuxSoftwareIds, RecognitionConfiguration recognitionConfiguration)
        {
            var allLinuxSoftwareLookup = catalogSoftwareRepository.GetRawLinuxSoftwareDataToNormalize(db, null, false, previousNormalizedLinuxSoftwareIds);

            return recognitionApiCommunicator.GetCatalogSoftware(allLinuxSoftwareLookup, recognitionConfiguration, AssetTypes.Linux);
        }

        private void SaveCatalogSoftwareIdForLinuxSoftware(IList<CatalogSoftware> linuxSoftware)
        {
            catalogSoftwareRepository.SaveCatalogSoftwareIdForLinuxSoftware(db, linuxSoftware);
        }

        private Task<IList<CatalogSoftware>> GetRawMacOsSoftwareDataToNormalizeAsync(IList<string> previousNormalizedMacOsSoftwareIds, RecognitionConfiguration recognitionConfiguration)
        {
            var allMacOsSoftwareLookup = catalogSoftwareRepository.GetRawMacOsSoftwareDataToNormalize(db, null, false, previousNormalizedMacOsSoftwareIds);

            return recognitionApiCommunicator.GetCatalogSoftware(allMacOsSoftwareLookup, recognitionConfiguration, AssetTypes.Macintosh);
        }

        private void SaveCatalogSoftwareIdForMacOsSoftware(IList<CatalogSoftware> macOsSoftware)
        {
            catalogSoftwareRepository.SaveCatalogSoftwareIdForMacOsSoftware(db, macOsSoftware);
        }

        /// <summary>
        /// forceSendSoftwareData is false from the new-software flow and true from the recently
        /// updated flow.
        /// </summary>
        private Task<IList<CatalogSoftware>> GetWindowsSoftwareDataToNormalizeAsync(IList<int> softwareIds, RecognitionConfiguration recognitionConfiguration, bool forceSendSoftwareData)
        {
            var windowsSoftwareLookup = catalogSoftwareRepository.GetRawWindowsSoftwareDataToNormalize(db, softwareIds, forceSendSoftwareData, null);
            // Timestamps are updated synchronously before the API request starts, so they change
            // even if the returned Task later fails.
            catalogSoftwareRepository.UpdateTimestamps<SoftwareInlineInventory>(db, softwareIds);

            return recognitionApiCommunicator.GetCatalogSoftware(windowsSoftwareLookup, recognitionConfiguration, AssetTypes.Windows);
        }

        private Task<IList<CatalogSoftware>> GetLinuxSoftwareDataToNormalizeAsync(IList<int> softwareIds, RecognitionConfiguration recognitionConfiguration, bool forceSendSoftwareData)
        {
            var linuxSoftwareLookup = catalogSoftwareRepository.GetRawLinuxSoftwareDataToNormalize(db, softwareIds, forceSendSoftwareData, null);
            catalogSoftwareRepository.UpdateTimestamps<SoftwareLinuxInventory>(db, softwareIds);

            return recognitionApiCommunicator.GetCatalogSoftware(linuxSoftwareLookup, recognitionConfiguration, AssetTypes.Linux);
        }

        private Task<IList<CatalogSoftware>> GetMacOsSoftwareDataToNormalizeAsync(IList<int> softwareIds, RecognitionConfiguration recognitionConfiguration, bool forceSendSoftwareData)
        {
            var macOsSoftwareLookup = catalogSoftwareRepository.GetRawMacOsSoftwareDataToNormalize(db, softwareIds, forceSendSoftwareData, null);
            catalogSoftwareRepository.UpdateTimestamps<SoftwareMacOsInventory>(db, softwareIds);

            return recognitionApiCommunicator.GetCatalogSoftware(macOsSoftwareLookup, recognitionConfiguration, AssetTypes.Macintosh);
        }
    }
}
