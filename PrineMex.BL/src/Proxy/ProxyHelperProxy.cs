/*
 * Turns the proxy columns of a cached server row into a ClientProxySettings and, for an
 * HttpWebRequest, into a WebProxy with a timeout. GetProxySettings returns null when the row is
 * null, proxying is off, or the name or port is unusable. Otherwise it attaches a credential,
 * which is built only when proxy auth is enabled and both the login and the decoded password are
 * non-blank. InitProxyForRequest builds on GetProxySettings and leaves the request untouched when
 * that returns null.
 */
using System;
using System.Net;
using PrineMex.IBL.DatabaseCache;
using PrineMex.Utilities.Encryption;
using PrineMex.Utilities.HttpClient;
using PrineMex.Utilities.URI;

namespace PrineMex.BL.Proxy
{
    public class ProxyHelperProxy : IProxyHelperProxy
    {

        /// <summary>
        /// Init a request to add proxy if necessary
        /// </summary>
        /// <param name="req"></param>
        /// <param name="server"></param>
        /// <param name="passwordEncoder"></param>
        public void InitProxyForRequest(HttpWebRequest req, ITsysASServersCachedRow server, PasswordEncoder passwordEncoder)
        {
            ClientProxySettings proxySettings = GetProxySettings(server, passwordEncoder);

            if (proxySettings == null)
                return;

            // The URL is rewritten by UriHelper before it is joined with the port below. The Uri
            // constructor throws if the combined string is not a valid absolute URI.
            proxySettings.Url = UriHelper.SetValidProtocolToUrl(proxySettings.Url, true);

            var newWebProxyInfo = new WebProxy();
            newWebProxyInfo.Address = new Uri($"{proxySettings.Url!}:{proxySettings.Port}");
            // The credential may be null when auth is off or incomplete, in which case the proxy
            // carries no credentials.
            newWebProxyInfo.Credentials = proxySettings.Credential;
            WebProxy webProxy = newWebProxyInfo;

            req.Proxy = webProxy;
            // req.Proxy was just set to a new WebProxy, so the first branch is taken. ProxyTimeout
            // is multiplied as seconds into milliseconds, so 30 becomes 30000.
            req.Timeout = req.Proxy != null
                ? server.ProxyTimeout * 1000
                : 20000;
        }

        /// <summary>
        /// Update credentials information from an Asset Server Table
        /// </summary>
        /// <param name="server">server</param>
        /// <param name="passwordEncoder">PasswordEncoder</param>
        /// <returns>Proxy Settings</returns>
        public ClientProxySettings GetProxySettings(ITsysASServersCachedRow server, PasswordEncoder passwordEncoder)
        {
            // A null row and a row with EnableProxy off both mean no proxy, and the caller's
            // request is left unchanged.
            if (server == null || !server.EnableProxy)
                return null;

            var proxyName = server.ProxyName;
            var proxyPort = server.ProxyPort;

            if (IsNameOrPortInvalid(proxyName, proxyPort))
                return null;

            var networkCredential = GetNetworkCredential(server, passwordEncoder);

            return new ClientProxySettings(proxyName, proxyPort)
                {
                    Credential = networkCredential
                };
        }

        private static bool IsNameOrPortInvalid(string proxyName, int proxyPort)
        {
            // A blank name or a port of zero or less disables the proxy completely, even when
            // EnableProxy is set.
            return string.IsNullOrWhiteSpace(proxyName)
                   || proxyPort <= 0;
        }

        /// <summary>
        /// Exceptions are assumed to be a wrong passphrase
        /// </summary>
        /// <returns>null if decodes to null or whitespace</returns>
        private static NetworkCredential GetNetworkCredential(ITsysASServersCachedRow server, PasswordEncoder passwordEncoder)
        {
            var plainPassword = TryGetPasswordFromServerData(server, passwordEncoder);

            return GetNetworkCredential(server, plainPassword);
        }

        private static NetworkCredential GetNetworkCredential(ITsysASServersCachedRow server, string plainPassword)
        {
            // A credential needs EnableProxyAuth, a non-blank login and a non-blank password. A
            // failed decode yields a null password and therefore no credential instead of an
            // exception. ProxyDomain is passed through as it is, even if blank.
            var datIsSet = DatIsSet(server);

            bool valuesAreSetCorrectly =
                !string.IsNullOrWhiteSpace(server.ProxyLogin)
                && !string.IsNullOrWhiteSpace(plainPassword);

            if (!(datIsSet && valuesAreSetCorrectly))
                return null;

            return new NetworkCredential(
                server.ProxyLogin,
                plainPassword,
                server.ProxyDomain);
        }

        private static string TryGetPasswordFromServerData(ITsysASServersCachedRow server, PasswordEncoder passwordEncoder)
        {
            var plainPassword = string.Empty;

            // When auth is off, the encoder is never called and an empty string is returned.
            if (!DatIsSet(server))
                return plainPassword;

            try
            {
                plainPassword = passwordEncoder.DecodePassword(server.ProxyPassword, server.ProxyPasswordEncryptionKeyHash);
            }
            catch
            {
                // Any decode exception is swallowed and turned into null, which the credential
                // check treats the same as a blank password.
                plainPassword = null;
            }

            return plainPassword;
        }

        private static bool DatIsSet(ITsysASServersCachedRow row)
        {
            return row.EnableProxyAuth;
        }
    }
}
