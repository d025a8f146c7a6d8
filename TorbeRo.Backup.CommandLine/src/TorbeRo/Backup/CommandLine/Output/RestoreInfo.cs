/*
 * Gathers what a restore run reports: the account, the restore properties, the file and folder
 * lists, the items not found, and a download summary with counts and per-file failures. The
 * constructor creates each of these parts, so a fresh RestoreInfo can be filled in without null
 * checks.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using TorbeRo.Base.CommandLine;

namespace TorbeRo.Backup.CommandLine.Output
{
    /// <summary>
    /// RESTORE command output object
    /// </summary>
    [Serializable]
    [DataContract]
    [System.Reflection.Obfuscation]
    public class RestoreInfo : OutputObjectBase
    {
        /// <summary>
        /// Gets or sets the account.
        /// </summary>
        [DataMember]
        public AccountInfo Account { get; set; }

        /// <summary>
        /// Gets or sets the properties.
        /// </summary>
        [DataMember]
        public Properties Properties { get; set; }

        /// <summary>
        /// Files and folders are kept in separate lists inside RestoreList.
        /// </summary>
        [DataMember]
        public RestoreList RestoreList { get; set; }

        [DataMember]
        public NotFoundList NotFoundList { get; set; }

        [DataMember]
        public DownloadResult DownloadResult { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="RestoreInfo" /> class.
        /// </summary>
        public RestoreInfo()
        {
            // Every nested part is created here; a data-contract serializer does not run this
            // constructor, so a deserialized object has only the parts present in its input.
            Account = new AccountInfo();
            Properties = new Properties();
            RestoreList = new RestoreList();
            NotFoundList = new NotFoundList();
            DownloadResult = new DownloadResult();
        }
    }

    [DataContract]
    [System.Reflection.Obfuscation]
    public class Properties
    {
        [DataMember]
        public bool SkipExistingFiles { get; set; }

        /// <summary>
        /// A non-nullable DateTime, so an unset value reads as DateTime.MinValue.
        /// </summary>
        [DataMember]
        public DateTime RestoreToPointInTime { get; set; }

        [DataMember]
        public bool RestoreOnlyNewFiles { get; set; }

        [DataMember]
        public string DecryptionPassword { get; set; }

        [DataMember]
        public bool RestoreNTFSPermission { get; set; }

        [DataMember]
        public bool RestoreToOriginalLocation { get; set; }

        [DataMember]
        public string Destination { get; set; }
    }

    [DataContract]
    [System.Reflection.Obfuscation]
    public class RestoreList
    {
        [DataMember]
        public List<string> Files = new List<string>();

        [DataMember]
        public List<string> Folders = new List<string>();
    }

    [DataContract]
    [System.Reflection.Obfuscation]
    public class NotFoundList
    {
        [DataMember]
        public List<string> Items = new List<string>();
    }

    [DataContract]
    [System.Reflection.Obfuscation]
    public class NotRestoredElement
    {
        [DataMember]
        public string File { get; set; }

        [DataMember]
        public string Exception { get; set; }

        public NotRestoredElement()
        {

        }

        public NotRestoredElement(String file, String exception)
        {
            File = file;
            Exception = exception;
        }
    }

    [DataContract]
    [System.Reflection.Obfuscation]
    public class DownloadResult
    {
        [DataMember]
        public long DataSize { get; set; }

        [DataMember]
        public long Speed { get; set; }

        /// <summary>
        /// The three counts are independent fields; nothing here ties them to DataSize or to the
        /// length of the NotRestored list.
        /// </summary>
        [DataMember]
        public int RestoredFileCount { get; set; }

        [DataMember]
        public int ExistingFilesSkipCount { get; set; }

        [DataMember]
        public int FailedFileCount { get; set; }

        /// <summary>
        /// Created inline like the RestoreList and NotFoundList lists, so entries can be appended
        /// to a new DownloadResult directly.
        /// </summary>
        [DataMember]
        public List<NotRestoredElement> NotRestored = new List<NotRestoredElement>();
    }
}
