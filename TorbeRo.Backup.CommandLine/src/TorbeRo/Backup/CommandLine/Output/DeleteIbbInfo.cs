using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using TorbeRo.Base.CommandLine;

namespace TorbeRo.Backup.CommandLine.Output
{
    /// <summary>
    /// Delete IBB result info
    /// </summary>
    [Serializable]
    [DataContract]
    [System.Reflection.Obfuscation]
    public class DeleteIbbInfo : OutputObjectBase
    {
        /// <summary>
        /// Gets or sets the account.
        /// </summary>
        [DataMember]
        public AccountInfo Account { get; set; }

        /// <summary>
        /// Gets or sets bootable image backup type.
        /// </summary>
        public String Backup { get; set; }
        
        /// <summary>
        /// Gets a list of deleted files.
        /// </summary>
        [DataMember]
        public List<string> DeletedFiles { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="DeleteIbbInfo" /> class.
        /// </summary>
        public DeleteIbbInfo()
        {
            // Backup has no DataMember, so it is never written to the serialized output. The empty
            // string only spares in-process readers a null check.
            Account = new AccountInfo();
            Backup = "";
            // The list starts empty, so it serializes as an empty collection rather than null when
            // nothing was removed.
            DeletedFiles = new List<string>();
        }
    }
}
