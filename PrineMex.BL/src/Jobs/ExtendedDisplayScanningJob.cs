/*
 * Runs the extended display asset pass until it succeeds once, and gives up after five failed
 * attempts. Each run opens a fresh database connection and EF context and hands the context to the
 * extended display manager. The boolean result is stored as the completion flag, and a false
 * result raises the failure count. Unlike the target-creation job, it never removes itself and
 * only returns early.
 */
using System;
using Ralvorix.EF.Toolkit;
using Ralvorix.FeatureToggles;
using PrineMex.IBL;
using PrineMex.IBL.ExtendedDisplay;
using PrineMex.Logging;
using PrineMex.Utilities;
using PrineMex.Utilities.Data;
using PrineMex.Utilities.Jobs;

namespace PrineMex.BL.Jobs
{
    /// <summary>
    /// TEC-43415
    /// </summary>
    public class ExtendedDisplayScanningJob : JobDefinition
    {
        /// <summary>
        /// After this many false results from ExtendDisplayAssets, later runs only return, logging
        /// the error once.
        /// </summary>
        private const int MaxFailures = 5;

        private readonly IExtendedDisplayManager _extendedDisplayManager;
        private readonly IScanConfig _scanConfiguration;
        private readonly IDatabase _db;
        private readonly IDbContextFactory _dbContextFactory;

        private bool _extendedDisplayAssetScanningComplete;
        private bool _isErrorLogged;
        private int _failCounter;

        public ExtendedDisplayScanningJob(
            IExtendedDisplayManager extendedDisplayManager,
            IScanConfig scanConfiguration,
            IDatabase db,
            IDbContextFactory dbContextFactory)
            : base(TimeSpan.FromSeconds(30))
        {
            _extendedDisplayManager = extendedDisplayManager ?? throw new ArgumentNullException(nameof(extendedDisplayManager));
            _scanConfiguration = scanConfiguration ?? throw new ArgumentNullException(nameof(scanConfiguration));
            _db = db ?? throw new ArgumentNullException(nameof(db));
            _dbContextFactory = dbContextFactory ?? throw new ArgumentNullException(nameof(dbContextFactory));
        }

        public override void Execute(JobExecutionResultEventArgs e)
        {
            // With the cloud migration toggle on and a network discovery migration setting
            // present, every run exits before the completion and failure checks.
            if (FeatureTogglesProvider.IsMigrateToCloudEnabled && _scanConfiguration.TsysConfig.Config.MigrateToNetworkDiscovery != null)
            {
                Logger.LogSection(LogSection.ExtendedDisplayScanning, LogLevel.Debug, $"{ExceptionConstants.MigrateToNetworkDiscoverySettingActive} Exiting job.", LoggingType.Log);
                return;
            }

            if (_extendedDisplayAssetScanningComplete)
            {
                return;
            }

            if (_failCounter >= MaxFailures)
            {
                if (!_isErrorLogged)
                {
                    _isErrorLogged = true;
                    Logger.LogSection(LogSection.ExtendedDisplayScanning, LogLevel.Error, $"Extended Display Scanning failed {MaxFailures} times, skipping this job.", LoggingType.Log);
                }
                
                return;
            }

            // Connection and context are created per run and disposed when Execute returns, so no
            // database state carries between runs.
            using var dbConnection = _db.NewDbConnection();
            using var context = _dbContextFactory.Create(dbConnection);
            Logger.LogSection(LogSection.ExtendedDisplayScanning, LogLevel.Debug, "Starting Extended Display Scanning.", LoggingType.Log);

            // An exception from the manager is not caught here, so it leaves both the completion
            // flag and the failure count unchanged.
            _extendedDisplayAssetScanningComplete = _extendedDisplayManager.ExtendDisplayAssets(context);
            if (!_extendedDisplayAssetScanningComplete)
            {
                _failCounter++;
            }
            Logger.LogSection(LogSection.ExtendedDisplayScanning, LogLevel.Debug, _extendedDisplayAssetScanningComplete
                ? "Extended Display Scanning complete."
                : "Extended Display Scanning failed.", LoggingType.Log);
        }
    }
}
