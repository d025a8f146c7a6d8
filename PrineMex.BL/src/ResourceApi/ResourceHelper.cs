using System.Net;
using System.Text;
using PrineMex.BL.Proxy;
using PrineMex.Logging;
using PrineMex.Utilities.Encryption;
using PrineMex.Utilities.Strings;

namespace PrineMex.BL.ResourceApi;

public static class ResourceHelper
{
    /// <summary>
    /// Buffers the whole response into an array sized from the Content-Length header when present,
    /// otherwise into a growable stream. With a header value, the
    /// MemoryStream wraps that fixed array, so a body longer than the header value cannot be
    /// written past it.
    /// </summary>
    public static byte[] DownloadResourceFileFromUrl(string url, IScanConfig scanConfig)
    {
        var httpWebRequest = (HttpWebRequest)WebRequest.Create(url);
        httpWebRequest.Method = "GET";
        httpWebRequest.InitProxyForRequest(scanConfig.TsysAsServersCache.ThisServer, scanConfig.CredentialEncryption);
        using var httpWebResponse = (HttpWebResponse)httpWebRequest.GetResponse();
        using var stream = httpWebResponse.GetResponseStream();
        int read = 0;
        // ContentLength is -1 when the header is absent, so the stream grows as data arrives.
        var byteArray = httpWebResponse.ContentLength >= 0 ? new byte[httpWebResponse.ContentLength] : null;
        using var memoryStream = byteArray != null ? new MemoryStream(byteArray) : new MemoryStream();
        var buffer = new byte[16 * 1024];

        do
        {
            if (stream == null)
            {
                continue;
            }

            read = stream.Read(buffer, 0, buffer.Length);

            if (read > 0)
            {
                memoryStream.Write(buffer, 0, read);
            }
        }
        while (read > 0);

        return byteArray ?? memoryStream.ToArray();
    }

    /// <summary>
    /// Compares the SHA-512 of the file, decrypted first when flagged, against the expected hash,
    /// ignoring case. Only the decrypted bytes are hashed when isZipFileEncrypted is true.
    /// </summary>
    public static bool IsFileHashValid(string parentClass, string zipFileHash, byte[] updateZipFile, LogSection logSection, bool isZipFileEncrypted = false)
    {
        if (isZipFileEncrypted)
        {
            updateZipFile = new DataEncryption().Decrypt(updateZipFile);
        }

        var computedHash = EncryptionHelper.ComputeSha512Hash(updateZipFile);

        if (zipFileHash.CaseInsensitiveEquals(computedHash))
        {
            return true;
        }

        Logger.LogSection(logSection, LogLevel.MAJOR_ERROR, $"{parentClass}: HASH does not match! update file has been deleted.");
        return false;
    }

    public static string ByteArrayToCsvString(byte[] byteArray)
    {
        //convert bytes to string
        var asciiString = Encoding.UTF8.GetString(byteArray);

        //Escape semicolons!
        return asciiString.Replace(";", "\\;");
    }
}
