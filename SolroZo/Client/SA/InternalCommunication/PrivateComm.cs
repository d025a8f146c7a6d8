using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using PrineMex.Utilities.HttpMultipartParser;
using Ralvorix.Echo.Client.Tools;
using Ralvorix.Echo.Server.Domain.Enum;

namespace Ralvorix.Echo.Client.SA.InternalCommunication
{
    /// <summary>
    /// The agent's side of the scanning server's Echo exchange (the service's DalteLorManager.HandleEchoRequest):
    /// a multipart/form-data POST whose fields are named by RequestParam (Action first) and whose files by
    /// RequestFile; the reply is the same multipart form (the service's Comm.SendResponse).
    /// </summary>
    internal static class PrivateComm
    {
        private static readonly TimeSpan Timeout = TimeSpan.FromMinutes(5);

        /// <summary>
        /// Returns the parsed reply, or null when it has no body (204, or an empty 200 as after a scan
        /// upload). A refused request (a status other than 2xx) throws WebException.
        /// </summary>
        internal static MultipartFormDataParser PostAndGetParser(string url, RequestAction action, Dictionary<RequestParam, string> parameters, Dictionary<RequestFile, byte[]> files, CookieContainer cookieJar)
        {
            var body = Post(url, action, parameters, files, cookieJar);
            return body.Length == 0 ? null : new MultipartFormDataParser(new System.IO.MemoryStream(body));
        }

        /// <summary>
        /// Says Hello (with the agent key when there is one): true when the server answers it with success
        /// (the scanning server's answer is plain text).
        /// </summary>
        internal static bool UrlCheck(string url, Guid agentKey)
        {
            try
            {
                var parameters = new Dictionary<RequestParam, string>();
                if (agentKey != Guid.Empty)
                    parameters[RequestParam.AgentKey] = agentKey.ToString();
                Post(url, RequestAction.Hello, parameters, null, null);
                return true;
            }
            catch (Exception e)
            {
                Log.Verbose($"Url check of {url} failed: {e.Message}");
                return false;
            }
        }

        private static byte[] Post(string url, RequestAction action, Dictionary<RequestParam, string> parameters, Dictionary<RequestFile, byte[]> files, CookieContainer cookieJar)
        {
            using (var client = CreateClient(cookieJar))
            using (var content = new MultipartFormDataContent())
            {
                content.Add(new StringContent(action.ToString()), RequestParam.Action.ToString());
                foreach (var parameter in parameters ?? new Dictionary<RequestParam, string>())
                    content.Add(new StringContent(parameter.Value ?? string.Empty), parameter.Key.ToString());
                foreach (var file in files ?? new Dictionary<RequestFile, byte[]>())
                    content.Add(new ByteArrayContent(file.Value), file.Key.ToString(), file.Key.ToString());

                using (var response = client.PostAsync(url, content).GetAwaiter().GetResult())
                {
                    if (!response.IsSuccessStatusCode)
                        throw new WebException($"{url} answered {(int)response.StatusCode} {response.ReasonPhrase} to {action}");
                    return response.Content.ReadAsByteArrayAsync().GetAwaiter().GetResult();
                }
            }
        }

        private static HttpClient CreateClient(CookieContainer cookieJar)
        {
            var handler = new HttpClientHandler();
            if (cookieJar != null)
                handler.CookieContainer = cookieJar;
            return new HttpClient(handler) { Timeout = Timeout };
        }
    }
}
