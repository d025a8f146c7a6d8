/*
 * Runs a block-level disk image backup plan and records what it captured. RunPhase configures
 * options and fills backupData, then passes it as TOC XML to CreatePhase. It then holds a named
 * mutex while BackupDisks writes each selected disk's leading stream, enabled volumes and physical
 * disks through WriteDiskImage. GetTargetDisks picks the disks according to plan.BackupVolumes and
 * attaches per-volume options. The same backupData object feeds the later notifications and event
 * log text. After the run, RunPostAction may start a restore verification test plan, and the email
 * and SMTP notifications are skipped whenever that verification will run.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using App.Strings;
using TorbeRo.Backup.DiskImage.data;
using TorbeRo.Backup.Engine;
using TorbeRo.Backup.Engine.BackupBrowser.ProgressLines;
using TorbeRo.Backup.Engine.DBUtils.Archive;
using TorbeRo.Backup.Engine.DiskImage;
using TorbeRo.Backup.Engine.Plan;
using TorbeRo.Backup.Engine.PlanHistory;
using TorbeRo.Backup.Engine.Properties;
using TorbeRo.Backup.Engine.Status;
using TorbeRo.Backup.Engine.Status.Error;
using TorbeRo.Backup.Engine.Utils;
using TorbeRo.Base;
using TorbeRo.Base.StreamImpl;
using TorbeRo.Client.Archiving.JsonSyntax;
using TorbeRo.Client.SG.MBS;

/// <summary>
/// Overrides the ArchiveEntryBuilderBase hooks for the phase run, retention deletes, post actions,
/// notifications and progress rendering; most hooks read the backupData field that RunPhase fills.
/// </summary>
internal class DiskImageBackupTask : ArchiveEntryBuilderBase
{
    /// <summary>
    /// The same plan object that was passed to the base constructor, kept with its concrete type so
    /// its disk-image settings can be read.
    /// </summary>
    private readonly BackupDiskImagePlan plan;

    /// <summary>
    /// Set in ConfigureOptions to the object returned by GetBackupSettings2; its fields are then
    /// overwritten from plan.
    /// </summary>
    private BackupOptions backupOptions;

    /// <summary>
    /// Held only around BackupDisks and FillBackupData in RunPhase, and released and disposed in
    /// that method's finally block.
    /// </summary>
    private Mutex mutex;

    /// <summary>
    /// When true, ResolveErrors adds the SyntheticErrorByGlacier error before the base handling
    /// runs.
    /// </summary>
    private bool glacierSyntheticFailed;

    private const string SyntheticGlacierErrorMessage = @"Synthetic algorithm does not support working with data in Glacier";

    /// <summary>
    /// Reports a cloud account for this task type regardless of plan settings.
    /// </summary>
    protected override bool IsCloudAccount()
    {
        return true;
    }

    private string statusMessage = string.Empty;

    /// <summary>
    /// Holds the text for the first enabled plan volume not found on its catalog disk; once it is
    /// non-empty, GetTargetDisks no longer scans for or overwrites it.
    /// </summary>
    private string missingVolumeMessage = string.Empty;

    /// <summary>
    /// One instance lives for the life of the task; FillBackupData overwrites its fields, RunPhase
    /// and StartSyntheticFull serialize it to XML, and the notifications read its flags and date.
    /// </summary>
    private readonly DiskImageBackupData backupData = new DiskImageBackupData();

    /// <summary>
    /// Registers a CopyProgressLine under ProgressLineIds.Cwd with format Cww, stores the plan,
    /// then saves status 0 on the plan status.
    /// </summary>
    public DiskImageBackupTask(BackupDiskImagePlan plan)
        : base(plan, new BackupTaskContext())
    {
        planStatus.ProgressLines.A<CopyProgressLine>(ProgressLineIds.Cwd, m => ((IProgressLine)m).CYq = ProgressLineFormat.Cww);
        this.plan = plan;
        ((CopyStatus)((BackupEngine)this).GetPlanStatus()).Save(0);
    }

    /// <summary>
    /// Appends the plan's InstanceName after the base connection details.
    /// </summary>
    protected override void LogConnectionDetails()
    {
        base.LogConnectionDetails();
        Logger.a(StringTable.GetString458(), plan.InstanceName);
    }

    protected override void LogProgressLines()
    {
        // Any failure while reading or formatting the totals is logged instead of thrown, so a
        // logging problem does not end the run.
        try
        {
            base.LogProgressLines();
            // Arguments in order: uploaded count, uploaded size formatted by SizeFormatter.A,
            // deleted count, failed count.
            Logger.a(StringTable.GetString459(), ((BackupEngine)this).GetPlanStatus().TotalUploadedFileCount, SizeFormatter.A(((BackupEngine)this).GetPlanStatus().TotalUploadedFileSize), ((BackupEngine)this).GetPlanStatus().TotalDeletedFileCount, ((BackupEngine)this).GetPlanStatus().TotalFailedFileCount);
        }
        catch (Exception ex)
        {
            Logger.b(StringTable.aG(), ex);
        }
    }

    /// <summary>
    /// Order matters here: ConfigureOptions and FillBackupData must run before the XML is taken,
    /// because the XML is a snapshot of backupData at that moment, and the mutex is tried only
    /// after CreatePhase.
    /// </summary>
    protected sealed override void RunPhase(bool isRetry, IRetryHandler retryHandler)
    {
        ConfigureOptions();
        FillBackupData();
        string xml = SerializeHelper<DiskImageBackupData>.ToXmlString(backupData);
        ((ArchiveBackupEngine)this).CreatePhase(isRetry, retryHandler, new TOCMetadata
        {
            Xml = xml
        });
        // When MutexManager.A returns false, the new handle is disposed so it does not leak, and
        // the run stops with PlanAlreadyRunningException carrying the plan ID.
        mutex = MutexManager.a(StringTable.CX());
        if (!MutexManager.A(mutex, 0))
        {
            mutex.Dispose();
            throw new PlanAlreadyRunningException(Resources.errorAnotherSystemImageBackupPlanIsRunning, Plan().ID);
        }
        try
        {
            BackupDisks();
            // A second FillBackupData after the disks are written refreshes backupData, including
            // CreateDateUTC, for the notifications that read it later.
            FillBackupData();
        }
        finally
        {
            // Runs even if BackupDisks or FillBackupData throws, so a later run can take the
            // mutex.
            mutex.ReleaseMutex();
            mutex.Dispose();
        }
    }

    /// <summary>
    /// Sends whatever backupData the most recent FillBackupData call left, serialized as TOC XML.
    /// </summary>
    protected override void StartSyntheticFull()
    {
        string xml = SerializeHelper<DiskImageBackupData>.ToXmlString(backupData);
        base.ToWebActionInfo(new TOCMetadata
        {
            Xml = xml
        });
    }

    /// <summary>
    /// Builds the retention policy from the plan and collects the items to delete. The count is
    /// logged and stored as FilesToDeleteCount before all items are queued on writer as one batch.
    /// </summary>
    protected override void WriteArchiveBlocks(DataWriter writer)
    {
        ((BackupSession)BackupJob).kD();
        int count = 0;
        retentionSettings = new Yx(plan.GetRetentionPolicy(), true);
        List<DeleteItem> items = GetFilesToDelete(BackupJob, retentionSettings);
        count = items.Count;
        Logger.a(StringTable.GetString482(), count);
        ((BackupEngine)this).GetPlanStatus().FilesToDeleteCount = count;
        // The DeleteItem list is copied into a new List<BackupOperation> because a
        // List<DeleteItem> cannot be passed where that element type is required.
        QueueDeleteBatch(writer, new List<BackupOperation>(items));
    }

    /// <summary>
    /// Scopes deletion candidates to this plan: the collector receives the policy, the catalog, the
    /// session, the instance mutex, the key from VolumeLocator.a(plan.DiskInfo) and the plan ID as
    /// a string. cancelState is attached before CollectItems runs it.
    /// </summary>
    protected List<DeleteItem> GetFilesToDelete(BackupJob2 job, RetentionPolicy policy)
    {
        string volumeKey = VolumeLocator.a(plan.DiskInfo);
        aDP collector = new aDP(policy, Catalog, (BackupSession)job, ((BackupEngine)this).GetInstanceMutex(), volumeKey, plan.ID.ToString());
        collector.A((ICancelable)cancelState);
        return CollectItems(collector);
    }

    /// <summary>
    /// Verification runs only when the engine was not interrupted and ShouldRunRestoreVerification
    /// agrees; base.RunPostAction runs afterwards in every case.
    /// </summary>
    protected override void RunPostAction()
    {
        if (InterruptReason == EngineInterruptedReason.None && ShouldRunRestoreVerification())
        {
            var restoreSession = (ArchiveRestoreSession)(object)base.GetRestoreBudget().N();
            // The aIL line is added before the test plan starts; both outcome branches below then
            // update the aIL line under ProgressLineIds.CwN.
            planStatus.ProgressLines.A(new aIL(ProgressLineKeys.CxA));
            try
            {
                var recoveryTestPlan = DiskImageTestPlans.CreateTestPlan(restoreSession, (RestoreTestPlan)plan, plan.EncryptionPassword);

                // Links the test plan to this run through the parent plan id, the session id and
                // the start time.
                recoveryTestPlan.ParentPlanId = plan.ID;
                recoveryTestPlan.ParentSessionId = sessionId;
                recoveryTestPlan.ParentTimeStart = StartTime;

                DiskImageTestPlans.RunTestPlan(recoveryTestPlan);
                planStatus.ProgressLines.A<aIL>(ProgressLineIds.CwN, m =>
                {
                    ((IProgressLine)m).CYr = ProgressLineType.Finished;
                    ((IProgressLine)m).A(ProgressLineStatus.Success);
                    ((IProgressLine)m).A(100);
                    m.Cxd = recoveryTestPlan.ID.ToString();
                });
            }
            catch (Exception ex)
            {
                // Exceptions from creating or running the test plan are logged and shown as an
                // Error status with the exception message, not rethrown, so base.RunPostAction is
                // still reached.
                Logger.b((object)ex);
                planStatus.ProgressLines.A<aIL>(ProgressLineIds.CwN, m =>
                {
                    ((IProgressLine)m).CYr = ProgressLineType.Finished;
                    ((IProgressLine)m).A(ProgressLineStatus.Error);
                    m.CxE = ex.Message;
                });
            }
        }
        base.RunPostAction();
    }

    /// <summary>
    /// Returns false when there are no backup settings; otherwise the J() result decides which flag
    /// of RunRestoreVerificationOn is tested.
    /// </summary>
    private bool ShouldRunRestoreVerification()
    {
        if (base.GetBackupSettings2() == null)
        {
            Logger.B((object)StringTable.kO());
            return false;
        }
        Logger.a((object)string.Format(StringTable.ko(), plan.RunRestoreVerificationOn, base.GetBackupSettings2(), base.GetBackupSettings2().J()));

        // Local is tested when J() is true, and Cloud when it is false. Example: with Local|Cloud
        // set, the result is true either way; with Local alone, it is true only when J() returns
        // true.
        if (base.GetBackupSettings2().J())
            return ((plan.RunRestoreVerificationOn & RecoveryVerificationLocation.Local) == RecoveryVerificationLocation.Local);
        else
            return !base.GetBackupSettings2().J() && (plan.RunRestoreVerificationOn & RecoveryVerificationLocation.Cloud) == RecoveryVerificationLocation.Cloud;
    }

    /// <summary>
    /// Builds the disk list, calls YT on each disk while advancing the Cwf progress counter, then
    /// writes each disk. An exception inside the try goes to the pending-bytes error context
    /// instead of propagating, and YV is called on every listed disk in the finally block.
    /// </summary>
    private void BackupDisks()
    {
        List<BXq> disks;
        // When SnapshotCatalog.B() is true, DisableVSS is set on the plan object itself, so the YT
        // calls below receive false for their first argument.
        if (SnapshotCatalog.B())
        {
            Logger.A(StringTable.GetString461());
            plan.DisableVSS = true;
        }
        disks = GetTargetDisks();
        try
        {
            planStatus.ProgressLines.A(new aIv(ProgressLineIds.Cwf, ProgressLineFormat.CXe, ProgressLineKeys.CxA));
            planStatus.ProgressLines.A<aIv>(ProgressLineIds.Cwf,
            delegate(aIv m)
            {
                m.CYo = disks.Count;
            });
            ((CopyStatus)((BackupEngine)this).GetPlanStatus()).Save(ExecutionStatus.CreatingSnapshots);
            // Computed once for the run and passed to every volume. It needs
            // plan.UseChangeBlockTracking, plan.UseCbtDriver and Bva.A() all to be true.
            bool haveCbt = plan.UseChangeBlockTracking && plan.UseCbtDriver && Bva.A();
            int prepared = 0;
            foreach (var current in disks)
            {
                current.YT(!plan.DisableVSS, plan.DisableDASDIO, plan.VSSProviderID, plan.UsePersistentVss);
                prepared = checked(prepared + 1);
                // A fresh local is captured on each iteration so each delegate stores the count at
                // that point, not whatever value prepared holds when the delegate runs.
                int index = prepared;
                planStatus.ProgressLines.A<aIv>(ProgressLineIds.Cwf,
                delegate(aIv m)
                {
                    m.CYP = index;
                });
            }
            // After every disk has gone through YT, the Cwf line is closed at 100 with a Finished
            // type and Success status.
            planStatus.ProgressLines.A<aIv>(ProgressLineIds.Cwf, delegate(aIv m)
            {
                ((IProgressLine)m).A(100);
                ((IProgressLine)m).CYr = ProgressLineType.Finished;
                ((IProgressLine)m).A(ProgressLineStatus.Success);
            });
            // Disks are written one after another. Within each disk, BackupMbr runs first, then
            // volumes with Enabled true, then the entries from yA().
            foreach (BXq disk in disks)
            {
                Logger.a(StringTable.Cz(), disk.YX());
                ((CopyStatus)((BackupEngine)this).GetPlanStatus()).Save(ExecutionStatus.Running);
                BackupMbr(disk);
                foreach (VolumeInfo volumeInfo in disk.YZ().Where(n => n.Enabled))
                {
                    BackupVolume(disk, volumeInfo, haveCbt);
                }

                foreach (PhysycalDiscInfo physicalDisk in disk.yA())
                {
                    BackupPhysicalDisk(disk, physicalDisk);
                }

                Logger.a(StringTable.GetString466(), disk.YX());
            }
            ((BackupPlanRunner<ErrorReporter>)this).GetPendingBytes().A((Exception)null);
            ((ArchiveErrorContext)((BackupPlanRunner<ErrorReporter>)this).GetPendingBytes()).fp();
            ((ArchiveErrorContext)((BackupPlanRunner<ErrorReporter>)this).GetPendingBytes()).o();
            // Both paths pass the outcome to the pending-bytes context (null here, the exception
            // in the catch) and then call fp and o. Because the catch does not rethrow, RunPhase
            // still runs FillBackupData afterwards.
            return;
        }
        catch (Exception ex)
        {
            ((BackupPlanRunner<ErrorReporter>)this).GetPendingBytes().A(ex);
            ((ArchiveErrorContext)((BackupPlanRunner<ErrorReporter>)this).GetPendingBytes()).fp();
            ((ArchiveErrorContext)((BackupPlanRunner<ErrorReporter>)this).GetPendingBytes()).o();
            return;
        }
        finally
        {
            // YV is called on each disk whether the pass succeeded or failed.
            foreach (var item in disks)
            {
                item.YV();
            }
            // Called with a null DBGeneration after the per-disk cleanup, on both the success and
            // failure paths.
            base.ToWebActionInfo((DBGeneration)null);
        }
    }

    /// <summary>
    /// Reads the physical disk through YU with the plan's StreamReadOption and writes it to the
    /// path from yI. Its metadata has the PhysicalDisk type and uses physicalDisk.ToString() as the
    /// description; no progress line is added here.
    /// </summary>
    private void BackupPhysicalDisk(BXq disk, PhysycalDiscInfo physicalDisk)
    {
        string path = disk.yI(physicalDisk, HistoryPathHelper.DiskImageFolderName);
        Logger.a(StringTable.GetString465(), physicalDisk.DiskGuid, physicalDisk.DiskId, path);
        DiscUtils.SparseStream stream = disk.YU(physicalDisk, plan.StreamReadOption);
        string metadata = SerializeHelper<DiskImageVolumeMetaData>.ToXmlString(new DiskImageVolumeMetaData
        {
            Description = physicalDisk.ToString(),
            FileType = DiskImageVolumeMetaData.Tc.PhysicalDisk
        });
        WriteDiskImage(new SparseStreamWrapper(stream), PathHelper.c(path), path, metadata);
    }

    /// <summary>
    /// Builds the volume's sparse stream from its exclude rules and optional CBT state, and reports
    /// scan progress on an aIh line keyed by folderPath. It then adds an aIs line and writes the
    /// image with metadata that includes the CBT job id.
    /// </summary>
    private void BackupVolume(BXq disk, VolumeInfo volume, bool useCbt)
    {
        Logger.a(StringTable.GetString463(), disk.YX(), disk.yh(volume, HistoryPathHelper.DiskImageFolderName));
        string folderPath = disk.yh(volume, HistoryPathHelper.DiskImageFolderName);
        BXR cbtFileLocal = null;
        // With CBT on, metadata stored earlier under folderPath supplies the
        // ChangeBlockTrackingId; when LoadMetadata yields null, null is passed to ArchiveJob.
        if (plan.UseChangeBlockTracking)
        {
            var volumeMeta = LoadMetadata<DiskImageVolumeMetaData>(folderPath);
            var databasesPath = HistoryPathHelper.GetBunchDatabasesPath(base.GetRestoreBudget().A());
            // A zero from Bva.a() falls back to the plan value. Example: Bva.a() returns 0 and
            // plan.BlockSize is 1048576, so ArchiveJob gets 1048576.
            long newBlockSize = Bva.a();
            if (newBlockSize == 0L)
            {
                newBlockSize = plan.BlockSize;
            }
            // disk.yF() is narrowed to int inside checked, so a value above int.MaxValue throws
            // OverflowException instead of being truncated.
            cbtFileLocal = new ArchiveJob(databasesPath, folderPath, volumeMeta?.ChangeBlockTrackingId, useCbt, volume.MBRPartitionIndex, checked((int)disk.yF()), newBlockSize);
        }
        // Clears IsBitLocker on the live VolumeInfo unless KeepBitLocker is set. This happens
        // before ToCommunicationObject is called below, so the later objects see the cleared flag.
        if (!volume.BackupOptions.KeepBitLocker && volume.IsBitLocker)
        {
            volume.IsBitLocker = false;
        }
        var volumeCommunication = volume.ToCommunicationObject();
        volumeCommunication.ShortDescription();
        var list = volume.BackupOptions.ExcludeRules.ToList();
        // Becomes true once the aIh line for this volume has been added; the first exclude-scan or
        // CBT event creates the line, and later events only update it.
        var errorReported = false;

        // CWx tracks the exclude-scan stage (0 none, 1 running, 2 done), and CWY tracks the CBT
        // stage (0 none, 1 running, 2 done, 4 disabled by disk errors).
        var sparseStream = disk.yG(volume, list, plan.StreamReadOption, delegate (object sender, DiscUtils.SparseNtfsStreamBuilderProgress ntfsProgress)
        {
            if (ntfsProgress.State == DiscUtils.SparseNtfsStreamBuiderState.ScanNtfsForExcludes && ntfsProgress.ExcludeState != null)
            {
                if (!errorReported)
                {
                    planStatus.ProgressLines.A(new aIh(folderPath, ProgressLineKeys.CxA, GetVolumeDisplayName(volume, volumeCommunication), volumeCommunication.UsedSpace, false));
                    errorReported = true;
                }
                planStatus.ProgressLines.A<aIh>(folderPath, delegate (aIh m)
                {
                    // The format text is set only on the first exclude event, while CWx is still
                    // 0. The current folder and the deleted-file count are copied on every event.
                    if (m.CWx == 0)
                    {
                        ((IProgressLine)m).CYq = ProgressLineFormat.CXp + StringTable.kT();
                    }
                    m.CWx = 1;
                    m.CWy = ntfsProgress.ExcludeState.CurrentDeletedFolder;
                    m.CWZ = ntfsProgress.ExcludeState.FilesDeleted;
                });
            }
            else if (ntfsProgress.State == DiscUtils.SparseNtfsStreamBuiderState.ProcessCbtInformation && ntfsProgress.CbtState != null)
            {
                if (!errorReported)
                {
                    planStatus.ProgressLines.A(new aIh(folderPath, ProgressLineKeys.CxA, GetVolumeDisplayName(volume, volumeCommunication), volumeCommunication.UsedSpace, false));
                    errorReported = true;
                }
                planStatus.ProgressLines.A<aIh>(folderPath, delegate (aIh m)
                {
                    // A CBT event closes a running exclude scan (1 becomes 2). On the first CBT
                    // event, the format is kU when no scan happened (CWx 0) and kt otherwise,
                    // because the check runs after that promotion.
                    if (m.CWx == 1)
                    {
                        m.CWx = 2;
                    }
                    if (m.CWY == 0)
                    {
                        m.CWY = 1;
                        ((IProgressLine)m).CYq = m.CWx == 0 ? ProgressLineFormat.CXp + StringTable.kU() : ProgressLineFormat.CXp + StringTable.kt();
                    }
                    m.CwA = ntfsProgress.CbtState.ExtentBytes;
                    m.CWz = ntfsProgress.CbtState.ChangedBytes;
                    m.Cwa = ((DiscUtils.CbtProgressBaseEventArgs)ntfsProgress.CbtState).Progress;
                });
            }
            else if (ntfsProgress.State == DiscUtils.SparseNtfsStreamBuiderState.Done)
            {
                // On Done with DisableCbtByDiskErrors, CWY becomes 4 and the line finishes at 100
                // with Warning and the NtfsFilesystemError code. Otherwise a running CBT stage
                // becomes 2 and the line finishes with Success.
                if (ntfsProgress.DisableCbtByDiskErrors)
                {
                    planStatus.ProgressLines.A<aIh>(folderPath, delegate (aIh m)
                    {
                        if (m.CWx == 1)
                        {
                            m.CWx = 2;
                        }
                        m.CWY = 4;
                        ((IProgressLine)m).CYr = ProgressLineType.Finished;
                        ((IProgressLine)m).A(100);
                        ((IProgressLine)m).A(ProgressLineStatus.Warning);
                        ((IProgressLine)m).CYS.Add(((BaseError)TorbeRo.Backup.Engine.Status.Error.IBB.NtfsFilesystemError.GetInstance()).Code);
                    });
                }
                else
                {
                    planStatus.ProgressLines.A<aIh>(folderPath, delegate (aIh m)
                    {
                        if (m.CWx == 1)
                        {
                            m.CWx = 2;
                        }
                        if (m.CWY == 1)
                        {
                            m.CWY = 2;
                        }
                        ((IProgressLine)m).CYr = ProgressLineType.Finished;
                        ((IProgressLine)m).A(100);
                        ((IProgressLine)m).A(ProgressLineStatus.Success);
                    });
                }
            }
            // Checked on every event whatever its State, so AddError is called each time an event
            // reports NTFS filesystem errors.
            if (ntfsProgress.HaveNtfsFilesystemErrors)
            {
                ((BackupEngine)this).GetErrorCollector().AddError((BaseError)TorbeRo.Backup.Engine.Status.Error.IBB.NtfsFilesystemError.GetInstance());
            }
        }, cbtFileLocal, (ICancelable)cancelState);
        // Stores cbtFileLocal's JobId so that a later run's LoadMetadata on the same folderPath
        // can pass it back to ArchiveJob; it is null when CBT is off.
        var metaData = new DiskImageVolumeMetaData
        {
            Description = volume.ToCommunicationObject().ShortDescription(),
            FileType = DiskImageVolumeMetaData.Tc.Volume,
            ChangeBlockTrackingId = cbtFileLocal?.JobId()
        };
        metaData.VolumeInfoCommunication = volume.ToCommunicationObject();
        var str = SerializeHelper<DiskImageVolumeMetaData>.ToXmlString(metaData);
        planStatus.ProgressLines.A(new aIs(folderPath, ProgressLineKeys.Cxa, ProgressLineStatus.Running, ProgressLineType.InProgress));
        planStatus.ProgressLines.A<aIs>(folderPath, delegate (aIs m)
        {
            m.CYd = GetVolumeDisplayName(volume, volumeCommunication);
            // The total is the volume Length, and the second size is the sum of the sparse
            // stream's extent lengths. Example: extents of 4 MB and 6 MB give 10 MB.
            m.A(folderPath, volumeCommunication.Length, sparseStream.Extents.Sum(n => n.Length), false);
        });
        WriteDiskImage(new SparseStreamWrapper(sparseStream), PathHelper.c(folderPath), folderPath, str);
    }

    /// <summary>
    /// Returns the first non-empty value of mount points, label, GUID name, type text and file
    /// system type text. Every value except the mount points is wrapped in kp and kP, and kQ is the
    /// final fallback.
    /// </summary>
    private string GetVolumeDisplayName(VolumeInfo volume, VolumeInfoCommunication volumeCommunication)
    {
        string name = volumeCommunication.MountPointsInfo;
        if (!string.IsNullOrEmpty(name))
        {
            return name;
        }
        name = volume.Label;
        if (!string.IsNullOrEmpty(name))
        {
            // A label that already ends with kP is returned as it is, so it is not wrapped a
            // second time.
            if (!name.EndsWith(StringTable.kP()))
            {
                return StringTable.kp() + name + StringTable.kP();
            }
            return name;
        }
        else
        {
            name = volume.GuidName;
            if (!string.IsNullOrEmpty(name))
            {
                return StringTable.kp() + name + StringTable.kP();
            }
            name = volume.TypeAsString;
            if (!string.IsNullOrEmpty(name))
            {
                return StringTable.kp() + name + StringTable.kP();
            }
            name = volume.FileSystemType.ToString();
            if (!string.IsNullOrEmpty(name))
            {
                return StringTable.kp() + name + StringTable.kP();
            }
            name = StringTable.kQ();
            return name;
        }
    }

    /// <summary>
    /// Writes the stream from Yt only when it is not null; a disk for which Yt returns null gets no
    /// entry and no progress line.
    /// </summary>
    private void BackupMbr(BXq diskInfo)
    {
        var sourceStream = diskInfo.Yt(plan.StreamReadOption);
        if (sourceStream != null)
        {
            Logger.a(StringTable.GetString462(), diskInfo.YX(), diskInfo.YY());
            var outputPath = diskInfo.yH(HistoryPathHelper.DiskImageFolderName);
            var str = SerializeHelper<DiskImageVolumeMetaData>.ToXmlString(new DiskImageVolumeMetaData
            {
                Description = string.Format(StringTable.kq(), diskInfo.Ys()),
                FileType = DiskImageVolumeMetaData.Tc.PhysicalDisk
            });
            // Unlike volumes, the aIs line here gets 0 as its total length, along with the sum of
            // the stream's extents.
            planStatus.ProgressLines.A(new aIs(outputPath, ProgressLineKeys.Cxa, ProgressLineStatus.Running, ProgressLineType.InProgress));
            planStatus.ProgressLines.A<aIs>(outputPath, delegate (aIs m)
            {
                m.CYd = StringTable.ku() + diskInfo.YY().ToString();
                m.A(outputPath, 0L, sourceStream.Extents.Sum(n => n.Length), false);
            });
            WriteDiskImage(new SparseStreamWrapper(sourceStream), PathHelper.c(outputPath), outputPath, str);
        }
    }

    /// <summary>
    /// Filters SnapshotCatalog.d() by plan.BackupVolumes: All, Single, NotProtected, or any other
    /// value, which matches plan.DiskInfo by disk id. Both FillBackupData and BackupDisks call it,
    /// so each call reads the catalog again and resets Enabled flags and options.
    /// </summary>
    private List<BXq> GetTargetDisks()
    {
        Logger.a(StringTable.GetString471(), plan.BackupVolumes);
        Logger.B(StringTable.GetString472(), new object[0]);
        var disks = SnapshotCatalog.d();
        Logger.a(StringTable.kR(), disks.Count());
        // All keeps every catalog disk; ApplyBackupOptions then matches settings with the
        // mount-point fallback enabled.
        if (plan.BackupVolumes == BackupDiskImagePlan.BackupTargetVolumes.All)
        {
            Logger.B(StringTable.GetString474(), new object[0]);
            ApplyBackupOptions(plan.DiskInfo, disks, true);

            return disks;
        }
        if (plan.BackupVolumes == BackupDiskImagePlan.BackupTargetVolumes.Single)
        {
            // Single keeps only the first disk whose yf() is non-null and disables its volumes
            // that are not RequiredBySystem; when no such disk exists, the run stops with
            // DiskImageFatalException.
            BXq systemDisk = disks.FirstOrDefault(m => m.yf() != null);
            if (systemDisk == null)
            {
                throw new DiskImageFatalException(StringTable.GetString475());
            }
            Logger.a(StringTable.GetString476(), systemDisk.Ys().ToString());

            foreach (
                VolumeInfo volumeInfo in
                    systemDisk.YZ().Where(n => !n.RequiredBySystem)) volumeInfo.Enabled = false;

            var list = new List<BXq>
            {
                systemDisk
            };
            Logger.B(StringTable.GetString477(), new object[0]);
            ApplyBackupOptions(plan.DiskInfo, list, true);

            return list;
        }
        // NotProtected drops each disk whose yE() equals kr and keeps the rest in catalog order.
        if (plan.BackupVolumes == BackupDiskImagePlan.BackupTargetVolumes.NotProtected)
        {
            var list2 = new List<BXq>();
            foreach (BXq item in disks)
            {
                if (item.yE() == StringTable.kr())
                {
                    Logger.a(StringTable.kS(), item.Ys().ToString());
                }
                else
                {
                    list2.Add(item);
                    Logger.a(StringTable.GetString476(), item.Ys().ToString());
                }
            }
            Logger.B(StringTable.ks(), new object[0]);
            ApplyBackupOptions(plan.DiskInfo, list2, true);
            return list2;
        }
        else
        {
            // Only enabled plan disks are used. A plan disk with no catalog match reports an error
            // and yields null, which the final Where removes, so the result may be shorter than
            // the enabled list or even empty.
            return plan.DiskInfo.Where(m => m.Enabled).Select(m =>
            {
                Logger.a(StringTable.GetString512(), m.DiskNumber);
                var disk = disks.FirstOrDefault(mm => mm.YX() == m.DiskId);

                if (disk == null)
                {
                    ((BackupEngine)this).GetErrorCreator().CreateError((Exception)new aAj(m.DiskId), Plan());
                    return null;
                }

                foreach (VolumeInfo item in disk.YZ())
                {
                    // The VolumeNotFoundError check reads Enabled before the next line recomputes
                    // it. The new value needs a plan entry, Supported, and the entry enabled.
                    // Example: a volume enabled in the plan but not Supported ends up disabled.
                    VolumeInfoCommunication volumeInfoCommunication = m.Volumes.FirstOrDefault(n => n.Identity == item.Identity);

                    if (volumeInfoCommunication == null && item.Enabled)
                    {
                        ((BackupEngine)this).GetErrorCollector().AddError((BaseError)TorbeRo.Backup.Engine.Status.Error.IBB.VolumeNotFoundError.GetInstance());
                    }

                    item.Enabled = volumeInfoCommunication != null && item.Supported && volumeInfoCommunication.Enabled;
                    // A volume without plan settings gets fresh default options. Exclude rules are
                    // emptied whenever plan.ExcludeEnabled is false.
                    item.BackupOptions = volumeInfoCommunication?.BackupOptions ?? new VolumeInfoBackupOptions();
                    if (!plan.ExcludeEnabled)
                    {
                        item.BackupOptions.ExcludeRules = new FileExcludeRule[0];
                    }
                }
                // This is the reverse check: the first enabled plan volume missing from the
                // catalog disk is formatted into missingVolumeMessage by its Identity.
                if (string.IsNullOrEmpty(missingVolumeMessage))
                {
                    foreach (VolumeInfoCommunication enabledVolume in m.Volumes.Where(n => n.Enabled))
                    {
                        VolumeInfoCommunication item = enabledVolume;
                        if (disk.YZ().FirstOrDefault(n => n.Identity == item.Identity) == null &&
                            string.IsNullOrEmpty(missingVolumeMessage))
                        {
                            missingVolumeMessage = string.Format(StringTable.kV(), item.Identity);
                        }
                    }
                }
                return disk;
            }).Where(m => m != null).ToList();
        }
    }

    /// <summary>
    /// For each enabled volume on the given disks, looks for enabled settings with the same DiskId
    /// and Identity. With matchByMountPoints set, it falls back to a setting whose mount points are
    /// all in MoutedTo. An unmatched volume gets default options.
    /// </summary>
    private void ApplyBackupOptions(DiskInfoCommunication[] diskSettings, List<BXq> disks, bool matchByMountPoints = false)
    {
        // A disk entry with null Volumes adds nothing to the candidate list.
        List<VolumeInfoCommunication> list = diskSettings.SelectMany(m => m.Volumes ?? Enumerable.Empty<VolumeInfoCommunication>()).ToList();
        List<VolumeInfoCommunication> list2 = list.Any<VolumeInfoCommunication>() ? list.Where(m => m.Enabled).ToList() : new List<VolumeInfoCommunication>();
        foreach (var now in disks.SelectMany(m => m.YZ()).Where(m => m.Enabled).ToList<VolumeInfo>())
        {
            VolumeInfoCommunication volumeInfoCommunication = list2.FirstOrDefault(m => m.DiskId == now.DiskId && m.Identity == now.Identity);
            if (volumeInfoCommunication == null & matchByMountPoints)
            {
                // All() returns true on an empty sequence, so a setting with no mount points
                // is not used in this fallback.
                volumeInfoCommunication = list2.FirstOrDefault(
                    m => m.MountPoints.Any() && m.MountPoints.All(now.MoutedTo));
            }
            now.BackupOptions = volumeInfoCommunication?.BackupOptions ?? new VolumeInfoBackupOptions();
            if (!plan.ExcludeEnabled)
            {
                now.BackupOptions.ExcludeRules = new FileExcludeRule[0];
            }
        }
    }

    /// <summary>
    /// Overrides settings for image backups. Synchronous file transfer, simple mode and
    /// differential upload are turned off, and compression, storage class, server-side encryption
    /// and the Azure tiers are copied from the plan. It then installs a new ErrorReporter, hooks
    /// the archive error, pause and resume handlers, and saves Running status.
    /// </summary>
    private void ConfigureOptions()
    {
        EngineConfiguration.A().a().AdvancedOptions.UseSynchronousTransferForFiles = false;
        // BxZ.FXM is set through the type name, so the prefetch count is static state shared by
        // the whole process, not just this task.
        BxZ.FXM = plan.PrefetchBlockCount;
        backupOptions = ((BackupPlanRunner<ErrorReporter>)this).GetBackupSettings2();
        backupOptions.IsSimple = false;
        backupOptions.UseVSSForDifferentialUpload = false;
        backupOptions.UseDifferentialUpload = false;
        backupOptions.UseCompression = plan.UseCompression;
        backupOptions.StorageClass = plan.GetStorageClass();
        backupOptions.UseServerSideEncryption = plan.UseServerSideEncryption;
        backupOptions.SSEKMSKeyID = plan.SSEKMSKeyID;
        backupOptions.UseAzureArchive = plan.UseAzureArchive;
        backupOptions.UseAzureCool = plan.UseAzureCool;
        BackupOptionsHelper.SetBackupOptions(true, (IBackupFileSettings)backupOptions);
        ((BackupPlanRunner<ErrorReporter>)this).ToWebActionInfo(new ErrorReporter(((BackupPlanRunner<ErrorReporter>)this).GetRestoreBudget(), ((BackupEngine)this).GetPlanStatus(), ((BackupEngine)this).GetErrorTracker()));
        ((ArchiveErrorContext)((BackupPlanRunner<ErrorReporter>)this).GetPendingBytes()).a(false);
        ((ArchiveErrorContext)((BackupPlanRunner<ErrorReporter>)this).GetPendingBytes()).A(new EventHandler(OnArchiveErrors));
        ((BackupEngine)this).ToWebActionInfo(new EventHandler(OnPaused));
        ((BackupEngine)this).AddResumedHandler(new EventHandler(OnResumed));
        ((CopyStatus)((BackupEngine)this).GetPlanStatus()).Save(ExecutionStatus.Running);
    }

    /// <summary>
    /// A pause calls l() on the archive error context; OnResumed saves Running status first and
    /// then calls M().
    /// </summary>
    private void OnPaused(object sender, EventArgs e)
    {
        ((ArchiveErrorContext)((BackupPlanRunner<ErrorReporter>)this).GetPendingBytes()).l();
    }

    private void OnResumed(object sender, EventArgs e)
    {
        ((CopyStatus)((BackupEngine)this).GetPlanStatus()).Save(ExecutionStatus.Running);
        ((ArchiveErrorContext)((BackupPlanRunner<ErrorReporter>)this).GetPendingBytes()).M();
    }

    /// <summary>
    /// Applies the same BitLocker rule as BackupVolume to the communication copies in
    /// backupData.DiskInfo.
    /// </summary>
    private void ResetBitLockerFlags()
    {
        foreach (DiskInfoCommunication diskInfo in backupData.DiskInfo)
        {
            foreach (VolumeInfoCommunication volume in diskInfo.Volumes)
            {
                if (!volume.BackupOptions.KeepBitLocker && volume.IsBitLocker)
                {
                    volume.IsBitLocker = false;
                }
            }
        }
    }

    /// <summary>
    /// Rebuilds backupData from the plan and a fresh GetTargetDisks() result, using each disk's
    /// Ys() as its DiskInfo entry. CreateDateUTC is the time of the call, so the second call in
    /// RunPhase moves it to after the disks are written.
    /// </summary>
    private void FillBackupData()
    {
        backupData.Compressed = plan.UseCompression;
        backupData.Encrypted = plan.UseEncryption;
        backupData.CreateDateUTC = DateTime.UtcNow;
        backupData.DiskInfo = GetTargetDisks().Select(m => m.Ys()).ToArray();
        backupData.BlockLevelBackup = true;
        ResetBitLockerFlags();
    }

    /// <summary>
    /// Always reports the Full type. Sizes and the file count fall back to 0 when there are no
    /// settings or a value is null. WaitForRestoreVerificationResult uses the same condition as
    /// RunPostAction.
    /// </summary>
    protected override void SendFinishedMbsNotification()
    {
        var mbsNotification = new BackupNotificationSystemImage();
        ((BackupEngine)this).ToWebActionInfo(mbsNotification);
        base.ToWebActionInfo(mbsNotification);
        mbsNotification.BackupType = SystemImageBackupType.Full;
        mbsNotification.Compressed = backupData.Compressed;
        mbsNotification.Encrypted = backupData.Encrypted;
        // Formatted with the current culture, so the text follows the machine's locale.
        mbsNotification.CreateDateUTC = backupData.CreateDateUTC.ToString(CultureInfo.CurrentCulture);

        if (base.GetBackupSettings2() != null)
        {
            mbsNotification.CompressedSize = ((ArchiveSizeInfo)base.GetBackupSettings2()).LK() ?? 0L;
            mbsNotification.FilesCount = base.GetBackupSettings2().a().FilesBackedUp ?? 0;
            mbsNotification.OriginalSize = base.GetBackupSettings2().a().TotalBytes ?? 0L;
        }
        mbsNotification.WaitForRestoreVerificationResult = InterruptReason == EngineInterruptedReason.None && ShouldRunRestoreVerification();
        TorbeRo.Backup.Engine.WebService.MBS.BackupNotification2Proxy.BackupSystemImageNotification(mbsNotification, (ICancelable)cancelState);
    }

    protected override BackupObjectTypes GetBackupObjectType()
    {
        return BackupObjectTypes.SystemImage;
    }

    /// <summary>
    /// Returns early when restore verification will run, using the same condition as RunPostAction.
    /// </summary>
    protected override void SendEmailNotification()
    {
        if (InterruptReason == EngineInterruptedReason.None && ShouldRunRestoreVerification())
        {
            return;
        }
        var backupNotificationSystemImage = new TorbeRo.Backup.Engine.WebService.BackupNotificationSystemImage();
        ((BackupEngine)this).ToWebActionInfo(backupNotificationSystemImage);
        backupNotificationSystemImage.BackupType = TorbeRo.Backup.Engine.WebService.SystemImageBackupType.Full;
        backupNotificationSystemImage.Compressed = backupData.Compressed;
        backupNotificationSystemImage.Encrypted = backupData.Encrypted;
        backupNotificationSystemImage.CreateDateUTC = backupData.CreateDateUTC.ToString(CultureInfo.CurrentCulture);
        if (base.GetBackupSettings2() != null)
        {
            backupNotificationSystemImage.CompressedSize = ((ArchiveSizeInfo)base.GetBackupSettings2()).LK() ?? 0L;
            backupNotificationSystemImage.FilesCount = base.GetBackupSettings2().a().FilesBackedUp ?? 0;
            backupNotificationSystemImage.OriginalSize = base.GetBackupSettings2().a().TotalBytes ?? 0L;
        }
        backupNotificationSystemImage.SyntheticSize = ((CopyStatus)((BackupEngine)this).GetPlanStatus()).SyntheticSize;
        // Synthetic is true only for a positive SyntheticSize. Example: SyntheticSize 0 gives
        // false.
        backupNotificationSystemImage.Synthetic = (backupNotificationSystemImage.SyntheticSize > 0L);
        notification.BackupSystemImageNotification(backupNotificationSystemImage);
    }

    /// <summary>
    /// Uses the same skip rule as SendEmailNotification. Sizes and the file count stay 0 without
    /// settings or with null values, then go to BuildReport().A with the date, the Full type and
    /// the flags.
    /// </summary>
    protected override void SendSmtpNotification()
    {
        if (InterruptReason == EngineInterruptedReason.None && ShouldRunRestoreVerification())
        {
            return;
        }
        long originalSize = 0L;
        long compressSize = 0L;
        int filesCount = 0;
        if (base.GetBackupSettings2() != null)
        {
            originalSize = base.GetBackupSettings2().a().TotalBytes ?? 0L;
            compressSize = ((ArchiveSizeInfo)base.GetBackupSettings2()).LK() ?? 0L;
            filesCount = base.GetBackupSettings2().a().FilesBackedUp ?? 0;
        }
        BuildReport().A(backupData.CreateDateUTC.ToString(CultureInfo.CurrentCulture), TorbeRo.Backup.Engine.WebService.SystemImageBackupType.Full, originalSize, compressSize, backupData.Compressed, backupData.Encrypted, filesCount);
    }

    /// <summary>
    /// Builds a multi-line text in groups separated by blank lines: product and version, plan and
    /// connection, elapsed time, optional user name and email, counts and size, Name(), then the
    /// pre and post actions that were enabled and executed, each with its failed or succeeded text.
    /// </summary>
    protected override string GetEventLogMessage()
    {
        var message = new StringBuilder();
        message.Append(StringTable.DG());
        message.Append(EngineSettings.ProductName);
        message.Append(Environment.NewLine);
        message.Append(StringTable.Dg());
        message.Append(Assembly.GetExecutingAssembly().GetName().Version);
        message.Append(Environment.NewLine);
        message.Append(StringTable.DH());
        message.Append(Plan().Name);
        message.Append(Environment.NewLine);
        message.Append(StringTable.Dh());
        message.Append(Plan().GetActualConnection().DisplayName);
        message.Append(Environment.NewLine);
        message.Append(Environment.NewLine);
        message.Append(StringTable.DI());
        message.Append(TordaFenLogger.TimeSpanToString(((CopyStatus)((BackupEngine)this).GetPlanStatus()).ElapsedTime));
        message.Append(Environment.NewLine);
        if (!string.IsNullOrEmpty(EngineSettings.Instance.NotificationSettings.UserName))
        {
            message.Append(StringTable.Di());
            message.Append(EngineSettings.Instance.NotificationSettings.UserName);
            message.Append(Environment.NewLine);
        }
        if (!string.IsNullOrEmpty(EngineSettings.Instance.NotificationSettings.Email))
        {
            message.Append(StringTable.DJ());
            message.Append(EngineSettings.Instance.NotificationSettings.Email);
            message.Append(Environment.NewLine);
        }
        message.Append(Environment.NewLine);
        message.Append(StringTable.Dk());
        message.Append(((BackupEngine)this).GetPlanStatus().TotalUploadedFileCount);
        message.Append(Environment.NewLine);
        message.Append(StringTable.DL());
        message.Append(((BackupEngine)this).GetPlanStatus().TotalDeletedFileCount);
        message.Append(Environment.NewLine);
        message.Append(Environment.NewLine);
        message.Append(StringTable.Dl());
        // The size is appended as a raw number, unlike LogProgressLines, which formats it with
        // SizeFormatter.A.
        message.Append(((BackupEngine)this).GetPlanStatus().TotalUploadedFileSize);
        message.Append(Environment.NewLine);
        message.Append(StringTable.DM());
        message.Append(Name());
        message.Append(Environment.NewLine);
        message.Append(Environment.NewLine);
        if (Plan().Actions != null)
        {
            bool flag = false;
            if (Plan().Actions.Pre != null && Plan().Actions.Pre.Enabled && Plan().Actions.Pre.Executed)
            {
                message.AppendFormat(StringTable.GetString431(), Plan().Actions.Pre.CommandLine);
                message.Append(Environment.NewLine);
                message.AppendFormat(StringTable.GetString432(), Plan().Actions.Pre.Failed ? StringTable.GetString434() : StringTable.GetString433());
                message.Append(Environment.NewLine);
                flag = true;
            }
            if (Plan().Actions.Post != null && Plan().Actions.Post.Enabled && Plan().Actions.Post.Executed)
            {
                message.AppendFormat(StringTable.GetString435(), Plan().Actions.Post.CommandLine);
                message.Append(Environment.NewLine);
                message.AppendFormat(StringTable.GetString436(), Plan().Actions.Post.Failed ? StringTable.GetString434() : StringTable.GetString433());
                message.Append(Environment.NewLine);
                flag = true;
            }
            // The extra blank line after the actions is written only when at least one action was
            // shown.
            if (flag)
            {
                message.Append(Environment.NewLine);
            }
        }
        return message.ToString();
    }

    /// <summary>
    /// The Glacier synthetic error is added before base.ResolveErrors runs, so the base sees it
    /// with the other collected errors.
    /// </summary>
    protected override void ResolveErrors()
    {
        if (glacierSyntheticFailed)
        {
            ((BackupEngine)this).GetErrorCollector().AddError((BaseError)TorbeRo.Backup.Engine.Status.Error.IBB.SyntheticErrorByGlacier.GetInstance());
        }
        base.ResolveErrors();
    }

    internal override bool UsesPreviousGeneration()
    {
        return true;
    }

    /// <summary>
    /// After the base rendering, copies the plan status UploadedFileCount into CyP;
    /// RenderFallbackProgress does the same after its own base call.
    /// </summary>
    public override void RenderArchiveProgress(ArchiveProgressData progress)
    {
        base.RenderArchiveProgress(progress);
        planStatus.ProgressLines.A(delegate (ProgressLine3 m)
        {
            m.CyP = ((CopyStatus)planStatus).UploadedFileCount;
        });
    }

    public override void RenderFallbackProgress(ArchiveProgressData progress)
    {
        base.RenderFallbackProgress(progress);
        planStatus.ProgressLines.A(delegate (ProgressLine3 m)
        {
            m.CyP = ((CopyStatus)planStatus).UploadedFileCount;
        });
    }

    /// <summary>
    /// Registered on the archive error context in ConfigureOptions; it passes the GetString510 text
    /// to ToWebActionInfo.
    /// </summary>
    private void OnArchiveErrors(object sender, EventArgs e)
    {
        ((BackupEngine)this).ToWebActionInfo(StringTable.GetString510());
    }
}
