namespace PrineMex.Domain.Scanning
{
    public partial class ScanningAsset
    {
        /// <summary>The web servers the device answered on (the special-hardware checks read their certificates).</summary>
        public List<HttpData> HttpData { get; set; } = new List<HttpData>();
    }

    /// <summary>
    /// One web server a device answered on while it was scanned: its port, Server header, page title and the issuers
    /// and subjects of its HTTPS certificate chain (the recognition's HTTP fingerprint, SA HttpInfo, holds the same).
    /// </summary>
    public class HttpData
    {
        public int Port { get; set; }
        public string HttpServer { get; set; }
        public string HttpTitle { get; set; }
        public List<string> HttpsCertificateIssuers { get; set; } = new List<string>();
        public List<string> HttpsCertificateSubjects { get; set; } = new List<string>();
    }
}
