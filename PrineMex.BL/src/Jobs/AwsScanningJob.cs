/*
 * Scans the configured AWS regions on a schedule once the first run has finished, provided the job
 * is not interrupted, this server exists, the migration check passes and the licence grants
 * features. Each run records a scan-running entry under a fresh activity id and walks the enabled
 * cached regions. For each region it tries credentials until one scan returns data, then saves the
 * region's scan time and error text and finally asks the region cache to update. The entry with
 * RegionId 0 is expanded by the manager into every region and gets an error text only when every
 * expanded region fails.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Ralvorix.EF.Toolkit;
using Ralvorix.FeatureToggles;
using PrineMex.DL.Infrastructure;
using PrineMex.Domain;
using PrineMex.Domain.AWS.EC2;
using PrineMex.Domain.Enums;
using PrineMex.Domain.ScanningTargets;
using PrineMex.IBL;
using PrineMex.IBL.Helper;
using PrineMex.Logging;

using PrineMex.IDL.ScanningTargets;
using PrineMex.Utilities;
using PrineMex.Utilities.Credentials;
using PrineMex.Utilities.Exceptions;
using PrineMex.Utilities.HttpClient;
using PrineMex.Utilities.Jobs;
using PrineMex.Utilities.ELinq;
using PrineMex.Utilities.Strings;

namespace PrineMex.BL.Jobs
{
    /// <summary>
    /// Runs an AWS scan.
    /// </summary>
    [CLSCompliant(false)]
    public sealed class AwsScanningJob : JobDefinition
    {
        private readonly IFirstRunHelper firstRunHelper;
        private readonly IScanProgress scanProgress;
        private readonly IScanConfig scanConfig;
        /// <summary>
        /// Set by Interrupt and cleared by Continue; while it is true, Execute returns before any
        /// scan work.
        /// </summary>
        private bool interrupted;
        private bool loggedLicenseError;
        private bool waitedForFirstRun;
        private readonly IAwsScanningRegionRepository awsScanningRegionRepository;
        private readonly IAwsManager awsScanningManager;
        private readonly IDbContextFactory dbContextFactory;
        private readonly IDateTimeService dateTimeService;

        public AwsScanningJob(
            IScanConfig scanConfiguration, 
            IAwsManager awsManager,
            IAwsScanningRegionRepository awsScanningRegionRepository, 
            IDbContextFactory dbContextFactory, 
            IDateTimeService dateTimeService,
            IFirstRunHelper firstRunHelper,
            IScanProgress scanProgress) :
            base(TimeSpan.FromSeconds(10), null, true) //executes every 10 seconds
        {
            this.firstRunHelper = firstRunHelper ?? throw new ArgumentNullException(nameof(firstRunHelper));
            this.scanProgress = scanProgress;
            scanConfig = scanConfiguration ?? throw new ArgumentNullException(nameof(scanConfiguration));

            awsScanningManager = awsManager ?? throw new ArgumentNullException(nameof(awsManager));
            this.awsScanningRegionRepository = awsScanningRegionRepository ?? throw new ArgumentNullException(nameof(awsScanningRegionRepository));
            this.dbContextFactory = dbContextFactory ?? throw new ArgumentNullException(nameof(dbContextFactory));
            this.dateTimeService = dateTimeService ?? throw new ArgumentNullException(nameof(dateTimeService));
        }

        public void Interrupt()
        {
            interrupted = true;
            // Only Interrupt notifies the manager; Continue just clears the flag.
            awsScanningManager.Interrupt(scanConfig.ThisServer, dbContextFactory);
        }

        public void Continue()
        {
            interrupted = false;
        }

        public override void Execute(JobExecutionResultEventArgs e)
        {
            if (!waitedForFirstRun)
            {
                firstRunHelper.WaitForFirstRun().Wait();
                waitedForFirstRun = true;
            }

            // Runs before the migration, licence and scan steps, all of which rely on this
            // server's configuration.
            if (interrupted || scanConfig.TsysAsServersCache.ThisServer is null)
            {
                return;
            }

            if (FeatureTogglesProvider.IsMigrateToCloudEnabled)
            {
                if (scanConfig.TsysConfig.Config.MigrateToNetworkDiscovery != null)
                {
                    Logger.LogSection(LogSection.ADSI_SCHEDULE_JOB, LogLevel.DEBUG, string.Format(_BL_LogMessages.BL_ActiveSubnetScanningService_NotEligibleForMigration, "AWS scan"));
                    return;
                }
            }

            // As in the other jobs, the licence error is logged once until the licence becomes
            // valid again.
            if (scanConfig.LicenseCache.License.HasAccessToFeatures())
            {
                loggedLicenseError = false;
                ScanAwsRegions();
            }
            else if (!loggedLicenseError)
            {
                Logger.LogSection(LogSection.AVAILABILITY, LogLevel.DEBUG, "License error");
                loggedLicenseError = true;
            }
        }

        private void ScanAwsRegions()
        {
            // The insert and the delete in finally use the same id, so each run removes the entry
            // it added, even after an early return or an exception.
            string activityGuid = Guid.NewGuid().ToString();
            try
            {
                scanProgress.ProcessScanQueueDbOnly(ScanProgressType.ScanRunning, ScannedBy.AWS, null, activityGuid, DbAction.Insert);

                using (var dbConn = DB.Instance.NewDbConnection())
                {
                    DB.Instance.OpenConn(dbConn);
                    // Returning here still runs finally but skips the "AWS job finished" log line;
                    // the connection is opened only for this check.
                    if (scanConfig.ShouldStopAssetCreation(dbConn))
                    {
                        return;
                    }
                }

                var awsScanningRegions = scanConfig.AwsScanningRegions?.CachedItems;
                if (awsScanningRegions.IsNullOrEmpty() || !awsScanningRegions.Any(i => i.Enabled))
                {
                    return;
                }
                Logger.LogSection(LogSection.AWS_SCANNING_TASK, LogLevel.DEBUG, "AWS job started.");
                // ToList takes a snapshot of the enabled regions before the loop starts changing
                // and saving them.
                foreach (var awsScanningRegion in awsScanningRegions.Where(i => i.Enabled).ToList())
                {
                    awsScanningRegion.ErrorText = string.Empty;
                    // RegionId 0 marks the entry that stands for all regions; the manager builds
                    // the full region list from it, and only the enabled ones are checked.
                    if (awsScanningRegion.RegionId == 0)
                    {
                        Logger.LogSection(LogSection.AWS_SCANNING_TASK, LogLevel.DEBUG, "Scanning all AWS regions.");
                        List<AwsScanningRegion> allRegions;
                        using (var dbContext = new ContextManager(dbContextFactory))
                        {
                            allRegions = awsScanningManager.CreateAllAwsScanningRegions(awsScanningRegion, dbContext.Context).Where(i => i.Enabled).ToList();
                        }

                        var regionErrors = ValidateRegionCredentials(allRegions);
                        // A region adds at most one error, and any success clears the list, so the
                        // count reaches the total only if all fail: 3 regions with one success
                        // give fewer than 3 errors and no text, and an empty list gives 0 >= 0 and
                        // an empty text.
                        if (regionErrors.Count >= allRegions.Count)
                        {
                            awsScanningRegion.ErrorText = string.Join("; ", regionErrors.Distinct());
                        }
                    }
                    else
                    {
                        // The return value is not needed here, because the region's own ErrorText
                        // is set inside ValidateRegionCredentials.
                        ValidateRegionCredentials(new List<AwsScanningRegion> { awsScanningRegion });
                    }

                    using (var dbContext = new ContextManager(dbContextFactory))
                    {
                        // Runs once for each enabled region, each time in its own context.
                        awsScanningManager.RemoveHostsAndAmisThatHaveNoInstances(dbContext.Context);
                    }
                    using (var dbContext = new ContextManager(dbContextFactory))
                    {
                        // Only the configured entry is saved; error texts set on the regions
                        // expanded from RegionId 0 are not written here.
                        awsScanningRegion.ScanNow = false;
                        awsScanningRegion.LastScanned = dateTimeService.GetDatabaseDateTime();
                        awsScanningRegion.ErrorText = CredentialCheckSummary.Truncate(awsScanningRegion.ErrorText);
                        awsScanningRegionRepository.UpdateAndSave(awsScanningRegion, dbContext.Context);
                    }
                }
                // Reached only when every region was processed without an exception.
                scanConfig.AwsScanningRegions?.ForceUpdate();
            }
            catch (Exception exception)
            {
                Logger.LogSection(LogSection.AWS_SCANNING_TASK, LogLevel.ERROR, exception);
            }
            finally
            {
                scanProgress.ProcessScanQueueDbOnly(ScanProgressType.ScanRunning, ScannedBy.AWS, null, activityGuid, DbAction.Delete);
            }
            Logger.LogSection(LogSection.AWS_SCANNING_TASK, LogLevel.DEBUG, "AWS job finished.");
        }

        internal List<string> ValidateRegionCredentials(List<AwsScanningRegion> awsScanningRegions)
        {
            var errors = new List<string>();
            // The shared AWS credentials, limited to those with a non-empty password, are read
            // once per call and reused for every region.
            var awsCredentials = scanConfig.CredentialManager.GetCredentialsForType(CredentialType.Aws).Where(i => !i.Password.IsNullOrEmpty()).ToList();
            foreach (var awsScanningRegion in awsScanningRegions)
            {
                // Cleared first, so a text left after the loop comes only from this pass.
                awsScanningRegion.ErrorText = string.Empty;

                var credentialsToUse = GetCredentialsToUse(awsCredentials, awsScanningRegion.Id);

                if (credentialsToUse.IsNullOrEmpty())
                {
                    awsScanningRegion.ErrorText = _BL_LogMessages.no_aws_credential;
                    errors.Add(awsScanningRegion.ErrorText);
                    Logger.LogSection(LogSection.AWS_SCANNING_TASK, LogLevel.ERROR, "Attempt to scan [" + awsScanningRegion.Region.Name + "] failed: no credentials were found.");
                    continue;
                }

                bool successfulScan = false;
                var errorSummary = new CredentialCheckSummary();
                foreach (var awsCredential in credentialsToUse)
                {
                    var incompleteError = CredentialCompleteness.DescribeMissingAwsData(awsCredential);
                    if (incompleteError != null)
                    {
                        errorSummary.AddEmptyResult(awsCredential.DisplayName!, incompleteError);
                        Logger.LogSection(LogSection.AWS_SCANNING_TASK, LogLevel.DEBUG,
                            $"Skipping AWS credential [{awsCredential.DisplayName}] for region [{awsScanningRegion.Region.Name}]: {incompleteError}");
                        continue;
                    }

                    var systemCredential = new SystemCredential(
                        awsCredential.DisplayName ?? string.Empty,
                        awsCredential.Username,
                        awsCredential.Password.SecureStringToString() ?? string.Empty);

                    var result = awsScanningManager.IsValidCredentialsAndRegion(systemCredential.Username, systemCredential.Password, awsScanningRegion);
                    // A quota error stops trying more credentials for this region; its text is
                    // non-blank, so the summary below does not add a second error.
                    if (result == CredentialCheckResult.QuotaExceeded)
                    {
                        awsScanningRegion.ErrorText = _BL_LogMessages.no_quota_credential;
                        errors.Add(awsScanningRegion.ErrorText);
                        break;
                    }

                    if (result != CredentialCheckResult.Valid)
                    {
                        errorSummary.AddFailure(awsCredential.DisplayName!, result);
                        continue;
                    }

                    // A non-null result counts as success; a null result with isSocketScan true
                    // means the scan threw, and false means it returned nothing.
                    var scannedData = ScanAndSaveAws(systemCredential, awsScanningRegion, out var isSocketScan);

                    if (scannedData != null)
                    {
                        successfulScan = true;
                        // Clearing the whole list also drops errors from earlier regions in this
                        // call, so for RegionId 0 the caller sees only failures after the last
                        // success.
                        errors.Clear();
                        awsScanningRegion.ErrorText = string.Empty;
                        break;
                    }

                    errorSummary.AddEmptyResult(awsCredential.DisplayName!,
                        isSocketScan ? ErrorMessages.no_amis_retrieved : ErrorMessages.no_results);
                }

                // Incomplete credentials, invalid checks and empty scans are recorded in
                // errorSummary and only turned into the region's error text here.
                if (!successfulScan && string.IsNullOrWhiteSpace(awsScanningRegion.ErrorText))
                {
                    awsScanningRegion.ErrorText = errorSummary.ToErrorText();
                    errors.Add(awsScanningRegion.ErrorText);
                    Logger.LogSection(LogSection.AWS_SCANNING_TASK, LogLevel.ERROR, "Attempt to scan [" + awsScanningRegion.Region.Name + "] failed: " + errorSummary.ToLogText());
                }
            }

            return errors;
        }

        private List<ICredential> GetCredentialsToUse(IEnumerable<ICredential> awsCredentials, int awsScanningRegionId)
        {
            // Region-specific credentials come first; Union drops duplicates under their default
            // equality.
            return scanConfig.CredentialManager.GetCredentialsForAwsScanningRegion(awsScanningRegionId).Union(awsCredentials).ToList();
        }

        private Ec2ScannedData? ScanAndSaveAws(SystemCredential awsCredential, AwsScanningRegion awsScanningRegion, out bool socket)
        {
            socket = false;
            try
            {
                using (var dbContext = new ContextManager(dbContextFactory))
                {
                    return awsScanningManager.ScanAndSaveAwsEc2(awsCredential.Username, awsCredential.Password, awsScanningRegion.Region.Code, dbContext.Context);
                }
            }
            catch (Exception exception)
            {
                // The scan threw, so isSocketScan is true and the caller records the "no AMIs
                // retrieved" message instead of "no results".
                socket = true;
                Logger.LogSection(LogSection.AWS_SCANNING_TASK, LogLevel.ERROR, $"AWS scan failed with [{exception}]. Inner exception is [{exception.InnerException}] with message [{exception.InnerException?.Message}]. Innermost exception/message [{exception.GetInnermostException()}");
                return null;
            }
        }
    }
}
