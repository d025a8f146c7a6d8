/*
 * Describes one file on a VMware datastore through the IFileInfo contract. Only the constructor's
 * values are set: the name, the full name built from the folder path, the size, the modification
 * date and the backup attribute, with Exists forced to true. The other read-only flags stay at
 * their defaults, Attributes always reports Normal and IsReparsePoint is always false.
 */
using System;
using System.IO;
using GarraLia.RemotingSharedLib.Business;
using GarraLia.RemotingSharedLib.Business.SaveSetContent;
using GarraLia.ServiceCommon.SystemIO;
using GarraLia.ServiceCommon.VMWare;

namespace GarraLia.VMwareLib
{
    internal class VMWareFileInfo : IFileInfo
    {
	    public bool IsFilterable { get; }

	    public string FileName { get; }
	    public DateTime ModificationDate { get; }
	    public bool IsSystem { get; }
	    public bool IsPathTooLong { get; }
	    public bool IsAccessDenied { get; }
	    public bool IsHidden { get; }
	    public long Id { get; set; }
	    public long? ParentId { get; set; }
	    public bool IsDirectory { get; }
	    public bool IsRoot { get; }

	    public bool IsReparsePoint => false;

	    public bool Exists { get; }
	    public string FullName { get; }
	    public FileAttributes Attributes => FileAttributes.Normal;
	    public long Size { get; }
	    public byte[] Hash { get; set; }
	    public DateTime BackupDate { get; }
	    public BackupFileAttribute BackupAttribute { get; set; }
	    public FileState State { get; }
	    public bool Processed { get; set; }

	    public void SetSize(long value)
	    {
		    throw new NotImplementedException();
	    }

	    public string Label { get; set; }


	    public VMWareFileInfo(string filePath, string fileName, long size, DateTime modificationDate, BackupFileAttribute backupAttribute)
	    {
		    FileName = fileName;
		    // Path.Combine adds the platform separator between path and name unless filePath
		    // already ends with one, and a rooted fileName replaces filePath entirely.
		    FullName = Path.Combine(filePath, fileName);
		    Size = size;
		    Exists = true;
		    ModificationDate = modificationDate;
		    BackupAttribute = backupAttribute;
	    }
    }
}
