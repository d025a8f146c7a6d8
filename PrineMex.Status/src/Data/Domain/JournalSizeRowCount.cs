/*
 * Carries one table's total size and row count from a catalog query.
 */
namespace PrineMex.Status.Data.Domain
{
    public class JournalSizeRowCount
    {
        public decimal TotalSize { get; set; }
        public long RowsCount { get; set; }
    }
}
