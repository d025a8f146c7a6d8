/*
 * Restores selected paths from a block-level disk image backup into a destination folder.
 * RunBackup loads the image session and disk metadata, then for each plan item finds its volume,
 * opens that volume's image stream, unlocks it if it is BitLocker-protected, and opens the first
 * detected file system. It then hands the requested path to the base class, which collects the
 * entries, and finally calls GetPendingBytes to copy them. Streams and file systems are cached per
 * volume in two dictionaries, so items on the same volume share them. Both caches are disposed in
 * a finally block. The plan status moves through Listing and Restoring to Cancelled or Success.
 */
using DiscUtils;
using System;
using System.Collections.Generic;
using System.IO;
using App.Strings;
using TorbeRo.Backup.Engine;
using TorbeRo.Backup.Engine.Extended;
using TorbeRo.Backup.Engine.Plan;
using TorbeRo.Backup.Engine.PlanHistory;
using TorbeRo.Backup.Engine.DiskImage;
using TorbeRo.Backup.Engine.Status;
using TorbeRo.Backup.DiskImage;
using TorbeRo.Backup.DiskImage.blocklevel;
using TorbeRo.Backup.DiskImage.data;
using System.Linq;
using System.Management;
using TorbeRo.Backup.Engine.Utils;
using TorbeRo.Backup.Engine.Cloud.Connection;
using DiscUtils.Ntfs;
using System.Runtime.InteropServices;
using TorbeRo.Backup.Engine.EncryptedStream;
using TorbeRo.Backup.Engine.UserSettings;
using TorbeRo.Backup.Engine.Shadow.DiskImage;
using TorbeRo.Backup.Engine.Utils.Report;
using TorbeRo.Backup.Engine.DiskImage.CBFS;
using TorbeRo.Backup.Engine.MountAPI;
using TorbeRo.Backup.Engine.BackupBrowser;
using DiscUtils.Encryptions;
using TorbeRo.Backup.Engine.BackupBrowser.ProgressLines;
using TorbeRo.Client.SG.MBS;


internal class DiskImageRestorer : FileRestoreBase
{
    /// <summary>
    /// Typed copy of the plan. The base class only sees it as a BaseRestorePlan, while this class
    /// needs its Items, BitLockerPassword and Destination.
    /// </summary>
    private RestoreDiskImagePlan DiskImagePlan;

    private DiskImageBackupData diskInfo;

    /// <summary>
    /// Raw image streams, keyed by volume. OpenSparseFileOnCd fills this cache and RunBackup's
    /// finally block disposes it.
    /// </summary>
    private Dictionary<VolumeInfoCommunication, SparseStream> systemPartitionStreams = new Dictionary<VolumeInfoCommunication, SparseStream>();
    /// <summary>
    /// Opened file systems, keyed by volume. OpenFileSystem fills this cache, and RunBackup
    /// disposes it before the streams the file systems sit on.
    /// </summary>
    private Dictionary<VolumeInfoCommunication, DiscFileSystem> systemPartitionFileSystems = new Dictionary<VolumeInfoCommunication, DiscFileSystem>();

    public DiskImageRestorer(RestoreDiskImagePlan plan)
        : base(plan, plan.Destination, plan.OverwriteExisting)
    {
        DiskImagePlan = plan;
    }

    protected override bool UseDedup
    {
        get
        {
            return true;
        }
    }

    protected override bool IsCloudAccount
    {
        get
        {
            return false;
        }
    }

    protected override BackupObjectTypes GetBackupObjectType()
    {
        return BackupObjectTypes.ByBlockFromLocal;
    }

    protected override void RunBackup()
    {
        // While metadata loads, the status bar shows a full, loading-style line, because no real
        // progress is known yet.
        ProgressLines2.ProgressLines.Update<CopyProgressLine>(ProgressLineIds.StatusProgressBar, line =>
        {
            IProgressLine progressLine = line;
            progressLine.SetPercent(100);
            progressLine.LineType = ProgressLineType.Percent;
            progressLine.SetStatus(ProgressLineStatus.StatusLoadingData);
            progressLine.Caption = ProgressLineFormat.LoadingMetadata;
        });

        StartTimers();
        GetPlanStatus();
        // Listing is saved before the image metadata is read, so the status reflects this phase
        // while it runs.
        GetPlanStatus().Save(ExecutionStatus.Listing);

        // Only a file-system destination needs its share connected before the image files can be
        // read.
        if (((BackupSession)BackupJob).DestinationConnection is FileSystemConnection)
        {
            EngineSettings.Instance.FindShareAndConnect(((FileSystemConnection)((BackupSession)BackupJob).DestinationConnection).PathForShareConnect);
        }
        
        ReportWriter2.Start();

        // The base-class method is called through a cast because this class also inherits a
        // GetRestoreBudget property. Item1 is the image session and Item2 is the backup's disk
        // data.
        var diskInformationTuple = ((DiskImageRestoreBase)this).GetRestoreBudget();

        // The plan's encryption password goes into the shared engine settings before any volume
        // stream is opened below.
        EngineConfiguration.GetInstance().GetSettings().AdvancedOptions.DecryptionPassword = RestorePlan.EncryptionPassword;

        DiskImageSession diskList = diskInformationTuple.Item1;
        diskInfo = diskInformationTuple.Item2;

        GetPlanStatus().Description = StringTable.GetString448();
        GetPlanStatus().Save(ExecutionStatus.Restoring);

        try
        {
            foreach (PlanItem item in DiskImagePlan.Items)
            {
                Guid? driveVolumeId = VolumeLocator.GetDriveVolumeId(item.Path, diskInfo.DiskInfo);

                // A path that maps to no volume in the backup aborts the whole run. The finally
                // block still disposes whatever was opened for earlier items.
                if (!driveVolumeId.HasValue)
                {
                    throw new Exception(String.Format(StringTable.GetString449(), item.Path));
                }

                VolumeInfoCommunication volume = VolumeLocator.GetVolumeInfo(driveVolumeId.Value, item.Path, diskInfo.DiskInfo);

                // The image file name depends on the volume id, the fixed disk image folder name,
                // the file system type, the identity and the BitLocker flag.
                string diskImageName = VolumeLocator.GetDiskImageNameByVolumeId(driveVolumeId.Value, HistoryPathHelper.DiskImageFolderName, 
                                                                                volume.FileSystemType,volume.Identity,volume.IsBitLockerMode);

                // A second item on the same volume gets the stream that is already cached instead
                // of opening a new one.
                SparseStream sparse = this.OpenSparseFileOnCd(volume, diskImageName, diskList);

                if (volume.IsBitLockerMode)
                {
                    Logger.Info(StringTable.GetString450());

                    EncryptedVolumeInfo volumeInfo = EncryptionManager.GetEncryptedVolumeInfo(sparse);
                                             
                    // If no encryption metadata is found, the stream is used as it is and the case
                    // is only logged.
                    if (volumeInfo != null)
                    {
                        var password = volume.BitlockerPassword;
                        // The volume's own password takes precedence. The plan-level BitLocker
                        // password is used only when the volume's type is NotSpecified.
                        if (password.Type == BitlockerPasswordType.NotSpecified)
                        {
                            password = DiskImagePlan.BitLockerPassword;
                        }
                        if(password == null)
                        {
                            throw new ArgumentNullException(StringTable.GetString451());
                        }
                        switch (password.Type)
                        {
                            case BitlockerPasswordType.NormalPass:
                                volumeInfo.DecryptByPassword(password.Value);
                                break;
                            case BitlockerPasswordType.RecoveryKey:
                                volumeInfo.DecryptByRecoveryPassword(password.Value);
                                break;
                            case BitlockerPasswordType.KeyFile:
                                // A key file must exist on the local file system. Otherwise the
                                // error is logged with the volume and the run stops.
                                if (!File.Exists(password.Value))
                                {
                                    var str = StringTable.GetString452();

                                    Logger.Error(str + volume);

                                    throw new FileNotFoundException(StringTable.GetString453(), password.Value);
                                }

                                volumeInfo.DecryptByKeyFile(password.Value);
                                break;
                            case BitlockerPasswordType.Auto:
                                volumeInfo.DecryptByCleanKey();
                                break;
                            // For an unrecognised password type, Cancelled is saved before
                            // throwing, so the status does not stay at Restoring.
                            default:
                                var pstr = StringTable.GetString452();

                                Logger.Error(pstr + volume);
                                GetPlanStatus().Save(ExecutionStatus.Cancelled);

                                throw new SuperBrowserEnvironment.PasswordNotSpecifiedException(SuperBrowserEnvironment.PasswordTypes.EncryptionType);
                        }

                        // The decrypted view replaces the local variable, but the stream cache
                        // keeps the encrypted stream. A later item on this volume gets its file
                        // system from OpenFileSystem's cache, which was opened over this decrypted
                        // view.
                        sparse = volumeInfo.OpenStream(sparse);
                    }
                    else
                    {
                        Logger.Log(StringTable.GetString454());
                    }
                }

                // Only the first detected file system is used. If none is detected, the item
                // collects nothing and the loop moves on.
                DiscUtils.FileSystemInfo[] systems = FileSystemManager.DetectDefaultFileSystems(sparse, forceEncryption: false);
                if (systems.Length > 0)
                {
                    DiscUtils.FileSystemInfo fileSystemInfo = systems[0];
                    DiscFileSystem fs_obj = OpenFileSystem(sparse, fileSystemInfo, volume);
                    
                    // have to use windows path for local fs
                    string processingPath = VolumeLocator.GetWindowsPath(item.Path);

                    RestorePath(fs_obj, processingPath, item);
                }

                // Cancellation is checked after each item. Returning here still runs the finally
                // block but skips the Success save.
                if (InterruptReason != 0)
                {
                    Logger.Info(StringTable.GetString442());
                    GetPlanStatus().Save(ExecutionStatus.Cancelled);
                    return;
                }

                // The total counts every collected entry so far, both files and directories,
                // across all items.
                GetPlanStatus().TotalFileCount = GetRestoreBudget.Count;
                GetPlanStatus().Description = StringTable.GetString448();
                GetPlanStatus().Save(ExecutionStatus.Restoring);
            }

            if (InterruptReason != 0)
            {
                Logger.Info(StringTable.GetString442());
                GetPlanStatus().Save(ExecutionStatus.Cancelled);
                return;
            }

            // The destination share is connected before GetPendingBytes writes any files to it.
            EngineSettings.Instance.FindShareAndConnect(DiskImagePlan.Destination);
            GetPlanStatus().TotalScannedFileCount = GetRestoreBudget.Count;
            GetPlanStatus().Description = StringTable.GetString455();
            GetPlanStatus().Save(ExecutionStatus.Restoring);

            // This starts the copy phase over everything the loop above collected.
            GetPendingBytes();
        }
        finally
        {
            // File systems are disposed before their underlying streams. Each failure is only
            // logged, so the remaining objects are still disposed.
            foreach (DiscFileSystem fs1 in systemPartitionFileSystems.Values)
            {
                try
                {
                    fs1.Dispose();
                }
                catch (Exception e)
                {
                    Logger.Log(StringTable.GetString456(), e);
                }
            }

            foreach (SparseStream sp in systemPartitionStreams.Values)
            {
                try
                {
                    sp.Dispose();
                }
                catch (Exception e)
                {
                    Logger.Log(StringTable.GetString456(), e);
                }
            }
            
            // The report is saved even when an exception is leaving the method.
            ReportWriter2.SaveResult();
        }

        // This runs only when no exception escaped. When GetPendingBytes stops on a cancel, the
        // Cancelled status is kept.
        if (InterruptReason == 0)
        {
            GetPlanStatus().Save(ExecutionStatus.Success);
        }
    }

    /// <summary>
    /// Opens each volume's file system once. On a cache hit, the stream and detection info passed
    /// in are ignored. On NTFS, hidden and system files are made visible so that the collection
    /// phase includes them.
    /// </summary>
    private DiscFileSystem OpenFileSystem(SparseStream sparse, DiscUtils.FileSystemInfo fileSystemInfo, VolumeInfoCommunication volume)
    {
        DiscFileSystem fileSystem = null;

        if (!systemPartitionFileSystems.Keys.Contains(volume))
        {
            fileSystem = fileSystemInfo.Open(sparse);
            var ntfsOptions = fileSystem.Options as NtfsOptions;
            if (ntfsOptions != null)
            {
                ntfsOptions.HideHiddenFiles = false;
                ntfsOptions.HideSystemFiles = false;
            }
            systemPartitionFileSystems.Add(volume, fileSystem);
        }
        else
        {
            fileSystem = systemPartitionFileSystems[volume];
        }

        return fileSystem;
    }

    /// <summary>
    /// Returns the cached stream for the volume if there is one. Otherwise it opens the volume from
    /// the session in ByBlockFromLocal mode using the base class's Cache, and caches the result.
    /// </summary>
    private SparseStream OpenSparseFileOnCd(VolumeInfoCommunication drivePartition, String diskImageName, DiskImageSession sessionConfig)
    {
        SparseStream sparse;

        if (systemPartitionStreams.ContainsKey(drivePartition))
        {
            sparse = systemPartitionStreams[drivePartition];
            return sparse;
        }

        sparse = sessionConfig.OpenVolumeStream(diskImageName, drivePartition, AccessMode.ByBlockFromLocal, Cache);

        systemPartitionStreams.Add(drivePartition, sparse);

        return sparse;
    }

    /// <summary>
    /// The returned string is not a message. GetPendingBytes compiles it as a regex and removes its
    /// first match from each item path.
    /// </summary>
    protected override string ShouldSendInstantNotification()
    {
        return StringTable.GetString457();
    }
}
