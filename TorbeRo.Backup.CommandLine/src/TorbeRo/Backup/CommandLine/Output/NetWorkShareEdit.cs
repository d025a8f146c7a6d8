/*
 * Output for editing a network share: an Info string plus one NetWorkShare, which the constructor
 * creates so Share is not null on a newly built object.
 */
using System;
using System.Runtime.Serialization;
using TorbeRo.Base.CommandLine;

namespace TorbeRo.Backup.CommandLine.Output
{
    /// <summary>
    /// NetWorkShareEditOutputObject 
    /// </summary>
    [Serializable]
    [DataContract]
    [System.Reflection.Obfuscation]
    public class NetWorkShareEdit : OutputObjectBase
    {
        [DataMember]
        public string Info { get; set; }

        [DataMember]
        public NetWorkShare Share { get; set; }

        public NetWorkShareEdit()
        {
            Share = new NetWorkShare();
        }
    }
}
