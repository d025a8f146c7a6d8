using PrineMex.BL;

namespace PrineMex.Http.Configuration
{
    /// <summary>
    /// Binds the service's SSL certificate (its thumbprint in the scan configuration) to the listen port
    /// in Windows' HTTP server, which an https prefix needs before it serves requests.
    /// </summary>
    public static class PredicateHolder
    {
        public static void BindSslCertificate(IScanConfig scanConfig, int listenPort)
        {
            var ipPort = $"0.0.0.0:{listenPort}";
            try
            {
                Netsh.Run($"http delete sslcert ipport={ipPort}");
            }
            catch (InvalidOperationException)
            {
                // no certificate was bound to the port yet
            }
            Netsh.Run($"http add sslcert ipport={ipPort} certhash={scanConfig.CertificateThumbPrint} appid={{{typeof(PredicateHolder).GUID}}}");
        }
    }
}
