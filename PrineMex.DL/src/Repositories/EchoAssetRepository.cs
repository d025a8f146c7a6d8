/*
 * Provides data access for EchoAsset records on top of the shared repository base. Every method
 * takes an optional context and passes it through to the base helpers. Lookups return a single
 * match or null, and updates change one property at a time. GetUpdatedAssets builds on
 * GetCompanyAssets and then filters the result in memory.
 */
#region Using Directives

using Ralvorix.EF.Toolkit;
using PrineMex.DL.Repositories.Base;
using PrineMex.Domain.Echo;
using PrineMex.Domain.Enums;
using PrineMex.IDL.Echo;
using System;
using System.Collections.Generic;
using System.Linq;

#endregion Using Directives

namespace PrineMex.DL.Repositories;

public class EchoAssetRepository : RepositoryBase<EchoAsset>, IEchoAssetRepository
{
    public EchoAssetRepository(IDbContextFactory dbContextFactory) : base(dbContextFactory)
    {
    }

    public bool IsAssetEnabled(Guid echoAssetId, IDbContext? context)
    {
        // Returns true only when the asset exists and its status is Enabled; a missing id or any
        // other status yields false.
        return Any(x => x.Id == echoAssetId && x.Status == EchoAssetStatus.Enabled, context);
    }

    public EchoAsset? FindByAssetId(int assetId, IDbContext? context)
    {
        // Returns null when no asset has this AssetID; if several match, only the first is
        // returned.
        return FirstOrDefault(x => x.AssetID == assetId, context);
    }

    public void UpdateAssetStatus(EchoAsset asset, EchoAssetStatus status, IDbContext? context)
    {
        UpdateProperty(asset, x => x.Status, status, context);
    }

    public void UpdateAssetGroupId(EchoAsset asset, Guid groupId, IDbContext? context)
    {
        UpdateProperty(asset, x => x.EchoGroupID, groupId, context);
    }

    public void UpdateAssetId(EchoAsset asset, int assetId, IDbContext? context)
    {
        UpdateProperty(asset, x => x.AssetID, assetId, context);
    }

    public EchoAsset? GetEchoAssetWithGroup(Guid groupId, IDbContext? context)
    {
        return FirstOrDefault(x => x.EchoGroupID == groupId, context);
    }

    public List<EchoAsset> GetUpdatedAssets(Guid relayKey, DateTime lastSynced, IDbContext? context)
    {
        // The comparison is strict, so an asset whose LastChanged equals lastSynced is excluded;
        // filtering runs on the already loaded list.
        return GetCompanyAssets(relayKey, context).Where(x => x.LastChanged > lastSynced).ToList();
    }

    public void RemoveById(Guid echoAssetId, IDbContext? context)
    {
        RemoveBy(x => x.Id == echoAssetId, context);
    }

    public List<EchoAsset> GetCompanyAssets(Guid relayKey, IDbContext? context)
    {
        // The query is turned into a list before disposal at method end, so the returned list
        // stays usable afterwards.
        using var contextManager = new ContextManager(DbContextFactory, context, null);

        var groups = contextManager.Context.Set<EchoGroup>();

        // Flattens the assets of every EchoGroup in the set into one list.
        return groups.SelectMany(x => x.EchoAssets).ToList();
    }
}
