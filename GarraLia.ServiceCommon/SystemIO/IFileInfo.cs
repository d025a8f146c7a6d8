using System;

namespace GarraLia.ServiceCommon.SystemIO
{
    /// <summary>
    /// A file seen by a backup, with the part it plays in it.
    /// </summary>
    public interface IFileInfo
    {
        string FileName { get; }
        string FullName { get; }
        long Size { get; }
        DateTime ModificationDate { get; }
        BackupFileAttribute BackupAttribute { get; set; }
        FileState State { get; }
    }

    /// <summary>
    /// What a file of a virtual machine is to its backup.
    /// </summary>
    public enum BackupFileAttribute
    {
        Unknown,
        Descriptor,
        Content,
        Configuration,
        Bios
    }

    /// <summary>
    /// How a file stands against the last backup.
    /// </summary>
    public enum FileState
    {
        Unknown,
        New,
        Modified,
        Unchanged,
        Deleted
    }
}
