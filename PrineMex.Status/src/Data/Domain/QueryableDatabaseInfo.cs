/*
 * Receives database size and free space in megabytes from the sys.database_files query.
 */
namespace PrineMex.Status.Data.Domain
{
    public class QueryableDatabaseInfo
    {
        public int Size { get; set; }
        public int Available { get; set; }
    }
}
