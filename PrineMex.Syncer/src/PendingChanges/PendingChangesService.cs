// After a regular sync, tells the cloud what is still waiting to be sent (through PendingChangesGroup, the entities
// groups and the Sync service's PendingChanges call); ContainerExtension registers it.
using Grpc.Net.Client;
using PrineMex.Syncer.Configuration;
using PrineMex.Syncer.Extensions;
using PrineMex.Syncer.Policies;
using PrineMex.Syncer.RegularSync;
using PrineMex.Syncer.RegularSync.ChangeTracking;
using PrineMex.Syncer.RegularSync.PendingChanges.EntitiesGroup;
using Ralvorix.Sync.GRPC;

namespace PrineMex.Syncer.PendingChanges;

public interface IPendingChangesService
{
    Task SendPendingChangesAsync(SyncConfiguration syncConfiguration, RegularSyncInfo syncInfo, GrpcChannel channel);
}

internal class PendingChangesService : IPendingChangesService
{
    private readonly IChangeTrackingRepository _changeTrackingRepository;
    private readonly IEnumerable<IEntitiesGroup> _entitiesGroups;

    public PendingChangesService(IChangeTrackingRepository changeTrackingRepository, IEnumerable<IEntitiesGroup> entitiesGroups)
    {
        _changeTrackingRepository = changeTrackingRepository ?? throw new ArgumentNullException(nameof(changeTrackingRepository));
        _entitiesGroups = entitiesGroups ?? throw new ArgumentNullException(nameof(entitiesGroups));
    }

    /// <summary>
    /// Counts the roots still waiting, by group, keeps the total in the sync info and sends it with what this run sent.
    /// </summary>
    public async Task SendPendingChangesAsync(SyncConfiguration syncConfiguration, RegularSyncInfo syncInfo, GrpcChannel channel)
    {
        var pending = await _changeTrackingRepository.GetNextChangesGroupByEntity(syncConfiguration.ConnectionString);
        var groups = _entitiesGroups.Select(group => new PendingChangesGroup
        {
            GroupName = group.GroupName,
            Total = pending.Where(p => group.IsEntityFromGroup(p.RootEntityId.ToString())).Sum(p => p.Count),
            SyncedAt = pending.Where(p => group.IsEntityFromGroup(p.RootEntityId.ToString())).Select(p => p.SyncedAt).DefaultIfEmpty(syncInfo.SyncedAt).Min()
        }).ToList();

        syncInfo.PendingChanges = pending.Sum(p => p.Count);

        var request = new PendingChangesRequest
        {
            TotalAssets = groups.Where(g => g.GroupName == new AssetGroup().GroupName).Sum(g => g.Total),
            SyncedAt = pending.Select(p => p.SyncedAt).DefaultIfEmpty(syncInfo.SyncedAt).Min().ToISOString(),
            TotalChanges = syncInfo.PendingChanges,
            TotalSyncedEntities = new TotalSyncedEntities { Total = syncInfo.TotalEntitiesUpdated }
        };
        request.PendingChangesByContext.Add(groups.Select(g => new Ralvorix.Sync.GRPC.PendingChanges { Context = g.GroupName, Total = g.Total, SyncedAt = g.SyncedAt.ToISOString() }));
        request.SyncedEntities.Add(syncInfo.EntitiesUpdated.Select(e => new SyncedEntities { EntityName = e.EntityName, Total = e.Inserted + e.Updated + e.Deleted }));

        var headers = new Grpc.Core.Metadata
        {
            { "authorization", $"Bearer {syncConfiguration.AuthToken}" },
            { "syncType", SyncType.RegularSync.Value }
        };
        if (!string.IsNullOrEmpty(syncConfiguration.OnPremVersion))
            headers.Add("onPremVersion", syncConfiguration.OnPremVersion);

        var client = new Ralvorix.Sync.GRPC.Sync.SyncClient(channel);
        await CustomPolicies.GetGrpcPolicy(syncConfiguration)
            .ExecuteAsync(() => client.PendingChangesAsync(request, headers, GrpcDeadline.Deadline).ResponseAsync);
    }
}
