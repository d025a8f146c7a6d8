/*
 * Declares SQL Server instance handling for assets: add-or-update, lookup by service name or
 * cluster name, and removal by asset id. It also covers a WMI-based scan taking a ManagementScope
 * and ConnectionOptions, and list or single saves.
 */
using Ralvorix.EF.Toolkit;
using PrineMex.Domain.SQL_Server;
using System.Collections.Generic;
using System.Management;

namespace PrineMex.IBL
{
    public interface ISqlServerManager
    {
        void AddOrUpdateSqlServer(SqlServer sqlInstance, IDbContext dbContext);
        SqlServer GetSqlServerByServiceName(string sqlServerServiceName, IDbContext dbContext);
        void RemoveSqlServersByAssetId(int assetId, IDbContext dbContext);
        SqlServerCluster GetSqlClusterByName(string clusterName, IDbContext dbContext);
        void ScanSqlServersOfAsset(int assetId, bool isSqlServerScanningAllowed, ManagementScope scope, ConnectionOptions connectionOptions, IDbContext context = null);

        /// <summary>
        /// Both save forms default the scanning-allowed flag to true and the context to null, so
        /// callers that omit them get scanning allowed.
        /// </summary>
        void SaveSqlServers(List<SqlServer> sqlServers, int assetId, bool isSqlServerScanningAllowed = true, IDbContext context = null);
        void SaveSqlServer(SqlServer sqlServer, int assetId, bool isSqlServerScanningAllowed = true, IDbContext context = null);
        /// <summary>
        /// Takes and returns a SqlServer, so its result can be handed straight to SaveSqlServer.
        /// </summary>
        SqlServer ReduceSqlServerInfo(SqlServer sqlServer);
    }
}
