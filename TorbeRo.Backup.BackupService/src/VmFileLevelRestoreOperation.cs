/*
 * Restores chosen files from inside a backed-up virtual machine's disk. RunBackup reads plan items
 * of the form source\description\path and requires all items to share the same source and
 * description. It opens the source disk through the file locator of the algorithm that
 * GetRestoreAlgorithm picks, and for Hyper-V or VMware it adds the VM's other disks. It then picks
 * the logical volume named by the description ("v" plus an index), unlocks BitLocker when needed,
 * opens the volume's first detected file system and calls RestorePath for each item. Plan status
 * is saved at start, at index restore and at finish.
 */
using System;
using System.IO;
using System.Linq;
using App.Strings;
using TorbeRo.Backup.DiskImage.data;
using TorbeRo.Backup.Engine;
using TorbeRo.Backup.Engine.BackupBrowser.ProgressLines;
using TorbeRo.Backup.Engine.DiskImage;
using TorbeRo.Backup.Engine.Plan.VM;
using TorbeRo.Backup.Engine.Status;
using TorbeRo.Backup.Engine.VM;
using TorbeRo.Client.SG.MBS;
using DiscUtils;
using DiscUtils.Ntfs;

internal class VmFileLevelRestoreOperation : FileRestoreBase
{
    private VmFileLevelRestorePlan Plan;
    private string _vmSource;
    private string _vmDescription;

    public VmFileLevelRestoreOperation(VmFileLevelRestorePlan plan) : base(plan, plan.Destination,
        plan.OverwriteExisting)
    {
        Plan = plan;
    }

    protected override void RunBackup()
    {
        // Registers the copy progress line, which GetProgressLine sets up.
        ProgressLines2.ProgressLines.A<CopyProgressLine>(ProgressLineIds.Cwd, progressLine => GetProgressLine(progressLine));
        ((CopyStatus)((BackupEngine)this).GetPlanStatus()).Save(ExecutionStatus.VMRestoreStart);
        EngineSettings.Instance.FindShareAndConnect(Plan.Destination);

        // The decryption password is set in the shared engine configuration before any backup data
        // is read.
        EngineConfiguration.A().a().AdvancedOptions.DecryptionPassword = Plan.EncryptionPassword;
        StartTimers();
        var restoreAlgorithm = GetRestoreAlgorithm();


        // Each item needs at least two backslash-separated segments, and only the first two are
        // kept here. For example, a\v0\Windows\x.txt gives [a, v0].
        var splitted = Plan.Items.Select(aa =>
        {
            var ss = aa.Split('\\');
            if (ss.Length < 2)
            {
                throw new NotSupportedException("Wrong Item format " + aa);
            }
            return ss.Take(2).ToArray();

        }).ToArray();
        // With no items, the method returns after VMRestoreStart is saved and never saves a finish
        // status.
        if (!splitted.Any()) { return; }
        var cnt = splitted.Select(x => string.Join("\\", x)).Distinct().Count();
        // Exactly one distinct source\description pair is allowed, so items from two volumes or
        // sources throw.
        if (cnt != 1) { throw new NotSupportedException(StringTable.LookupString983()); }
        _vmSource = splitted.First()[0];
        _vmDescription = splitted.First()[1];
        var disks = restoreAlgorithm.GetFiles();

        var fileLocator = restoreAlgorithm.GetFileLocator();
        var vDisk = SnapshotCatalog.A(_vmSource, fileLocator, false);

        if (vDisk == null)
        {
            throw new DiskImageFatalException(string.Format(StringTable.LookupString984(), _vmSource));
        }

        var manager = new VolumeManager(vDisk);
        LogicalVolumeInfo selectedLogicalVolume = null;
        if (Plan.HostType == StorageType.HyperV || Plan.HostType == StorageType.VMWare)
        {
            foreach (var vmDisk in disks)
            {
                var vmDiskPath = PathHelper.c(vmDisk.HistoryPath);
                if (!vmDiskPath.Equals(_vmSource, StringComparison.CurrentCultureIgnoreCase))
                {
                    // For Hyper-V, any disk whose parent disk name matches the source's is skipped
                    // and not added.
                    if (Plan.HostType == StorageType.HyperV &&
                        HyperVSnapshotConfig.GetParentDiskName(PathHelper.c(vmDiskPath))
                            .Equals(HyperVSnapshotConfig.GetParentDiskName(PathHelper.c(_vmSource)), StringComparison.CurrentCultureIgnoreCase))
                    {
                        continue;
                    }
                    var additionalVdisk = SnapshotCatalog.A(vmDiskPath, fileLocator, false);
                    // A disk the catalog cannot open is left out without an error.
                    if (additionalVdisk != null) // ignore delta files with missing source VHD because in Hyper-V it is OK and not considered an error
                        manager.AddDisk(additionalVdisk);
                }
            }


            // num counts only volumes whose file names include the source path. "v0" picks the
            // first such volume and "v1" the second. Volumes with null file names are skipped and
            // not counted.
            var num = 0;
            foreach (var logicalVolume in manager.GetLogicalVolumes())
            {
                var fileNames = logicalVolume.GetFileNames();
                if (fileNames == null) continue;

                if (fileNames.Any(IsSuitableSystem))
                {
                    if (string.Format("v{0}", num) == _vmDescription)
                    {
                        selectedLogicalVolume = logicalVolume;
                        break;
                    }
                    num++;
                }
            }
        }
        else
        {
            // For other host types, the index counts every volume in order, so "v2" is the third
            // logical volume.
            selectedLogicalVolume =
                manager.GetLogicalVolumes().Select((x, i) => new { volume = x, name = string.Format("v{0}", i) })
                    .FirstOrDefault(x => x.name.Equals(_vmDescription)).volume;
        }

        Stream stream;
        if (selectedLogicalVolume != null && selectedLogicalVolume.IsEncrypted)
        {
            Logger.a(StringTable.GetString450());
            var encriptionInfo = selectedLogicalVolume.EncryptedVolumeInfo;
            var password = Plan.BitLockerPassword;
            // An encrypted volume with no BitLocker password in the plan throws
            // PasswordNotSpecifiedException.
            if (password == null)
                throw new TorbeRo.Backup.Engine.BackupBrowser.SuperBrowserEnvironment.PasswordNotSpecifiedException(TorbeRo.Backup.Engine.BackupBrowser.SuperBrowserEnvironment.PasswordTypes.Simple);

            switch (password.Type)
            {
                case BitlockerPasswordType.UserPassword:
                    encriptionInfo.DecryptByPassword(password.Value);
                    break;

                case BitlockerPasswordType.RecoveryPassword:
                    encriptionInfo.DecryptByRecoveryPassword(password.Value);
                    break;
                case BitlockerPasswordType.PasswordFile:
                    // A key file that does not exist is logged with the volume identity and throws
                    // FileNotFoundException carrying that path.
                    if (!File.Exists(password.Value))
                    {
                        Logger.b(StringTable.GetString452() + selectedLogicalVolume.Identity);
                        throw new FileNotFoundException(StringTable.LookupString986(), password.Value);
                    }
                    encriptionInfo.DecryptByKeyFile(password.Value);
                    break;
                case BitlockerPasswordType.NoUserKey:
                    encriptionInfo.DecryptByCleanKey();
                    break;


                // For any other password type, the method saves PasswordRequired and returns
                // without restoring anything.
                default:
                    Logger.b(StringTable.GetString452() + selectedLogicalVolume.Identity);
                    ((CopyStatus)((BackupEngine)this).GetPlanStatus()).Save(ExecutionStatus.PasswordRequired);
                    return;
            }

            stream = selectedLogicalVolume.Open();
        }
        else
        {
            // If no volume matched the description, the method throws, with the description as the
            // missing name.
            if (selectedLogicalVolume == null)
                throw new FileNotFoundException(_vmDescription);

            stream = selectedLogicalVolume.Open();
        }
        // Only the first detected file system is used. Finding none throws
        // DiskImageFatalException.
        var filesystems = FileSystemManager.DetectDefaultFileSystems(stream, false);
        if (filesystems.Length == 0)
        {
            throw new DiskImageFatalException(string.Format(StringTable.LookupString987(), _vmDescription));
        }
        var fileSystem = filesystems[0].Open(stream);
        // On NTFS, hidden and system files are made visible so that items pointing at them can be
        // found.
        var ntfsOptions = fileSystem.Options as NtfsOptions;
        if (ntfsOptions != null)
        {
            ntfsOptions.HideHiddenFiles = false;
            ntfsOptions.HideSystemFiles = false;
        }
        // RestorePath gets the path without the first two segments. For example,
        // a\v0\Windows\x.txt becomes Windows\x.txt inside the volume.
        foreach (var item in Plan.Items)
        {
            RestorePath(fileSystem, string.Join("\\", item.Split('\\').Skip(2)), new TorbeRo.Backup.Engine.Plan.PlanItem(item));
        }


        ((BackupEngine)this).GetPlanStatus().TotalScannedFileCount = base.GetRestoreBudget().Count;

        ((CopyStatus)((BackupEngine)this).GetPlanStatus()).Description = StringTable.GetString455();

        ((CopyStatus)((BackupEngine)this).GetPlanStatus()).Save(ExecutionStatus.IndexRestore);
        GetPendingBytes();

        ((CopyStatus)((BackupEngine)this).GetPlanStatus()).Save(ExecutionStatus.VMRestoreFinish);
    }

    protected override BackupObjectTypes GetBackupObjectType()
    {
        return BackupObjectTypes.VirtualMachine;
    }

    /// <summary>
    /// Returns source and description joined by a semicolon, for example "a;v0".
    /// </summary>
    protected override string ShouldSendInstantNotification()
    {
        return string.Join(";", _vmSource, _vmDescription);
    }

    /// <summary>
    /// An archive plan on Hyper-V uses SnapshotRestoreSource, and an archive plan on VMware uses
    /// ArchiveRestoreSource. Every other case uses VMBackupFileProvider over the connection,
    /// limited by DiskRestoreLimit.
    /// </summary>
    private IFileBrowser GetRestoreAlgorithm()
    {
        if (Plan.IsArchive)
        {
            if (Plan.HostType == StorageType.HyperV)
            {
                return new SnapshotRestoreSource(((RestoreRunner)this).ToWebActionInfo((string)null), Plan, CancelHandle, false, GetAvailableRestore(), IsIncremental());
            }
            if (Plan.HostType == StorageType.VMWare)
            {
                return new ArchiveRestoreSource(((RestoreRunner)this).ToWebActionInfo((string)null), Plan, CancelHandle, false, GetAvailableRestore(), IsIncremental());
            }
        }

        return new VMBackupFileProvider(Connection(), Plan, CancelHandle, false, new DiskRestoreLimit(GetAvailableRestore(), ((BackupEngine)this).GetRestoreBudget()));
    }

    /// <summary>
    /// Sets the line to 100, task type and processing status, with a format chosen by whether the
    /// host is VMware.
    /// </summary>
    private void GetProgressLine(CopyProgressLine line)
    {
        ((IProgressLine)line).A(100);
        ((IProgressLine)line).CYr = ProgressLineType.Task;
        ((IProgressLine)line).A(ProgressLineStatus.Processing);
        ((IProgressLine)line).CYq = Plan.HostType == StorageType.VMWare ? ProgressLineFormat.CwY : ProgressLineFormat.CwZ;
    }

    /// <summary>
    /// A null name is false. Otherwise the name is compared with the source path, ignoring case.
    /// </summary>
    private bool IsSuitableSystem(string x)
    {
        return x != null && x.Equals(_vmSource, StringComparison.CurrentCultureIgnoreCase);
    }
}
