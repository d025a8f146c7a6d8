using System.IO;
using Microsoft.AspNetCore.Http;
using System.Collections.Generic;
using System.Net;
using System.Threading.Tasks;
using PrineMex.BL.Echo.Enums;
using PrineMex.Utilities.HttpMultipartParser;

namespace PrineMex.BL.Echo.Comm
{
    /// <summary>
    /// Comm Class
    /// </summary>
    /// <remarks>
    /// This class handles the HTTP communication required for relay operations.
    /// </remarks>
    public static class Comm
    {
        /// <summary>
        /// Gets the address of the relay server.
        /// </summary>
        public static readonly string RelayAddress = StringLookup.GetString(1317114040);

        /// <summary>
        /// Sends the asynchronous.
        /// </summary>
        /// <param name="url">The URL.</param>
        /// <param name="action">The action.</param>
        /// <param name="scanConfig">The scan configuration.</param>
        /// <param name="parameters">The parameters.</param>
        /// <param name="files">The files.</param>
        /// <param name="cookieJar">The cookie jar.</param>
        /// <returns>MultipartFormDataParser</returns>
        public static async Task<MultipartFormDataParser> SendAsync(string url, RequestAction action, IScanConfig scanConfig, Dictionary<RequestParam, string> parameters = null, Dictionary<RequestFile, byte[]> files = null, CookieContainer cookieJar = null)
        {
            // Optional arguments left null are passed through unchanged.
            return await PrivateComm.SendMultipartAsync(url, action, scanConfig, parameters, files, cookieJar);
        }

        /// <summary>
        /// Sends the response.
        /// </summary>
        /// <param name="response">The response.</param>
        /// <param name="status">The status.</param>
        /// <param name="parameters">The parameters.</param>
        /// <param name="files">The files.</param>
        public static void SendResponse(HttpResponse response, HttpStatusCode status, Dictionary<RequestParam, string> parameters = null, Dictionary<RequestFile, byte[]> files = null)
        {
            // Writes the status and multipart content straight to the given HttpResponse, so call
            // this before the response has started.
            PrivateComm.WriteMultipartResponse(response, status, parameters, files);
        }

        /// <summary>
        /// Gets the multi part data.
        /// </summary>
        /// <param name="data">The 'data' data.</param>
        /// <param name="files">The files.</param>
        /// <param name="contentType">Type of the content.</param>
        /// <returns>Bytes of the multipart data to be send.</returns>
        public static byte[] GetMultiPartData(Dictionary<RequestParam, string> data, Dictionary<RequestFile, byte[]> files, string contentType)
        {
            // The contentType is passed along with the data, so it should describe the same
            // multipart body, boundary included, that the caller sends.
            return PrivateComm.BuildMultipartBody(data, files, contentType);
        }

        /// <summary>
        /// Url Check
        /// </summary>
        /// <param name="url">The url</param>
        /// <param name="scanConfig">The scan config</param>
        /// <returns>A bool indicating if the relay url is correct</returns>
        public static async Task<bool> UrlCheckAsync(string url, IScanConfig scanConfig)
        {
            // The check runs against the given url rather than RelayAddress, so a candidate
            // address can be tried before it is used.
            return await PrivateComm.TestConnectionAsync(url, scanConfig);
        }

        /// <summary>
        /// Handles the Get File.
        /// </summary>
        /// <param name="path">The path.</param>
        /// <returns>Bytes of file form specified path</returns>
        public static byte[] GetFile(string path)
        {
            // File.Exists is false for a null, empty or unreadable path as well as a missing file,
            // so callers get null instead of an exception and must check for it.
            if (File.Exists(path)) return File.ReadAllBytes(path);
            else return null;
        }
    }
}
