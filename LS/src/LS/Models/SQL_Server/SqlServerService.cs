/*
 * One service of a SQL Server instance, with nullable state and startup type.
 */
namespace LS.Models.SQL_Server
{
    public class SqlServerService
    {
        public int Id { get; set; }
        public long SqlServerId { get; set; }
        public State? State { get; set; }
        public StartupType? StartupType { get; set; }
        public string Name { get; set; }
    }
}
