using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using TorbeRo.Base.CommandLine;

namespace TorbeRo.Backup.CommandLine.Output
{
    /// <summary>
    /// Prefixes info
    /// </summary>
    [Serializable]
    [DataContract]
    [System.Reflection.Obfuscation]
    public class PrefixesInfo : OutputObjectBase
    {
        /// <summary>
        /// Gets or sets the account.
        /// </summary>
        [DataMember]
        public AccountInfo Account { get; set; }

        /// <summary>
        /// Gets or sets the prefixes.
        /// </summary>
        [DataMember]
        public List<PrefixInfo> Prefixes { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="PrefixesInfo" /> class.
        /// </summary>
        public PrefixesInfo()
        {
            // Account and Prefixes are created up front, so callers can add prefixes without a
            // null check.
            Account = new AccountInfo();
            Prefixes = new List<PrefixInfo>();
        }
    }

    [DataContract]
    [System.Reflection.Obfuscation]
    public class PrefixInfo
    {
        /// <summary>
        /// Default marks the default prefix. Nothing here makes sure that only one entry has it
        /// set.
        /// </summary>
        [DataMember]
        public String Name { get; set; }

        [DataMember]
        public bool Default { get; set; }
         
        /// <summary>
        /// Defaults to an empty name that is not the default prefix.
        /// </summary>
        public PrefixInfo()
            :this("", false)
        {
        }

        public PrefixInfo(string name, bool isdefault)
        {
            Name = name;
            Default = isdefault;
        }
    }
}
