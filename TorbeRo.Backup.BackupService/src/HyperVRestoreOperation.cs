/*
 * Restores Hyper-V virtual machines from a backup plan, either from a catalog-indexed backup or
 * from an archive-format backup. With import disabled, each plan machine's files are written under
 * the local restore path. With import enabled, a new Hyper-V session is opened for each machine,
 * and the next restorable machine is chosen by checking live Hyper-V state; after its files are
 * written it is imported and can be added to a cluster. Every machine goes through
 * RestoreVmFromHistory, which catches its failure and counts attempts and errors; the report and
 * notification methods derive their success and failure figures from those counts. The catalog
 * opened in RunBackup must exist before FindVm, and files queued on Restorer are written only when
 * RestoreFinish runs.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Management;
using System.Threading;
using App.Strings;
using DiscUtils;
using TorbeRo.Backup.BackupService;
using TorbeRo.Backup.BackupService.Properties;
using TorbeRo.Backup.DiskImage.blocklevel;
using TorbeRo.Backup.Engine;
using TorbeRo.Backup.Engine.BackupBrowser.ProgressLines;
using TorbeRo.Backup.Engine.BackupBrowser.VM;
using TorbeRo.Backup.Engine.Cloud.Connection;
using TorbeRo.Backup.Engine.DBUtils.Archive;
using TorbeRo.Backup.Engine.DiskImage;
using TorbeRo.Backup.Engine.Exceptions;
using TorbeRo.Backup.Engine.Exceptions.VM;
using TorbeRo.Backup.Engine.Plan.VM;
using TorbeRo.Backup.Engine.Status;
using TorbeRo.Backup.Engine.Status.Error.Restore;
using TorbeRo.Backup.Engine.Utils;
using TorbeRo.Backup.Engine.Utils.Report;
using TorbeRo.Backup.Engine.VM;
using TorbeRo.Client.Archiving.JsonSyntax;

/// <summary>
/// Runs a Hyper-V restore plan on top of RestoreRunner. A failure inside one machine's restore is
/// recorded and the run moves on to the next machine. Checks made before the loop, such as VM
/// support on encrypted storage or a running cluster, throw out of RunBackup.
/// </summary>
internal class HyperVRestoreOperation : RestoreRunner
{
    /// <summary>
    /// The same plan object passed to the base constructor, kept here with its concrete type so
    /// plan-specific members are available.
    /// </summary>
    private RestoreVirtualMachinesHyperVPlan m_plan;
    /// <summary>
    /// Catalog opened in RunBackup. FindVm reads from it, so a catalog-based restore depends on
    /// RunBackup having created it first.
    /// </summary>
    private BackupCatalog2 m_db;
    /// <summary>
    /// Number of plan machines found restorable on the first import pass. Zero means it has not
    /// been computed yet. It is used only for logging.
    /// </summary>
    private int m_vmsCount;
    /// <summary>
    /// Counts every machine whose restore threw. The success counts in the report and in the
    /// notifications are the number of attempted machines minus this value.
    /// </summary>
    private int m_vmsErrorsCount;
    /// <summary>
    /// Counts every machine whose restore was attempted.
    /// </summary>
    private int m_vmsAttemptedCount;
    private Exception m_backupBrowserException;
    /// <summary>
    /// Set when any machine fails with DecryptionFailedException. ResolveErrors turns it into a
    /// single invalid-password error, so such machines do not produce one error each.
    /// </summary>
    private bool m_isInvalidEncryptionPasswordError = false;
    /// <summary>
    /// Whether the import registers the machine in Hyper-V. It is reset for each machine from the
    /// overwrite setting and cleared when a renamed restore's original machine still exists on the
    /// host.
    /// </summary>
    private bool m_importVmShouldRegister;

    private string m_exportedVHDDir = String.Empty;
    /// <summary>
    /// Streams disposed and cleared after each machine's files have been restored.
    /// </summary>
    private readonly List<Stream> m_srcStreams = new List<Stream>();

    public HyperVRestoreOperation(RestoreVirtualMachinesHyperVPlan restoreVirtualMachinesHyperVPlan)
        : base(restoreVirtualMachinesHyperVPlan)
    {
        // Stores the plan status as Idle when the operation is created, before RunBackup changes
        // it.
        m_plan = restoreVirtualMachinesHyperVPlan;
        ((CopyStatus)((BackupEngine)this).GetPlanStatus()).Save(ExecutionStatus.Idle);
    }

    /// <summary>
    /// Counts the plan machines that GetRestoredVm considers restorable right now. Each non-null
    /// call adds one new name to the shared list, so the loop ends after at most one call per
    /// distinct plan machine plus a final null. Each call queries the Hyper-V machine list again
    /// and can set NewHostName as a side effect.
    /// </summary>
    private int GetVmsCountFromHyperV(IBackupTask hyperVVmList)
    {
        var restoredVmNames = new List<string>();
        while (true)
        {
            var tempHyperVVm = GetRestoredVm(hyperVVmList, restoredVmNames);
            if (tempHyperVVm == null)
                break;
        }

        return restoredVmNames.Count;
    }

    private BackupVirtualMachinesPlan VirtualMachinesPlan
    {
        get
        {
            return (BackupVirtualMachinesPlan)Plan();
        }
    }

    /// <summary>
    /// Returns the first plan machine that is not yet in restoredVmNames and may be restored now,
    /// and adds its name to the list. The list is keyed by the original VMName, while the Hyper-V
    /// lookup matches on the target NewVMName.
    /// </summary>
    private RestoredVirtualMachine GetRestoredVm(IBackupTask hyperVVmList, List<string> restoredVmNames)
    {
        foreach (var vmInList in ((IRestorePlanView)m_plan).GetVirtualMachines())
        {
            // Reads the current machine list from Hyper-V on every iteration, so the decision
            // reflects live state, including machines restored earlier in this run.
            var tempHyperVVm = ((BackupJob)hyperVVmList).GetVirtualMachines(cancelState, m_plan.RestoreToCluster).Find(hvm => hvm.GetName() == vmInList.NewVMName);

            // A machine is skipped only if a machine with the target name is running, the restore
            // behavior is neither Off nor BackupVM, and overwrite is off. Example: target running,
            // overwrite false, behavior neither Off nor BackupVM gives false. Such a machine is
            // never added to the list, so it is neither attempted nor counted as a failure.
            bool canRestore = tempHyperVVm == null
                || tempHyperVVm.GetPowerState() != VMPowerStates.Running
                || ((IRestorePlanView)m_plan).GetRestoreBehavior() == VMRestoreBehavior.Off
                || ((IRestorePlanView)m_plan).GetRestoreBehavior() == VMRestoreBehavior.BackupVM
                || ((IRestorePlanView)m_plan).GetOverwriteExisting();

            if (canRestore && !restoredVmNames.Contains(vmInList.VMName))
            {
                // In a cluster restore, the node that currently hosts the existing machine is
                // recorded. RestoreItemFromVmWithHyperVConfigurationFile later points its Hyper-V
                // session at that node.
                if (m_plan.RestoreToCluster && tempHyperVVm != null)
                {
                    vmInList.NewHostName = ((HyperVVmHost)(object)tempHyperVVm).GetNodeName();
                }
                restoredVmNames.Add(vmInList.VMName);
                return vmInList;
            }
        }
        // Null means every remaining plan machine is either already picked or blocked. Both
        // callers stop looping on it.
        return null;
    }

    /// <summary>
    /// Marks the connect step complete, checks that the storage supports VM restore, opens the
    /// catalog, and then restores machines. Without import, every plan machine is restored with no
    /// Hyper-V session. With import, machines are restored one at a time until none is left.
    /// </summary>
    protected override void RunBackup()
    {
        planStatus.ProgressLines.Update<CopyProgressLine>(ProgressLineIds.Connect, m_execCacheUnit =>
                {
                    ((IProgressLine)m_execCacheUnit).SetProgress(100);
                    ((IProgressLine)m_execCacheUnit).Type = ProgressLineType.EndProgress;
                    ((IProgressLine)m_execCacheUnit).SetStatus(ProgressLineStatus.Completed);
                    ((IProgressLine)m_execCacheUnit).Operation = ProgressLineFormat.Connecting;
                });
        // Encrypted storage must report VM support. Under the software gateway flag the connection
        // is read through an SGConnectionWrapper; otherwise it is cast directly.
        if (ClusterChecker.IsEncrypted(Connection2))
        {
            if (FeatureFlags.IsSoftwareGateway() && !((DedupConnection)new SGConnectionWrapper((SGConnection)(object)Connection2)).IsSupportVM
                || !FeatureFlags.IsSoftwareGateway() && !((DedupConnection)(object)Connection2).IsSupportVM)
            {
                throw new NotSupportedException(StringTable.GetString679());
            }
        }

        StartTimers();
        GetPlanStatus();
        Logger.Info(StringTable.LookupString943());

        // The second argument is true unless the connection is restore-only.
        m_db = DataStoreFactory.CreateDataStore(Connection2, !Connection2.IsRestoreOnly, false);

        // Shared across all import loop passes, so each machine is picked at most once and the
        // loop ends.
        var vmsList = new List<string>();

        if (!m_plan.ImportVm)
        {
            foreach (var vm in ((IRestorePlanView)m_plan).GetVirtualMachines())
            {
                Logger.Info(StringTable.LookupString944(), vm.NewVMName);
                // A null job is passed. Every Hyper-V call in the per-machine path sits behind an
                // ImportVm check, so none is reached here.
                RestoreVmFromHistory(null, vm, ((IRestorePlanView)m_plan).GetLocalRestorePath());
            }
        }
        else
        {
            // Before the loop, a separate session in cluster mode confirms that the cluster is
            // running; otherwise the whole run fails with ApplicationException.
            if (m_plan.RestoreToCluster)
            {
                var checkClusterInfo = new HyperVSessionBuilder();
                var tmpOptions = (HyperVConnectionOptions)((ConnectionBase)checkClusterInfo).GetOptions();
                tmpOptions.SetRestoreInCluster(true);
                using (IBackupTask hyperVActionUnit = ((ConnectionBase)checkClusterInfo).CreateInstance(tmpOptions))
                {
                    if (!((BackupJob)hyperVActionUnit).IsClusterRunning())
                        throw new ApplicationException(StringTable.LookupString945());
                }
            }
            // A fresh session is built and disposed for each machine, so every pass sees current
            // Hyper-V state.
            while (true)
            {
                var hyperVClusterInfo = new HyperVSessionBuilder();
                var hyperOptions = (HyperVConnectionOptions)((ConnectionBase)hyperVClusterInfo).GetOptions();
                hyperOptions.SetServerName(((IRestorePlanView)m_plan).GetServerName());
                hyperOptions.SetRestoreInCluster(m_plan.RestoreToCluster);

                using (var hyperVActionUnit = (BackupJob)((ConnectionBase)hyperVClusterInfo).CreateInstance(hyperOptions))
                {
                    // Cluster restores apply the plan's domain and user to the session options
                    // before they are used.
                    if (m_plan.RestoreToCluster)
                    {
                        var clusterHyperVOptions = (HyperVConnectionOptions)((ConnectionBase)hyperVClusterInfo).GetOptions();
                        clusterHyperVOptions.SetDomainName(((IRestorePlanView)m_plan).GetDomainName());
                        clusterHyperVOptions.SetUserName(((IRestorePlanView)m_plan).GetUserName());
                        clusterHyperVOptions.SetRestoreInCluster(true);
                        hyperVActionUnit.SetOptions(clusterHyperVOptions);
                    }
                    if (m_vmsCount == 0)
                    {
                        // Counted only on the first pass. The count is used only for logging and
                        // does not limit the loop.
                        m_vmsCount = GetVmsCountFromHyperV(hyperVActionUnit);
                        Logger.Info(StringTable.LookupString946(), m_vmsCount);
                    }
                    var vm = GetRestoredVm(hyperVActionUnit, vmsList);
                    if (vm == null)
                    {
                        Logger.Info(StringTable.GetString736());
                        break;
                    }
                    Logger.Info(StringTable.LookupString947());

                    // For on-premises storage, the backup share is connected again before each
                    // machine's restore.
                    if (ClusterChecker.IsOnPremises(Connection2))
                    {
                        EngineSettings.Instance.FindShareAndConnect(Connection2.GetRootFolderPath(false));
                    }

                    Logger.Info(StringTable.LookupString944(), vm.NewVMName);
                    RestoreVmFromHistory(hyperVActionUnit, vm, ((IRestorePlanView)m_plan).GetLocalRestorePath());
                }
            }

        }

    }

    /// <summary>
    /// Counts the attempt before the try, so a machine that fails is counted both as attempted and
    /// as an error. The report's success figure is attempted minus errors.
    /// </summary>
    private void RestoreVmFromHistory(BackupJob vmList, RestoredVirtualMachine vm, String localHistoryPath)
    {
        m_vmsAttemptedCount++;
        try
        {
            var restoreLocalOptions = EngineConfiguration.GetInstance().GetSettings().AdvancedOptions;
            // The plan's password is written into the global advanced options before the restore
            // reads encrypted data.
            restoreLocalOptions.DecryptionPassword = this.m_plan.EncryptionPassword;
            RestoreItemFromVmWithHyperVConfigurationFile(vmList, vm, localHistoryPath);
        }
        catch (Exception ex)
        {
            Logger.Error(string.Format(StringTable.GetString738(), vm.NewVMName), ex);
            // Adds a per-machine report record with zero size that carries the exception message.
            ReportWriter2.InsertRecord(new Record(Connection2, ex.Message, OperationTypes.Restore, string.Format(StringTable.GetVmPlanErrorFormat(), Environment.MachineName, vm.NewVMName), 0L, Plan().ID, DateTime.UtcNow, 0));
            m_vmsErrorsCount++;

            // Decryption failures are only flagged here and reported once by ResolveErrors. Every
            // other exception becomes a separate plan error.
            if (ex is DecryptionFailedException)
            {
                m_isInvalidEncryptionPasswordError = true;
            }
            else
            {
                GetErrorCreator().CreateError(ex, Plan());
            }
        }
    }

    /// <summary>
    /// Adds the invalid-password error before the base resolution runs, so it is handled together
    /// with the other collected errors.
    /// </summary>
    protected override void ResolveErrors()
    {
        if (m_isInvalidEncryptionPasswordError)
        {
            GetErrorCollector().AddError(RestoreErrorInvalidPassword.GetInstance());
        }
        base.ResolveErrors();
    }

    /// <summary>
    /// Looks the machine up in the catalog by host, then by original VM name, then by the plan's
    /// point in time. Any missing level throws. A missing point in time throws
    /// BackupMachineNotFoundException, so it can be told apart from the generic exceptions.
    /// </summary>
    private VMBackupPoint FindVm(RestoredVirtualMachine vm)
    {
        BackupHostEntry searchHost = m_db.FindHost(vm.HostName);
        if (searchHost == null)
        {
            throw new Exception(string.Format(StringTable.LookupString751(), vm.HostName));
        }

        BackupVMEntry searchVm = searchHost.FindVm(vm.VMName);
        if (searchVm == null)
        {
            throw new Exception(string.Format(StringTable.LookupString752(), vm.VMName));
        }

        VMBackupPoint searchVmPointInTime = searchVm.Find(m_plan.PointInTime);
        if (searchVmPointInTime == null)
        {
            throw new BackupMachineNotFoundException(
                string.Format(StringTable.LookupString753(), vm.VMName));
        }
        return searchVmPointInTime;
    }

    /// <summary>
    /// Reads Hyper-V metadata from the backup point. It throws when the metadata or its snapshot
    /// list is null, because later steps rely on both.
    /// </summary>
    private HyperVBackupData GetHyperVBackupDataFromStorage(VMBackupPoint searchVmPointInTime, RestoredVirtualMachine vm)
    {
        HyperVBackupData hyperVBackupData = searchVmPointInTime.GetMetaData<HyperVBackupData>();

        if (hyperVBackupData == null)
        {
            throw new Exception(StringTable.LookupString948());
        }

        if (hyperVBackupData.Snapshots == null)
        {
            throw new DiskImageFatalException(StringTable.LookupString949());
        }
        return hyperVBackupData;
    }

    /// <summary>
    /// Looks up the target machine by its new name. A lookup exception is logged and turned into a
    /// null result.
    /// </summary>
    private ManagementObject HyperVGetVmWithName(BackupJob hyperVVmList, RestoredVirtualMachine vm)
    {
        ManagementObject hyperVVM = null;

        try
        {
            hyperVVM = hyperVVmList.FindVMByName(vm.NewVMName);
        }
        catch (Exception)
        {
            Logger.Info(StringTable.LookupString950(), vm.NewVMName);
        }
        return hyperVVM;
    }

    private void ClearDir(string dir)
    {
        if (FileOps.DirectoryExists(dir))
        {
            // Up to 10 attempts with 500 ms between failures, roughly five seconds at most. If
            // every attempt fails, the method returns without an error.
            for (int i = 0; i < 10; i++)
            {
                try
                {
                    FileOps.DeleteDirectory(dir);
                }
                catch (Exception)
                {
                    Thread.Sleep(500); // wait, maybe file is still busy
                    continue;
                }
                break;
            }
        }
    }

    /// <summary>
    /// Clears the way for restoring over an existing machine: removes it from Hyper-V (and its
    /// cluster role in cluster restores), then deletes its configuration and disk locations. The
    /// paths are collected first because they are read from the existing machine, which DeleteVm
    /// removes.
    /// </summary>
    private void ValidateFileAccessibility(BackupJob vmList, RestoredVirtualMachine vm, HyperVVmHost hyperVVm, HyperVVmImporter options)
    {
        List<string> configurationFiles = options.GetConfigurationFiles(hyperVVm);
        HashSet<string> vmFolders = options.GetVmFolders(hyperVVm);
        options.CollectDiskFolders(vmFolders, hyperVVm);

        vmList.DeleteVm(vm.NewVMName);
        if (m_plan.RestoreToCluster)
        {
            vmList.RemoveClusterRole(vm.NewVMName);
        }
        foreach (string cfgFile in configurationFiles)
        {
            // Entries that already end in the suffix from LookupString951 are skipped. For every
            // other entry, a sibling path with the same base name and that suffix is cleared, and
            // then the entry itself.
            if (!cfgFile.EndsWith(StringTable.LookupString951(), true, CultureInfo.InvariantCulture))
            {
                string lckFile = PathHelper.Combine(PathHelper.GetDirectoryName(cfgFile), PathHelper.GetFileNameWithoutExtension(cfgFile) + StringTable.LookupString951());
                this.ClearDir(lckFile);
                this.ClearDir(cfgFile);
            }
        }
        foreach (string cfgFile in vmFolders)
        {
            this.ClearDir(cfgFile);
        }
    }

    /// <summary>
    /// Applies only when not restoring to the original location and the machine's folder already
    /// exists. With overwrite, the folder is deleted with up to 10 attempts 500 ms apart, and a
    /// final failure is silent. Without overwrite, the restore throws.
    /// </summary>
    private void ValidateVmExistence(RestoredVirtualMachine vm, string localHistoryPath)
    {
        if (!m_plan.RestoreToOriginalLocation && ArchivePathHelper.DirectoryExists(localHistoryPath))
        {
            if (((IRestorePlanView)m_plan).GetOverwriteExisting())
            {
                for (int i = 0; i < 10; i++)
                {
                    try
                    {
                        ArchivePathHelper.DeleteDirectory(localHistoryPath, true);
                    }
                    catch (Exception)
                    {
                        Thread.Sleep(500);
                        continue;
                    }
                    break;
                }
            }
            else
            {
                throw new VmExistInLocalDestinationException(vm.NewVMName, localHistoryPath);
            }
        }
    }

    /// <summary>
    /// For single-file backups whose stored path has no snapshot part, the file name of the full
    /// stored path is used instead. Every other case returns the snapshot path unchanged.
    /// </summary>
    private string ResolveSnapshotPath(string snapshotPath, HyperVBackupData hyperVBackupData, string baseFolderPath)
    {
        if (hyperVBackupData.SnapshotType == BackupSnapshotType.Onefile && string.IsNullOrEmpty(snapshotPath))
        {
            return PathHelper.GetFileName(baseFolderPath);
        }
        return snapshotPath;
    }

    /// <summary>
    /// Chooses the folder a restored file goes to, below baseFolderPath. Null means the file is
    /// skipped.
    /// </summary>
    private string ResolveTargetPath(HyperVBackupData hyperVBackupData, string snapshotPath, string baseFolderPath, string fileName)
    {
        string targetPathToCheck = null;
        if (hyperVBackupData.SnapshotType == BackupSnapshotType.Onefile)
        {
            // When importing, the disk keeps the last segment of its stored name; otherwise a
            // fixed default name is used.
            var vhdName = m_plan.ImportVm ? fileName.Split(Path.DirectorySeparatorChar).Last() : StringTable.GetDefaultFileName();
            // For single-file backups only VHD files, or any file during an import, get a target;
            // other files return null and are not restored.
            if (FileNameHelper.HasVhd(snapshotPath) || m_plan.ImportVm)
            {
                targetPathToCheck = PathHelper.Combine(baseFolderPath, vhdName);
            }
            else
            {
                return null;
            }
        }
        else
        {
            var vhdSubFolder = baseFolderPath;
            // The subfolder is chosen in order: differencing disk with VHDD, then VHD, then VHDX,
            // then a default. VHDX files also get a folder named after the file without its
            // extension, under one of two parents depending on whether the name contains the
            // LookupString954 text.
            if (FileNameHelper.IsDiffDisk(hyperVBackupData, snapshotPath, fileName) && FileNameHelper.IsVhdd(snapshotPath))
            {
                vhdSubFolder = StringTable.LookupString952();
            }
            else if (FileNameHelper.HasVhd(snapshotPath))
            {
                vhdSubFolder = StringTable.LookupString953();
            }
            else if (FileNameHelper.HasVhdx(snapshotPath))
            {
                if (fileName.IndexOf(StringTable.LookupString954(), StringComparison.CurrentCultureIgnoreCase) >= 0)
                {
                    vhdSubFolder = PathHelper.Combine(StringTable.LookupString954(), PathHelper.GetFileNameWithoutExtension(fileName));
                }
                else
                {
                    vhdSubFolder = PathHelper.Combine(StringTable.LookupString952(), PathHelper.GetFileNameWithoutExtension(fileName));
                }
            }
            else
            {
                vhdSubFolder = StringTable.LookupString954();
            }
            targetPathToCheck = PathHelper.Combine(baseFolderPath, vhdSubFolder);
        }
        return targetPathToCheck;
    }

    /// <summary>
    /// Like ResolveTargetPath, but the folders come from VMDestinationPaths filled in by
    /// PrepareDestination, so files land where the existing machine expects them. baseFolderPath is
    /// not used. Null again means skip.
    /// </summary>
    private string ResolveRedirectedTargetPath(HyperVBackupData hyperVBackupData, string snapshotPath, string baseFolderPath, string fileName, VMDestinationPaths oneFileDiskBackupBasePaths)
    {
        string targetPath = null;
        if (hyperVBackupData.SnapshotType == BackupSnapshotType.Onefile)
        {
            if (FileNameHelper.HasVhd(snapshotPath) || m_plan.ImportVm)
            {
                targetPath = FileNameHelper.HasVhd(snapshotPath)
                                 ? oneFileDiskBackupBasePaths.VhdFolder
                                 : PathHelper.Combine(oneFileDiskBackupBasePaths.VmFolder, StringTable.LookupString952());
            }
            else
            {
                return null;
            }
        }
        else
        {
            if (FileNameHelper.IsDiffDisk(hyperVBackupData, snapshotPath, fileName) && FileNameHelper.IsVhdd(snapshotPath))
            {
                targetPath = PathHelper.Combine(oneFileDiskBackupBasePaths.VmFolder, StringTable.LookupString952());
            }
            else
            {
                targetPath = FileNameHelper.HasVhd(snapshotPath) ? oneFileDiskBackupBasePaths.VhdFolder : PathHelper.Combine(oneFileDiskBackupBasePaths.DataFolder, StringTable.LookupString954());
            }
        }
        return targetPath;
    }

    /// <summary>
    /// For archive backups restored to the original location: restores every non-VHD file into the
    /// importer's restore path, then lets PrepareDestination fill the destination paths and return
    /// the Hyper-V object. Disks are restored later by RestoreFilesFromArchive.
    /// </summary>
    private ManagementObject MakeFilesRedirect(HyperVVmImporter options, HyperVBackupData hyperVBackupData, BackupJob vmList, RestoredVirtualMachine vm, VMDestinationPaths oneFileDiskBackupBasePaths)
    {
        BackupServiceProvider autoArchive = ToWebActionInfo<BackupServiceProvider>((string)null);
        ArchiveFormatVersion archiveFormatVersion = ((ArchiveContext)autoArchive).GetFormatVersion();
        var archiveDb = new ArchiveDatabaseReader(BackupJob, false);
        string currentDbIdentity = ArchiveNameHelper.GetIdentity(((ArchiveContext)autoArchive).GetGenerationInfo().GetCurrentGeneration().GetId());
        List<Tuple<ArchiveFile, string>> filesToReindex = new List<Tuple<ArchiveFile, string>>();
        List<Tuple<ArchiveFileEntry, string>> filesToPartialRestore = new List<Tuple<ArchiveFileEntry, string>>();
        DBGeneration generation = ((ArchiveContext)autoArchive).GetGenerationInfo().GetDbGeneration();
        // The destination paths are cleared so that the values read later come only from
        // PrepareDestination.
        oneFileDiskBackupBasePaths.VmFolder = null;
        oneFileDiskBackupBasePaths.DataFolder = null;
        oneFileDiskBackupBasePaths.VhdFolder = null;
        oneFileDiskBackupBasePaths.SnapshotFolder = null;
        oneFileDiskBackupBasePaths.ConfigFolder = null;
        string vmRestorePath = options.GetRestorePath();
        Logger.Info(StringTable.LookupString955(), vmRestorePath);
        foreach (ArchiveEntry file in FindAllFilesInArchive(vm))
        {
            string targetFileName;
            string fileName = BackupPathParser.GetItemPathAndTargetSnapshotPair(((ArchiveSizeInfo)file).GetName(), out targetFileName);
            // Entries whose path part equals the item marker are not machine files and are
            // skipped.
            if (string.Compare(fileName, BackupPathParser.ItemMarker(), StringComparison.OrdinalIgnoreCase) != 0)
            {
                fileName = this.ResolveSnapshotPath(fileName, hyperVBackupData, ((ArchiveSizeInfo)file).GetName());
                if (!FileNameHelper.HasVhd(fileName))
                {
                    string targetPath = ResolveTargetPath(hyperVBackupData, fileName, vmRestorePath, targetFileName);
                    if (targetPath != null)
                    {
                        new DiskImageReader(((ArchiveSizeInfo)file).HistoryPath, base.ToWebActionInfo((string)null), AccessMode.Read, cancelState, GetAvailableRestore(), IsIncremental());
                        var sectionToRestore = new Tuple<ArchiveFileEntry, string>(file.GetVersion(this.RestorePlan.PointInTimeUTC, file.GetSectionsVersion()), PathHelper.Combine(targetPath, fileName));
                        filesToPartialRestore.Add(sectionToRestore);
                    }
                }
            }
        }
        // Queued files are handed to an ArchiveRestoreTask only for format version 3 or later. The
        // restore budget and limit become long.MaxValue when there are no storage limits.
        if ((int)archiveFormatVersion >= 3)
        {
            var restoreTask = new ArchiveRestoreTask(((BackupEngine)this).GetPlanStatus(), archiveDb, this.RestorePlan.EncryptionPassword, currentDbIdentity,
                                                     filesToPartialRestore, filesToReindex, new ArchiveFileInfo((BackupSession)archiveDb), generation,
                                                     StorageLimits != null ? ((BackupEngine)this).GetRestoreBudget() : long.MaxValue,
                                                     StorageLimits != null ? StorageLimits.RestoreLimit : long.MaxValue);
            this.Restorer.AddTask(restoreTask);
        }
        // Runs the queued work before PrepareDestination, which needs the restored files.
        this.Restorer.RestoreFinish();
        var vmCancelState = new BackupCancelState(vmList, cancelState);
        ManagementObject hyperVVM = options.PrepareDestination(vmRestorePath, vmCancelState, hyperVBackupData.MachineName, oneFileDiskBackupBasePaths, hyperVBackupData, m_plan.RestoreToCluster);
        // Sets the plan's password in the global options again after the restore.
        EngineConfiguration.GetInstance().GetSettings().AdvancedOptions.DecryptionPassword = m_plan.EncryptionPassword;
        return hyperVVM;
    }

    /// <summary>
    /// Catalog-based counterpart of MakeFilesRedirect. Every file of the backup point must have an
    /// index entry and a section at its modification time, otherwise the method throws. Non-VHD
    /// files are restored into the importer's path before PrepareDestination runs.
    /// </summary>
    private ManagementObject MakeHistoryInfoRedirect(HyperVVmImporter options, HyperVBackupData hyperVBackupData, BackupJob vmList, RestoredVirtualMachine vm, VMDestinationPaths oneFileDiskBackupBasePaths)
    {
        VMBackupPoint historyInfoToRedirect = FindVm(vm);

        oneFileDiskBackupBasePaths.VmFolder = null;
        oneFileDiskBackupBasePaths.DataFolder = null;
        oneFileDiskBackupBasePaths.VhdFolder = null;
        oneFileDiskBackupBasePaths.SnapshotFolder = null;
        oneFileDiskBackupBasePaths.ConfigFolder = null;

        string vmRestorePath = options.GetRestorePath();
        Logger.Info(StringTable.LookupString955(), vmRestorePath);

        foreach (VMFile vmFile in historyInfoToRedirect.GetFiles())
        {
            BackupMetadataIndex fileDb = BackupJob.FindItem(vmFile.HistoryPath);
            if (fileDb == null)
            {
                throw new Exception(string.Format(StringTable.LookupString956(), vmFile.HistoryPath, vmFile.DateModifiedUTC));
            }

            ArchiveFileInfo section = fileDb.FindSection(vmFile.DateModifiedUTC);
            if (section == null)
            {
                throw new Exception(string.Format(StringTable.LookupString957(), vmFile.HistoryPath, vmFile.DateModifiedUTC));
            }

            string targetFileName;
            string fileName = BackupPathParser.GetItemPathAndTargetSnapshotPair(vmFile.HistoryPath, out targetFileName);
            if (string.Compare(fileName, BackupPathParser.ItemMarker(), StringComparison.OrdinalIgnoreCase) != 0)
            {
                fileName = this.ResolveSnapshotPath(fileName, hyperVBackupData, ((ArchiveSizeInfo)fileDb).HistoryPath);

                if (!FileNameHelper.HasVhd(fileName))
                {
                    string targetPath = ResolveTargetPath(hyperVBackupData, fileName, vmRestorePath, targetFileName);
                    if (targetPath != null)
                    {
                        this.Restorer.AddFile(section, targetPath, fileName);
                    }
                }
            }
        }

        this.Restorer.RestoreFinish();

        var vmCancelState = new BackupCancelState(vmList, cancelState);
        ManagementObject hyperVVM = options.PrepareDestination(vmRestorePath, vmCancelState, vm.NewVMName, oneFileDiskBackupBasePaths, hyperVBackupData, false);
        EngineConfiguration.GetInstance().GetSettings().AdvancedOptions.DecryptionPassword = m_plan.EncryptionPassword;
        return hyperVVM;
    }

    private string ValidVMFolderName(string vmName)
    {
        // Replaces every occurrence of the GetString574 text in the machine name so the name can
        // be used as a folder name.
        return vmName.Replace(StringTable.GetString574(), StringTable.GetFolderNameReplacement());
    }

    /// <summary>
    /// Return true if there are enough space on drive to validate restore capability
    /// </summary>
    /// <param name="restorePath">Drive and/or path local machine</param>
    /// <returns>True if there are enough space on drive</returns>
    private bool HasVmConfigSpaceOnRestoreDrive(string restorePath)
    {
        if (!ArchivePathHelper.DirectoryExists(restorePath))
            return false;

        // The drive is checked only through its free space. Any nonzero value of available bytes
        // passes.
        var driveInfo = new DriveInfo(restorePath);
        return driveInfo.AvailableFreeSpace != 0;
    }

    /// <summary>
    /// Checks the drive root of each path and throws VmDestinationLocationIsInvalidException for
    /// the first drive that does not exist or has no free space.
    /// </summary>
    private void CheckVmRestorePath(string vmName, params string[] restorePaths)
    {
        foreach (var restorePath in restorePaths)
        {
            var drive = PathHelper.GetPathRoot(restorePath);
            if (!HasVmConfigSpaceOnRestoreDrive(drive))
                throw new VmDestinationLocationIsInvalidException(vmName, drive);
        }
    }

    /// <summary>
    /// Prepares the Hyper-V side of an import. An existing machine with the target name is replaced
    /// or causes a throw. For restores to the original location, configuration files are restored
    /// and the existing Hyper-V object is returned; otherwise the result is null.
    /// </summary>
    private ManagementObject GetVmWithNameFromHyperVhAndCheckHyperVPaths(BackupJob vmList, RestoredVirtualMachine vm, HyperVBackupData hyperVBackupData, VMDestinationPaths diskBackupBasePaths, String localRestorePath)
    {

        ManagementObject hyperVVMorNull = null;
        var options = new HyperVVmImporter(vmList, false);

        HyperVVmHost existingVm = vmList.FindVm(vm);
        if (existingVm != null)
        {
            // A clustered existing machine is taken out of the cluster when the behavior is Off,
            // overwrite is set, or the restore goes to the original location.
            if (((IRestorePlanView)m_plan).GetRestoreBehavior() == VMRestoreBehavior.Off ||
                ((IRestorePlanView)m_plan).GetOverwriteExisting() ||
                (m_plan.RestoreToOriginalLocation))
            {
                if (vmList.IsVmInCluster(vm.NewVMName))
                {
                    vmList.RemoveFromCluster(vm.NewVMName);
                }
            }

            // Overwrite or the original location allows the existing machine to be deleted along
            // with its files. Otherwise an existing machine of that name stops this machine's
            // restore.
            if (((IRestorePlanView)m_plan).GetOverwriteExisting() ||
               (m_plan.RestoreToOriginalLocation))
            {
                ValidateFileAccessibility(vmList, vm, existingVm, options);
            }
            else
            {
                throw new VmExistInHyperVException(vm.NewVMName, localRestorePath);
            }
        }
        // When restoring under a new name while the original machine still exists, registration is
        // turned off for the import.
        if (!vm.VMName.Equals(vm.NewVMName, StringComparison.OrdinalIgnoreCase) && vmList.VmExists(vm.VMName))
        {
            m_importVmShouldRegister = false;
            Logger.Info(StringTable.LookupString958(), vm.NewVMName);
        }

        if (m_plan.RestoreToOriginalLocation)
        {
            // The redirect fills diskBackupBasePaths, which the logging below and later steps
            // read.
            hyperVVMorNull = Plan().IsArchive
                                 ? MakeFilesRedirect(options, hyperVBackupData, vmList, vm, diskBackupBasePaths)
                                 : MakeHistoryInfoRedirect(options, hyperVBackupData, vmList, vm, diskBackupBasePaths);
            Logger.Info(StringTable.LookupString959(), diskBackupBasePaths.VmFolder);
            Logger.Info(StringTable.LookupString960(), diskBackupBasePaths.SnapshotFolder);
            Logger.Info(StringTable.LookupString961(), diskBackupBasePaths.DataFolder);
            Logger.Info(StringTable.LookupString962(), diskBackupBasePaths.VhdFolder);
            Logger.Info(StringTable.LookupString963(), diskBackupBasePaths.ConfigFolder);
        }

        return hyperVVMorNull;
    }

    private ArchiveFile GetRestorePointFolder(RestoredVirtualMachine vm)
    {
        BackupServiceProvider provider = ToWebActionInfo<BackupServiceProvider>((string)null);
        // Finds the archive folder root/host/VM for the machine. The second argument is false.
        return (ArchiveFile)((ArchiveNode)provider).FindDir(new[] { provider.GetRootFolderName(), vm.HostName, vm.VMName }, false);
    }

    /// <summary>
    /// Collects archive entries from the machine's folder and from two folder levels below it.
    /// Files nested deeper are not collected.
    /// </summary>
    private List<ArchiveEntry> FindAllFilesInArchive(RestoredVirtualMachine vm)
    {
        List<ArchiveEntry> files = new List<ArchiveEntry>();
        var folder = GetRestorePointFolder(vm);
        files.AddRange((IEnumerable<ArchiveEntry>)((ArchiveNode)folder).GetFiles(false));

        foreach (ArchiveFile hostFolder in ((ArchiveNode)folder).GetFolders(false))
        {
            files.AddRange((IEnumerable<ArchiveEntry>)((ArchiveNode)hostFolder).GetFiles(false));

            foreach (ArchiveFile vmFolder in ((ArchiveNode)hostFolder).GetFolders(false))
            {
                files.AddRange((IEnumerable<ArchiveEntry>)((ArchiveNode)vmFolder).GetFiles(false));
            }
        }

        return files;
    }

    /// <summary>
    /// Restores catalog-based files. Each file's index entry and its section at the file's
    /// modification time must exist or the method throws. Targets come from the redirected paths
    /// for original-location restores, otherwise from the local path. Everything is queued on
    /// Restorer and written by RestoreFinish.
    /// </summary>
    private void RestoreFilesDefault(RestoredVirtualMachine vm, HyperVBackupData hyperVBackupData, ManagementObject hyperVVMorNull, string localRestorePath, VMDestinationPaths oneFileDiskBackupBasePaths)
    {
        foreach (VMFile file in this.FindVm(vm).GetFiles())
        {
            BackupMetadataIndex section = BackupJob.FindItem(file.HistoryPath);

            // If the stored path is not found and contains the GetString574 text, the lookup is
            // retried with that text replaced by LookupString964. The rewritten path also stays on
            // the file.
            if (section == null && file.HistoryPath.Contains(StringTable.GetString574()))
            {
                file.HistoryPath = file.HistoryPath.Replace(StringTable.GetString574(), StringTable.LookupString964());
                section = BackupJob.FindItem(file.HistoryPath);
            }

            if (section == null)
            {
                throw new Exception(string.Format(StringTable.LookupString956(), file.HistoryPath, file.DateModifiedUTC));
            }

            var pointInTime = section.FindSection(file.DateModifiedUTC);

            if (pointInTime == null)
            {
                throw new Exception(string.Format(StringTable.LookupString957(), file.HistoryPath, file.DateModifiedUTC));
            }

            string targetFileName;
            string fileName = BackupPathParser.GetItemPathAndTargetSnapshotPair(file.HistoryPath, out targetFileName);
            if (string.Compare(fileName, BackupPathParser.ItemMarker(), StringComparison.OrdinalIgnoreCase) != 0)
            {
                // The original size from the backup point is copied onto the section before it is
                // queued.
                pointInTime.OriginalSize = file.OriginalSize;

                fileName = this.ResolveSnapshotPath(fileName, hyperVBackupData, ((ArchiveSizeInfo)section).HistoryPath);

                string targetPath = m_plan.RestoreToOriginalLocation
                                        ? ResolveRedirectedTargetPath(hyperVBackupData, fileName, localRestorePath, targetFileName,
                                                                      oneFileDiskBackupBasePaths)
                                        : ResolveTargetPath(hyperVBackupData, fileName, localRestorePath, targetFileName);

                // When the configuration was already restored through a redirect, only VHD files
                // are restored here.
                if (hyperVVMorNull != null && !FileNameHelper.HasVhd(fileName))
                    targetPath = null;

                if (targetPath != null)
                {
                    ArchivePathHelper.CreateDirectory(targetPath, false);
                    this.Restorer.AddFile(pointInTime, targetPath, fileName);
                }

            }
        }

        this.Restorer.RestoreFinish();
    }

    /// <summary>
    /// Restores archive-format files. Single-file VHD disks that carry metadata are copied as disk
    /// images through DiskCopyTask. Every other file goes into one partial-restore batch, which
    /// runs only for format version 3 or later and only if it is non-empty.
    /// </summary>
    private void RestoreFilesFromArchive(RestoredVirtualMachine vm, HyperVBackupData hyperVBackupData, ManagementObject hyperVVMorNull, string localRestorePath, VMDestinationPaths oneFileDiskBackupBasePaths)
    {
        BackupServiceProvider autoArchive = ToWebActionInfo<BackupServiceProvider>((string)null);
        ArchiveFormatVersion archiveFormatVersion = ((ArchiveContext)autoArchive).GetFormatVersion();
        var archiveDb = new ArchiveDatabaseReader(BackupJob, false);
        string currentDbIdentity = ArchiveNameHelper.GetIdentity(((ArchiveContext)autoArchive).GetGenerationInfo().GetCurrentGeneration().GetId());
        List<Tuple<ArchiveFile, string>> filesToReindex = new List<Tuple<ArchiveFile, string>>();
        List<Tuple<ArchiveFileEntry, string>> filesToPartialRestore = new List<Tuple<ArchiveFileEntry, string>>();
        DBGeneration generation = ((ArchiveContext)autoArchive).GetGenerationInfo().GetDbGeneration();
        foreach (ArchiveEntry file in FindAllFilesInArchive(vm))
        {
            string targetFileName;
            string fileName = BackupPathParser.GetItemPathAndTargetSnapshotPair(((ArchiveSizeInfo)file).GetName(), out targetFileName);
            if (string.Compare(fileName, BackupPathParser.ItemMarker(), StringComparison.OrdinalIgnoreCase) != 0)
            {
                fileName = this.ResolveSnapshotPath(fileName, hyperVBackupData, ((ArchiveSizeInfo)file).GetName());

                string targetPath = m_plan.RestoreToOriginalLocation
                                        ? ResolveRedirectedTargetPath(hyperVBackupData, fileName, localRestorePath, targetFileName, oneFileDiskBackupBasePaths)
                                        : ResolveTargetPath(hyperVBackupData, fileName, localRestorePath, targetFileName);

                if (hyperVVMorNull != null && !FileNameHelper.HasVhd(fileName))
                    targetPath = null;
                if (targetPath != null)
                {
                    ArchiveFileEntry fileVersion = file.GetVersion(this.RestorePlan.PointInTimeUTC, file.GetSectionsVersion());
                    string metadata = fileVersion.GetItem().Metadata;
                    // The disk-image route needs a single-file backup, a VHD name, and metadata
                    // longer than two characters. Everything else takes the partial-restore route.
                    if (hyperVBackupData.SnapshotType == BackupSnapshotType.Onefile && FileNameHelper.HasVhd(fileName) && metadata != null && metadata.Length > 2)
                    {
                        VirtualDiskParameters diskParameters = null;
                        try
                        {
                            // Metadata can hold either a VMDiskMetadata wrapper or bare
                            // VirtualDiskParameters. The wrapper is tried first, and any failure
                            // falls back to the bare form.
                            diskParameters = SerializeHelper<VMDiskMetadata>.FromText(ItemMetadata.FromString(metadata).Xml).VirtualDiskParameters;
                        }
                        catch
                        {
                            diskParameters = SerializeHelper<VirtualDiskParameters>.FromText(ItemMetadata.FromString(metadata).Xml);
                        }
                        var diskReader = new DiskImageReader(PathHelper.GetDirectoryName(fileVersion.GetItem().LocalPath), base.ToWebActionInfo((string)null), AccessMode.Read, cancelState, GetAvailableRestore(), IsIncremental());
                        Stream src = ((FileLocator)diskReader).Open(fileName, FileMode.Open, FileAccess.Read, FileShare.Read);
                        // DiskCopyTask needs a SparseStream. A plain stream is wrapped, and the
                        // wrapper disposes the source.
                        if (!(src is SparseStream))
                        {
                            src = SparseStream.FromStream(src, Ownership.Dispose);
                        }
                        Logger.Info(StringTable.GetString692(), vm.NewVMName, fileName);
                        ArchivePathHelper.CreateDirectory(targetPath, false);
                        var copyTask = new DiskCopyTask(((BackupEngine)this).GetPlanStatus(), vm.NewVMName, fileName, (CancelableOperation)cancelState, (SparseStream)src,
                                                        PathHelper.Combine(targetPath, fileName), diskParameters, Connection(), ((DiskUploadContext)diskReader).ConnectionOptions, base.GetRestoreBudget());
                        // Progress events from the copy resend the plan-started notification.
                        copyTask.AddProgressHandler(this.OnRestoreTaskProgress);
                        this.Restorer.AddTask(copyTask);
                    }
                    else
                    {
                        new DiskImageReader(((ArchiveSizeInfo)file).HistoryPath, base.ToWebActionInfo((string)null), AccessMode.Read, cancelState, GetAvailableRestore(), IsIncremental());
                        var sectionToRestore = new Tuple<ArchiveFileEntry, string>(fileVersion, PathHelper.Combine(targetPath, fileName));
                        filesToPartialRestore.Add(sectionToRestore);
                    }
                }
            }
        }
        if ((int)archiveFormatVersion >= 3 && filesToPartialRestore.Any())
        {
            // A restore progress line for the machine is added only when a batch will actually
            // run.
            planStatus.ProgressLines.Add(new VMStartProgressLine(vm.NewVMName, ProgressLineKeys.Restore));
            var transfer = new CompletedTransfer(((BackupEngine)this).GetPlanStatus(), archiveDb, vm.NewVMName, this.RestorePlan.EncryptionPassword, currentDbIdentity,
                                                 filesToPartialRestore, filesToReindex, new ArchiveFileInfo((BackupSession)archiveDb), generation,
                                                 StorageLimits != null ? ((BackupEngine)this).GetRestoreBudget() : long.MaxValue,
                                                 StorageLimits != null ? StorageLimits.RestoreLimit : long.MaxValue);
            transfer.AddProgressHandler(this.OnRestoreTaskProgress);
            this.Restorer.AddTask(transfer);
        }
        this.Restorer.RestoreFinish();
    }

    /// <summary>
    /// Every progress event from a restore task triggers SendPlanStarted.
    /// </summary>
    private void OnRestoreTaskProgress(object sender, EventArgs e)
    {
        SendPlanStarted();
    }

    /// <summary>
    /// Requires every restore path to start with one of the given folders, compared
    /// case-insensitively. Example: "C:\ClusterStorage\Volume1\vm" passes against
    /// "C:\ClusterStorage\Volume1". The first path that matches none throws
    /// PathNotInSourceException, which lists all folders.
    /// </summary>
    private void CheckRestorePath(string[] configurationFolders, string[] restorePaths, string vmName, string clusterName)
    {
        foreach (var restorePath in restorePaths)
        {
            bool restorePathHasConfiguration = false;
            foreach (var configurationFolder in configurationFolders)
            {
                if (restorePath.StartsWith(configurationFolder, StringComparison.CurrentCultureIgnoreCase))
                {
                    restorePathHasConfiguration = true;
                    break;
                }
            }
            if (!restorePathHasConfiguration)
            {
                throw new PathNotInSourceException(vmName, restorePath, clusterName,
                                                   string.Join(StringTable.GetString703(), configurationFolders));
            }
        }
    }

    /// <summary>
    /// Cluster imports must write onto cluster storage. It checks the existing machine's redirected
    /// folders when a Hyper-V object was found, otherwise the local restore path. Original-location
    /// restores also need free space on every destination drive.
    /// </summary>
    private void MakeCfgRedirect(BackupJob vmList, VMDestinationPaths oneFileDiskBackupBasePaths, RestoredVirtualMachine vm, string localRestorePath, ManagementObject hyperVVMorNull)
    {
        if (m_plan.ImportVm && m_plan.RestoreToCluster)
        {
            string[] configurationFolders = vmList.GetClusterStoragePaths();
            if (hyperVVMorNull != null)
            {
                CheckRestorePath(configurationFolders, new[] { oneFileDiskBackupBasePaths.VmFolder, oneFileDiskBackupBasePaths.DataFolder, oneFileDiskBackupBasePaths.VhdFolder }, vm.NewVMName, vmList.GetClusterName());
            }
            else
            {
                CheckRestorePath(configurationFolders, new[] { localRestorePath }, vm.NewVMName, vmList.GetClusterName());
            }
        }
        if (m_plan.RestoreToOriginalLocation)
        {
            CheckVmRestorePath(vm.NewVMName, new[] { oneFileDiskBackupBasePaths.VmFolder, oneFileDiskBackupBasePaths.DataFolder, oneFileDiskBackupBasePaths.VhdFolder, oneFileDiskBackupBasePaths.ConfigFolder });
        }
    }

    /// <summary>
    /// Restores one machine from start to finish: load its metadata, check Hyper-V and the
    /// destination, restore its files, enforce the restore quota, then import it and optionally
    /// cluster it. Any exception ends this machine's restore and reaches RestoreVmFromHistory.
    /// </summary>
    private void RestoreItemFromVmWithHyperVConfigurationFile(BackupJob vmList, RestoredVirtualMachine vm, String localHistoryPath)
    {
        Logger.Info(StringTable.LookupString965(), vm.VMName);

        ((BackupEngine)this).GetPlanStatus().ProgressLines.Add(new VMProgressLine(vm.NewVMName, vm.NewVMName, String.Format(StringTable.GetRestoringStepFormat(), vm.NewVMName), StringTable.GetDefaultFileName()));

        IProgressSource restoreForBrowse;
        // Catalog restores and archive restores use different preparation strategies.
        if (!Plan().IsArchive)
            restoreForBrowse = new RestorePreparationStrategy<RestoreVirtualMachinesHyperVPlan>(m_plan, vm, BackupJob, m_db, this.Restorer, GetHandlers(), Catalog, cancelState);
        else
            restoreForBrowse = new RestorePrepareStrategy(m_plan, Connection(), this.Restorer, GetHandlers(), base.ToWebActionInfo((string)null), cancelState);

        restoreForBrowse.AddProgressListener(new EventHandler<RestorePrepareStrategyProgress>(delegate {}));
        restoreForBrowse.RemoveProgressListener(new EventHandler<RestorePrepareStrategyProgress>(delegate {}));
        restoreForBrowse.ClearProgressListeners(new EventHandler<RestorePrepareStrategyProgress>(delegate {}));

        HyperVVmImporter options = new HyperVVmImporter(vmList, false);

        // An import to a standalone host is refused when a running cluster already holds a machine
        // with the target name.
        if (m_plan.ImportVm && !m_plan.RestoreToCluster && vmList.IsClusterRunning() && vmList.FindVMInCluster(vm.NewVMName) != null)
        {
            throw new VMAlreadyInClusterException(vm.NewVMName, vmList.GetClusterName());
        }

        // Each machine gets its own folder under the local path, named after its sanitized new
        // name.
        string localRestorePath = PathHelper.Combine(localHistoryPath, ValidVMFolderName(vm.NewVMName));

        // Metadata comes from the archive tree or from the catalog backup point, depending on the
        // plan type.
        var historyBackupData = Plan().IsArchive ? this.GetHyperVBackupDataFromArchive(vm) : this.GetHyperVBackupDataFromStorage(this.FindVm(vm), vm);

        VMDestinationPaths restoreDetails = new VMDestinationPaths();
        ManagementObject hyperVVMorNull = null;
        // The overwrite setting is the default; GetVmWithNameFromHyperVhAndCheckHyperVPaths may
        // clear it.
        m_importVmShouldRegister = ((IRestorePlanView)m_plan).GetOverwriteExisting();

        Logger.Info(StringTable.LookupString966(), historyBackupData.SnapshotType);

        if (m_plan.ImportVm)
        {
            // In cluster restores, the existence checks run against the node recorded by
            // GetRestoredVm when there is one.
            var vmListToCheckExist = (m_plan.RestoreToCluster && vm.NewHostName != null)
                                         ? vmList.ResetHyperVServer(vm.NewHostName)
                                         : vmList;

            hyperVVMorNull = GetVmWithNameFromHyperVhAndCheckHyperVPaths(vmListToCheckExist, vm, historyBackupData, restoreDetails, localRestorePath);
        }
        MakeCfgRedirect(vmList, restoreDetails, vm, localRestorePath, hyperVVMorNull);
        // Runs after the redirect checks, because it may delete the existing local folder.
        ValidateVmExistence(vm, localRestorePath);

        planStatus.ProgressLines.Update<VMProgressLine>(vm.VMName, line =>
                {
                    ((IProgressLine)line).SetStatus(ProgressLineStatus.Completed);
                    ((IProgressLine)line).SetProgress(100);
                    ((IProgressLine)line).Type = ProgressLineType.EndProgress;
                });

        ((CopyStatus)((BackupEngine)this).GetPlanStatus()).Save(ExecutionStatus.RestoringData);
        ((CopyStatus)((BackupEngine)this).GetPlanStatus()).Description = Resource.strRestoringVMDisks;
        ((CopyStatus)((BackupEngine)this).GetPlanStatus()).Save();
        if (Plan().IsArchive)
        {
            this.RestoreFilesFromArchive(vm, historyBackupData, hyperVVMorNull, localRestorePath, restoreDetails);
        }
        else
        {
            this.RestoreFilesDefault(vm, historyBackupData, hyperVVMorNull, localRestorePath, restoreDetails);
        }
        foreach (Stream src in m_srcStreams)
        {
            src.Dispose();
        }
        m_srcStreams.Clear();
        // The quota check runs only under the software gateway flag and only after the files have
        // been written. It fails the machine with the configured limit attached.
        if (this.Restorer.IsRestoreLimitReached() && FeatureFlags.IsSoftwareGateway())
        {
            throw new TorbeRo.Client.Exceptions.RestoreQuotaExceededException(
                String.Format(TorbeRo.Backup.Engine.Properties.Resources.strRestoreQuotaLimitExceeded,
                              SizeFormatter.Format(StorageLimits.RestoreLimit))) { RestoreLimit = StorageLimits.RestoreLimit };
        }
        Logger.Info(StringTable.LookupString967(), vm.NewVMName);
        Logger.Info(StringTable.LookupString959(), localRestorePath);

        // Importer status text is mirrored into the plan status: Processing while a description is
        // set, Running when it is reset.
        options.AddDescriptionHandler(this.RestoreMachine_Description);
        options.AddDescriptionResetHandler(this.RestoreMachine_DescriptionReset);
        if (m_plan.ImportVm)
        {
            var callback = new BackupCancelState(vmList, cancelState);
            // Original-location imports reuse the redirected paths and the existing Hyper-V
            // object. Single-file imports build new paths under the local folder. Other imports
            // read the configuration from the local folder together with the snapshot list.
            if (this.m_plan.RestoreToOriginalLocation)
            {
                if (historyBackupData.SnapshotType == BackupSnapshotType.Onefile)
                {
                    options.ImportExisting(restoreDetails, vm.NewVMName, hyperVVMorNull, ((IRestorePlanView)m_plan).GetImportOption(), callback);
                }
                else
                {
                    options.ImportExisting(restoreDetails, vm.NewVMName, hyperVVMorNull, ((IRestorePlanView)m_plan).GetImportOption(), historyBackupData.Snapshots, callback);
                }
            }
            else if (historyBackupData.SnapshotType == BackupSnapshotType.Onefile)
            {
                var newVmPaths = new VMDestinationPaths
                {
                    VmFolder = localRestorePath,
                    SnapshotFolder = options.GetSnapshotPath(localRestorePath),
                    VhdFolder = options.GetVhdPath(localRestorePath),
                    DataFolder = PathHelper.Combine(localRestorePath, StringTable.LookupString954())
                };
                options.ImportExisting(newVmPaths, vm.NewVMName, m_importVmShouldRegister, ((IRestorePlanView)m_plan).GetImportOption(), callback);
            }
            else
            {
                options.ImportExisting(localRestorePath, vm, m_importVmShouldRegister, ((IRestorePlanView)m_plan).GetImportOption(), historyBackupData.Snapshots, callback);
            }

            // Cluster imports add the machine as a cluster role and reapply role properties saved
            // in the backup, when present.
            if (m_plan.RestoreToCluster)
            {
                vmList.AddToCluster(vm.NewVMName);

                if (historyBackupData.RoleProperties != null)
                {
                    vmList.SetRoleProperties(vm.NewVMName, historyBackupData.RoleProperties);
                }
            }

            // The importer is cleaned up, and the status moves to ImportingMachineInHyperV only
            // for imports.
            options.CleanUp();
            ((CopyStatus)((BackupEngine)this).GetPlanStatus()).Save(ExecutionStatus.ImportingMachineInHyperV);
        }
        Logger.Info(StringTable.LookupString968(), vm.VMName);
    }

    private HyperVBackupData GetHyperVBackupDataFromArchive(RestoredVirtualMachine vm)
    {
        return FindHyperVHostForVm(vm).GetHyperVBackupData();
    }

    /// <summary>
    /// Finds the archive host node and then the VM node by exact name equality with the original
    /// host and VM names. A missing one throws with a message naming it.
    /// </summary>
    private BackupVMNode FindHyperVHostForVm(RestoredVirtualMachine vm)
    {
        BackupHostNode hyperVHost = ToWebActionInfo<BackupServiceProvider>((string)null).GetHosts().FirstOrDefault(p => p.GetName() == vm.HostName);
        if (hyperVHost == null)
        {
            throw new Exception(string.Format(StringTable.GetString745(), vm.HostName));
        }
        BackupVMNode hyperVVM = hyperVHost.GetVms().FirstOrDefault(p => p.GetName() == vm.VMName);
        if (hyperVVM == null)
        {
            throw new Exception(string.Format(StringTable.GetString746(), vm.VMName));
        }
        return hyperVVM;
    }

    protected override string GetEventLogMessage()
    {
        // The success figure is attempted minus failed machines.
        return VmReportBuilder.BuildDeletionReport(m_plan, ((BackupEngine)this).GetPlanStatus(), Name(),
                                                        m_vmsAttemptedCount - m_vmsErrorsCount,
                                                        m_vmsErrorsCount, StringTable.LookupString969());
    }

    protected override void SendEmailNotification()
    {
        // Every attempted machine not counted as failed is reported as succeeded. Machines that
        // GetRestoredVm skipped are not counted.
        int succeededCount = m_vmsAttemptedCount - m_vmsErrorsCount;
        int failedCount = m_vmsErrorsCount;
        VmReportBuilder.SendVMwareNotification(this, this.notification, ((IRestorePlanView)m_plan).GetServerName(), succeededCount, failedCount);
    }

    protected override void SendSmtpNotification()
    {
        // Uses the same success and failure counts as the email notification.
        int succeededCount = m_vmsAttemptedCount - m_vmsErrorsCount;
        int failedCount = m_vmsErrorsCount;
        VmReportBuilder.ReportVMwareStatus(this, ((IRestorePlanView)m_plan).GetServerName(), succeededCount, failedCount);
    }

    protected override bool IsCloudAccount()
    {
        // Always true for this operation.
        return true;
    }

    /// <summary>
    /// Shows the importer's current step text and saves the status as Processing.
    /// </summary>
    private void RestoreMachine_Description(object sender, StatusEventArgs e)
    {
        ((CopyStatus)((BackupEngine)this).GetPlanStatus()).Description = e.GetText();
        ((CopyStatus)((BackupEngine)this).GetPlanStatus()).Save(ExecutionStatus.Processing);
    }

    /// <summary>
    /// Clears the step text and saves the status as Running.
    /// </summary>
    private void RestoreMachine_DescriptionReset(object sender, StatusEventArgs e)
    {
        ((CopyStatus)((BackupEngine)this).GetPlanStatus()).Description = string.Empty;
        ((CopyStatus)((BackupEngine)this).GetPlanStatus()).Save(ExecutionStatus.Running);
    }
}
