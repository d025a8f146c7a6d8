/*
 * Links monitor assets to extended display records by matching each asset's custom model and
 * manufacturer against an in-memory cache held by the scan config. ExtendDisplayAssets pages
 * through monitors that still lack a link and calls ExtendDisplayData for each one that has custom
 * data. ExtendDisplayData looks the pair up in the cache, and on a match
 * ExtendDisplayDataWithUniTable reuses or inserts the database row and stores its id on the
 * asset's custom record. The cleanup members pass deletions to the repository, and the age-based
 * cleanup is gated by a per-server setting.
 */
namespace PrineMex.BL.ExtendedDisplay
{
    using Ralvorix.EF.Toolkit;
    using PrineMex.Domain;
    using PrineMex.Domain.ExtendedDisplay;
    using PrineMex.IBL.ExtendedDisplay;
    using PrineMex.IBL.UniTables;
    using PrineMex.IDL;
    using PrineMex.IDL.ExtendedDisplay;
    using PrineMex.Logging;
    using PrineMex.Utilities;
    using PrineMex.Utilities.Exceptions;
    using PrineMex.Utilities.ELinq;
    using System;
    using System.Collections.Generic;
    using System.Linq;

    [System.CLSCompliant(false)]
    public sealed class ExtendedDisplayManager : IExtendedDisplayManager, IUniCleanupManager
    {
        /// <summary>
        /// Monitors fetched per page (the repository's keyset paging).
        /// </summary>
        private const int MonitorPageSize = 50;

        private readonly IScanConfig _scanConfig;

        private readonly IExtendedDisplayUniRepository _extendedDisplayUniRepository;

        private readonly IDateTimeService _dateTimeService;

        private readonly IAssetRepository _assetRepository;

        private readonly IAssetCustomRepository _assetCustomRepository;

        public ExtendedDisplayManager(
            IScanConfig scanConfig,
            IExtendedDisplayUniRepository extendedDisplayUniRepository,
            IDateTimeService dateTimeService,
            IAssetRepository assetRepository,
            IAssetCustomRepository assetCustomRepository)
        {
            // Every dependency is required; a null argument fails construction with an
            // ArgumentNullException naming that parameter.
            _scanConfig = scanConfig ?? throw new ArgumentNullException(nameof(scanConfig));
            _extendedDisplayUniRepository = extendedDisplayUniRepository ?? throw new ArgumentNullException(nameof(extendedDisplayUniRepository));
            _dateTimeService = dateTimeService ?? throw new ArgumentNullException(nameof(dateTimeService));
            _assetRepository = assetRepository ?? throw new ArgumentNullException(nameof(assetRepository));
            _assetCustomRepository = assetCustomRepository ?? throw new ArgumentNullException(nameof(assetCustomRepository));
        }

        public bool ExtendDisplayData(string model, string manufacturer, int assetId, IDbContext context)
        {
            var extendedDisplayUni = GetMatchingUniTableInCache(model, manufacturer);

            if (extendedDisplayUni is null)
            {
                // This is not an error, we can't extend anything yet if no matching UNI is found.
                Logger.LogSection(LogSection.Other, LogLevel.Debug, "Could not find matching manufacturer and model combination: " + manufacturer + " " + model);
                // A missing match counts as success, so an unknown model never makes
                // ExtendDisplayAssets report failure.
                return true;
            }

            return ExtendDisplayDataWithUniTable(extendedDisplayUni, assetId, context);
        }

        public bool ExtendDisplayAssets(IDbContext context)
        {
            try
            {
                Logger.LogSection(LogSection.Other, LogLevel.Info, "Extending display assets");
                // Keyset paging: each page holds up to MonitorPageSize monitors with ids above
                // lastAssetId, and the loop stops when a page comes back empty.
                var lastAssetId = 0;
                // Starts true and is and-ed with each per-asset result, so the method returns true
                // only if every attempted extension returned true, including when there are no
                // monitors at all.
                var hasFailures = true;
                var monitorAssets = _assetRepository.GetMonitorsWithoutExtendedDisplayAfter(lastAssetId, context, MonitorPageSize);
                while (monitorAssets.Count != 0)
                {
                    foreach (var asset in monitorAssets)
                    {
                        // Set for every asset, including those skipped for lacking custom data, so
                        // the next page always starts past this one and a page of unlinkable
                        // monitors is not fetched again.
                        lastAssetId = asset.Id;
                        // Only the first AssetCustom row is used; an asset with none is skipped
                        // and does not affect the result.
                        var customAssetData = asset.AssetCustom.FirstOrDefault();
                        if (customAssetData != null)
                        {
                            hasFailures &= ExtendDisplayData(
                            model: customAssetData.Model,
                            manufacturer: customAssetData.Manufacturer,
                            assetId: asset.Id,
                            context: context);
                        }
                    }

                    monitorAssets = _assetRepository.GetMonitorsWithoutExtendedDisplayAfter(lastAssetId, context, MonitorPageSize);
                }

                return hasFailures;
            }
            catch (Exception ex)
            {
                // Any exception, including one from paging or from the database time lookup, ends
                // the whole run here and is logged by its innermost exception.
                Logger.LogSection(LogSection.Other, LogLevel.Error, ex.GetInnermostException());
                return false;
            }
        }

        public void RemoveAndSaveMultiple(IEnumerable<ExtendedDisplayUni> unusedExtendedDisplayUnis, IDbContext dbContext)
            => _extendedDisplayUniRepository.RemoveAndSaveMultiple(unusedExtendedDisplayUnis, dbContext);

        private ExtendedDisplayUni GetMatchingUniTableInCache(string model, string manufacturer)
        {
            // Only the incoming values are trimmed; cached entries are compared as stored with
            // ordinal, case-sensitive equality, and a null input matches only a null field.
            // Example: " ABC " becomes "ABC", which matches a cached "ABC" but not "abc".
            var incomingModel = model?.Trim();
            var incomingManufacturer = manufacturer?.Trim();

            Logger.LogSection(LogSection.Other, LogLevel.Debug, "Trying to find matching extended display uni in cache");

            // The first cache entry with both fields equal wins; null is returned when none match.
            return _scanConfig.ExtendedDisplayUniCache.FirstOrDefault(extendedDisplayUni =>
                    extendedDisplayUni.Model == incomingModel &&
                    extendedDisplayUni.Manufacturer == incomingManufacturer);
        }

        private bool ExtendDisplayDataWithUniTable(ExtendedDisplayUni extendedDisplayUni, int assetId, IDbContext context)
        {
            // The CreationDate assignment and AddAndSave below act on the DeepClone result rather
            // than directly on the cache entry.
            var uniTable = extendedDisplayUni.DeepClone();

            Logger.LogSection(LogSection.Other, LogLevel.Debug, "Extending display asset data");
            // Fetched outside the try, so a failure here is not turned into false but propagates
            // to the caller.
            var databaseDateTime = _dateTimeService.GetDatabaseDateTime();
            try
            {
                // If the incoming manufacturer and model combination already exists, use that one instead of creating a new entry.
                var extendedDisplayUniId = _extendedDisplayUniRepository.GetByModelAndManufacturer(uniTable.Model, uniTable.Manufacturer, context);
                var assetCustom = _assetCustomRepository.GetByAssetId(assetId, context);

                // A new row is inserted only when the database has none for this model and
                // manufacturer, and it is stamped with the database time; otherwise the existing
                // row's id is reused.
                if (extendedDisplayUniId is null)
                {
                    uniTable.CreationDate = databaseDateTime;
                    extendedDisplayUniId = _extendedDisplayUniRepository.AddAndSave(uniTable, context);
                }

                // A null AssetCustom for this asset throws here inside the try, so it is logged
                // and reported as false.
                assetCustom.ExtendedDisplayUniId = extendedDisplayUniId.Id;
                _ = _assetCustomRepository.UpdateAndSave(assetCustom, context);
                return true;
            }
            catch (Exception ex)
            {
                Logger.LogSection(LogSection.Other, LogLevel.Error, $"Failed to update AssetCustom {assetId} with ExtendedDisplayUniId. Error: {ex.GetInnermostException()}");

                return false;
            }
        }

        public void RemoveAndSaveMultipleOlderThanDays(int numberOfDays, IDbContext dbContext)
        {
            // Cleanup runs only when this server's record enables extended display cleanup;
            // otherwise the call does nothing.
            if (_scanConfig.TsysAsServersCache.ThisServer.ShouldCleanExtendedDisplayUnis == false)
            {
                return;
            }

            _extendedDisplayUniRepository.RemoveAndSaveMultipleOlderThanDays(numberOfDays, dbContext);
        }
    }
}
