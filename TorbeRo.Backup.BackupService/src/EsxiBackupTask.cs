/*
 * Backs up virtual machines from an ESXi host or vCenter. SetVmNames opens a fresh connection for
 * each VM, finds the next one and passes it to CopyVirtualMachine. ExecuteCopy, the per-VM
 * override, first removes leftover snapshots that carry this plan's ID. It then creates a new
 * snapshot, builds disk descriptions and has CollectDiskFiles write each disk through
 * WriteDiskImage, using BuildStream for block-level uploads with NTFS exclusions and changed-block
 * tracking. The fields diskDataBytes, useChangedBlocks and changedBlocksReset are reset for each
 * disk in CollectDiskFiles and then changed by BuildStream and its progress callback.
 * ExecuteCopy's finally block always calls DeleteSnapshots, which disposes the opened disk streams
 * and removes the snapshot over a separate connection.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using App.Strings;
using TorbeRo.Backup.DiskImage.data;
using TorbeRo.Backup.Engine;
using TorbeRo.Backup.Engine.BackupBrowser.ProgressLines;
using TorbeRo.Backup.Engine.DBUtils.Archive;
using TorbeRo.Backup.Engine.DiskImage;
using TorbeRo.Backup.Engine.Exceptions;
using TorbeRo.Backup.Engine.Exceptions.VM;
using TorbeRo.Backup.Engine.Plan;
using TorbeRo.Backup.Engine.Plan.VM;
using TorbeRo.Backup.Engine.Properties;
using TorbeRo.Backup.Engine.Status;
using TorbeRo.Backup.Engine.Utils;
using TorbeRo.Backup.Engine.VM;
using TorbeRo.Backup.ESXiEngine;
using TorbeRo.Client.SG.MBS;
using DiscUtils;

/// <summary>
/// Class represent backup of virtual machines for ESXi plan
/// </summary>
internal class EsxiBackupTask : VmBackupBase
{
    /// <summary>
    /// Byte count of data on the disk being processed. CollectDiskFiles sets it to zero for each
    /// disk. It is then set either to the sum of the plain sparse stream's extent lengths or to
    /// Item4 from BuildNtfsStream. BuildStream reports it as TotalBytes on the parsing progress
    /// line.
    /// </summary>
    private long diskDataBytes;
    /// <summary>
    /// True when the plan asks for change block tracking and the VM has it enabled. It is
    /// recomputed for every disk before BuildStream reads it.
    /// </summary>
    private bool useChangedBlocks;
    /// <summary>
    /// Set by BuildStream when exclusion processing ran or BuildNtfsStream asked for a full copy.
    /// When set, the changed-extent list is not used and the whole stream is written.
    /// </summary>
    private bool changedBlocksReset;

    /// <summary>
    /// A hard cast, so a plan of any other type throws InvalidCastException the first time a member
    /// reads it.
    /// </summary>
    private BackupVirtualMachinesESXiPlan BackupVirtualMachinesESXiPlan
    {
        get
        {
            return (BackupVirtualMachinesESXiPlan)Plan;
        }
    }

    private CopyStatus StatusManager
    {
        get
        {
            return (CopyStatus)((BackupEngine)this).GetPlanStatus();
        }
    }

    /// <summary>
    /// The error collector. It is flushed after each VM's disks are written and completed and saved
    /// at the end of SetVmNames.
    /// </summary>
    private ErrorReporter Errors
    {
        get
        {
            return ((BackupPlanRunner<ErrorReporter>)this).GetPendingBytes();
        }
    }

    /// <summary>
    /// Host name from the plan. CheckLicense uses it to open the validation connection.
    /// </summary>
    protected override string GetHostName
    {
        get
        {
            return BackupVirtualMachinesESXiPlan.Host;
        }
    }

    protected override BackupObjectTypes GetBackupObjectType()
    {
        return BackupObjectTypes.eQuickAccess;
    }

    /// <summary>
    /// Only the copy progress line's text prefix is set here. Connection and per-VM lines are added
    /// later, by SetVmNames and ExecuteCopy.
    /// </summary>
    public EsxiBackupTask(BackupVirtualMachinesPlan plan)
        : base(plan, new BackupTaskContext())
    {
        planStatus.ProgressLines.Update<CopyProgressLine>(ProgressLineIds.Copy,
            line => line.Text = ProgressLineFormat.CopyPrefix);
    }

    /// <summary>
    /// Name to identify snapshot
    /// </summary>
    public static string GetPendingBytes
    {
        get
        {
            // This one value is used both to filter snapshots by name in ExecuteCopy and as the
            // first format argument of the default snapshot path.
            return StringTable.GetString698();
        }
    }

    /// <summary>
    /// Prefers the VMX directory the connection reports. Otherwise it formats a default from the
    /// snapshot name and Plan.ID, which matches the Plan.ID check ExecuteCopy applies to existing
    /// snapshot names.
    /// </summary>
    private string GetSnapshotVmPath(IBackupTask connection)
    {
        string path;

        if (connection.TryGetVmxDir(out path))
        {
            return path;
        }

        return string.Format(StringTable.DefaultSnapshotPath(), GetPendingBytes, Plan.ID);
    }

    /// <summary>
    /// One session per VM, carrying the VM name and the shared cancel state. SetVmNames disposes
    /// all sessions at the end of the run.
    /// </summary>
    protected override VmBackupTask CreateBackupItem(BackupFile vm)
    {
        return new ESXiBackupSession(BackupVirtualMachinesESXiPlan, vm.GetName(), cancelState);
    }

    /// <summary>
    /// In UTF-8 the byte count equals the character count only when every character is in the 0–127
    /// range. For example, "disk.vmdk" gives 9 chars and 9 bytes, so true, while "dísk" gives 4
    /// chars and 5 bytes, so false. A null source throws ArgumentNullException.
    /// </summary>
    private bool IsAsciiEncoding(string source)
    {
        return System.Text.Encoding.UTF8.GetByteCount(source) == source.Length;
    }

    /// <summary>
    /// Order per VM: connect, remove old plan snapshots, trim the snapshot count, create a
    /// snapshot, describe and detect disks, write them, then delete the snapshot in finally. Any
    /// exception marks the VM's progress line as failed and is rethrown after cleanup.
    /// </summary>
    protected override void ExecuteCopy(IBackupTask connection, BackupFile vm, VmBackupTask backupTask)
    {
        ESXiBackupSession session = (ESXiBackupSession)backupTask;
        VirtualMachineHost vmHost = (VirtualMachineHost)vm;

        ((ProgressReporter)connection).ConnectToVm(vm.GetName(), cancelState);

        // This changes the plan object itself, so the QuiesceType check after snapshot creation
        // also sees none and skips the tools warning.
        if (!BackupVirtualMachinesESXiPlan.Quiesce)
        {
            BackupVirtualMachinesESXiPlan.QuiesceType = VMQuiesceType.none;
        }

        string pathToSnapshot = GetSnapshotVmPath(connection);
        string vmName = vm.GetName();

        // Snapshots with this plan's snapshot name whose name contains the plan ID are leftovers
        // from an earlier run of this plan. They are deleted before a new one is created.
        foreach (SnapshotItem snapshot in vmHost.GetSnapshots(GetPendingBytes))
        {
            if (snapshot.GetName().Contains(Plan.ID.ToString()))
            {
                // Copied into a local so the progress-line lambda captures this iteration's
                // snapshot.
                SnapshotItem deletedSnapshot = snapshot;
                planStatus.ProgressLines.Update<VMProgressLine>(ProgressLineIds.VirtualMachine + vm.GetName(),
                    line => line.Description = string.Format(StringTable.GetString527(), ProgressLineTexts.DeletingSnapshot, deletedSnapshot.GetName()));
                StatusManager.Description = string.Format(Resources.strDeletingSnapshot, snapshot);
                StatusManager.Description = string.Format(Resources.strDeletingSnapshot, snapshot.GetName());
                StatusManager.Save();
                // delete orphaned snapshots
                vm.DeleteSnapshot(snapshot, false, cancelState);
            }
        }

        // delete snapshots that exceeded limit
        int snapshotCount = vmHost.GetSnapshotCount();
        // Queried again after the deletions above, so the array reflects what is left.
        SnapshotItem[] foundSnaphots = vmHost.GetSnapshots(GetPendingBytes);

        // At most one snapshot is removed per run, and only if a matching snapshot exists. For
        // example, 31 snapshots with 2 matching means foundSnaphots[0] is deleted and 30 remain.
        // With 31 snapshots and none matching, nothing is deleted.
        if (snapshotCount > 30 && foundSnaphots.Length > 0)
        {
            vm.DeleteSnapshot(foundSnaphots[0], false, cancelState);
        }

        // Last interruption check before anything is created on the host.
        ThrowIfInterrupted();

        if (vmHost.IsToolsInstalled())
        {
            Logger.Write(vm.GetToolsVersion());
        }
        else
        {
            Logger.WriteInfo(StringTable.LookupString761());
        }

        base.ToWebActionInfo(vm);

        // The VM line is closed as finished before the snapshot line is added, so only one line is
        // active at a time.
        planStatus.ProgressLines.Update<VMProgressLine>(ProgressLineIds.VirtualMachine + vm.GetName(), line =>
        {
            line.SetStatus(ProgressLineStatus.FINISHED);
            line.SetProgress(100);
            line.Type = ProgressLineType.Simple;
        });
        planStatus.ProgressLines.Add(new SnapshotProgressLine(ProgressLineIds.CreatingSnapshot + vmName,
            ProgressLineFormat.CreatingSnapshot, vmName, vmName));
        StatusManager.Description = string.Format(Resources.strCreatingSnapshotVM, vm.GetName());

        // Records whether the vCenter Connect call returned true. DeleteSnapshots calls Disconnect
        // only in that case.
        bool createdWithCustomHost = false;
        // The try/finally sits inside this using block, so DeleteSnapshots runs before the
        // accessor is disposed.
        using (ESXiAccessorBase esxiAccessorBase = ESXiAccessorBase.CreateInstance(
                        connection.GetConnection().GetHost(),
                        EngineSettings.RunTimeDirectory))
        {
            string customHost = ((EsxiConnectionInfo)connection.GetConnection()).GetEsxiHostName();

            // Only plans that name a vCenter connect through the ESXi host name reported by the
            // connection.
            if (!string.IsNullOrEmpty(BackupVirtualMachinesESXiPlan.VCenter))
            {
                createdWithCustomHost = vmHost.Connect(
                    BackupVirtualMachinesESXiPlan.ConnectionHost,
                    BackupVirtualMachinesESXiPlan.Login,
                    BackupVirtualMachinesESXiPlan.Password,
                    BackupVirtualMachinesESXiPlan.Port,
                    customHost);
            }

            // CollectDiskFiles adds every disk stream it opens to this list. Passing it to
            // DeleteSnapshots in finally means streams opened before a failure are still disposed.
            List<Stream> streams = new List<Stream>();

            try
            {
                // The callback does not throw. It notes a quiesce failure on the snapshot line and
                // records a VmSnapshotException as a plan error.
                VmSnapshot obtainedSnapshot = vmHost.CreateSnapshot(pathToSnapshot,
                    BackupVirtualMachinesESXiPlan.QuiesceType, cancelState,
                    message =>
                    {
                        planStatus.ProgressLines.Update<SnapshotProgressLine>(ProgressLineIds.CreatingSnapshot + vmName,
                            line => line.Note = ProgressLineTexts.QuiesceFailed);
                        GetErrorCreator().CreateError(new VmSnapshotException(vm.GetName()), Plan);
                    });

                // Quiescing needs VMware Tools on a running VM. When the tools are missing, an
                // error is recorded but the copy continues.
                if (BackupVirtualMachinesESXiPlan.QuiesceType == VMQuiesceType.Quiesced ||
                    (BackupVirtualMachinesESXiPlan.QuiesceType == VMQuiesceType.TryQuiesce))
                {
                    if (!vmHost.IsToolsInstalled() && vm.GetPowerState() == VMPowerStates.PoweredOn)
                    {
                        GetErrorCreator().CreateError(new VMwareQuiesceToolsNotInstalledException(
                           vm.GetName()), Plan);
                    }
                }

                string machineId = vmHost.GetMachineId();

                ThrowIfInterrupted();

                // The disks come from the new snapshot, not from the live VM, so all of them are
                // read at the same point in time.
                List<DiskInfo> disks = obtainedSnapshot.GetDisks();
                List<DiskBackupInfo2> diskInfos = CreateDiskInfos(vm, obtainedSnapshot, disks,
                    BackupVirtualMachinesESXiPlan.ConnectionHost);

                DetectGuestOs(connection, session, obtainedSnapshot);

                planStatus.ProgressLines.Update<SnapshotProgressLine>(ProgressLineIds.CreatingSnapshot + vmName, line =>
                {
                    line.SetStatus(ProgressLineStatus.FINISHED);
                    line.SetProgress(100);
                    line.Type = ProgressLineType.Simple;
                });

                connection.Refresh();

                // The archive location is built from the connection host, the default storage type
                // and the VM name. It is registered as metadata together with the session's
                // archive file name.
                string archivePath = BackupPathParser.BuildPath(true, BackupVirtualMachinesESXiPlan.ConnectionHost,
                    StorageType.Default, vm.GetName(), null);
                AddMetadataItem(archivePath, session.GetArchiveFileName());

                CollectDiskFiles(vm, diskInfos, machineId, customHost, streams);

                StatusManager.Description = string.Empty;
                StatusManager.SaveAlways(false);

                ThrowIfInterrupted();

                // Errors gathered while writing the disks are flushed here, between interruption
                // checks.
                Errors.Flush();

                ThrowIfInterrupted();

                StatusManager.Description = string.Empty;
                StatusManager.SaveAlways(false);

                // Returning still runs the finally block, so the snapshot is deleted on success as
                // well.
                return;
            }
            catch (Exception e)
            {
                // Marks the VM's lines as failed and logs the error. The rethrow leaves cleanup to
                // finally and handling to the caller.
                planStatus.ProgressLines.SetStatus(ProgressLineStatus.Error, vmName);

                Logger.WriteError(string.Format(StringTable.GetString696(), vmName), e);

                throw;
            }
            finally
            {
                //delete snapshot after copy
                DeleteSnapshots(vm, streams, vmName, pathToSnapshot, createdWithCustomHost, customHost);
            }
        }
    }

    /// <summary>
    /// Disks are written one after another. Each gets its own VmDiskStream, an optional block-level
    /// stream from BuildStream and a progress line. An interruption is checked before each disk.
    /// </summary>
    protected override void CollectDiskFiles(BackupFile vm, List<DiskBackupInfo2> disks, string machineId,
        string customHost, List<Stream> streams)
    {
        foreach (DiskBackupInfo2 disk in disks)
        {
            ThrowIfInterrupted();

            // Depends only on the VM, yet it is evaluated again for every disk.
            bool hasExcludeRules = HasExcludeRules(vm);
            Logger.WriteLog(StringTable.LookupString766(), vm, disk.GetDiskName(), machineId, disk.GetDiskPath());

            // Checked before the disk stream is opened, so a non-ASCII path throws without adding
            // a stream. Streams already in the list are disposed by DeleteSnapshots.
            if (!IsAsciiEncoding(disk.GetDiskPath()))
            {
                throw new ESXiNonAsciiCharsInDiskPathException(disk.GetDiskPath());
            }

            VmDiskStream diskStream = new VmDiskStream(BackupVirtualMachinesESXiPlan.ConnectionHost,
                BackupVirtualMachinesESXiPlan.Login, BackupVirtualMachinesESXiPlan.Password,
                BackupVirtualMachinesESXiPlan.Port, machineId, disk.GetDiskPath(),
                EngineSettings.Instance.VMBufferSize, customHost, cancelState);

            // Keys are start offsets and values are lengths. For example, {0: 4096, 1048576:
            // 65536} becomes two extents. Null becomes an empty map. When exclude rules exist the
            // list stays empty, so BuildStream and the write treat the whole disk.
            Dictionary<long, long> blockMap = disk.GetChangedBlocks() ?? new Dictionary<long, long>();
            List<TorbeRo.Base.StreamImpl.StreamExtent> changedExtents = !hasExcludeRules
                ? blockMap.Keys.Select(start => new TorbeRo.Base.StreamImpl.StreamExtent(start, blockMap[start])).ToList()
                : new List<TorbeRo.Base.StreamImpl.StreamExtent>();

            // Added before any use, so the stream is disposed in DeleteSnapshots even if building
            // or writing fails.
            streams.Add(diskStream);

            SparseStream sparseStream = null;
            diskDataBytes = 0L;
            // Reset for every disk, because BuildStream's callback may set changedBlocksReset for
            // one disk only.
            useChangedBlocks = BackupVirtualMachinesESXiPlan.UseChangeBlockTracking && vm.IsChangeBlockTrackingEnabled();
            changedBlocksReset = false;

            // Block-level upload routes the disk through BuildStream, which can apply NTFS
            // exclusions and may reset change tracking. If it returns null, the plain stream below
            // is used.
            if (((IBlockLevelBackupPlan)Plan).UseBlockLevelUpload)
            {
                sparseStream = BuildStream(vm, disk, diskStream, changedExtents);
            }

            if (sparseStream == null)
            {
                // Ownership.None keeps diskStream open when the sparse stream is closed.
                // diskStream is released by DeleteSnapshots.
                sparseStream = SparseStream.FromStream(diskStream, Ownership.None);
                diskDataBytes = sparseStream.Extents.Sum(extent => extent.Length);
            }

            // Built after BuildStream, so if BuildStream forced a full copy this stores the full
            // change ID.
            string metadata = SerializeHelper<VMDiskMetadata>.ToXmlString(new VMDiskMetadata { ChangeID = disk.GetChangeId() });
            // Only changed extents are written when tracking is on, was not reset and the list is
            // non-empty. In every other case the full sparse stream is written.
            bool useChangedExtents = useChangedBlocks && !changedBlocksReset && changedExtents.Any();

            try
            {
                planStatus.ProgressLines.Add(new DiskProgressLine(disk.GetArchivePath(), vm.GetName(),
                    ProgressLineStatus.InProgress, ProgressLineType.Disk));

                // The returned byte count feeds the disk progress line together with the stream
                // length.
                long writtenBytes = WriteDiskImage(new SparseStreamWrapper(sparseStream, changedExtents, useChangedExtents),
                    disk.GetDiskName(), disk.GetArchivePath(), metadata);
                string progressTitle = disk.GetDiskName();

                // Locals captured by the lambda, so it sees this disk and stream rather than later
                // loop values.
                DiskBackupInfo2 currentDisk = disk;
                SparseStream currentStream = sparseStream;
                planStatus.ProgressLines.Update<DiskProgressLine>(disk.GetArchivePath(), line =>
                {
                    line.Title = progressTitle;
                    line.UpdateProgress(currentDisk.GetArchivePath(), currentStream.Length, writtenBytes, false);
                });
            }
            catch
            {
                // Only the wrapper stream is closed here before the rethrow. The underlying disk
                // stream stays in streams for DeleteSnapshots.
                sparseStream.Close();
                throw;
            }
        }
    }

    /// <summary>
    /// Runs from ExecuteCopy's finally block. It disposes the disk streams first, then opens a new
    /// connection, finds the VM and deletes the snapshot created at pathForSnapshot. Failures in
    /// the deletion itself are logged rather than thrown.
    /// </summary>
    private void DeleteSnapshots(BackupFile vm, List<Stream> fdataStreams, string vmName,
        string pathForSnapshot, bool vmCreatedWithCustomHost, string customHost)
    {
        Logger.WriteLog(StringTable.LookupString769());

        foreach (Stream fileStream in fdataStreams)
        {
            fileStream.Dispose();
        }

        // Cleared after disposal so the list holds no disposed streams.
        fdataStreams.Clear();

        Logger.WriteLog(StringTable.LookupString770());
        StatusManager.Description = string.Format(Resources.strConnectingTo, BackupVirtualMachinesESXiPlan.ConnectionHost);
        StatusManager.Save();

        EsxiConnectionInfo connectionInfo = new EsxiConnectionInfo();
        EsxiConnectionSettings settings = (EsxiConnectionSettings)connectionInfo.CreateSettings();
        settings.SetHost(BackupVirtualMachinesESXiPlan.ConnectionHost);
        settings.SetLogin(BackupVirtualMachinesESXiPlan.Login);
        settings.SetPassword(BackupVirtualMachinesESXiPlan.Password);
        // A new source independent of cancelState, so cancelling the plan does not cancel this
        // cleanup.
        CancelableOperation cancel = new CancellationSource();

        using (IBackupTask connection = connectionInfo.Connect(settings))
        {
            List<BackupFile> vmInfoList = connection.GetVirtualMachines(cancel);
            VirtualMachineHost vmwInfo = null;

            // No UUID match leaves vmwInfo null. Exactly one match is used directly. Several
            // matches fall back to matching by name, where SingleOrDefault throws if more than one
            // VM has that name.
            int vmInfoCount = vmInfoList.Count(info => info.GetUUID() == vm.GetUUID());

            if (vmInfoCount != 0)
            {
                if (vmInfoCount == 1)
                {
                    vmwInfo = (VirtualMachineHost)vmInfoList.SingleOrDefault(info => info.GetUUID() == vm.GetUUID());
                }
                else
                {
                    Logger.WriteLog(StringTable.LookupString771(), vm.GetUUID());
                    Logger.WriteLog(StringTable.LookupString772(), vmName);
                    vmwInfo = (VirtualMachineHost)vmInfoList.SingleOrDefault(info => info.GetName() == vmName);
                }
            }

            if (vmwInfo == null)
            {
                Logger.WriteLog(StringTable.LookupString773(), vmName);
            }
            else
            {
                try
                {
                    // remove snapshot created for vm
                    VmSnapshot removeSnapshot = (VmSnapshot)vmwInfo.FindSnapshot(pathForSnapshot);

                    if (removeSnapshot != null)
                    {
                        StatusManager.Description = string.Format(Resources.strDeletingSnapshot, pathForSnapshot);
                        StatusManager.Save();

                        planStatus.ProgressLines.Add(new SnapshotProgressLine(ProgressLineIds.DeletingSnapshot + vmName,
                            ProgressLineFormat.DeletingSnapshot, vmName, vmName));

                        vmwInfo.DeleteSnapshot(removeSnapshot, false, cancel);

                        planStatus.ProgressLines.Update<SnapshotProgressLine>(ProgressLineIds.DeletingSnapshot + vmName, line =>
                        {
                            line.SetStatus(ProgressLineStatus.FINISHED);
                            line.SetProgress(100);
                            line.Type = ProgressLineType.Simple;
                        });
                    }
                }
                catch (Exception ex)
                {
                    planStatus.ProgressLines.Update<SnapshotProgressLine>(ProgressLineIds.DeletingSnapshot + vmName, line =>
                    {
                        line.SetProgress(0);
                        line.SetStatus(ProgressLineStatus.Error);
                        line.Type = ProgressLineType.Simple;
                    });
                    Logger.WriteError(StringTable.LookupString774(), ex);
                }

                // Skipped when the VM was not found, because this branch is inside the else block.
                if (vmCreatedWithCustomHost)
                {
                    vmwInfo.Disconnect(BackupVirtualMachinesESXiPlan.ConnectionHost, BackupVirtualMachinesESXiPlan.Login,
                        BackupVirtualMachinesESXiPlan.Password, BackupVirtualMachinesESXiPlan.Port, customHost);
                }
            }
        }

        StatusManager.Description = string.Empty;
        StatusManager.Save();
    }

    /// <summary>
    /// The VM's plan entry is matched by UUID first and then by name. It returns true when any
    /// volume on any listed disk has a non-empty ExcludeRules list. No entry or no
    /// VirtualMachinesEx gives false.
    /// </summary>
    private bool HasExcludeRules(BackupFile vm)
    {
        if (BackupVirtualMachinesESXiPlan.VirtualMachinesEx != null)
        {
            VirtualMachineDisks volumesInformation =
                BackupVirtualMachinesESXiPlan.VirtualMachinesEx.FirstOrDefault(item =>
                    !string.IsNullOrEmpty(item.UUID) && item.UUID.Equals(vm.GetUUID()));

            if (volumesInformation == null)
            {
                volumesInformation = BackupVirtualMachinesESXiPlan.VirtualMachinesEx.FirstOrDefault(item =>
                    !string.IsNullOrEmpty(item.VMName) && item.VMName.Equals(vm.GetName()));
            }

            if (volumesInformation != null)
            {
                return
                    volumesInformation.DiskInfo.Where(item => item.Volumes != null)
                        .SelectMany(item => item.Volumes)
                        .Where(item => item.BackupOptions != null && item.BackupOptions.ExcludeRules != null)
                        .Any(item => item.BackupOptions.ExcludeRules.Any());
            }
        }

        return false;
    }

    /// <summary>
    /// Builds the stream to upload for one disk. It looks up the disk's volume settings, wraps the
    /// raw disk stream and runs BuildNtfsStream with exclusions and a progress callback. It then
    /// updates the parsing progress line and the shared tracking fields.
    /// </summary>
    private SparseStream BuildStream(BackupFile vm, DiskBackupInfo2 disk, VmDiskStream diskStream,
        List<TorbeRo.Base.StreamImpl.StreamExtent> changedExtents)
    {
        DiskInfoCommunication volumesInformation = null;

        if (BackupVirtualMachinesESXiPlan.VirtualMachinesEx != null)
        {
            VirtualMachineDisks volumesInformationHolder =
                BackupVirtualMachinesESXiPlan.VirtualMachinesEx.FirstOrDefault(item =>
                    !string.IsNullOrEmpty(item.UUID) && item.UUID.Equals(vm.GetUUID()));

            if (volumesInformationHolder == null)
            {
                volumesInformationHolder = BackupVirtualMachinesESXiPlan.VirtualMachinesEx.FirstOrDefault(item =>
                    !string.IsNullOrEmpty(item.VMName) && item.VMName.Equals(vm.GetName()));
            }

            if (volumesInformationHolder != null)
            {
                // Matched by disk ID. If it is not found, volumesInformation stays null for
                // BuildNtfsStream.
                volumesInformation = volumesInformationHolder.DiskInfo.FirstOrDefault(item => item.DiskId == disk.GetDiskId());
            }
        }

        SparseStream rawStream = null;

        // The host's allocated extents are used only for a sparse disk with no changed extents and
        // more than one extent. Otherwise the whole stream counts as one extent.
        if (diskStream.IsSparse() && !changedExtents.Any())
        {
            List<StreamExtent> vmExtents = diskStream.GetExtents();
            if (vmExtents.Count > 1)
            {
                rawStream = SparseStream.FromStream(diskStream, Ownership.None, vmExtents);
            }
        }

        if (rawStream == null)
        {
            rawStream = SparseStream.FromStream(diskStream, Ownership.None);
        }

        string lineId = vm.GetName() + disk.GetDiskName();
        bool lineAdded = false;
        long usedBytes = 0L;

        // Item1 is the stream to write. Item2 means change tracking must be dropped for this disk.
        // Item4 is the data byte total. The callback adds the parsing line lazily.
        Tuple<Stream, bool, bool, long> streamWithBitmap = SnapshotCatalog.BuildNtfsStream(rawStream, volumesInformation, null,
            (sender, progress) =>
            {
                // After parsing, exclusion progress opens the parsing line at stage 1 and reports
                // the folder and the number of files removed.
                if (progress.State == SparseNtfsStreamBuiderState.ParsingFinished && progress.ExcludeState != null)
                {
                    if (!lineAdded)
                    {
                        planStatus.ProgressLines.Add(new ParsingProgressLine(lineId, vm.GetName(), disk.GetDiskName(), -1L, true));
                        lineAdded = true;
                    }

                    planStatus.ProgressLines.Update<ParsingProgressLine>(lineId, line =>
                    {
                        // On the first update (stage 0) the exclusion start text is set. Later
                        // updates keep it.
                        if (line.Stage == 0)
                        {
                            line.Text = ProgressLineFormat.ParsingDisk + StringTable.ExcludeStartText();
                        }

                        line.Stage = 1;
                        line.CurrentFolder = progress.ExcludeState.CurrentDeletedFolder;
                        line.FilesDeleted = progress.ExcludeState.FilesDeleted;
                    });
                    return;
                }

                // Once exclusions are done, changed blocks can no longer describe the output. With
                // tracking on, the reset flag is set inside the line update.
                if (progress.State == SparseNtfsStreamBuiderState.ExludesProcessingFinished && lineAdded && useChangedBlocks)
                {
                    planStatus.ProgressLines.Update<ParsingProgressLine>(lineId, line =>
                    {
                        changedBlocksReset = true;
                        if (line.Stage == 1)
                        {
                            line.Stage = 2;
                        }

                        line.Mode = 3;
                        line.Text = ProgressLineFormat.ParsingDisk + StringTable.ExcludeDoneText();
                        line.Type = ProgressLineType.Simple;
                        line.SetProgress(100);
                        line.SetStatus(ProgressLineStatus.FINISHED);
                    });
                    Logger.Write(StringTable.LookupString775() + disk.GetDiskPath());
                }
            }, cancelState);

        // Bytes actually covered by the resulting stream's extents. They are shown as processed
        // and used bytes.
        usedBytes = ((SparseStream)streamWithBitmap.Item1).Extents.Sum(extent => extent.Length);

        // A full copy is required. The full change ID is stored and changed blocks are cleared, so
        // CollectDiskFiles writes the entire stream.
        if (streamWithBitmap.Item2)
        {
            changedBlocksReset = true;
            disk.SetChangeId(StringTable.FullChangeId());
            disk.SetChangedBlocks(null);
        }

        diskDataBytes = streamWithBitmap.Item4;

        // Totals are reported only when there is data and exclusion progress already opened the
        // line.
        if (streamWithBitmap.Item4 > 0L && lineAdded)
        {
            planStatus.ProgressLines.Update<ParsingProgressLine>(lineId, line =>
            {
                if (line.Stage == 1)
                {
                    line.Stage = 2;
                }

                line.TotalBytes = diskDataBytes;
                line.ProcessedBytes = usedBytes;
                line.UsedBytes = usedBytes;
            });
        }

        // Change tracking still applies. The changed bytes and the archive-block footprint are
        // reported. The checked multiplication throws OverflowException rather than wrapping.
        if (useChangedBlocks && !changedBlocksReset)
        {
            long changedBytes = changedExtents.Sum(extent => extent.Length);
            // With a block size of 1048576, extents (0, 4096) and (1048576, 65536) touch two
            // blocks, so blockBytes is 2097152 while changedBytes is 69632.
            long blockBytes = checked(StreamExtent.BlockCount(
                changedExtents.Select(extent => new StreamExtent(extent.Start, extent.Length)).ToList(),
                ((BaseBackupPlan)Plan).ArchiveBlockSize) * ((BaseBackupPlan)Plan).ArchiveBlockSize);

            if (blockBytes > 0L)
            {
                Logger.WriteInfo(StringTable.LookupString767(), disk.GetDiskPath(), SizeFormatter.Format(blockBytes));
            }
            else
            {
                Logger.WriteInfo(StringTable.LookupString768(), disk.GetDiskPath());
            }

            // Without exclusions no line exists yet, so it is created here with diskDataBytes as
            // the total.
            if (!lineAdded)
            {
                planStatus.ProgressLines.Add(new ParsingProgressLine(lineId, vm.GetName(), disk.GetDiskName(), diskDataBytes, true));
                lineAdded = true;
            }

            planStatus.ProgressLines.Update<ParsingProgressLine>(lineId, line =>
            {
                if (line.Stage == 1)
                {
                    line.Stage = 2;
                }

                line.Mode = 2;
                line.ProcessedBytes = changedBytes;
                line.ChangedBytes = changedBytes;
                line.UsedBytes = blockBytes > 0L ? blockBytes : usedBytes;
                // Stage 0 means no exclusion ran, so the changed-blocks text is shown. Otherwise
                // the exclusion-done text is kept.
                line.Text = line.Stage == 0
                    ? ProgressLineFormat.ParsingDisk + StringTable.ChangedBlocksText()
                    : ProgressLineFormat.ParsingDisk + StringTable.ExcludeDoneText();
                line.Type = ProgressLineType.Simple;
                line.SetProgress(100);
                line.SetStatus(ProgressLineStatus.FINISHED);
            });
        }

        return (SparseStream)streamWithBitmap.Item1;
    }

    /// <summary>
    /// Each record from the connection is cast to DiskRecord, and any other type throws
    /// InvalidCastException. The session decides the OS family from the snapshot and these records.
    /// </summary>
    private void DetectGuestOs(IBackupTask connection, ESXiBackupSession session, VmSnapshot snapshot)
    {
        List<DiskRecord> diskRecords = new List<DiskRecord>();

        foreach (SnapshotEntry entry in connection.GetDiskRecords(cancelState))
        {
            diskRecords.Add((DiskRecord)entry);
        }

        session.DetectOsFamily(snapshot, diskRecords);
    }

    /// <summary>
    /// Passes the disk's device key, path and the previous change ID to the VM, which returns
    /// offset-to-length pairs.
    /// </summary>
    protected override Dictionary<long, long> GetChangedBlocks(BackupFile vm, SnapshotSet snapshot, DiskInfo disk, string changeId)
    {
        return vm.GetChangedBlocks((VmSnapshot)snapshot, disk.GetDeviceKey(), disk.GetDiskPath(), changeId);
    }

    /// <summary>
    /// A disk is skipped and removed from the snapshot when the VM's entry lists it as disabled or
    /// with all volumes disabled. It is also skipped when the entry lists other disks but not this
    /// one. An entry with an empty DiskInfo list keeps every disk. No entry keeps all.
    /// </summary>
    protected override bool ShouldSkipDisk(BackupFile vm, DiskInfo disk, SnapshotSet snapshot)
    {
        if (BackupVirtualMachinesESXiPlan.VirtualMachinesEx != null)
        {
            VirtualMachineDisks vmDisks =
                BackupVirtualMachinesESXiPlan.VirtualMachinesEx.FirstOrDefault(item =>
                    !string.IsNullOrEmpty(item.UUID) && item.UUID.Equals(vm.GetUUID()));

            if (vmDisks == null)
            {
                vmDisks = BackupVirtualMachinesESXiPlan.VirtualMachinesEx.FirstOrDefault(item =>
                    !string.IsNullOrEmpty(item.VMName) && item.VMName.Equals(vm.GetName()));
            }

            if (vmDisks != null)
            {
                DiskInfoCommunication info = vmDisks.DiskInfo.FirstOrDefault(item => item.DiskId == disk.GetDiskId());

                if (info != null && (!info.Enabled || info.Volumes != null && !info.Volumes.Any(volume => volume.Enabled))
                    || info == null && vmDisks.DiskInfo.Any())
                {
                    Logger.WriteInfo(StringTable.LookupString780(), disk.GetDiskId());
                    snapshot.RemoveDisk(disk);
                    return true;
                }
            }
        }

        return false;
    }

    /// <summary>
    /// Runs the whole plan and requires a 64-bit OS. It reconnects for each VM until FindNextVm
    /// returns null or the run is interrupted. It then disposes all sessions and completes and
    /// saves errors.
    /// </summary>
    protected override void SetVmNames(List<string> vmNames)
    {
        if (!SystemInfo.Is64BitOs())
        {
            throw new NotSupportedException(Resources.error64BitOSRequired);
        }

        // Every listed disk's Enabled flag is set to work independently before any disk is
        // evaluated by ShouldSkipDisk.
        if (!IsInterrupted() && BackupVirtualMachinesESXiPlan.VirtualMachinesEx != null)
        {
            foreach (VirtualMachineDisks vmDisks in BackupVirtualMachinesESXiPlan.VirtualMachinesEx)
            {
                if (vmDisks.DiskInfo != null)
                {
                    foreach (DiskInfoCommunication diskInfo in vmDisks.DiskInfo)
                    {
                        diskInfo.EnabledPropertyWorksIndependently = true;
                    }
                }
            }
        }

        try
        {
            StatusManager.Description = string.Format(Resources.strConnectingTo, BackupVirtualMachinesESXiPlan.ConnectionHost);
            StatusManager.Save(ExecutionStatus.Running);
            planStatus.ProgressLines.AutoClear = false;
            planStatus.ProgressLines.Add(new ConnectionProgressLine(BackupVirtualMachinesESXiPlan.ConnectionHost, ProgressLineKeys.Connecting));

            // A new connection for each VM. Each one is disposed after that VM's copy.
            while (!IsInterrupted())
            {
                EsxiConnectionInfo connectionInfo = new EsxiConnectionInfo();
                EsxiConnectionSettings settings = (EsxiConnectionSettings)connectionInfo.CreateSettings();
                settings.SetHost(BackupVirtualMachinesESXiPlan.ConnectionHost);
                settings.SetLogin(BackupVirtualMachinesESXiPlan.Login);
                settings.SetPassword(BackupVirtualMachinesESXiPlan.Password);

                using (IBackupTask connection = connectionInfo.Connect(settings))
                {
                    planStatus.ProgressLines.Update<ConnectionProgressLine>(ProgressLineIds.Connection, line =>
                    {
                        line.SetStatus(ProgressLineStatus.FINISHED);
                        line.SetProgress(100);
                        line.Type = ProgressLineType.Simple;
                    });

                    if (string.IsNullOrEmpty(GetPlanStatus()))
                    {
                        base.ToWebActionInfo(connection.GetConnection().GetHost().ToString());
                    }

                    BackupFile vm = FindNextVm(connection, vmNames);

                    if (vm == null)
                    {
                        break;
                    }

                    if (InterruptReason != EngineInterruptedReason.None)
                    {
                        break;
                    }

                    CopyVirtualMachine(connection, vm);
                }
            }

            // Sessions are disposed after the loop, whether it ended normally or by interruption.
            foreach (VmBackupTask backupTask in GetBackupSettings2())
            {
                ((ESXiBackupSession)backupTask).Dispose();
            }

            StatusManager.Description = string.Empty;

            // An interrupted run returns early without completing or saving the error report.
            if (IsInterrupted())
            {
                ((ArchiveBackupEngine)this).ToWebActionInfo((DBGeneration)null);
                return;
            }

            Errors.Complete(null);
            ((ArchiveErrorContext)Errors).Finish();
            ((ArchiveErrorContext)Errors).Save();
        }
        catch (Exception ex)
        {
            // An exception from the loop is recorded in the error report and not rethrown. The
            // final call below still runs.
            Errors.Complete(ex);
            ((ArchiveErrorContext)Errors).Finish();
            ((ArchiveErrorContext)Errors).Save();
        }

        ((ArchiveBackupEngine)this).ToWebActionInfo((DBGeneration)null);
    }

    /// <summary>
    /// Queries the archive path on the connection host's default storage under the retention
    /// policy. The matches become the items to delete.
    /// </summary>
    protected override List<DeleteItem> GetRetentionItems(BackupJob2 job, string path, RetentionPolicy retention)
    {
        FileQuery query = new FileQuery(BackupVirtualMachinesESXiPlan.ConnectionHost, StorageType.Default,
            new string[] { path }, retention, Catalog, (BackupSession)job, GetInstanceMutex());
        query.Execute(cancelState);
        return CollectItems(query);
    }

    /// <summary>
    /// Validates the host connection and plan VMs before the base license check. Missing
    /// credentials become a plan error and a false result. Any other exception propagates.
    /// </summary>
    protected override bool CheckLicense()
    {
        try
        {
            using (EsxiHostConnection hostConnection = new EsxiHostConnection(GetHostName,
                BackupVirtualMachinesESXiPlan.Login, BackupVirtualMachinesESXiPlan.Password))
            {
                PlanCleaner.Validate(hostConnection, GetHostName, default(Guid?),
                    BackupVirtualMachinesESXiPlan.VMBackupType, BackupVirtualMachinesESXiPlan.VirtualMachines);
            }

            return base.CheckLicense();
        }
        catch (Exception ex)
        {
            if (ex is VmCredentialsAreNotSpecifiedException)
            {
                GetErrorCreator().CreateError(ex, Plan);
                return false;
            }

            throw;
        }
    }

    /// <summary>
    /// After base rendering, the status's uploaded file count is copied into the ProgressLine3
    /// line.
    /// </summary>
    public override void RenderArchiveProgress(ArchiveProgressData progressData)
    {
        base.RenderArchiveProgress(progressData);
        planStatus.ProgressLines.Update<ProgressLine3>(UpdateUploadedFiles);
    }

    /// <summary>
    /// Same as normal progress rendering, but follows the base fallback rendering.
    /// </summary>
    public override void RenderFallbackProgress(ArchiveProgressData progressData)
    {
        base.RenderFallbackProgress(progressData);
        planStatus.ProgressLines.Update<ProgressLine3>(UpdateFallbackUploadedFiles);
    }

    private void UpdateUploadedFiles(ProgressLine3 line)
    {
        line.UploadedFileCount = ((CopyStatus)planStatus).UploadedFileCount;
    }

    private void UpdateFallbackUploadedFiles(ProgressLine3 line)
    {
        line.UploadedFileCount = ((CopyStatus)planStatus).UploadedFileCount;
    }
}
