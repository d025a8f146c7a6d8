using Microsoft.EntityFrameworkCore;
using PrineMex.Domain.VMwareWorkspaceOneUem;
using PrineMex.IDL.VMwareWorkspaceOneUem;
using PrineMex.Utilities.BaseClasses;
using Ralvorix.EF.Toolkit;

namespace PrineMex.DL.Repositories.VMwareWorkspaceOneUem;

// The reads of the Workspace ONE scan's delta (IDL VMwareWorkspaceOneUemDeltaQueries.cs), each in a context of its own.

public partial class VMwareWorkspaceOneUemOrganizationGroupRepository
{
    public List<VMwareWorkspaceOneUemOrganizationGroup> GetCurrentOrganizationGroups()
    {
        using var contextManager = new ContextManager(this.DbContextFactory, null, commandTimeout: 32,
            source: $"{nameof(VMwareWorkspaceOneUemOrganizationGroupRepository)}.{nameof(this.GetCurrentOrganizationGroups)}");
        return this.GetDbSet(contextManager.Context).AsNoTracking().ToList();
    }
}

public partial class VMwareWorkspaceOneUemDeviceRepository
{
    public Dictionary<string, OrganizationGroupDeviceUuids> GetDeviceUuidsByOrgGroupUuids(List<string> organizationGroupUuids)
    {
        using var contextManager = new ContextManager(this.DbContextFactory, null);
        var groups = contextManager.Context.Set<VMwareWorkspaceOneUemOrganizationGroup>().AsNoTracking()
            .Where(g => organizationGroupUuids.Contains(g.Uuid))
            .Select(g => new { g.Id, g.Uuid })
            .ToList();
        var groupIds = groups.Select(g => g.Id).ToList();
        var devices = GetDbSet(contextManager.Context).AsNoTracking()
            .Where(d => groupIds.Contains(d.VMwareWorkspaceOneUemOrganizationGroupId))
            .Select(d => new { d.VMwareWorkspaceOneUemOrganizationGroupId, d.DeviceId, d.Uuid })
            .ToList()
            .ToLookup(d => d.VMwareWorkspaceOneUemOrganizationGroupId);

        return groups
            .Where(g => g.Uuid != null)
            .GroupBy(g => g.Uuid, StringComparer.OrdinalIgnoreCase)
            .ToDictionary(g => g.Key, g => new OrganizationGroupDeviceUuids(g.Key,
                g.SelectMany(group => devices[group.Id]).Select(d => new DeviceUuid(d.DeviceId, d.Uuid)).ToList()),
                StringComparer.OrdinalIgnoreCase);
    }

    public IReadOnlyDictionary<string, DeviceAppSnapshot> GetAppSnapshotByDeviceUuids(IEnumerable<OrganizationGroupDeviceUuids> organizationGroups)
    {
        var uuids = organizationGroups.SelectMany(g => g.ConsolidatedDeviceUuids).Select(d => d.Uuid).Distinct().ToList();
        using var contextManager = new ContextManager(this.DbContextFactory, null);
        return GetApplicationSnapshotByUuids(uuids, contextManager.Context);
    }

    public IReadOnlySet<int> GetAssetIdsWithAssetTypes(List<string> deviceUuids, IEnumerable<int> assetTypes)
    {
        var types = assetTypes.Select(t => (AssetTypes)t).ToList();
        using var contextManager = new ContextManager(this.DbContextFactory, null);
        return GetDbSet(contextManager.Context).AsNoTracking()
            .Where(d => deviceUuids.Contains(d.Uuid) && types.Contains(d.Asset.Assettype))
            .Select(d => d.AssetId)
            .ToHashSet();
    }
}
