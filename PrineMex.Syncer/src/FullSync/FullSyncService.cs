/*
 * Runs a full sync between two tracking calls. It starts tracking for the configuration's
 * TransactionSyncId over the given gRPC channel, optionally resyncs everything through the resync
 * service, then ends tracking with the same id, configuration and channel. Each call is awaited in
 * turn.
 */
using PrineMex.Logging;
using PrineMex.Syncer.Configuration;
using PrineMex.Syncer.Resync;
using PrineMex.Syncer.Tracking;
using Grpc.Net.Client;

namespace PrineMex.Syncer.FullSync
{
    public class FullSyncService : IFullSyncService
    {
        private readonly ITrackingService _trackingService;
        private readonly IResyncService _resyncService;

        public FullSyncService(ITrackingService trackingService, IResyncService resyncService)
        {
            _trackingService = trackingService ?? throw new ArgumentNullException(nameof(trackingService));
            _resyncService = resyncService ?? throw new ArgumentNullException(nameof(resyncService));
        }

        /// <summary>
        /// With resyncAll false, tracking is started and ended with nothing in between. An
        /// exception from StartTrackingAsync or ResyncAll propagates before EndTrackingAsync runs.
        /// </summary>
        public async Task StartFullSyncV2(SyncConfiguration syncConfiguration, GrpcChannel grpcChannel, bool resyncAll = true)
        {
            Logger.LogSection(LogSection.TrackingPersist, LogLevel.Info, "Start tracking sent info for full sync", LoggingType.Simple);
            
            await _trackingService.StartTrackingAsync(syncConfiguration.TransactionSyncId, syncConfiguration, grpcChannel);

            if (resyncAll)
            {
                await _resyncService.ResyncAll(syncConfiguration.ConnectionString, true, true);    
            }

            Logger.LogSection(LogSection.TrackingPersist, LogLevel.Info, "Stop tracking sent info for full sync", LoggingType.Simple); 
            await _trackingService.EndTrackingAsync(syncConfiguration.TransactionSyncId, syncConfiguration, grpcChannel);
        }
    }
}
