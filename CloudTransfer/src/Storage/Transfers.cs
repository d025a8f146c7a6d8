// Transfer helpers of the Azure provider: a stream that reports progress, a block uploader that
// signs its own requests (Shared Key) and the state an asynchronous download carries, as the provider uses them.
using System;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using CommonLogic.Objects;
using Microsoft.WindowsAzure.Storage;
using Microsoft.WindowsAzure.Storage.Auth;
using Microsoft.WindowsAzure.Storage.Blob;

/// <summary>
/// Passes reads and writes to the inner stream and reports, after each, the bytes moved so far
/// (bytesTransferred; the expected total set with SetLength goes as UserState).
/// </summary>
public sealed class ProgressStream : Stream
{
    private readonly Stream _inner;
    private long _expected;
    private long _msToWait;
    private DateTime _lastReport = DateTime.MinValue;

    public ProgressStream(Stream inner) : this(inner, null)
    {
    }

    public ProgressStream(Stream inner, transferDetails transfer)
    {
        _inner = inner;
        download = transfer;
        _expected = inner.CanSeek ? inner.Length : 0;
    }

    public event EventHandler<ProgressChangedEventArgs> ProgressChanged;

    // The transfer the stream belongs to.
    public transferDetails download { get; }

    public long bytesTransferred { get; private set; }

    public override bool CanRead => _inner.CanRead;
    public override bool CanSeek => _inner.CanSeek;
    public override bool CanWrite => _inner.CanWrite;
    public override long Length => _inner.Length;

    public override long Position
    {
        get { return _inner.Position; }
        set { _inner.Position = value; }
    }

    public override int Read(byte[] buffer, int offset, int count)
    {
        int read = _inner.Read(buffer, offset, count);
        Moved(read);
        return read;
    }

    public override void Write(byte[] buffer, int offset, int count)
    {
        _inner.Write(buffer, offset, count);
        Moved(count);
    }

    // Reports at most once in ms milliseconds (and at the end).
    public void setMsToWait(long ms)
    {
        _msToWait = ms;
    }

    private void Moved(int bytes)
    {
        bytesTransferred += bytes;
        bool end = bytes == 0 || (_expected > 0 && bytesTransferred >= _expected);
        if (!end && (DateTime.UtcNow - _lastReport).TotalMilliseconds < _msToWait)
        {
            return;
        }
        _lastReport = DateTime.UtcNow;
        int percent = _expected > 0 ? (int) Math.Min(100, bytesTransferred * 100 / _expected) : 100;
        ProgressChanged?.Invoke(this, new ProgressChangedEventArgs(percent, _expected));
    }

    public override void Flush()
    {
        _inner.Flush();
    }

    public override long Seek(long offset, SeekOrigin origin)
    {
        return _inner.Seek(offset, origin);
    }

    /// <summary>
    /// The length the transfer will reach; a stream being written is also made that long.
    /// </summary>
    public override void SetLength(long value)
    {
        _expected = value;
        if (_inner.CanWrite)
        {
            _inner.SetLength(value);
        }
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing)
        {
            _inner.Dispose();
        }
        base.Dispose(disposing);
    }
}

/// <summary>
/// Uploads a file to a block blob block by block, on the account's own key: the blocks are
/// committed by PutBlockList, which also records the file's last change date in the blob's
/// metadata ("lastdate").
/// </summary>
public sealed class BlockUploader
{
    private readonly string _accountName;
    private readonly string _accountKey;
    private readonly CloudBlobClient _client;

    public BlockUploader(string accountName, string accountKey)
    {
        _accountName = accountName;
        _accountKey = accountKey;
        _client = new CloudStorageAccount(new StorageCredentials(accountName, accountKey), true).CreateCloudBlobClient();
    }

    /// <summary>
    /// A request to the account's blob service (resource "container/blob", query "?comp=..."),
    /// signed with the account key.
    /// </summary>
    public HttpWebRequest CreateRequest(string method, string resource, NameValueCollection headers, byte[] content, string contentType, string query)
    {
        var request = (HttpWebRequest) WebRequest.Create(_client.BaseUri.AbsoluteUri.TrimEnd('/') + "/" + resource.TrimStart('/') + query);
        request.Method = method;
        request.Headers["x-ms-date"] = DateTime.UtcNow.ToString("R", CultureInfo.InvariantCulture);
        request.Headers["x-ms-version"] = "2017-04-17";
        if (headers != null)
        {
            request.Headers.Add(headers);
        }
        if (!string.IsNullOrEmpty(contentType))
        {
            request.ContentType = contentType;
        }
        request.ContentLength = content?.Length ?? 0;
        request.Headers["Authorization"] = "SharedKey " + _accountName + ":" + Sign(request, content?.Length ?? 0);
        if (content != null && content.Length > 0)
        {
            using (Stream body = request.GetRequestStream())
            {
                body.Write(content, 0, content.Length);
            }
        }
        return request;
    }

    // The Shared Key signature: verb, standard headers, x-ms- headers and the resource with its query.
    private string Sign(HttpWebRequest request, long length)
    {
        var text = new StringBuilder();
        text.Append(request.Method).Append('\n').Append('\n').Append('\n');
        text.Append(length > 0 ? length.ToString(CultureInfo.InvariantCulture) : string.Empty).Append('\n').Append('\n');
        text.Append(request.ContentType).Append('\n');
        text.Append("\n\n\n\n\n\n");
        foreach (string name in request.Headers.AllKeys.Where(h => h.StartsWith("x-ms-", StringComparison.OrdinalIgnoreCase)).OrderBy(h => h.ToLowerInvariant(), StringComparer.Ordinal))
        {
            text.Append(name.ToLowerInvariant()).Append(':').Append(request.Headers[name].Trim()).Append('\n');
        }
        text.Append('/').Append(_accountName).Append(request.RequestUri.AbsolutePath);
        NameValueCollection query = System.Web.HttpUtility.ParseQueryString(request.RequestUri.Query);
        foreach (string name in query.AllKeys.Where(k => k != null).OrderBy(k => k.ToLowerInvariant(), StringComparer.Ordinal))
        {
            text.Append('\n').Append(name.ToLowerInvariant()).Append(':').Append(query[name]);
        }
        using (var hmac = new HMACSHA256(Convert.FromBase64String(_accountKey)))
        {
            return Convert.ToBase64String(hmac.ComputeHash(Encoding.UTF8.GetBytes(text.ToString())));
        }
    }

    /// <summary>
    /// Uploads block number index of the blob (remotePath "container/blob"), whose data starts at
    /// offset in the file, and counts it in the transfer's progress.
    /// </summary>
    public void PutBlock(string remotePath, int index, string[] blockIds, byte[] data, transferDetails transfer, int offset)
    {
        blockIds[index] = Convert.ToBase64String(Encoding.ASCII.GetBytes(index.ToString("d6", CultureInfo.InvariantCulture)));
        using (var block = new MemoryStream(data))
        {
            Blob(remotePath).PutBlock(blockIds[index], block, null);
        }
        transfer.byteLong = offset + (long) data.Length;
        transfer.byteDone = FileDetails.GetFriendlySize(transfer.byteLong);
        transfer.progress = transfer.fileLenght > 0 ? (int) (transfer.byteLong * 100 / transfer.fileLenght) : 100;
    }

    public void PutBlockList(string remotePath, string[] blockIds, string lastDate)
    {
        CloudBlockBlob blob = Blob(remotePath);
        blob.PutBlockList(blockIds);
        blob.Metadata["lastdate"] = lastDate;
        blob.SetMetadata();
    }

    private CloudBlockBlob Blob(string remotePath)
    {
        remotePath = remotePath.TrimStart('/');
        int slash = remotePath.IndexOf('/');
        return _client.GetContainerReference(remotePath.Substring(0, slash)).GetBlockBlobReference(remotePath.Substring(slash + 1));
    }
}

/// <summary>
/// What an asynchronous download carries to its completion: the blob, the target stream and the transfer.
/// </summary>
public sealed class TransferState
{
    public BlobDownloader Blob { get; set; }
    public Stream Stream { get; set; }
    public transferDetails Transfer { get; set; }

    public bool IsAborted => Transfer?.aborted == true;
}
