/*
 * Lists network shares for output: NetWorkShareList holds NetWorkShareExt entries, each the login
 * and share strings from NetWorkShare plus an Available status.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using TorbeRo.Base.CommandLine;

namespace TorbeRo.Backup.CommandLine.Output
{
    /// <summary>
    /// NetWorkShareList
    /// </summary>
    [Serializable]
    [DataContract]
    [System.Reflection.Obfuscation]
    public class NetWorkShareList : OutputObjectBase
    {

        [DataMember]
        public List<NetWorkShareExt> Shares { get; set; }

        /// <summary>
        /// Starts with an empty list so entries can be added at once.
        /// </summary>
        public NetWorkShareList()
        {
            Shares = new List<NetWorkShareExt>();
        }
    }

    /// <summary>
    /// NetWorkShare
    /// </summary>
    [Serializable]
    [DataContract]
    [System.Reflection.Obfuscation]
    public class NetWorkShare
    {
        [DataMember]
        public string Login { get; set; }

        [DataMember]
        public string Share { get; set; }
    }

    /// <summary>
    /// NetWorkShareList NetWorkShare extended with Available field
    /// </summary>
    [Serializable]
    [DataContract]
    [System.Reflection.Obfuscation]
    public class NetWorkShareExt : NetWorkShare
    {
        /// <summary>
        /// Every new entry reads "Not tested" until a caller sets Available to another value.
        /// </summary>
        public NetWorkShareExt()
        {
            Available = "Not tested";
        }

        [DataMember]
        public string Available { get; set; }

    }
}
