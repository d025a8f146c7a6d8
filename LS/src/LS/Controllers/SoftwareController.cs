/*
 * Assembles the SQL Server instances found on an asset, together with their databases, services
 * and cluster details. One repository call returns the instances; each instance then triggers
 * three more calls, plus one for cluster nodes when it has a cluster.
 */
using System;
using System.Collections.Generic;
using LS.DAL;
using LS.Models.SQL_Server;


namespace LS.Controllers
{
    using Models;
    public class SoftwareController
    {

        private readonly  SoftwareRepository _softwareRepository;

        public SoftwareController(SoftwareRepository softwareRepository)
        {
            _softwareRepository = softwareRepository ?? throw new ArgumentException(nameof(softwareRepository));
        }
        /// <summary>
        /// Treats null repository results as empty: no instances gives an empty list, and null
        /// databases or services add nothing. The cluster is assigned even when it is null, so an
        /// instance without a cluster ends with Cluster set to null. assetDomain is used only for
        /// the cluster-node lookup.
        /// </summary>
        public List<SqlServer> GetSqlServersWithSubData(int assetId, string assetDomain)
        {
            var sqlServers = _softwareRepository.GetSqlServersForAsset(assetId) ?? new List<SqlServer>();
            if (sqlServers.Count > 0)
            {
                foreach (var sqlServer in sqlServers)
                {
                    var databases = _softwareRepository.GetDatabasesForSqlServer(sqlServer.SqlServerId);
                    if (databases != null)
                        sqlServer.Databases.AddRange(databases);

                    var services = _softwareRepository.GetServicesForSqlServer(sqlServer.SqlServerId);
                    if (services != null)
                        sqlServer.Services.AddRange(services);

                    var cluster = _softwareRepository.GetClusterForSqlServer(sqlServer.SqlServerId);
                    if (cluster != null)
                    {
                        cluster.ClusterNodes = _softwareRepository.GetClusterNodesForSqlCluster(cluster.Id, assetDomain);
                    }
                    sqlServer.Cluster = cluster;
                }
            }
            return sqlServers;
        }
    }
}
