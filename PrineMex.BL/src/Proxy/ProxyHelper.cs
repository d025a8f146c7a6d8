using System.Net;
using PrineMex.IBL.DatabaseCache;
using PrineMex.Utilities.Encryption;

namespace PrineMex.BL.Proxy
{
    /// <summary>
    /// This class is a helper for HttpWebRequest
    /// </summary>
    public static class ProxyHelper {

        /// <summary>
        /// Public and mutable so the static helper can be redirected to another implementation;
        /// every call below goes through whatever is assigned here.
        /// </summary>
        public static IProxyHelperProxy Proxy = new ProxyHelperProxy();

        /// <summary>
        /// Init a request to add proxy if necessary
        /// </summary>
        /// <param name="req"></param>
        /// <param name="server"></param>
        /// <param name="passwordEncoder"></param>
        public static void InitProxyForRequest(this HttpWebRequest req, ITsysASServersCachedRow server, PasswordEncoder passwordEncoder) {
            // Leaves the request unchanged when no usable proxy is configured.
            Proxy.InitProxyForRequest(req, server, passwordEncoder);
        }

        /// <summary>
        /// Update credentials information from an Asset Server Table
        /// </summary>
        /// <param name="server">server</param>
        /// <param name="passwordEncoder">PasswordEncoder</param>
        /// <returns>Proxy Settings</returns>
        public static PrineMex.Utilities.HttpClient.ClientProxySettings GetProxySettings(ITsysASServersCachedRow server, PasswordEncoder passwordEncoder) {
            // Returns null when the proxy is disabled or its name or port is unusable.
            return Proxy.GetProxySettings(server, passwordEncoder);
        }
    }
}
