/*
 * Counts and lists rows of tsysCurrentScans: ScanType 2 and 4 count as processing, and 1 and 3
 * count as queued.
 */
using System.Collections.Generic;
using LS.Models;

namespace LS.DAL
{
    public class CurrentScanRepository
    {
        internal int GetTotalScansProcessing()
        {
            //result is in a datatable
            var result = DB.ExecuteDataset("SELECT Count(*) as totalCount FROM tsysCurrentScans  WHERE (scantype=2 OR scantype=4)");
            return (int)result.Rows[0][0];
        }

        internal int GetTotalScanQueue()
        {
            var result = DB.ExecuteDataset("SELECT Count(*) as totalCount FROM tsysCurrentScans  WHERE (scantype=1 OR scantype=3)");
            return (int)result.Rows[0][0];
        }

        internal List<CurrentScan> GetCurrentScans(int top = 0)
        {
            // A top of 0 or less drops TOP and returns every row; top = 5 gives "SELECT TOP 5 *".
            // Ascending ScanType puts type 2 before type 4.
            return Utils.DataTableToList<CurrentScan>(DB.ExecuteDataset("SELECT " + (top > 0 ? "TOP " + top : "") + @" * FROM tsysCurrentScans  WHERE (ScanType = 4 OR ScanType = 2) ORDER By ScanType asc"));
        }
    }
}
