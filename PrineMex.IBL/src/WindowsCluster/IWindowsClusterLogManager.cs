using System;
using System.Collections.Generic;
using System.Management;
using Ralvorix.EF.Toolkit;
using PrineMex.Domain;
using PrineMex.Domain.Softwares;
using PrineMex.Domain.WindowsCluster;
using PrineMex.IBL.Softwares;

namespace PrineMex.IBL.WindowsCluster
{
    /// <summary>
    /// Marked non CLS compliant, so callers written in other .NET languages may not be able to use
    /// every member.
    /// </summary>
    [CLSCompliant(false)]
    public interface IWindowsClusterLogManager
    {
        /// <summary>
        /// Scans the windows cluster logs for all nodes
        /// </summary>
        void ScanWindowsClusterLogs(
            List<SystemCredential> credentials,
            WindowsClusterNode windowsClusterNode,
            DateTime startCurrentWindowsClusterLogsScan,
            IDbContext dbContext);

        /// <summary>
        /// Saves the windows cluster log for windows cluster node.
        /// </summary>
        /// <param name="windowsClusterLogs">The windows cluster logs.</param>
        /// <param name="windowsClusterNodeAssetId">The windows cluster node asset id.</param>
        void SaveWindowsClusterLogsOfAsset(
            WindowsClusterLogScanResult windowsClusterLogs,
            int windowsClusterNodeAssetId,
            IDbContext dbContext,
            DateTime startCurrentWindowsClusterLogsScan);

        /// <summary>
        /// Returns all the cluster logs for the scanned cluster node
        /// </summary>
        List<WindowsClusterLog> GetWindowsClusterLogForWindowsClusterNodeScanned(
            int windowsClusterNodeId,
            IDbContext dbContext);

        /// <summary>
        /// Returns all the cluster logs for the cluster node as the destination
        /// </summary>
        List<WindowsClusterLog> GetWindowsClusterLogForWindowsClusterNodeDestination(
            int windowsClusterNodeId,
            IDbContext dbContext);

        /// <summary>
        /// Returns all the cluster logs for the cluster node as the source
        /// </summary>
        List<WindowsClusterLog> GetWindowsClusterLogForWindowsClusterNodeSource(
            int windowsClusterNodeId,
            IDbContext dbContext);

        /// <summary>
        /// Removes all logs for the given scan server and saves the change in one call.
        /// </summary>
        void RemoveAllAndSave(string scanServer, IDbContext context);

        /// <summary>
        /// Takes an age in days and a scan server, removes the logs for that server older than that
        /// age, and saves.
        /// </summary>
        void RemoveOlderThanAndSave(int numberOfDays, string scanServer, IDbContext context);

        /// <summary>
        /// Removes logs by cluster id and, unlike the methods that end in AndSave, does not say in
        /// its name that it saves.
        /// </summary>
        void RemoveByWindowsClusterId(int windowsClusterId, EF.Toolkit.IDbContext context);

        /// <summary>
        /// Cleans up the cluster logs linked to one Hyper-V guest id.
        /// </summary>
        void CleanupWindowsClusterLogForHyperVGuestId(int hyperVGuestId, IDbContext context);

        /// <summary>
        /// Takes a list of node ids so that logs for several nodes are removed and cleaned up in
        /// one call.
        /// </summary>
        void RemoveAndCleanupWindowsClusterLogsForWindowsClusterNodeIds(
            List<int> windowsClusterNodeIds,
            EF.Toolkit.IDbContext context);
    }
}
