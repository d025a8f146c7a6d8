/*
 * Finds a restored virtual machine's backup point in the catalog, maps each file of that point to
 * a stored version, and passes the resulting items to RunRestoreTasks. FindBackupPoint walks the
 * catalog in three steps: host name, then VM name, then the plan's point in time.
 * RemoveProgressListener does all the mapping work; AddProgressListener, ClearProgressListeners
 * and Plan have empty bodies. For each file, the metadata index comes from the backup job. The
 * version comes from that index, and the restore item wraps either a block-level data file or the
 * version's own block file.
 */
using System;
using System.Collections.Generic;
using App.Strings;
using TorbeRo.Backup.BackupService;
using TorbeRo.Backup.Engine.BackupBrowser.VM;
using TorbeRo.Backup.Engine.Cloud.Connection;
using TorbeRo.Backup.Engine.Exceptions.VM;
using TorbeRo.Backup.Engine.Plan;
using TorbeRo.Backup.Engine.Plan.VM;

internal class RestorePreparationStrategy<TPlan> : RestoreStrategyBase<TPlan> where TPlan : BaseRestorePlan
{
    private readonly RestoredVirtualMachine _machine;
    /// <summary>
    /// Gives the metadata index for each history path. Cast to BackupSession, it also gives the
    /// connection that opens block-level data files.
    /// </summary>
    private readonly BackupJob2 _backupJob;
    /// <summary>
    /// The catalog that FindBackupPoint searches by host, VM and point in time.
    /// </summary>
    private readonly BackupCatalog2 _catalog;
    private readonly BackupCatalog _backupCatalog;

    public RestorePreparationStrategy(TPlan plan, RestoredVirtualMachine machine, BackupJob2 backupJob, BackupCatalog2 catalog,
        IRestoreQueue queue, List<BlockLevelFile> files, BackupCatalog backupCatalog, CancelState2 cancelState)
        : base(plan, queue, files, cancelState)
    {
        _machine = machine;
        _backupJob = backupJob;
        _catalog = catalog;
        _backupCatalog = backupCatalog;
    }

    public void Plan()
    {
    }

    public override void RemoveProgressListener(EventHandler<RestorePrepareStrategyProgress> handler)
    {
        Logger.B(StringTable.LookupString996());
        VMBackupPoint point = FindBackupPoint(_machine);
        var items = new List<RestoreFileItem>();
        foreach (VMFile file in point.d())
        {
            // A null index means the job has no entry for this history path.
            BackupMetadataIndex index = _backupJob.C(file.HistoryPath);
            // On a miss, the lookup is retried once with one path segment replaced. The rewritten
            // path is stored back on the VMFile, so the later error message shows the rewritten
            // form.
            if (index == null && file.HistoryPath.Contains(StringTable.GetString574()))
            {
                file.HistoryPath = file.HistoryPath.Replace(StringTable.GetString574(), StringTable.LookupString964());
                index = _backupJob.C(file.HistoryPath);
            }
            if (index == null)
            {
                throw new Exception(string.Format(StringTable.LookupString757(), file.HistoryPath, _machine.VMName));
            }
            // Prefers the version that matches the backup point's modify time and falls back to
            // index.B() when none matches.
            ArchiveFileInfo version = index.a(point.ModifyDateUTC);
            if (version == null)
            {
                version = index.B();
            }
            // Copies the VM file's original size onto the chosen version before the restore item
            // is built.
            version.OriginalSize = file.OriginalSize;
            // Block-level versions read their data file through the session's connection. Other
            // versions convert their own size info into the block file.
            if (version.IsBlockLevel2)
            {
                BlockLevelFile blockFile = ((BackupSession)_backupJob).a().GetBlockLevel2File(version, BaseConnection.BlockLevel2FileType.Data);
                items.Add(new RestoreFileItem { BlockFile = blockFile, Version = version });
            }
            else
            {
                items.Add(new RestoreFileItem { BlockFile = (BlockLevelFile)((ArchiveSizeInfo)version).kp(), Version = version });
            }
        }
        RunRestoreTasks(items, handler);
    }

    public override void AddProgressListener(EventHandler<RestorePrepareStrategyProgress> handler)
    {
    }

    public override void ClearProgressListeners(EventHandler<RestorePrepareStrategyProgress> handler)
    {
    }

    private VMBackupPoint FindBackupPoint(RestoredVirtualMachine machine)
    {
        BackupHostEntry host = _catalog.A(machine.HostName);
        if (host == null)
        {
            throw new Exception(string.Format(StringTable.LookupString751(), machine.HostName));
        }
        BackupVMEntry vm = host.A(machine.VMName);
        if (vm == null)
        {
            throw new Exception(string.Format(StringTable.LookupString752(), machine.VMName));
        }
        // A missing host or VM throws a plain Exception, but a missing point in time throws
        // BackupMachineNotFoundException, so callers can tell these cases apart.
        VMBackupPoint point = vm.A(base.Plan().PointInTime);
        if (point == null)
        {
            throw new BackupMachineNotFoundException(string.Format(StringTable.LookupString753(), machine.VMName));
        }
        return point;
    }
}
