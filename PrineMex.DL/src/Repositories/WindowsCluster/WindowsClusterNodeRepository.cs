/*
 * Reads and rewrites the asset links of Windows cluster nodes, with every method working on a
 * context the caller passes in. The lookup loads one node together with its cluster and asset. The
 * bulk methods first load the matching nodes with ToList and then change them one at a time,
 * calling UpdateAndSave for each node, or hand the whole set to RemoveAndSaveMultiple.
 */
namespace PrineMex.DL.Repositories.WindowsCluster;

using Extensions;
using Ralvorix.EF.Toolkit;
using PrineMex.Domain.WindowsCluster;
using PrineMex.DL.Repositories.Base;
using PrineMex.IDL.WindowsCluster;
using Microsoft.EntityFrameworkCore;

public class WindowsClusterNodeRepository : RepositoryBase<WindowsClusterNode>, IWindowsClusterNodeRepository
{
    public WindowsClusterNodeRepository(IDbContextFactory dbContextFactory)
        : base(dbContextFactory)
    {
    }

    public WindowsClusterNode GetWindowsClusterNodeByAssetId(int assetId, IDbContext context)
    {
        // AsSingleQuery makes EF Core load both includes in one joined SQL query; the result is
        // null when no node has this asset.
        return GetDbSet(context)
            .AsSingleQuery()
            .Include(x => x.WindowsCluster)
            .Include(x => x.Asset)
            .FirstOrDefault(x => x.AssetId == assetId);
    }

    public void UnlinkWindowsClusterNodesByAssetIds(List<int> assetIds, IDbContext context)
    {
        // The HasValue test skips nodes with no asset, and an empty assetIds list matches nothing,
        // so no update runs.
        var windowsClusterNodesToRemove = GetAll(context)
            .Where(x => x.AssetId.HasValue && assetIds.Contains(x.AssetId.Value))
            .ToList();

        foreach (var windowsClusterNode in windowsClusterNodesToRemove)
        {
            // Setting the asset to null detaches the node from its asset but keeps the node row.
            windowsClusterNode.AssetId = null;

            this.UpdateAndSave(windowsClusterNode, context);
        }
    }

    public void UpdateAssetId(int oldAssetId, int newAssetId, IDbContext context)
    {
        var windowsClusterNodesToUpdate = GetAll(context)
            .Where(wcn => wcn.AssetId == oldAssetId)
            .ToList();

        foreach (var windowsClusterNode in windowsClusterNodesToUpdate)
        {
            windowsClusterNode.AssetId = newAssetId;

            this.UpdateAndSave(windowsClusterNode, context);
        }
    }

    public List<int> GetWindowsClusterNodeIdsByAssetIds(List<int> assetIds, IDbContext context)
    {
        // Returns the WindowsClusterId of each matching node rather than the node's own key, so a
        // cluster with two listed nodes appears twice. The projection runs in memory after the
        // first ToList.
        return GetAll(context)
            .Where(wcn => wcn.AssetId.HasValue && assetIds.Contains(wcn.AssetId.Value))
            .ToList()
            .Select(x => x.WindowsClusterId)
            .ToList();
    }

    public void RemoveByWindowsClusterIdAndSave(int windowsClusterId, IDbContext context)
    {
        var windowsClusterNodesToRemove = GetAll(context)
            .Where(x => x.WindowsClusterId == windowsClusterId)
            .ToList();

        this.RemoveAndSaveMultiple(windowsClusterNodesToRemove, context);
    }
}
