using System.Runtime.InteropServices;
using PrineMex.Domain.ScanningTargets;

namespace PrineMex.Domain.ScanningTargetCredentials
{
    [ComVisible(false)]
    public class IpRangeScanningTargetCredential : ICloud
    {
        public long Id { get; set; }
        public int Priority { get; set; }
        public int ScanningTargetId { get; set; }
        public int CredId { get; set; }
        public string CloudId { get; set; }
        public IpRangeScanningTarget IpRangeScanningTarget { get; set; }
        public SystemCredential IpRangeScanningCredential { get; set; }
    }
}
