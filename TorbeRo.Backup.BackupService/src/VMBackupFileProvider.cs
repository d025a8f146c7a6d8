/*
 * Finds one backed-up virtual machine point in time in a storage catalog and lists the virtual
 * disk files to restore from it. FindBackupPoint walks the host, VM and point in time named in the
 * restore options, and throws a formatted error at the first level it cannot find.
 * ListDefaultVMFiles takes the VHD and VHDX files of that point. For Hyper-V, GetFiles narrows
 * them further to the disks of one chosen snapshot. GetFileLocator wraps the same default file
 * list with a decryptor and the restore limit. Every listing opens the catalog again through
 * FindBackupPoint.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using App.Strings;
using TorbeRo.Backup.DiskImage.data;
using TorbeRo.Backup.Engine.Cloud.Connection;
using TorbeRo.Backup.Engine.VM;
using DiscUtils;

internal class VMBackupFileProvider : IFileBrowser
{
    private readonly BaseConnection connection;
    private readonly VMRestoreOptions options;
    private readonly CancelableOperation operation;
    /// <summary>
    /// When set, a Hyper-V listing must resolve a snapshot id or it throws.
    /// </summary>
    private readonly bool diskOnly;
    public readonly DiskRestoreLimit restoreLimit;

    public VMBackupFileProvider(BaseConnection p_Connection, VMRestoreOptions p_Options, CancelableOperation p_Logger, bool p_DiskOnly, TorbeRo.Backup.DiskImage.data.DiskRestoreLimit dl)
    {
        this.connection = p_Connection;
        this.options = p_Options;
        this.operation = p_Logger;
        this.diskOnly = p_DiskOnly;
        this.restoreLimit = dl;
    }

    public List<TorbeRo.Backup.Engine.BackupBrowser.VM.VMFile> GetFiles()
    {
        var bkvVM = this.FindBackupPoint();
        return FilterBySnapshot(bkvVM).ToList();
    }

    private VMBackupPoint FindBackupPoint()
    {
        // Hyper-V hosts use their own catalog type. The second argument is true unless the
        // connection is restore-only.
        var storage = this.options.HostType == StorageType.HyperV ? HyperVBackupCatalog.Open(this.connection, !this.connection.IsRestoreOnly, false) : BackupCatalog2.Open(this.connection, !this.connection.IsRestoreOnly, false);
        var host = storage.FindHost(this.options.HostName);
        if (host == null)
        {
            // The messages carry the account id and backup prefix, so the scope of the lookup
            // shows in the error.
            throw new Exception(string.Format(StringTable.LookupString998(),
                    this.options.HostName, ((BackupSession)storage).GetAccount().ID, ((BackupSession)storage).GetAccount().BackupPrefix));
        }

        var vm = host.FindVM(this.options.VmName);
        if (vm == null)
        {
            throw new Exception(string.Format(StringTable.LookupString999(), options.HostName, ((BackupSession)storage).GetAccount().ID, ((BackupSession)storage).GetAccount().BackupPrefix, this.options.VmName));
        }

        var vmPointInTime = vm.FindPoint(this.options.PointInTime);
        if (vmPointInTime == null)
        {
            throw new Exception(string.Format(StringTable.LookupString1000(), options.HostName, this.options.VmName, this.options.PointInTimeUTC));
        }

        return vmPointInTime;
    }

    public FileLocator GetFileLocator()
    {
        // The decryptor is built from the password in the options and handed to the locator
        // together with the skip-lost-revisions option.
        var decriptor = new BackupDecryptor(this.options.EncryptionPassword);
        var recoveryData = new VMDiskFileLocator(this.connection, decriptor, this.ListDefaultVMFiles(), this.operation, options.SkipLostRevisions);
        recoveryData.SetRestoreLimit(restoreLimit);
        return recoveryData;
    }

    public List<TorbeRo.Backup.Engine.BackupBrowser.VM.VMFile> ListDefaultVMFiles()
    {
        var bkvVM = FindBackupPoint();
        List<TorbeRo.Backup.Engine.BackupBrowser.VM.VMFile> vmFiles = null;
        if (options.HostType == StorageType.HyperV)
        {
            vmFiles = bkvVM.GetFiles()
                .Where(d => d.VMFileType == TorbeRo.Backup.Engine.BackupBrowser.VM.VMFileType.VhdFile || d.VMFileType == TorbeRo.Backup.Engine.BackupBrowser.VM.VMFileType.VhdxFile)
                .Where(d => (PathHelper.GetFileName(d.HistoryPath).ToLowerInvariant() == StringTable.GetHistoryFolderName() 
                            || PathHelper.GetFileName(d.HistoryPath).ToLowerInvariant() == StringTable.GetString729())
                            || PathHelper.GetFileName(d.HistoryPath).ToLowerInvariant() == StringTable.GetString688()
                            || PathHelper.GetFileName(d.HistoryPath).ToLowerInvariant() == StringTable.GetString687())
                .ToList();
        }
        else
        { // esxi
            // ESXi points keep every VHD and VHDX file without a folder check.
            vmFiles = bkvVM.GetFiles().Where(d => d.VMFileType == TorbeRo.Backup.Engine.BackupBrowser.VM.VMFileType.VhdFile 
                                          || d.VMFileType == TorbeRo.Backup.Engine.BackupBrowser.VM.VMFileType.VhdxFile).ToList();
        }

        return vmFiles;
    }

    private IEnumerable<TorbeRo.Backup.Engine.BackupBrowser.VM.VMFile> FilterBySnapshot(VMBackupPoint p_Data)
    {
        List<TorbeRo.Backup.Engine.BackupBrowser.VM.VMFile> vmFiles = null;
        if (options.HostType == StorageType.HyperV) // windows hyper-v
        {
            var d = p_Data.GetBackupData<HyperVBackupData>();

            if (d == null)
            {
                throw new Exception(StringTable.LookupString948());
            }
            if (d.Snapshots == null)
            {
                throw new TorbeRo.Backup.Engine.DiskImage.DiskImageFatalException(StringTable.LookupString1001());
            }

            // A snapshot id given in the options wins. Otherwise the snapshot that ran at backup
            // time is used.
            var snapshotId = string.IsNullOrEmpty(options.SnaphotId) ? d.Snapshots.GetRunAtBackupTime() : options.SnaphotId;
            if (d.SnapshotType == TorbeRo.Backup.Engine.Plan.VM.BackupSnapshotType.FromSnapshot &&
                string.IsNullOrEmpty(snapshotId))
            {
                // For backups taken from a snapshot, an empty id falls back to the Id of the
                // snapshot config itself.
                snapshotId = d.Snapshots.Id;
            }

            // Only a null id reaches this fallback, not an empty one. It uses the active
            // snapshot's id if there is one, and otherwise the config's own Id.
            if (snapshotId == null &&
                d.SnapshotType == TorbeRo.Backup.Engine.Plan.VM.BackupSnapshotType.WithoutSnapshots)
            {
                var activeSnapshot = d.Snapshots.GetActiveSnapshot();
                snapshotId = activeSnapshot != null ? activeSnapshot.Id : d.Snapshots.Id;
            }

            if (diskOnly && string.IsNullOrEmpty(snapshotId))
            {
                throw new Exception(StringTable.LookupString1002());
            }

            // If no snapshot matches the id, the unfiltered default list is returned.
            var snapshotBackup = d.Snapshots.FindSnapshot(snapshotId);
            vmFiles = ListDefaultVMFiles();

            if (snapshotBackup != null)
            {
                // Keeps the files whose normalized history path equals a disk path of the
                // snapshot, ignoring case.
                vmFiles = vmFiles.Where(f => snapshotBackup.Disks.Any(c => string.Equals(PathHelper.NormalizePath(f.HistoryPath), c.Path, StringComparison.InvariantCultureIgnoreCase))).ToList();
            }
        }
        else
        {
            // ESXi listings are not filtered by snapshot.
            vmFiles = ListDefaultVMFiles();
        }

        return vmFiles;
		}
}
