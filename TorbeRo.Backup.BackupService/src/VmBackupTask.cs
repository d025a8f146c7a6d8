/*
 * Tracks one virtual machine's backup items and the VMFile record made for each one, holding them
 * in a dictionary keyed by item. AddFile2 builds a record from the item's operation data and adds
 * it to BackupData and then to the dictionary, so BackupData must be set before any file is added.
 * UpdateSizes and RefreshVersionInfo copy size and version fields from the items into their
 * records. AllFilesPending and ResolvePath report progress from each operation's status and from
 * ArchiveName. Dispose deletes the temp files made by CreateTempFile and disposes every item.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using App.Strings;
using TorbeRo.Backup.Engine.BackupBrowser.VM;
using TorbeRo.Backup.Engine.Cloud.Operation;
using TorbeRo.Backup.Engine.VM;

internal abstract class VmBackupTask : IDisposable
{
    /// <summary>
    /// Maps each backup item to the VMFile record that AddFile2 registered in BackupData.
    /// </summary>
    private readonly Dictionary<BackupItemWithPath, VMFile> _files;

    public abstract string GetArchiveFileName();

    public BaseVMBackupData BackupData { get; protected set; }

    public string ArchiveName { get; set; }

    /// <summary>
    /// Paths made by CreateTempFile; Dispose deletes them.
    /// </summary>
    protected readonly List<string> TempFiles = new List<string>();

    protected VmBackupTask()
    {
        _files = new Dictionary<BackupItemWithPath, VMFile>();
    }

    /// <summary>
    /// Returns empty when AllFilesPending is true. Otherwise it returns ArchiveName if set, or else
    /// f() of the first item, in dictionary order, whose status is not Completed.
    /// </summary>
    public string ResolvePath()
    {
        if (AllFilesPending)
        {
            return string.Empty;
        }
        if (!string.IsNullOrEmpty(ArchiveName))
        {
            return ArchiveName;
        }
        var pendingFile = _files.Keys.FirstOrDefault(x => ((BackupOperation)x).e() != OperationStatus.Completed);
        if (pendingFile == null)
        {
            return string.Empty;
        }
        return ((BackupOperation)pendingFile).f();
    }

    /// <summary>
    /// Totals are reset before summing, so repeated calls do not add up twice. For example, records
    /// with original sizes 100 and 50 and item sizes 40 and 20 give totals of 150 and 60.
    /// </summary>
    protected void UpdateSizes()
    {
        BackupData.OriginalSize = 0L;
        BackupData.CompressedSize = 0L;
        foreach (var pair in _files)
        {
            pair.Value.Size = pair.Key.l();
            BackupData.OriginalSize += pair.Value.OriginalSize;
            BackupData.CompressedSize += pair.Value.Size;
        }
    }

    public void RefreshVersionInfo()
    {
        foreach (var pair in _files)
        {
            // Only items of type sX whose I() is false have their version ID, modify date and full
            // flag refreshed. IsFull defaults to false when the flag is unset.
            var blockFile = pair.Key as sX;
            if (blockFile != null && !blockFile.I())
            {
                pair.Value.FileVersionID = blockFile.i().DBId;
                pair.Value.DateModifiedUTC = blockFile.i().ModifyDateUTC;
                pair.Value.IsFull = blockFile.i().IsBlockLevelFullVersion.GetValueOrDefault(false);
            }
        }
    }

    public virtual string CreateTempFile()
    {
        // Writes GetArchiveFileName() as UTF-8 into a fresh path and stamps it with BackupData's
        // creation date. The path is kept so that Dispose removes it.
        string path = PathHelper.b();
        FileOps.a(path, GetArchiveFileName(), Encoding.UTF8);
        ((IMetadataFile)new MetadataFile(path)).c(BackupData.CreateDateUTC);
        TempFiles.Add(path);
        return path;
    }

    public void AddFile2(BackupItemWithPath file, VMFileType fileType)
    {
        if (file == null)
        {
            throw new ArgumentNullException(StringTable.LookupString989());
        }
        var vmFile = new VMFile();
        vmFile.DateModifiedUTC = ((BackupOperation)file).JH();
        vmFile.Size = file.l();
        vmFile.OriginalSize = ((BackupOperation)file).D();
        vmFile.HistoryPath = ((BackupOperation)file).C();
        vmFile.VMFileType = fileType;
        if (BackupData == null)
        {
            throw new ArgumentNullException(StringTable.LookupString990());
        }
        BackupData.AddFile(vmFile);
        if (_files == null)
        {
            throw new ArgumentNullException(StringTable.LookupString991());
        }
        // Adding the same item twice makes Dictionary.Add throw, after BackupData.AddFile has
        // already taken the new record.
        _files.Add(file, vmFile);
    }

    /// <summary>
    /// Returns true when there are no files. A non-empty ArchiveName makes it false. Otherwise it
    /// is true only when every item's status is Completed.
    /// </summary>
    public bool AllFilesPending
    {
        get
        {
            lock (_files)
            {
                if (_files.Count == 0)
                {
                    return true;
                }
                if (!string.IsNullOrEmpty(ArchiveName))
                {
                    return false;
                }
                return _files.All(x => ((BackupOperation)x.Key).e() == OperationStatus.Completed);
            }
        }
    }

    public void Dispose()
    {
        // A failed delete is logged and skipped, so the remaining temp files are still attempted.
        foreach (string path in TempFiles)
        {
            try
            {
                FileOps.b(path);
            }
            catch (Exception ex)
            {
                Logger.b(StringTable.cq(), ex);
            }
        }
        // Items are disposed in parallel. The list is then cleared, so a second Dispose does not
        // retry old paths.
        Parallel.ForEach(_files.Keys, x => x.Dispose());
        TempFiles.Clear();
    }
}
