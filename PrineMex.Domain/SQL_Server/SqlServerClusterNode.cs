/*
 * One node of a SqlServerCluster. It refers back to its cluster through ClusterId and Cluster. Its
 * XML holds only the name.
 */
using System.Runtime.InteropServices;
using System.Text;
using Ralvorix.Echo.Client.BL.Scanning.Model;
using PrineMex.Utilities.Strings;

namespace PrineMex.Domain.SQL_Server
{
    [ComVisible(false)]
    public class SqlServerClusterNode : IScanResult, IEntity
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public int ClusterId { get; set; }
        public SqlServerCluster Cluster { get; set; }

        /// <summary>
        /// Writes only Name, trimmed and encoded, inside CLUSTERNODE. Id and ClusterId are left out
        /// of the output.
        /// </summary>
        public string ToXml()
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendLine("<CLUSTERNODE>");
            sb.AppendLine($"<name value=\"{MyStrings.XmlEncode(MyStrings.Trim(Name))}\"/>");
            sb.AppendLine("</CLUSTERNODE>");

            var res = sb.ToString();

            return res;
        }

        public override string ToString()
        {
            // Returns Name, which may be null.
            var name = Name;

            return name;
        }
    }
}
