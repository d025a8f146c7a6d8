/*
 * Runs a virtual machine backup plan on top of the archive entry builder. RunPhase checks for a
 * 64-bit OS, forces differential block-level upload options and creates the archive phase. It then
 * lets a subclass fill the VM name list and reports each plan-listed VM that the list lacks.
 * Subclasses walk hosts with FindNextVm and back up each VM through CopyVirtualMachine, which
 * calls their CreateBackupItem and ExecuteCopy and keeps the VM and upload counters in the copy
 * status. CreateDiskInfos and GetChangedBlockMap turn a VM's disks into per-disk entries with
 * archive paths and changed-block maps, while the not-found count, the version text and one shared
 * VM query feed the error summary and all three finished-run notifications.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using App.Strings;
using TorbeRo.Backup.Engine.BackupBrowser.SuperBrowserEnvironment;
using TorbeRo.Backup.Engine.Plan;
using TorbeRo.Backup.Engine.Plan.VM;
using TorbeRo.Backup.Engine.Properties;
using TorbeRo.Backup.Engine.Status;
using TorbeRo.Backup.Engine.Status.Error.License;
using TorbeRo.Backup.Engine.Status.Error.VirtualMachine;
using TorbeRo.Backup.Engine.Utils.Report;
using TorbeRo.Backup.Engine.VM;
using TorbeRo.Backup.ESXiEngine;
using TorbeRo.Client.Archiving.JsonSyntax;

/// <summary>
/// Subclasses supply the host name, VM names, per-VM task creation, the copy, changed-block lookup
/// and disk skipping; GetRetentionItems also needs an override, because the base version throws.
/// </summary>
internal abstract class VmBackupBase : ArchiveEntryBuilderBase
{
    protected override bool IsCloudAccount()
    {
        return true;
    }
    
    private BackupVirtualMachinesPlan VmPlan()
    {
        return (BackupVirtualMachinesPlan)Plan();
    }
    
    /// <summary>
    /// Tasks created by CopyVirtualMachine, one per VM it reaches; the event log report reads them
    /// through GetBackupSettings2.
    /// </summary>
    private readonly List<VmBackupTask> backupTasks = new List<VmBackupTask>();
    /// <summary>
    /// Filled by the subclass in SetVmNames; ReportMissingVms and WriteArchiveBlocks both read this
    /// list, so it must be filled before either runs.
    /// </summary>
    private readonly List<string> vmNames = new List<string>();
    
    protected BackupProgressTracker GetRestoreBudget()
    {
        return progressTracker;
    }
    
    private void SetProgressTracker(BackupProgressTracker tracker)
    {
        progressTracker = tracker;
    }
    
    /// <summary>
    /// Holds the total size, marked count and file count that GetErrorTracker copies into the error
    /// context and copy status.
    /// </summary>
    private BackupProgressTracker progressTracker;
    
    protected string GetPlanStatus()
    {
        return vmwareVersion;
    }
    
    protected void ToWebActionInfo(string version)
    {
        vmwareVersion = version;
    }
    
    /// <summary>
    /// Version text sent in every notification; the constructor sets it to an empty string, and a
    /// subclass can replace it through ToWebActionInfo(string).
    /// </summary>
    private string vmwareVersion;
    
    protected List<VmBackupTask> GetBackupSettings2()
    {
        return backupTasks;
    }
    
    protected BackupOptions GetHandlers()
    {
        return backupOptions;
    }
    
    protected void ToWebActionInfo(BackupOptions options)
    {
        backupOptions = options;
    }
    
    /// <summary>
    /// Options object taken from the base runner in ConfigureOptions and changed in place before it
    /// is handed to the connection.
    /// </summary>
    private BackupOptions backupOptions;
    
    protected int GetInstanceMutex()
    {
        return notFoundCount;
    }
    
    protected void ToWebActionInfo(int count)
    {
        notFoundCount = count;
    }
    
    /// <summary>
    /// Number of plan-listed VMs that were not found; ReportMissingVms raises it, and ResolveErrors
    /// and the notifications read it through GetInstanceMutex.
    /// </summary>
    private int notFoundCount;
    
    protected List<string> RaisePlanFlag()
    {
        return vmNames;
    }

    /// <summary>
    /// Starts each run with an empty version, a fresh progress tracker and a VM count of zero, and
    /// saves that status right away.
    /// </summary>
    protected VmBackupBase(BackupVirtualMachinesPlan plan, BackupTaskContext context) : base(plan, context)
    {
        ToWebActionInfo(string.Empty);
        SetProgressTracker(new BackupProgressTracker());
        ((CopyStatus)((BackupEngine)this).GetPlanStatus()).VmCount = 0;
        ((CopyStatus)((BackupEngine)this).GetPlanStatus()).Save(ExecutionStatus.FromCache);
    }
    
    protected override void RunPhase(bool resume, IRetryHandler retryHandler)
    {
        // Throws NotSupportedException on a 32-bit OS before any option or phase is set up.
        if (!EnvironmentHelper.Is64BitOperatingSystem())
        {
            throw new NotSupportedException(Resources.error64BitOSRequired);
        }
        
        // Options and an inactive error context are installed before the archive phase is created.
        ConfigureOptions();
        ((ArchiveBackupEngine)this).CreatePhase(resume, retryHandler, new TOCMetadata());
        // The name list must be filled before ReportMissingVms checks plan VMs against it; in the
        // other order the list would be empty and every listed VM would be counted as missing.
        SetVmNames(RaisePlanFlag());
        ReportMissingVms(RaisePlanFlag());
        // Logs the VM count and the uploaded VM count left in the copy status after the phase.
        Logger.Debug(StringTable.LookupString783(), new object[]
        {
            ((CopyStatus)((BackupEngine)this).GetPlanStatus()).VmCount, 
            ((CopyStatus)((BackupEngine)this).GetPlanStatus()).UploadedVmCount
        });
    }
    
    /// <summary>
    /// A synthetic full only installs fresh, empty TOC metadata through the base class.
    /// </summary>
    protected override void StartSyntheticFull()
    {
        base.ToWebActionInfo(new TOCMetadata());
    }
    
    private void ReportMissingVms(List<string> names)
    {
        // Only plans that list specific machines can report missing VMs; for the other backup
        // types the count is left unchanged.
        if (((BackupVirtualMachinesPlan)Plan()).VMBackupType == VMBackupTypes.SpecificMachines)
        {
            // Each plan VM absent from the processed name list is logged, written to the report
            // with size 0 and counted. Example: the plan lists A, B and C and the list holds only
            // A, so two records are written and the count rises by 2.
            foreach (string vmName in ((BackupVirtualMachinesPlan)Plan()).VirtualMachines.Where(IsNotProcessed))
            {
                Logger.Error(StringTable.LookupString773(), vmName);
                ReportWriter2.Write(new Record(Connection2, Resources.strErrorVMwareNotFound, OperationTypes.Backup, vmName, 0L, Plan().ID, DateTime.Now, 0));
                int count = GetInstanceMutex();
                ToWebActionInfo(checked(count + 1));
            }
        }
    }
    
    private void ConfigureOptions()
    {
        // Differential and block-level upload are forced on and VSS for differential upload is
        // forced off, whatever the options held; only the re-backup cutoff comes from the plan.
        ToWebActionInfo(((BackupPlanRunner<ErrorReporter>)this).GetBackupSettings2());
        GetHandlers().IsSimple = false;
        GetHandlers().UseVSSForDifferentialUpload = false;
        GetHandlers().ReBackupModifiedSinceUTC = ((BackupVirtualMachinesPlan)Plan()).ReBackupModifiedSinceUTC;
        GetHandlers().UseDifferentialUpload = true;
        GetHandlers().UseBlockLevelUpload = true;
        // Options go to the connection only after every field has been set.
        Connection2.SetBackupOptions(true, GetHandlers());
        // The error context shares the base budget, plan status and error tracker, and starts
        // inactive.
        VmArchiveErrorContext errorContext = new VmArchiveErrorContext(((BackupPlanRunner<ErrorReporter>)this).GetRestoreBudget(), ((BackupEngine)this).GetPlanStatus(), ((BackupEngine)this).GetErrorTracker());
        ((ArchiveErrorContext)errorContext).SetActive(false);
        ((BackupPlanRunner<ErrorReporter>)this).ToWebActionInfo(errorContext);
    }

    /// <summary>
    /// Returns the first VM on the host that the plan's backup type selects and whose name is not
    /// yet in processedNames, adding that name so the next call moves on; returns null when none is
    /// left. Example: with type All and a host holding A and B, successive calls return A, then B,
    /// then null, leaving processedNames as A, B. With OnlyActive, only powered-on VMs qualify.
    /// </summary>
    protected BackupFile FindNextVm(IBackupTask host, List<string> processedNames)
    {
        foreach (BackupFile vm in host.GetVirtualMachines(cancelState))
        {
            bool selected = false;
            if (VmPlan().VMBackupType == VMBackupTypes.All)
            {
                selected = true;
            }
            else if (VmPlan().VMBackupType == VMBackupTypes.SpecificMachines && VmPlan().VirtualMachines.Contains(vm.GetName()))
            {
                selected = true;
            }
            else if (VmPlan().VMBackupType == VMBackupTypes.OnlyActive && vm.GetPowerState() == VMPowerStates.PoweredOn)
            {
                selected = true;
            }
            
            // The name check keeps a VM from being returned twice; any later VM whose name was
            // already seen is skipped as well.
            if (selected && !processedNames.Contains(vm.GetName()))
            {
                processedNames.Add(vm.GetName());
                return vm;
            }
        }
        
        return null;
    }
    
    protected override bool CheckLicense()
    {
        PlanCleaner.LicenseInfo license = PlanCleaner.GetLicenseInfo();
        // An invalid license adds a socket-count error on the copy progress line and returns false
        // without running the base license check.
        if (!license.IsValid)
        {
            ((BackupEngine)this).GetErrorCollector().AddError(VMLicenseSocketError.GetInstance(license.Sockets), typeof(CopyProgressLine), ProgressLineIds.Copy);
            return false;
        }
        
        return base.CheckLicense();
    }
    
    protected override void ResolveErrors()
    {
        // A single not-found error carries the whole count; base errors are resolved after it.
        if (GetInstanceMutex() > 0)
        {
            ((BackupEngine)this).GetErrorCollector().AddError(VMNotFoundError.GetInstance(GetInstanceMutex()));
        }
        
        base.ResolveErrors();
    }

    /// <summary>
    /// Copies the tracker totals into the error context and copy status. This overwrites the VM and
    /// uploaded counts that CopyVirtualMachine raised, so after a call they equal the tracker's
    /// file and marked counts.
    /// </summary>
    protected void GetErrorTracker()
    {
        ((ArchiveErrorContext)((BackupPlanRunner<ErrorReporter>)this).GetPendingBytes()).SetTotalSize(GetRestoreBudget().GetTotalSize());
        ((CopyStatus)((BackupEngine)this).GetPlanStatus()).UploadedVmCount = GetRestoreBudget().GetMarkedCount();
        ((CopyStatus)((BackupEngine)this).GetPlanStatus()).VmCount = GetRestoreBudget().GetFileCount();
    }
    
    /// <summary>
    /// Backs up one VM through the subclass's CreateBackupItem and ExecuteCopy. VmCount rises
    /// before the copy and UploadedVmCount only after it returns, so with three VMs of which one
    /// throws, VmCount is 3 and UploadedVmCount is 2. Cancellation passes through; any other
    /// exception is logged and recorded, and the method returns normally so the caller can go on to
    /// the next VM.
    /// </summary>
    protected void CopyVirtualMachine(IBackupTask host, BackupFile vm)
    {
        VmBackupTask task = null;
        try
        {
            PlanStatus status = ((BackupEngine)this).GetPlanStatus();
            int count = ((CopyStatus)status).VmCount;
            ((CopyStatus)status).VmCount = checked(count + 1);
            // The line key is the VM prefix plus the name, the same key
            // ToWebActionInfo(BackupFile) uses to update this line.
            ProgressLines2.ProgressLines.Add(new VMProgressLine(ProgressLineIds.VmPrefix + vm.GetName(), vm.GetName(), vm.GetName(), StringTable.LookupDefaultText()));
            Logger.Debug(StringTable.LookupString972(), new object[]
            {
                vm.GetName()
            });
            task = CreateBackupItem(vm);
            // The task is stored before the copy, so a VM whose copy fails still appears in the
            // task list used by the event log report.
            GetBackupSettings2().Add(task);
            ExecuteCopy(host, vm, task);
            // After a successful copy, every progress line's Count rises by one, not just this
            // VM's line.
            ProgressLines2.ProgressLines.ForEach((ProgressLine3 line) => line.Count = checked(line.Count + 1L));
            PlanStatus uploadedStatus = ((BackupEngine)this).GetPlanStatus();
            count = ((CopyStatus)uploadedStatus).UploadedVmCount;
            ((CopyStatus)uploadedStatus).UploadedVmCount = checked(count + 1);
        }
        catch (OperationCanceledException)
        {
            // Cancellation is rethrown so the general handler below does not turn it into a per-VM
            // failure.
            throw;
        }
        catch (Exception exception)
        {
            Logger.Error((object)string.Format(StringTable.LookupString973(), vm), exception);
            // Exceptions raised through reflection arrive wrapped; the inner exception is used so
            // the message and error type describe the underlying failure.
            TargetInvocationException invocationException = exception as TargetInvocationException;
            if ((invocationException != null) && (invocationException.InnerException != null))
            {
                exception = invocationException.InnerException;
            }
            
            // If CreateBackupItem itself threw there is no task, so no error is created and only
            // the report record below is written.
            if (task != null)
            {
                task.SetErrorMessage(exception.Message);
                // The lock exception is given the VM name before the error is created from it.
                if (exception is ESXiServerCannotLockFileException)
                {
                    ((ESXiServerCannotLockFileException)exception).VmName = vm.GetName();
                }
                
                ((BackupEngine)this).GetErrorCreator().CreateError(exception, Plan());
            }
            
            // A report record with the host and VM names is written for every failure, whether or
            // not a task exists.
            ReportWriter2.Write(new Record(Connection2, exception.Message, OperationTypes.Backup, string.Format(StringTable.LookupVmCopyFailedFormat(), host.GetName(), vm.GetName()), 0L, Plan().ID, DateTime.UtcNow, 0));
        }
    }
    
    /// <summary>
    /// Prepares change block tracking for a VM when the plan uses it. If the VM supports tracking
    /// but has it off, tracking is switched on only when the VM has no snapshots. If snapshots
    /// exist, the VM's progress line is set to Reset, a ChangeBlockTrackingResetException error is
    /// created and tracking stays off. Nothing happens when the plan does not use tracking, the VM
    /// lacks support or tracking is already on.
    /// </summary>
    protected void ToWebActionInfo(BackupFile vm)
    {
        if (((BackupVirtualMachinesPlan)Plan()).UseChangeBlockTracking)
        {
            bool supported = vm.IsChangeTrackingSupported();
            bool enabled = false;
            Logger.Debug(StringTable.LookupString762(), supported);
            if (supported)
            {
                enabled = vm.IsChangeTrackingEnabled();
                Logger.Debug(StringTable.LookupString763(), enabled);
                if (!enabled)
                {
                    List<SnapshotItem> snapshots = vm.GetSnapshots();
                    // A null snapshot list is treated the same as an empty one.
                    if ((snapshots == null) || !snapshots.Any())
                    {
                        vm.SetChangeTrackingEnabled(true);
                        Logger.Debug(StringTable.LookupString764(), new object[]
                        {
                            vm.GetName()
                        });
                        return;
                    }

                    ProgressLines2.ProgressLines.Update<VMProgressLine>(ProgressLineIds.VmPrefix + vm.GetName(), line => line.State = ProgressLineState.Reset);
                    ((BackupEngine)this).GetErrorCreator().CreateError(new ChangeBlockTrackingResetException(vm.GetName()), Plan());
                }
            }
        }
    }
    
    private VmwareVmEntry[] GetVmEntries(VmwareQuery query)
    {
        // Returns an empty array when the connection or any of the three base values is null, so
        // the notifications report zero machines instead of running a query.
        if (new object[]
        {
            Connection(),
            base.GetRestoreBudget(),
            base.GetPendingBytes(),
            base.GetBackupSettings2()
        }.Any(item => item == null))
        {
            return new VmwareVmEntry[0];
        }

        // Queries from the root path, flattens each node's children and keeps only VM entries.
        return query.Query<VmwareNode>(VmwareQuery.GetRootPath(Connection(), base.GetRestoreBudget(), base.GetPendingBytes(), base.GetBackupSettings2()), cancelState)
            .SelectMany(node => ((VmwareEntry)node).GetChildren(query.GetOptions(), cancelState))
            .Select(pair => pair.Value)
            .OfType<VmwareVmEntry>()
            .ToArray();
    }
    
    /// <summary>
    /// Lists each VM entry as a successful item with its name and size; any failure is logged and
    /// yields an empty array, so the notifications still go out.
    /// </summary>
    private TorbeRo.Backup.Engine.WebService.VMWareVMBackupInfo[] GetVmBackupInfos()
    {
        TorbeRo.Backup.Engine.WebService.VMWareVMBackupInfo[] machines;
        try
        {
            using (VmwareQuery query = new VmwareQuery(BrowserSettings.Create(ContentTypes.VMware, ContentKinds.Backup, false, false, false, false, true, false, false, false, false, true, false, false, false, false, false)))
            {
                machines = GetVmEntries(query).Select(entry => new TorbeRo.Backup.Engine.WebService.VMWareVMBackupInfo
                {
                    MachineName = ((VmwareEntry)entry).GetName(),
                    Message = string.Empty,
                    Result = TorbeRo.Backup.Engine.WebService.ActionCommandResult.Success,
                    Size = entry.GetSize()
                }).ToArray();
            }
        }
        catch (Exception exception)
        {
            Logger.Error((object)StringTable.LookupString1115(), exception);
            machines = new TorbeRo.Backup.Engine.WebService.VMWareVMBackupInfo[0];
        }
        
        return machines;
    }
    
    protected override void SendFinishedMbsNotification()
    {
        TorbeRo.Client.SG.MBS.VMWareVMBackupInfo[] machines;
        TorbeRo.Client.SG.MBS.BackupNotificationVMWare vmwareNotification;
        try
        {
            // Builds the same VM list as GetVmBackupInfos, but with the MBS client types.
            using (VmwareQuery query = new VmwareQuery(BrowserSettings.Create(ContentTypes.VMware, ContentKinds.Backup, false, false, false, false, true, false, false, false, false, true, false, false, false, false, false)))
            {
                machines = GetVmEntries(query).Select(entry => new TorbeRo.Client.SG.MBS.VMWareVMBackupInfo
                {
                    MachineName = ((VmwareEntry)entry).GetName(),
                    Message = string.Empty,
                    Result = TorbeRo.Client.SG.MBS.ActionCommandResult.Success,
                    Size = entry.GetSize()
                }).ToArray();
            }
        }
        catch (Exception exception)
        {
            Logger.Error((object)StringTable.LookupNotificationListError(), exception);
            machines = new TorbeRo.Client.SG.MBS.VMWareVMBackupInfo[0];
        }
        
        vmwareNotification = new TorbeRo.Client.SG.MBS.BackupNotificationVMWare();
        ((BackupEngine)this).ToWebActionInfo(vmwareNotification);
        vmwareNotification.Machines = machines;
        vmwareNotification.HostName = GetHostName();
        // Scanned is the found entries plus the missing VMs, copied is the entries and failed is
        // the missing VMs. Example: 5 entries and 2 missing give 7 scanned, 5 copied and 2 failed;
        // the checked sum throws OverflowException on overflow.
        vmwareNotification.DatabasesScanned = checked(GetInstanceMutex() + machines.Length);
        vmwareNotification.DatabasesCopied = machines.Length;
        vmwareNotification.DatabasesFailed = GetInstanceMutex();
        vmwareNotification.VMWareVersion = GetPlanStatus();
        base.ToWebActionInfo(vmwareNotification);
        // A failed send is logged only when the notification was meant for the end user; otherwise
        // a false result is ignored.
        if (!TorbeRo.Backup.Engine.WebService.MBS.BackupNotification2Proxy.BackupVMWareNotification(vmwareNotification, cancelState) && vmwareNotification.SendNotificationToEndUser)
        {
            Logger.Error(StringTable.LookupEndUserNotificationFailed(), new object[0]);
        }
    }
    
    protected override void SendEmailNotification()
    {
        // Uses the same counting as the MBS notification, built from GetVmBackupInfos.
        TorbeRo.Backup.Engine.WebService.VMWareVMBackupInfo[] machines = GetVmBackupInfos();
        TorbeRo.Backup.Engine.WebService.BackupNotificationVMWare vmwareNotification = new TorbeRo.Backup.Engine.WebService.BackupNotificationVMWare();
        ((BackupEngine)this).ToWebActionInfo(vmwareNotification);
        vmwareNotification.Machines = machines;
        vmwareNotification.HostName = GetHostName();
        vmwareNotification.DatabasesScanned = checked(GetInstanceMutex() + machines.Length);
        vmwareNotification.DatabasesCopied = machines.Length;
        vmwareNotification.DatabasesFailed = GetInstanceMutex();
        vmwareNotification.VMWareVersion = GetPlanStatus();
        notification.BackupVMWareNotification(vmwareNotification);
    }
    
    protected override void SendSmtpNotification()
    {
        TorbeRo.Backup.Engine.WebService.VMWareVMBackupInfo[] machines = GetVmBackupInfos();
        // Passes scanned, copied and failed counts the same way the other notifications do.
        BuildReport().WriteVmwareSummary(GetHostName(), GetPlanStatus(), checked(GetInstanceMutex() + machines.Length), machines.Length, GetInstanceMutex(), machines);
    }
    
    /// <summary>
    /// Builds one entry per disk that ShouldSkipDisk does not exclude, each with its block-level
    /// archive path and changed-block map. ThrowIfInterrupted runs once, before the loop.
    /// </summary>
    protected List<DiskBackupInfo2> CreateDiskInfos(BackupFile vm, SnapshotSet snapshot, List<DiskInfo> disks, string archivePrefix)
    {
        VmPlanSettings settings = (VmPlanSettings)(object)Plan();
        ThrowIfInterrupted();
        List<DiskBackupInfo2> result = new List<DiskBackupInfo2>();
        foreach (DiskInfo disk in disks)
        {
            if (!ShouldSkipDisk(vm, disk, snapshot))
            {
                string diskPath = disk.GetFilePath();
                string archivePath = BackupPathParser.BuildPath(true, archivePrefix, StorageType.BlockLevel, vm.GetName(), diskPath);
                // With tracking on, the change id comes from the metadata stored at the archive
                // path and is empty when none exists. With tracking off, the map ends up empty or
                // null, because GetChangedBlockMap checks the setting again.
                string changeId = settings.UseChangeBlockTracking ? LoadMetadata(archivePath) : StringTable.LookupDefaultText();
                // Hyper-V disks under tracking use a change-tracking path built from the disk's
                // directory and its parent disk name, and they take the change id from the disk
                // itself instead of from stored metadata.
                if (settings.UseChangeBlockTracking && disk is HyperVDiskInfo)
                {
                    string localPath = FileNameHelper.NormalizePath(diskPath);
                    archivePath = BackupPathParser.BuildPath(true, archivePrefix, StorageType.ChangeBlockTracking, vm.GetName(), PathHelper.Combine(PathHelper.GetDirectoryName(localPath), PathHelper.GetFileName(HyperVSnapshotConfig.GetParentDiskName(localPath.TrimStart('\\')))));
                    changeId = disk.GetChangeId();
                }
                
                bool isHyperV = false;
                // An empty change id gives an empty map; otherwise GetChangedBlockMap decides, and
                // it may return null.
                Dictionary<long, long> changedBlocks = (!string.IsNullOrEmpty(changeId)) ? GetChangedBlockMap(vm, changeId, disk, snapshot, out isHyperV) : new Dictionary<long, long>();
                DiskBackupInfo2 info = new DiskBackupInfo2(disk.GetKey(), disk.GetFilePath(), disk.GetChangeId(), disk.GetCapacity(), disk.GetName());
                info.SetChangedBlocks(changedBlocks);
                info.SetDiskId(disk.GetDiskId());
                info.SetArchivePath(archivePath);
                // isHyperV is true only when a valid change id was queried on a HyperVVmHost.
                info.SetIsHyperV(isHyperV);
                result.Add(info);
            }
        }
        return result;
    }
    
    /// <summary>
    /// Returns null unless tracking is on, the change id is not empty and the disk accepts that id
    /// as valid; only then is the subclass's GetChangedBlocks called and the block count logged.
    /// </summary>
    private Dictionary<long, long> GetChangedBlockMap(BackupFile vm, string changeId, DiskInfo disk, SnapshotSet snapshot, out bool isHyperV)
    {
        Dictionary<long, long> changedBlocks = null;
        VmPlanSettings settings = (VmPlanSettings)(object)Plan();
        isHyperV = false;
        if (settings.UseChangeBlockTracking && !string.IsNullOrEmpty(changeId))
        {
            Logger.Debug(StringTable.LookupChangedBlocksQuery(), disk.GetDiskId(), changeId, disk.GetChangeId());
            if (disk.IsValidChangeId(changeId))
            {
                if (vm is HyperVVmHost)
                {
                    isHyperV = true;
                }
                
                changedBlocks = GetChangedBlocks(vm, snapshot, disk, changeId);
                Logger.Debug(StringTable.LookupChangedBlocksCount(), disk.GetDiskId(), changedBlocks.Count);
            }
        }
        
        return changedBlocks;
    }
    
    /// <summary>
    /// Returns the change id from the disk metadata saved at the archive path, or an empty string
    /// when nothing is stored, which CreateDiskInfos turns into an empty changed-block map.
    /// </summary>
    protected string LoadMetadata(string archivePath)
    {
        VMDiskMetadata metadata = LoadMetadata<VMDiskMetadata>(archivePath);
        if (metadata != null)
        {
            return metadata.ChangeID;
        }
        
        return string.Empty;
    }
    
    protected override string GetEventLogMessage()
    {
        // The report draws on the error context, the per-VM tasks, the plan, the status and the
        // plan name.
        return VmReportBuilder.BuildBackupReport((ArchiveErrorContext)((BackupPlanRunner<ErrorReporter>)this).GetPendingBytes(), GetBackupSettings2(), Plan(), ((BackupEngine)this).GetPlanStatus(), Name());
    }
    
    /// <summary>
    /// Resets the job session once, then for each VM name rebuilds the plan's retention policy,
    /// asks GetRetentionItems which items to delete and queues them as one batch on the writer.
    /// FilesToDeleteCount is set on each pass, so after the loop it holds the last VM's count.
    /// </summary>
    protected override void WriteArchiveBlocks(DataWriter writer)
    {
        ((BackupSession)BackupJob).Reset();
        for (int index = 0; index < RaisePlanFlag().Count; index = checked(index + 1))
        {
            // Interruption is checked before each VM, so a stop takes effect between batches.
            ThrowIfInterrupted();
            string vmName = RaisePlanFlag()[index];
            retentionSettings = new PlanRetentionPolicy(((BaseBackupPlan)VmPlan()).GetRetentionPolicy(), true);
            List<DeleteItem> items = GetRetentionItems(BackupJob, vmName, retentionSettings);
            int deleteCount = items.Count;
            ((BackupEngine)this).GetPlanStatus().FilesToDeleteCount = deleteCount;
            Logger.Debug(StringTable.LookupFilesToDelete(), deleteCount);
            ((BackupPlanRunner<ErrorReporter>)this).QueueDeleteBatch(writer, new List<BackupOperation>(items));
        }
    }
    
    /// <summary>
    /// The base version throws; any subclass whose runs reach WriteArchiveBlocks with VM names must
    /// override it.
    /// </summary>
    protected virtual List<DeleteItem> GetRetentionItems(BackupJob2 job, string vmName, RetentionPolicy policy)
    {
        throw new Exception(StringTable.LookupString974());
    }
    
    protected abstract string GetHostName();
    
    internal override bool UsesPreviousGeneration()
    {
        return true;
    }
    
    protected abstract void SetVmNames(List<string> names);

    protected abstract VmBackupTask CreateBackupItem(BackupFile vm);
    
    protected abstract void ExecuteCopy(IBackupTask host, BackupFile vm, VmBackupTask task);
    
    protected abstract TorbeRo.Client.SG.MBS.BackupObjectTypes GetBackupObjectType();
    
    protected abstract Dictionary<long, long> GetChangedBlocks(BackupFile vm, SnapshotSet snapshot, DiskInfo disk, string changeId);
    
    protected abstract void CollectDiskFiles(BackupFile vm, List<DiskBackupInfo2> disks, string archivePrefix, string tempPath, List<Stream> streams);
    
    protected abstract bool ShouldSkipDisk(BackupFile vm, DiskInfo disk, SnapshotSet snapshot);
    
    /// <summary>
    /// Used by ReportMissingVms; List.Contains compares names with default, case-sensitive string
    /// equality.
    /// </summary>
    private bool IsNotProcessed(string vmName)
    {
        return !vmNames.Contains(vmName);
    }
}
