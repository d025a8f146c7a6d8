/*
 * Stops EF Core from tracking the entities of a deleted or refreshed vCenter inventory. The entry
 * points either take the deleted ids from the caller or collect them from entities the context
 * already tracks. They then walk the hierarchy from VMs and datastores up through hosts, clusters,
 * datacenters and the vCenter to assets, detaching matching entries type by type. Each public pass
 * runs with automatic change detection switched off and restores the earlier setting afterwards.
 */
using PrineMex.Domain;
using PrineMex.Domain.vCenter;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.ChangeTracking;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

namespace PrineMex.DL.Repositories.Vmware;

internal static class VmwareTrackerCleanup
{
    /// <summary>
    /// Detaches in dependency order: the host subtree first, then VM override links,
    /// datastore-cluster children before their clusters, then ESXi clusters, datacenters, product
    /// info, the vCenter itself and finally assets. Each id set becomes a HashSet once, and an
    /// empty set skips its Detach calls.
    /// </summary>
    internal static void DetachVCenterHierarchy(DbContext dbContext, in DeletedVCenterIds ids)
    {
        // While automatic detection is on, Entries<T>() runs DetectChanges on every call, and this
        // method scans the tracker many times; the scope puts the earlier setting back when the
        // method returns.
        using var _ = AutoDetectChangesOff(dbContext);
        DetachEsxiSubtree(dbContext, ids.EsxiIds, ids.VmIds, ids.DatastoreIds);
        // Overrides are not detached here. Instead, VMs that stay tracked and point at a removed
        // override get that reference nulled.
        DetachClearedDrsVmOverrides(dbContext, ids.ClearedDrsVmOverrideIds);
        var datastoreClusterIds = ToHashSet(ids.DatastoreClusterIds);
        if (datastoreClusterIds.Count > 0)
        {
            Detach<DatastoreClusterDrsPodConfigRule>(dbContext, e => datastoreClusterIds.Contains(e.Entity.DatastoreClusterId));
            Detach<DatastoreClusterDrsVmOverride>(dbContext, e => datastoreClusterIds.Contains(e.Entity.DatastoreClusterId));
            Detach<DatastoreClusterStorageDrs>(dbContext, e => datastoreClusterIds.Contains(e.Entity.Id));
            Detach<DatastoreCluster>(dbContext, e => datastoreClusterIds.Contains(e.Entity.Id));
        }

        var esxiClusterIds = ToHashSet(ids.EsxiClusterIds);
        if (esxiClusterIds.Count > 0)
        {
            Detach<EsxiCluster>(dbContext, e => esxiClusterIds.Contains(e.Entity.Id));
        }

        var datacenterIds = ToHashSet(ids.DatacenterIds);
        if (datacenterIds.Count > 0)
        {
            Detach<DataCenter>(dbContext, e => datacenterIds.Contains(e.Entity.Id));
        }

        var vCenterId = ids.VCenterId;
        // The vCenter's id is a shadow property here (named as VmwareProductInfoMap names it), so it is read from the
        // entry rather than from the entity.
        Detach<VmwareProductInfo>(dbContext, e => GetShadowId(e, Mappings.p.apl(-2003395948)) == vCenterId);
        Detach<VCenter>(dbContext, e => e.Entity.Id == vCenterId);
        DetachAssets(dbContext, ids.AssetIds);
    }

    /// <summary>
    /// Builds the id sets from tracked entities only, following foreign keys downward: vCenter to
    /// datacenters, datacenters to ESXi clusters and datastore clusters, clusters to hosts, and
    /// hosts to VMs and datastores. A host whose EsxiClusterId is null, or whose cluster is not
    /// tracked, is not reached, and no asset ids are passed.
    /// </summary>
    internal static void DetachVCenterHierarchyFromTracker(DbContext dbContext, int vCenterId)
    {
        // The nested DetachVCenterHierarchy call opens its own scope, which saves false and
        // restores false. Only this outer scope restores the caller's original setting.
        using var _ = AutoDetectChangesOff(dbContext);

        var dataCenterIds = GetLoadedIds<DataCenter>(dbContext, e => e.VcenterId == vCenterId, e => e.Id);
        var esxiClusterIds = GetLoadedIds<EsxiCluster>(dbContext, e => dataCenterIds.Contains(e.DatacenterId), e => e.Id);
        var esxiIds = GetLoadedIds<Esxi>(dbContext, e => e.EsxiClusterId.HasValue && esxiClusterIds.Contains(e.EsxiClusterId.Value), e => e.Id);
        var datastoreClusterIds = GetLoadedIds<DatastoreCluster>(dbContext, e => dataCenterIds.Contains(e.DatacenterId), e => e.Id);
        DetachVCenterHierarchy(dbContext, new DeletedVCenterIds
        {
            VCenterId = vCenterId,
            DatacenterIds = dataCenterIds,
            EsxiClusterIds = esxiClusterIds,
            EsxiIds = esxiIds,
            VmIds = GetLoadedIds<VirtualMachine>(dbContext, e => e.HostId.HasValue && esxiIds.Contains(e.HostId.Value), e => e.Id),
            DatastoreIds = GetLoadedIds<Datastore>(dbContext, e => e.HostId.HasValue && esxiIds.Contains(e.HostId.Value), e => e.Id),
            DatastoreClusterIds = datastoreClusterIds,
            ClearedDrsVmOverrideIds = GetLoadedIds<DatastoreClusterDrsVmOverride>(dbContext, e => datastoreClusterIds.Contains(e.DatastoreClusterId), e => e.Id)
        });
    }

    /// <summary>
    /// Collects the host's tracked VMs and datastores by HostId; a null HostId never equals esxiId,
    /// so unassigned rows are left alone. Assets are not detached on this path.
    /// </summary>
    internal static void DetachEsxiHierarchyFromTracker(DbContext dbContext, int esxiId)
    {
        using var _ = AutoDetectChangesOff(dbContext);

        var esxiIds = new[] { esxiId };
        DetachEsxiSubtree(
            dbContext,
            esxiIds,
            GetLoadedIds<VirtualMachine>(dbContext, e => e.HostId == esxiId, e => e.Id),
            GetLoadedIds<Datastore>(dbContext, e => e.HostId == esxiId, e => e.Id));
    }

    /// <summary>
    /// Does the same subtree detach, but the VM, datastore and asset ids come from the caller
    /// instead of being read from the tracker.
    /// </summary>
    internal static void DetachEsxiHierarchy(
        DbContext dbContext,
        int esxiId,
        IReadOnlyCollection<int> vmIds,
        IReadOnlyCollection<int> datastoreIds,
        IReadOnlyCollection<int> assetIds)
    {
        using var _ = AutoDetectChangesOff(dbContext);

        DetachEsxiSubtree(dbContext, new[] { esxiId }, vmIds, datastoreIds);
        DetachAssets(dbContext, assetIds);
    }

    /// <summary>
    /// Every caller in this class has already switched automatic detection off. Within each group,
    /// rows that reference a VM, datastore or host are detached before that row itself.
    /// </summary>
    internal static void DetachEsxiSubtree(
        DbContext dbContext,
        IReadOnlyCollection<int> esxiIds,
        IReadOnlyCollection<int> vmIds,
        IReadOnlyCollection<int> datastoreIds)
    {
        var deletedVmIds = ToHashSet(vmIds);
        if (deletedVmIds.Count > 0)
        {
            Detach<Snapshot>(dbContext, e => deletedVmIds.Contains(e.Entity.GuestId));
            Detach<VmwareGuestNetwork>(dbContext, e => deletedVmIds.Contains(e.Entity.VirtualMachineId));
            Detach<VirtualMachine>(dbContext, e => deletedVmIds.Contains(e.Entity.Id));
        }

        var deletedDatastoreIds = ToHashSet(datastoreIds);
        if (deletedDatastoreIds.Count > 0)
        {
            Detach<VmwareDisk>(dbContext, e => deletedDatastoreIds.Contains(e.Entity.DatastoreId));
            Detach<Datastore>(dbContext, e => deletedDatastoreIds.Contains(e.Entity.Id));
        }

        var deletedEsxiIds = ToHashSet(esxiIds);
        if (deletedEsxiIds.Count > 0)
        {
            Detach<VmwareNetwork>(dbContext, e => deletedEsxiIds.Contains(e.Entity.HostId));
            // Rows whose host id shadow value (named as VmwareProductInfoMap names it) is null fail the pattern and stay tracked.
            Detach<VmwareProductInfo>(dbContext, e => GetShadowId(e, Mappings.p.apl(-2003527709)) is int productEsxiId && deletedEsxiIds.Contains(productEsxiId));
            Detach<Esxi>(dbContext, e => deletedEsxiIds.Contains(e.Entity.Id));
        }
    }

    /// <summary>
    /// Nulls DatastoreClusterDrsVmOverrideId on tracked VMs that reference an override being
    /// removed, checking the original and current values separately.
    /// </summary>
    private static void DetachClearedDrsVmOverrides(DbContext dbContext, IReadOnlyCollection<int> ids)
    {
        var recordIds = ToHashSet(ids);
        if (recordIds.Count == 0)
        {
            return;
        }

        foreach (var entry in dbContext.ChangeTracker.Entries<VirtualMachine>().ToList())
        {
            // Only Unchanged and Modified VMs are adjusted; Added and Deleted entries keep their
            // values.
            if (!(entry.State == EntityState.Unchanged || entry.State == EntityState.Modified))
            {
                continue;
            }

            PropertyEntry<VirtualMachine, int?> overrideId = entry.Property<int?>(nameof(VirtualMachine.DatastoreClusterDrsVmOverrideId));

            bool originalIdCleared = overrideId.OriginalValue.HasValue && recordIds.Contains(overrideId.OriginalValue.Value);
            bool currentIdCleared = overrideId.CurrentValue.HasValue && recordIds.Contains(overrideId.CurrentValue.Value);
            if (!originalIdCleared && !currentIdCleared)
            {
                continue;
            }

            if (originalIdCleared)
            {
                overrideId.OriginalValue = null;
            }

            if (currentIdCleared)
            {
                overrideId.CurrentValue = null;
            }

            // Example with ids {7}: if original and current are both 7, both become null, so the
            // property is marked unmodified and no update is sent for it. If the original is 7 and
            // the current is 9, only the original is nulled and the property stays modified.
            if (overrideId.CurrentValue == overrideId.OriginalValue)
            {
                overrideId.IsModified = false;
            }
        }
    }

    internal static void DetachAssets(DbContext dbContext, IReadOnlyCollection<int> assetIds)
    {
        if (assetIds == null || assetIds.Count == 0)
        {
            return;
        }

        var deletedAssetIds = ToHashSet(assetIds);
        Detach<Asset>(dbContext, e => deletedAssetIds.Contains(e.Entity.Id));
    }

    /// <summary>
    /// Takes a ToList snapshot of the tracked entries before changing states, because detaching
    /// removes entries from the tracker during the loop. Setting Detached affects only that entry,
    /// so related entities need their own call.
    /// </summary>
    internal static void Detach<TEntity>(DbContext dbContext, Func<EntityEntry<TEntity>, bool> wasDeleted)
        where TEntity : class
    {
        foreach (EntityEntry<TEntity> entry in dbContext.ChangeTracker.Entries<TEntity>().ToList())
        {
            if (wasDeleted(entry))
            {
                entry.State = EntityState.Detached;
            }
        }
    }

    /// <summary>
    /// Reads an int? property, which may be a shadow property, through the entry. A name missing
    /// from the entity type's model throws InvalidOperationException instead of returning null, so
    /// a null result means the tracked value itself is null.
    /// </summary>
    internal static int? GetShadowId<TEntity>(EntityEntry<TEntity> entry, string propertyName) where TEntity : class
    {
        if (entry.Metadata.FindProperty(propertyName) == null)
        {
            throw new InvalidOperationException($"Cannot resolve {entry.Metadata.DisplayName()}.{propertyName} for vCenter refresh tracker cleanup.");
        }

        return entry.Property<int?>(propertyName).CurrentValue;
    }

    private static HashSet<int> ToHashSet(IReadOnlyCollection<int> ids)
    {
        // A null collection yields an empty set, which callers treat as nothing to detach.
        return new HashSet<int>(ids ?? Array.Empty<int>());
    }

    /// <summary>
    /// Looks only at entities the context tracks, in any state, and never queries the database.
    /// </summary>
    private static List<int> GetLoadedIds<TEntity>(DbContext dbContext, Func<TEntity, bool> predicate, Func<TEntity, int> selector)
        where TEntity : class
    {
        return dbContext.ChangeTracker.Entries<TEntity>()
            .Select(entry => entry.Entity)
            .Where(predicate)
            .Select(selector)
            .ToList();
    }

    private static IDisposable AutoDetectChangesOff(DbContext dbContext)
    {
        return new AutoDetectChangesScope(dbContext);
    }

    /// <summary>
    /// Saves AutoDetectChangesEnabled when constructed, sets it to false, and writes the saved
    /// value back on Dispose, so nested scopes unwind to the right value.
    /// </summary>
    private sealed class AutoDetectChangesScope : IDisposable
    {
        private readonly DbContext _dbContext;
        private readonly bool _previousValue;

        internal AutoDetectChangesScope(DbContext dbContext)
        {
            _dbContext = dbContext;
            _previousValue = dbContext.ChangeTracker.AutoDetectChangesEnabled;
            dbContext.ChangeTracker.AutoDetectChangesEnabled = false;
        }

        public void Dispose()
        {
            _dbContext.ChangeTracker.AutoDetectChangesEnabled = _previousValue;
        }
    }
}
