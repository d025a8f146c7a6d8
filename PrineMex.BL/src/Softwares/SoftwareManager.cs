/*
 * Manages installed-software rows for Windows, Linux and Mac assets. Removal and lookup pick a
 * repository by asset type. Microsoft Store scan results are turned into unsaved Software
 * entities. Duplicate Windows software and Mac application rows are pruned asset by asset, with a
 * fresh context per asset, and failures are gathered and logged once the loop ends. Antivirus
 * calls, old software-uni cleanup and bulk Windows insert, update and delete calls are passed on
 * to the injected collaborators.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ralvorix.Scanning;
using PrineMex.IBL.Softwares;
using PrineMex.IBL.UniTables;
using PrineMex.IDL;
using PrineMex.IDL.Base;
using PrineMex.IDL.Linux;
using PrineMex.IDL.Softwares;
using PrineMex.Domain;
using Ralvorix.EF.Toolkit;
using PrineMex.Domain.Linux;
using PrineMex.Domain.MsStore;
using PrineMex.Domain.Softwares;
using PrineMex.Domain.Mac;
using PrineMex.Logging;
using PrineMex.Utilities;
using PrineMex.Utilities.BaseClasses;
using PrineMex.Utilities.DateSources;
using PrineMex.Utilities.Strings;

namespace PrineMex.BL.Softwares
{
    [System.CLSCompliant(false)]
    public class SoftwareManager : ISoftwareManager, IUniCleanupManager
    {
        private readonly ISoftwareRepository _softwareRepository;
        private readonly ILinuxSoftwareRepository _linuxSoftwareRepository;
        private readonly IMacApplicationRepository _macApplicationRepository;
        private readonly IAntivirusManager _antivirusManager;
        private readonly IDbContextFactory _dbContextFactory;
        private readonly IScanConfig _scanConfig;
        /// <summary>
        /// Decides which Software rows of one asset count as the same entry during duplicate
        /// cleanup; this one instance is reused by every call.
        /// </summary>
        private readonly SoftwareComparer _softwareComparer = new SoftwareComparer(false);
        /// <summary>
        /// Mac counterpart of the comparer above, used only by CleanUpMacApplicationDuplicates.
        /// </summary>
        private readonly MacApplicationComparer _macApplicationComparer = new MacApplicationComparer();
        private readonly ISoftwareUniManager _softwareUniManager;

        #region constructor

        /// <summary>
        /// Leaves every dependency null; only the public constructor below guarantees usable
        /// fields.
        /// </summary>
        protected SoftwareManager()
        {
        }
        
        /// <summary>
        /// Every dependency is required; a null argument throws ArgumentNullException naming that
        /// parameter.
        /// </summary>
        public SoftwareManager(
            ISoftwareRepository softwareRepository,
            ILinuxSoftwareRepository linuxSoftwareRepository,
            IMacApplicationRepository macApplicationRepository,
            IAntivirusManager antivirusManager,
            IDbContextFactory dbContextFactory,
            IScanConfig scanConfig,
            ISoftwareUniManager softwareUniManager)
        {
            _softwareRepository = softwareRepository ?? throw new ArgumentNullException(nameof(softwareRepository));
            _linuxSoftwareRepository = linuxSoftwareRepository ?? throw new ArgumentNullException(nameof(linuxSoftwareRepository));
            _macApplicationRepository = macApplicationRepository ?? throw new ArgumentNullException(nameof(macApplicationRepository));
            _antivirusManager = antivirusManager ?? throw new ArgumentNullException(nameof(antivirusManager));
            _dbContextFactory = dbContextFactory ?? throw new ArgumentNullException(nameof(dbContextFactory));
            _scanConfig = scanConfig ?? throw new ArgumentNullException(nameof(scanConfig));
            _softwareUniManager = softwareUniManager ?? throw new ArgumentNullException(nameof(softwareUniManager));
        }

        #endregion

        #region ISoftwareManager Members

        public IList<Software> GetWindowsSoftwareByAssetId(int assetId, IDbContext context)
        {
            return _softwareRepository.GetSoftwareAndUnisByAssetId(assetId, context);
        }

        /// <summary>
        /// softIds holds SoftwareUni ids, not row ids, so this deletes the asset's rows that point
        /// at any of those unis. The return value is whatever the chosen repository reports; asset
        /// types other than Windows, Linux and Macintosh log at debug level and return 0.
        /// </summary>
        public int RemoveSoftware(Asset asset, IEnumerable<int> softIds, IDbContext context)
        {
            switch (asset.Assettype)
            {
                case AssetTypes.Windows:
                    return _softwareRepository.RemoveBy(s => s.AssetId == asset.Id && softIds.Contains(s.SoftwareUniId), context);
                case AssetTypes.Linux:
                    return _linuxSoftwareRepository.RemoveBy(s => s.AssetId == asset.Id && softIds.Contains(s.SoftwareUniId), context);
                case AssetTypes.Macintosh:
                    return _macApplicationRepository.RemoveBy(s => s.AssetId == asset.Id && softIds.Contains(s.SoftwareUniId), context);
            }
            Logger.DBG($"No software removed, unsupported asset type: {asset.Assettype}");
            return 0;
        }

        /// <summary>
        /// Returns the SoftwareUniId of each row, without Distinct, so two rows sharing a uni give
        /// the same id twice. Unsupported asset types get an empty list rather than null.
        /// </summary>
        public IList<int> GetCurrentSoftware(Asset asset, IDbContext context)
        {
            switch (asset.Assettype)
            {
                case AssetTypes.Windows:
                    return _softwareRepository.GetSoftwareAndUnisByAssetId(asset.Id, context).Select(s => s.SoftwareUniId).ToList();
                case AssetTypes.Linux:
                    return _linuxSoftwareRepository.GetByAssetId(asset.Id, context).Select(s => s.SoftwareUniId).ToList();
                case AssetTypes.Macintosh:
                    return _macApplicationRepository.GetByAssetIdWithSoftwareUnis(asset.Id, context).Select(s => s.SoftwareUniId).ToList();
            }
            Logger.DBG($"Not retrieving current software, unsupported asset type: {asset.Assettype}");
            return new List<int>();
        }

        public IList<SysAntivirus> GetAntivirusList(IDbContext context)
        {
            return _antivirusManager.GetAntivirusList(context);
        }

        /// <summary>
        /// The software name is the string Like is called on, and the antivirus entry's Software
        /// value is its argument, so swapping them changes the match.
        /// </summary>
        public bool MatchesAntivirus(SysAntivirus antivirus, string software)
        {
            return software.Like(antivirus.Software);
        }

        public void RemoveAntivirusFromAsset(int assetId, IDbContext context)
        {
            _antivirusManager.RemoveAntivirusFromAsset(assetId, context);
        }
        
        /// <summary>
        /// Nothing is saved here; the caller must persist the result. A new SoftwareUni is built on
        /// every call with no lookup of an existing one, attached through the SoftwareUni
        /// navigation property, with Approved 0, OSType 1 and ApplicationId null. Added and
        /// LastChanged come from two separate database time reads.
        /// </summary>
        public Software MapMsStoreScanResultToSoftware(MsStoreScanResult scanResult, int assetId, IDbContext context)
        {
            SoftwareUni softwareUni = new SoftwareUni
            {
                Added = DateTimeServiceHelper.GetDatabaseDateTime(),
                Approved = 0,
                OSType = 1,
                SoftwareName = scanResult.SoftwareName,
                SoftwarePublisher = scanResult.SoftwarePublisher,
                ApplicationId = null
            };
            Software software = new Software
            {
                AssetId = assetId,
                CurrentUser = true,
                LastChanged = DateTimeServiceHelper.GetDatabaseDateTime(),
                MSI = false,
                MsStore = true,
                InstallLocation = scanResult.InstallLocation,
                SoftwareVersion = scanResult.SoftwareVersion,
                SoftwareUni = softwareUni
            };
            // The install date goes through SetInstallDate instead of a plain property assignment.
            software.SetInstallDate(scanResult.InstallDate);

            return software;
        }

        /// <summary>
        /// Handles up to amountOfAssetIdsToTakeForCleanup asset ids from the repository. For each
        /// asset, rows equal under _softwareComparer are collapsed to one and the rest are bulk
        /// deleted. The return value is the sum of the repository's delete counts. No exception
        /// leaves this method; a partial count is returned instead.
        /// </summary>
        public int CleanUpSoftwareDuplicates(IDbContext context, int amountOfAssetIdsToTakeForCleanup)
        {
            int totalDeleteCount = 0;

            try
            {
                // Per-asset failures are kept here, so one bad asset does not stop the others.
                Dictionary<int, Exception> failedAssetIds = new Dictionary<int, Exception>();
                IEnumerable<int> assetIdsWithDuplicateSoftware = _softwareRepository.GetDuplicateSoftwareAssetIds(context, amountOfAssetIdsToTakeForCleanup);

                foreach (int assetId in assetIdsWithDuplicateSoftware)
                {
                    try
                    {
                        // Each asset is loaded, compared and deleted in its own context from the
                        // factory, not in the passed context. That context is disposed when the
                        // asset is done.
                        using (IDbContext copyContext = _dbContextFactory.Create())
                        {
                            ICollection<Software> softwareOfAsset = _softwareRepository.GetSoftwareByAssetIdOrderedByMostRecent(assetId, copyContext);

                            // Building a HashSet from the rows keeps the first row of each equal
                            // group and ignores later ones. With the newest-first order this
                            // repository method returns, rows 7, 3 and 1 where 7 and 3 are equal
                            // keep ids 7 and 1.
                            HashSet<int> softwareIdsOfAsset = softwareOfAsset.ToHashSet(_softwareComparer).Select(s => s.Id).ToHashSet();

                            // Whatever did not survive the hash set, row 3 in the example above,
                            // is deleted.
                            List<Software> softwareThatShouldBeDeleted = softwareOfAsset.Where(s => !softwareIdsOfAsset.Contains(s.Id)).ToList();

                            int batchSize = 10000;
                            // Ceiling division: 25,000 rows gives (25000 + 9999) / 10000 = 3
                            // batches of 10,000, 10,000 and 5,000. Zero rows gives zero batches,
                            // so no delete call is made.
                            int numberOfBatches = (softwareThatShouldBeDeleted.Count + batchSize - 1) / batchSize;
                            for (int batchIndex = 0; batchIndex < numberOfBatches; batchIndex++)
                            {
                                IEnumerable<Software> batch = softwareThatShouldBeDeleted.Skip(batchIndex * batchSize).Take(batchSize);
                                // Each batch is deleted and saved by its own call. If a later
                                // batch throws, the earlier batches have already run and their
                                // counts stay in the total.
                                totalDeleteCount += _softwareRepository.BulkDeleteAndSave(batch, copyContext);
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        // The asset id is recorded with its exception. When the tenth failure is
                        // added the loop stops, and the remaining asset ids are not processed in
                        // this call.
                        failedAssetIds.Add(assetId, e);

                        if (failedAssetIds.Count >= 10) break;
                    }
                }

                // Failures are logged only after the loop, one Info entry per asset together with
                // its exception.
                foreach (KeyValuePair<int, Exception> pair in failedAssetIds)
                {
                    Logger.LogSection(LogSection.Scan, LogLevel.Info, pair.Value,
                        $"Failed to cleanup duplicate software for assetid: {pair.Key}.");
                }
            }
            catch (Exception e)
            {
                // Catches failures outside the per-asset work, such as fetching the asset ids; the
                // count gathered so far is still returned.
                Logger.LogSection(LogSection.Scan, LogLevel.Info, e, "Failed to cleanup duplicate software.");
            }

            return totalDeleteCount;
        }

        /// <summary>
        /// Same steps as CleanUpSoftwareDuplicates, using the Mac repository and
        /// _macApplicationComparer. The same keep-first rule applies, with batches of 10,000 and a
        /// stop after ten failed assets. The per-asset failure message says "software".
        /// </summary>
        public int CleanUpMacApplicationDuplicates(IDbContext context, int amountOfAssetIdsToTakeForCleanup)
        {
            int totalDeleteCount = 0;
            
            try
            {
                Dictionary<int, Exception> failedAssetIds = new Dictionary<int, Exception>();
                IEnumerable<int> assetIdsWithDuplicateMacApplications = _macApplicationRepository.GetDuplicateMacApplicationAssetIds(context, amountOfAssetIdsToTakeForCleanup);

                foreach (int assetId in assetIdsWithDuplicateMacApplications)
                {
                    try
                    {
                        using (IDbContext copyContext = _dbContextFactory.Create())
                        {

                            ICollection<MacApplication> softwareOfAsset = _macApplicationRepository.GetByAssetIdOrderedByMostRecent(assetId, copyContext);

                            HashSet<int> softwareIdsOfAsset = softwareOfAsset.ToHashSet(_macApplicationComparer).Select(s => s.Id).ToHashSet();

                            List<MacApplication> softwareThatShouldBeDeleted = softwareOfAsset.Where(s => !softwareIdsOfAsset.Contains(s.Id)).ToList();

                            int batchSize = 10000;
                            int numberOfBatches = (softwareThatShouldBeDeleted.Count + batchSize - 1) / batchSize;
                            for (int batchIndex = 0; batchIndex < numberOfBatches; batchIndex++)
                            {
                                IEnumerable<MacApplication> batch = softwareThatShouldBeDeleted.Skip(batchIndex * batchSize).Take(batchSize);
                                totalDeleteCount += _macApplicationRepository.BulkDeleteAndSave(batch, copyContext);
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        failedAssetIds.Add(assetId, e);

                        if (failedAssetIds.Count >= 10) break;
                    }
                }

                foreach (KeyValuePair<int, Exception> pair in failedAssetIds)
                {
                    Logger.LogSection(LogSection.Scan, LogLevel.Info, pair.Value,
                        $"Failed to cleanup duplicate software for assetid: {pair.Key}.");
                }
            }
            catch (Exception e)
            {
                Logger.LogSection(LogSection.Scan, LogLevel.Info, e, "Failed to cleanup duplicate macapplications.");
            }

            return totalDeleteCount;
        }

        public void RemoveAndSaveMultipleOlderThanDays(int numberOfDays, IDbContext dbContext)
        {
            // Does nothing unless the current server's cached settings have
            // ShouldCleanSoftwareUnis set.
            if (!_scanConfig.TsysAsServersCache.ThisServer.ShouldCleanSoftwareUnis)
                return;

            // Reads the batch size from the "min_cleanup_software_batch_size" setting, with 10000
            // passed as the default. The actual deletion is left to the software-uni manager.
            int batchSize = ConfigurationReader.GetIntSetting("min_cleanup_software_batch_size", 10000);
            _softwareUniManager.RemoveAndSaveMultipleOlderThanDays(numberOfDays, batchSize, dbContext);
        }

        /// <summary>
        /// Passes straight to the repository; any count it returns is discarded.
        /// </summary>
        public void BulkDeleteAndSaveWindowsSoftware(IEnumerable<Software> toDelete, IDbContext dbContext)
        {
            _softwareRepository.BulkDeleteAndSave(toDelete, dbContext);
        }

        /// <summary>
        /// Passes straight to the repository, saving through the given context.
        /// </summary>
        public void BulkInsertAndSaveWindowsSoftware(IEnumerable<Software> toInsert, IDbContext dbContext)
        {
            _softwareRepository.BulkInsertAndSave(toInsert,dbContext);
        }

        /// <summary>
        /// Passes straight to the repository, saving through the given context.
        /// </summary>
        public void BulkUpdateAndSaveWindowsSoftware(IEnumerable<Software> toUpdate, IDbContext dbContext)
        {
            _softwareRepository.BulkUpdateAndSave(toUpdate, dbContext);
        }

        #endregion

    }
}
