using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using CommonLogic.AbstractClasses;

namespace CommonLogic.Objects
{
    /// <summary>
    /// One upload or download: the files at both ends, its progress and state. The transfer lists
    /// bind to these properties.
    /// </summary>
    public class transferDetails
    {
        public enum transferType
        {
            UPLOAD,
            DOWNLOAD,
            // Names of the command-line and provider code for the same two.
            upload = UPLOAD,
            up = UPLOAD,
            down = DOWNLOAD
        }

        public enum currentStatus
        {
            QUEUED,
            starting,
            RUNNING,
            UPLOADING,
            DOWNLOADING,
            COMPLETED,
            ERROR,
            ABORTED,
            // Names of the command-line and provider code for the same states.
            queued = QUEUED,
            working = RUNNING,
            finished = COMPLETED,
            faulted = ERROR,
            aborted = ABORTED
        }

        public string type { get; set; }
        public CloudClass cloudIstance { get; set; }
        public transferType tranType { get; set; }
        public currentStatus status { get; set; }
        public string statusText { get; set; }
        public string fileName { get; set; }
        public string localPath { get; set; }
        public string remotePath { get; set; }
        // "/account/container/path" of the blob.
        public string AbsolutePath { get; set; }
        public string container { get; set; }
        public FileDetails details { get; set; }
        public long fileLenght { get; set; }
        public string byteTotal { get; set; }
        public string byteDone { get; set; }
        public long byteLong { get; set; }
        public int progress { get; set; }
        public int lastProgress { get; set; }
        public DateTime timeStart { get; set; }
        public bool pause { get; set; }
        public bool aborted { get; set; }
        // Released to resume a paused transfer.
        public Semaphore pauseSemaphore { get; } = new Semaphore(0, 1);
    }

    /// <summary>
    /// A local file or a cloud item as the lists show it.
    /// </summary>
    public class FileDetails
    {
        public string fileName { get; set; }
        public string fullPath { get; set; }
        public string size { get; set; }
        public long fileSize { get; set; }
        public DateTime lastEdit { get; set; }
        public DateTime creationDate { get; set; }
        // The icon shown beside the name.
        public object flag { get; set; }
        public bool loadFlag { get; set; }
        public string getFileInfoError { get; set; } = string.Empty;

        /// <summary>
        /// Reads name, size and dates of the local file; false (with getFileInfoError) when it can't be read.
        /// </summary>
        public bool getLocalFileInfo(string path)
        {
            try
            {
                var info = new FileInfo(path);
                fullPath = info.FullName;
                fileName = info.Name;
                fileSize = info.Length;
                size = GetFriendlySize(info.Length);
                lastEdit = info.LastWriteTimeUtc;
                creationDate = info.CreationTimeUtc;
                getFileInfoError = string.Empty;
                return true;
            }
            catch (Exception e)
            {
                fullPath = path;
                getFileInfoError = e.Message;
                return false;
            }
        }

        // The later of the last write and the creation (a copied file can be newer by creation).
        public DateTime lastDate()
        {
            return lastEdit > creationDate ? lastEdit : creationDate;
        }

        /// <summary>
        /// The size in the largest unit that keeps it at 1 or more, e.g. 1536 gives "1.5 KB".
        /// </summary>
        public static string GetFriendlySize(long bytes)
        {
            string[] units = { "B", "KB", "MB", "GB", "TB" };
            double value = bytes;
            int unit = 0;
            while (value >= 1024 && unit < units.Length - 1)
            {
                value /= 1024;
                unit++;
            }
            return value.ToString(unit == 0 ? "0" : "0.#") + " " + units[unit];
        }
    }
}

namespace CommonLogic.AbstractClasses
{
    using System.Collections.Generic;
    using CommonLogic.Objects;

    /// <summary>
    /// A cloud storage service: its containers, folders and files, and the transfers to and from it.
    /// </summary>
    public abstract class CloudClass
    {
        // Shadow copies may be used to read files in use.
        public bool isVSSEnabled;
        // The error of the last console transfer (empty when it succeeded).
        public string consoleError = string.Empty;
        public long currentFileByteDone;

        public abstract string getAccount();
        public abstract string getCloudServiceName();
        public abstract string getRemotePath(string path);
        public abstract void setLoginParameters(string account, string key);
        public abstract void connect();
        public abstract bool checkLoginData(string account, string key, string extra);
        public abstract IEnumerable<string> getContainers();
        public abstract bool addContainer(string name);
        public abstract bool deleteContainer(string name);
        public abstract bool containerExists(string path);
        public abstract IEnumerable<FileDetails> getFileList(string path, bool flat = false, bool full = false);
        public abstract bool addFolder(string path);
        public abstract bool delete(string path, bool isFolder);
        public abstract bool fileExists(string path);
        public abstract FileDetails getFileInfo(string path);
        public abstract string generateRemotePath(string container, string localPath, string rootFolder);
        public abstract string generateLocalPath(string remotePath, string localFolder, string newFolder);
        public abstract void Upload(transferDetails transfer);
        public abstract void Download(transferDetails transfer);
    }
}
