/*
 * Sends multipart form posts to a remote endpoint and builds multipart bodies for outgoing
 * requests and server replies. SendMultipartAsync and TestConnectionAsync add a
 * RequestParam.Action entry to the parameter dictionary, pass it to SendToEcho, and remove that
 * entry again in a finally block. SendToEcho reads proxy settings for the current server from the
 * scan config through GetWebProxy and posts with a fresh HttpClient. BuildMultipartBody and
 * BuildMultipartText produce the same part layout, one as bytes and one as a string, using a
 * boundary the caller supplies. WriteMultipartResponse writes a multipart reply with a new
 * GUID-based boundary.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using PrineMex.BL.Echo.Enums;
using PrineMex.IBL;
using PrineMex.IBL.DatabaseCache;
using PrineMex.Logging;
using PrineMex.Utilities;
using PrineMex.Utilities.Encryption;
using PrineMex.Utilities.HttpMultipartParser;
using Microsoft.AspNetCore.Http;

namespace PrineMex.BL.Echo.Comm;

public static class PrivateComm
{
    /// <summary>
    /// Returns a parser over the response body only when the post succeeds; failures are logged and
    /// give null. The caller's dictionary is changed while the call runs.
    /// </summary>
    internal static async Task<MultipartFormDataParser?> SendMultipartAsync(string url, RequestAction action, IScanConfig config,
        Dictionary<RequestParam, string>? parameters, Dictionary<RequestFile, byte[]>? files, CookieContainer? cookies)
    {
        try
        {
            // A null dictionary is replaced so that the Action entry can still be added.
            parameters ??= [];
            // If the dictionary already holds an Action key, Add throws, the general catch below
            // logs it, and the method returns null.
            parameters.Add(RequestParam.Action, action.ToString());
            var response = await SendToEcho(url, config, parameters, files, cookies);
            // This pattern also covers a null response, so non-2xx and missing responses both give
            // null.
            if (response is not { IsSuccessStatusCode: true }) return null;

            using var stream = await response.Content.ReadAsStreamAsync();
            if (stream != null) return new MultipartFormDataParser(stream);
        }
        catch (WebException we)
        {
            // When the server sent an error body, it is read in full and logged with the
            // exception.
            if (we.Response != null)
            {
                using var responseStream = we.Response.GetResponseStream();
                if (responseStream != null)
                {
                    using var reader = new StreamReader(responseStream);
                    var data = reader.ReadToEnd();
                    Logger.DBG(we + $" Response string: {data}");
                }
            }
            else
            {
                Logger.DBG(we.ToString());
            }
        }
        catch (Exception e)
        {
            Logger.Info(e, $"Error {nameof(SendMultipartAsync)}");
        }
        finally
        {
            // The Action entry is taken out on every path, including exceptions.
            parameters?.Remove(RequestParam.Action);
        }

        return null;
    }

    /// <summary>
    /// Returns true only for a 2xx reply to a Hello action. Any exception, such as a timeout or a
    /// refused connection, gives false.
    /// </summary>
    internal static async Task<bool> TestConnectionAsync(string url, IScanConfig config)
    {
        var parameters = new Dictionary<RequestParam, string>();
        try
        {
            parameters.Add(RequestParam.Action, RequestAction.Hello.ToString());
            // An empty file dictionary and no cookies are sent, so only the Action field goes out.
            var response = await SendToEcho(url, config, parameters, [], null);
            return response is { IsSuccessStatusCode: true };
        }
        catch (Exception)
        {
            return false;
        }
        finally
        {
            parameters.Remove(RequestParam.Action);
        }
    }

    /// <summary>
    /// Parts are separated by CRLF, and the first part has no CRLF before it. With boundary B and
    /// one parameter Action=Hello, the output is "--B\r\nContent-Disposition: form-data;
    /// name=\"Action\"\r\nContent-Type: text/plain\r\n\r\nHello\r\n--B--\r\n".
    /// </summary>
    internal static byte[] BuildMultipartBody(Dictionary<RequestParam, string> parameters, Dictionary<RequestFile, byte[]> files, string boundary)
    {
        Stream memStream = new MemoryStream();
        Encoding encoding = Encoding.UTF8;
        bool needsCLRF = false;

        // Append parameters        
        if (parameters != null)
        {
            // Field names come from the enum's ToString, so the part names match the enum member
            // names.
            foreach (KeyValuePair<RequestParam, string> param in parameters)
            {
                // Add a CRLF to allow multiple parameters to be added.
                // Skip it on the first parameter, add it to subsequent parameters.
                if (needsCLRF)
                    memStream.Write(encoding.GetBytes("\r\n"), 0, encoding.GetByteCount("\r\n"));

                // The flag is shared by both loops, so the first file still gets a CRLF when
                // parameters came before it.
                needsCLRF = true;

                string paramString =
                    $"--{boundary}\r\nContent-Disposition: form-data; name=\"{param.Key}\"\r\nContent-Type: text/plain\r\n\r\n";
                memStream.Write(encoding.GetBytes(paramString), 0, encoding.GetByteCount(paramString));
                var d1 = Encoding.ASCII.GetBytes(param.Value);
                memStream.Write(d1, 0, d1.Length);
            }
        }

        // Append files
        if (files != null)
        {
            // The file name is the same as the field name, and the file bytes are copied
            // unchanged.
            foreach (KeyValuePair<RequestFile, byte[]> pair in files)
            {
                // Add a CRLF to allow multiple parameters to be added.
                // Skip it on the first parameter, add it to subsequent parameters.
                if (needsCLRF)
                    memStream.Write(encoding.GetBytes("\r\n"), 0, encoding.GetByteCount("\r\n"));

                needsCLRF = true;

                var paramString =
                    $"--{boundary}\r\nContent-Disposition: form-data; name=\"{pair.Key}\"; filename=\"{pair.Key}\"\r\nContent-Type: text/plain\r\n\r\n";

                memStream.Write(encoding.GetBytes(paramString), 0, encoding.GetByteCount(paramString));
                memStream.Write(pair.Value, 0, pair.Value.Length);
            }
        }

        // The closing boundary has a trailing "--", and its leading CRLF ends the last part. With
        // no parts, only this footer is written.
        string footer = $"\r\n--{boundary}--\r\n";
        memStream.Write(encoding.GetBytes(footer), 0, encoding.GetByteCount(footer));

        // The stream is rewound before its whole content is copied into the result array.
        memStream.Position = 0;
        var dataBytes = new byte[memStream.Length];
        memStream.ReadExactly(dataBytes);
        memStream.Close();
        return dataBytes;
    }

    /// <summary>
    /// Uses the same layout as BuildMultipartBody, but returns a string, and file bytes are decoded
    /// as UTF-8 text.
    /// </summary>
    internal static string BuildMultipartText(Dictionary<RequestParam, string> parameters, Dictionary<RequestFile, byte[]> files, string boundary)
    {
        StringBuilder output = new StringBuilder();
        bool needsCLRF = false;
        // Append parameters
        if (parameters != null)
        {
            foreach (KeyValuePair<RequestParam, string> param in parameters)
            {
                // Add a CRLF to allow multiple parameters to be added.
                // Skip it on the first parameter, add it to subsequent parameters.
                if (needsCLRF)
                    output.Append("\r\n");

                needsCLRF = true;

                var paramString =
                    $"--{boundary}\r\nContent-Disposition: form-data; name=\"{param.Key}\"\r\nContent-Type: text/plain\r\n\r\n";
                output.Append(paramString);
                output.Append(param.Value);
            }
        }

        // Append files
        if (files != null)
        {
            foreach (KeyValuePair<RequestFile, byte[]> pair in files)
            {
                // Add a CRLF to allow multiple parameters to be added.
                // Skip it on the first parameter, add it to subsequent parameters.
                if (needsCLRF)
                    output.Append("\r\n");

                needsCLRF = true;

                var paramString =
                    $"--{boundary}\r\nContent-Disposition: form-data; name=\"{pair.Key}\"; filename=\"{pair.Key}\"\r\nContent-Type: text/plain\r\n\r\n";

                output.Append(paramString);
                output.Append(Encoding.UTF8.GetString(pair.Value, 0, pair.Value.Length));
            }
        }

        var footer = $"\r\n--{boundary}--\r\n";
        output.Append(footer);
        return output.ToString();
    }

    /// <summary>
    /// Builds a new handler and client for each call, and both are disposed when the method
    /// returns. MultipartFormDataContent chooses its own boundary here.
    /// </summary>
    private static async Task<HttpResponseMessage?> SendToEcho(string url, IScanConfig config, Dictionary<RequestParam, string>? parameters, Dictionary<RequestFile, byte[]>? files, CookieContainer? cookies)
    {
        using HttpClientHandler httpClientHandler = new HttpClientHandler();
        // Proxy settings and the proxy timeout come from the row of the server this code runs on.
        ITsysASServersCachedRow thisServer = config.TsysAsServersCache.ThisServer;

        System.Net.IWebProxy wp = GetWebProxy(thisServer, config.CredentialEncryption);

        if (wp != null)
        {
            httpClientHandler.Proxy = wp;
            httpClientHandler.UseProxy = true;
        }
        // A shared container lets the caller keep session cookies across calls.
        if (cookies != null) httpClientHandler.CookieContainer = cookies;

        // For relay URLs, a certificate is accepted only when the platform reports no SSL policy
        // errors.
        if (url.Contains(Comm.RelayAddress)) httpClientHandler.ServerCertificateCustomValidationCallback = (_, _, _, errors) => errors == SslPolicyErrors.None;
        else httpClientHandler.ServerCertificateCustomValidationCallback = (_, _, _, _) => false;

        using HttpClient client = new HttpClient(httpClientHandler);
        // ProxyTimeout is read as seconds. For example, 30 gives 30000 ms, and without a proxy the
        // limit is fixed at 20 seconds.
        client.Timeout = TimeSpan.FromMilliseconds(wp != null ? thisServer.ProxyTimeout * 1000 : 20000);
        using MultipartFormDataContent httpContent = new MultipartFormDataContent();

        if (parameters != null)
            foreach (var pair in parameters)
                httpContent.Add(new StringContent(pair.Value), pair.Key.ToString());

        if (files != null)
            foreach (var p in files)
            {
                // Each file is sent as text/plain, and the enum name is used as both the field
                // name and the file name.
                var imgContent = new ByteArrayContent(p.Value);
                imgContent.Headers.ContentType = new System.Net.Http.Headers.MediaTypeHeaderValue("text/plain");
                httpContent.Add(imgContent, p.Key.ToString(), p.Key.ToString());
            }

        var response = await client.PostAsync(url, httpContent);
        return response;
    }

    /// <summary>
    /// Gets a WebProxy with the proxy details in a specific server row of SP,
    /// or null if no proxy is needed.
    /// </summary>
    private static System.Net.IWebProxy GetWebProxy(ITsysASServersCachedRow row, PasswordEncoder passwordEncoder)
    {
        // Null means a direct connection. This happens when the proxy is disabled, the name is
        // blank, or the port is zero or negative.
        if (!row.EnableProxy) return null;

        var proxyFullName = row.ProxyName;
        var port = row.ProxyPort;
        var decryptedProxyPassword = string.Empty;
        if (row.EnableProxyAuth)
        {
            try
            {
                decryptedProxyPassword = passwordEncoder.DecodePassword(row.ProxyPassword, row.ProxyPasswordEncryptionKeyHash);
            }
            catch (Exception e)
            {
                // The null password makes the credential check below fail, so the proxy is used
                // without authentication.
                Logger.DBG(e, "Failed to decrypt proxy password! Authentication will be null.");
                decryptedProxyPassword = null;
            }
        }
        if (string.IsNullOrWhiteSpace(proxyFullName) || port <= 0) return null;
        var webproxy = new WebProxy(proxyFullName, port);
        // Credentials are set only when auth is enabled and both the login and the decrypted
        // password are non-blank.
        if (row.EnableProxyAuth && !string.IsNullOrWhiteSpace(row.ProxyLogin) && !string.IsNullOrWhiteSpace(decryptedProxyPassword))
            webproxy.Credentials = new NetworkCredential(row.ProxyLogin, decryptedProxyPassword, row.ProxyDomain);
        Logger.LogSection(LogSection.CommPrivate, LogLevel.Debug, $"Using proxy {proxyFullName}:{port}.");
        return webproxy;
    }

    /// <summary>
    /// Shortcut for when we respond as server to other servers.
    /// </summary>
    internal static void WriteMultipartResponse(HttpResponse response, HttpStatusCode typeOfReply, Dictionary<RequestParam, string> parameters,
        Dictionary<RequestFile, byte[]>? files)
    {
        // A new GUID makes the boundary unique for each reply.
        var boundary = $"---RalvorixDataBoundary{Guid.NewGuid()}";
        var contentType = "multipart/form-data; boundary=" + boundary;
        var data = Comm.GetMultiPartData(parameters, files, boundary);
        response.ContentType = contentType;
        response.StatusCode = (int)typeOfReply;
        // The body is closed after one write, so nothing more can be added to this response.
        response.Body.Write(data, 0, data.Length);
        response.Body.Close();
    }
}
