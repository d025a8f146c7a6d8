/*
 * Every hour, and once five minutes after startup, this job can refresh catalog software and
 * normalize software marked for rescan. Each run first recomputes a static flag from several
 * gates: first-run mode, licence access and validity, a feature toggle, and either the cloud link
 * state or the local asset-recognition setting. That flag decides whether normalization runs. A
 * refresh also needs 24 hours to have passed since the last refresh. The time of the last refresh
 * is loaded once in the constructor and advanced in memory after each refresh. Runs that overlap
 * are skipped through an instance flag, and failures are logged, not thrown.
 */
using Ralvorix.FeatureToggles;
using PrineMex.Domain.Enums;
using PrineMex.IBL.Configuration;
using PrineMex.IBL.CatalogSoftware;
using PrineMex.IBL.Helper;
using PrineMex.Logging;
using PrineMex.Utilities.Jobs;
using PrineMex.Utilities.License;
using System;
using System.Configuration;
using PrineMex.IBL.DatabaseCache;
using PrineMex.Utilities;

namespace PrineMex.BL.Jobs
{
    public class UpdateCatalogSoftwareDataJob : JobDefinition
    {
        private readonly IFirstRunHelper firstRunHelper;
        private readonly IScanConfig scanConfig;
        private readonly IDateTimeService dateTimeService;
        private readonly IRecognitionConfigurationManager recognitionConfigurationManager;
        private readonly ICatalogSoftwareManager catalogSoftwareManager;
        /// <summary>
        /// This time is held only in memory. It comes from the recognition configuration at
        /// construction and is replaced with the service time after each refresh.
        /// </summary>
        private DateTime lastCatalogSoftwareUpdate;

        /// <summary>
        /// While this is set, a new Execute on the same instance returns at once, so a refresh
        /// never starts on top of another.
        /// </summary>
        private bool executing = false;
        /// <summary>
        /// The field is static, so the value computed by the newest run is shared through the
        /// property by every instance and any caller.
        /// </summary>
        private static bool catalogSoftwareJobWillNormalizeSoftwareMarkedForRescan;

        public static bool CatalogSoftwareJobWillNormalizeSoftwareMarkedForRescan
        {
            get => catalogSoftwareJobWillNormalizeSoftwareMarkedForRescan;

            set => catalogSoftwareJobWillNormalizeSoftwareMarkedForRescan = value;
        }

        public UpdateCatalogSoftwareDataJob(
            IFirstRunHelper firstRunHelper,
            IScanConfig scanConfig,
            IDateTimeService dateTimeService,
            IRecognitionConfigurationManager recognitionConfigurationManager,
            ICatalogSoftwareManager catalogSoftwareManager
        ) : base(TimeSpan.FromHours(1)) 
        {
            TriggerOnStartup = true;
            InitialDelay = TimeSpan.FromMinutes(5);
            this.firstRunHelper = firstRunHelper ?? throw new ArgumentNullException(nameof(firstRunHelper));
            this.scanConfig = scanConfig ?? throw new ArgumentNullException(nameof(scanConfig));
            this.dateTimeService = dateTimeService ?? throw new ArgumentNullException(nameof(dateTimeService));
            this.recognitionConfigurationManager = recognitionConfigurationManager ?? throw new ArgumentNullException(nameof(recognitionConfigurationManager));
            this.catalogSoftwareManager = catalogSoftwareManager ?? throw new ArgumentNullException(nameof(catalogSoftwareManager));
            string configurationEnvironmentString = ConfigurationManager.AppSettings["ConfigurationEnvironment"]; 
            // If the setting is missing, the environment is Normal. A value that is present must
            // be an integer, or int.Parse throws and the job cannot be constructed.
            ConfigurationEnvironment configurationEnvironment = configurationEnvironmentString != null ? (ConfigurationEnvironment)int.Parse(configurationEnvironmentString) : ConfigurationEnvironment.Normal;
            // Read once, here. Later runs compare against this value, which is advanced after each
            // refresh, so the 24-hour window is measured from the latest refresh.
            lastCatalogSoftwareUpdate = recognitionConfigurationManager.GetLastCatalogSoftwareUpdate(configurationEnvironment); 
            // Computing the flag here makes it meaningful before the first Execute, which comes
            // five minutes after startup.
            CatalogSoftwareJobWillNormalizeSoftwareMarkedForRescan = ShouldExecuteGeneral();
        }
        
        public override void Execute(JobExecutionResultEventArgs e)
        {
            if (this.executing)
            {
                return;
            }

            try
            {
                this.executing = true;

                // The flag must be recomputed before the refresh check, because
                // ShouldExecuteRefreshCatalogSoftware reads it rather than evaluating the gates
                // itself.
                CatalogSoftwareJobWillNormalizeSoftwareMarkedForRescan = ShouldExecuteGeneral();

                if (ShouldExecuteRefreshCatalogSoftware())
                {
                    this.catalogSoftwareManager.RefreshCatalogSoftware(false);
                    // The service clock stored here is the same clock the 24-hour comparison
                    // reads.
                    lastCatalogSoftwareUpdate = this.dateTimeService.GetServiceDateTime();
                }

                // Normalization depends only on the general gates, so it still runs on hours when
                // the 24-hour window skipped the refresh.
                if(CatalogSoftwareJobWillNormalizeSoftwareMarkedForRescan)
                {
                    this.catalogSoftwareManager.NormalizeSoftwareMarkedForRescan();
                }
            }
            catch (Exception ex)
            {
                // The exception is logged and swallowed, so Execute never throws, and the next
                // hourly run tries again.
                Logger.LogSection(LogSection.CatalogSoftware, LogLevel.Error, $"{nameof(UpdateCatalogSoftwareDataJob)}: Failed to update catalog software. \r\n{ex}");
            }
            finally
            {
                // Resetting in finally keeps a failed run from blocking every later run.
                this.executing = false;
            }
        }
        
        /// <summary>
        /// The result is true only when the general gates passed and at least 24 hours have
        /// elapsed. For example, with a last refresh at 10:00 on day one, a check at 09:00 on day
        /// two gives 10:00 + 24h &gt; 09:00, so it returns false. At 10:00 on day two the sum is no
        /// longer greater, so it returns true.
        /// </summary>
        public bool ShouldExecuteRefreshCatalogSoftware()
        {
            if (CatalogSoftwareJobWillNormalizeSoftwareMarkedForRescan &&lastCatalogSoftwareUpdate.AddHours(24) > this.dateTimeService.GetServiceDateTime())
            {
                Logger.LogSection(LogSection.CatalogSoftware, LogLevel.Verbose, $"{nameof(UpdateCatalogSoftwareDataJob)}: Not running Catalog Software job. Continuing to normalization and asset recognition. LastCatalogSoftwareUpdate was less than {24} hours ago");
                return false;
            }

            return CatalogSoftwareJobWillNormalizeSoftwareMarkedForRescan;
        }

        public bool ShouldExecuteGeneral()
        {
            bool systemInFirstRunMode = this.firstRunHelper.IsSystemInFirstRunMode();
            bool licenseHasAccess = this.scanConfig.LicenseCache.License.HasAccessToFeatures();
            bool isCatalogSoftwareEnabled = FeatureTogglesProvider.IsCatalogSoftwareEnabled;
            bool licenceIsValid = this.scanConfig.LicenseCache.License.Status == LicenseStatus.Valid;

            // When any gate fails, all four values are logged together, which shows every failing
            // reason in one message.
            if (systemInFirstRunMode || !licenseHasAccess || !isCatalogSoftwareEnabled || !licenceIsValid)
            {
                Logger.LogSection(
                    LogSection.CatalogSoftware,
                    LogLevel.Verbose,
                    $"{nameof(UpdateCatalogSoftwareDataJob)}: Stopping execution because of the following issues: "
                    + $"{Environment.NewLine} System in first run: {systemInFirstRunMode}"
                    + $"{Environment.NewLine} License has access: {licenseHasAccess}"
                    + $"{Environment.NewLine} Is catalog software enabled: {isCatalogSoftwareEnabled}"
                    + $"{Environment.NewLine} Is license valid: {licenceIsValid}");

                return false;
            }

            // A missing cloud configuration cache yields null here, and that case is treated as
            // not linked to the cloud.
            ICloudConfigCachedRow cloudConfigCache = this.scanConfig.CloudConfigurationCache?.Config;

            // A cached row marked deleted also falls through to the unlinked path.
            if (cloudConfigCache != null && !cloudConfigCache.IsDeleted)
            {
                return ShouldExecuteWhenLinkedToCloud(cloudConfigCache);
            }

            return ShouldExecuteWhenUnlinkedFromCloud();
        }

        private bool ShouldExecuteWhenUnlinkedFromCloud()
        {
            return this.recognitionConfigurationManager.IsAssetRecognitionEnabledForThisServer();
        }

        /// <summary>
        /// When linked, two things must hold: the cloud configuration must allow software
        /// normalization, and this server must be the cloud sync server. The local
        /// asset-recognition setting is not consulted on this path.
        /// </summary>
        public bool ShouldExecuteWhenLinkedToCloud(ICloudConfigCachedRow cloudConfigCache)
        {
            if (!cloudConfigCache.CanStartSoftwareNormalization)
            {
                Logger.LogSection(LogSection.CatalogSoftware, LogLevel.Verbose, $"{nameof(UpdateCatalogSoftwareDataJob)}: Stopping execution because scanning was stopped in Cloud."
                                                                + $"{Environment.NewLine} PushToCloudEnabled: {cloudConfigCache.IsPushToCloudEnabled}"
                                                                + $"{Environment.NewLine} InitialPushSuccess: {cloudConfigCache.IsInitialPushSuccessful}"
                                                                + $"{Environment.NewLine} PushToCloudCredentialsConfigured: {cloudConfigCache.InstallKey != null && cloudConfigCache.ClientKey != null}"
                                                                + $"{Environment.NewLine} Status: {cloudConfigCache.Status}"
                                                                + $"{Environment.NewLine} IsDeleted: {cloudConfigCache.IsDeleted}");

                return false;
            }

            if (!this.scanConfig.IsCurrentServerTheCloudSyncServer())
            {
                Logger.LogSection(LogSection.CatalogSoftware, LogLevel.Verbose, $"{nameof(UpdateCatalogSoftwareDataJob)}: Stopping execution because this server is not the cloud sync server."
                                                                                + $"{Environment.NewLine} ThisServer: {scanConfig.ThisServer}"
                                                                                + $"{Environment.NewLine} ScanningServer: {cloudConfigCache.ScanningServerName}");

                return false;
            }

            return true;
        }
    }
}
