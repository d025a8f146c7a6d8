/*
 * Tracks the newest network discovery migration and pushes its unsent history rows to the cloud.
 * Every 30 seconds, when the migrate-to-cloud toggle is on and this server is the cloud sync
 * server, ExecuteJob opens one database context and passes it to each step in order. The steps
 * are: pick a migration, add a "Finished" history row for it if none exists, stamp its Ended time
 * when it is "Completed" without one, then send each unsent history row as a Roundtrip message. A
 * sent row is marked as sent, and a failed one has its retry count raised. The configured retry
 * limit is passed to the repository's unsent-row query.
 */
using System;
using System.Linq;
using Ralvorix.EF.Toolkit;
using Ralvorix.FeatureToggles;
using PrineMex.Domain.Enums;
using PrineMex.Domain.Lec;
using PrineMex.IDL;
using PrineMex.IDL.Lec;
using PrineMex.LECServiceAgent.Interfaces.IBL;
using PrineMex.LECServiceAgent.Interfaces.IBL.Factories;
using PrineMex.Logging;
using PrineMex.Roundtrip;
using PrineMex.Utilities;
using PrineMex.Utilities.Jobs;

namespace PrineMex.LECServiceAgent.BL.Jobs
{
    public class NetworkDiscoveryMigrationProgressJob : LecJob
    {
        protected override string ProcessName => nameof(NetworkDiscoveryMigrationProgressJob);

        private readonly INetworkDiscoveryMigrationRepository _networkDiscoveryMigrationRepository;
        private readonly INetworkDiscoveryMigrationHistoryRepository _networkDiscoveryMigrationHistoryRepository;
        private readonly IDbContextFactory _dbContextFactory;

        private readonly IRoundTripJobExecutorFactory _roundTripJobExecutorFactory;

        /// <summary>
        /// The 30-second interval handed to the base is fixed; nothing in this class changes it
        /// afterwards.
        /// </summary>
        public NetworkDiscoveryMigrationProgressJob(
            INetworkDiscoveryMigrationRepository networkDiscoveryMigrationRepository,
            INetworkDiscoveryMigrationHistoryRepository networkDiscoveryMigrationHistoryRepository,
            IDbContextFactory dbContextFactory, IDateTimeService dateTimeService,
            PrineMex.BL.IScanConfig scanConfig,
            ILecAuthenticationManager lecAuthenticationManager,
            ICloudJobStatusManager cloudJobStatusManager,
            IRoundTripJobExecutorFactory roundTripJobExecutorFactory)
            : base(TimeSpan.FromSeconds(30), scanConfig, dateTimeService, lecAuthenticationManager, cloudJobStatusManager)
        {
            _networkDiscoveryMigrationRepository = networkDiscoveryMigrationRepository;
            _networkDiscoveryMigrationHistoryRepository = networkDiscoveryMigrationHistoryRepository;
            _dbContextFactory = dbContextFactory;
            _roundTripJobExecutorFactory = roundTripJobExecutorFactory;
            TriggerOnStartup = false;
        }

        public override void ExecuteJob(JobExecutionResultEventArgs e)
        {
            // With the toggle off, the run returns before any context is created and leaves
            // e.ReturnStatus as it was.
            if (!FeatureTogglesProvider.IsMigrateToCloudEnabled)
            {
                return;
            }

            // This one context is shared by every step of the run and is disposed in the finally
            // block, whether the run succeeds, returns early or throws.
            var context = new ContextManager(
                _dbContextFactory, null, null, IDBContextCallerFile.NetworkDiscoveryMigrationProgressJob);

            try
            {
                // Get latest migration
                var migration = GetLatestMigration(context.Context);

                // Check if this server is the cloud sync server
                var isCloudSyncServer = ScanConfig.IsCurrentServerTheCloudSyncServer();
                // The migration is read before the server check, so a server that is not the sync
                // server still queries the migration tables on each run.
                if (!isCloudSyncServer || migration == null)
                {
                    var reason = !isCloudSyncServer
                        ? "this server is not the CloudSyncServer"
                        : "no migration";

                    Logger.LogSection(LogSection.MigrateToCloudJob, LogLevel.Detailed, reason);

                    if (!isCloudSyncServer)
                    {
                        // Only the non-sync-server case sets ThreadFinished; when there is simply
                        // no migration, ReturnStatus is not touched.
                        e.ReturnStatus = JobReturnStatus.ThreadFinished;
                    }

                    return;
                }

                // These two steps run before the send, so a history row added here already exists
                // when unsent entries are queried.
                SaveLatestMigrationToHistoryIfNotExist(context.Context, migration);
                InsertMigrationStartTimeIfNull(context.Context, migration);

                // Send unsent migration history entries to cloud via Roundtrip
                SendUnsentMigrationHistoryToCloud(context.Context);

                // RanSuccessfully is set only after all three steps return without throwing.
                e.ReturnStatus = JobReturnStatus.RanSuccessfully;
            }
            catch (Exception ex)
            {
                Logger.LogSection(LogSection.MigrateToCloudJob, LogLevel.Error, ex);
                // The exception is logged and then rethrown, so the caller also sees the failure;
                // the finally block still disposes the context.
                throw;
            }
            finally
            {
                context.Dispose();
            }
        }

        /// <summary>
        /// Get the latest migration by the latest started time
        /// </summary>
        /// <param name="context"></param>
        /// <returns>A nullable NetworkDiscoveryMigration, the nullable type allows caller to identify null condition</returns>
        private NetworkDiscoveryMigration? GetLatestMigration(IDbContext context)
        {
            // Retrieve the latest migration record
            var migrations = _networkDiscoveryMigrationRepository
                .GetDbSet(context)
                .OrderByDescending(migration => migration.Started)
                .ToList();
            // Returns null only when the table is empty, because the fallback takes the newest
            // migration whatever its history. Example: newest A has a Finished row and older B has
            // none, so B is returned.
            var migration = migrations
                .FirstOrDefault(migration => !HasUnreportedMigrationIfAny(migration.NetworkDiscoveryMigrationId, context))
                ?? migrations.FirstOrDefault();

            // Migrations without a "Finished" history row are preferred, newest start first, else
            // the newest one; the whole table is loaded before filtering, one history query per row.
            return migration;
        }

        /// <summary>
        /// Returns true when at least one history row for this migration has Status "Finished",
        /// compared without regard to case.
        /// </summary>
        private bool HasUnreportedMigrationIfAny(Guid networkDiscoveryMigrationId, IDbContext context)
        {
            return _networkDiscoveryMigrationHistoryRepository.FindBy(h =>
                    h.NetworkDiscoveryMigrationId == networkDiscoveryMigrationId && string.Equals(h.Status, "Finished", StringComparison.OrdinalIgnoreCase), context).Any();
        }

        private void SaveLatestMigrationToHistoryIfNotExist(IDbContext context, NetworkDiscoveryMigration migration)
        {
            // Only a migration whose own Status is "Finished" (any case) gets a history row here;
            // any other status returns at once.
            if (!string.Equals(migration.Status, "Finished", StringComparison.OrdinalIgnoreCase))
            {
                return;
            }

            // The result is true when a Finished row already exists, so a later run does not add a
            // second row for the same migration.
            var hasReportedMigration = HasUnreportedMigrationIfAny(migration.NetworkDiscoveryMigrationId, context);

            if (!hasReportedMigration)
            {
                // The new row records this server, the migration's progress and its Finished
                // status, with a fixed description.
                _networkDiscoveryMigrationHistoryRepository.AddMigrationHistory(migration.NetworkDiscoveryMigrationId,
                    "No asset migrated", migration.Status, ScanConfig.ThisServer, migration.Progress, context);
            }
        }

        private void InsertMigrationStartTimeIfNull(IDbContext context, NetworkDiscoveryMigration migration)
        {
            // Acts only when Status is "Completed" (any case) and Ended is still null; it then
            // stamps Ended with the database time and saves the migration.
            if (!string.Equals(migration.Status, "Completed", StringComparison.OrdinalIgnoreCase) || migration.Ended != null)
            {
                return;
            }

            migration.Ended = DateTimeService.GetDatabaseDateTime();
            _networkDiscoveryMigrationRepository.UpdateAndSave(migration, context);
        }

        private void SendUnsentMigrationHistoryToCloud(IDbContext context)
        {
            // Without a cloud config nothing is sent and no retry count changes, so the unsent
            // rows stay as they are for a later run.
            if (CloudConfig == null)
            {
                Logger.LogSection(LogSection.MigrateToCloudJob, LogLevel.Critical,
                    "Skipping roundtrip send: Cloud config cache is null");
                return;
            }

            // 3 is the default passed to GetIntSetting; the value becomes the limit argument of
            // the unsent-entries query.
            var maxRetry = ConfigurationReader.GetIntSetting("MigrationProgressSyncLocalRetryCount", 3);
            var unsentEntries = _networkDiscoveryMigrationHistoryRepository.GetUnsentHistoryEntries(maxRetry, context);

            // Each entry is handled on its own, and a failed send or retry update is logged before
            // the loop goes on. A null Description, however, throws at the Contains checks, which
            // sit outside the per-entry try, and that ends the loop and reaches ExecuteJob's
            // catch.
            foreach (var entry in unsentEntries)
            {
                // Convert PushEntity to JSON using ToJson method
                var entity = new LecMigrationNotification(entry.Description, entry.Status, entry.Progress);
                // FinishedStatus below is false for start or resume notices. Example: Description
                // "Resuming Migration at 40%" gives false, while Status "Finished" with "No asset
                // migrated" gives true.
                var pushEntityJson = entity.ToJson();

                // Only mark as finished when the entry is not a start or resume notification
                var hasSentFinishedStatus = !entry.Description.Contains("Started Migrating", StringComparison.CurrentCultureIgnoreCase)
                                             && !entry.Description.Contains("Resuming Migration", StringComparison.CurrentCultureIgnoreCase)
                                             && !string.Equals(entry.Status, "Started", StringComparison.OrdinalIgnoreCase);

                // Create RoundtripEntity
                var roundtripEntity = new RoundtripEntity(
                    App: "LanSyncerStats",
                    Target: string.Empty,
                    Path: entry.NetworkDiscoveryMigrationId.ToString(),
                    PushEntityJson: pushEntityJson,
                    ApiOption: 102,
                    FinishedStatus: hasSentFinishedStatus,
                    MetricsEntityJson: string.Empty);

                // A new executor is created for each entry and disposed when the try block ends.
                try
                {
                    // Execute roundtrip job
                    using var executor = _roundTripJobExecutorFactory.Create(CloudConfig);
                    // Blocks the job thread until the send completes; any send error goes to the
                    // catch below.
                    executor.SendRoundtripMessageAsync(roundtripEntity).GetAwaiter().GetResult();

                    // Mark as sent on success
                    _networkDiscoveryMigrationHistoryRepository.MarkHistoryAsSent(entry.NetworkDiscoveryMigrationHistoryId, context);
                    // Log suffix example: SentRetryCount 0 prints "(retry count: 1)", and
                    // SentRetryCount 2 prints "(retry count: 3th)".
                    Logger.LogSection(LogSection.MigrateToCloudJob, LogLevel.Debug,
                        $"Successfully sent history ID {entry.NetworkDiscoveryMigrationHistoryId} (retry count: {entry.SentRetryCount + 1}{(entry.SentRetryCount + 1 == 1 ? ")" : "th)")}");
                }
                catch (Exception ex)
                {
                    // Increment retry count on failure
                    Logger.LogSection(LogSection.MigrateToCloudJob, LogLevel.Error, ex,
                        $"Failed to send unsent history ID {entry.NetworkDiscoveryMigrationHistoryId} (retry count: {entry.SentRetryCount + 1})");
                    // An exception from MarkHistoryAsSent after the message was delivered also
                    // lands in this catch and raises the retry count.
                    try
                    {
                        _networkDiscoveryMigrationHistoryRepository.IncrementRetryCount(entry.NetworkDiscoveryMigrationHistoryId, context);
                    }
                    catch (Exception incrementEx)
                    {
                        // A failed increment is only logged, so one bad row does not stop the
                        // remaining entries.
                        Logger.LogSection(LogSection.MigrateToCloudJob, LogLevel.Warning, incrementEx,
                            "Failed to increment retry count");
                    }
                }
            }
        }
    }
}
