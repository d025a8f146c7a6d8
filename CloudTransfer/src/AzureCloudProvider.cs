/*
 * Reads, writes and manages Azure blob storage on top of CloudClass. connect builds the
 * StorageAccount and BlobClient from the login parameters, or uses the local emulator when no
 * account name is set, and every later listing, container, folder, delete and transfer call goes
 * through that BlobClient, so connect must run first. EnumerateFilesAsync starts a paged listing
 * whose callbacks append segments to shared item lists and then signal an AutoResetEvent that the
 * enumerator waits on. Downloads and emulator uploads run through ProgressStream, whose
 * OnProgressChanged handler updates the transfer and handles pause and abort. Account uploads are
 * cut into 4 MiB blocks and sent by BlockUploader.
 */
using System;
using CommonLogic.AbstractClasses;
using CommonLogic.Components;
using CommonLogic.Objects;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using System.Threading;
using System.Web;

public sealed class AzureCloudProvider : CloudClass
{
    /// <summary>
    /// Gates every Dispatcher refresh of the owner's TransferList below; when false, status fields
    /// on the transfer still change but the list is not told to redraw.
    /// </summary>
    private bool refreshView;
    /// <summary>
    /// Container that getRemotePath, addFolder, DeleteFolder and DeleteFile work against. It is set
    /// from the part of a listing path before the first '/', by getFileList with full and by every
    /// EnumerateFilesAsync call with a valid path.
    /// </summary>
    private string currentContainer;
    public StorageAccount Account;
    public BlobClient BlobClient;
    /// <summary>
    /// Holds the reference that the container listing callbacks end their async call on. Each
    /// EnumerateFilesAsync call without a prefix overwrites it.
    /// </summary>
    private BlobContainer container;
    /// <summary>
    /// Holds the reference that OnDirectoryListed and OnDirectoryFullListed end their first async
    /// call on. Each EnumerateFilesAsync call with a prefix overwrites it.
    /// </summary>
    private BlobDirectory directory;
    /// <summary>
    /// The parameterless constructor leaves this null and IsInteractive false, so console use
    /// depends on the non-interactive branches, which write consoleError instead of touching the
    /// window.
    /// </summary>
    private CloudTransfer.CloudStorageWindow owner;
    private string accountName;
    private string accountKey;
    /// <summary>
    /// One-slot semaphore that EnumerateFilesAsync holds during non-full listings, so only one such
    /// listing fills listedItems at a time; full listings skip it and use their own list and event.
    /// </summary>
    public Semaphore ListingLock;
    public bool IsInteractive;
    private bool isDevelopmentStorage;
    /// <summary>
    /// Emulator uploads keyed by URL-decoded absolute path, so the request-sent handler installed
    /// in connect can find the transfer from a request URI. Access is guarded by locking the
    /// dictionary itself.
    /// </summary>
    private Dictionary<string, transferDetails> activeUploads;
    /// <summary>
    /// Set by the last callback of a non-full listing chain. The enumerator waits on it before
    /// reading listedItems.
    /// </summary>
    private AutoResetEvent listingDone = new AutoResetEvent(false);
    /// <summary>
    /// Same role as listingDone for full listings; EnumerateFilesAsync replaces it with a fresh
    /// unsignalled event on each full call.
    /// </summary>
    private AutoResetEvent fullListingDone = new AutoResetEvent(false);
    /// <summary>
    /// Filled segment by segment by OnDirectoryListed and OnContainerListed. EnumerateFilesAsync
    /// replaces the list before it starts each listing.
    /// </summary>
    private List<CloudListItem> listedItems = new List<CloudListItem>();
    private List<CloudListItem> fullListedItems = new List<CloudListItem>();
    /// <summary>
    /// Serialises the request-sent handler, whose captured bytesSent and progressTransfer variables
    /// are shared by all requests.
    /// </summary>
    private object progressLock = new object();
    /// <summary>
    /// Window constructor: keeps the owner for progress refreshes and marks the provider
    /// interactive. The semaphore starts with its single slot free.
    /// </summary>
    public AzureCloudProvider(CloudTransfer.CloudStorageWindow a)
    {
        this.accountName = string.Empty;
        this.accountKey = string.Empty;
        this.IsInteractive = true;
        this.currentContainer = string.Empty;
        this.owner = a;
        this.activeUploads = new Dictionary<string, transferDetails>();
        base.isVSSEnabled = false;
        this.ListingLock = new Semaphore(1, 1);
    }

    /// <summary>
    /// Constructor for use without a window: owner stays null and IsInteractive stays false.
    /// </summary>
    public AzureCloudProvider()
    {
        this.accountName = string.Empty;
        this.accountKey = string.Empty;
        this.currentContainer = string.Empty;
        this.activeUploads = new Dictionary<string, transferDetails>();
        base.isVSSEnabled = false;
        this.ListingLock = new Semaphore(1, 1);
    }

    /// <summary>
    /// Requires connect to have set Account first; before that, Account is null.
    /// </summary>
    public override string getAccount()
    {
        return this.Account.GetCredentials().GetAccountName();
    }

    public override string getCloudServiceName()
    {
        return StringLookup.GetString(-588376938);
    }

    /// <summary>
    /// Builds the display path from looked-up strings in three cases: a non-empty path with the
    /// current container, the container alone when one is set, or a fixed string when neither is
    /// available.
    /// </summary>
    public override string getRemotePath(string path)
    {
        if (path.Length != 0)
        {
            return (StringLookup.GetString(-588375226) + this.currentContainer + StringLookup.GetString(-588375216) + path + StringLookup.GetString(-588468793));
        }
        if ((this.currentContainer != null) && (this.currentContainer.Length > 0))
        {
            return (StringLookup.GetString(-588375226) + this.currentContainer + StringLookup.GetString(-588468323));
        }
        return StringLookup.GetString(-588375207);
    }

    /// <summary>
    /// Only stores the values; connect reads them. An empty account name makes connect use the
    /// emulator.
    /// </summary>
    public override void setLoginParameters(string k, string key)
    {
        this.accountName = k;
        this.accountKey = key;
    }

    /// <summary>
    /// Scans the names of all running processes for a looked-up substring and returns true on the
    /// first match.
    /// </summary>
    private bool IsEmulatorRunning()
    {
        foreach (System.Diagnostics.Process process in System.Diagnostics.Process.GetProcesses())
        {
            if (process.ProcessName.Contains(StringLookup.GetString(-588375259)))
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Chooses emulator or account storage, then creates BlobClient. With an account, one request
    /// is sent through BlockUploader and its response closed, so bad credentials or an unreachable
    /// endpoint surface here as the exception from GetResponse rather than at the first transfer.
    /// Without an account name, the method throws unless the emulator process is running.
    /// </summary>
    public override void connect()
    {
        long bytesSent = 0L;
        transferDetails progressTransfer = null;
        try
        {
            if (this.accountName.Length == 0)
            {
                if (!this.IsEmulatorRunning())
                {
                    throw new Exception(StringLookup.GetString(-588375243));
                }
                this.isDevelopmentStorage = true;
                this.Account = StorageAccount.Parse(StringLookup.GetString(-588375057));
            }
            else
            {
                this.isDevelopmentStorage = false;
                this.Account = StorageAccount.Parse(StringLookup.GetString(-588375092) + this.accountName + StringLookup.GetString(-588375166) + this.accountKey);
                try
                {
                    BlockUploader by = new BlockUploader(this.accountName, this.accountKey);
                    (by.CreateRequest(StringLookup.GetString(-588463523), StringLookup.GetString(-588379407), null, null, string.Empty, string.Empty).GetResponse() as HttpWebResponse).Close();
                }
                catch (Exception)
                {
                    throw;
                }
            }
            this.BlobClient = ServiceClientFactory.CreateBlobClient(this.Account);
        }
        catch (Exception)
        {
            throw;
        }
        // The progress handler is installed only for the emulator, because emulator uploads go
        // through UploadBlobFromFile and BlobClient, while account uploads go through
        // BlockUploader, which reports progress itself.
        progressTransfer = new transferDetails();
        bytesSent = 0L;
        if (this.isDevelopmentStorage)
        {
            // For each sent request whose URI contains a looked-up string, reads a header as a
            // byte count, finds the transfer by the decoded URI path and, on the UI thread, adds
            // the count and recomputes the percentage. Example: 4,194,304 bytes credited against a
            // 8,388,608-byte fileSize gives progress 50. A path that is not in activeUploads, or
            // any failure during the synchronous Invoke, is swallowed by the empty catch.
            this.BlobClient.AddRequestSentHandler(new EventHandler<RequestEventArgs>(delegate (object sender, RequestEventArgs e) {
                lock (this.progressLock)
                {
                    if (e.GetRequestUri().ToString().Contains(StringLookup.GetString(-588375191)))
                    {
                        bytesSent = long.Parse(e.GetRequestHeaders()[StringLookup.GetString(-588458251)]);
                        try
                        {
                            progressTransfer = this.activeUploads[HttpUtility.UrlDecode(e.GetRequestUri().AbsolutePath)];
                            this.owner.TransferList.Dispatcher.Invoke(new Action(delegate {
                                progressTransfer.byteLong += bytesSent;
                                progressTransfer.byteDone = FileDetails.GetFriendlySize(progressTransfer.byteLong);
                                progressTransfer.progress = Convert.ToInt32((progressTransfer.byteLong * 100L) / progressTransfer.details.fileSize);
                            }), new object[0]);
                        }
                        catch
                        {
                        }
                    }
                }
            }));
        }
    }

    /// <summary>
    /// Download calls this to get the block blob it fetches attributes from and streams.
    /// </summary>
    public BlobDownloader GetBlobReference(string path)
    {
        return this.BlobClient.GetBlockBlobReference(path);
    }

    /// <summary>
    /// Lazy: containers are listed only when the caller enumerates the result, and each name is
    /// yielded as it arrives.
    /// </summary>
    public override IEnumerable<string> getContainers()
    {
        foreach (BlobContainer item in this.BlobClient.ListContainers())
        {
            yield return item.Name;
        }
    }

    /// <summary>
    /// Synchronous listing. The path must have the form container/prefix: when it has no '/', or
    /// its first '/' is at index 0, nothing is yielded. For example, "photos/2020/" lists container
    /// "photos" under prefix "2020/", while "photos/" gives an empty prefix and lists the whole
    /// container. Only with full does the container become current.
    /// </summary>
    public override IEnumerable<FileDetails> getFileList(string path, bool flat = false, bool full = false)
    {
        string containerName = string.Empty;
        RequestOptions options = new RequestOptions();
        FileDetails details = new FileDetails();
        int num = path.IndexOf('/');
        if (num < 1)
        {
            yield break;
        }
        containerName = path.Substring(0, num);
        if (full)
        {
            lock (this.currentContainer)
            {
                this.currentContainer = containerName;
            }
        }
        string prefix = string.Empty;
        try
        {
            prefix = path.Substring(num + 1);
        }
        catch (Exception)
        {
        }
        BlobContainer listContainer = this.BlobClient.GetContainerReference(containerName);
        if (flat)
        {
            // Flat listing returns blobs at every depth instead of stopping at the first level of
            // directories.
            options.SetUseFlatBlobListing(true);
        }
        IEnumerable<CloudListItem> list;
        if (prefix != string.Empty)
        {
            list = listContainer.GetDirectoryReference(prefix).ListBlobs(options);
        }
        else
        {
            list = listContainer.ListBlobs(options);
        }
        foreach (CloudListItem item in list)
        {
            details = this.ToFileDetails(item);
            // Entries whose name ends with the looked-up string are skipped. Every other name is
            // cut to its last '/' segment and URL-decoded, so "a/b%20c.txt" is yielded as "b
            // c.txt".
            if (details.fileName.EndsWith(StringLookup.GetString(-588468793)))
            {
                continue;
            }
            int startIndex = -1;
            try
            {
                startIndex = details.fileName.LastIndexOf('/');
            }
            catch (Exception)
            {
            }
            if (startIndex != -1)
            {
                details.fileName = details.fileName.Substring(startIndex + 1);
            }
            details.fileName = HttpUtility.UrlDecode(details.fileName);
            yield return details;
        }
    }

    /// <summary>
    /// Yields the same FileDetails shape as getFileList, but fetches through chained async segments
    /// and blocks until the last segment arrives. As an iterator it does nothing until the first
    /// MoveNext, so the semaphore is taken then, not at the call.
    /// </summary>
    public IEnumerable<FileDetails> EnumerateFilesAsync(string f, bool flat, bool full)
    {
        if (full)
        {
            try
            {
                // A fresh event per full listing keeps a signal left from an earlier full run from
                // releasing this wait early.
                this.fullListingDone = new AutoResetEvent(false);
            }
            catch
            {
            }
        }
        if (!full)
        {
            this.ListingLock.WaitOne();
        }
        int num = f.IndexOf('/');
        if (num < 1)
        {
            // Releasing on the early exit keeps the next non-full listing from blocking forever.
            if (!full)
            {
                this.ListingLock.Release();
            }
            yield break;
        }
        // Unlike getFileList, this sets the current container on every call with a valid path,
        // full or not.
        this.currentContainer = f.Substring(0, num);
        string prefix = string.Empty;
        try
        {
            prefix = f.Substring(num + 1);
        }
        catch (Exception)
        {
        }
        if (!full)
        {
            // The list is replaced rather than cleared, so the callbacks of this run append to a
            // new list.
            lock (this.listedItems)
            {
                this.listedItems = new List<CloudListItem>();
            }
        }
        else
        {
            lock (this.fullListedItems)
            {
                this.fullListedItems = new List<CloudListItem>();
            }
        }
        BlobContainer listContainer = this.BlobClient.GetContainerReference(this.currentContainer);
        RequestOptions options = new RequestOptions();
        if (flat)
        {
            options.SetUseFlatBlobListing(true);
        }
        if (prefix != string.Empty)
        {
            BlobDirectory listDirectory = listContainer.GetDirectoryReference(prefix);
            // Stored in a field because the callback finds the directory only through this field.
            this.directory = listDirectory;
            if (!full)
            {
                this.directory.BeginListBlobsSegmented(options, new AsyncCallback(this.OnDirectoryListed), null);
            }
            else
            {
                this.directory.BeginListBlobsSegmented(options, new AsyncCallback(this.OnDirectoryFullListed), null);
            }
        }
        else
        {
            // Stored in a field because the container callbacks end their calls through it.
            this.container = listContainer;
            if (!full)
            {
                this.container.BeginListBlobsSegmented(options, new AsyncCallback(this.OnContainerListed), null);
            }
            else
            {
                this.container.BeginListBlobsSegmented(options, new AsyncCallback(this.OnContainerFullListed), null);
            }
        }
        if (!full)
        {
            // Blocks the enumerating thread until the callback chain signals that no continuation
            // token remains.
            this.listingDone.WaitOne();
        }
        else
        {
            this.fullListingDone.WaitOne();
        }
        FileDetails details = new FileDetails();
        List<CloudListItem> items = new List<CloudListItem>();
        if (!full)
        {
            lock (this.listedItems)
            {
                items = this.listedItems;
            }
        }
        else
        {
            lock (this.fullListedItems)
            {
                items = this.fullListedItems;
            }
        }
        if (!full)
        {
            // Released before the first yield, so a caller that pauses mid-enumeration does not
            // hold up other listings.
            this.ListingLock.Release();
        }
        foreach (CloudListItem item in items)
        {
            details = this.ToFileDetails(item);
            if (details.fileName.EndsWith(StringLookup.GetString(-588468793)))
            {
                continue;
            }
            int startIndex = -1;
            try
            {
                startIndex = details.fileName.LastIndexOf('/');
            }
            catch (Exception)
            {
            }
            if (startIndex != -1)
            {
                details.fileName = details.fileName.Substring(startIndex + 1);
            }
            details.fileName = HttpUtility.UrlDecode(details.fileName);
            yield return details;
        }
    }

    /// <summary>
    /// Ends the current segment and appends its results to listedItems under the list's lock. While
    /// a continuation token remains it starts the next request with that token and flat listing,
    /// and passes itself as the callback again. The chain sets listingDone only when a segment
    /// arrives without a token.
    /// </summary>
    private void OnDirectoryListed(IAsyncResult ria)
    {
        ResultSegment<CloudListItem> aFile = this.directory.EndListBlobsSegmented(ria);
        foreach (CloudListItem obj2 in aFile.GetResults())
        {
            lock (this.listedItems)
            {
                this.listedItems.Add(obj2);
            }
        }
        if (aFile.GetContinuationToken() != null)
        {
            RequestOptions parameters = new RequestOptions();
            parameters.SetUseFlatBlobListing(true);
            this.container.BeginListBlobsSegmented(5, aFile.GetContinuationToken(), parameters, new AsyncCallback(this.OnDirectoryListed), null);
        }
        else
        {
            this.listingDone.Set();
        }
    }

    /// <summary>
    /// Same chain as OnDirectoryListed, started for a listing without a prefix; it also feeds
    /// listedItems and signals listingDone.
    /// </summary>
    private void OnContainerListed(IAsyncResult ria)
    {
        ResultSegment<CloudListItem> aFile = this.container.EndListBlobsSegmented(ria);
        foreach (CloudListItem obj2 in aFile.GetResults())
        {
            lock (this.listedItems)
            {
                this.listedItems.Add(obj2);
            }
        }
        if (aFile.GetContinuationToken() != null)
        {
            RequestOptions parameters = new RequestOptions();
            parameters.SetUseFlatBlobListing(true);
            this.container.BeginListBlobsSegmented(5, aFile.GetContinuationToken(), parameters, new AsyncCallback(this.OnContainerListed), null);
        }
        else
        {
            this.listingDone.Set();
        }
    }

    /// <summary>
    /// Full-listing form of OnDirectoryListed: results go to fullListedItems and the end of the
    /// chain sets fullListingDone.
    /// </summary>
    private void OnDirectoryFullListed(IAsyncResult ria)
    {
        ResultSegment<CloudListItem> aFile = this.directory.EndListBlobsSegmented(ria);
        foreach (CloudListItem obj2 in aFile.GetResults())
        {
            lock (this.fullListedItems)
            {
                this.fullListedItems.Add(obj2);
            }
        }
        if (aFile.GetContinuationToken() != null)
        {
            RequestOptions parameters = new RequestOptions();
            parameters.SetUseFlatBlobListing(true);
            this.container.BeginListBlobsSegmented(5, aFile.GetContinuationToken(), parameters, new AsyncCallback(this.OnDirectoryFullListed), null);
        }
        else
        {
            this.fullListingDone.Set();
        }
    }

    /// <summary>
    /// Full-listing form of OnContainerListed, feeding fullListedItems and signalling
    /// fullListingDone.
    /// </summary>
    private void OnContainerFullListed(IAsyncResult ria)
    {
        ResultSegment<CloudListItem> aFile = this.container.EndListBlobsSegmented(ria);
        foreach (CloudListItem obj2 in aFile.GetResults())
        {
            lock (this.fullListedItems)
            {
                this.fullListedItems.Add(obj2);
            }
        }
        if (aFile.GetContinuationToken() != null)
        {
            RequestOptions parameters = new RequestOptions();
            parameters.SetUseFlatBlobListing(true);
            this.container.BeginListBlobsSegmented(5, aFile.GetContinuationToken(), parameters, new AsyncCallback(this.OnContainerFullListed), null);
        }
        else
        {
            this.fullListingDone.Set();
        }
    }

    /// <summary>
    /// Uses exact type checks, so an object of any other type, including a subclass of these three,
    /// comes back as an empty FileDetails.
    /// </summary>
    private FileDetails ToFileDetails(CloudListItem obj)
    {
        FileDetails thisf = new FileDetails();
        if (obj.GetType() == typeof(BlobDirectory))
        {
            BlobDirectory dirObj = (BlobDirectory) obj;
            // A directory URI ends with '/', so the last split segment is empty and the name is
            // the one before it; ".../photos/2020/" gives "2020".
            string[] strArray = dirObj.GetUri().ToString().Split(new char[] { '/' });
            thisf.fileName = strArray[strArray.Length - 2];
            string name = dirObj.GetContainer().Name;
            // fullPath joins the non-empty segments from the first one equal to the container name
            // onward, putting the looked-up string after each of them.
            int num = 0;
            for (int i = 0; i <= strArray.Length; i++)
            {
                if (strArray[i] == name)
                {
                    num = i;
                    break;
                }
            }
            string str2 = string.Empty;
            for (int j = num; j < strArray.Length; j++)
            {
                if (strArray[j] != string.Empty)
                {
                    str2 = str2 + strArray[j] + StringLookup.GetString(-588468793);
                }
            }
            thisf.fullPath = str2;
        }
        if (obj.GetType() == typeof(CloudBlob))
        {
            CloudBlob blobItem = (CloudBlob) obj;
            // Names that end with the looked-up string are kept whole; others keep only the part
            // after the last '/', or the whole name when there is no '/'.
            if (!blobItem.Name.EndsWith(StringLookup.GetString(-588468793)))
            {
                int index = blobItem.Name.LastIndexOf('/');
                if (index == -1)
                {
                    thisf.fileName = blobItem.Name;
                }
                else
                {
                    thisf.fileName = blobItem.Name.Substring(index + 1);
                }
            }
            else
            {
                thisf.fileName = blobItem.Name;
            }
            thisf.fullPath = blobItem.GetContainer().Name + StringLookup.GetString(-588468793) + blobItem.Name;
            thisf.lastEdit = blobItem.GetProperties().GetLastModifiedUtc();
            thisf.size = FileDetails.GetFriendlySize(blobItem.GetProperties().GetLength());
            thisf.fileSize = blobItem.GetProperties().GetLength();
            // Blobs carry no creation date here, so DateTime's minimum date is stored.
            thisf.creationDate = new DateTime(1, 1, 1);
        }
        if (obj.GetType() == typeof(BlobItem))
        {
            // For this type the plain name serves as both fileName and fullPath.
            BlobItem file = (BlobItem) obj;
            thisf.fileName = file.Name;
            thisf.fullPath = thisf.fileName;
            thisf.lastEdit = file.GetProperties().GetLastModifiedUtc();
            thisf.size = FileDetails.GetFriendlySize(file.GetProperties().GetLength());
            thisf.fileSize = file.GetProperties().GetLength();
        }
        return thisf;
    }

    /// <summary>
    /// Normalises the name before checking it: spaces become '-' and letters are lowercased, so "My
    /// Photos" becomes "my-photos". Lengths outside 3 to 63 and names that fail the looked-up
    /// pattern throw. Returns true when the container was created and false when CreateIfNotExist
    /// reports that it already existed.
    /// </summary>
    public override bool addContainer(string name)
    {
        name = name.Replace(' ', '-');
        name = name.ToLower();
        if (name.Length < 3)
        {
            throw new Exception(Translator.GetTrad(StringLookup.GetString(-588375151)));
        }
        if (name.Length > 0x3f)
        {
            throw new Exception(Translator.GetTrad(StringLookup.GetString(-588375151)));
        }
        if (!Regex.IsMatch(name, StringLookup.GetString(-588375462)))
        {
            throw new Exception(Translator.GetTrad(StringLookup.GetString(-588375499)));
        }
        try
        {
            if (this.BlobClient.GetContainerReference(name).CreateIfNotExist())
            {
                return true;
            }
            return false;
        }
        catch (Exception)
        {
            throw;
        }
    }

    /// <summary>
    /// Any failure, including a missing container, yields false instead of an exception.
    /// </summary>
    public override bool deleteContainer(string name)
    {
        try
        {
            this.BlobClient.GetContainerReference(name).Delete();
            return true;
        }
        catch (Exception)
        {
            return false;
        }
    }

    /// <summary>
    /// Trims the name and turns spaces into '-', then validates only the last '/' segment. The
    /// folder is created as a blob in the current container whose name is k plus the looked-up
    /// string, and that same text is uploaded as its content. An invalid name throws.
    /// </summary>
    public override bool addFolder(string k)
    {
        k = k.Trim().Replace(' ', '-');
        if (this.IsValidFolderName(k.Substring(k.LastIndexOf('/') + 1)))
        {
            CloudBlob b = this.BlobClient.GetContainerReference(this.currentContainer).GetBlobReference(k + StringLookup.GetString(-588468793));
            b.UploadText(k + StringLookup.GetString(-588468793));
            return true;
        }
        throw new Exception(StringLookup.GetString(-588375689));
    }

    /// <summary>
    /// A name is valid only if it matches the looked-up pattern, is 3 to 255 characters long and
    /// does not contain a second looked-up string.
    /// </summary>
    private bool IsValidFolderName(string k)
    {
        Regex regex = new Regex(StringLookup.GetString(-588375731));
        if (!regex.IsMatch(k))
        {
            return false;
        }
        if ((k.Length < 3) || (k.Length > 0xff))
        {
            return false;
        }
        if (k.Contains(StringLookup.GetString(-588471113)))
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Any exception from either delete path becomes false, so callers get no detail about the
    /// failure.
    /// </summary>
    public override bool delete(string path, bool isFolder)
    {
        try
        {
            if (isFolder)
            {
                this.DeleteFolder(path);
            }
            else
            {
                this.DeleteFile(path);
            }
            return true;
        }
        catch (Exception)
        {
            return false;
        }
    }

    /// <summary>
    /// Decodes the path, then deletes every blob listed flat, with all details, whose name starts
    /// with the current container, the looked-up string and the path. The retry policy (20 retries,
    /// no delay) is set on the shared BlobClient, so it stays in force for every later call. An
    /// item that is not a CloudBlob fails the cast and throws, which delete turns into false.
    /// </summary>
    private void DeleteFolder(string path)
    {
        path = HttpUtility.UrlDecode(path);
        this.BlobClient.SetRetryPolicy(RetryPolicy.Retry(20, TimeSpan.Zero));
        this.BlobClient.GetContainerReference(this.currentContainer);
        RequestOptions parameters = new RequestOptions();
        parameters.SetUseFlatBlobListing(true);
        parameters.SetListingDetails(ListingDetail.All);
        foreach (CloudListItem item in this.BlobClient.ListBlobsWithPrefix(this.currentContainer + StringLookup.GetString(-588468793) + path, parameters))
        {
            ((CloudBlob) item).Delete();
        }
    }

    /// <summary>
    /// Deletes the blob in the current container together with its snapshots.
    /// </summary>
    private void DeleteFile(string path)
    {
        CloudBlob b = this.BlobClient.GetContainerReference(this.currentContainer).GetBlobReference(path);
        RequestOptions parameters = new RequestOptions();
        parameters.SetDeleteSnapshotsOption(DeleteSnapshotOption.IncludeSnapshots);
        parameters.SetUseFlatBlobListing(true);
        b.Delete(parameters);
    }

    /// <summary>
    /// Fetching attributes first gets the remote length used to presize the file. If that fetch
    /// fails, the method returns without changing the transfer's status.
    /// </summary>
    public override void Download(transferDetails el)
    {
        BlobDownloader fileBlobRef = this.GetBlobReference(el.remotePath);
        try
        {
            fileBlobRef.FetchAttributes();
        }
        catch (Exception)
        {
            return;
        }
        ProgressStream destinationStream;
        try
        {
            // The local folder is the part of localPath up to and including the last occurrence of
            // a looked-up string; it is created when missing before the file is opened.
            if (!Directory.Exists(el.localPath.Substring(0, el.localPath.LastIndexOf(StringLookup.GetString(-588460500)) + 1)))
            {
                Directory.CreateDirectory(el.localPath.Substring(0, el.localPath.LastIndexOf(StringLookup.GetString(-588460500)) + 1));
            }
            // FileMode.Create truncates any existing local file. Progress events from the wrapper
            // reach OnProgressChanged, which can also abort the download.
            destinationStream = new ProgressStream(new FileStream(el.localPath, FileMode.Create), el);
            destinationStream.ProgressChanged += new EventHandler<ProgressChangedEventArgs>(this.OnProgressChanged);
            destinationStream.SetLength(fileBlobRef.GetProperties().GetLength());
        }
        catch (Exception exception)
        {
            el.status = transferDetails.currentStatus.faulted;
            el.statusText = Translator.GetTrad(StringLookup.GetString(-588336718)) + StringLookup.GetString(-588381845) + exception.Message;
            if (this.refreshView)
            {
                this.owner.TransferList.Dispatcher.BeginInvoke(new Action(this.RefreshAfterDownloadError), new object[0]);
            }
            return;
        }
        el.status = transferDetails.currentStatus.working;
        el.statusText = Translator.GetTrad(StringLookup.GetString(-588375759));
        el.byteDone = StringLookup.GetString(-588375799);
        el.progress = 0;
        if (this.refreshView)
        {
            this.owner.TransferList.Dispatcher.BeginInvoke(new Action(this.RefreshAfterDownloadStart), new object[0]);
        }
        long num2 = 0L;
        try
        {
            fileBlobRef.DownloadToStream(destinationStream);
            num2 = destinationStream.Length;
            destinationStream.Close();
            // The local file takes the remote last-edit time, so later comparisons of the two
            // times can match.
            File.SetLastWriteTimeUtc(el.localPath, el.details.lastEdit);
        }
        catch (Exception)
        {
            // An abort in non-interactive mode returns without touching the status. In interactive
            // mode the transfer is marked aborted; any other failure is marked faulted.
            if (el.aborted)
            {
                if (this.IsInteractive)
                {
                    el.progress = 0;
                    el.status = transferDetails.currentStatus.aborted;
                    el.statusText = Translator.GetTrad(StringLookup.GetString(-588379505));
                }
                else
                {
                    return;
                }
            }
            else
            {
                el.status = transferDetails.currentStatus.faulted;
                el.statusText = Translator.GetTrad(StringLookup.GetString(-588336718));
            }
            if (this.refreshView)
            {
                this.owner.TransferList.Dispatcher.BeginInvoke(new Action(delegate {
                    this.owner.TransferList.Items.Refresh();
                }), new object[0]);
            }
            return;
        }
        // The download counts as finished only when the final stream length equals the transfer's
        // recorded length.
        if (el.fileLenght != num2)
        {
            el.status = transferDetails.currentStatus.faulted;
            el.statusText = Translator.GetTrad(StringLookup.GetString(-588336718));
            if (this.refreshView)
            {
                this.owner.TransferList.Dispatcher.BeginInvoke(new Action(this.RefreshAfterDownloadMismatch), new object[0]);
            }
        }
        else
        {
            el.status = transferDetails.currentStatus.finished;
            el.statusText = Translator.GetTrad(StringLookup.GetString(-588375785));
            el.progress = 100;
            if (this.refreshView)
            {
                this.owner.TransferList.Dispatcher.BeginInvoke(new Action(this.RefreshAfterDownloadFinished), new object[0]);
            }
        }
    }

    /// <summary>
    /// The emulator goes through UploadBlobFromFile. Otherwise the file is opened before any status
    /// change, so an open failure is rethrown to the caller with the transfer untouched.
    /// </summary>
    public override void Upload(transferDetails el)
    {
        if (this.isDevelopmentStorage)
        {
            this.UploadBlobFromFile(el);
        }
        else
        {
            BlockUploader coordinator = new BlockUploader(this.accountName, this.accountKey);
            this.currentFileByteDone = 0L;
            FileStream stream = null;
            try
            {
                stream = Alphaleonis.Win32.Filesystem.File.Open(el.localPath, System.IO.FileMode.Open);
            }
            catch (Exception)
            {
                throw;
            }
            el.status = transferDetails.currentStatus.starting;
            el.statusText = Translator.GetTrad(StringLookup.GetString(-588375582));
            el.byteDone = StringLookup.GetString(-588375799);
            el.progress = 0;
            if (this.IsInteractive)
            {
                if (this.refreshView)
                {
                    this.owner.TransferList.Dispatcher.BeginInvoke(new Action(this.RefreshAfterUploadStart), new object[0]);
                }
                else
                {
                    this.consoleError = string.Empty;
                }
            }
            long num3 = 0L;
            try
            {
                // Blocks are 0x400000 = 4,194,304 bytes. The blockIds array has one slot per
                // block, rounded up: a 10,000,000-byte file needs 3 blocks of 4,194,304, 4,194,304
                // and 1,611,392 bytes.
                int count = 0x400000;
                byte[] data = new byte[count];
                string[] blockIds = new string[Convert.ToInt32(Math.Ceiling(el.fileLenght / ((decimal)count)))];
                int num2 = 0;
                int num5 = 0;
                string lastDate = el.details.lastDate().ToString(StringLookup.GetString(-588457560), CultureInfo.InvariantCulture);
                // num5 holds the offset where the current block starts and is passed to PutBlock
                // with the block index num2; the loop then moves i to the new offset through num5.
                for (long i = 0L; i < el.fileLenght; i = num5)
                {
                    if ((el.fileLenght - i) >= count)
                    {
                        i += stream.Read(data, 0, data.Length);
                        coordinator.PutBlock(el.remotePath, num2, blockIds, data, el, num5);
                        num2++;
                    }
                    else
                    {
                        // The last partial block is read into a buffer of exactly the remaining
                        // size, so no zero padding is sent.
                        byte[] buffer2 = new byte[el.fileLenght - i];
                        i += stream.Read(buffer2, 0, buffer2.Length);
                        coordinator.PutBlock(el.remotePath, num2, blockIds, buffer2, el, num5);
                        num2++;
                    }
                    num5 = (int) i;
                }
                // The block list is committed, with the formatted last-edit date, only if the
                // transfer was not aborted. Otherwise num3 stays 0 and the length check below
                // marks the transfer faulted.
                if (!el.aborted)
                {
                    coordinator.PutBlockList(el.remotePath, blockIds, lastDate);
                    num3 = stream.Length;
                }
                stream.Close();
            }
            catch (Exception exception)
            {
                // On failure the transfer is marked aborted or faulted. In interactive mode it is
                // also removed from the owner's list, under a lock on that list. In
                // non-interactive mode a non-abort failure is reported only through consoleError,
                // with the exception message.
                if (el.aborted)
                {
                    if (this.IsInteractive)
                    {
                        el.progress = 0;
                        lock (this.owner.Transfers)
                        {
                            this.owner.Transfers.Remove(el);
                        }
                    }
                    el.status = transferDetails.currentStatus.aborted;
                    el.statusText = Translator.GetTrad(StringLookup.GetString(-588379489));
                }
                else if (this.IsInteractive)
                {
                    lock (this.owner.Transfers)
                    {
                        this.owner.Transfers.Remove(el);
                    }
                    el.status = transferDetails.currentStatus.faulted;
                    el.statusText = Translator.GetTrad(StringLookup.GetString(-588336718));
                    if (this.refreshView)
                    {
                        this.owner.TransferList.Dispatcher.BeginInvoke(new Action(this.RefreshAfterUploadError), new object[0]);
                    }
                }
                else
                {
                    this.consoleError = Translator.GetTrad(StringLookup.GetString(-588375564)) + StringLookup.GetString(-588381845) + exception.Message;
                }
                return;
            }
            // Success requires the committed stream length to equal the transfer's length.
            // Non-interactive runs put both numbers in consoleError on a mismatch and clear it on
            // success.
            if (el.fileLenght != num3)
            {
                if (this.IsInteractive)
                {
                    el.status = transferDetails.currentStatus.faulted;
                    el.statusText = Translator.GetTrad(StringLookup.GetString(-588336718));
                    if (this.refreshView)
                    {
                        this.owner.TransferList.Dispatcher.BeginInvoke(new Action(delegate {
                            this.owner.TransferList.Items.Refresh();
                        }), new object[0]);
                    }
                }
                else
                {
                    this.consoleError = StringLookup.GetString(-588375606) + el.fileLenght.ToString() + StringLookup.GetString(-588375630) + num3.ToString();
                }
            }
            else if (this.IsInteractive)
            {
                el.byteDone = FileDetails.GetFriendlySize(num3);
                el.status = transferDetails.currentStatus.finished;
                el.statusText = Translator.GetTrad(StringLookup.GetString(-588375785));
                el.progress = 100;
                if (this.refreshView)
                {
                    this.owner.TransferList.Dispatcher.BeginInvoke(new Action(delegate {
                        this.owner.TransferList.Items.Refresh();
                    }), new object[0]);
                }
            }
            else
            {
                this.consoleError = string.Empty;
            }
        }
    }

    /// <summary>
    /// Registers the transfer in activeUploads first, so connect's request handler can credit sent
    /// bytes to it. Dictionary.Add throws for a second upload to the same decoded path before any
    /// file is opened.
    /// </summary>
    public void UploadBlobFromFile(transferDetails el)
    {
        lock (this.activeUploads)
        {
            this.activeUploads.Add(HttpUtility.UrlDecode(el.AbsolutePath), el);
        }
        el.byteLong = 0L;
        BlobDownloader fileBlobRef = new BlobDownloader(el.remotePath, this.BlobClient);
        this.currentFileByteDone = 0L;
        FileStream stream = null;
        try
        {
            stream = Alphaleonis.Win32.Filesystem.File.Open(el.localPath, System.IO.FileMode.Open, System.IO.FileAccess.Read);
        }
        catch (Exception)
        {
            lock (this.activeUploads)
            {
                this.activeUploads.Remove(HttpUtility.UrlDecode(el.AbsolutePath));
            }
            throw;
        }
        // The read stream is wrapped so that OnProgressChanged can pause or abort the upload; it
        // is presized to the recorded file length.
        ProgressStream destinationStream = new ProgressStream(stream, el);
        destinationStream.ProgressChanged += new EventHandler<ProgressChangedEventArgs>(this.OnProgressChanged);
        destinationStream.SetLength(el.fileLenght);
        el.status = transferDetails.currentStatus.starting;
        el.statusText = Translator.GetTrad(StringLookup.GetString(-588375582));
        el.byteDone = StringLookup.GetString(-588375799);
        el.progress = 0;
        if (this.IsInteractive)
        {
            if (this.refreshView)
            {
                this.owner.TransferList.Dispatcher.BeginInvoke(new Action(this.RefreshAfterBlobUploadStart), new object[0]);
            }
            else
            {
                this.consoleError = string.Empty;
            }
        }
        long num2 = 0L;
        try
        {
            // SetProperties follows the upload so the blob's properties are written after its
            // content.
            fileBlobRef.UploadFromStream(destinationStream);
            fileBlobRef.SetProperties();
            num2 = destinationStream.Length;
            destinationStream.Close();
        }
        catch (Exception exception)
        {
            lock (this.activeUploads)
            {
                this.activeUploads.Remove(HttpUtility.UrlDecode(el.AbsolutePath));
            }
            if (el.aborted)
            {
                if (this.IsInteractive)
                {
                    el.progress = 0;
                    lock (this.owner.Transfers)
                    {
                        this.owner.Transfers.Remove(el);
                    }
                }
                el.status = transferDetails.currentStatus.aborted;
                el.statusText = Translator.GetTrad(StringLookup.GetString(-588379489));
            }
            else if (this.IsInteractive)
            {
                lock (this.owner.Transfers)
                {
                    this.owner.Transfers.Remove(el);
                }
                el.status = transferDetails.currentStatus.faulted;
                el.statusText = Translator.GetTrad(StringLookup.GetString(-588336718));
                if (this.refreshView)
                {
                    this.owner.TransferList.Dispatcher.BeginInvoke(new Action(this.RefreshAfterBlobUploadError), new object[0]);
                }
            }
            else
            {
                this.consoleError = Translator.GetTrad(StringLookup.GetString(-588375564)) + StringLookup.GetString(-588381845) + exception.Message;
            }
            return;
        }
        if (el.fileLenght != num2)
        {
            if (this.IsInteractive)
            {
                lock (this.activeUploads)
                {
                    this.activeUploads.Remove(HttpUtility.UrlDecode(el.AbsolutePath));
                }
                el.status = transferDetails.currentStatus.faulted;
                el.statusText = Translator.GetTrad(StringLookup.GetString(-588336718));
                if (this.refreshView)
                {
                    this.owner.TransferList.Dispatcher.BeginInvoke(new Action(this.RefreshAfterBlobUploadMismatch), new object[0]);
                }
            }
            else
            {
                this.consoleError = StringLookup.GetString(-588375606) + el.fileLenght.ToString() + StringLookup.GetString(-588375630) + num2.ToString();
            }
        }
        else if (this.IsInteractive)
        {
            lock (this.activeUploads)
            {
                this.activeUploads.Remove(HttpUtility.UrlDecode(el.AbsolutePath));
            }
            el.byteDone = FileDetails.GetFriendlySize(num2);
            el.status = transferDetails.currentStatus.finished;
            el.statusText = Translator.GetTrad(StringLookup.GetString(-588375785));
            el.progress = 100;
            if (this.refreshView)
            {
                this.owner.TransferList.Dispatcher.BeginInvoke(new Action(delegate {
                    this.owner.TransferList.Items.Refresh();
                }), new object[0]);
            }
        }
        else
        {
            this.consoleError = string.Empty;
        }
    }

    /// <summary>
    /// Runs on the transfer thread for each ProgressStream event. For downloads the percentage is
    /// bytesTransferred * 100 / total, with the total taken from UserState: 1,048,576 of 4,194,304
    /// gives 25, and a total of 0 gives 100. For uploads only the status text changes.
    /// </summary>
    private void OnProgressChanged(object sender, ProgressChangedEventArgs e)
    {
        ProgressStream stream = (ProgressStream) sender;
        if (stream.download.tranType == transferDetails.transferType.down)
        {
            long bytesTransferred = stream.bytesTransferred;
            long num2 = Convert.ToInt32(e.UserState);
            int num3 = 0;
            if (num2 != 0L)
            {
                num3 = Convert.ToInt32((bytesTransferred * 100L) / num2);
            }
            else
            {
                num3 = 100;
            }
            stream.download.statusText = Translator.GetTrad(StringLookup.GetString(-588375674));
            stream.download.byteDone = FileDetails.GetFriendlySize(bytesTransferred);
            stream.download.progress = num3;
        }
        if (stream.download.tranType == transferDetails.transferType.up)
        {
            stream.download.statusText = Translator.GetTrad(StringLookup.GetString(-588375660));
        }
        // A paused transfer blocks here until pauseSemaphore is released; the flag is then cleared
        // so the next event does not block again.
        if (stream.download.pause)
        {
            stream.download.pauseSemaphore.WaitOne();
            stream.download.pause = false;
        }
        // Abort works by closing the stream and throwing from inside the stream operation. The
        // caller's catch block then finds el.aborted set and records the abort.
        if (stream.download.aborted)
        {
            stream.download.status = transferDetails.currentStatus.aborted;
            stream.download.statusText = Translator.GetTrad(StringLookup.GetString(-588379489));
            stream.Close();
            stream.Dispose();
            throw new Exception(StringLookup.GetString(-588379489));
        }
    }

    /// <summary>
    /// Async download completion: expects a TransferState as AsyncState. It removes the transfer
    /// from activeUploads, ignoring any failure there, and checks the length before ending the
    /// download.
    /// </summary>
    private void OnDownloadCompleted(IAsyncResult ria)
    {
        TransferState state = (TransferState) ria.AsyncState;
        BlobDownloader blob = state.Blob;
        ProgressStream stream = (ProgressStream) state.Stream;
        try
        {
            lock (this.activeUploads)
            {
                this.activeUploads.Remove(state.Transfer.AbsolutePath);
            }
        }
        catch (Exception)
        {
        }
        if (state.Transfer.fileLenght != stream.Length)
        {
            state.Transfer.status = transferDetails.currentStatus.faulted;
            state.Transfer.statusText = Translator.GetTrad(StringLookup.GetString(-588336718));
            if (this.refreshView)
            {
                this.owner.TransferList.Dispatcher.BeginInvoke(new Action(delegate {
                    this.owner.TransferList.Items.Refresh();
                }), new object[0]);
            }
            return;
        }
        try
        {
            blob.EndDownloadToStream(ria);
            stream.Close();
            state.Transfer.status = transferDetails.currentStatus.finished;
            state.Transfer.statusText = Translator.GetTrad(StringLookup.GetString(-588375785));
            if (this.refreshView)
            {
                this.owner.TransferList.Dispatcher.BeginInvoke(new Action(delegate {
                    this.owner.TransferList.Items.Refresh();
                }), new object[0]);
            }
        }
        catch (TransferException)
        {
            // A TransferException from a transfer that was not aborted is marked faulted and
            // rethrown. After an abort the same exception is absorbed and the status set to
            // aborted.
            if (!state.IsAborted)
            {
                state.Transfer.status = transferDetails.currentStatus.faulted;
                state.Transfer.statusText = Translator.GetTrad(StringLookup.GetString(-588336718));
                if (this.refreshView)
                {
                    this.owner.TransferList.Dispatcher.BeginInvoke(new Action(delegate {
                        this.owner.TransferList.Items.Refresh();
                    }), new object[0]);
                }
                throw;
            }
            state.Transfer.status = transferDetails.currentStatus.aborted;
            state.Transfer.statusText = Translator.GetTrad(StringLookup.GetString(-588375964));
            if (this.refreshView)
            {
                this.owner.TransferList.Dispatcher.BeginInvoke(new Action(this.RefreshAfterAbort), new object[0]);
            }
        }
    }

    /// <summary>
    /// Builds the remote name from container k. With no newFolder, it is the local file name after
    /// the last '\\'. Otherwise it is the last segment of newFolder followed by the rest of
    /// localPath past newFolder. Example: newFolder "C:\\data" and localPath "C:\\data\\sub\\a.txt"
    /// give k, the looked-up string, "data", the looked-up string, then "sub\\a.txt" with its
    /// backslash kept. When newFolder ends with a looked-up string, its first character and another
    /// looked-up string stand in for that segment.
    /// </summary>
    public override string generateRemotePath(string k, string localPath, string newFolder)
    {
        if (newFolder.Length == 0)
        {
            return (k + StringLookup.GetString(-588468793) + localPath.Substring(localPath.LastIndexOf('\\') + 1));
        }
        if (newFolder.EndsWith(StringLookup.GetString(-588460500)))
        {
            return (k + StringLookup.GetString(-588468793) + newFolder.ElementAt<char>(0) + StringLookup.GetString(-588375948) + localPath.Substring(newFolder.Length + 1));
        }
        return (k + StringLookup.GetString(-588468793) + newFolder.Substring(newFolder.LastIndexOf('\\') + 1) + StringLookup.GetString(-588468793) + localPath.Substring(newFolder.Length + 1));
    }

    /// <summary>
    /// Keeps the first two characters of localPath as the root and drops the third. Both localPath
    /// and the part of k after the first '/' are cut just before the first occurrence of newFolder,
    /// which may sit inside a longer segment. Example: localPath "C:\\data\\x", k "photos/2020/x"
    /// and newFolder "x" leave "data" and "2020", so the result is "C:", then "data", "2020" and
    /// "x", each preceded by the looked-up string.
    /// </summary>
    public override string generateLocalPath(string k, string localPath, string newFolder)
    {
        int num;
        string path = localPath.Substring(0, 2);
        localPath = localPath.Substring(3);
        num = localPath.IndexOf(newFolder);
        if (num > 0)
        {
            localPath = localPath.Substring(0, num - 1);
        }
        if (num == 0)
        {
            localPath = string.Empty;
        }
        k = k.Substring(k.IndexOf('/') + 1);
        num = k.IndexOf(newFolder);
        if (num > 0)
        {
            k = k.Substring(0, num - 1);
        }
        if (num == 0)
        {
            k = string.Empty;
        }
        string[] strArray = localPath.Split(new char[] { '\\' });
        // Union drops duplicate segments, so a name that appears in both the local and remote
        // parts, or twice in one part, is joined only once.
        foreach (string str2 in strArray.Union<string>(k.Split(new char[] { '/' })))
        {
            if (str2 != string.Empty)
            {
                path = path + StringLookup.GetString(-588460500) + str2;
            }
        }
        return (path + StringLookup.GetString(-588460500) + newFolder);
    }

    /// <summary>
    /// Returns false only for ResourceNotFound; other storage errors and other exception types
    /// reach the caller.
    /// </summary>
    public override bool fileExists(string path)
    {
        CloudBlob b = new CloudBlob(path, this.BlobClient);
        try
        {
            b.FetchAttributes();
            return true;
        }
        catch (StorageException exception)
        {
            if (exception.GetErrorCode() == Microsoft.WindowsAzure.StorageClient.StorageErrorCode.ResourceNotFound)
            {
                return false;
            }
            throw;
        }
    }

    public override FileDetails getFileInfo(string path)
    {
        try
        {
            FileDetails thisf = new FileDetails();
            CloudBlob obj2 = new CloudBlob(path, this.BlobClient);
            obj2.FetchAttributes();
            // The blob branch of ToFileDetails fills in the name, path, size and last-edit time.
            thisf = this.ToFileDetails(obj2);
            // Drops the sub-second part: 0x989680 is 10,000,000 ticks, one second, so 12:00:05.7
            // becomes 12:00:05 and the DateTimeKind is kept.
            thisf.lastEdit = new DateTime(thisf.lastEdit.Ticks - (thisf.lastEdit.Ticks % 0x989680L), thisf.lastEdit.Kind);
            return thisf;
        }
        catch (Exception)
        {
            throw;
        }
    }

    /// <summary>
    /// Any exception counts as a missing container, including network or permission errors.
    /// </summary>
    public override bool containerExists(string path)
    {
        BlobContainer aContainerObj = this.BlobClient.GetContainerReference(path);
        try
        {
            aContainerObj.FetchAttributes();
            return true;
        }
        catch (Exception)
        {
            return false;
        }
    }

    /// <summary>
    /// Matches only when k equals the string getCloudServiceName returns and e and c equal the
    /// stored name and key.
    /// </summary>
    public override bool checkLoginData(string k, string e, string c)
    {
        if (((k == StringLookup.GetString(-588376938)) && (e == this.accountName)) && (c == this.accountKey))
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// This and the helpers below only redraw the TransferList; the transfer methods queue them
    /// with Dispatcher.BeginInvoke because the list must be touched on the UI thread.
    /// </summary>
    private void RefreshAfterDownloadError()
    {
        this.owner.TransferList.Items.Refresh();
    }

    /// <summary>
    /// Queued by Download once the transfer has been marked working.
    /// </summary>
    private void RefreshAfterDownloadStart()
    {
        this.owner.TransferList.Items.Refresh();
    }

    /// <summary>
    /// Queued by Download when the final stream length differs from the recorded length.
    /// </summary>
    private void RefreshAfterDownloadMismatch()
    {
        this.owner.TransferList.Items.Refresh();
    }

    /// <summary>
    /// Queued by Download after the status is set to finished at 100 percent.
    /// </summary>
    private void RefreshAfterDownloadFinished()
    {
        this.owner.TransferList.Items.Refresh();
    }

    /// <summary>
    /// Queued by Upload when the block upload starts in interactive mode.
    /// </summary>
    private void RefreshAfterUploadStart()
    {
        this.owner.TransferList.Items.Refresh();
    }

    /// <summary>
    /// Queued by Upload after an interactive failure that was not an abort.
    /// </summary>
    private void RefreshAfterUploadError()
    {
        this.owner.TransferList.Items.Refresh();
    }

    /// <summary>
    /// Queued by UploadBlobFromFile at the start of an emulator upload.
    /// </summary>
    private void RefreshAfterBlobUploadStart()
    {
        this.owner.TransferList.Items.Refresh();
    }

    /// <summary>
    /// Queued by UploadBlobFromFile after an interactive failure that was not an abort.
    /// </summary>
    private void RefreshAfterBlobUploadError()
    {
        this.owner.TransferList.Items.Refresh();
    }

    /// <summary>
    /// Queued by UploadBlobFromFile when the uploaded length differs from the recorded length.
    /// </summary>
    private void RefreshAfterBlobUploadMismatch()
    {
        this.owner.TransferList.Items.Refresh();
    }

    /// <summary>
    /// Queued by OnDownloadCompleted when an aborted download ends with a TransferException.
    /// </summary>
    private void RefreshAfterAbort()
    {
        this.owner.TransferList.Items.Refresh();
    }
}
