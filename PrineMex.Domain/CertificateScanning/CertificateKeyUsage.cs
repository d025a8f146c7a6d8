using System.Runtime.InteropServices;

namespace PrineMex.Domain.CertificateScanning
{
    [ComVisible(false)]
    public class CertificateKeyUsage
    {
        public long KeyUsageId { get; set; }
        public long CertificateId { get; set; }
        public int KeyUsageTypeId { get; set; }
        public DateTime LastChanged { get; set; }
        public string KeyUsageType { get; set; }
    }
}
