/*
 * Backs up an EC2 instance. It takes VSS snapshots of the disks reported by SnapshotCatalog and
 * starts EBS snapshots of the matching volumes. It can also register an AMI and dump NTFS
 * metadata, then uploads a metadata record and prunes older images and snapshots. RunBackup drives
 * the sequence: it fills the per-run record m_Data, takes a machine-wide mutex through
 * InitGlobalDiskImageMutex, and passes m_Data on to CreateAMI, Upload and later
 * GetEventLogMessage. Pruning works from the uploaded metadata files: PruneBackupSets downloads
 * each old record through the lazily built restore queue and deletes the AMI and snapshots it
 * names. All EC2 calls share one client and one region-bound service object built in the
 * constructor.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;

using App.Strings;

using TorbeRo.S3Client.EC2.XmlSyntax;

using TorbeRo.Backup.DiskImage.data;
using TorbeRo.Backup.Engine;
using TorbeRo.Backup.Engine.DiskImage;
using TorbeRo.Backup.Engine.DiskImage.EC2;
using TorbeRo.Backup.Engine.Plan;
using TorbeRo.Backup.Engine.PlanHistory;
using TorbeRo.Backup.Engine.Status;
using TorbeRo.Backup.Engine.Utils;
using TorbeRo.Backup.BackupService;
using TorbeRo.Client.Exceptions;

internal class Ec2ImageBackupJob : BackupEngineBase
{
    /// <summary>
    /// Plan supplying the EC2 arguments and region, volume selection, the AMI and dump switches,
    /// and the separate AMI and snapshot retention limits read throughout.
    /// </summary>
    private readonly CloudVMBackupEC2Plan m_DiskImageEC2Plan;

    /// <summary>
    /// Factory built from the plan's EC2 arguments; the constructor builds both the client and the
    /// region-bound service from it.
    /// </summary>
    private readonly Ec2ClientFactory m_NativeEC2Args;

    /// <summary>
    /// Client used for every EC2 request here (describe, snapshot, image, tag and import-task
    /// calls); each call gets m_EC2Service as its first argument.
    /// </summary>
    private readonly Ec2ClientService m_NativeEC2Wrapper;
    /// <summary>
    /// Service object bound to the plan's region name; every m_NativeEC2Wrapper call in this class
    /// targets it.
    /// </summary>
    private readonly Ec2SessionFactory m_EC2Service;

    /// <summary>
    /// Upload options, filled from the plan in InitGlobalDiskImageMutex and pushed into the
    /// connection; Upload flips its encryption flag for the metadata file and restores it.
    /// </summary>
    protected BackupOptions BackupSettings;

    /// <summary>
    /// Built at the end of InitGlobalDiskImageMutex from the finished BackupSettings, the job, the
    /// plan id and the cancel state.
    /// </summary>
    private BackupFileProcessor m_Uploader;

    /// <summary>
    /// Created on first use by AmazonR and read by DownloadFile; it stays null unless
    /// PruneBackupSets reaches pruning, which is why Dispose checks it.
    /// </summary>
    protected IRestoreQueue RestoreEngine;

    /// <summary>
    /// Global mutex held for the whole run; if it can't be taken the run is refused, and Dispose
    /// releases it when this run holds it.
    /// </summary>
    private Mutex m_GlobalDiskImageMutex;

    /// <summary>
    /// Per-run record of instance details, chosen disks, snapshots and AMI id; it is serialized as
    /// the uploaded metadata file that later runs read back during pruning.
    /// </summary>
    private CloudVMBackupEC2Data m_Data;

    /// <summary>
    /// Factory, client and service are built in this order because the last two come from the
    /// factory.
    /// </summary>
    public Ec2ImageBackupJob(CloudVMBackupEC2Plan plan)
        : base(plan, new BackupTaskContext())
    {
        m_DiskImageEC2Plan = plan;
        this.m_NativeEC2Args = new Ec2ClientFactory(new CloudConnection(), m_DiskImageEC2Plan.EC2Args);
        m_NativeEC2Wrapper = this.m_NativeEC2Args.NewClient();
        m_EC2Service = this.m_NativeEC2Args.NewEC2Service().WithRegionName(this.m_DiskImageEC2Plan.EC2Args.RegionName).Build();
    }

    /// <summary>
    /// Takes the global image mutex, then prepares this run's connection, options, status handlers
    /// and uploader; RunBackup calls it after the instance lookup.
    /// </summary>
    private void InitGlobalDiskImageMutex(string location)
    {
        m_GlobalDiskImageMutex = MutexManager.GetDiskImageGlobalMutex(StringTable.DiskImageGlobalMutexName());
        // When the check returns false the handle is disposed and nulled before throwing, so
        // Dispose skips ReleaseMutex for a mutex this run never held.
        if (!MutexManager.IsDiskImageGlobalMutexLocked(m_GlobalDiskImageMutex, 0))
        {
            m_GlobalDiskImageMutex.Dispose();
            m_GlobalDiskImageMutex = null;
            throw new PlanAlreadyRunningException(
                TorbeRo.Backup.Engine.Properties.Resources.errorAnotherSystemImageBackupPlanIsRunning,
                Plan().ID);
        }

        // The backup path comes from location (the instance id in RunBackup) and is set ahead of
        // PrepareBackup; RunBackup sets the same value again afterwards.
        Connection2.BackupPath = location;
        PrepareBackup();

        // This writes to the process-wide engine configuration, not to this plan, so anything
        // reading that setting later sees the change.
        EngineConfiguration.GetInstance().GetSettings().AdvancedOptions.UseSynchronousTransferForFiles = false;

        // Options are forced to a non-simple, non-differential upload, while compression, storage
        // class, server-side encryption, Azure tiers and block-level upload are copied from the
        // plan.
        BackupSettings = ((BackupPlanRunner<ArchiveErrorContext>)this).GetBackupSettings2();
        BackupSettings.IsSimple = false;
        BackupSettings.UseVSSForDifferentialUpload = false;
        BackupSettings.UseDifferentialUpload = false;
        BackupSettings.UseCompression = m_DiskImageEC2Plan.UseCompression;
        BackupSettings.StorageClass = m_DiskImageEC2Plan.GetStorageClass();
        BackupSettings.UseServerSideEncryption = m_DiskImageEC2Plan.UseServerSideEncryption;
        BackupSettings.SSEKMSKeyID = m_DiskImageEC2Plan.SSEKMSKeyID;
        BackupSettings.UseAzureArchive = m_DiskImageEC2Plan.UseAzureArchive;
        BackupSettings.UseAzureCool = m_DiskImageEC2Plan.UseAzureCool;
        BackupSettings.UseBlockLevelUpload = m_DiskImageEC2Plan.UseBlockLevelUpload;
        // Options reach the connection only through this call; any later change to BackupSettings,
        // as in Upload, must call SetBackupOptions again to take effect.
        Connection2.SetBackupOptions(true, BackupSettings);

        ((BackupPlanRunner<ArchiveErrorContext>)this).ToWebActionInfo(new ArchiveErrorContext(Plan().ID, Catalog, ((BackupEngine)this).GetPlanStatus(), ((BackupEngine)this).GetErrorTracker()));
        ((BackupPlanRunner<ArchiveErrorContext>)this).GetPendingBytes().SetSimple(false);
        ((BackupPlanRunner<ArchiveErrorContext>)this).GetPendingBytes().AddStatusHandler(new EventHandler(HandleScannerStatus));
        ((BackupEngine)this).ToWebActionInfo(new EventHandler(HandleScannerExecution));
        // On resume, DoHandleStart puts the status back to Scanning and restarts the pending-bytes
        // tracker.
        AddResumedHandler(new EventHandler(DoHandleStart));

        ((CopyStatus)((BackupEngine)this).GetPlanStatus()).Save(ExecutionStatus.Scanning);
        // Built last because it takes the finished BackupSettings.
        m_Uploader = new BackupFileProcessor(
            BackupSettings,
            BackupJob,
            Plan().ID,
            cancelState
        );
    }

    /// <summary>
    /// Resume handler registered in InitGlobalDiskImageMutex.
    /// </summary>
    void DoHandleStart(object sender, EventArgs e)
    {
        ((CopyStatus)((BackupEngine)this).GetPlanStatus()).Save(ExecutionStatus.Scanning);
        ((BackupPlanRunner<ArchiveErrorContext>)this).GetPendingBytes().Start();
    }

    /// <summary>
    /// Forwards the engine's execution event to the pending-bytes tracker.
    /// </summary>
    void HandleScannerExecution(object sender, EventArgs e)
    {
        ((BackupPlanRunner<ArchiveErrorContext>)this).GetPendingBytes().HandleExecution();
    }

    /// <summary>
    /// Reports the scanner status message each time the pending-bytes tracker raises its status
    /// event.
    /// </summary>
    void HandleScannerStatus(object sender, EventArgs e)
    {
        ((BackupEngine)this).ToWebActionInfo(StringTable.StatusScannerMessage());
    }

    /// <summary>
    /// Base resources are released first, then the restore queue, then the mutex.
    /// </summary>
    public override void Dispose()
    {
        base.Dispose();
        // The restore queue exists only if PruneBackupSets ran and called AmazonR.
        if (RestoreEngine != null)
        {
            RestoreEngine.Dispose();
        }
        // The global mutex taken by this run is released, so a later image run is not refused.
        if (m_GlobalDiskImageMutex != null)
        {
            m_GlobalDiskImageMutex.ReleaseMutex();
            m_GlobalDiskImageMutex.Dispose();
            m_GlobalDiskImageMutex = null;
        }
    }

    /// <summary>
    /// Runs the image backup in order: instance lookup, mutex, disk selection, VSS snapshots, EBS
    /// snapshots, waiting, AMI, dump, upload, pruning. Each step reads or fills m_Data, and later
    /// steps rely on earlier ones; CreateAMI, for example, needs InstanceDetails and Snapshots.
    /// </summary>
    protected override void RunBackup()
    {
        m_Data = new CloudVMBackupEC2Data();
        // The instance id comes from Ec2ClientService, not from the plan; it serves as the mutex
        // location, the backup path and the EC2 filter for the whole run.
        string instanceId = Ec2ClientService.GetInstanceId(cancelState);

        Logger.Info(StringTable.MessageAttemptingToFindInstanceInEc2(), instanceId);

        // Instances are flattened across reservations and matched by id; with no match,
        // InstanceDetails stays null.
        m_Data.InstanceDetails =
            m_NativeEC2Wrapper.DescribeInstances(m_EC2Service, new string[] { instanceId }, null)
            .SelectMany(reservation => reservation.instances)
            .FirstOrDefault(instance => instance.instanceId == instanceId);

        // The mutex is taken only after the instance lookup, so a lookup failure leaves no mutex
        // to release.
        InitGlobalDiskImageMutex(instanceId);

        Connection2.BackupPath = instanceId;

        List<VssDisk> disks = SnapshotCatalog.GetDisks();

        // A null or empty VolumesEc2 list means every disk from SnapshotCatalog is used.
        if (m_DiskImageEC2Plan.VolumesEc2 == null || m_DiskImageEC2Plan.VolumesEc2.Length == 0)
        {
            m_Data.Disks = disks.Select(disk => disk.DiskInfo()).ToArray();
        }
        else
        {
            // Otherwise disks follow the plan's volume order: an id with no matching disk is
            // skipped, and an id listed twice adds that disk twice. disks and m_Data.Disks stay
            // parallel.
            List<VssDisk> filteredDisks = new List<VssDisk>();
            List<DiskInfoCommunication> filteredDiskInfos = new List<DiskInfoCommunication>();

            foreach (var volume in m_DiskImageEC2Plan.VolumesEc2)
            {
                var found = disks.FirstOrDefault(disk => disk.DiskId() == volume.DiskId);
                if (found != null)
                {
                    filteredDisks.Add(found);
                    filteredDiskInfos.Add(found.DiskInfo());
                }
            }

            disks = filteredDisks;
            m_Data.Disks = filteredDiskInfos.ToArray();
        }

        // Holds the dump folder path from AnalyzeVolumes, empty when dumps are off; the finally
        // block deletes that folder when it is non-empty.
        string errorMessage = null;

        try
        {
            // VSS snapshots come first; whatever later steps do, the finally releases the VSS
            // snapshot of every disk in disks.
            CreateSnapshotsForVolumes(disks);

            // StartSnapshots maps devices only to entries of m_Data.Disks, so EBS snapshots cover
            // just the filtered disk set.
            m_Data.Snapshots = StartSnapshots(instanceId, m_Data.Disks);

            WaitForSnapshotsComplete(m_Data.Snapshots);

            CreateAMI(m_Data.Snapshots);

            // Runs while the VSS snapshots are still held; they are released only in the finally.
            errorMessage = AnalyzeVolumes(disks, instanceId);

            Upload(errorMessage, m_Data);

            PruneBackupSets();

            GetErrorCollector();
        }
        finally
        {
            Logger.Info(StringTable.MessageReleasingVssSnapshotLocks());
            // Release covers the filtered disk list, the same one CreateSnapshotsForVolumes worked
            // through.
            foreach (var disk in disks)
            {
                disk.ReleaseVss();
            }

            if (!string.IsNullOrEmpty(errorMessage))
            {
                Logger.Info(StringTable.MessageDeletingUploadDump());
                // The dump folder is removed once AnalyzeVolumes has returned a path, whether the
                // upload and pruning succeeded or threw.
                ArchivePathHelper.DeleteFolder(errorMessage, true);
            }
        }
    }

    /// <summary>
    /// Builds the file deletions for the generic retention pass, taking count, time and
    /// delete-last-version settings from the plan's snapshot retention values. Cancellation is
    /// checked before items are collected.
    /// </summary>
    protected override List<DeleteItem> BuildRetentionItems(BackupJob2 job, RetentionPolicy policy)
    {
        BackupSettings deletionOptions = new BackupSettings();
        deletionOptions.RetentionDeleteLastVersion = m_DiskImageEC2Plan.SnapshotsRetentionDeleteLastVersion;
        deletionOptions.RetentionNumberOfVersions = m_DiskImageEC2Plan.SnapshotsRetentionNumberOfVersions;
        deletionOptions.RetentionTime = m_DiskImageEC2Plan.SnapshotsRetentionTime;

        var dp = new DeleteSessionImpl(deletionOptions, job, ((BackupEngine)this).GetInstanceMutex());
        dp.CheckIfCancelled(cancelState);
        return ((BackupPlanRunner<ArchiveErrorContext>)this).CollectItems(dp);
    }

    /// <summary>
    /// Downloads one stored file into inputStream by queuing it as a single-item restore on
    /// RestoreEngine, so AmazonR must have run first.
    /// </summary>
    private void DownloadFile(string remoteFilePath, ArchiveFileInfo fileInfo, System.IO.Stream inputStream)
    {
        RestoreFileItem2 sourceFile = new RestoreFileItem2(remoteFilePath, inputStream,
                                StringTable.AttributesString(),
                                fileInfo, fileInfo.CompressedSize);

        // In trial mode the restore budget and limit are set before each download, and the quota
        // is checked after it.
        if (FeatureFlags.IsTrialUntilExpirationDate())
        {
            RestoreEngine.SetRestoreMethod(((BackupEngine)this).GetRestoreBudget());
            RestoreEngine.SetRestoreLimit(StorageLimits.RestoreLimit);
            RestoreEngine.SetActivationStarted(false);
        }

        RestoreEngine.AddFileToRestore(sourceFile);

        RestoreEngine.StartRestorePlan();

        // A file still listed in the queue after StartRestorePlan returns counts as failed: its
        // own error is rethrown if set, otherwise a generic exception names the remote path.
        if (RestoreEngine.Files().Contains<IRestoreTask>(sourceFile))
        {
            if (sourceFile.GetError() != null)
                throw sourceFile.GetError();
            else
                throw new Exception(String.Format(StringTable.MessageRestoreFileError(), remoteFilePath));
        }

        // Exceeding the restore limit in trial mode throws after the restore; the exception
        // carries the limit as a property for callers.
        if (RestoreEngine.IsRestoreLimitExceeded() && FeatureFlags.IsTrialUntilExpirationDate())
        {
            throw new RestoreQuotaExceededException(String.Format(TorbeRo.Backup.Engine.Properties.Resources.strRestoreQuotaLimitExceeded, SizeFormatter.Format(StorageLimits.RestoreLimit)))
                          {
                              RestoreLimit = StorageLimits.RestoreLimit
                          };
        }
    }

    /// <summary>
    /// Creates the restore queue on the first call and returns the same one afterwards. Setup gives
    /// it the plan status and the plan's encryption password, and also writes that password into
    /// the global engine settings as the decryption password.
    /// </summary>
    protected IRestoreQueue AmazonR()
    {
        if (RestoreEngine == null)
        {
            RestoreEngine = new IRestoreQueue(
                Plan().ID,
                Plan().GetActualConnection());

            RestoreEngine.SetPlanStatus(((BackupEngine)this).GetPlanStatus());
            RestoreEngine.SetEncryptionKey(m_DiskImageEC2Plan.EncryptionPassword);
            EngineConfiguration.GetInstance().GetSettings().AdvancedOptions.DecryptionPassword = m_DiskImageEC2Plan.EncryptionPassword;
        }

        return RestoreEngine;
    }

    /// <summary>
    /// Takes one VSS snapshot per selected disk, in list order, with each disk id shown in the
    /// status while it runs; the status goes back to Running after each disk. A failure stops the
    /// loop, and RunBackup's finally still calls ReleaseVss on all disks.
    /// </summary>
    private void CreateSnapshotsForVolumes(List<VssDisk> disks)
    {
        foreach (var disk in disks)
        {
            Logger.Info(StringTable.MessageCreatingVssSnapshotWithLock(), disk.DiskId());

            ((CopyStatus)((BackupEngine)this).GetPlanStatus()).Description = string.Format(StringTable.StatusCreatingVssSnapshotWithLock(), disk.DiskId());
            ((CopyStatus)((BackupEngine)this).GetPlanStatus()).Save(ExecutionStatus.CreatingSnapshot);

            // Arguments come straight from the plan (the DisableDASDIO flag, the VSS provider id
            // and the persistent-VSS flag); the leading true is passed unchanged.
            disk.CreateVssSnapshot(true, m_DiskImageEC2Plan.DisableDASDIO, m_DiskImageEC2Plan.VSSProviderID, m_DiskImageEC2Plan.UsePersistentVss);

            ((CopyStatus)((BackupEngine)this).GetPlanStatus()).Description = string.Empty;
            ((CopyStatus)((BackupEngine)this).GetPlanStatus()).Save(ExecutionStatus.Running);
        }
    }

    /// <summary>
    /// Starts one EBS snapshot for each instance block device that maps to a selected disk and
    /// returns the records. Devices with no matching disk are logged and dropped. First() throws if
    /// the describe call returns no reservation, and a missing instance raises an exception naming
    /// the instance id.
    /// </summary>
    private CloudVMBackupEC2SnapshotData[] StartSnapshots(string instanceId, DiskInfoCommunication[] disks)
    {
        ((CopyStatus)((BackupEngine)this).GetPlanStatus()).Description = StringTable.MessageGettingInstanceDevices();
        ((CopyStatus)((BackupEngine)this).GetPlanStatus()).Save(ExecutionStatus.Scanning);
        Instance thisInstance = m_NativeEC2Wrapper.DescribeInstances(m_EC2Service, new string[] { instanceId }, cancelState).First().instances.FirstOrDefault(i => i.instanceId == instanceId);

        if (thisInstance == null)
            throw new Exception(String.Format(StringTable.MessageCantFindThisInstanceInEc2(), instanceId));

        Logger.Info(StringTable.MessageChoosingVolumesForSnapshotting());

        // Select is lazy: CreateSnapshot runs only when ToArray enumerates the query at the
        // return, after the status below has been cleared.
        var snapshots = thisInstance.blockDeviceMappings.Select(
            device =>
            {
                // A device name maps to a SCSI target id through GetDiskIdByDeviceName, and that
                // target id maps to a disk id.
                var diskId = GetDiskIdByDeviceName(device.deviceName, disks);

                if (diskId.HasValue)
                {
                    string status = string.Format(StringTable.StatusTakingSnapshotOfVolume(), device.ebs.volumeId, device.deviceName);
                    Logger.Info(status);
                    ((CopyStatus)((BackupEngine)this).GetPlanStatus()).Description = status;
                    ((CopyStatus)((BackupEngine)this).GetPlanStatus()).Save(ExecutionStatus.Scanning);

                    var snapshot = m_NativeEC2Wrapper.CreateSnapshot(
                        m_EC2Service, string.Format(StringTable.SnapshotDescriptionFormat(), m_DiskImageEC2Plan.ID, device.ebs.volumeId),
                        device.ebs.volumeId, cancelState);

                    // Each record ties the EBS volume to its disk id and keeps the snapshot id and
                    // size from the create response; later steps look up snapshots by SnapshotId
                    // and AMI mappings by VolumeId.
                    return new CloudVMBackupEC2SnapshotData()
                    {
                        VolumeId = device.ebs.volumeId,
                        DiskId = diskId,
                        SnapshotId = snapshot.snapshotId,
                        VolumeSize = snapshot.volumeSize
                    };
                }
                else
                {
                    Logger.Info(StringTable.MessageDeviceIsNotInSnapshotVolumes(), device.ebs.volumeId, device.deviceName);
                    return null;
                }
            }).Where(el => el != null);
        ((CopyStatus)((BackupEngine)this).GetPlanStatus()).Description = string.Empty;
        ((CopyStatus)((BackupEngine)this).GetPlanStatus()).Save(ExecutionStatus.Scanning);

        return snapshots.ToArray();
    }

    /// <summary>
    /// Polls EC2 until every snapshot reports the completed status, and shows the completed count
    /// and average progress in the plan status. A snapshot reporting error aborts with a
    /// DiskImageFatalException carrying the joined status text. Each pass, including the last, ends
    /// with a one-minute sleep.
    /// </summary>
    private void WaitForSnapshotsComplete(CloudVMBackupEC2SnapshotData[] snapshots)
    {
        ((CopyStatus)((BackupEngine)this).GetPlanStatus()).Description = StringTable.StatusSynchronizingSnapshots();
        ((CopyStatus)((BackupEngine)this).GetPlanStatus()).Save(ExecutionStatus.Scanning);

        bool completed = false;
        do
        {
            var stSnapshots = m_NativeEC2Wrapper.DescribeSnapshots(m_EC2Service, snapshots.Select(snapshot => snapshot.SnapshotId).ToArray(), cancelState).ToArray();

            // If the describe call returns nothing, All is true and the loop ends after one pass.
            completed = stSnapshots.All(snapshot => snapshot.status == StringTable.TaskStatusCompleted());
            // A second describe call builds the id and status text used in the log line and in the
            // error exception.
            string status = string.Join(StringTable.SnapshotStatusSeparator(), m_NativeEC2Wrapper.DescribeSnapshots(m_EC2Service, snapshots.Select(snapshot => snapshot.SnapshotId).ToArray(), cancelState).Select(snapshot => snapshot.snapshotId + StringTable.SnapshotStatusJoiner() + snapshot.status).ToArray());
            Logger.Info(StringTable.MessageSnapshotStatusString(), status);
            if (stSnapshots.Any(snapshot => snapshot.status == "error"))
                throw new DiskImageFatalException(status);

            // The divisor falls back to 1 so an empty result can't divide by zero. With three
            // snapshots at 100%, 50% and 20%, the sum is 170 and 170 / 3 gives 56 in integer
            // division. An unparseable progress adds nothing to the sum but still counts in the
            // divisor.
            int count = stSnapshots.Length != 0 ? stSnapshots.Length : 1;
            var progress = new List<int>();
            foreach (var snapshot in stSnapshots)
            {
                int progressPercents = 0;
                if (int.TryParse(snapshot.progress.Replace(StringTable.PercentSign(), string.Empty), out progressPercents))
                    progress.Add(progressPercents);
            }

            ((CopyStatus)((BackupEngine)this).GetPlanStatus()).Description = string.Format(StringTable.StatusSynchronizingSnapshotsFormat(), stSnapshots.Count(snapshot => snapshot.status == StringTable.TaskStatusCompleted()), count, progress.Sum() / count);
            ((CopyStatus)((BackupEngine)this).GetPlanStatus()).Save(ExecutionStatus.Scanning);

            Thread.Sleep(TimeSpan.FromMinutes(1));
        } while (!completed);


        ((CopyStatus)((BackupEngine)this).GetPlanStatus()).Description = string.Empty;
        ((CopyStatus)((BackupEngine)this).GetPlanStatus()).Save(ExecutionStatus.Scanning);

    }

    /// <summary>
    /// Logs the snapshot ids, then registers an image of the instance, but only if the plan asks
    /// for an AMI and a device matches the root device name. Each non-root device whose volume was
    /// snapshotted gets that snapshot id in its mapping. The new image id goes into m_Data, so the
    /// metadata upload and later pruning can find it.
    /// </summary>
    private void CreateAMI(CloudVMBackupEC2SnapshotData[] snapshots)
    {
        string status = string.Join(StringTable.SnapshotIdSeparator(), m_NativeEC2Wrapper.DescribeSnapshots(m_EC2Service, snapshots.Select(snapshot => snapshot.SnapshotId).ToArray(), cancelState).Select(snapshot => snapshot.snapshotId).ToArray());
        Logger.Info(StringTable.MessageSnapshotIdsString(), status);

        var rootDevice = m_Data.InstanceDetails.blockDeviceMappings.FirstOrDefault(i => IsRootDevice(i));

        if (rootDevice != null && m_DiskImageEC2Plan.CreateAMI)
        {
            // The root check skips the root device for every snapshot, so it never enters
            // fsnapshots; break stops at the first snapshot matching a volume.
            List<BlockDeviceMapping> fsnapshots = new List<BlockDeviceMapping>();
            foreach (var device in m_Data.InstanceDetails.blockDeviceMappings)
            {
                foreach (var snapshot in snapshots)
                {
                    if (device.deviceName == rootDevice.deviceName)
                        continue;

                    if (snapshot.VolumeId == device.ebs.volumeId)
                    {
                        var newDevice = device;
                        newDevice.ebs.snapshotId = snapshot.SnapshotId;
                        fsnapshots.Add(newDevice);
                        break;
                    }
                }
            }

            Logger.Debug(StringTable.MessageCreatingAmiForInstance(), m_Data.InstanceDetails.instanceId, fsnapshots.Count);

            // print out debug information
            StringBuilder messageBuilder = new StringBuilder();
            // The text lists the instance id and plan id, then for each device its index, name,
            // virtual name if any, and snapshot id with delete-on-termination, or a no-EBS marker.
            messageBuilder.Append(StringTable.MessageCreatingAmiInstanceIdKeyName()).Append(m_Data.InstanceDetails.instanceId).Append(StringTable.MessageCreatingAmiPlanIdKeyName()).Append(m_DiskImageEC2Plan.ID.ToString())
                .Append(StringTable.MessageCreatingAmiDevicesKeyName()).Append(StringTable.MessageCreatingAmiImageSnapshotIdsKeyName());
            int i = 0;
            foreach (var fsnapshot in fsnapshots)
            {
                messageBuilder.Append(StringTable.MessageCreatingAmiDeviceKeyName()).Append(i++).Append(StringTable.MessageCreatingAmiImageNameKeyName()).Append(fsnapshot.deviceName);
                if (!string.IsNullOrEmpty(fsnapshot.virtualName))
                    messageBuilder.Append(StringTable.MessageCreatingAmiVirtualNameKeyName()).Append(fsnapshot.virtualName);
                if (fsnapshot.ebs != null)
                    messageBuilder.Append(StringTable.MessageCreatingAmiImageSnapshotIdKeyName()).Append(fsnapshot.ebs.snapshotId).Append(StringTable.MessageCreatingAmiDeleteOnTerminationKeyName()).Append(fsnapshot.ebs.deleteOnTermination);
                else
                    messageBuilder.Append(StringTable.MessageCreatingAmiNoEbsKeyName());
            }

            Logger.Info(messageBuilder.ToString());

            // The image name combines the instance id with the current UTC time, and the
            // description carries the plan id; the true argument and the cancel state are passed
            // through.
            var creaeteImageResponce = m_NativeEC2Wrapper.CreateImage(
                m_EC2Service,
                string.Format(StringTable.AmiBackupNameFormat(), m_Data.InstanceDetails.instanceId, DateTime.UtcNow),
                string.Format(StringTable.AmiBackupDescriptionFormat(), m_DiskImageEC2Plan.ID.ToString()),
                m_Data.InstanceDetails.instanceId, fsnapshots.ToArray(), true, cancelState);

            m_Data.ImageId = creaeteImageResponce.imageId;
            Logger.Debug(string.Format(StringTable.MessageCreatedAmi(), creaeteImageResponce.imageId));
        }

        ((CopyStatus)((BackupEngine)this).GetPlanStatus()).Description = string.Empty;
        ((CopyStatus)((BackupEngine)this).GetPlanStatus()).Save(ExecutionStatus.Scanning);
    }

    /// <summary>
    /// Compares a mapping's device name with the instance's root device name, so
    /// m_Data.InstanceDetails must already be set.
    /// </summary>
    private bool IsRootDevice(BlockDeviceMapping i)
    {
        return i.deviceName == m_Data.InstanceDetails.rootDeviceName;
    }

    /// <summary>
    /// When the plan asks for dumps, writes a minidump of NTFS metadata for each NTFS volume of
    /// each disk into a fresh folder named with a new GUID. It returns that folder's instance
    /// sub-path, or an empty string when dumps are off, which RunBackup and Upload treat as no
    /// dump. Non-NTFS volumes are skipped.
    /// </summary>
    private string AnalyzeVolumes(List<VssDisk> allDisks, string instanceId)
    {
        if (m_DiskImageEC2Plan.UploadDump)
        {
            string backupFolder = StringTable.PrefixDiskImageDirectory() + Guid.NewGuid().ToString() +
                       StringTable.PathSeparator();

            Logger.Info(StringTable.MessageAnalyzingVssVolumes() + backupFolder);
            foreach (var disk in allDisks)
            {
                string message = string.Format(StringTable.MessageAnalyzingDiskFormat(), disk.DiskId());
                Logger.Info(message);
                ((CopyStatus)((BackupEngine)this).GetPlanStatus()).Description = message;
                ((CopyStatus)((BackupEngine)this).GetPlanStatus()).Save(ExecutionStatus.Scanning);
                foreach (var volumeInfo in disk.Volumes().Where(volume => volume.FileSystemType == FileSystemType.NTFS))
                {
                    // The dump path joins the GUID folder, the instance id and the volume path
                    // under the EC2 folder name, plus the minidump extension; its local folder is
                    // made before writing.
                    var minidumpLocation = PathHelper.GetFullPath(backupFolder, instanceId, disk.GetVolumePath(volumeInfo, HistoryPathHelper.CloudVMBackupEC2FolderName))
                        + StringTable.MinidumpFileExtension();
                    ArchivePathHelper.CheckFolderExists(
                        PathHelper.ConvertToLocalPath(minidumpLocation), false);

                    // The volume stream feeds DiskImageMinidumpWriter, and a DiscUtils
                    // SnapshotStream sits on top with Ownership.None; the using blocks dispose
                    // them in reverse order.
                    using (DiscUtils.SparseStream diskStream = disk.GetVolumeStream(volumeInfo))
                    using (var diskImageMinidumpWriter = new DiskImageMinidumpWriter(minidumpLocation, diskStream))
                    using (var snapshotStream = new DiscUtils.SnapshotStream(diskImageMinidumpWriter, DiscUtils.Ownership.None))
                    {
                        Logger.Info(StringTable.MessageInitializingMinidump(), minidumpLocation);
                        snapshotStream.Snapshot(null);
                        // The first 4096 bytes are read as the boot sector and parsed as an NTFS
                        // BIOS parameter block.
                        byte[] bootSector = new byte[4096];
                        StreamUtils.ReadExact(snapshotStream, bootSector, bootSector.Length);
                        DiscUtils.Ntfs.BiosParameterBlock bpb = DiscUtils.Ntfs.BiosParameterBlock.FromBytes(bootSector, 0);
                        // The MFT reads happen only for a valid BPB. An offset is the cluster
                        // number times the cluster size: cluster 786432 at 4096 bytes per cluster
                        // gives byte 3221225472. checked makes overflow throw OverflowException
                        // instead of wrapping.
                        if (DiscUtils.Ntfs.NtfsFileSystem.IsValidBPB(bpb, snapshotStream.Length))
                        {
                            long mftCluster = checked((long)bpb.MftCluster * (long)bpb.BytesPerCluster);
                            long mftMirrorCluster = checked((long)bpb.MftMirrorCluster * (long)bpb.BytesPerCluster);
                            int mftRecordSize = checked((int)bpb.MftRecordSize * 24);
                            byte[] mftDump = new byte[mftRecordSize];

                            // MFT and mirror are both read into the same buffer through the
                            // snapshot stream, which wraps the minidump writer.
                            snapshotStream.Position = mftCluster;

                            StreamUtils.ReadExact(snapshotStream, mftDump, mftRecordSize);

                            snapshotStream.Position = mftMirrorCluster;

                            StreamUtils.ReadExact(snapshotStream, mftDump, mftRecordSize);
                        }
                        // Opens the filesystem over the same snapshot stream, reads the MFT file
                        // to its end, then calls DumpMFTWithAttributes.
                        using (var fs = new DiscUtils.Ntfs.NtfsFileSystem(snapshotStream, true))
                        {
                            using (
                                var o =
                                    fs.OpenFile(StringTable.MftFileName(), FileMode.Open))
                            {
                                var metadataBuf = new byte[o.Length];
                                // tr counts bytes read so far and cr the last chunk; reading stops
                                // when Read returns 0. A 262144-byte file read in 65536-byte
                                // chunks takes four reads, and a fifth returns 0.
                                int tr = 0, cr = o.Read(metadataBuf, 0, metadataBuf.Length - tr);
                                while (cr > 0)
                                {
                                    tr += cr;
                                    cr = o.Read(metadataBuf, tr, metadataBuf.Length - tr);
                                }
                            }
                            fs.DumpMFTWithAttributes(null, StringTable.AttributesString());
                        }
                    }
                }
            }
            ((CopyStatus)((BackupEngine)this).GetPlanStatus()).Description = string.Empty;
            ((CopyStatus)((BackupEngine)this).GetPlanStatus()).Save(ExecutionStatus.Scanning);
            // The path returned is the instance sub-folder inside the GUID folder, not the GUID
            // folder itself, so RunBackup's cleanup deletes that sub-folder.
            return PathHelper.GetFullPath(backupFolder, instanceId, HistoryPathHelper.CloudVMBackupEC2FolderName);
        }
        return string.Empty;
    }

    /// <summary>
    /// Uploads the dump folder when one exists, then the serialized metadata record. The metadata
    /// goes up only when the engine isn't interrupted and, if a dump was uploaded, GetPlanStatus()
    /// returned true afterwards.
    /// </summary>
    private void Upload(string backupFolder, CloudVMBackupEC2Data data)
    {
        ((CopyStatus)((BackupEngine)this).GetPlanStatus()).Description = StringTable.StatusUploadingBackup();
        ((CopyStatus)((BackupEngine)this).GetPlanStatus()).Save(ExecutionStatus.Uploading);

        using (ArchiveWriter writer = base.CreateArchiveWriter(BackupSettings, GetRunContext(), null))
        {
            bool uploaded = true;
            if (m_DiskImageEC2Plan.UploadDump && !string.IsNullOrEmpty(backupFolder))
            {
                // The dump folder is queued under its own folder name with no EC2 sub-directory;
                // waiting for completion is skipped if the engine was interrupted.
                writer.AddTask(new FileUploadItem(backupFolder, BuildMetafilePath(false, PathHelper.GetFolderName(backupFolder)), cancelState), false);
                if (InterruptReason == EngineInterruptedReason.None)
                {
                    base.GetRestoreBudget();
                }
                ((BackupPlanRunner<ArchiveErrorContext>)this).GetPendingBytes().Flush();
                if (InterruptReason == EngineInterruptedReason.None)
                {
                    ((BackupPlanRunner<ArchiveErrorContext>)this).GetPendingBytes().WaitForCompletion();
                }
                uploaded = GetPlanStatus();
            }

            if (InterruptReason == EngineInterruptedReason.None & uploaded)
            {
                Logger.Warn(StringTable.MessageUploadingMetadata());
                // m_Data is written to a temp XML file, and the file is stamped with the current
                // UTC backup date.
                string metadataPath = PathHelper.CreateTempFilePath();
                SerializeHelper<CloudVMBackupEC2Data>.ToXml(metadataPath, data);
                ((IMetadataFile)new MetadataFile(metadataPath)).SetBackupDate(DateTime.UtcNow);

                // Encryption is switched off for the metadata file only and pushed to the
                // connection. The finally turns it back on through SetBackupOptions, but only if
                // it was on before, even when queuing throws.
                bool useEncryption = BackupSettings.UseEncryption;
                try
                {
                    BackupSettings.UseEncryption = false;
                    Connection2.SetBackupOptions(true, BackupSettings);
                    // The metadata file goes under the EC2 folder with the record's metafile name,
                    // and the code waits for the queue to drain before restoring encryption.
                    writer.AddFileTask(new FileUploadTask(metadataPath, BuildMetafilePath(true, CloudVMBackupEC2Data.GetMetafileName), cancelState), false);
                    ((BackupPlanRunner<ArchiveErrorContext>)this).GetPendingBytes().Flush();
                    ((BackupPlanRunner<ArchiveErrorContext>)this).GetPendingBytes().WaitForCompletion();
                }
                finally
                {
                    if (useEncryption)
                    {
                        BackupSettings.UseEncryption = true;
                        Connection2.SetBackupOptions(true, BackupSettings);
                    }
                }

                // A failed temp-file deletion is only logged, so it can't fail an upload that has
                // finished.
                try
                {
                    FileOps.DeleteFile(metadataPath);
                }
                catch (Exception e)
                {
                    Logger.Error(StringTable.MessageFailedToDeleteTempMetadata(), e);
                }
            }
        }

        ((CopyStatus)((BackupEngine)this).GetPlanStatus()).Description = string.Empty;
        ((CopyStatus)((BackupEngine)this).GetPlanStatus()).Save(ExecutionStatus.Scanning);
    }

    /// <summary>
    /// Joins the optional EC2 folder name and subfolder into a remote path. (true, name) yields the
    /// folder name, the path separator and name; (false, null) yields an empty string.
    /// </summary>
    public static string BuildMetafilePath(bool addCustomDirectory, string cloudPluginSubfolder = null)
    {
        StringBuilder sb = new StringBuilder();
        if (addCustomDirectory)
        {
            sb.Append(HistoryPathHelper.CloudVMBackupEC2FolderName);
            sb.Append(StringTable.PathSeparator());
        }

        if (!string.IsNullOrEmpty(cloudPluginSubfolder))
            sb.Append(cloudPluginSubfolder);

        return sb.ToString();   
    }

    /// <summary>
    /// Maps an EC2 device name to a disk id by SCSI target. The name equal to
    /// StringTable.RootDeviceName() maps to target 0. Any other name uses its last character's
    /// offset from 'a', so a name ending in 'f' gives target 5. Returns null when the name is null
    /// or empty or no disk has that target.
    /// </summary>
    private Guid? GetDiskIdByDeviceName(string deviceName, DiskInfoCommunication[] disks)
    {
        if (deviceName == StringTable.RootDeviceName())
        {
            var diskInf = disks.FirstOrDefault(
                disk => disk.SCSITargetId == 0);
            if (diskInf != null)
                return diskInf.DiskId;
            else
                return null;
        }

        // Checked after the root comparison; an empty name would make Substring below throw with a
        // start index of -1.
        if(String.IsNullOrEmpty(deviceName))
        {
            return null;
        }

        string lastchar = deviceName.Substring(deviceName.Length - 1);
        // A last character that isn't a lowercase letter gives another value, e.g. '1' gives -48,
        // which matches only a disk with that target id.
        int targetId = lastchar[0] - 'a';

        var diskInfo = disks.FirstOrDefault(disk => disk.SCSITargetId == targetId);

        if (diskInfo != null)
            return diskInfo.DiskId;
        else
            return null;
    }

    /// <summary>
    /// Polls checker every five minutes and checks for cancellation every five seconds, until
    /// checker returns true. lastCall starts one interval in the past, so the first check comes on
    /// the first pass, or after one five-second sleep if the clock hasn't moved. Cancellation
    /// throws DiskImageFatalException. A checker that turns true on its third call returns after
    /// about ten minutes.
    /// </summary>
    protected void WaitForPartialUploadComplete(PollCondition checker)
    {
        //polling interval
        TimeSpan interval = TimeSpan.FromMinutes(5);

        //last time the checker was called
        DateTime lastCall = DateTime.Now - interval;

        bool isCompleteFilled = false;

        while (!cancelState.Cancelled && !isCompleteFilled)
        {
            if ((DateTime.Now - lastCall) > interval)
            {
                isCompleteFilled = checker();
                //update call time
                lastCall = DateTime.Now;
            }
            System.Threading.Thread.Sleep(TimeSpan.FromSeconds(5));
        }
        if (cancelState.Cancelled)
        {
            throw new DiskImageFatalException(StringTable.CancelOperation());
        }
    }

    /// <summary>
    /// Looks up an import task by id, and a missing task throws. Any status other than active
    /// counts as finished, and a finished status other than completed throws with the task's status
    /// message. retImageId is set before those checks.
    /// </summary>
    protected bool CheckImportTask(string imageId, out string retImageId)
    {
        var importTask = m_NativeEC2Wrapper.DescribeImportImageTasks(m_EC2Service, null, cancelState).ToList().FirstOrDefault(image => image.importTaskId == imageId);
        if (importTask == null)
            throw new DiskImageFatalException(string.Format(StringTable.MessageImportTaskNotFound(), imageId));

        Logger.Warn(string.Format(StringTable.MessageTaskStatusFormat(), importTask.status, importTask.statusMessage, importTask.progress, imageId));
        ((CopyStatus)((BackupEngine)this).GetPlanStatus()).Description = string.Format(StringTable.StatusImportTaskProgressFormat(), importTask.progress);
        ((CopyStatus)((BackupEngine)this).GetPlanStatus()).Save(ExecutionStatus.Scanning);

        retImageId = importTask.imageId;
        bool isCompleted = importTask.status != StringTable.TaskStatusActive();

        if (isCompleted && importTask.status != StringTable.TaskStatusCompleted())
        {
            throw new DiskImageFatalException(importTask.statusMessage);
        }
        return isCompleted;
    }

    /// <summary>
    /// Copies the instance's tags with non-empty values onto the given resource through CreateTags;
    /// m_Data.InstanceDetails must be set.
    /// </summary>
    protected void RemoveInstanceTag(string imageId)
    {
        m_NativeEC2Wrapper.CreateTags(m_EC2Service, new string[] { imageId }, m_Data.InstanceDetails.tags.Where(tag => !string.IsNullOrEmpty(tag.value)).ToArray(), cancelState);
    }

    /// <summary>
    /// Deletes old AMIs and EBS snapshots recorded in earlier runs' metadata. Versions come from
    /// the metadata folder, newest first. One pass picks AMIs by AMI count and age, a second picks
    /// snapshots by snapshot count and age, and each pass deletes what the downloaded records name.
    /// A failure on one version is logged and the loop goes on.
    /// </summary>
    private void PruneBackupSets()
    {
        Logger.Info(StringTable.MessageCleaningBackupSets());

        List<CloudVMBackupEC2Data> deletedSnapShots = new List<CloudVMBackupEC2Data>();

        // A limit left at Int32.MaxValue or TimeSpan.MaxValue counts as unset; with all four
        // unset, nothing is pruned.
        if ((m_DiskImageEC2Plan.AMIRetentionNumberOfVersions != Int32.MaxValue) ||
            (m_DiskImageEC2Plan.AMIRetentionTime != TimeSpan.MaxValue) ||
            (m_DiskImageEC2Plan.SnapshotsRetentionNumberOfVersions != Int32.MaxValue) ||
            (m_DiskImageEC2Plan.SnapshotsRetentionTime != TimeSpan.MaxValue))
        {
            // Creates the restore queue that DownloadFile needs; the object is kept in
            // RestoreEngine.
            AmazonR();
            //initialize UploadPool
            BackupJob.InitUploadPool();

            var metaFileName = CloudVMBackupEC2Data.GetMetafilePath;

            var planFolder = BackupJob.GetFolder(metaFileName);
            // No files means no earlier records, and the method returns before the final cleaned
            // log line.
            bool isPlanFolderExists = planFolder.Files() != null && planFolder.Files().Any();

            if (!isPlanFolderExists)
            {
                Logger.Warn(StringTable.MessageNoBackupSetsFound());
                return;
            }

            //sort all versions by BackupDateUTC
            var versions = planFolder.Files().OrderBy(plan => plan.BackupDateUTC).ToList();
            Logger.Info(string.Format(StringTable.MessageVersionsSorted(), versions.Count));
            // reverse order of versions - now first version is newest version
            versions.Reverse();

            List<ArchiveFileInfo> retentionCandidatesToDelete = new List<ArchiveFileInfo>();

            if (m_DiskImageEC2Plan.AMIRetentionNumberOfVersions != Int32.MaxValue)
            {
                // Skip keeps the newest N: five versions with a limit of 3 leave the fourth and
                // fifth newest as candidates.
                retentionCandidatesToDelete = versions.Skip(m_DiskImageEC2Plan.AMIRetentionNumberOfVersions).ToList();
            }
            Logger.Info(StringTable.MessageItemsToRemoveDueToCount(), retentionCandidatesToDelete.Count, m_DiskImageEC2Plan.AMIRetentionNumberOfVersions != Int32.MaxValue ? m_DiskImageEC2Plan.AMIRetentionNumberOfVersions : 0);
            if (m_DiskImageEC2Plan.AMIRetentionTime != TimeSpan.MaxValue)
            {
                // ToList makes a new list, so RemoveAt below leaves versions intact for the
                // snapshot pass that reuses it.
                var retentionCandidatesByTime = versions;
                retentionCandidatesByTime = retentionCandidatesByTime.Where(IsRetentionCandidateByTime).ToList();

                // When every version is old enough and the flag is set, the first entry, which is
                // the newest, is removed from the list, so one version is kept.
                if (m_DiskImageEC2Plan.AMIRetentionDeleteLastVersion && (retentionCandidatesByTime.Count > 0) &&
                    (retentionCandidatesByTime.Count == versions.Count))
                {
                    retentionCandidatesByTime.RemoveAt(0);
                }
                // Items come from the same versions list, so one already picked by count isn't
                // added twice.
                foreach (var item in retentionCandidatesByTime)
                {
                    if (!retentionCandidatesToDelete.Contains(item))
                        retentionCandidatesToDelete.Add(item);
                }
            }
            Logger.Info(StringTable.MessageItemsToRemoveDueToTime(), retentionCandidatesToDelete.Count);
            for (int j = 0; j < retentionCandidatesToDelete.Count; j++)
            {
                var item = retentionCandidatesToDelete[j];
                ((CopyStatus)((BackupEngine)this).GetPlanStatus()).Description = StringTable.MessageDeletingOldSnapshots();
                try
                {
                    MemoryStream mstream = new MemoryStream();
                    // The stored metadata record for this version is downloaded into memory and
                    // deserialized before anything is deleted.
                    DownloadFile(metaFileName, item, mstream);
                    MemoryStream backup = new MemoryStream(mstream.GetBuffer());
                    var backupPlan = SerializeHelper<CloudVMBackupEC2Data>.FromStream(backup);
                    if (backupPlan != null)
                    {
                        if (!string.IsNullOrEmpty(backupPlan.ImageId))
                        {
                            try
                            {
                                List<ImageEbs> ebses = new List<ImageEbs>();
                                try
                                {
                                    var image =
                                        m_NativeEC2Wrapper.DescribeImages(
                                            m_EC2Service,
                                            new Dictionary<string, string>()
                                            {
                                                {StringTable.ImageIdFilterKey(), backupPlan.ImageId}
                                            }, null, cancelState).FirstOrDefault();
                                    // Only the image's root-device EBS entries are collected; if
                                    // the lookup fails the list stays empty and the image is still
                                    // deregistered.
                                    if (image != null && image.blockDeviceMappings != null)
                                        ebses =
                                            image.blockDeviceMappings.Where(
                                                mapping =>
                                                mapping.deviceName == StringTable.RootDeviceName())
                                                .Select(mapping => mapping.ebs).ToList();
                                }
                                catch (Exception e)
                                {
                                    Logger.Warn(StringTable.MessageFailedToGetEbs(),
                                                 e.Message);
                                }

                                Logger.Info(StringTable.MessageDeletingImage(), backupPlan.ImageId, ebses.Count);
                                var response = m_NativeEC2Wrapper.DeregisterImage(m_EC2Service, backupPlan.ImageId, cancelState);
                                Logger.Warn(StringTable.MessageDeregisteredImage(), backupPlan.ImageId,
                                             response.RequestId, response.Status(), item.BackupDateUTC);
                                // The root snapshots are deleted only after the image no longer
                                // shows up in DescribeImages, plus ten more seconds.
                                WaitForPartialUploadComplete(() =>
                                    m_NativeEC2Wrapper.DescribeImages(
                                        m_EC2Service,
                                        new Dictionary<string, string>()
                                        {
                                            {StringTable.ImageIdFilterKey(), backupPlan.ImageId}
                                        }, null, cancelState)
                                        .All(image => image.imageId != backupPlan.ImageId));

                                Thread.Sleep(TimeSpan.FromSeconds(10));

                                // Each snapshot is deleted on its own; a failure is logged and the
                                // rest still run.
                                foreach (var ebs in ebses)
                                {
                                    try
                                    {
                                        Logger.Info(StringTable.MessageDeletingImageSnapshot(), ebs.snapshotId,
                                                     backupPlan.ImageId);
                                        var resp = m_NativeEC2Wrapper.DeleteSnapshot(m_EC2Service, ebs.snapshotId, cancelState);
                                        Logger.Info(StringTable.MessageDeletedImageSnapshot(), ebs.snapshotId,
                                                     backupPlan.ImageId, resp.Status());
                                    }
                                    catch (Exception e)
                                    {
                                        Logger.Warn(StringTable.MessageFailedToDeleteImageSnapshot(), ebs.snapshotId,
                                                     backupPlan.ImageId, e.Message);
                                    }
                                }

                            }
                            catch (Exception e)
                            {
                                Logger.Warn(StringTable.MessageDeleteProcedureFailed(),
                                        e.Message);
                            }
                        }

                        // Records with or without an AMI are added here once their download and
                        // parse succeed.
                        deletedSnapShots.Add(backupPlan);
                    }
                }
                catch (Exception e)
                {
                    Logger.Warn(StringTable.MessageFailedToDeleteByTimeBackup(), e.Message);
                    continue;
                }
            }

            // Same selection as the AMI pass but with the snapshot limits, over the same sorted
            // versions.
            List<ArchiveFileInfo> volumesToDelete = new List<ArchiveFileInfo>();
            if (m_DiskImageEC2Plan.SnapshotsRetentionNumberOfVersions != Int32.MaxValue)
            {
                volumesToDelete = versions.Skip(m_DiskImageEC2Plan.SnapshotsRetentionNumberOfVersions).ToList();
            }

            Logger.Info(StringTable.MessageSnapshotsToRemoveDueToCount(), volumesToDelete.Count, m_DiskImageEC2Plan.SnapshotsRetentionNumberOfVersions != Int32.MaxValue ? m_DiskImageEC2Plan.SnapshotsRetentionNumberOfVersions : 0);
            if (m_DiskImageEC2Plan.SnapshotsRetentionTime != TimeSpan.MaxValue)
            {
                var retentionCandidatesByTime = versions;
                retentionCandidatesByTime = retentionCandidatesByTime.Where(IsSnaphotRetentionCandidateByTime).ToList();
                if (m_DiskImageEC2Plan.SnapshotsRetentionDeleteLastVersion && (retentionCandidatesByTime.Count > 0) &&
                    (retentionCandidatesByTime.Count == versions.Count))
                {
                    retentionCandidatesByTime.RemoveAt(0);
                }
                foreach (var item in retentionCandidatesByTime)
                {
                    if (!volumesToDelete.Contains(item))
                        volumesToDelete.Add(item);
                }
            }

            Logger.Info(StringTable.MessageSnapshotsToRemoveDueToTime(), volumesToDelete.Count);

            foreach (var item in volumesToDelete)
            {
                try
                {

                    MemoryStream mstream = new MemoryStream();
                    DownloadFile(metaFileName, item, mstream);
                    MemoryStream backup = new MemoryStream(mstream.GetBuffer());
                    var backupPlan = SerializeHelper<CloudVMBackupEC2Data>.FromStream(backup);
                    if (backupPlan != null)
                    {
                        // Each volume snapshot named in the record is deleted, and each failure is
                        // logged separately; the record file itself isn't removed here.
                        foreach (var snapshot in backupPlan.Snapshots)
                        {
                            try
                            {
                                var deleteResponse = m_NativeEC2Wrapper.DeleteSnapshot(m_EC2Service, snapshot.SnapshotId, cancelState);
                                Logger.Info(StringTable.MessageDeletedVolumeSnapshot(),
                                             snapshot.SnapshotId, deleteResponse.Status(), item.BackupDateUTC);
                            }
                            catch (Exception e)
                            {
                                Logger.Warn(StringTable.MessageFailedToDeleteVolumeSnapshot(), e.Message);
                            }
                        }
                    }
                }
                catch (Exception e)
                {
                    Logger.Warn(StringTable.MessageFailedToDeleteSnapshots(), e.Message);
                    continue;
                }
            }
        }

        Logger.Info(StringTable.MessageBackupSetsCleaned());
    }

    private bool IsRetentionCandidateByTime(ArchiveFileInfo v)
    {
        // With a 30-day limit, a version from 31 days ago is a candidate and one from 29 days ago
        // is not.
        return v.BackupDateUTC < (DateTime.UtcNow - m_DiskImageEC2Plan.AMIRetentionTime);
    }
    private bool IsSnaphotRetentionCandidateByTime(ArchiveFileInfo v)
    {
        // Same test against the snapshot retention time.
        return v.BackupDateUTC < (DateTime.UtcNow - m_DiskImageEC2Plan.SnapshotsRetentionTime);
    }

    /// <summary>
    /// Builds the plain-text run report from the plan, the connection, the notification settings
    /// and the status counters. It reads m_Data.Snapshots, so RunBackup must have filled them.
    /// </summary>
    protected override string GetEventLogMessage()
    {
        StringBuilder sb = new StringBuilder();

        //Plan header
        sb.Append(StringTable.ReportProductNameKey());
        sb.Append(EngineSettings.ProductName);
        sb.Append(Environment.NewLine);
        sb.Append(StringTable.ReportProductVersionKey());
        sb.Append(System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString());
        sb.Append(Environment.NewLine);
        sb.Append(StringTable.ReportPlanNameKey());
        sb.Append(Plan().Name);
        sb.Append(Environment.NewLine);
        sb.Append(StringTable.ReportConnectionKey());
        sb.Append(Plan().GetActualConnection().DisplayName);
        sb.Append(Environment.NewLine);
        sb.Append(Environment.NewLine);
        sb.Append(StringTable.ReportExecutionTimeKey());
        sb.Append(TorbeRo.Base.TordaFenLogger.TimeSpanToString(((CopyStatus)((BackupEngine)this).GetPlanStatus()).ElapsedTime));
        sb.Append(Environment.NewLine);

        // User and email lines appear only when the notification settings set them.
        if (!string.IsNullOrEmpty(EngineSettings.Instance.NotificationSettings.UserName))
        {
            sb.Append(StringTable.ReportUserKey());
            sb.Append(EngineSettings.Instance.NotificationSettings.UserName);
            sb.Append(Environment.NewLine);
        }

        if (!string.IsNullOrEmpty(EngineSettings.Instance.NotificationSettings.Email))
        {
            sb.Append(StringTable.ReportEmailKey());
            sb.Append(EngineSettings.Instance.NotificationSettings.Email);
            sb.Append(Environment.NewLine);
        }
        sb.Append(Environment.NewLine);
        sb.Append(Environment.NewLine);

        sb.Append(StringTable.ReportEbsVolumesBackedUpKey());
        sb.Append(m_Data.Snapshots.Length);

        // The AMI line appears only when this run created an image.
        if (!string.IsNullOrEmpty(m_Data.ImageId))
        {
            sb.Append(Environment.NewLine);
            sb.Append(StringTable.ReportAmiImageKey());
            sb.Append(m_Data.ImageId);
        }

        sb.Append(StringTable.ReportUploadedFilesKey());
        sb.Append(((BackupEngine)this).GetPlanStatus().TotalUploadedFileCount);
        sb.Append(Environment.NewLine);

        sb.Append(StringTable.ReportDeletedFilesKey());
        sb.Append(((BackupEngine)this).GetPlanStatus().TotalDeletedFileCount);
        sb.Append(Environment.NewLine);

        sb.Append(Environment.NewLine);

        sb.Append(StringTable.ReportUploadSizeKey());
        sb.Append(((BackupEngine)this).GetPlanStatus().TotalUploadedFileSize);
        sb.Append(Environment.NewLine);

        sb.Append(StringTable.ReportCurrentVersionKey());
        sb.Append(Name());
        sb.Append(Environment.NewLine);

        sb.Append(Environment.NewLine);

        return sb.ToString();
    }

    /// <summary>
    /// When the upload queue is ready, initializes the upload pool and gathers retention deletions
    /// through BuildRetentionItems. It then records their count in the plan status and queues them
    /// on the writer as one delete batch.
    /// </summary>
    protected override void OnQueueReady(DataWriter writer)
    {
        Logger.Warn(StringTable.MessageResultList());

        BackupJob.InitUploadPool();

        int fileListCountToBeDeleted = 0;

        List<DeleteItem> childNodes = BuildRetentionItems(BackupJob, m_DiskImageEC2Plan);

        fileListCountToBeDeleted = childNodes.Count;

        Logger.Info(StringTable.MessageFileCountToBeRemoved(), fileListCountToBeDeleted);

        ((BackupEngine)this).GetPlanStatus().FilesToDeleteCount = fileListCountToBeDeleted;

        ((BackupPlanRunner<ArchiveErrorContext>)this).QueueDeleteBatch(writer, new List<BackupOperation>(childNodes));
    }

    /// <summary>
    /// Predicate polled by WaitForPartialUploadComplete; returning true ends the wait.
    /// </summary>
    protected delegate bool PollCondition();
}
