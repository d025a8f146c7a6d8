using System.Security.Cryptography.X509Certificates;
using PrineMex.Utilities.BaseClasses;

namespace PrineMex.Domain.MsGraph
{
    /// <summary>
    /// An app registration for Microsoft Graph: a client secret or a certificate.
    /// </summary>
    public class MsGraphCredential
    {
        public Guid TenantId { get; set; }
        public Guid ClientId { get; set; }
        public ExchangeEnvironmentName GraphEndpoint { get; set; }
        public string ClientSecret { get; set; }
        public X509Certificate2 Certificate { get; set; }
        public string CertificateThumbprint { get; set; }
    }
}
