/*
 * Reads and removes OidData rows scoped by asset and target. A caller can list an asset's distinct
 * targets with GetOidTargetsToDeleteByAssetId and then remove those rows through
 * DeleteOidDataByAssetIdAndTargetIds with the same context.
 */
using Ralvorix.EF.Toolkit;
using PrineMex.DL.Repositories.Base;
using PrineMex.Domain.Oid;
using PrineMex.IDL.Oid;
using Microsoft.EntityFrameworkCore;

namespace PrineMex.DL.Repositories;

public class OidDataRepository : RepositoryBase<OidData>, IOidDataRepository
{
    public OidDataRepository(IDbContextFactory dbContextFactory) : base(dbContextFactory)
    {
    }

    /// <summary>
    /// Only rows matching both the asset and one of the listed targets are returned; an empty
    /// target list yields nothing.
    /// </summary>
    public IList<OidData> GetOidDataByAssetIdAndTargetIds(int assetId, List<int> oidTargetIds, IDbContext context)
    {
        return FindBy(x => x.AssetId == assetId && oidTargetIds.Contains(x.TargetId), context);
    }

    public IList<OidData> GetOidDataByAssetId(int assetId, IDbContext context)
    {
        return FindBy(x => x.AssetId == assetId, context);
    }

    public List<int> GetOidTargetsToDeleteByAssetId(int assetId, IDbContext context)
    {
        using var cm = new ContextManager(DbContextFactory, context);

        // Distinct collapses repeated targets, so rows with TargetId 3, 3, 5 give [3, 5].
        return GetDbSet(cm.Context)
            .Where(oidData => oidData.AssetId == assetId)
            .Select(oidData => oidData.TargetId)
            .Distinct()
            .ToList();
    }

    public void DeleteOidDataByAssetIdAndTargetIds(int assetId, List<int> oidTargetIds, IDbContext context)
    {
        using var cm = new ContextManager(DbContextFactory, context);

        // ExecuteDelete issues the delete directly in the database without loading entities, so
        // the change tracker does not see the removal.
        GetDbSet(cm.Context).Where(x => x.AssetId == assetId && oidTargetIds.Contains(x.TargetId)).ExecuteDelete();
    }
}
