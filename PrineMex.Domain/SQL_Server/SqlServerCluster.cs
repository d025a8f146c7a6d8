/*
 * A SQL Server failover cluster and its nodes. ToXml writes a CLUSTER element with the trimmed,
 * encoded name, followed by each node's own CLUSTERNODE fragment. SqlServer.ToXml nests it inside
 * the server.
 */
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Text;
using Ralvorix.Echo.Client.BL.Scanning.Model;
using PrineMex.Utilities.Strings;

namespace PrineMex.Domain.SQL_Server
{
    [ComVisible(false)]
    public class SqlServerCluster : IScanResult, IEntity
    {
        /// <summary>
        /// Starts empty so ToXml can loop over it without a null check.
        /// </summary>
        public List<SqlServerClusterNode> ClusterNodes { get; set; } = new List<SqlServerClusterNode>();
        public int Id { get; set; }
        public string Name { get; set; }

        public string ToXml()
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendLine("<CLUSTER>");
            sb.AppendLine($"<name value=\"{MyStrings.XmlEncode(MyStrings.Trim(Name))}\"/>");

            foreach (var clusterNode in ClusterNodes)
                sb.Append(clusterNode.ToXml());

            sb.AppendLine("</CLUSTER>");

            return sb.ToString();
        }

        public override string ToString()
        {
            // Returns Name, which may be null.
            var name = Name;

            return name;
        }
    }
}
