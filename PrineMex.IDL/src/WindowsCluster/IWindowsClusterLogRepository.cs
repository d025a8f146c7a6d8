/*
 * Data access for Windows cluster log entries. It gets the last scan date for a cluster and
 * scanned node, and the latest log for an event message id. It lists a node's logs by its scanned,
 * source or destination role and compares two logs for existence. It removes or cleans up logs by
 * cluster, by Hyper-V guest, or by a list of node ids.
 */
using System;
using System.Collections.Generic;
using PrineMex.Domain.WindowsCluster;
using PrineMex.IDL.Base;
using Ralvorix.EF.Toolkit;

namespace PrineMex.IDL.WindowsCluster
{
    public interface IWindowsClusterLogRepository : IRepositoryBase<WindowsClusterLog>
    {
        /// <summary>
        /// The return type is nullable, so callers must handle a null result.
        /// </summary>
        DateTime? GetLastScanDateByWindowsClusterIdAndNodeScannedId(int windowsClusterId, int windowsClusterNodeScannedId, IDbContext context);
        WindowsClusterLog GetLastWindowsClusterLogByEventMessageId(int eventMessageid, IDbContext context);
        List<WindowsClusterLog> GetWindowsClusterLogForWindowsClusterNodeScanned(int windowsClusterNodeId, IDbContext context);
        List<WindowsClusterLog> GetWindowsClusterLogForWindowsClusterNodeDestination(int windowsClusterNodeId, IDbContext context);
        List<WindowsClusterLog> GetWindowsClusterLogForWindowsClusterNodeSource(int windowsClusterNodeId, IDbContext context);
        bool WindowsClusterLogExists(WindowsClusterLog windowsClusterLog, WindowsClusterLog windowsClusterLogToCompare, IDbContext context);
        void RemoveByWindowsClusterId(int windowsClusterId, IDbContext context);
        void CleanupWindowsClusterLogForHyperVGuestId(int hyperVGuestId, IDbContext context);
        void RemoveAndCleanupWindowsClusterLogs(List<int> windowsClusterNodeIds, IDbContext context);
    }
}
