/*
 * Backs up VMware ESXi virtual machines to the plan's storage. RunBackup calls RunBackupCore,
 * which checks platform, storage and run conditions and then calls BackupVirtualMachines. That
 * method opens a new host connection for each VM and passes the VM to base.BackupSingleVm;
 * BackupVm is this class's per-VM override. For each VM it clears old snapshots, takes a new one
 * and builds one upload descriptor per included disk, adding a changed-block map when a previous
 * config can be loaded. It then streams every disk into the shared pending-bytes uploader and
 * uploads the VM config as a manifest. A finally block runs ForceCleanup, which closes the disk
 * streams, removes the snapshot and restores managed-by state if it was switched off.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using App.Strings;
using TorbeRo.Backup.BackupService;
using TorbeRo.Backup.Engine;
using TorbeRo.Backup.Engine.BackupBrowser.QueueCreator;
using TorbeRo.Backup.Engine.BackupBrowser.VM;
using TorbeRo.Backup.Engine.Cloud.Connection;
using TorbeRo.Backup.Engine.Exceptions;
using TorbeRo.Backup.Engine.Exceptions.VM;
using TorbeRo.Backup.Engine.Plan;
using TorbeRo.Backup.Engine.Plan.VM;
using TorbeRo.Backup.Engine.PlanHistory;
using TorbeRo.Backup.Engine.Properties;
using TorbeRo.Backup.Engine.Status;
using TorbeRo.Backup.Engine.Utils;
using TorbeRo.Backup.Engine.Utils.Report;
using TorbeRo.Backup.Engine.VM;
using TorbeRo.Backup.ESXiEngine;
using TorbeRo.Backup.VM.ESXi.Config;
using TorbeRo.Backup.DiskImage.data;
using TorbeRo.Base.StreamImpl;
using DiscUtils;

/// <summary>
/// ESXi-specific VM backup job. The plan, cancelState and the pending-bytes uploader are shared by
/// all VMs processed in one run.
/// </summary>
internal class EsxiVmBackupJob : VirtualMachineBackupBase
{
    /// <summary>
    /// Plan typed as the ESXi plan. The cast throws InvalidCastException if the constructor
    /// received any other BackupVirtualMachinesPlan subtype, so every member that uses BackupPlan
    /// depends on the plan being an ESXi plan.
    /// </summary>
    private BackupVirtualMachinesESXiPlan BackupPlan
    {
        get { return (BackupVirtualMachinesESXiPlan)this.Plan; }
    }

    /// <summary>
    /// Passes the plan and a new BackupTaskContext to the base class; no ESXi-specific state is set
    /// up here.
    /// </summary>
    public EsxiVmBackupJob(BackupVirtualMachinesPlan plan) : base(plan, new BackupTaskContext())
    {
        
    }

    /// <summary>
    /// Prefers a snapshot name supplied by the connection. Otherwise the name is built from the
    /// snapshot name format, with a string-table value as the first argument and Plan.ID as the
    /// second. ForceCleanup later looks up the snapshot by this exact name.
    /// </summary>
    private string GetShapshotName(IBackupTask connToVM)
    {
        string snapshotName;
        if (connToVM.TryGetSnapshotName(out snapshotName))
        {
            return snapshotName;
        }
        return string.Format(StringTable.GetSnapshotNameFormat(), StringTable.GetString698(), Plan.ID);
    }

    /// <summary>
    /// Host name used by the base class and by CheckLicense; it comes from the plan's Host value,
    /// not ConnectionHost.
    /// </summary>
    protected override string GetHostName()
    {
        return BackupPlan.Host;
    }

    /// <summary>
    /// Creates the per-VM session object. BackupVm casts it back to ESXiBackupSession, so this
    /// method and that cast must stay consistent.
    /// </summary>
    protected override VmBackupTask CreateVmBackup(BackupFile vmInfo)
    {
        return new ESXiBackupSession(BackupPlan, vmInfo.GetName(), cancelState);
    }

    /// <summary>
    /// UTF-8 encodes only U+0000–U+007F as one byte each, so the byte count equals the character
    /// count only for pure ASCII. Example: "disk.vmdk" gives 9 chars and 9 bytes, so true; "dísk"
    /// gives 4 chars and 5 bytes, so false. An empty string returns true.
    /// </summary>
    private bool IsAllCharsAreAscii(string path)
    {
        return System.Text.Encoding.UTF8.GetByteCount(path) == path.Length;
    }

    /// <summary>
    /// Backs up one VM. It clears existing snapshots, logs CBT diagnostics, then takes a snapshot
    /// inside an accessor scope. It builds disk descriptors, queues every disk upload, uploads the
    /// manifest, waits for the queue, and finally always runs ForceCleanup.
    /// </summary>
    protected override void BackupVm(IBackupTask connToVM, BackupFile vmInfo, VmBackupTask vmState)
    {
        // Valid only because CreateVmBackup creates ESXiBackupSession instances.
        var vmStateEsxi = (ESXiBackupSession)vmState;
        ((CopyStatus)GetPlanStatus()).Description = string.Format(Resources.strCreatingSnapshotVM, vmInfo.GetName());
        // The BackupFile received from the connection must also be a VirtualMachineHost; snapshot,
        // CBT and managed-by calls all go through this view of it.
        var esxiAccessor = (VirtualMachineHost)vmInfo;
        ((ProgressReporter)connToVM).RemoveAllSnapshots(vmInfo.GetName(), cancelState);
        // When quiescing is off, the shared plan object is switched to crash-consistent. The
        // assignment stays on the plan, so later VMs in the same run also see CrashConsistent.
        if (!this.BackupPlan.Quiesce)
        {
            this.BackupPlan.QuiesceType = VMQuiesceType.CrashConsistent;
        }
        var snapshotName = GetShapshotName(connToVM);

        var machineName = esxiAccessor.GetName();

        // Removes leftover snapshots whose names contain this plan's ID. Status is saved before
        // each removal so progress shows which snapshot is being deleted.
        foreach (var snapshot in esxiAccessor.GetAllSnapshots(StringTable.GetString698()))
        {
            if (snapshot.GetName().Contains(Plan.ID.ToString()))
            {
                ((CopyStatus)GetPlanStatus()).Description = string.Format(Resources.strDeletingSnapshot, snapshot.GetName());
                ((CopyStatus)GetPlanStatus()).Save();
                esxiAccessor.RemoveSnapshot(snapshot, false, cancelState);
            }
        }

        // Removes all remaining snapshots of the VM before the new snapshot is taken.
        esxiAccessor.RemoveAllSnapshots(cancelState);

        // Checks for interruption before CBT probing and before creating a snapshot that would
        // later need cleanup.
        this.ThrowIfInterrupted();

        // Logs CBT information when a CTK device is usable, otherwise an informational line only.
        if (esxiAccessor.CanUseCtkDevice())
        {
            Logger.WriteLine(esxiAccessor.GetCbtInfo());
        }
        else
        {
            Logger.WriteInfo(StringTable.LookupString761());
        }

        // Diagnostics only; no branch here stops the backup directly. If CBT is enabled but has no
        // data, the absence of diff-area files marks the VM for a cluster CBT fix. Otherwise an
        // error is reported through the error creator.
        if (this.BackupPlan.UseChangeBlockTracking)
        {
            var isCbtEnabled = vmInfo.IsCbtEnabled();
            var hasCbtData = false;
            Logger.WriteInfo(StringTable.LookupString762(), isCbtEnabled);

            if (isCbtEnabled)
            {
                hasCbtData = vmInfo.IsCbtDataPresent();
                Logger.WriteInfo(StringTable.LookupString763(), hasCbtData);

                if (!hasCbtData)
                {
                    //check diff area files
                    List<SnapshotItem> diffFiles = esxiAccessor.GetDiffAreaFiles();

                    if (diffFiles == null || !diffFiles.Any())
                    {
                        vmInfo.SetTryFixCbtForClusterVm(true);
                        Logger.WriteInfo(StringTable.LookupString764(), vmInfo.GetName());
                    }
                    else
                    {
                         Logger.WriteInfo(StringTable.LookupString765(), vmInfo.GetName());
                         GetErrorCreator().CreateError(new VMCannotBackupWithCbtDiffFilesExistsException(vmInfo.GetName()), Plan);
                    }
                }
            }
        }

        ((CopyStatus)GetPlanStatus()).Description = string.Format(Resources.strCreatingSnapshotVM, vmInfo.GetName());

        // Records whether managed-by was switched off here, so ForceCleanup re-enables it only in
        // that case.
        var doManualTemporarySwitchOffFromSnapshot = false;

        // The accessor instance from CreateInstance is scoped around snapshot creation, all
        // uploads and the finally-block cleanup, and is disposed after ForceCleanup returns.
        using (ESXiAccessorBase.CreateInstance(connToVM.GetConnection().GetHostVersion(), EngineSettings.RunTimeDirectory))
        {
            var connString = ((EsxiConnectionInfo)connToVM.GetConnection()).GetConnectionString();
            // Managed VMs have managed-by disabled first; DisableManagedBy's return value decides
            // whether cleanup must enable it again.
            if (((ProgressReporter)connToVM).IsManaged())
            {
                doManualTemporarySwitchOffFromSnapshot = esxiAccessor.DisableManagedBy(BackupPlan.ConnectionHost,
                    this.BackupPlan.Login, this.BackupPlan.Password,
                    this.BackupPlan.Port, connString);
            }

            // Every opened disk stream is collected here so ForceCleanup can dispose all of them,
            // whether the backup succeeds or throws.
            var filesConnection = new List<Stream>();
            try
            {

                // The progress callback passed here does nothing.
                VmSnapshot vmFiles = esxiAccessor.CreateSnapshot(snapshotName, BackupPlan.QuiesceType, cancelState, s => { });
            
                // For Quiesce or Consolidate modes, a running VM with no usable CTK device is
                // reported as missing VMware Tools. The snapshot already taken is still used.
                if (BackupPlan.QuiesceType == VMQuiesceType.Quiesce ||
                    BackupPlan.QuiesceType == VMQuiesceType.Consolidate)
                {
                    if (!esxiAccessor.CanUseCtkDevice() && esxiAccessor.GetPowerState() == VMPowerStates.Running)
                    {
                        
                        GetErrorCreator().CreateError(new VMwareQuiesceToolsNotInstalledException(esxiAccessor.GetName()),
                                                      Plan);
                    }
                }                
            
                string sourceEncoding = esxiAccessor.GetEncoding();

                List<DiskBackupInfo2> vmwareFiles = new List<DiskBackupInfo2>();

                this.ThrowIfInterrupted();

                // Loaded once per VM. It is null unless both block-level upload and CBT are on,
                // and null means every disk is read in full.
                VMConfigESXi previousVmConfig = GetPreviousVmConfig(esxiAccessor.GetName());

                // prepare backup for each disk
                foreach (VmDiskFile vmFile in vmFiles.GetDiskFiles())
                {
                    // Disk-level exclusion skips the disk entirely. File or folder exclusion keeps
                    // the disk but marks the session to skip changed block tracking.
                    var excludeType = this.GetExcludeType(esxiAccessor, vmFile, vmFiles);
                    if (excludeType == ExcludeType.Disk) continue;

                    if (excludeType == ExcludeType.FileOrFolder)
                    {
                        vmStateEsxi.SetSkipChangedBlockTracking(true);
                    }

                    // null means no changed-block map, so the whole disk is handed to the upload.
                    Dictionary<long, long> changedBlocks = null;

                    // load cbt data
                    if (previousVmConfig != null && !vmStateEsxi.BackupData() && !previousVmConfig.SkipChangedBlockTracking)
                    {
                        changedBlocks = GetChangedBlocks(esxiAccessor, previousVmConfig, vmFile, vmFiles);
                    }

                    // One descriptor per included disk, carrying its name, size, change ID, disk
                    // key and host path. The changed-block map and disk ID are attached on the
                    // following lines.
                    var diskBackupInfo = new DiskBackupInfo2(vmFile.GetFileName(), vmFile.GetSize(), vmFile.GetChangeId(), vmFile.GetDiskKey(), vmFile.GetHostPath());
                    diskBackupInfo.SetChangedBlocks(changedBlocks);
                    diskBackupInfo.SetDiskId(vmFile.GetDiskId());
                    vmwareFiles.Add(diskBackupInfo);
                }

                // Serialized after the loop, so disks removed from vmFiles by GetExcludeType are
                // already gone from the saved config.
                string vmConfig = vmStateEsxi.SaveVMConfig(vmFiles);
                DetectOsFamily(connToVM, vmStateEsxi, vmFiles);

                // The value 20 * 1000 (20000) is passed through unchanged.
                BackupStatusTracker.SendSnapshotCreated(vmInfo, 20 * 1000);
                
                // The return value of GetPlanStatus is not used here.
                base.GetPlanStatus();

                // Releases the management connection before the long disk uploads. Disk data then
                // travels over VmDiskStream, and ForceCleanup opens its own connection.
                connToVM.Release();
                // The uploader must be started before any disk is queued; it is paired with Finish
                // and WaitForCompletion after the manifest upload.
                GetPendingBytes().Start();

                // Lock files are created only when GetRunContext returns false.
                if (!GetRunContext())
                {
                    CreateLockFiles(vmwareFiles, vmInfo.GetName());
                }

                // Each disk is opened, wrapped and uploaded in turn, and interruption is checked
                // before and after each one.
                foreach (var vmDisk in vmwareFiles)
                {
                    this.ThrowIfInterrupted();

                    ((CopyStatus)GetPlanStatus()).Description = string.Format(StringTable.GetString704(),
                        vmInfo, vmDisk.GetFileName());
                    ((CopyStatus)GetPlanStatus()).Save();

                    Logger.WriteDebug(StringTable.LookupString766(), vmInfo, vmDisk.GetFileName(),
                        sourceEncoding, vmDisk.GetHostPath());

                    // Rejects a non-ASCII host path before any stream to the host is opened.
                    if (!IsAllCharsAreAscii(vmDisk.GetHostPath()))
                    {
                        throw new ESXiNonAsciiCharsInDiskPathException(vmDisk.GetHostPath());
                    }

                    // The stream is added to filesConnection immediately after it is created, so
                    // it is disposed even if wrapping or uploading throws.
                    var dataConnection = new VmDiskStream(BackupPlan.ConnectionHost, BackupPlan.Login,
                        BackupPlan.Password, BackupPlan.Port, sourceEncoding, vmDisk.GetHostPath(),
                        EngineSettings.Instance.VMBufferSize, connString, cancelState);
                    filesConnection.Add(dataConnection);

                    // Ownership.None means closing this wrapper does not dispose dataConnection;
                    // that stream is owned by filesConnection and disposed in ForceCleanup.
                    SparseStream fileSystemDataStream = SparseStream.FromStream(dataConnection, Ownership.None);

                    // With block-level upload, the wrapper is replaced by a stream limited to used
                    // blocks. Building that stream can also clear the disk's change ID and
                    // changed-block map.
                    if (BackupPlan.UseBlockLevelUpload)
                    {
                        fileSystemDataStream = GetFileSystemDataStream(esxiAccessor, vmDisk, dataConnection);
                    }

                    BackupItemWithPath fileChanged;

                    string fileName = vmDisk.GetFileName();

                    // Per-disk storage path built from the connection host, the VM storage type,
                    // the VM name and the disk file name.
                    string newPath = BackupPathParser.Normalize(true, BackupPlan.ConnectionHost, StorageType.VM, vmInfo.GetName(), fileName);

                    try
                    {
                        // Queues the upload with the disk's changed-block map. A null result means
                        // nothing was recorded for this disk, and the loop moves to the next disk
                        // without counting it.
                        fileChanged = ((BackupHistory)GetPendingBytes()).Upload(fileSystemDataStream, newPath, vmDisk.GetFileName(),
                            ((BaseBackupData)((VmBackupTask)vmStateEsxi).BackupData()).CreateDateUTC,
                            fileSystemDataStream.Length, FileType.Raw, vmDisk.GetChangedBlocks(), null);
                        if (fileChanged == null) continue;
                        if (BackupPlan.UseChangeBlockTracking && vmInfo.IsCbtDataPresent())
                        {
                            long size = 0;
                            if (vmDisk.GetChangedBlocks() != null)
                            {
                                // The map is read as offset to length, turned into extents, and
                                // converted to a block count at the archive block size, then to
                                // bytes. Example: extents (0,4096) and (8192,100) with a 4096
                                // block size touch blocks 0 and 2, so 2 × 4096 = 8192. checked
                                // throws OverflowException instead of wrapping.
                                size = checked(StreamExtent.BlockCount(
                                        vmDisk.GetChangedBlocks().Keys.Select(x => new StreamExtent(x, vmDisk.GetChangedBlocks()[x])).ToList(),
                                        ((BaseBackupPlan)Plan).ArchiveBlockSize) * ((BaseBackupPlan)Plan).ArchiveBlockSize);
                            }
                            // A size of 0 covers both a null and an empty map, and each case
                            // writes a different log line.
                            if (size > 0)
                                Logger.WriteInfo(StringTable.LookupString767(), vmDisk.GetHostPath(), SizeFormatter.Format(size));
                            else Logger.WriteInfo(StringTable.LookupString768(), vmDisk.GetHostPath());
                        }
                    }
                    catch (BackupAbortException)
                    {
                        // An abort is marked as a fatal interruption. The wrapper is closed before
                        // rethrowing; the underlying disk stream remains for ForceCleanup.
                        InterruptReason = EngineInterruptedReason.FatalError;
                        fileSystemDataStream.Close();
                        throw;
                    }
                    catch
                    {
                        // Any other failure closes the wrapper and rethrows unchanged.
                        fileSystemDataStream.Close();
                        throw;
                    }

                    this.ThrowIfInterrupted();

                    // Only disks whose upload returned a result are recorded as restorable and
                    // added to the uploaded size.
                    RecordRestorableFile(fileChanged, newPath, vmStateEsxi);
                    BackupStatusTracker.AddUploadedSize(vmInfo, fileChanged.GetSize());
                    base.GetPlanStatus();
                }

                ((CopyStatus)GetPlanStatus()).Description = string.Empty;
                ((CopyStatus)GetPlanStatus()).Save();
                this.ThrowIfInterrupted();

                // The manifest path has no file name, so the config is stored at the VM folder
                // level.
                var manifestPath = BackupPathParser.Normalize(true, BackupPlan.ConnectionHost,
                    StorageType.VM, vmInfo.GetName());

                // The config is uploaded directly through storage, not through the pending-bytes
                // queue.
                var currentManifest = ((BackupHistory)storage).Upload(new FileUploadTask(vmConfig, manifestPath, cancelState), false);

                vmStateEsxi.AddFile2(currentManifest, VMFileType.Manifest);
                
                this.ThrowIfInterrupted();

                // Finish, then wait. An error raised inside the queue surfaces only after the
                // wait, and it is rethrown as this VM's failure.
                GetPendingBytes().Finish();
                GetPendingBytes().WaitForCompletion();

                if (GetPendingBytes().GetError() != null)
                {
                    throw GetPendingBytes().GetError();
                }

                this.ThrowIfInterrupted();

                // The machine file is uploaded only when the plan status counts at least one
                // uploaded file.
                if (((CopyStatus)GetPlanStatus()).UploadedFileCount > 0)
                {
                    var machineFileName = BackupPathParser.NormalizeMachine(true, BackupPlan.ConnectionHost,
                            StorageType.VM,
                            ((VmBackupTask)vmStateEsxi).BackupData().MachineName);
                    this.UploadVmFile(vmStateEsxi, machineFileName);
                }

                // Marks this VM finished in the status tracker after all uploads have completed.
                BackupStatusTracker.GetVmInfoList()[vmInfo.GetName()].IsFinished = true;

                base.GetPlanStatus();

                ((CopyStatus)GetPlanStatus()).Description = string.Empty;
                ((CopyStatus)GetPlanStatus()).Save();
            }
            catch (BackupAbortException e)
            {
                // On abort, the pending queue is always cancelled before rethrowing.
                Logger.WriteError(string.Format(StringTable.GetString696(), machineName), e);
                GetPendingBytes().Cancel();
                throw;
            }
            catch (Exception e)
            {
                // For other failures, the queue is cancelled only when it already holds an error
                // of its own.
                Logger.WriteError(string.Format(StringTable.GetString696(), machineName), e);
                if (GetPendingBytes().GetError() != null)
                {
                    GetPendingBytes().Cancel();
                }
                throw;
            }
            finally
            {
                // Runs on success, abort and failure. It uses the snapshot name and managed-by
                // flag captured before the try block.
                ForceCleanup(vmInfo, filesConnection, machineName, snapshotName,
                    doManualTemporarySwitchOffFromSnapshot, connString);
            }
        }
    }

    /// <summary>
    /// Disposes and clears the disk streams, then opens a new host connection to find the VM again.
    /// It removes the backup snapshot, logging any error instead of throwing, and re-enables
    /// managed-by if BackupVm disabled it. Connection or lookup failures here are not caught.
    /// </summary>
    private void ForceCleanup(BackupFile vmInfo, List<Stream> filesConnection, string machineName, string snapshotName, bool doManualTemporarySwitchOffFromSnapshot, string connString)
    {

        Logger.WriteDebug(StringTable.LookupString769());

        foreach (var conn in filesConnection)
        {
            conn.Dispose();
        }
        filesConnection.Clear();

        Logger.WriteDebug(StringTable.LookupString770());
        ((CopyStatus)GetPlanStatus()).Description = string.Format(Resources.strConnectingTo, BackupPlan.ConnectionHost);
        ((CopyStatus)GetPlanStatus()).Save();

        // Cleanup passes its own new CancellationSource to the host calls instead of the job's
        // cancelState.
        var cancelable = new CancellationSource();

        // A fresh connection is needed because BackupVm released its connection before the
        // uploads.
        using (IBackupTask connToVM = ConnectToVm())
        {
            List<BackupFile> allVMs = connToVM.GetVirtualMachines(cancelable);

            VirtualMachineHost vmInfoOnHost = null;
            // The VM is found by UUID. If exactly one VM matches, it is used; if several match,
            // the name decides. Example: two VMs share the UUID and machineName is "B", so the VM
            // named "B" is chosen. SingleOrDefault throws InvalidOperationException if several
            // also share that name.
            int sameUuidCount = allVMs.Count(vm => vm.GetUuid() == vmInfo.GetUuid());
            if (sameUuidCount != 0)
            {
                if (sameUuidCount == 1)
                {
                    vmInfoOnHost = (VirtualMachineHost)allVMs.SingleOrDefault(vm => vm.GetUuid() == vmInfo.GetUuid());
                }
                else
                {
                    Logger.WriteDebug(StringTable.LookupString771(), vmInfo.GetUuid());
                    Logger.WriteDebug(StringTable.LookupString772(), machineName);
                    vmInfoOnHost = (VirtualMachineHost)allVMs.SingleOrDefault(vm => vm.GetName() == machineName);
                }
            }

            // If no VM is found, only a debug line is written; neither the snapshot removal nor
            // the managed-by restore runs.
            if (vmInfoOnHost == null)
            {
                Logger.WriteDebug(StringTable.LookupString773(), machineName);
            }
            else
            {
                // Snapshot removal errors are only logged, so the EnableManagedBy step below still
                // runs.
                try
                {
                    var snapshotInfo = (VmSnapshot)vmInfoOnHost.GetSnapshot(snapshotName);
                    // The removal is skipped when the snapshot no longer exists.
                    if (snapshotInfo != null)
                    {
                        ((CopyStatus)GetPlanStatus()).Description = string.Format(Resources.strDeletingSnapshot, snapshotName);
                        ((CopyStatus)GetPlanStatus()).Save();
                        vmInfoOnHost.RemoveSnapshot(snapshotInfo, false, cancelable);
                    }
                }
                catch (Exception ex)
                {
                    // log errors only
                    Logger.WriteError(StringTable.LookupString774(), ex);
                }

                // Re-enables managed-by only when BackupVm disabled it for this VM.
                if (doManualTemporarySwitchOffFromSnapshot)
                {
                    vmInfoOnHost.EnableManagedBy(BackupPlan.ConnectionHost, BackupPlan.Login, BackupPlan.Password,
                        BackupPlan.Port, connString);
                }
            }
        }

        // Status description is cleared and saved after the host work.
        ToWebActionInfo(cancelState);
        ((CopyStatus)GetPlanStatus()).Description = string.Empty;
        ((CopyStatus)GetPlanStatus()).Save();
    }

    /// <summary>
    /// Builds the stream that the upload reads for one disk. It finds the plan's per-VM entry by
    /// UUID, then by name, and takes that disk's info by DiskId. A thin-provisioned disk with more
    /// than one used extent is wrapped over just those extents; otherwise the full disk is wrapped.
    /// The result is then narrowed by SnapshotCatalog.GetUsedBlocksStream.
    /// </summary>
    private SparseStream GetFileSystemDataStream(VirtualMachineHost vmInfo, DiskBackupInfo2 vmFile, VmDiskStream dataConnection)
    {
        DiskInfoCommunication diskInfo = null;
        if (BackupPlan.VirtualMachinesEx != null)
        {
            // Matching by UUID takes precedence; the VM name is the fallback only when no entry
            // has a matching UUID.
            var vmFileInfoEx = BackupPlan.VirtualMachinesEx.FirstOrDefault(
                x => (!string.IsNullOrEmpty(x.UUID) && x.UUID.Equals(vmInfo.GetUuid())));
            if (vmFileInfoEx == null)
            {
                vmFileInfoEx = BackupPlan.VirtualMachinesEx.FirstOrDefault(
                    x => (!string.IsNullOrEmpty(x.VMName) && x.VMName.Equals(vmInfo.GetName())));
            }
            if (vmFileInfoEx != null)
            {
                diskInfo = vmFileInfoEx.DiskInfo.FirstOrDefault(x => x.DiskId == vmFile.GetDiskId());
            }
        }

        SparseStream file = null;
        // A single used extent, or none, falls through to the full-disk wrapper below. Example: a
        // thin disk reporting 1 extent is read in full.
        var useDynamicFile = ((DiskStreamBase)dataConnection).IsThinProvisioned();

        if (useDynamicFile)
        {
            List<StreamExtent> streamExtents = dataConnection.GetUsedExtents();
            if (streamExtents.Count > 1)
            {
                file = SparseStream.FromStream(dataConnection, Ownership.None, streamExtents);
                // The sparse path also sets IsThinProvisioned on the shared plan object.
                BackupPlan.IsThinProvisioned = true;
            }
        }
        if (file == null)
        {
            file = SparseStream.FromStream(dataConnection, Ownership.None);
        }

        var disableFsFilterEx = false;

        // Item1 is the stream returned. When Item2 is true, the change ID and changed-block map
        // are cleared, so this disk is uploaded without a block map. Item3 suppresses the
        // informational log below.
        Tuple<Stream, bool, bool, long> srcStream = SnapshotCatalog.GetUsedBlocksStream(file, diskInfo, null,
            (sender, e) => { }, cancelState);

        if (srcStream.Item2)
        {
            Logger.WriteLine(StringTable.LookupString775() + vmFile.GetHostPath());
            vmFile.SetChangeId(StringTable.GetEmptyString());
            vmFile.SetChangedBlocks(null);
        }

        disableFsFilterEx = srcStream.Item3;

        // The informational line is written only for a disk that is not thin-provisioned and when
        // Item3 is false.
        if (!useDynamicFile && !disableFsFilterEx)
        {
            Logger.WriteInfo(StringTable.LookupString776());
        }

        return (SparseStream)srcStream.Item1;
    }

    /// <summary>
    /// Every snapshot entry from the connection is cast to DiskRecord; an entry of another type
    /// throws InvalidCastException. The session then detects the OS family from the snapshot disks
    /// and these records.
    /// </summary>
    private void DetectOsFamily(IBackupTask connToVM, ESXiBackupSession vmState, VmSnapshot vmFiles)
    {
        var diskRecords = new List<DiskRecord>();
        foreach (SnapshotEntry entry in connToVM.GetSnapshotEntries(cancelState))
        {
            diskRecords.Add((DiskRecord)entry);
        }
        vmState.DetectOsFamily(vmFiles, diskRecords);
    }

    /// <summary>
    /// Returns a changed-block map since the previous backup, or null for a full read. Only the
    /// part before the first '/' of the old and new change IDs must match. Example: "abc/17" and
    /// "abc/25" match, so changes since "abc/17" are queried. An empty ID or a different prefix
    /// reports an error and returns null.
    /// </summary>
    private Dictionary<long, long> GetChangedBlocks(VirtualMachineHost vmInfo, VMConfigESXi previousVmConfig, VmDiskFile vmFile, VmSnapshot vmFiles)
    {
        Dictionary<long, long> changedBlocks = null;

        if (BackupPlan.UseChangeBlockTracking && previousVmConfig != null)
        {
            string changeID = BackupFile.GetChangeId(previousVmConfig, vmFile.GetDiskKey());
            Logger.WriteDebug(StringTable.LookupString777(),
                vmFile.GetDiskId(), vmFile.GetFileName(), changeID, vmFile.GetChangeId());

            // Both change IDs must be non-empty; Split on an ID without '/' yields the whole
            // string as element 0.
            if (!(string.IsNullOrEmpty(changeID)) &&
                !string.IsNullOrEmpty(vmFile.GetChangeId()) &&
                changeID.Split('/')[0].Equals(vmFile.GetChangeId().Split('/')[0]))
            {
                changedBlocks = vmInfo.QueryChangedBlocks(vmFiles, vmFile.GetDiskKey(), vmFile.GetHostPath(), changeID);
                Logger.WriteInfo(StringTable.LookupString778(), vmFile.GetDiskId(), vmFile.GetFileName(), changedBlocks.Count);
            }
            else
            {
                Logger.WriteDebug(StringTable.LookupString779(), vmFile.GetDiskId(), vmFile.GetFileName());
                GetErrorCreator().CreateError(new VMCannotBackupWithCbtUUIDChangedException(vmInfo.GetName(), vmFile.GetFileName(), changeID), Plan);
            }
        }

        return changedBlocks;
    }

    /// <summary>
    /// Decides how a disk takes part in the backup, using the plan's per-VM disk settings. A disk
    /// is excluded if its entry is disabled, if it has a volumes list with no enabled volume (an
    /// empty list counts), or if it is unlisted while other disks are listed. A disk whose volumes
    /// carry exclude rules gets FileOrFolder. With no matching VM entry, the result is None.
    /// </summary>
    private ExcludeType GetExcludeType(VirtualMachineHost connToVM, VmDiskFile vmFile, VmSnapshot vmFiles)
    {
        if (BackupPlan.VirtualMachinesEx != null)
        {
            var vmFileInfoEx = BackupPlan.VirtualMachinesEx.FirstOrDefault(
                x => (!string.IsNullOrEmpty(x.UUID) && x.UUID.Equals(connToVM.GetUuid())));
            if (vmFileInfoEx == null)
            {
                vmFileInfoEx = BackupPlan.VirtualMachinesEx.FirstOrDefault(
             x => (!string.IsNullOrEmpty(x.VMName) && x.VMName.Equals(connToVM.GetName())));
            }
            if (vmFileInfoEx != null)
            {
                var diskInfo = vmFileInfoEx.DiskInfo.FirstOrDefault(x => x.DiskId == vmFile.GetDiskId());
                // Example: the VM entry lists disks 0 and 1 and this disk's ID is 2, so diskInfo
                // is null while DiskInfo.Any() is true, and the disk is removed from the snapshot
                // and skipped.
                if ((diskInfo != null && (!diskInfo.Enabled || (diskInfo.Volumes != null && !diskInfo.Volumes.Any(v => v.Enabled)))) ||
                    (diskInfo == null && vmFileInfoEx.DiskInfo.Any()))
                {
                    Logger.WriteInfo(StringTable.LookupString780(), vmFile.GetDiskId());
                    ((SnapshotItem)vmFiles).RemoveDisk((DiskInfo)vmFile);
                    return ExcludeType.Disk;
                }
                else if (diskInfo != null && diskInfo.Volumes != null && diskInfo.Volumes.Any(v => v.BackupOptions != null &&
                                              v.BackupOptions.ExcludeRules != null &&
                                              v.BackupOptions.ExcludeRules.Any()))
                {
                    return ExcludeType.FileOrFolder;
                }
            }
        }
        return ExcludeType.None;
    }

    /// <summary>
    /// Loads the VM config stored by the previous backup, for CBT comparison. It returns null
    /// unless block-level upload and CBT are both on. It first looks for a catalog backup whose
    /// files match the index entry's history path and modify date. If that fails, it reads the
    /// config from the archived file. Every failure is logged at debug level and yields null, which
    /// leads to full disk reads.
    /// </summary>
    private VMConfigESXi GetPreviousVmConfig(string vmName)
    {
        VMConfigESXi result = null;

        if (BackupPlan.UseBlockLevelUpload && BackupPlan.UseChangeBlockTracking)
        {
            // Sets the plan's encryption password on the global engine configuration before the
            // archived index and files are read.
            EngineConfiguration.GetInstance().GetConfig().AdvancedOptions.DecryptionPassword = Plan2.EncryptionPassword;
            BackupMetadataIndex rfsVM = BackupJob.FindIndex(BackupPathParser.Normalize(
                true,
                BackupPlan.Host, 
                StorageType.VM, 
                vmName));

            if ((Catalog != null) && (rfsVM != null))
            {
                // The catalog entry must match both the index entry's history path and its modify
                // date, so a newer or different file is not taken as the previous config.
                var backupDate =
                    Catalog.GetVmBackups(BackupPlan.Host, StorageType.VM, vmName)
                        .FirstOrDefault(
                            d =>
                                d.Files.Any(
                                    f => ((ArchiveSizeInfo)rfsVM.GetFileInfo()).HistoryPath == f.HistoryPath &&
                                         rfsVM.GetFileInfo().ModifyDateUTC == f.DateModifiedUTC));
                if (backupDate != null)
                {
                    try
                    {
                        result =
                            SerializeHelper<VMConfigESXi>.FromText(
                                Catalog.GetFileContent(backupDate.DBID));
                    }
                    catch (Exception e)
                    {
                        Logger.WriteDebug(
                            string.Format(
                                StringTable.LookupString781(), BackupPlan.Host, vmName), e);
                    }
                }
            }

            // Fallback: the index entry's file is loaded as a BlockLevelFile and parsed as XML
            // config.
            if (result == null && rfsVM != null)
            {
                ArchiveFileInfo configFile = rfsVM.GetFileInfo();

                if (configFile != null)
                {
                    try
                    {
                        var blockLevelFile = (BlockLevelFile)((ArchiveSizeInfo)configFile).GetFile();
                        blockLevelFile.Load(cancelState);
                        using (
                            var s =
                                blockLevelFile.OpenRead((CancelableOperation)cancelState))
                        {
                            result = VMConfigESXi.FromXmlStream(s);
                        }
                    }
                    catch (Exception e)
                    {
                        Logger.WriteDebug(
                            string.Format(
                                StringTable.LookupString782(),
                                BackupPlan.Host, vmName), e);
                    }
                }
            }
        }

        return result;
    }

    /// <summary>
    /// Passes each disk's normalized storage path to ToWebActionInfo, then calls IsTrueFull and
    /// FinishQueue, with log lines before and after.
    /// </summary>
    private void CreateLockFiles(List<DiskBackupInfo2> vmDisks, string vmName)
    {
        Logger.WriteInfo(StringTable.GetString480());

        foreach (var vmDisk in vmDisks)
        {
            string fileName = vmDisk.GetFileName();

            var relUri = BackupPathParser.Normalize(true, BackupPlan.ConnectionHost, StorageType.VM, vmName, fileName);

            ToWebActionInfo(relUri);
        }

        IsTrueFull();
        FinishQueue();
        Logger.WriteInfo(StringTable.GetString481());
    }

    /// <summary>
    /// Cancellation that ends in OperationCanceledException is logged as information and not
    /// rethrown; every other exception propagates.
    /// </summary>
    protected override void RunBackup()
    {
        try
        {
            RunBackupCore();
        }
        catch (OperationCanceledException ex)
        {
            Logger.WriteInfo(ex);
        }
    }

    /// <summary>
    /// Requires a 64-bit OS and, on dedup storage, VM support. CheckRunConditions can stop the run,
    /// request a settings refresh, or switch to retention-only mode, which skips all VM backups.
    /// GetErrorCollector is called only when the run was neither interrupted nor retention-only.
    /// </summary>
    private void RunBackupCore()
    {
        if (!PlatformInfo.Is64BitOperatingSystem())
        {
            throw new NotSupportedException(Resources.error64BitOSRequired);
        }
        if (ClusterChecker.IsDedupStorage(Connection2))
        {
            // The feature flag chooses how the dedup connection is checked: through an
            // SGConnectionWrapper around Connection2, or by casting Connection2 directly.
            if (FeatureFlags.UseSgWrapper() && !((DedupConnection)new SGConnectionWrapper((SGConnection)Connection2)).IsSupportVM ||
                !FeatureFlags.UseSgWrapper() && !((DedupConnection)Connection2).IsSupportVM)
            {
                throw new NotSupportedException(StringTable.GetString679());
            }
        }

        bool retentionOnly = false;
        bool refreshSettings = false;
        if (!CheckRunConditions(ref retentionOnly, ref refreshSettings))
        {
            return;
        }

        StartTimers();

        if (refreshSettings)
        {
            GetBackupSettings2();
        }

        if (retentionOnly)
        {
            GetInstanceMutex();
        }
        else
        {
            BackupVirtualMachines(pathsToProcess);
        }

        GetHandlers();

        if (Plan.IsHybrid())
        {
            this.RaisePlanFlag();
        }

        if (InterruptReason == EngineInterruptedReason.None && !retentionOnly)
        {
            this.GetErrorCollector();
        }
    }

    /// <summary>
    /// Returns a new host connection that the caller must dispose. Only a ConnectionException
    /// flagged as a credentials error becomes VmCredentialsAreNotSpecifiedException; everything
    /// else is rethrown unchanged.
    /// </summary>
    private ProgressReporter ConnectToVm()
    {
        try
        {
            var connectionInfo = new EsxiConnectionInfo();
            var settings = (EsxiConnectionSettings)connectionInfo.CreateSettings();
            settings.SetHost(BackupPlan.ConnectionHost);
            settings.SetLogin(BackupPlan.Login);
            settings.SetPassword(BackupPlan.Password);
            return (ProgressReporter)connectionInfo.Connect(settings);
        }
        catch (Exception ex)
        {
            var connectionException = ex as ConnectionException;
            if (connectionException != null && connectionException.IsCredentialsError)
            {
                throw new VmCredentialsAreNotSpecifiedException(ex);
            }
            throw;
        }
    }

    /// <summary>
    /// Sets up storage, settings and upload handlers once, then backs up VMs one at a time until
    /// none are left or the run is interrupted. Afterwards it disposes the sessions, reports
    /// selected VMs that were not found, and runs a final queue pass when GetRestoreBudget returns
    /// true.
    /// </summary>
    private void BackupVirtualMachines(List<string> vmNames)
    {
        if (!PlatformInfo.Is64BitOperatingSystem())
        {
            throw new NotSupportedException(Resources.error64BitOSRequired);
        }

        if (!this.IsInterrupted())
        {
            // Settings are forced to differential upload without VSS. The block-level and
            // re-backup values come from the plan, and the settings are applied to Connection2
            // before storage is created.
            backupFileSettings = GetBackupSettings2();
            backupFileSettings.IsSimple = false;
            backupFileSettings.UseVSSForDifferentialUpload = false;
            backupFileSettings.ReBackupModifiedSinceUTC = BackupPlan.ReBackupModifiedSinceUTC;
            backupFileSettings.UseDifferentialUpload = true;
            backupFileSettings.UseBlockLevelUpload = BackupPlan.UseBlockLevelUpload;
            Connection2.SetBackupOptions(true, backupFileSettings);
            ToWebActionInfo(new BackupOperation2(Plan.ID, Catalog, GetPlanStatus(), GetErrorTracker()));
            GetPendingBytes().SetEnabled(false);
            storage = base.CreateStorage(backupFileSettings, GetRunContext(), null);
            ((CopyStatus)GetPlanStatus()).Description = string.Format(Resources.strConnectingTo, BackupPlan.ConnectionHost);
            ((CopyStatus)GetPlanStatus()).Save(ExecutionStatus.Running);
            var fileProcessor = new BackupFileProcessor(backupFileSettings, BackupJob, Plan.ID, cancelState);
            ToWebActionInfo(new ArchiveWriter(backupFileSettings, BackupJob, fileProcessor, Plan.ID, GetRunContext(),
                cancelState, GetErrorTracker(), GetPlanStatus(), null));
            ((BackupHistory)GetPendingBytes()).AddItemProcessedHandler((sender, e) => SetItemPath(e.Params, false));
            // Every disk entry in the plan gets EnabledPropertyWorksIndependently set before
            // GetExcludeType reads those entries.
            if (BackupPlan.VirtualMachinesEx != null)
            {
                foreach (var vmDisks in BackupPlan.VirtualMachinesEx)
                {
                    if (vmDisks.DiskInfo != null)
                    {
                        foreach (var diskInfo in vmDisks.DiskInfo)
                        {
                            diskInfo.EnabledPropertyWorksIndependently = true;
                        }
                    }
                }
            }
        }

        string hostName = StringTable.GetEmptyString();
        bool hostChecked = false;
        // A short connection used only to read the server name, which is then passed to
        // TryDeleteFile; the result is used in CleanUpVms.
        using (IBackupTask connToVM = ConnectToVm())
        {
            hostName = connToVM.GetServerName();
            hostChecked = base.TryDeleteFile(hostName);
        }

        try
        {
            while (!this.IsInterrupted())
            {
                // Each VM gets its own connection, disposed after its backup; BackupVm also
                // releases it early.
                using (IBackupTask connToVM = ConnectToVm())
                {
                    // The host version is captured only once per job, from the first connection.
                    if (string.IsNullOrEmpty(vmWareVersion))
                    {
                        vmWareVersion = connToVM.GetConnection().GetHostVersion().ToString();
                    }
                    // A null result ends the loop, as does an interruption.
                    BackupFile vmInfo = this.FindNextVm(connToVM, vmNames);
                    if (vmInfo == null || this.IsInterrupted())
                    {
                        break;
                    }
                    base.BackupSingleVm(connToVM, vmInfo);
                }
            }
        }
        finally
        {
            // Runs even when a VM backup throws, so processed VMs are always passed to CleanUpVms.
            base.CleanUpVms(processedVms, hostName, HistoryPathHelper.VMFolderName, hostChecked);
        }

        // Every entry in backupResults must be an ESXiBackupSession for this cast to succeed.
        foreach (VmBackupTask vmBackup in backupResults)
        {
            ((ESXiBackupSession)vmBackup).Dispose();
        }

        Logger.WriteInfo(StringTable.LookupString783(), ((CopyStatus)GetPlanStatus()).VmCount, ((CopyStatus)GetPlanStatus()).UploadedVmCount);

        // In Selected mode, each plan VM name missing from vmNames is logged, written to the
        // report with size 0, and counted. Example: plan {A,B,C} with vmNames {A,C} reports B.
        if (BackupPlan.VMBackupType == VMBackupTypes.Selected && !this.IsInterrupted())
        {
            foreach (string vmName in BackupPlan.VirtualMachines.Where(x => !vmNames.Contains(x)))
            {
                Logger.WriteError(StringTable.LookupString784(), vmName);
                ReportWriter2.Write(new Record(Connection2, Resources.strErrorVMwareNotFound, OperationTypes.Backup, vmName, 0L, Plan.ID, DateTime.Now, 0));
                vmNotFoundCount++;
            }
        }

        ((CopyStatus)GetPlanStatus()).Description = string.Empty;
        // An interrupted run returns before the final queue pass.
        if (this.IsInterrupted())
        {
            return;
        }

        // The final pass restarts the pending uploader and waits for it unless the run is
        // interrupted in the meantime.
        if (GetRestoreBudget())
        {
            GetPendingBytes().Start();
            ToWebActionInfo((BackupHistory)GetPendingBytes());
            if (!this.IsInterrupted())
            {
                GetPendingBytes().Finish();
                GetPendingBytes().WaitForCompletion();
            }
        }
    }

    /// <summary>
    /// Deletion progress events are ignored by this job.
    /// </summary>
    protected override void UpdateDeleteProgress(object sender, FileDeletedEventArgs e)
    {
    }

    /// <summary>
    /// Items that carry a path get the path from ToWebActionInfo, but only when it is not empty;
    /// the base implementation then always runs.
    /// </summary>
    protected override void SetItemPath(BackupOperation item, bool overwrite = false)
    {
        string path = ToWebActionInfo(GetRestoreBudget());
        if (item is BackupItemWithPath && !string.IsNullOrEmpty(path))
        {
            ((BackupItemWithPath)item).SetPath(path);
        }
        base.SetItemPath(item, overwrite);
    }

    /// <summary>
    /// Runs a retention query for one path on the connection host's VM storage and returns the
    /// collected delete items.
    /// </summary>
    protected override List<DeleteItem> GetFilesToDelete(BackupJob2 job, string path, RetentionPolicy policy)
    {
        var query = new FileQuery(BackupPlan.ConnectionHost, StorageType.VM, new string[] { path }, policy, Catalog,
            (BackupSession)job, GetInstanceMutex());
        ((BackupItemResult)query).Execute(cancelState);
        return CollectItems(query);
    }

    /// <summary>
    /// Returns true immediately when IsTrueFull returns true. Otherwise it validates the VM license
    /// over a direct host connection and defers to the base check. A missing-credentials exception
    /// is reported and yields false; any other exception propagates.
    /// </summary>
    protected override bool CheckLicense()
    {
        if (IsTrueFull())
        {
            return true;
        }
        try
        {
            using (var connection = new EsxiHostConnection(GetHostName(), BackupPlan.Login, BackupPlan.Password))
            {
                PlanCleaner.ValidateVmLicense(connection, GetHostName(), null, BackupPlan.VMBackupType, BackupPlan.VirtualMachines);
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
    /// Result of GetExcludeType: None backs up the whole disk, Disk skips it, and FileOrFolder
    /// backs it up while marking the session to skip changed block tracking.
    /// </summary>
    [Obfuscation]
    private enum ExcludeType
    {
        None = 0,
        Disk = 1,
        FileOrFolder = 2,
    }
}
