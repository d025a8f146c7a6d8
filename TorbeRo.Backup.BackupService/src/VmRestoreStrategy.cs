/*
 * Collects the archived files needed to restore a backed-up virtual machine and passes them to
 * RunRestoreTasks. The three overrides differ in what they gather. RemoveProgressListener takes
 * one version per file of the catalog backup point at the plan's PointInTime. AddProgressListener
 * takes every version under the VM's computed archive path. ClearProgressListeners expands each
 * block-level-2 version of that backup point into its per-disk files. FindBackupPoint resolves
 * host, VM and point, and ReadBlockIndexes reads disk indexes with one retry.
 */
using System;
using System.Collections.Generic;
using System.IO;
using App.Strings;
using TorbeRo.Backup.BackupService;
using TorbeRo.Backup.DiskImage.blocklevel;
using TorbeRo.Backup.Engine;
using TorbeRo.Backup.Engine.BackupBrowser.VM;
using TorbeRo.Backup.Engine.Cloud.Connection;
using TorbeRo.Backup.Engine.Plan;
using TorbeRo.Backup.Engine.Plan.VM;
using TorbeRo.Base.StreamImpl;

internal class VmRestoreStrategy<T> : RestoreStrategyBase<T> where T : BaseRestorePlan
{
  private readonly RestoredVirtualMachine virtualMachine;

  private readonly BackupJob2 backupJob;

  private readonly BackupCatalog2 catalog;

  private readonly BackupCatalog backupCatalog;

  private readonly StorageType storageType;

  public VmRestoreStrategy(T plan, RestoredVirtualMachine virtualMachine, BackupJob2 backupJob, BackupCatalog2 catalog, IRestoreQueue restoreQueue, List<BlockLevelFile> files, BackupCatalog backupCatalog, StorageType storageType, CancelState2 cancelState)
    : base(plan, restoreQueue, files, cancelState)
  {
    // Only virtualMachine and backupJob are checked; catalog and backupCatalog are stored as
    // given.
    if (virtualMachine == null)
    {
      throw new ArgumentNullException(StringTable.LookupString1003());
    }
    if (backupJob == null)
    {
      throw new ArgumentNullException(StringTable.LookupString1004());
    }
    this.virtualMachine = virtualMachine;
    this.backupJob = backupJob;
    this.catalog = catalog;
    this.backupCatalog = backupCatalog;
    this.storageType = storageType;
  }

  public override void RemoveProgressListener(EventHandler<RestorePrepareStrategyProgress> progressHandler)
  {
    Logger.B(StringTable.LookupString1005(), new object[0]);
    VMBackupPoint backupPoint = FindBackupPoint(virtualMachine);
    List<RestoreFileItem> list = new List<RestoreFileItem>();
    foreach (VMFile vmFile in backupPoint.d())
    {
      BackupMetadataIndex index = backupJob.C(vmFile.HistoryPath);
      if (index == null)
      {
        throw new Exception(string.Format(StringTable.LookupString757(), vmFile.HistoryPath, virtualMachine.VMName));
      }
      // Picks the version matching the backup point's UTC modify date; a missing index or version
      // throws, so every file of the point must be stored.
      ArchiveFileInfo version = index.a(backupPoint.ModifyDateUTC);
      if (version == null)
      {
        throw new Exception(string.Format(StringTable.LookupString758(), virtualMachine.VMName, backupPoint.ModifyDateUTC));
      }
      // OriginalSize is overwritten from the VM file record before the version is queued.
      version.OriginalSize = vmFile.OriginalSize;
      // Block-level-2 versions use the connection's metadata file; other versions use the cast
      // result of kp().
      if (version.IsBlockLevel2)
      {
        BlockLevelFile blockFile = ((BackupSession)backupJob).a().GetBlockLevel2File(version, BaseConnection.BlockLevel2FileType.MetadataFile);
        list.Add(new RestoreFileItem
        {
          BlockFile = blockFile,
          Version = version
        });
      }
      else
      {
        list.Add(new RestoreFileItem
        {
          BlockFile = (BlockLevelFile)version.kp(),
          Version = version
        });
      }
    }
    RunRestoreTasks(list, progressHandler);
  }

  public override void AddProgressListener(EventHandler<RestorePrepareStrategyProgress> progressHandler)
  {
    Logger.B(StringTable.LookupString1006(), new object[0]);
    List<RestoreFileItem> list = new List<RestoreFileItem>();
    // The archive path is derived from host name, storage type and VM name, not from a backup
    // point.
    string archivePath = BackupPathParser.a(true, virtualMachine.HostName, storageType, virtualMachine.VMName);
    BackupMetadataIndex index = backupJob.C(archivePath);
    if (index == null)
    {
      throw new Exception(string.Format(StringTable.LookupString1007(), archivePath, storageType));
    }
    // Every version listed by ky() is queued, with no point-in-time filter.
    foreach (ArchiveFileInfo version in index.ky())
    {
      list.Add(new RestoreFileItem
      {
        BlockFile = (BlockLevelFile)version.kp(),
        Version = version
      });
    }
    RunRestoreTasks(list, progressHandler);
  }

  public override void ClearProgressListeners(EventHandler<RestorePrepareStrategyProgress> progressHandler)
  {
    Logger.B(StringTable.LookupString1005(), new object[0]);
    VMBackupPoint backupPoint = FindBackupPoint(virtualMachine);
    List<RestoreFileItem> list = new List<RestoreFileItem>();
    foreach (VMFile vmFile in backupPoint.d())
    {
      BackupMetadataIndex index = backupJob.C(vmFile.HistoryPath);
      if (index == null)
      {
        throw new Exception(string.Format(StringTable.LookupString1008(), vmFile.HistoryPath, virtualMachine.VMName));
      }
      ArchiveFileInfo version = index.a(backupPoint.ModifyDateUTC);
      if (version == null)
      {
        throw new Exception(string.Format(StringTable.LookupString758(), virtualMachine.VMName, backupPoint.ModifyDateUTC));
      }
      version.OriginalSize = vmFile.OriginalSize;
      // Only block-level-2 versions contribute here; other versions of the point add nothing.
      if (version.IsBlockLevel2)
      {
        VolumeReader reader = new VolumeReader(((BackupSession)backupJob).a(), (CacheStore)null, version, backupCatalog, (CancelableOperation)CancelToken);
        // Each disk index yields its own version and DiskFile block file.
        foreach (int diskIndex in ReadBlockIndexes(reader, ((BackupSession)backupJob).a(), version))
        {
          try
          {
            ArchiveFileInfo diskVersion = null;
            diskVersion = reader.a(diskIndex);
            BlockLevelFile blockFile = ((BackupSession)backupJob).a().GetBlockLevel2File(diskVersion, BaseConnection.BlockLevel2FileType.DiskFile);
            list.Add(new RestoreFileItem
            {
              BlockFile = blockFile,
              Version = diskVersion
            });
          }
          catch (FileNotFoundException ex)
          {
            // With BlockLevelIgnoreBadBlocks on, a missing disk file is logged and skipped;
            // otherwise the whole preparation fails.
            if (EngineSettings.Instance.BlockLevelIgnoreBadBlocks)
            {
              Logger.b((object)string.Format(StringTable.LookupString759(), vmFile.HistoryPath), ex);
              continue;
            }
            throw;
          }
        }
      }
    }
    RunRestoreTasks(list, progressHandler);
  }

  /// <summary>
  /// Resolves host, then VM, then the point at the plan's PointInTime; each missing level throws,
  /// and the last throws BackupMachineNotFoundException.
  /// </summary>
  private VMBackupPoint FindBackupPoint(RestoredVirtualMachine machine)
  {
    BackupHostEntry host = catalog.A(machine.HostName);
    if (host == null)
    {
      throw new Exception(string.Format(StringTable.LookupString751(), machine.HostName));
    }
    BackupVMEntry vmEntry = host.A(machine.VMName);
    if (vmEntry == null)
    {
      throw new Exception(string.Format(StringTable.LookupString752(), machine.VMName));
    }
    VMBackupPoint backupPoint = vmEntry.A(base.Plan.PointInTime);
    if (backupPoint == null)
    {
      throw new TorbeRo.Backup.Engine.Exceptions.VM.BackupMachineNotFoundException(string.Format(StringTable.LookupString753(), machine.VMName));
    }
    return backupPoint;
  }

  /// <summary>
  /// Makes at most two attempts. After the first PreparingRequiredException it logs, calls A on the
  /// metadata file with the cancel token and retries. A second such exception is rethrown, and
  /// other exceptions leave at once. Indexes are added only after B() succeeds, so a failed attempt
  /// adds none.
  /// </summary>
  private List<int> ReadBlockIndexes(BYh reader, BaseConnection connection, ArchiveFileInfo version)
  {
    bool retried = false;
    var indexes = new List<int>();
    while (true)
    {
      try
      {
        // ReadSkipBad is chosen when BlockLevelIgnoreBadBlocks is set, plain Read otherwise.
        using (var volumeStream = new VolumeStream(new BYF(base.Plan.EncryptionPassword), reader, EngineSettings.Instance.BlockLevelIgnoreBadBlocks ? AccessMode.ReadSkipBad : AccessMode.Read, EngineSettings.Instance.MemoryManagerTemporaryFolder, null))
        {
          indexes.AddRange(volumeStream.B());
          break;
        }
      }
      catch (TorbeRo.Client.Exceptions.PreparingRequiredException)
      {
        if (retried)
        {
          throw;
        }
        Logger.a(StringTable.LookupString1009(), version.HistoryPath);
        connection.GetBlockLevel2File(version, BaseConnection.BlockLevel2FileType.MetadataFile).A((ICancelable)CancelToken);
        retried = true;
      }
    }
    return indexes;
  }
}
