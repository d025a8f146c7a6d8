/*
 * Scan record for one member node of a Windows cluster. It links an optional asset and the cluster
 * log lists in which this node is the scanned, source or destination node. Its XML output nests
 * the owning cluster once, using a per-thread flag so that the cluster's own nodes do not nest it
 * again, and then writes each log list.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Text;
using Ralvorix.Echo.Client.BL.Scanning.Model;

namespace PrineMex.Domain.WindowsCluster
{
    [ComVisible(false)]
    public class WindowsClusterNode : IScanResult
    {

        #region Properties
        
        public int Id { get; set; }
        public int WindowsClusterId { get; set; }
        public int? AssetId { get; set; }
        public Asset Asset { get; set; }
        public WindowsCluster WindowsCluster { get; set; }
        public DateTime LastChanged { get; set; }
        /// <summary>
        /// A null list leaves its XML section out entirely, while an empty list writes an empty
        /// wrapper element.
        /// </summary>
        public List<WindowsClusterLog> WindowsClusterNodeScannedClusterLogs { get; set; }
        public List<WindowsClusterLog> WindowsClusterNodeSourceClusterLogs { get; set; }
        public List<WindowsClusterLog> WindowsClusterNodeDestinationClusterLogs { get; set; }

        #endregion

        /// <summary>
        /// ThreadStatic gives each thread its own flag, so serializations running on different
        /// threads do not suppress each other's cluster output.
        /// </summary>
        [ThreadStatic]
        private static bool _writingClusterXml;

        #region Class Methods
        /// <summary>
        /// Example: a cluster with nodes A and B. Calling A.ToXml writes A's CLUSTERNODE, then the
        /// cluster with A and B inside it (neither repeating the cluster), then A's logs. Calling
        /// the cluster's ToXml directly instead gives each node whose WindowsCluster is set a full
        /// copy of the cluster with both nodes, so output grows with the square of the node count.
        /// </summary>
        public string ToXml()
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendLine("<CLUSTERNODE>");
            if (WindowsCluster != null && !_writingClusterXml)
            {
                // Cluster output nests its own nodes; while it is written, no node writes the
                // cluster again, so the nesting ends there.
                _writingClusterXml = true;
                try
                {
                    sb.Append(WindowsCluster.ToXml());
                }
                finally
                {
                    // Reset in finally, so an exception does not leave the flag set and drop
                    // cluster output from later calls on this thread.
                    _writingClusterXml = false;
                }
            }
            if (WindowsClusterNodeScannedClusterLogs != null)
            {
                sb.AppendLine("<CLUSTERNODECLUSTERLOGS>");
                foreach (WindowsClusterLog clusterLog in WindowsClusterNodeScannedClusterLogs)
                {
                    sb.Append(clusterLog.ToXml());
                }
                sb.AppendLine("</CLUSTERNODECLUSTERLOGS>");
            }
            if (WindowsClusterNodeSourceClusterLogs != null)
            {
                sb.AppendLine("<CLUSTERNODESOURCECLUSTERLOGS>");
                foreach (WindowsClusterLog clusterLog in WindowsClusterNodeSourceClusterLogs)
                {
                    sb.Append(clusterLog.ToXml());
                }
                sb.AppendLine("</CLUSTERNODESOURCECLUSTERLOGS>");
            }
            if (WindowsClusterNodeDestinationClusterLogs != null)
            {
                sb.AppendLine("<CLUSTERNODEDESTINATIONCLUSTERLOGS>");
                foreach (WindowsClusterLog clusterLog in WindowsClusterNodeDestinationClusterLogs)
                {
                    sb.Append(clusterLog.ToXml());
                }
                sb.AppendLine("</CLUSTERNODEDESTINATIONCLUSTERLOGS>");
            }
            sb.AppendLine("</CLUSTERNODE>");
            return sb.ToString();
        }

        /// <summary>
        /// Always returns empty text.
        /// </summary>
        public override string ToString()
        {
            string returnStr = "";
            return returnStr;
        }

        #endregion


        /// <summary>
        /// Set separately from Asset and not derived from it.
        /// </summary>
        public string AssetName { get; set; }
    }
}
