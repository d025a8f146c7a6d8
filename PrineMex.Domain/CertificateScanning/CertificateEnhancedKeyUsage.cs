using System.Runtime.InteropServices;

namespace PrineMex.Domain.CertificateScanning
{
    [ComVisible(false)]
    public class CertificateEnhancedKeyUsage
    {
        public long EnhancedKeyUsageId { get; set; }
        public long CertificateId { get; set; }
        public string OidName { get; set; }
        public string OidValue { get; set; }
        public DateTime LastChanged { get; set; }
    }
}
