/*
 * Describes one SQL Server instance found on an asset: install paths, version and edition details,
 * service and instance names, clustering, and its databases and services. The database and service
 * lists start empty, so callers can add to them without a null check; Cluster has no default.
 */
using System;
using System.Collections.Generic;

namespace LS.Models.SQL_Server
{
    public class SqlServer
    {
        /// <summary>
        /// Long key; SqlServerDatabase and SqlServerService refer back to it through their own
        /// SqlServerId.
        /// </summary>
        public long SqlServerId { get; set; }
        public int AssetId { get; set; }
        public int? ClusterId { get; set; }
        public string DataPath { get; set; }
        public string FileVersion { get; set; }
        public string InstallPath { get; set; }
        public int? IsWow64 { get; set; }
        public int? Language { get; set; }
        public string LanguageName { get; set; }
        public string SkuName { get; set; }
        public int? SpLevel { get; set; }
        public string Version { get; set; }
        public string DisplayVersion { get; set; }
        public DateTime LastChanged { get; set; }
        public string ServiceName { get; set; }
        public int Authentication { get; set; }
        public bool IsClustered { get; set; }
        public string InstanceId { get; set; }
        public string InstanceName { get; set; }
        public List<SqlServerDatabase> Databases { get; set; } = new List<SqlServerDatabase>();
        public List<SqlServerService> Services { get; set; } = new List<SqlServerService>();
        public SqlServerCluster Cluster { get; set; }
    }
}
