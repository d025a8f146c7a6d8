/*
 * Scans Azure targets with credentials and saves the resource groups they return. Execute waits
 * once for the first run to finish. It then returns early while the job is interrupted, when this
 * server is unknown, or when cloud migration is configured, and it scans only while licensed.
 * ScanTargets takes the cached targets flagged ScanNow and merges each target's own credentials
 * with every Entra ID credential that carries an application id. It then calls
 * ScanTargetWithCredentials, which tries the credentials in order until one yields resource
 * groups. Each target is then saved with its scan time, a cleared ScanNow flag and a truncated
 * error text. Interrupt and Continue toggle a flag that Execute checks at the start of each run.
 */
using Ralvorix.EF.Toolkit;
using Ralvorix.FeatureToggles;
using PrineMex.DL.Infrastructure;
using PrineMex.Domain;
using PrineMex.Domain.AzureScanning;
using PrineMex.Domain.Enums;
using PrineMex.Domain.ScanningTargets;
using PrineMex.IBL;
using PrineMex.IBL.Azure;
using PrineMex.IBL.Helper;
using PrineMex.IDL.ScanningTargets;
using PrineMex.Logging;
using PrineMex.Utilities;
using PrineMex.Utilities.Credentials;
using PrineMex.Utilities.ELinq;
using PrineMex.Utilities.HttpClient;
using PrineMex.Utilities.Jobs;
using PrineMex.Utilities.Strings;

using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace PrineMex.BL.Jobs
{
    /// <summary>
    /// This job will perform Azure scanning with provided configuration.
    /// </summary>
    public sealed class AzureScanningJob : JobDefinition
    {
        /// <summary>
        /// Interrupt Azure scanning
        /// </summary>
        public void Interrupt()
        {
            // The flag only affects later Execute calls. Stopping work already in progress is left
            // to the manager, which receives this server, the target repository and the context
            // factory.
            _interrupted = true;
            _azureScanningManager.Interrupt(_scanConfiguration.ThisServer, _azureScanningTargetRepository, _dbContextFactory);
        }

        /// <summary>
        /// Stop interrupting Azure scanning
        /// </summary>
        public void Continue()
        {
            // Only clears the flag; the next Execute call resumes normal scanning.
            _interrupted = false;
        }

        private readonly IFirstRunHelper _firstRunHelper;

        private readonly IScanProgress _scanProgress;
        private readonly IScanConfig _scanConfiguration;
        /// <summary>
        /// Set by Interrupt and cleared by Continue. While it is true, Execute returns right after
        /// the first-run wait.
        /// </summary>
        private bool _interrupted;
        private bool _outputOnceFeaturesNotLicensed;
        private bool _firstRunDone;

        private readonly IAzureScanningManager _azureScanningManager;
        private readonly IAzureScanningTargetRepository _azureScanningTargetRepository;
        private readonly IDbContextFactory _dbContextFactory;
        private readonly IDateTimeService _dateTimeService;

        /// <summary>
        /// Initializes a new instance of the <see cref="AzureScanningJob"/> class.
        /// </summary>
        public AzureScanningJob(IScanConfig scanConfiguration, IAzureScanningManager azureScanningManager, IAzureScanningTargetRepository azureScanningTargetRepository, IDbContextFactory dbContextFactory, IDateTimeService dateTimeService, IFirstRunHelper firstRunHelper, IScanProgress scanProgress)
            : base(TimeSpan.FromSeconds(10), null, true)
        {
            _firstRunHelper = firstRunHelper ?? throw new ArgumentNullException(StringLookup.GetString(23978));
            _scanProgress = scanProgress;
            _scanConfiguration = scanConfiguration ?? throw new ArgumentNullException(StringLookup.GetString(23979));

            _azureScanningManager = azureScanningManager ?? throw new ArgumentNullException(StringLookup.GetString(36238));
            _azureScanningTargetRepository = azureScanningTargetRepository ?? throw new ArgumentNullException(StringLookup.GetString(36239));
            _dbContextFactory = dbContextFactory ?? throw new ArgumentNullException(StringLookup.GetString(36240));
            _dateTimeService = dateTimeService ?? throw new ArgumentNullException(StringLookup.GetString(36241));
        }

        /// <summary>
        /// Runs the job.
        /// </summary>
        /// <param name="e"></param> 
        public override void Execute(JobExecutionResultEventArgs e)
        {
            if (!_firstRunDone)
            {
                _firstRunHelper.WaitForFirstRun().Wait();
                _firstRunDone = true;
            }

            // Checked before the migration and license checks, so an interrupted job or an unknown
            // server produces no log output at all.
            if (_interrupted || _scanConfiguration.TsysAsServersCache.ThisServer == null)
                return;

            if (FeatureTogglesProvider.IsMigrateToCloudEnabled )
            {
                if (_scanConfiguration.TsysConfig.Config.MigrateToNetworkDiscovery != null)
                {
                    Logger.LogSection(LogSection.JOB_SCHEDULER, LogLevel.INFO, string.Format(StringLookup.GetString(9125), StringLookup.GetString(36242)), LoggingType.File);

                    return;
                }
            }

            if (_scanConfiguration.LicenseCache.License.HasAccessToFeatures())
            {
                _outputOnceFeaturesNotLicensed = false;

                ScanTargets();
            }
            else
            {
                if (!_outputOnceFeaturesNotLicensed)
                {
                    Logger.LogSection(LogSection.JOB_AD_SCANNING, LogLevel.INFO, StringLookup.GetString(31837), LoggingType.File);
                    _outputOnceFeaturesNotLicensed = true;
                }
            }
        }

        /// <summary>
        /// Scans every ScanNow target and saves the outcome for each one, whether or not it
        /// succeeded.
        /// </summary>
        private void ScanTargets()
        {
            // Any exception, including one thrown by credential validation, is logged by the catch
            // below. It ends processing of the remaining targets and skips ForceUpdate.
            try
            {
                //Check DB connection
                using (var conn = DB.Instance.NewDbConnection())
                {
                    DB.Instance.OpenConn(conn);

                    // stop if scan time is over or if stop requested
                    if (_scanConfiguration.ShouldStopAssetCreation(conn))
                        return;
                }

                var targets = _scanConfiguration.AzureScanningTargetCache.CachedItems;

                if (targets.IsNullOrEmpty() || targets.Count == 0)
                    return;

                targets = targets.Where(sType => sType.ScanNow == true).ToList();

                if (targets.Count == 0)
                    return;

                Logger.LogSection(LogSection.JOB_AZURE_SCANNING, LogLevel.INFO, StringLookup.GetString(36243), LoggingType.File);

                // Fetched once per run and appended to every target's own credentials, so each
                // application-based Entra ID credential is tried against all targets.
                var www = _scanConfiguration.CredentialManager.GetCredentialsForType(CredentialType.ENTRA_ID).Where(x => x.AzureApplicationId != null).ToList();

                foreach (var target in targets)
                {
                    // Union keeps the target's own credentials first and drops duplicates by the
                    // credential type's equality. Order matters because scanning stops at the
                    // first credential that succeeds.
                    var credentials = _scanConfiguration.CredentialManager.GetCredentialsForAzureTarget(target.Id).Union(www).ToList();

                    ScanTargetWithCredentials(target, credentials);

                    //Save
                    using (var context = new ContextManager(_dbContextFactory))
                    {
                        // Saved for every target, including failed ones. Because ScanNow is
                        // cleared, a target that failed is not retried until something sets the
                        // flag again.
                        target.LastScanned = _dateTimeService.GetDatabaseDateTime();
                        target.ScanNow = false;

                        // Truncate the error text in case it exceeds the database column size
                        target.ErrorText = CredentialCheckSummary.Truncate(target.ErrorText);
                        _azureScanningTargetRepository.UpdateAndSave(target, context.Context);
                    }
                }

                // Called only after all targets have been saved without an exception.
                _scanConfiguration.AzureScanningTargetCache.ForceUpdate();
            }
            catch (Exception exc)
            {
                Logger.LogSection(LogSection.JOB_AZURE_SCANNING, LogLevel.ERROR, exc);
            }
            // Written after a completed loop or a caught exception. The early returns inside the
            // try leave the method before this line.
            Logger.LogSection(LogSection.JOB_AZURE_SCANNING, LogLevel.INFO, StringLookup.GetString(36244), LoggingType.File);
        }

        /// <summary>
        /// Tries the credentials in order and leaves the outcome in target.ErrorText, which is
        /// empty on success. It writes resource groups to the database through the manager.
        /// </summary>
        internal void ScanTargetWithCredentials(AzureScanningTarget target, List<ICredential> credentials)
        {
            //Do scanning:
            var filter = target.FiltersAsObject.FirstOrDefault(x => x.Type == AzureFilterType.Subscription);
            // Cleared first so that text from an earlier run cannot survive a successful scan.
            target.ErrorText = string.Empty;

            if (credentials.IsNullOrEmpty())
            {
                target.ErrorText = StringLookup.GetString(51295);
                Logger.LogSection(LogSection.JOB_AZURE_SCANNING, LogLevel.ERROR, StringLookup.GetString(36245) 
                                                                                         + target.Name + ".");
                return;
            }

            Logger.LogSection(LogSection.JOB_AZURE_SCANNING, LogLevel.INFO, $@"{credentials.Count} {StringLookup.GetString(36246)}{target.Name}'");

            var scannedAtLeastOnce = false;
            var summary = new CredentialCheckSummary();

            foreach (var credential in credentials)
            {
                // A non-null reason means the credential lacks data the Azure scan needs. It is
                // recorded in the summary and never validated.
                var emptyReason = CredentialCompleteness.DescribeMissingAzureData(credential);

                if (emptyReason != null)
                {
                    summary.AddEmptyResult(credential.DisplayName, emptyReason);
                    Logger.LogSection(LogSection.JOB_AZURE_SCANNING, LogLevel.INFO,
                        $"{StringLookup.GetString(51293)}{credential.DisplayName}{StringLookup.GetString(51296)}{target.Name}{StringLookup.GetString(51297)}{emptyReason}");
                    continue;
                }

                var systemCredential = new SystemCredential(credential.DisplayName ?? string.Empty, credential.Username,
                        credential.Password.SecureStringToString() ?? string.Empty)
                    {
                        AzureApplicationId = credential.AzureApplicationId
                    };

                // When the target has no subscription filter, null is passed here.
                var result = _azureScanningManager.IsValidCredential(systemCredential, filter?.Filter);

                // InvalidCredentials and NoSubscriptions stop the loop at once with their own
                // error text. The remaining credentials are not tried, and the summary is not used
                // because ErrorText is no longer blank.
                if (result == CredentialCheckResult.InvalidCredentials)
                {
                    target.ErrorText = StringLookup.GetString(51299);
                    break;
                }

                if (result == CredentialCheckResult.NoSubscriptions)
                {
                    target.ErrorText = StringLookup.GetString(51298) + target.Name + '.';
                    break;
                }

                // Any other non-OK result is only recorded, and the next credential is tried.
                if (result != CredentialCheckResult.OK)
                {
                    summary.AddFailure(credential.DisplayName, result);
                    continue;
                }

                var guid = Guid.NewGuid().ToString();

                try
                {
                    // Every path out of this try reaches the finally block, including the continue
                    // and break below, so the queue row with this GUID is always deleted.
                    _scanProgress.ProcessScanQueueDbOnly(Domain.Enums.ScanProgressType.AD_SCANNING, ScannedBy.AZURE_SCAN, null, guid, Domain.Enums.DbAction.insert);

                    //Get Data
                    var resourceGroups = _azureScanningManager.ScanTarget(systemCredential.Username, systemCredential.AzureApplicationId!.Value.ToString(), systemCredential.Password, target.FiltersAsObject);

                    if (resourceGroups.IsNullOrEmpty())
                    {
                        summary.AddEmptyResult(credential.DisplayName, StringLookup.GetString(51294));
                        // An empty result counts as a failure for this credential, and the next
                        // credential is tried.
                        continue;
                    }

                    using (var context = _dbContextFactory.Create())
                    {
                        _azureScanningManager.SaveResourceGroups(resourceGroups, context);
                    }

                    // The first credential whose resource groups are saved ends the loop.
                    scannedAtLeastOnce = true;
                    break;
                }
                catch (Exception exc)
                {
                    // A scan or save failure is recorded with the exception message, and the loop
                    // moves on to the next credential.
                    summary.AddEmptyResult(credential.DisplayName, exc.Message);
                    Logger.LogSection(LogSection.JOB_AZURE_SCANNING, LogLevel.ERROR, exc);
                }
                finally
                {
                    _scanProgress.ProcessScanQueueDbOnly(Domain.Enums.ScanProgressType.AD_SCANNING, ScannedBy.AZURE_SCAN, null, guid, Domain.Enums.DbAction.delete);
                }
            }
            // Example: A is incomplete, B returns an empty result and C throws. The summary then
            // holds three entries, and the target's error text is built from them. If C had
            // succeeded instead, scannedAtLeastOnce would be true and ErrorText would stay empty.
            if (!scannedAtLeastOnce && string.IsNullOrWhiteSpace(target.ErrorText))
            {
                target.ErrorText = summary.ToErrorText();
                Logger.LogSection(LogSection.JOB_AZURE_SCANNING, LogLevel.ERROR,
                    $"{StringLookup.GetString(51295)}{target.Name}{StringLookup.GetString(51297)}{summary.ToLogText()}");
            }
        }
    }
}
