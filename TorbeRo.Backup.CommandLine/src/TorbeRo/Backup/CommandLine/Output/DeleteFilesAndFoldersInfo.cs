using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using TorbeRo.Base.CommandLine;

namespace TorbeRo.Backup.CommandLine.Output
{
    /// <summary>
    /// Files and fodlers DELETE operation output objet
    /// </summary>
    [Serializable]
    [DataContract]
    [System.Reflection.Obfuscation]
    public class DeleteFilesAndFoldersInfo : OutputObjectBase
    {
        /// <summary>
        /// Gets or sets the account.
        /// </summary>
        [DataMember]
        public AccountInfo Account { get; set; }

        /// <summary>
        /// Names of files and folders to delete
        /// </summary>
        [DataMember]
        public List<String> ToDelete { get; set; }

        /// <summary>
        /// Names of deleted files and folders
        /// </summary>
        [DataMember]
        public List<String> Deleted { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="DeleteFilesAndFoldersInfo" /> class.
        /// </summary>
        public DeleteFilesAndFoldersInfo()
        {
            // Every member starts non-null, so callers can add entries without a null check.
            // DataContractSerializer does not run this constructor when it reads an object back,
            // so a deserialized instance can still hold nulls.
            Account = new AccountInfo();
            ToDelete = new List<string>();
            // ToDelete and Deleted are separate lists, so any entry in the first and not in the
            // second was requested but not removed.
            Deleted = new List<string>();
        }
    }
}
