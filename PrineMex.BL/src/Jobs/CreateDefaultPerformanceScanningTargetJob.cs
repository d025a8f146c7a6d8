/*
 * Creates, once, a default performance counter target that scans the server named in the scan
 * configuration, then removes itself from the schedule. Execute first blocks until the first-run
 * helper finishes, then calls TryCreateScanningTarget, which wraps CreateScanningTarget, counts
 * failures and records completion in instance fields. CreateScanningTarget looks up the server
 * record and the asset by lower-cased name. If the asset has no target, it adds an enabled one
 * holding only that asset. It then marks the server record so that later startups return at once.
 */
using System;
using System.Data.Common;
using Ralvorix.EF.Toolkit;
using PrineMex.Domain.PerformanceCounters;
using PrineMex.IBL.Helper;
using PrineMex.IDL;
using PrineMex.IDL.Base;
using PrineMex.IDL.PerformanceCounters;
using PrineMex.Logging;
using PrineMex.Utilities.Data;
using PrineMex.Utilities.Jobs;
using Microsoft.EntityFrameworkCore;

namespace PrineMex.BL.Jobs
{
    /// <summary>
    /// Job to create default performance scanning to scan the scanning server itself
    /// TEC-58976
    /// </summary>
    public sealed class CreateDefaultPerformanceScanningTargetJob : JobDefinition
    {
        /// <summary>
        /// Failed attempts, counting both false results and exceptions, after which Execute removes
        /// the job.
        /// </summary>
        private const int MaxFailures = 50;

        private readonly IFirstRunHelper _firstRunHelper;
        private readonly IScanConfig _scanConfiguration;
        private readonly IDbContextFactory _dbContextFactory;
        private readonly IDatabase _db;
        private readonly IAssetRepository _assetRepository;
        private readonly IPerformanceCounterTargetRepository _performanceCounterTargetRepository;
        private readonly IAsServerRepository _asServerRepository;

        /// <summary>
        /// Keeps the blocking first-run wait to one call per job instance.
        /// </summary>
        private bool _isFirstRunPerformedOnce;
        private bool _performanceCounterTargetCreationCompleted;

        private int _failCounter;

        public CreateDefaultPerformanceScanningTargetJob(
            IScanConfig scanConfiguration,
            IDbContextFactory dbContextFactory,
            IDatabase db,
            IAssetRepository assetRepository,
            IPerformanceCounterTargetRepository performanceCounterTargetRepository,
            IAsServerRepository asServerRepository,
            IFirstRunHelper firstRunHelper) : base(TimeSpan.FromMinutes(1))
        {
            _firstRunHelper = firstRunHelper ?? throw new ArgumentNullException(nameof(firstRunHelper));
            InitialDelay = TimeSpan.FromMinutes(1);
            _scanConfiguration = scanConfiguration ?? throw new ArgumentNullException(nameof(scanConfiguration));
            _dbContextFactory = dbContextFactory ?? throw new ArgumentNullException(nameof(dbContextFactory));
            _db = db ?? throw new ArgumentNullException(nameof(db));
            _assetRepository = assetRepository ?? throw new ArgumentNullException(nameof(assetRepository));
            _performanceCounterTargetRepository = performanceCounterTargetRepository ?? throw new ArgumentNullException(nameof(performanceCounterTargetRepository));
            _asServerRepository = asServerRepository ?? throw new ArgumentNullException(nameof(asServerRepository));
        }

        public override void Execute(JobExecutionResultEventArgs e)
        {
            // Checked before any work, so a job that reached MaxFailures is removed on the run
            // after its fiftieth failure, not during it.
            if (_performanceCounterTargetCreationCompleted || _failCounter >= MaxFailures)
            {
                e.ReturnStatus = JobReturnStatus.RemoveThisJobAndDoNotRunAgain;
                return;
            }

            if (!_isFirstRunPerformedOnce)
            {
                // Wait till the first run has finished
                _firstRunHelper.WaitForFirstRun().Wait();
                _isFirstRunPerformedOnce = true;
            }

            // On failure the return status is left untouched, so the job stays scheduled and tries
            // again on a later run.
            if (TryCreateScanningTarget())
            {
                e.ReturnStatus = JobReturnStatus.RemoveThisJobAndDoNotRunAgain;
            }
        }

        private bool TryCreateScanningTarget()
        {
            try
            {
                if (CreateScanningTarget(_scanConfiguration.ThisServer))
                {
                    _performanceCounterTargetCreationCompleted = true;
                    return true;
                }
            }
            catch (Exception ex)
            {
                // Exceptions are logged only at debug level and then fall through to the failure
                // count below.
                Logger.LogSection(LogSection.PerformanceCounters, LogLevel.Debug, $"Performance Counter Target Scanning creation failed (Performed by {_scanConfiguration.ThisServer.ToUpperInvariant()}): {ex.Message}", LoggingType.Log);
            }

            _failCounter++;
            return false;
        }

        private bool CreateScanningTarget(string serverName)
        {
            // Lower-cased once so the server lookup and the asset name comparison below match
            // regardless of case, e.g. "SCAN01" and "scan01" resolve alike.
            string serverNameLower = serverName.ToLowerInvariant();
            using var contextManager = new ContextManager(_dbContextFactory);
            // The connection under the EF context is opened through _db so the raw SQL timestamp
            // update below runs on the same connection as the context.
            DbConnection conn = ((DbContext)contextManager.Context).Database.GetDbConnection();
            _db.OpenConn(conn);

            var currentServer = _asServerRepository.GetAsServerByServerName(serverNameLower, contextManager.Context);
            // A missing server or asset record returns false, which TryCreateScanningTarget counts
            // as a failure, so the job waits for these records across up to MaxFailures runs.
            if (currentServer == null)
            {
                return false;
            }

            // The flag set at the end of this method lets every later run or startup finish here
            // without querying targets.
            if (currentServer.IsPerformanceCounterTargetCreated)
            {
                return true;
            }

            var currentAsset = _assetRepository.FirstOrDefault(a => a.AssetName.ToLower() == serverNameLower, contextManager.Context);

            if (currentAsset == null)
            {
                return false;
            }

            // An existing target for the asset is kept as is, and the server flag is still set
            // below.
            if (!_performanceCounterTargetRepository.HasTargetForAssetId(currentAsset.Id, contextManager.Context))
            {
                // The XOR flips the Percentage bits of ServerMetrics.All, so the new target
                // collects the other metrics, with a sixty-minute interval.
                var temp = new PerformanceCounterTarget
                {
                    Enabled = true,
                    IntervalInMinutes = 60,
                    Name = $"{Labels.DefaultPerformanceCounterTargetName} {serverName.ToUpperInvariant()}",
                    TargetGroupType = TargetGroupType.Include,
                    Metrics = (long) (ServerMetrics.All ^ ServerMetrics.Percentage)
                };
                temp.PerformanceCounterTargetAssets.Add(new PerformanceCounterTargetAsset { AssetId = currentAsset.Id });
                _performanceCounterTargetRepository.AddAndSave(temp, contextManager.Context);

                // After saving, the target timestamp is updated through raw SQL using the
                // current-date expression from the configured SQL repository.
                _db.ExecuteNonQuery(conn, $"{SqlConstants.UpdatePerformanceCounterTargetTimestamp} {_scanConfiguration.SqlRepository.GetCurrentDateSql}");
                Logger.LogSection(LogSection.PerformanceCounters, LogLevel.Debug, "Created default performance scanning target for " + serverName.ToUpperInvariant(), LoggingType.Log);
            }

            //Set property to true to not perform query anymore (each startup). If query already returned true this is not needed of course
            currentServer.IsPerformanceCounterTargetCreated = true;
            _asServerRepository.UpdateAndSave(currentServer, contextManager.Context);
            
            return true;
        }
    }
}
