/*
 * Holds a serializable list of backups, each an Ibb entry with a name, a UTC date string, a type,
 * an encryption flag and a list of disks. The list is filled from outside and written out through
 * OutputObjectBase.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.Serialization;
using TorbeRo.Base.CommandLine;

namespace TorbeRo.Backup.CommandLine.Output
{
    [Serializable]
    [Obfuscation]
    [DataContract]
    public class BackupIbbInfo : OutputObjectBase
    {
        [Obfuscation]
        [DataContract]
        [Serializable]
        public class Ibb
        {
            [DataMember]
            public string Name;
            [DataMember]
            public string DateUTC;
            [DataMember]
            public string Type;
            [DataMember]
            public bool Encrypted;
            [DataMember]
            public List<ListIbbInfo.IbbDisk> Disks = new List<ListIbbInfo.IbbDisk>();


            public Ibb()
            {
            }

            /// <summary>
            /// Disks stays empty. The date string is stored exactly as passed in, with no parsing
            /// or conversion.
            /// </summary>
            public Ibb(string type, string name, string date, bool encrypted)
            {
                Type = type;
                Name = name;
                DateUTC = date;
                Encrypted = encrypted;
            }
        }

        [DataMember]
        public List<Ibb> Backups = new List<Ibb>();
    }
}
