/*
 * Names a SQL Server cluster and lists its nodes, starting with an empty list.
 */
using System.Collections.Generic;

namespace LS.Models.SQL_Server
{
    public class SqlServerCluster
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public List<SqlServerClusterNode> ClusterNodes { get; set; } = new List<SqlServerClusterNode>();
    }
}
