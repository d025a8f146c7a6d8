/*
 * Scan record for a Windows cluster and its nodes, rendered as a CLUSTER XML fragment that nests
 * each node's own output.
 */
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Text;
using Ralvorix.Echo.Client.BL.Scanning.Model;
using PrineMex.Utilities.Strings;

namespace PrineMex.Domain.WindowsCluster
{
    [ComVisible(false)]
    public class WindowsCluster : IScanResult
    {

        #region Properties
        public int Id { get; set; }
        public string Name { get; set; }
        public string Fqdn { get; set; }
        public string IpAddress { get; set; }
        /// <summary>
        /// Starts empty, so ToXml writes a cluster with no nodes instead of throwing; assigning
        /// null makes the foreach throw.
        /// </summary>
        public List<WindowsClusterNode> ClusterNodes { get; set; } = new List<WindowsClusterNode>();

        #endregion


        #region Class Methods

        /// <summary>
        /// Writes the cluster and then every node; a node written inside a node's cluster output
        /// does not write the cluster again.
        /// </summary>
        public string ToXml()
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendLine("<CLUSTER>");
            // Only the name is trimmed; Fqdn and IpAddress are encoded as given.
            sb.AppendLine("<name value=\"" + MyStrings.XmlEncode(MyStrings.Trim(Name)) + "\"/>");
            sb.AppendLine("<fqdn value=\"" + MyStrings.XmlEncode(Fqdn) + "\"/>");
            sb.AppendLine("<ipAddress value=\"" + MyStrings.XmlEncode(IpAddress) + "\"/>");
            foreach (WindowsClusterNode clusterNode in ClusterNodes)
            {
                // Append, not AppendLine, because node output already ends with a line break. When
                // called directly, each node finds the nesting flag unset and, if its
                // WindowsCluster is set, writes this cluster again inside itself.
                sb.Append(clusterNode.ToXml());
            }
            sb.AppendLine("</CLUSTER>");
            return sb.ToString();
        }

        public override string ToString()
        {
            string returnStr = Name;
            return returnStr;
        }

        #endregion
        
        
    }
}
