/*
 * Keeps the local device catalog (brands, models and operating systems) in line with the
 * recognition web service, running as a scheduled job. Execute checks four gates, then blocks on
 * InsertCatalogDataAsync. That method loads the recognition configuration and, for brands, then
 * models, then OSes, first refreshes rows older than seven days and then fetches rows whose ids
 * the repositories report as new. Both generic helpers split ids into slices, ask the service for
 * each slice, and save each slice in its own database context. The time of the last full pass is
 * read from the stored configuration once at construction and then kept in memory.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Threading.Tasks;
using Ralvorix.EF.Toolkit;
using PrineMex.Domain.Configuration;
using PrineMex.Domain.Enums;
using PrineMex.Domain.Interfaces;
using PrineMex.Domain.Recognition;
using PrineMex.IBL.Configuration;
using PrineMex.IBL.Helper;
using PrineMex.IDL.Recognition;
using PrineMex.ISA.Recognition;
using PrineMex.Logging;
using PrineMex.Utilities;
using PrineMex.Utilities.ELinq;
using PrineMex.Utilities.Exceptions;
using PrineMex.Utilities.Jobs;

namespace PrineMex.BL.Jobs
{
    /// <summary>
    /// The constructor schedules the job, validates every dependency and loads the last catalog
    /// update time; Execute and the two generic helpers share no state except that timestamp and
    /// the configuration environment.
    /// </summary>
    [System.CLSCompliant(false)]
    public class UpdateDeviceCatalogDataJob
        : JobDefinition
    {
        private readonly ConfigurationEnvironment _configurationEnvironment;
        private readonly IFirstRunHelper _firstRunHelper;
        private readonly IScanConfig _iScanConfig;

        private readonly ICatalogBrandRepository
            _catalogBrandRepository;

        private readonly ICatalogModelRepository
            _catalogModelRepository;

        private readonly ICatalogOsRepository _catalogOsRepository;
        private readonly IDbContextFactory _dbContextFactory;

        private readonly IRecognitionApiCommunicator
            _recognitionApiCommunicator;

        private readonly IRecognitionConfigurationManager
            _recognitionConfigurationManager;

        private readonly IDateTimeService _dateTimeService;
        /// <summary>
        /// Last completed catalog pass, compared in Execute against the service clock plus 24
        /// hours; seeded from storage in the constructor and afterwards updated only in memory and
        /// in the saved configuration by InsertCatalogDataAsync.
        /// </summary>
        private DateTime _lastJobRunDateTime;

        public UpdateDeviceCatalogDataJob(IFirstRunHelper firstRunHelper,
            IScanConfig scanConfig,
            ICatalogBrandRepository catalogBrandRepository,
            ICatalogModelRepository catalogModelRepository,
            ICatalogOsRepository catalogOsRepository,
            IDbContextFactory dbContextFactory,
            IRecognitionApiCommunicator recognitionApiCommunicator,
            IRecognitionConfigurationManager recognitionConfigurationManager,
            IDateTimeService dateTimeService)
            : base(TimeSpan.FromHours(1), null, true)
        {
            // Note: by default, jobs run at an hourly interval.
            TriggerOnStartup = true;
            // With TriggerOnStartup set, the first run happens five minutes after start rather
            // than after a full hourly interval.
            InitialDelay = TimeSpan.FromMinutes(5);
            _firstRunHelper = firstRunHelper ?? throw new ArgumentNullException(nameof(firstRunHelper));
            _iScanConfig = scanConfig ?? throw new ArgumentNullException(nameof(scanConfig));
            _catalogBrandRepository =
                catalogBrandRepository ?? throw new ArgumentNullException(nameof(catalogBrandRepository));

            _catalogModelRepository =
                catalogModelRepository ?? throw new ArgumentNullException(nameof(catalogModelRepository));

            _catalogOsRepository =
                catalogOsRepository ?? throw new ArgumentNullException(nameof(catalogOsRepository));

            _dbContextFactory = dbContextFactory ?? throw new ArgumentNullException(nameof(dbContextFactory));
            _recognitionApiCommunicator = recognitionApiCommunicator ??
                                          throw new ArgumentNullException(nameof(recognitionApiCommunicator));

            _recognitionConfigurationManager = recognitionConfigurationManager ??
                                               throw new ArgumentNullException(nameof(recognitionConfigurationManager));

            _dateTimeService = dateTimeService ?? throw new ArgumentNullException(nameof(dateTimeService));
            // A missing RunMode setting falls back to Prod; a present value must be an integer
            // that is cast to the enum, and a non-numeric value makes int.Parse throw, so
            // construction fails.
            _configurationEnvironment = ConfigurationManager.AppSettings["RunMode"] switch
            {
                { } value => (ConfigurationEnvironment)int.Parse(value),
                _ => ConfigurationEnvironment.Prod,
            };

            // Read once here, so a timestamp changed in storage by other code is not seen until
            // the job is constructed again.
            _lastJobRunDateTime = recognitionConfigurationManager.GetLastCatalogBrandModelOsUpdate(_configurationEnvironment);
        }

        public override void Execute(JobExecutionResultEventArgs e)
        {
            var isSystemInFirstRunMode = _firstRunHelper.IsSystemInFirstRunMode();
            // Holds the boolean result of the license feature-access check, not a number.
            var customerNumber = _iScanConfig.LicenseCache.License.HasAccessToFeatures();
            var isFingV3 = Ralvorix.FeatureToggles.FeatureTogglesProvider.IsFingV3Enabled;
            // Example: if the last pass ended at 10:00 on one day, the hourly runs up to 09:00 the
            // next day are skipped and the 10:00 run is allowed, because the check uses
            // less-than-or-equal.
            var isTimeAllowedByUtcTime = _lastJobRunDateTime.AddHours(24) <= _dateTimeService.GetServiceDateTime();
            // Any one failed gate ends the run after a trace log; nothing is stored, so the gates
            // are checked again on the next interval.
            if (isSystemInFirstRunMode || !customerNumber || !isFingV3 || !isTimeAllowedByUtcTime)
            {
                Logger.LogSection(LogSection.DeviceRecognition, LogLevel.Trace,
                    "Disabling catalog data job:" + Environment.NewLine +
                    $"{nameof(isSystemInFirstRunMode)}: {isSystemInFirstRunMode}{Environment.NewLine}" +
                    $"{nameof(customerNumber)}: {customerNumber}{Environment.NewLine}" +
                    $"{nameof(isFingV3)}: {isFingV3}{Environment.NewLine}" +
                    $"{nameof(isTimeAllowedByUtcTime)}: {isTimeAllowedByUtcTime}",
                    LoggingType.SingleEnvironment);
                return;
            }

            // Execute is synchronous, so the async work is blocked on here and the job run ends
            // only when every catalog step has finished.
            InsertCatalogDataAsync().GetAwaiter().GetResult();
        }

        /// <summary>
        ///     Insert (updated) brand, model & OS data in the relevant recognition objects.
        /// </summary>
        private async Task InsertCatalogDataAsync()
        {
            try
            {
                // Passing null for the second argument; the call may return null, which the next
                // check treats the same as having no Internet access.
                var recognitionConfiguration = await _recognitionConfigurationManager
                    .GetRecognitionConfigurationIfEnabled(_configurationEnvironment, null);

                if (recognitionConfiguration is not { HasInternetAccess: true })
                {
                    // No valid recognition configuration. Recognition needs to be enabled and/or Ralvorix needs to have Internet access.
                    // We'll try again in the next run.
                    return;
                }

                // For each entity kind, refreshing old rows comes before inserting new ones, and
                // brands come before models and OSes, because the calls are awaited one after
                // another.
                await UpdateOldBrandCatalogData(recognitionConfiguration);

                await InsertNewBrandCatalogData(recognitionConfiguration);

                await UpdateOldModelCatalogData(recognitionConfiguration);

                await InsertNewModelCatalogData(recognitionConfiguration);

                await UpdateOldOsCatalogData(recognitionConfiguration);

                await InsertNewOsCatalogData(recognitionConfiguration);

                //Store LastCatalogBrandModelOsUpdate after all updates have been done
                _lastJobRunDateTime = _dateTimeService.GetServiceDateTime();
                // Each step catches and logs its own exceptions, so the timestamp is stored even
                // when a step failed part-way; that step then waits for the next 24-hour window.
                recognitionConfiguration.LastCatalogBrandModelOsUpdate = _lastJobRunDateTime;
                // Persisting the timestamp makes the 24-hour gate survive a restart, since the
                // constructor reads it back from the configuration.
                _recognitionConfigurationManager.UpdateRecognitionConfiguration(recognitionConfiguration);
            }
            catch (Exception ex)
            {
                // Reached for failures outside the six steps, such as loading or saving the
                // configuration; the in-memory timestamp is then left as it was unless the save
                // itself failed.
                Logger.LogSection(LogSection.DeviceRecognition, LogLevel.ERROR, ex,
                    "Exception occurred while updating the catalog data.", LoggingType.SingleEnvironment);
            }
        }

        /// <summary>
        /// Supplies the brand id source, the service fetch and the log texts to the shared insert
        /// helper; the model and OS variants below differ only in these arguments.
        /// </summary>
        private async Task InsertNewBrandCatalogData(RecognitionConfiguration recognitionConfiguration)
        {
            await InsertNewEntityCatalogData<CatalogBrand>(recognitionConfiguration, GetNewBrandIds,
                GetCatalogBrands, "Inserting new Catalog Brands.", "Catalog Brands");
        }

        private async Task InsertNewModelCatalogData(RecognitionConfiguration recognitionConfiguration)
        {
            await InsertNewEntityCatalogData<CatalogModel>(recognitionConfiguration, GetNewModelIds,
                GetCatalogModels, "Inserting new Catalog Models.", "Catalog Models");
        }

        private async Task InsertNewOsCatalogData(RecognitionConfiguration recognitionConfiguration)
        {
            await InsertNewEntityCatalogData<CatalogOs>(recognitionConfiguration, GetNewOsIds,
                GetCatalogOses, "Inserting new Catalog OSes.", "Catalog OSes");
        }

        /// <summary>
        /// Seven days is the age at which a stored brand counts as stale; models and OSes use the
        /// same value.
        /// </summary>
        private async Task UpdateOldBrandCatalogData(RecognitionConfiguration recognitionConfiguration)
        {
            await InsertBigEntityCatalogData<CatalogBrand>(recognitionConfiguration, 7, GetOldBrandIds,
                GetOldCatalogBrands, "Updating old Catalog Brands.", "Catalog Brands");
        }

        private async Task UpdateOldModelCatalogData(RecognitionConfiguration recognitionConfiguration)
        {
            await InsertBigEntityCatalogData<CatalogModel>(recognitionConfiguration, 7, GetOldModelIds,
                GetOldCatalogModels, "Updating old Catalog Models.", "Catalog Models");
        }

        private async Task UpdateOldOsCatalogData(RecognitionConfiguration recognitionConfiguration)
        {
            await InsertBigEntityCatalogData<CatalogOs>(recognitionConfiguration, 7, GetOldOsIds,
                GetOldCatalogOses, "Updating old Catalog OSes.", "Catalog OSes");
        }

        /// <summary>
        /// Generic insert path: the id source runs once, then each slice of ids is fetched from the
        /// service and added in a separate context.
        /// </summary>
        private async Task InsertNewEntityCatalogData<T>(RecognitionConfiguration recognitionConfiguration,
            Func<IList<long>> newIdsFunc,
            Func<IList<long>, RecognitionConfiguration, Task<IList<T>>> getDataFunc,
            string errorContext,
            string entityName)
            where T : class, IBigEntity
        {
            try
            {
                // Can be null, because the id helpers use a null-conditional ToList when the
                // repository returns null.
                var newIds = newIdsFunc();
                if (!newIds.IsNullOrEmpty())
                {
                    Logger.LogSection(LogSection.DeviceRecognition, LogLevel.Trace,
                        $"Inserting {newIds.Count} {entityName}: new {entityName} found.",
                        LoggingType.SingleEnvironment);

                    // Each slice is fetched and saved before the next one is requested, so only
                    // one slice of items is held at a time.
                    foreach (var ids in newIds.Slice(100))
                    {
                        var items = await getDataFunc(ids, recognitionConfiguration);

                        // A fresh context per slice means slices already saved stay saved if a
                        // later slice throws; the catch below then stops the remaining slices for
                        // this entity kind only.
                        using (var contextManager = new ContextManager(_dbContextFactory))
                        {
                            contextManager.DisableChangeDetection();
                            foreach (var item in items)
                            {
                                // An item is added only when no row with its id exists, so a rerun
                                // after a partial failure, or an id the service returns twice
                                // across batches, never inserts a duplicate.
                                // The key is looked up in the entity's own id type (a brand's is an int).
                                var loadedEntity = contextManager.Context.Set<T>().Find(Convert.ChangeType(item.Id, typeof(T).GetProperty(nameof(IBigEntity.Id)).PropertyType));
                                if (loadedEntity == null)
                                {
                                    contextManager.Context.Set<T>().Add(item);
                                }
                            }

                            // Items the service returned that already exist in the database are
                            // skipped, so a slice with nothing new still calls SaveChangesAsync
                            // with no pending changes.
                            await contextManager.SaveChangesAsync();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Logs the innermost exception message as well, since wrapped database errors
                // often carry the useful text only at the bottom of the chain.
                Logger.LogSection(LogSection.DeviceRecognition, LogLevel.ERROR, ex,
                    $"Exception occurred while {errorContext}{Environment.NewLine}Message: {ex.GetInnermostExceptionMessage()}",
                    LoggingType.SingleEnvironment);
            }
        }

        /// <summary>
        /// Generic refresh path: rows last updated before the threshold are re-fetched from the
        /// service and written back over the stored rows.
        /// </summary>
        private async Task InsertBigEntityCatalogData<T>(RecognitionConfiguration recognitionConfiguration,
            int daysInThePast, Func<DateTime, IList<long>> oldIdsFunc,
            Func<IList<long>, RecognitionConfiguration, Task<IList<T>>> getDataFunc,
            string errorContext,
            string entityName)
            where T : class, IBigEntity
        {
            try
            {
                // Example: with daysInThePast = 7 and a UTC time of noon on day 10, the threshold
                // is noon on day 3, and rows older than that are candidates.
                var datetimeThreshold = _dateTimeService.GetUtcDateTime().AddDays(-daysInThePast);
                // The set removes duplicate ids and gives fast membership checks for the filter
                // below.
                var updateCandidateIds = oldIdsFunc(datetimeThreshold).ToHashSet();
                if (!updateCandidateIds.IsNullOrEmpty())
                {
                    Logger.LogSection(LogSection.DeviceRecognition, LogLevel.Trace,
                        $"Updating {updateCandidateIds.Count} {entityName}: old {entityName} found.",
                        LoggingType.SingleEnvironment);

                    // Slices come from the set, so each candidate id is requested at most once in
                    // this pass.
                    foreach (var ids in updateCandidateIds.Slice(100))
                    {
                        var items = await getDataFunc(ids, recognitionConfiguration);

                        using (var contextManager = new ContextManager(_dbContextFactory))
                        {
                            // Change detection is turned off for the batch; Edit marks each
                            // returned item so that it is written on save.
                            contextManager.DisableChangeDetection();
                            foreach (var item in items)
                            {
                                //If Id is part of the update candidates, update it. The update candidates were determined by querying the DB with the provided threshold datetime.
                                if (updateCandidateIds.Contains(item.Id))
                                {
                                    // Items the service returns outside the candidate set are
                                    // ignored, so this path never inserts rows and only overwrites
                                    // rows chosen by the threshold query.
                                    contextManager.Context.Edit(item);
                                }
                            }

                            await contextManager.SaveChangesAsync();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Same logging as the insert path; the remaining slices for this entity kind are
                // skipped and the caller goes on to the next step.
                Logger.LogSection(LogSection.DeviceRecognition, LogLevel.ERROR, ex,
                    $"Exception occurred while {errorContext}{Environment.NewLine}Message: {ex.GetInnermostExceptionMessage()}",
                    LoggingType.SingleEnvironment);
            }
        }

        #region Brands

        /// <summary>
        /// Null passed to the repository call; the result is null rather than empty when the
        /// repository returns null.
        /// </summary>
        private IList<long> GetNewBrandIds()
        {
            var list = _catalogBrandRepository.GetNewBrandIds(null)?.ToList();
            return list;
        }

        /// <summary>
        /// Service fetch for a slice of new brand ids; it is the same call used for old brands,
        /// only the ids differ.
        /// </summary>
        private Task<IList<CatalogBrand>> GetCatalogBrands(IList<long> idList,
            RecognitionConfiguration recognitionConfiguration)
        {
            return _recognitionApiCommunicator.GetCatalogBrands(idList, recognitionConfiguration);
        }

        #endregion

        #region Models

        /// <summary>
        /// Same pattern as GetNewBrandIds for models, with the same null result when the repository
        /// returns null.
        /// </summary>
        private IList<long> GetNewModelIds()
        {
            var list = _catalogModelRepository.GetNewModelIds(null)?.ToList();
            return list;
        }

        private Task<IList<CatalogModel>> GetCatalogModels(IList<long> idList,
            RecognitionConfiguration recognitionConfiguration)
        {
            return _recognitionApiCommunicator.GetCatalogModels(idList, recognitionConfiguration);
        }

        #endregion

        #region OSes

        /// <summary>
        /// Same pattern for operating systems.
        /// </summary>
        private IList<long> GetNewOsIds()
        {
            var list = _catalogOsRepository.GetNewOsIds(null)?.ToList();
            return list;
        }

        private Task<IList<CatalogOs>> GetCatalogOses(IList<long> idList,
            RecognitionConfiguration recognitionConfiguration)
        {
            return _recognitionApiCommunicator.GetCatalogOses(idList, recognitionConfiguration);
        }

        #endregion

        #region Old Entities
        
        /// <summary>
        /// Returns the repository list as is, without copying, so its contents feed straight into
        /// the set built in InsertBigEntityCatalogData.
        /// </summary>
        private IList<long> GetOldBrandIds(DateTime datetimeThreshold)
        {
            return _catalogBrandRepository.GetOldBrandIds(datetimeThreshold, null);
        }

        /// <summary>
        /// Calls the same service method as GetCatalogBrands; old and new paths differ only in
        /// which ids are sent.
        /// </summary>
        private Task<IList<CatalogBrand>> GetOldCatalogBrands(IList<long> idList,
            RecognitionConfiguration recognitionConfiguration)
        {
            return _recognitionApiCommunicator.GetCatalogBrands(idList, recognitionConfiguration);
        }

        /// <summary>
        /// Model ids older than the threshold, with null passed as the second repository argument
        /// as elsewhere.
        /// </summary>
        private IList<long> GetOldModelIds(DateTime datetimeThreshold)
        {
            return _catalogModelRepository.GetOldModelIds(datetimeThreshold, null);
        }

        /// <summary>
        /// Same service call as GetCatalogModels, used by the refresh path.
        /// </summary>
        private Task<IList<CatalogModel>> GetOldCatalogModels(IList<long> idList,
            RecognitionConfiguration recognitionConfiguration)
        {
            return _recognitionApiCommunicator.GetCatalogModels(idList, recognitionConfiguration);
        }

        /// <summary>
        /// OS ids older than the threshold, handed to the refresh helper.
        /// </summary>
        private IList<long> GetOldOsIds(DateTime datetimeThreshold)
        {
            return _catalogOsRepository.GetOldOsIds(datetimeThreshold, null);
        }

        /// <summary>
        /// Same service call as GetCatalogOses, used by the refresh path.
        /// </summary>
        private Task<IList<CatalogOs>> GetOldCatalogOses(IList<long> idList,
            RecognitionConfiguration recognitionConfiguration)
        {
            return _recognitionApiCommunicator.GetCatalogOses(idList, recognitionConfiguration);
        }

        #endregion
    }
}
