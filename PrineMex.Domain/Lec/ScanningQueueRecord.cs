using System.Runtime.InteropServices;

namespace PrineMex.Domain.Lec
{
    [ComVisible(false)]
    public class ScanningQueueRecord
    {
        public int Id { get; set; }
        public string Target { get; set; }
        public string ScanServer { get; set; }
        public int Priority { get; set; }
        public int ScanType { get; set; }
        public string IpAddress { get; set; }
    }
}
