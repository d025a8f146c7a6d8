// One regular sync run (ContainerExtension registers it; 071's RegularSyncManager calls it).
using Grpc.Net.Client;
using PrineMex.Logging;
using PrineMex.Syncer.Configuration;
using PrineMex.Syncer.ErrorLoging;
using PrineMex.Syncer.PendingChanges;
using PrineMex.Syncer.RegularSync.Contexts;

namespace PrineMex.Syncer.RegularSync
{
    public interface IRegularSyncService
    {
        Task StartRegularSync(SyncConfiguration syncConfiguration, UpdateSyncConfiguration updateSyncConfiguration, IObserver<RegularSyncInfo> observer, GrpcChannel channel);
    }

    /// <summary>
    /// Sends the tracked changes of every context once, by the send policies, then what is still pending, and reports
    /// what was sent to the observer: after each context, then at the end (or the error that stopped it).
    /// </summary>
    internal class RegularSyncService : IRegularSyncService
    {
        private readonly IEnumerable<IPolicyContextManager> _contextManagers;
        private readonly IPendingChangesService _pendingChangesService;

        public RegularSyncService(IEnumerable<IPolicyContextManager> contextManagers, IPendingChangesService pendingChangesService)
        {
            _contextManagers = contextManagers ?? throw new ArgumentNullException(nameof(contextManagers));
            _pendingChangesService = pendingChangesService ?? throw new ArgumentNullException(nameof(pendingChangesService));
        }

        public async Task StartRegularSync(SyncConfiguration syncConfiguration, UpdateSyncConfiguration updateSyncConfiguration, IObserver<RegularSyncInfo> observer, GrpcChannel channel)
        {
            var processTime = DateTime.UtcNow;
            var syncInfo = new RegularSyncInfo { SyncedAt = processTime };
            ErrorLoggingManager.Instance.SetLoggingService(new ErrorLoggingService(syncConfiguration, SyncType.RegularSync, channel));
            try
            {
                foreach (var contextManager in _contextManagers)
                {
                    await contextManager.ProcessChanges(syncConfiguration, syncInfo, channel, processTime, updateSyncConfiguration);
                    observer?.OnNext(syncInfo);
                }

                await _pendingChangesService.SendPendingChangesAsync(syncConfiguration, syncInfo, channel);
            }
            catch (Exception e)
            {
                Logger.LogSection(LogSection.Syncer, LogLevel.Error, e, "Regular sync failed");
                observer?.OnError(e);
                return;
            }
            finally
            {
                ErrorLoggingManager.Instance.Clear();
            }

            observer?.OnCompleted();
        }
    }
}
