using System.Runtime.InteropServices;

namespace PrineMex.Domain.CertificateScanning
{
    [ComVisible(false)]
    public class Certificate
    {
        public long CertificateId { get; set; }
        public string Thumbprint { get; set; }
        public string Serial { get; set; }
        public string Subject { get; set; }
        public string SubjectName { get; set; }
        public string SubjectAlternativeName { get; set; }
        public string Issuer { get; set; }
        public string IssuerName { get; set; }
        public string FriendlyName { get; set; }
        public DateTime StartDate { get; set; }
        public DateTime ExpirationDate { get; set; }
        public bool IsArchived { get; set; }
        public bool HasPrivateKey { get; set; }
        public string Version { get; set; }
        public string SignatureAlgorithm { get; set; }
        public string DnsNameList { get; set; }
        public string Template { get; set; }
        public DateTime LastChanged { get; set; }
        public List<CertificateLocation> Locations { get; set; } = new List<CertificateLocation>();
        public List<CertificateKeyUsage> KeyUsages { get; set; } = new List<CertificateKeyUsage>();
        public List<CertificateEnhancedKeyUsage> EnhancedKeyUsages { get; set; } = new List<CertificateEnhancedKeyUsage>();
    }
}
