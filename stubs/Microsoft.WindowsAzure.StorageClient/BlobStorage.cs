// Stand-in for the Windows Azure storage client 1.x (Microsoft.WindowsAzure.StorageClient) as CloudTransfer's Azure
// provider calls it: thin adapters over the served WindowsAzure.Storage package. Only the members the provider calls.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using Microsoft.WindowsAzure.Storage;
using Microsoft.WindowsAzure.Storage.Blob;
using Microsoft.WindowsAzure.Storage.RetryPolicies;

namespace Microsoft.WindowsAzure.StorageClient
{
    public enum StorageErrorCode
    {
        None,
        ResourceNotFound,
        ResourceAlreadyExists,
        AccessDenied,
        ServiceError
    }
}

/// <summary>
/// A storage account: the connection string's endpoints and credentials.
/// </summary>
public sealed class StorageAccount
{
    internal CloudStorageAccount Account { get; }

    private StorageAccount(CloudStorageAccount account)
    {
        Account = account;
    }

    public static StorageAccount Parse(string connectionString)
    {
        return new StorageAccount(CloudStorageAccount.Parse(connectionString));
    }

    public AccountCredentials GetCredentials()
    {
        return new AccountCredentials(Account.Credentials.AccountName);
    }
}

public sealed class AccountCredentials
{
    private readonly string _accountName;

    internal AccountCredentials(string accountName)
    {
        _accountName = accountName;
    }

    public string GetAccountName()
    {
        return _accountName;
    }
}

public static class ServiceClientFactory
{
    public static BlobClient CreateBlobClient(StorageAccount account)
    {
        return new BlobClient(account.Account.CreateCloudBlobClient());
    }
}

/// <summary>
/// A request the client is sending: its address and headers.
/// </summary>
public sealed class RequestEventArgs : EventArgs
{
    private readonly Uri _uri;
    private readonly WebHeaderCollection _headers;

    internal RequestEventArgs(Uri uri, WebHeaderCollection headers)
    {
        _uri = uri;
        _headers = headers;
    }

    public Uri GetRequestUri()
    {
        return _uri;
    }

    public WebHeaderCollection GetRequestHeaders()
    {
        return _headers;
    }
}

public sealed class RetryPolicy
{
    internal IRetryPolicy Policy { get; }

    private RetryPolicy(IRetryPolicy policy)
    {
        Policy = policy;
    }

    // Retries a failed request count times, waiting delay between tries.
    public static RetryPolicy Retry(int count, TimeSpan delay)
    {
        return new RetryPolicy(new LinearRetry(delay, count));
    }
}

public enum ListingDetail
{
    None,
    Snapshots,
    Metadata,
    UncommittedBlobs,
    All
}

public enum DeleteSnapshotOption
{
    None,
    IncludeSnapshots,
    DeleteSnapshotsOnly
}

/// <summary>
/// How a listing or delete runs: flat (every blob under the prefix) or by folder, the details
/// listed, and what happens to snapshots.
/// </summary>
public sealed class RequestOptions
{
    internal bool UseFlatBlobListing { get; private set; }
    internal BlobListingDetails ListingDetails { get; private set; } = BlobListingDetails.None;
    internal DeleteSnapshotsOption DeleteSnapshots { get; private set; } = DeleteSnapshotsOption.None;

    public void SetUseFlatBlobListing(bool flat)
    {
        UseFlatBlobListing = flat;
    }

    public void SetListingDetails(ListingDetail details)
    {
        ListingDetails = details == ListingDetail.All ? BlobListingDetails.All
            : details == ListingDetail.Snapshots ? BlobListingDetails.Snapshots
            : details == ListingDetail.Metadata ? BlobListingDetails.Metadata
            : details == ListingDetail.UncommittedBlobs ? BlobListingDetails.UncommittedBlobs
            : BlobListingDetails.None;
    }

    public void SetDeleteSnapshotsOption(DeleteSnapshotOption option)
    {
        DeleteSnapshots = option == DeleteSnapshotOption.IncludeSnapshots ? DeleteSnapshotsOption.IncludeSnapshots
            : option == DeleteSnapshotOption.DeleteSnapshotsOnly ? DeleteSnapshotsOption.DeleteSnapshotsOnly
            : DeleteSnapshotsOption.None;
    }
}

/// <summary>
/// The blob service of an account. Every request it sends is reported to the request-sent handlers.
/// </summary>
public sealed class BlobClient
{
    internal CloudBlobClient Client { get; }
    internal OperationContext Context { get; } = new OperationContext();

    internal BlobClient(CloudBlobClient client)
    {
        Client = client;
    }

    public void AddRequestSentHandler(EventHandler<RequestEventArgs> handler)
    {
        Context.SendingRequest += (sender, e) => handler(this, new RequestEventArgs(e.Request.RequestUri, e.Request.Headers));
    }

    public void SetRetryPolicy(RetryPolicy policy)
    {
        Client.DefaultRequestOptions.RetryPolicy = policy.Policy;
    }

    public BlobContainer GetContainerReference(string name)
    {
        return new BlobContainer(this, Client.GetContainerReference(name));
    }

    public IEnumerable<BlobContainer> ListContainers()
    {
        return Client.ListContainers(null, ContainerListingDetails.None, null, Context).Select(c => new BlobContainer(this, c));
    }

    // path is "container/blob".
    public BlobDownloader GetBlockBlobReference(string path)
    {
        return new BlobDownloader(path, this);
    }

    // prefix is "container/path".
    public IEnumerable<CloudListItem> ListBlobsWithPrefix(string prefix, RequestOptions options)
    {
        return Client.ListBlobs(prefix, options.UseFlatBlobListing, options.ListingDetails, null, Context).Select(i => CloudListItem.From(this, i));
    }

    internal CloudBlockBlob BlockBlob(string path)
    {
        path = path.TrimStart('/');
        int slash = path.IndexOf('/');
        return Client.GetContainerReference(path.Substring(0, slash)).GetBlockBlobReference(path.Substring(slash + 1));
    }
}

/// <summary>
/// One page of a segmented listing and the token of the next (null after the last).
/// </summary>
public sealed class ResultSegment<T>
{
    private readonly IEnumerable<T> _results;
    private readonly BlobContinuationToken _token;

    internal ResultSegment(IEnumerable<T> results, BlobContinuationToken token)
    {
        _results = results;
        _token = token;
    }

    public IEnumerable<T> GetResults()
    {
        return _results;
    }

    public BlobContinuationToken GetContinuationToken()
    {
        return _token;
    }
}

/// <summary>
/// An item of a listing: a virtual folder (BlobDirectory), a block blob (CloudBlob) or another blob (BlobItem).
/// </summary>
public abstract class CloudListItem
{
    internal static CloudListItem From(BlobClient client, IListBlobItem item)
    {
        var directory = item as CloudBlobDirectory;
        if (directory != null)
        {
            return new BlobDirectory(client, directory);
        }
        var blockBlob = item as CloudBlockBlob;
        if (blockBlob != null)
        {
            return new CloudBlob(client, blockBlob);
        }
        return new BlobItem((ICloudBlob) item);
    }

    internal static ResultSegment<CloudListItem> Segment(BlobClient client, BlobResultSegment segment)
    {
        return new ResultSegment<CloudListItem>(segment.Results.Select(i => From(client, i)).ToList(), segment.ContinuationToken);
    }
}

public sealed class BlobContainer
{
    private readonly BlobClient _client;
    internal CloudBlobContainer Container { get; }

    internal BlobContainer(BlobClient client, CloudBlobContainer container)
    {
        _client = client;
        Container = container;
    }

    public string Name => Container.Name;

    public bool CreateIfNotExist()
    {
        return Container.CreateIfNotExists(BlobContainerPublicAccessType.Off, null, _client.Context);
    }

    public void Delete()
    {
        Container.Delete(null, null, _client.Context);
    }

    public void FetchAttributes()
    {
        Container.FetchAttributes(null, null, _client.Context);
    }

    public BlobDirectory GetDirectoryReference(string prefix)
    {
        return new BlobDirectory(_client, Container.GetDirectoryReference(prefix));
    }

    public CloudBlob GetBlobReference(string name)
    {
        return new CloudBlob(_client, Container.GetBlockBlobReference(name));
    }

    public IEnumerable<CloudListItem> ListBlobs(RequestOptions options)
    {
        return Container.ListBlobs(null, options.UseFlatBlobListing, options.ListingDetails, null, _client.Context).Select(i => CloudListItem.From(_client, i));
    }

    public IAsyncResult BeginListBlobsSegmented(RequestOptions options, AsyncCallback callback, object state)
    {
        return BeginListBlobsSegmented(0, null, options, callback, state);
    }

    // maxResults 0: as many as the service gives.
    public IAsyncResult BeginListBlobsSegmented(int maxResults, BlobContinuationToken token, RequestOptions options, AsyncCallback callback, object state)
    {
        return Container.BeginListBlobsSegmented(null, options.UseFlatBlobListing, options.ListingDetails, maxResults > 0 ? maxResults : (int?) null,
            token, null, _client.Context, callback, state);
    }

    public ResultSegment<CloudListItem> EndListBlobsSegmented(IAsyncResult result)
    {
        return CloudListItem.Segment(_client, Container.EndListBlobsSegmented(result));
    }
}

public sealed class BlobDirectory : CloudListItem
{
    private readonly BlobClient _client;
    private readonly CloudBlobDirectory _directory;

    internal BlobDirectory(BlobClient client, CloudBlobDirectory directory)
    {
        _client = client;
        _directory = directory;
    }

    public Uri GetUri()
    {
        return _directory.Uri;
    }

    public BlobContainer GetContainer()
    {
        return new BlobContainer(_client, _directory.Container);
    }

    public IEnumerable<CloudListItem> ListBlobs(RequestOptions options)
    {
        return _directory.ListBlobs(options.UseFlatBlobListing, options.ListingDetails, null, _client.Context).Select(i => From(_client, i));
    }

    public IAsyncResult BeginListBlobsSegmented(RequestOptions options, AsyncCallback callback, object state)
    {
        return _directory.BeginListBlobsSegmented(options.UseFlatBlobListing, options.ListingDetails, null, null, null, _client.Context, callback, state);
    }

    public ResultSegment<CloudListItem> EndListBlobsSegmented(IAsyncResult result)
    {
        return Segment(_client, _directory.EndListBlobsSegmented(result));
    }
}

/// <summary>
/// Length and last change of a blob, as last fetched.
/// </summary>
public sealed class BlobAttributes
{
    private readonly BlobProperties _properties;

    internal BlobAttributes(BlobProperties properties)
    {
        _properties = properties;
    }

    public long GetLength()
    {
        return _properties.Length;
    }

    public DateTime GetLastModifiedUtc()
    {
        return _properties.LastModified?.UtcDateTime ?? DateTime.MinValue;
    }
}

/// <summary>
/// A block blob: "container/name" in the account.
/// </summary>
public class CloudBlob : CloudListItem
{
    protected readonly BlobClient Client;
    internal CloudBlockBlob Blob { get; }

    internal CloudBlob(BlobClient client, CloudBlockBlob blob)
    {
        Client = client;
        Blob = blob;
    }

    public CloudBlob(string path, BlobClient client) : this(client, client.BlockBlob(path))
    {
    }

    public string Name => Blob.Name;

    public BlobContainer GetContainer()
    {
        return new BlobContainer(Client, Blob.Container);
    }

    public BlobAttributes GetProperties()
    {
        return new BlobAttributes(Blob.Properties);
    }

    public void FetchAttributes()
    {
        Storage(() => Blob.FetchAttributes(null, null, Client.Context));
    }

    public void Delete()
    {
        Storage(() => Blob.Delete(DeleteSnapshotsOption.None, null, null, Client.Context));
    }

    public void Delete(RequestOptions options)
    {
        Storage(() => Blob.Delete(options.DeleteSnapshots, null, null, Client.Context));
    }

    public void UploadText(string text)
    {
        Storage(() => Blob.UploadText(text, null, null, null, Client.Context));
    }

    // The package's errors become StorageException with the 1.x error code.
    protected static void Storage(Action request)
    {
        try
        {
            request();
        }
        catch (Microsoft.WindowsAzure.Storage.StorageException e)
        {
            throw new StorageException(e);
        }
    }
}

public sealed class BlobItem : CloudListItem
{
    private readonly ICloudBlob _blob;

    internal BlobItem(ICloudBlob blob)
    {
        _blob = blob;
    }

    public string Name => _blob.Name;

    public BlobAttributes GetProperties()
    {
        return new BlobAttributes(_blob.Properties);
    }
}

/// <summary>
/// A block blob read or written whole through a stream.
/// </summary>
public sealed class BlobDownloader : CloudBlob
{
    public BlobDownloader(string path, BlobClient client) : base(path, client)
    {
    }

    public void DownloadToStream(Stream target)
    {
        Storage(() => Blob.DownloadToStream(target, null, null, Client.Context));
    }

    public void EndDownloadToStream(IAsyncResult result)
    {
        try
        {
            Blob.EndDownloadToStream(result);
        }
        catch (Microsoft.WindowsAzure.Storage.StorageException e)
        {
            throw new TransferException(e.Message, e);
        }
    }

    public void UploadFromStream(Stream source)
    {
        Storage(() => Blob.UploadFromStream(source, null, null, Client.Context));
    }

    // Stores the properties set on the blob (content type, cache settings).
    public void SetProperties()
    {
        Storage(() => Blob.SetProperties(null, null, Client.Context));
    }
}

public class StorageException : Exception
{
    private readonly Microsoft.WindowsAzure.StorageClient.StorageErrorCode _code;

    internal StorageException(Microsoft.WindowsAzure.Storage.StorageException inner) : base(inner.Message, inner)
    {
        int status = inner.RequestInformation?.HttpStatusCode ?? 0;
        _code = status == 404 ? Microsoft.WindowsAzure.StorageClient.StorageErrorCode.ResourceNotFound
            : status == 409 ? Microsoft.WindowsAzure.StorageClient.StorageErrorCode.ResourceAlreadyExists
            : status == 403 ? Microsoft.WindowsAzure.StorageClient.StorageErrorCode.AccessDenied
            : Microsoft.WindowsAzure.StorageClient.StorageErrorCode.ServiceError;
    }

    public Microsoft.WindowsAzure.StorageClient.StorageErrorCode GetErrorCode()
    {
        return _code;
    }
}

/// <summary>
/// A download or upload that failed on the way.
/// </summary>
public class TransferException : Exception
{
    public TransferException(string message, Exception inner) : base(message, inner)
    {
    }
}
