using LS.Models;

namespace LS.DAL
{
    /// <summary>
    /// Scan ranges are stored as start and end text, each tied to a scanning server name.
    /// </summary>
    public class IpScanRangeRepository
    {
        public string GetIpScanRange(int iprangeId)
        {
            // Builds a "start-end" string. If either end is NULL, the concatenation gives NULL, so
            // the result is empty. It is null when the id doesn't exist.
            return DB.ExecuteScalar("SELECT Ipstart + '-' + Ipend AS Target FROM tsysIPScanRanges WHERE IprangeID = @IprangeId",
                DB.NewDBParameter("@IprangeId", iprangeId))?.ToString();
        }

        /// <summary>
        /// Check if ip scan range exist for the given ip range an Scan server
        /// </summary>
        /// <param name="ipStart">IP Start</param>
        /// <param name="ipEnd">IP End</param>
        /// <param name="serverName">Scanning server</param>
        /// <returns></returns>
        public bool GetIpRangeExists(string ipStart, string ipEnd, string serverName)
        {
            // An exact text match on all three values, so the same range written differently, or
            // saved for another server, does not count as existing.
            return DB.ExecuteDataset("SELECT IprangeID FROM tsysIPScanRanges WHERE Ipstart = @ipStart AND Ipend = @ipEnd AND Servername = @servername",
                DB.NewDBParameter("@ipStart", ipStart),
                DB.NewDBParameter("@ipEnd", ipEnd),
                DB.NewDBParameter("@servername", serverName)).Rows.Count > 0;
        }
    }
}
