/*
 * Holds a database's name and its data and log file sizes in kilobytes, each nullable, keyed to
 * its SQL Server's id.
 */
namespace LS.Models.SQL_Server
{
    public class SqlServerDatabase
    {
        public long SqlDatabaseId { get; set; }
        public long SqlServerId { get; set; }
        public int? DataFilesSizeKb { get; set; }
        public int? LogFilesSizeKb { get; set; }
        public int? LogFilesUsedSizeKb { get; set; }
        public string Name { get; set; }
    }
}
