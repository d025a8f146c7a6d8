using System.Runtime.InteropServices;

namespace PrineMex.Domain
{
    [ComVisible(false)]
    public class SystemScanQueue
    {
        public int ScanId { get; set; }
        public string ServerName { get; set; }
        public string Type { get; set; }
        public string ScanTarget { get; set; }
    }
}
