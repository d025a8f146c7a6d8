/*
 * Declares WMI lookups of SQL Server clusters, instances and services; every method takes a
 * ManagementScope with ConnectionOptions chosen by the caller, and three return SqlServer lists.
 */
using System.Collections.Generic;
using System.Management;
using PrineMex.Domain.SQL_Server;

namespace Ralvorix.Scanning.Wmi
{
    public interface IWmiSqlServerManager
    {
        SqlServerCluster GetSqlCluster(ManagementScope scope, ConnectionOptions connectionOptions);

        List<SqlServerClusterNode> GetSqlClusterNodes(ManagementScope scope, ConnectionOptions connectionOptions);

        SqlAuthenticationMode GetSqlAuthenticationMode(string instanceId, ManagementScope scope, ConnectionOptions connectionOptions);

        /// <summary>
        /// Unlike the other members, takes a _namespace and serviceName beside the scope, and
        /// returns string pairs.
        /// </summary>
        Dictionary<string, string> GetAdvancedSqlServiceData(string _namespace, string serviceName, ManagementScope scope, ConnectionOptions connectionOptions);

        List<SqlServer> ScanSqlServers(ManagementScope scope, ConnectionOptions connectionOptions);

        List<SqlServer> ScanSqlServer2000(ManagementScope scope, ConnectionOptions connectionOptions);

        List<SqlServer> ScanSqlServerInfo(ManagementScope scope, ConnectionOptions connectionOptions);
    }
}
