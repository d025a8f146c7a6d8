/*
 * One scanned SQL Server instance with its services, databases and optional cluster. ToXml turns
 * all of it into a single SERVER element. It writes its own fields first, then asks the cluster,
 * each database and each service for their own XML fragments, in that order, and appends them.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Text;
using Ralvorix.Echo.Client.BL.Scanning.Model;
using PrineMex.Utilities.Strings;

namespace PrineMex.Domain.SQL_Server
{
    [ComVisible(false)]
    public class SqlServer : IScanResult
    {
        /// <summary>
        /// Both lists start empty so ToXml can loop over them. It would throw if a caller set
        /// either one to null.
        /// </summary>
        public List<SqlServerService> Services { get; set; } = new List<SqlServerService>();
        public List<SqlServerDatabase> Databases { get; set; } = new List<SqlServerDatabase>();
        /// <summary>
        /// Defaults to Unknown until a scan sets the mode, so the XML always carries a value.
        /// </summary>
        public SqlAuthenticationMode SqlAuthenticationMode { get; set; } = SqlAuthenticationMode.Unknown;
        public long SqlServerId { get; set; }
        public int AssetId { get; set; }
        public int? ClusterId { get; set; }
        public SqlServerCluster Cluster { get; set; }
        public string DataPath { get; set; }
        public string FileVersion { get; set; }
        public string InstallPath { get; set; }
        public int? IsWow64 { get; set; }
        public int? Language { get; set; }
        public string SkuName { get; set; }
        public int? SpLevel { get; set; }
        public string Version { get; set; }
        public string DisplayVersion { get; set; }
        public DateTime? LastChanged { get; set; }
        public string ServiceName { get; set; }
        public bool IsClustered { get; set; }
        public string InstanceId { get; set; }
        public string InstanceName { get; set; }

        /// <summary>
        /// Strings go through MyStrings.Trim and then MyStrings.XmlEncode, but DataPath,
        /// FileVersion and InstallPath only go through XmlEncode. Null nullable numbers come out as
        /// an empty attribute, for example spLevel value="". IsClustered is written as "True" or
        /// "False".
        /// </summary>
        public string ToXml()
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendLine("<SERVER>");
            sb.AppendLine($"<dataPath value=\"{MyStrings.XmlEncode(DataPath)}\"/>");
            sb.AppendLine($"<fileVersion value=\"{MyStrings.XmlEncode(FileVersion)}\"/>");
            sb.AppendLine($"<installPath value=\"{MyStrings.XmlEncode(InstallPath)}\"/>");
            sb.AppendLine($"<isWow64 value=\"{IsWow64}\"/>");
            sb.AppendLine($"<language value=\"{Language}\"/>");
            sb.AppendLine($"<skuName value=\"{MyStrings.XmlEncode(MyStrings.Trim(SkuName))}\"/>");
            sb.AppendLine($"<spLevel value=\"{SpLevel}\"/>");
            sb.AppendLine($"<version value=\"{MyStrings.XmlEncode(MyStrings.Trim(Version))}\"/>");
            sb.AppendLine($"<displayVersion value=\"{MyStrings.XmlEncode(MyStrings.Trim(DisplayVersion))}\"/>");
            sb.AppendLine($"<serviceName value=\"{MyStrings.XmlEncode(MyStrings.Trim(ServiceName))}\"/>");
            sb.AppendLine($"<isClustered value=\"{IsClustered}\"/>");
            sb.AppendLine($"<instanceId value=\"{MyStrings.XmlEncode(MyStrings.Trim(InstanceId))}\"/>");
            sb.AppendLine($"<instanceName value=\"{MyStrings.XmlEncode(MyStrings.Trim(InstanceName))}\"/>");
            // Written as the enum's integer value, not its name.
            sb.AppendLine($"<sqlAuthenticationMode value=\"{(int)SqlAuthenticationMode}\"/>");

            // The CLUSTER element appears only when a cluster is set, and it comes before the
            // DATABASE and SQLSERVERSERVICE elements.
            if (Cluster != null)
                sb.Append(Cluster.ToXml());

            foreach (var db in Databases)
                sb.Append(db.ToXml());

            foreach (var service in Services)
                sb.Append(service.ToXml());

            sb.AppendLine("</SERVER>");

            return sb.ToString();
        }

        public override string ToString()
        {
            // Falls back to InstanceId when InstanceName is null, and returns null if both are
            // null.
            var name = InstanceName ?? InstanceId;

            return name;
        }
    }
}
