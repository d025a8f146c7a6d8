/*
 * Scans every enabled Office 365 target from the shared target cache and saves each result to the
 * database. Execute passes several gates in turn: targets exist, the basic-auth sunset check, a
 * one-time wait for first run, not interrupted with this server known, no cloud migration in
 * effect, and a full license. ScanOffice365Hosts registers each target in the scan queue under one
 * group id per run and removes it in a finally block. Finally it forces a refresh of the target
 * cache. Interrupt and Continue switch the _stopJob flag that Execute checks.
 */
using Ralvorix.EF.Toolkit;
using Ralvorix.FeatureToggles;
using PrineMex.BL.Helper;
using PrineMex.Domain.Enums;
using PrineMex.Domain.Office365;
using PrineMex.Domain.ScanningTargets;
using PrineMex.DL.Infrastructure;
using PrineMex.IBL.Helper;
using PrineMex.IBL.Office365;
using PrineMex.IDL.Helper;
using PrineMex.Logging;
using PrineMex.Utilities.Credentials;
using PrineMex.Utilities.DateSources;
using PrineMex.Utilities.Jobs;
using PrineMex.Utilities.Logging;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace PrineMex.BL.Jobs
{
    public sealed class Office365ScanningJob : JobDefinition
    {
        private readonly IFirstRunHelper _firstRunHelper;
        private readonly PrineMex.IBL.IScanProgress _scanProgress;
        private readonly IScanConfig _scanConfig;
        private bool _stopJob;
        private bool _writtenToLogAsNotLicensed;
        private bool _firstRunEnded;
        private readonly IOffice365Manager _office365Manager;
        private readonly IDbContextFactory _dbContextFactory;
        /// <summary>
        /// Assigned at the start of Execute and read by ScanOffice365Hosts, which depends on
        /// Execute having set it first.
        /// </summary>
        private IList<Office365ScanningTarget> _scanningTargets;

        public Office365ScanningJob(IScanConfig scanConfiguration, IDbContextFactory dbContextFactory, IOffice365Manager office365Manager, IFirstRunHelper firstRunHelper, PrineMex.IBL.IScanProgress scanProgress)
            : base(TimeSpan.FromSeconds(10))
        {
            _firstRunHelper = firstRunHelper ?? throw new ArgumentNullException("firstRunHelper");
            // Unlike the other dependencies, this one is stored without a null check.
            _scanProgress = scanProgress;
            _scanConfig = scanConfiguration ?? throw new ArgumentNullException("scanConfiguration");
            _dbContextFactory = dbContextFactory ?? throw new ArgumentNullException("dbContextFactory");
            _office365Manager = office365Manager ?? throw new ArgumentNullException("office365Manager");
        }

        /// <summary>
        /// The flag only stops later runs at the gate in Execute; a scan loop already running does
        /// not read it.
        /// </summary>
        public void Interrupt()
        {
            _stopJob = true;
            _office365Manager.Interrupt(_scanConfig.ThisServer, _dbContextFactory);
        }

        public void Continue() => _stopJob = false;

        public override void Execute(JobExecutionResultEventArgs e)
        {
            _scanningTargets = _scanConfig.Office365ScanningTargetCache.CachedItems;

            if (!_scanningTargets.Any())
            {
                return;
            }

            // When this returns true, the run ends before the first-run wait and before any
            // license check.
            if (_office365Manager.ProcessCheckMsBasicAuthSunsetDateExpired(_scanningTargets))
            {
                return;
            }

            if (!_firstRunEnded)
            {
                _firstRunHelper.WaitForFirstRun().Wait();
                _firstRunEnded = true;
            }

            if (_stopJob || _scanConfig.TsysAsServersCache.ThisServer == null)
                return;

            // With the migration feature on and MigrateToNetworkDiscovery set, every run logs this
            // message and returns without scanning.
            if (FeatureTogglesProvider.IsMigrateToCloudEnabled)
            {
                if (_scanConfig.TsysConfig.Config.MigrateToNetworkDiscovery != null)
                {
                    Logger.LogSection(LogSection.LdapConfigurationTestJob, LogLevel.AuditSuccess, $"{MigrateTargetSettings.AlsoMigrateDisplayName} scanning is disabled.");
                    return;
                }
            }

            if (_scanConfig.LicenseCache.License.HasAccessToFeatures())
            {
                // Reset whenever the license gives access, so a later loss of access is logged
                // once more.
                _writtenToLogAsNotLicensed = false;
                ScanOffice365Hosts();
            }
            else if (!_writtenToLogAsNotLicensed)
            {
                Logger.LogSection(LogSection.ScanningService, LogLevel.AuditSuccess,
                    "Office365 scanning is disabled, service is not licensed with full service license.");
                _writtenToLogAsNotLicensed = true;
            }
        }

        private void ScanOffice365Hosts()
        {
            try
            {
                // The connection is opened only for the stop check and is disposed before any
                // scanning starts.
                using (var conn = DB.Instance.NewDbConnection(89))
                {
                    DB.Instance.OpenConn(conn);

                    // This return and the two below exit inside try, so they also skip the cache
                    // refresh and the closing log entry.
                    if (_scanConfig.ShouldStopAssetCreation(conn))
                        return;
                }

                if (_scanConfig.TsysAsServersCache.ThisServer.Is64BitServer == false)
                    return;

                var office365Targets = _scanningTargets.Where(x => x.Enabled).ToList();
                if (!office365Targets.Any())
                    return;

                Logger.LogSection(LogSection.OfficeScanning, LogLevel.AuditSuccess, "Start Office365 scanning job.");

                // One identifier per run, shared by the queue entries of all targets in this loop.
                var scanGroupIdentifier = Guid.NewGuid().ToString();
                foreach (var scanningTarget in office365Targets)
                {
                    try
                    {
                        _scanProgress.ProcessScanQueueDbOnly(ScanProgressType.ScanOffice365, ScannedBy.Office365, null, scanGroupIdentifier);

                        // Credentials are loaded per target id, so each target scans with its own
                        // credentials.
                        var credentials = _scanConfig.CredentialManager.GetCredentialsForOffice365Target(scanningTarget.Id).Select(x => new PrineMex.Domain.SystemCredential(x)).ToList();
                        var scanResult = _office365Manager.ScanOffice365(credentials);

                        // A fresh context for each target is disposed right after its result is
                        // saved.
                        using var dbContext = new PrineMex.DL.DatabaseContext();
                        _office365Manager.Save(scanResult, scanningTarget.Id, dbContext);
                    }
                    finally
                    {
                        // The queue entry is deleted even when the scan or the save throws.
                        _scanProgress.ProcessScanQueueDbOnly(ScanProgressType.ScanOffice365, ScannedBy.Office365, null, scanGroupIdentifier, DbAction.Delete);
                    }
                }
            }
            catch (Exception ex)
            {
                // The catch sits outside the loop, so an exception from one target skips every
                // target after it.
                Logger.LogSection(LogSection.OfficeScanning, LogLevel.Error, ex);
            }

            // Runs after a completed loop or a caught exception, forcing the cache to reload.
            _scanConfig.Office365ScanningTargetCache?.ForceUpdate();

            Logger.LogSection(LogSection.OfficeScanning, LogLevel.AuditSuccess, "End Office365 scanning job.");
        }
    }
}
