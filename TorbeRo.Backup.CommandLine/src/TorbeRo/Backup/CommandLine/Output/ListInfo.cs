/*
 * Output model for a LIST command: ListInfo carries the account and lists of directories, file
 * versions, VM hosts and archive bunches, and the companion types describe folders, files,
 * versions, block-level versions, virtual machines, generations and restore points. FileInfo and
 * BlockLevelVersionInfo extend VersionInfo, so a file's date, size and compression and encryption
 * flags come from the shared base constructor. Several parameterless constructors chain to fuller
 * forms, passing empty strings or nulls.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using TorbeRo.Base.CommandLine;

namespace TorbeRo.Backup.CommandLine.Output
{
    /// <summary>
    /// LIST command output object
    /// </summary>
    [Serializable]
    [DataContract]
    [System.Reflection.Obfuscation]
    public class ListInfo : OutputObjectBase
    {
        /// <summary>
        /// Gets or sets the account.
        /// </summary>
        [DataMember]
        public AccountInfo Account { get; set; }
        
        /// <summary>
        /// Gets or sets the directories.
        /// </summary>
        [DataMember]
        public List<DirectoryInfo> Directories { get; set; }
        
        /// <summary>
        /// Gets or sets the file versions.
        /// </summary>
        [DataMember]
        public List<FileVersionInfo> FileVersions { get; set; }
        
        /// <summary>
        /// Gets or sets the VM hosts.
        /// </summary>
        [DataMember]
        public List<VmHostInfo> VmHosts { get; set; }

        /// <summary>
        /// Gets or sets the Archive Bunches.
        /// </summary>
        [DataMember]
        public List<ArchiveBunchInfo> Bunshes { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="ListInfo" /> class.
        /// </summary>
        public ListInfo()
        {
            // Assigns the account and the directory, file-version and VM-host lists; Bunshes is
            // left null until a caller sets it.
            Account = new AccountInfo();
            Directories = new List<DirectoryInfo>();
            FileVersions = new List<FileVersionInfo>();
            VmHosts = new List<VmHostInfo>();
        }
    }

    [DataContract]
    [System.Reflection.Obfuscation]
    public class DirectoryInfo
    {
        [DataMember]
        public String Path { get; set; }
        
        [DataMember]
        public String Info { get; set; }
        
        [DataMember]
        public List<FolderInfo> Folders { get; set; }

        [DataMember]
        public List<FileInfo> Files { get; set; }

        public DirectoryInfo()
            : this("")
        {
        }

        /// <summary>
        /// Info is null when omitted, and the folder and file lists always start empty.
        /// </summary>
        public DirectoryInfo(string path, string info = null)
        {
            Path = path;
            Info = info;
            Folders = new List<FolderInfo>();
            Files = new List<FileInfo>();
        }

    }

    [DataContract]
    [System.Reflection.Obfuscation]
    public class FileVersionInfo
    {
        [DataMember]
        public String Path { get; set; }

        [DataMember]
        public String Info { get; set; }
        
        [DataMember]
        public List<VersionInfo> Versions { get; set; }

        public FileVersionInfo()
            : this("")
        {
        }

        /// <summary>
        /// Same pattern as DirectoryInfo: Info may be left null, and Versions starts empty.
        /// </summary>
        public FileVersionInfo(string path, string info = null)
        {
            Path = path;
            Info = info;
            Versions = new List<VersionInfo>();
        }
    }

    /// <summary>
    /// Has no constructor, so ID starts as Guid.Empty and Name and Connection as null until
    /// assigned.
    /// </summary>
    [DataContract]
    [System.Reflection.Obfuscation]
    public class AccountInfo 
    {

        [DataMember]
        public Guid ID { get; set; }

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public string Connection { get; set; }
    
    }

    [DataContract]
    [System.Reflection.Obfuscation]
    public class FolderInfo
    {
        [DataMember]
        public string Name { get; set; }

        public FolderInfo()
            : this("")
        {
        }

        public FolderInfo(string name)
        {
            Name = name;
        }
    }

    /// <summary>
    /// A file entry is a VersionInfo plus a name, so its date, size and flags live in the base
    /// class.
    /// </summary>
    [DataContract]
    [System.Reflection.Obfuscation]
    public class FileInfo : VersionInfo
    {
        [DataMember]
        public string Name { get; set; }

        public FileInfo()
            : this("")
        {
        }

        /// <summary>
        /// Passes null for date, size and both flags, so a file built from a name alone has no
        /// version details.
        /// </summary>
        public FileInfo(string name)
            : this(default(DateTime?), default(long?), name, default(bool?), default(bool?))
        {
        }

        /// <summary>
        /// The base constructor runs first and sets the version fields; the name is assigned
        /// afterwards.
        /// </summary>
        public FileInfo(DateTime? date, long? size, string name, bool? compression, bool? encryption)
            : base(date, size, compression, encryption)
        {
            Name = name;
        }
    }

    [DataContract]
    [System.Reflection.Obfuscation]
    public class VersionInfo
    {
        /// <summary>
        /// Each version field is nullable, so a missing detail stays null instead of a default such
        /// as DateTime.MinValue or zero.
        /// </summary>
        [DataMember]
        public DateTime? Date { get; set; }

        [DataMember]
        public long? Size { get; set; }

        [DataMember]
        public bool? IsCompressed { get; set; }

        [DataMember]
        public bool? IsEncrypted { get; set; }

        public VersionInfo()
            : this(default(DateTime?), default(long?), default(bool?), default(bool?))
        {
        }

        public VersionInfo(DateTime? date, long? size, bool? compression, bool? encryption)
        {
            Date = date;
            Size = size;
            IsCompressed = compression;
            IsEncrypted = encryption;
        }
    }

    /// <summary>
    /// Adds only a version-type string to VersionInfo; its implicit constructor calls the base
    /// default, leaving all version fields null.
    /// </summary>
    [DataContract]
    [System.Reflection.Obfuscation]
    public class BlockLevelVersionInfo : VersionInfo
    {
        [DataMember]
        public string VersionType { get; set; }

        /// <summary>
        /// Maps the flag to the text stored in VersionType: true gives "Full", false gives
        /// "BlockLevel".
        /// </summary>
        public static string GetVersionTypeString(bool p_isFull)
        {
            if (p_isFull)
                return "Full";

            return "BlockLevel";
        }
    }

    [DataContract]
    [System.Reflection.Obfuscation]
    public class VmHostInfo
    {
        /// <summary>
        /// Creates the machine list; HostType and HostName stay null until assigned.
        /// </summary>
        public VmHostInfo()
        {
            Machines = new List<VmMachineInfo>();
        }

        [DataMember]
        public string HostType { get; set; }
        
        [DataMember]
        public List<VmMachineInfo> Machines { get; set; }

        [DataMember]
        public string HostName { get; set; }
    }

    [DataContract]
    [System.Reflection.Obfuscation]
    public class VmMachineInfo
    {
        /// <summary>
        /// Versions starts empty; MachineName stays null until assigned.
        /// </summary>
        public VmMachineInfo()
        {
            Versions = new List<BlockLevelVersionInfo>();
        }

        [DataMember]
        public string MachineName { get; set; }
        
        [DataMember]
        public List<BlockLevelVersionInfo> Versions { get; set; }
    }

    [DataContract]
    [System.Reflection.Obfuscation]
    public class ArchiveBunchInfo
    {
        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public string Type { get; set; }

        public ArchiveBunchInfo():
            this("")
        {
            
        }

        /// <summary>
        /// Chains to the two-argument form with a null type, so ArchiveBunchInfo("x") has Name "x"
        /// and Type null.
        /// </summary>
        public ArchiveBunchInfo(string name):
            this(name, null)
        {
            
        }

        public ArchiveBunchInfo(string name, string type)
        {
            Name = name;
            Type = type;
        }
    }

    /// <summary>
    /// No constructor: Name and Id stay null until assigned.
    /// </summary>
    [DataContract]
    [System.Reflection.Obfuscation]
    public class GenerationInfo
    {
        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public string Id { get; set; }
    }

    /// <summary>
    /// No constructor: ModifyDate starts as default(DateTime), which is DateTime.MinValue, and the
    /// strings as null.
    /// </summary>
    [DataContract]
    [System.Reflection.Obfuscation]
    public class RestorePointInfo
    {
        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public String State { get; set; }

        [DataMember]
        public DateTime ModifyDate { get; set; }

        [DataMember]
        public String Detail { get; set; }

        [DataMember]
        public String Type { get; set; }

        [DataMember]
        public string GenerationId { get; set; }   
    }
}
