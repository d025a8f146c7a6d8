/*
 * Holds one IP range to scan, given by its start and end address strings and a server name.
 */
using System.Runtime.InteropServices;

namespace PrineMex.Domain {
    [ComVisible(false)]
    public class IpScanRange {
        public int IpRangeId { get; set; }
        public string Ipstart { get; set; }
        public string Ipend { get; set; }
        public string Servername { get; set; }
    }

}
