/*
 * Reads scan server rows from tsysAsServers, either as a list or one by server name.
 */
using LS.Models;
using System.Collections.Generic;

namespace LS.DAL
{
    public partial class ScanServerRepository
    {
        public ScanServerRepository()
        {
            
        }

        public List<ScanServer> GetScanServers(int top = 0)
        {
            // A top of 5 gives "SELECT TOP 5  * FROM tsysAsServers"; zero or a negative value
            // omits TOP and returns all rows.
            var query = "SELECT " + (top > 0 ? "TOP " + top : "") + "  * FROM tsysAsServers";

            return DB.ExecuteDataset(query).DataTableToList<ScanServer>();
        }

        public ScanServer GetScanServer(string scanServer)
        {
            const string query = "SELECT * FROM tsysAsServers WHERE serverName = @serverName";

            var dt = DB.ExecuteDataset(query, DB.NewDBParameter("@serverName", scanServer) );

            // An unknown name returns null; when several rows match, only the first mapped one is
            // returned.
            if (dt.Rows.Count == 0) {
                return null;
            }

            return dt.DataTableToList<ScanServer>()[0];
        }
    }
}
