using System.Runtime.InteropServices;

namespace PrineMex.Domain
{
    [ComVisible(false)]
    public class SystemLastCloudSyncDates
    {
        public int Id { get; set; }
        public DateTime? LastScanSyncDate { get; set; }
    }
}
