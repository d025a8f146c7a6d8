/*
 * Sends single HTTP GET or JSON POST requests and returns the response body as text. Each call
 * builds its own handler and client and applies the proxy from ProxyHelper for this server when
 * one is configured. Both are disposed once the body has been read.
 */
using System;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using PrineMex.BL.Proxy;
using PrineMex.Logging;
using PrineMex.Utilities.HttpClient;

namespace PrineMex.BL.Helper;

public class WebRequestHelperProxy : IWebRequestHelperProxy
{
    #region Constructors

    public WebRequestHelperProxy()
    {
    }
    #endregion Constructors

    #region Methods

    public async Task<string> SendPostRequestAsync(IScanConfig scanConfig, string url, string jsonString)
    {
        using (var handler = new HttpClientHandler())
        {
            var proxySettings = ProxyHelper.GetProxySettings(scanConfig.TsysAsServersCache.ThisServer, scanConfig.CredentialEncryption);
            // When no proxy settings come back, the handler keeps its default proxy behaviour.
            if (proxySettings != null)
            {
                handler.Proxy = proxySettings.GenerateWebProxy();
                handler.UseProxy = true;
            }

            using (var client = new System.Net.Http.HttpClient(handler))
            {
                var content = new StringContent(jsonString, Encoding.UTF8, "application/json");
                // The status code is not checked, so an error response body is returned as an
                // ordinary string.
                var response = await client.PostAsync(url, content);
                var responseContent = response.Content;

                return await responseContent.ReadAsStringAsync();
            }
        }
    }

    public async Task<string> SendGetRequestAsync(IScanConfig scanConfig, string url, WebHeaderCollection? headers = null)
    {
        using (var handler = new HttpClientHandler())
        {
            var proxySettings = ProxyHelper.GetProxySettings(scanConfig.TsysAsServersCache.ThisServer, scanConfig.CredentialEncryption);
            if (proxySettings != null)
            {
                handler.Proxy = proxySettings.GenerateWebProxy();
                handler.UseProxy = true;
            }
            using (var client = new System.Net.Http.HttpClient(handler))
            {
                if (headers != null)
                {
                    // Caller headers become default headers of this short-lived client, so they
                    // apply only to this one request.
                    foreach (string? header in headers)
                    {
                        client.DefaultRequestHeaders.Add(header, headers[header]);
                    }
                    // The fixed User-Agent is added only when a header collection was passed; a
                    // call without headers sends no User-Agent from this code.
                    client.DefaultRequestHeaders.Add("User-Agent", "DalteLor/13.1.0.5");
                }
                var response = await client.GetAsync(url);
                var responseContent = response.Content;

                return await responseContent.ReadAsStringAsync();
            }
        }
    }
    #endregion Methods
}
