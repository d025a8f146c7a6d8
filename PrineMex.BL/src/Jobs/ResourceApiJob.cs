/*
 * Runs a recurring job that asks the resource API for a newer extended display file and caches it
 * in the scan configuration. It does this only when extended display scanning is enabled and the
 * service's URL is reachable. The job repeats at the configured hour interval and also fires at
 * startup after a ten-minute delay. It passes the currently cached file hash so the service can
 * tell whether anything changed.
 */
using PrineMex.BL.ResourceApi;
using PrineMex.Domain.Enums;
using PrineMex.IBL.Helper;
using PrineMex.IBL.ResourceApi;
using PrineMex.Logging;
using PrineMex.Utilities.ELinq;
using PrineMex.Utilities.Jobs;

namespace PrineMex.BL.Jobs
{    
    public class ResourceApiJob : JobDefinition
    {
        private readonly IScanConfig _scanConfig;
        private readonly IResourceApiManager _resourceApiManager;
        private readonly IInternetAccessHelper _internetAccessHelper;
        private readonly string[] _urlsUsedForAccessibilityCheck;

        public ResourceApiJob(IScanConfig scanConfig, IResourceApiManager resourceApiManager, IInternetAccessHelper internetAccessHelper)
            : base(TimeSpan.FromHours(ResourceManagerSettings.ResourceApiJobCycleInHours), nameof(ResourceApiJob), true)
        {
            _scanConfig = scanConfig ?? throw new ArgumentNullException(nameof(scanConfig));
            _resourceApiManager = resourceApiManager ?? throw new ArgumentNullException(nameof(resourceApiManager));
            _internetAccessHelper = internetAccessHelper ?? throw new ArgumentNullException(nameof(internetAccessHelper));
            // The reachability check uses only the manager's fetch URL, so it follows the staging
            // or production choice the manager made.
            _urlsUsedForAccessibilityCheck = [_resourceApiManager.FetchNewResourceUrl];
            TriggerOnStartup = true;
            InitialDelay = TimeSpan.FromMinutes(10);
        }

        public override void Execute(JobExecutionResultEventArgs e)
        {
            if (!_scanConfig.TsysConfig.Config.IsExtendedDisplayScanningEnabled)
            {
                Logger.LogSection(LogSection.JobResources, LogLevel.MAJOR_INFO, "ExtendedDisplayScanning is disabled. Stop with fetching new ExtendedDisplays.");
                return;
            }

            // Only the Key of the returned pair decides; false ends the run before any request
            // reaches the resource API.
            if (!_internetAccessHelper.ServiceHasInternetAccessWithUnreachableUrls(_urlsUsedForAccessibilityCheck, LogSection.JobResources, LogLevel.MAJOR_INFO, "ExtendedDisplay::ResourceApiJob::Execute()", nameof(ResourceApiJob)).Key)
            {
                Logger.LogSection(LogSection.JobResources, LogLevel.MAJOR_INFO, "Installation has no internet access to fetch new ExtendedDisplays.");
                return;
            }

            FetchNewExtendedMonitorFile();
        }

        private void FetchNewExtendedMonitorFile()
        {
            try
            {
                var extendedDisplayResource = _resourceApiManager.CheckIfNewResourceIsAvailableRetrieveAndSaveOrUpdate(ResourceType.ExtendedDisplay, _scanConfig.CachedMonitorFileHash);

                // The manager returns an empty ExternalResource when nothing new is available or
                // the check failed, so an empty file leaves the cache as it is.
                if (!extendedDisplayResource.ResourceFile.IsNullOrEmpty())
                {
                    _scanConfig.CacheExtendedDisplays(extendedDisplayResource);
                }
            }
            catch (Exception ex)
            {
                Logger.Error("Error fetching new ExtendedDisplays", ex);
                // Any exception from the check, the save or the caching is logged and answered
                // with this fallback call instead of escaping the job.
                _scanConfig.CacheExtendedDisplays(null, true, false);
            }
        }
    }
}
