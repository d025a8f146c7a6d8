/*
 * Data access for Windows cluster nodes tied to assets. It looks a node up by asset id, unlinks
 * nodes for a list of asset ids, and replaces an old asset id with a new one. It also lists node
 * ids for asset ids and removes a cluster's nodes with a save.
 */
using System.Collections.Generic;
using PrineMex.Domain.WindowsCluster;
using PrineMex.IDL.Base;
using Ralvorix.EF.Toolkit;

namespace PrineMex.IDL.WindowsCluster
{
    public interface IWindowsClusterNodeRepository : IRepositoryBase<WindowsClusterNode>
    {
        WindowsClusterNode GetWindowsClusterNodeByAssetId(int assetId, IDbContext context);
        void UnlinkWindowsClusterNodesByAssetIds(List<int> assetIds, IDbContext context);
        void UpdateAssetId(int oldAssetId, int newAssetId, IDbContext context);
        List<int> GetWindowsClusterNodeIdsByAssetIds(List<int> assetIds, IDbContext context);
        void RemoveByWindowsClusterIdAndSave(int windowsClusterId, IDbContext context);
    }
}
