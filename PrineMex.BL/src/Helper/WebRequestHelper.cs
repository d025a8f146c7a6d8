/*
 * Static entry points for HTTP GET and POST that forward to one shared WebRequestHelperProxy,
 * created when the class is first used, plus blocking wrappers over the async calls.
 */
using System;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using PrineMex.BL.Proxy;
using PrineMex.Logging;
using PrineMex.Utilities.HttpClient;

namespace PrineMex.BL.Helper;

public static class WebRequestHelper
{
    #region Fields

    private static readonly IWebRequestHelperProxy WebRequestHelperProxyInstance = new WebRequestHelperProxy();

    #endregion Fields

    #region Methods

    public static async Task<string> SendPostRequestAsync(IScanConfig scanConfig, string url, string jsonString)
    {
        return await WebRequestHelperProxyInstance.SendPostRequestAsync(scanConfig, url, jsonString);
    }

    public static async Task<string> SendGetRequestAsync(IScanConfig scanConfig, string url, WebHeaderCollection? headers = null)
    {
        return await WebRequestHelperProxyInstance.SendGetRequestAsync(scanConfig, url, headers);
    }

    /// <summary>The blocking form the auto-update API manager calls.</summary>
    public static string SendPostRequest(IScanConfig scanConfig, string url, string jsonString) =>
        SendPostRequestAsync(scanConfig, url, jsonString).GetAwaiter().GetResult();

    /// <summary>
    /// GetAwaiter().GetResult() blocks the calling thread and rethrows the original exception
    /// rather than an AggregateException.
    /// </summary>
    public static string SendGetRequest(IScanConfig scanConfig, string url, WebHeaderCollection? headers = null) =>
        SendGetRequestAsync(scanConfig, url, headers).GetAwaiter().GetResult();
    #endregion Methods
}
