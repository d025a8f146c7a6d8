/*
 * Declares operations on Windows cluster nodes tied to assets. They cover scanning a cluster
 * through a WMI ManagementScope and ConnectionOptions, scanning and saving the node of an asset,
 * lookups by asset id, unlinking nodes from assets, removal by cluster id, and moving a node to a
 * new asset id.
 */
using System.Collections.Generic;
using System.DirectoryServices.AccountManagement;
using System.Management;
using PrineMex.Domain;
using PrineMex.Domain.WindowsCluster;

namespace PrineMex.IBL.WindowsCluster
{
    public interface IWindowsClusterNodeManager
    {
        void AddOrUpdateWindowsClusterNode(WindowsClusterNode windowsClusterNode, EF.Toolkit.IDbContext dbContext);

        /// <summary>
        /// Every parameter after domain is optional and defaults to null, including the cluster and
        /// the database context, so a caller may pass only the asset id, the Hyper-V flag and the
        /// domain.
        /// </summary>
        void ScanAndSaveWindowsClusterNodeOfAsset(
            int assetId,
            bool isHyperVScanningAllowed,
            string domain,
            ManagementScope scope = null,
            ConnectionOptions connectionOptions = null,
            Service.Domain.WindowsCluster.WindowsCluster clusterParameter = null,
            EF.Toolkit.IDbContext context = null);

        WindowsClusterNode GetWindowsClusterNodeByAssetId(int assetId, EF.Toolkit.IDbContext context);

        /// <summary>
        /// Returns a cluster read from a WMI scope and takes no database context.
        /// </summary>
        Service.Domain.WindowsCluster.WindowsCluster ScanWindowsCluster(ManagementScope scope, ConnectionOptions connectionOptions);

        /// <summary>
        /// Gets all the windows cluster nodes
        /// </summary>
        List<WindowsClusterNode> GetAll(EF.Toolkit.IDbContext context);
        void UnlinkWindowsClusterNodesByAssetIds(List<int> assetIds, EF.Toolkit.IDbContext context);
        /// <summary>
        /// Maps a list of asset ids to the ids of the nodes linked to them.
        /// </summary>
        List<int> GetWindowsClusterNodeIdsByAssetIds(List<int> assetIds, EF.Toolkit.IDbContext context);
        void RemoveByWindowsClusterIdAndSave(int windowsClusterId, EF.Toolkit.IDbContext context);

        /// <summary>
        /// Updates the asset id of a node
        /// </summary>
        void UpdateAssetId(int oldAssetId, int newAssetId, EF.Toolkit.IDbContext context);
    }
}
