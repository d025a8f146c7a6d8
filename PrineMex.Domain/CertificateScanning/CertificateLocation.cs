using System.Runtime.InteropServices;

namespace PrineMex.Domain.CertificateScanning
{
    [ComVisible(false)]
    public class CertificateLocation
    {
        public long CertificateLocationId { get; set; }
        public int AssetId { get; set; }
        public string Store { get; set; }
        public string Folder { get; set; }
        public long CertificateId { get; set; }
        public DateTime LastChanged { get; set; }
        public Certificate Certificate { get; set; }
    }
}
