/*
 * Reads the certificate thumbprint of an HTTPS server by opening a request and capturing the
 * certificate inside the validation callback. Get builds the URL, hooks ValidateServerCertficate,
 * sends the request and returns whatever the callback stored in the shared field.
 */
using System;
using System.Net;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;

namespace GarraLia.VMwareLib
{
    class Thumbprint
    {
        private string _thumbprint;

        public string Get(string host, int port)
        {
            HttpWebRequest webRequest = null;
            try
            {
                var url = new UriBuilder("https", host, port).Uri;
                // close any existing session with destination server to flush obsolete certificates
                ServicePointManager.FindServicePoint(url)?.CloseConnectionGroup(null);
                webRequest = (HttpWebRequest) WebRequest.Create(url);
                // The callback runs during the TLS handshake, before any response, so the
                // thumbprint is captured even when the request later fails.
                webRequest.ServerCertificateValidationCallback += ValidateServerCertficate;
                webRequest.GetResponse().Close();
            }
            catch
            {
                // exceptions due to unknown error codes can occur and they must be ignored
            }
            finally
            {
                if (webRequest?.ServerCertificateValidationCallback != null)
                {
                    webRequest.ServerCertificateValidationCallback -= ValidateServerCertficate;
                }
            }

            // Stays null if no handshake happened; on a reused instance it may still hold an
            // earlier host's value.
            return _thumbprint;
        }

        private bool ValidateServerCertficate(object sender, X509Certificate cert, X509Chain chain, SslPolicyErrors sslPolicyErrors)
        {
            // Hash bytes become colon-separated hex pairs, e.g. bytes AB 01 give "AB:01".
            _thumbprint = BitConverter.ToString(cert.GetCertHash()).Replace("-", ":");
            return sslPolicyErrors == SslPolicyErrors.None;
        }
    }
}
