/*
 * One node of a cluster, optionally linked to an asset by id.
 */
namespace LS.Models.SQL_Server
{
    public class SqlServerClusterNode
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public int ClusterId { get; set; }
        public int? LinkedAssetId { get; set; }
    }
}
