/*
 * Reads AdComputer rows, either finding the asset id for a directory object GUID or loading every
 * computer whose asset id is in a list. Each method gets its set through a ContextManager built
 * from the factory and the caller's context, disposed when the method returns.
 */
using Ralvorix.EF.Toolkit;
using PrineMex.DL.Repositories.Base;
using PrineMex.Domain.ActiveDirectory;
using PrineMex.IDL.ActiveDirectory;
using Microsoft.EntityFrameworkCore;

namespace PrineMex.DL.Repositories.ActiveDirectory;

public class AdComputerRepository(IDbContextFactory dbContextFactory) : RepositoryBase<AdComputer>(dbContextFactory), IAdComputerRepository
{
    /// <inheritdoc />
    /// <param name="disableTracking">Optionally disable change tracking to improve performance when querying many entities.</param>
    public int? GetAssetIdByObjectGuid(Guid objectGuid, IDbContext context, bool disableTracking = false)
    {
        using var ContextManager = new ContextManager(DbContextFactory, context);

        var query = disableTracking ? GetDbSet(ContextManager.Context).AsNoTracking() : GetDbSet(ContextManager.Context);

        // Null means no row has this GUID; if several rows share it, which one's AssetId comes
        // back is not fixed, as the query has no ordering.
        return query.FirstOrDefault(ad => ad.ObjectGUID == objectGuid)?.AssetId;
    }

    public List<AdComputer> GetADComputersByAssetIds(List<int> assetIds, IDbContext context)
    {
        using var ContextManager = new ContextManager(DbContextFactory, context);

        // An empty assetIds list matches nothing and gives an empty list.
        return GetDbSet(ContextManager.Context)
            .Where(ad => assetIds.Contains(ad.AssetId))
            .ToList();
    }
}
