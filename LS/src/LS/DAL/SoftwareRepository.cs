using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using LS.Models;
using LS.Models.SQL_Server;

namespace LS.DAL
{
    /// <summary>
    /// Reads the database server instances found on scanned assets, together with their databases,
    /// services, clusters and cluster nodes.
    /// </summary>
    public class SoftwareRepository
    {
        /// <summary>
        ///  Return all SqlServers linked to an asset
        /// </summary>
        /// <param name="assetId">The Id of the asset</param>
        /// <returns>List of SqlServer</returns>
        internal List<SqlServer> GetSqlServersForAsset(int assetId)
        {
            // The LEFT JOIN keeps servers whose language code has no tblLanguages row, with a null
            // LanguageName. Ordering by sqlServerId keeps the output order stable.
            DataTable dt = DB.ExecuteDataset(@"SELECT tblSqlServers.*, tblLanguages.Language AS LanguageName FROM tblSqlServers
                                        LEFT OUTER JOIN tblLanguages ON tblLanguages.LanguageCode = tblSqlServers.language
                                        WHERE AssetID = @AssetID ORDER BY sqlServerId", DB.NewDBParameter("@AssetID", assetId));
            // A null table gives null, not an empty list.
            if (dt == null) return null;

            return Utils.DataTableToList<SqlServer>(dt);
        }

        /// <summary>
        /// Given a sql server id, return all databases
        /// </summary>
        /// <param name="sqlServerId">The id of the sql server in tblSqlServers</param>
        internal List<SqlServerDatabase> GetDatabasesForSqlServer(long sqlServerId)
        {
            // Returns every database of the server instance, with no ordering.
            DataTable dt = DB.ExecuteDataset(@"SELECT * FROM tblSqlDatabases WHERE sqlServerId = @sqlServerId"
            , DB.NewDBParameter("@sqlServerId", sqlServerId));
            if (dt == null) return null;

            return Utils.DataTableToList<SqlServerDatabase>(dt);
        }

        /// <summary>
        /// Return all SQL server sevices based on the sqlServerId
        /// </summary>
        /// <param name="sqlServerId">The sqlServerId of the server to find services for</param>
        internal List<SqlServerService> GetServicesForSqlServer(long sqlServerId)
        {
            // Services are mapped by hand rather than through DataTableToList so that empty State
            // and StartupType values can be skipped.
            DataTable dt = DB.ExecuteDataset("SELECT * FROM tblSqlServerService WHERE SqlServerId = @SqlServerId", DB.NewDBParameter("@SqlServerId", sqlServerId));
            // No rows gives an empty list, unlike the other methods here, which return null for a
            // null table.
            if (dt == null || dt.Rows.Count <= 0) return new List<SqlServerService>();

            var services = new List<SqlServerService>();
            foreach (DataRow row in dt.Rows)
            {
                // The casts expect an int Id and a bigint SqlServerId column. Any other column
                // type throws InvalidCastException.
                var service = new SqlServerService
                {
                    Id = (int)row["Id"],
                    SqlServerId = (long)row["SqlServerId"],
                    Name = row["Name"].ToString(),
                };
                // State stays at its default when the column is null or blank. Otherwise the
                // stored value is unboxed as the State enum, which requires the column's type to
                // match the enum's underlying type.
                if (!string.IsNullOrWhiteSpace(row["State"]?.ToString())) service.State = (LS.Models.SQL_Server.State)row["State"];
                // StartupType follows the same rule as State.
                if (!string.IsNullOrWhiteSpace(row["StartupType"]?.ToString())) service.StartupType = (StartupType)row["StartupType"];
                services.Add(service);
            }

            return services;
        }


        /// <summary>
        /// Given a sql server id get the cluster it's part of
        /// </summary>
        /// <param name="sqlServerId">The id of the sql server in tblSqlServers</param>
        /// <returns>SqlServerCluster</returns>
        internal SqlServerCluster GetClusterForSqlServer(long sqlServerId)
        {
            // The INNER JOIN gives no row when the server has no ClusterId or the cluster row is
            // missing.
            var dt = DB.ExecuteDataset(@"SELECT tblSqlServerCluster.* FROM tblSqlServers
                                        INNER JOIN tblSqlServerCluster ON tblSqlServers.ClusterId = tblSqlServerCluster.Id 
                                        WHERE tblSqlServers.sqlServerId = @sqlServerId", DB.NewDBParameter("@sqlServerId", sqlServerId));
            if (dt == null) return null;
            // Only the first matching cluster row is used.
            var row = dt.AsEnumerable().FirstOrDefault();
            // Null means the server belongs to no cluster.
            if (row == null) return null;

            var clusterItem = Utils.DataRowToObject<SqlServerCluster>(row);

            return clusterItem;
        }

        /// <summary>
        /// Get all cluster nodes for a master
        /// </summary>
        /// <param name="clusterId">The Id of the cluster master configuration</param>
        public List<SqlServerClusterNode> GetClusterNodesForSqlCluster(int clusterId, string domain)
        {
            // Node names are matched to assets by AssetName within the given domain. The LEFT JOIN
            // keeps nodes with no matching asset, with a null LinkedAssetId. An asset name that
            // appears twice in the domain duplicates the node.
            var dt = DB.ExecuteDataset(@"SELECT tblSqlServerClusterNode.Id, tblSqlServerClusterNode.Name,	tblSqlServerClusterNode.ClusterId, tblAssets.AssetID AS LinkedAssetId
                                        FROM tblSqlServerClusterNode
	                                    LEFT JOIN tblAssets ON tblSqlServerClusterNode.Name = tblAssets.AssetName AND tblAssets.Domain = @Domain
                                        WHERE tblSqlServerClusterNode.ClusterId = @ClusterId", DB.NewDBParameter("@ClusterId", clusterId), DB.NewDBParameter("@Domain", domain));

            // A null table gives null, not an empty list.
            if (dt == null) return null;

            return Utils.DataTableToList< SqlServerClusterNode>(dt);
        }
    }
}
