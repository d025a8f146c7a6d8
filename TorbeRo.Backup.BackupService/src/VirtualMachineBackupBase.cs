/*
 * Runs backups for virtual machine plans. It picks each VM that the plan's selection mode admits
 * and hands it to a subclass for the copy. It then records the files that come back, queues
 * retention deletions, and builds notifications and reports from the list of per-VM tasks.
 * backupResults gets one VmBackupTask for each attempted VM, and the notification, report,
 * event-log and run-mode methods all read it, so it has to be filled before they run.
 * VirtualMachineTestRestore restores a plan's disks for testing: it collects a disk entry per
 * restored disk and verifies them all when the status is finished.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using App.Strings;
using TorbeRo.Backup.Engine;
using TorbeRo.Backup.Engine.BackupBrowser.VM;
using TorbeRo.Backup.Engine.Cloud.Connection;
using TorbeRo.Backup.Engine.Plan;
using TorbeRo.Backup.Engine.Plan.VM;
using TorbeRo.Backup.Engine.Status.Error.License;
using TorbeRo.Backup.Engine.Status.Error.VirtualMachine;
using TorbeRo.Backup.Engine.Utils.Report;
using TorbeRo.Backup.Engine.VM;
using TorbeRo.Backup.ESXiEngine;
using TorbeRo.Client.Cache;
using MbsClient = TorbeRo.Client.SG.MBS;
using WebService = TorbeRo.Backup.Engine.WebService;

/// <summary>
/// Subclasses supply CreateVmBackup, BackupVm and GetHostName. This base drives VM selection,
/// per-VM error handling, retention queuing and the notifications.
/// </summary>
internal abstract class VirtualMachineBackupBase : BackupEngineBase
{
    public long ByteCount;
    protected ArchiveWriter storage;
    protected BackupOptions backupFileSettings;
    protected string vmWareVersion = string.Empty;
    /// <summary>
    /// A nonzero value becomes one aggregated VMNotFoundError in ResolveErrors. It is also added to
    /// the scanned total in each of the three notification methods.
    /// </summary>
    protected int vmNotFoundCount;

    /// <summary>
    /// An entry is added before BackupVm runs, so a VM whose copy throws still appears, counted as
    /// failed, in notifications and reports.
    /// </summary>
    protected readonly List<VmBackupTask> backupResults = new List<VmBackupTask>();
    /// <summary>
    /// Each path gets its own retention pass in OnQueueReady.
    /// </summary>
    protected readonly List<string> pathsToProcess = new List<string>();

    public BackupProgressTracker summary = new BackupProgressTracker();

    /// <summary>
    /// Holds only VMs whose BackupVm returned without throwing.
    /// </summary>
    protected List<BackupFile> processedVms = new List<BackupFile>();

    protected VirtualMachineBackupBase(BackupVirtualMachinesPlan plan, BackupTaskContext folderBrowser)
        : base(plan, folderBrowser)
    {
        // Zeroes the stored VM count and persists it at construction, so the status starts at zero
        // until GetPlanStatus copies the tracker totals.
        base.GetPlanStatus().VmCount = 0;
        base.GetPlanStatus().Save();
    }

    BackupVirtualMachinesPlan VmPlan()
    {
        return (BackupVirtualMachinesPlan)Plan();
    }

    public static new string GetPendingBytes()
    {
        return StringTable.GetString698();
    }

    /// <summary>
    /// Each call enumerates the task's VM list afresh. It returns the first VM that the plan admits
    /// and whose xj() value is not yet in processedNames, adding that value to the list. It returns
    /// null once none remain, so callers loop with the same list until null. Example: SelectedVM
    /// with {A, B} and VMs A, C, B gives A, then B, then null.
    /// </summary>
    protected BackupFile FindNextVm(IBackupTask task, List<string> processedNames)
    {
        foreach (BackupFile vm in task.xI(cancelState))
        {
            bool s = false;
            // AllVM admits every VM, SelectedVM only names listed in the plan, and RunningOnly
            // only VMs in the powerOn state. Any other type admits none.
            if (VmPlan().VMBackupType == VMBackupTypes.AllVM)
            {
                s = true;
            }
            else if (VmPlan().VMBackupType == VMBackupTypes.SelectedVM && VmPlan().VirtualMachines.Contains(vm.xj()))
            {
                s = true;
            }
            else if (VmPlan().VMBackupType == VMBackupTypes.RunningOnly && vm.xL() == VMPowerStates.powerOn)
            {
                s = true;
            }
            // Checking processedNames means a VM name seen twice in the list is handed out once.
            if (s && !processedNames.Contains(vm.xj()))
            {
                processedNames.Add(vm.xj());
                return vm;
            }
        }
        return null;
    }

    protected override bool CheckLicense()
    {
        PlanCleaner.qc licInfo = PlanCleaner.I();
        // If BMG is false, a license error is recorded and false is returned, so the base license
        // check is not reached.
        if (!licInfo.BMG)
        {
            GetErrorCollector().AddError(VMLicenseSocketError.GetInstance(licInfo.BMg), typeof(CopyProgressLine), ProgressLineIds.Cwd);
            return false;
        }
        return base.CheckLicense();
    }

    protected override void ResolveErrors()
    {
        // Missing VMs are reported as one error carrying the count, not one error per VM.
        if (vmNotFoundCount > 0)
        {
            VMNotFoundError error = VMNotFoundError.GetInstance(vmNotFoundCount);
            GetErrorCollector().AddError(error);
        }

        base.ResolveErrors();
    }

    /// <summary>
    /// Hides the base method with new, so calls through a base-typed reference reach the base
    /// version. It copies the tracker's size, marked count and file count into the plan status and
    /// saves unconditionally.
    /// </summary>
    public new void GetPlanStatus()
    {
        base.GetPendingBytes().A(summary.GetTotalSize());
        base.GetPlanStatus().UploadedVmCount = summary.GetMarkedCount();
        base.GetPlanStatus().VmCount = summary.GetFileCount();
        base.GetPlanStatus().SaveAlways();
    }

    protected void HandleProgress(object sender, alr e)
    {
    }

    /// <summary>
    /// With fileInfo present, it is added straight to the task as a data file. Otherwise the
    /// metadata index for historyPath is looked up. No index means the task gets a failure message:
    /// the size-limit text when isStarted or H() is true, a generic text otherwise. A found index
    /// is turned into a VMFile.
    /// </summary>
    protected void RecordRestorableFile(BackupItemWithPath fileInfo, string historyPath, VmBackupTask vmTask)
    {
        Logger.A(StringTable.LookupString970(), fileInfo != null, historyPath);

        if (fileInfo == null)
        {
            BackupMetadataIndex index = BackupJob.C(historyPath);

            if (index == null)
            {
                if (isStarted || ((BackupHistory)base.GetPendingBytes()).H())
                {
                    vmTask.A(TorbeRo.Backup.Engine.Properties.Resources.strMessageFileSizeLimitExceeded);
                }
                else
                {
                    vmTask.A(StringTable.LookupString971());
                }
                return;
            }
            VMFile vmFile = new VMFile
                           {
                               FileVersionID = index.B().A().DBId,
                               DateModifiedUTC = index.B().ModifyDateUTC,
                               HistoryPath = historyPath,
                               OriginalSize = index.B().OriginalSize.GetValueOrDefault(),
                               Size = index.B().CompressedSize,
                               IsFull = index.B().IsBlockLevelFullVersion.HasValue ? index.B().IsBlockLevelFullVersion.GetValueOrDefault() : !index.B().IsDifferential,
                               VMFileType = VMFileType.DataFile
                           };
            vmTask.BackupData().AddFile(vmFile);
            return;
        }

        vmTask.AddFile2(fileInfo, VMFileType.DataFile);
    }

    /// <summary>
    /// Cancellation and aAa propagate unchanged. Any other exception is logged, attached to the
    /// task, turned into an engine error and written as a report record. It is rethrown only when
    /// GetBackupSettings2() is true or a() is non-null; otherwise the caller can go on to the next
    /// VM.
    /// </summary>
    protected void BackupSingleVm(IBackupTask task, BackupFile vm)
    {
        VmBackupTask vmTask = null;
        try
        {
            Logger.a(StringTable.LookupString972(), vm.xj());
            vmTask = CreateVmBackup(vm);
            backupResults.Add(vmTask);

            BackupVm(task, vm, vmTask);
            processedVms.Add(vm);
        }
        catch (OperationCanceledException)
        {
            throw;
        }
        catch (aAa)
        {
            throw;
        }
        catch (Exception ex)
        {
            Logger.b(string.Format(StringTable.LookupString973(), vm), ex);
            // Unwraps a TargetInvocationException so the message stored and reported is the inner
            // one.
            TargetInvocationException invocationException = ex as TargetInvocationException;
            if ((invocationException != null) && (invocationException.InnerException != null))
            {
                ex = invocationException.InnerException;
            }

            // If CreateVmBackup itself threw, vmTask is null: no task message or engine error is
            // created, only the log entry and report record.
            if (vmTask != null)
            {
                vmTask.A(ex.Message);

                // The lock exception is given the VM name before the error is created from it.
                if (ex is ESXiServerCannotLockFileException)
                {
                    ((ESXiServerCannotLockFileException) ex).VmName = vm.xj();
                }

                this.GetErrorCreator().CreateError(ex, this.Plan());
            }

            ReportWriter2.A(new Record(Connection2, ex.Message, OperationTypes.ManualTest, string.Format(StringTable.BI(), task.A(), vm.xj()), 0, Plan().ID, DateTime.UtcNow, 0));
            // The base GetBackupSettings2 returns false, so by default one failing VM does not
            // stop the run.
            if (GetBackupSettings2() || base.GetPendingBytes().a() != null)
            {
                throw;
            }
        }
    }

    protected abstract VmBackupTask CreateVmBackup(BackupFile vm);

    protected abstract void BackupVm(IBackupTask task, BackupFile vm, VmBackupTask vmTask);

    /// <summary>
    /// When vmTask.AllFilesPending() is true, a temp file is uploaded as a Folder entry with
    /// encryption switched off, and then fp and o are called. Afterwards the task's files are
    /// registered in the catalog.
    /// </summary>
    protected void UploadVmFile(VmBackupTask vmTask, string str)
    {
        base.GetPendingBytes().K();

        //remove encryption for VMWare
        Boolean isEncrypted = backupFileSettings.UseEncryption;
        // Set only after the upload returns, so fp and o are skipped when no upload happened.
        bool backupWithoutEncryption = false;
        try
        {
            if (vmTask.AllFilesPending())
            {
                backupFileSettings.UseEncryption = false;
                Connection2.SetBackupOptions(true, backupFileSettings);

                string str2 = vmTask.CreateTempFile();
                vmTask.AddFile2(((BackupHistory)storage).A(new FileUploadTask(str2, str, cancelState), false), VMFileType.Folder);
                backupWithoutEncryption = true;
            }

            if (backupWithoutEncryption)
            {
                base.GetPendingBytes().fp();
                base.GetPendingBytes().o();
            }
        }
        finally
        {
            // Runs even when the upload throws, restoring encryption only if it was on before. If
            // it was off, the settings stay unencrypted as they were.
            if (isEncrypted) //Reset settings to encrypted
            {
                backupFileSettings.UseEncryption = true;
                Connection2.SetBackupOptions(true, backupFileSettings);
            }
        }

        // Checked again after the upload. The catalog gets the file list and the task data only in
        // that case.
        if (vmTask.AllFilesPending())
            {
                Catalog.A(vmTask.BackupData().Files);
                Catalog.A(vmTask.BackupData(), vmTask.BackupData().Files);
            }
    }

    protected override bool IsCloudAccount()
    {
        return true;
    }

    /// <summary>
    /// Builds one info entry per task in backupResults, only when GetPendingBytes() is non-null;
    /// tasks with AllFilesPending() true count as copied, the rest as failed. Scanned is not-found
    /// plus copied plus failed. Example: 2 copied, 1 failed, 1 not found gives scanned 4.
    /// </summary>
    protected override void SendFinishedMbsNotification()
    {
        int num = 0, num2 = 0;
        List<MbsClient.VMWareVMBackupInfo> machines = new List<MbsClient.VMWareVMBackupInfo>();
        if (base.GetPendingBytes() != null)
        {
            foreach (VmBackupTask vmTask in this.backupResults)
            {
                MbsClient.VMWareVMBackupInfo vmInfo = new MbsClient.VMWareVMBackupInfo
                {
                    MachineName = vmTask.BackupData().MachineName,
                    Message = vmTask.ResolvePath(),
                    Result = vmTask.AllFilesPending() ? MbsClient.ActionCommandResult.Success : MbsClient.ActionCommandResult.Failure,
                    Size = vmTask.BackupData().CompressedSize
                };
                machines.Add(vmInfo);
                if (vmTask.AllFilesPending())
                {
                    num2++;
                }
                else
                {
                    num++;
                }
            }
        }
        var bt = new MbsClient.BackupNotificationVMWare();
        this.ToWebActionInfo(bt);
        bt.Machines = machines.ToArray();
        bt.HostName = this.GetHostName();
        bt.DatabasesCopied = num2;
        bt.DatabasesFailed = num;
        bt.DatabasesScanned = this.vmNotFoundCount + num2 + num;
        bt.VMWareVersion = this.vmWareVersion;
        // If the proxy call returns false and the notification is meant for the end user, the
        // session id is only logged. The ToWebActionInfo call with the session id is skipped.
        if (!WebService.MBS.BackupNotification2Proxy.BackupVMWareNotification(bt, this.cancelState) && bt.SendNotificationToEndUser)
        {
            this.LogSessionGuid(bt.SessionID);
            return;
        }
        this.ToWebActionInfo(bt.SessionID);
    }

    protected override MbsClient.BackupObjectTypes GetBackupObjectType()
    {
        return MbsClient.BackupObjectTypes.VM;
    }

    protected abstract string GetHostName();

    /// <summary>
    /// Same counting as the MBS notification. For hybrid plans, a machine marked Success is changed
    /// to Failure unless the web backup status is Success. DatabasesCopied and DatabasesFailed
    /// still follow AllFilesPending() alone.
    /// </summary>
    protected override void SendEmailNotification()
    {
        int failed = 0, succeeded = 0;
        List<WebService.VMWareVMBackupInfo> machines = new List<WebService.VMWareVMBackupInfo>();
        if (base.GetPendingBytes() != null)
        {

            foreach (VmBackupTask vmwareCopyData in backupResults)
            {
                WebService.VMWareVMBackupInfo vmInfo = new WebService.VMWareVMBackupInfo
                                                {
                                                    MachineName = vmwareCopyData.BackupData().MachineName,
                                                    Message = vmwareCopyData.ResolvePath(),
                                                    Result = vmwareCopyData.AllFilesPending() ? WebService.ActionCommandResult.Success : WebService.ActionCommandResult.Failure,
                                                    Size = vmwareCopyData.BackupData().CompressedSize
                                                };
                if (Plan().IsHybrid() && vmInfo.Result == WebService.ActionCommandResult.Success)
                {
                    vmInfo.Result = GetWebBackupStatus() == WebService.BackupStatuses.Success ? WebService.ActionCommandResult.Success : WebService.ActionCommandResult.Failure;
                }
                machines.Add(vmInfo);
                if (vmwareCopyData.AllFilesPending())
                {
                    succeeded++;
                }
                else
                {
                    failed++;
                }
            }
        }

        WebService.BackupNotificationVMWare vmNotification = new WebService.BackupNotificationVMWare();
        this.ToWebActionInfo(vmNotification);
        vmNotification.Machines = machines.ToArray();
        vmNotification.HostName = GetHostName();
        vmNotification.DatabasesCopied = succeeded;
        vmNotification.DatabasesFailed = failed;
        vmNotification.DatabasesScanned = vmNotFoundCount + succeeded + failed;
        vmNotification.VMWareVersion = vmWareVersion;

        this.notification.BackupVMWareNotification(vmNotification);
    }

    /// <summary>
    /// Same per-VM list and counts as the email path without the hybrid adjustment, passed to the
    /// report built by BuildReport.
    /// </summary>
    protected override void SendSmtpNotification()
    {
        int num = 0, num2 = 0;
        List<WebService.VMWareVMBackupInfo> machines = new List<WebService.VMWareVMBackupInfo>();
        if (base.GetPendingBytes() != null)
        {
            foreach (VmBackupTask vmTask in this.backupResults)
            {
                WebService.VMWareVMBackupInfo vmInfo = new WebService.VMWareVMBackupInfo
                {
                    MachineName = vmTask.BackupData().MachineName,
                    Message = vmTask.ResolvePath(),
                    Result = vmTask.AllFilesPending() ? WebService.ActionCommandResult.Success : WebService.ActionCommandResult.Failure,
                    Size = vmTask.BackupData().CompressedSize
                };
                machines.Add(vmInfo);
                if (vmTask.AllFilesPending())
                {
                    num2++;
                }
                else
                {
                    num++;
                }
            }
        }
        this.BuildReport().A(GetHostName(), this.vmWareVersion, this.vmNotFoundCount + num2 + num, num2, num, machines.ToArray());
    }

    protected override string GetEventLogMessage()
    {
        return VmReportBuilder.BuildBackupReport(base.GetPendingBytes(), this.backupResults, this.Plan(), base.GetPlanStatus(), this.Name());
    }

    protected override void OnQueueReady(DataWriter writer)
    {
        ((BackupSession)BackupJob).kD();
        // For each path: check for interruption, gather retention deletions from the main job, add
        // local ones for hybrid plans, then queue one batch.
        for (int i = 0; i < pathsToProcess.Count; i++)
        {
            ThrowIfInterrupted();
            string text = pathsToProcess[i];
            int fileCount = 0;
            List<DeleteItem> list = new List<DeleteItem>();
            list = GetFilesToDelete(BackupJob, text, VmPlan().GetRetentionPolicy());
            List<DeleteItem> localRetentionPolicy = null;
            if (Plan().IsHybrid())
            {
                localRetentionPolicy = GetLocalFilesToDelete(text);
                if (localRetentionPolicy != null)
                {
                    list.AddRange(localRetentionPolicy);
                }
            }
            fileCount = list.Count;
            // Overwritten on every path, so after the loop it holds the count for the last path
            // only.
            base.GetPlanStatus().FilesToDeleteCount = fileCount;
            Logger.a(StringTable.LookupString824(), fileCount);
            QueueDeleteBatch(writer, new List<BackupOperation>(list));
        }
    }

    /// <summary>
    /// The base version throws. OnQueueReady calls it for every entry in pathsToProcess, so a
    /// subclass that fills that list needs to override it.
    /// </summary>
    protected virtual List<DeleteItem> GetFilesToDelete(BackupJob2 job, string str, RetentionPolicy retentionPolicy)
    {
        throw new Exception(StringTable.LookupString974());
    }

    /// <summary>
    /// Saves the value Catalog.a returns for the main connection and applies the one for the hybrid
    /// local connection. It then computes deletions against a job on that connection and restores
    /// the saved value in finally, even if the lookup throws.
    /// </summary>
    private List<DeleteItem> GetLocalFilesToDelete(string str)
    {
        List<DeleteItem> localScope = null;
        ((BackupSession)BackupJob).kD();
        int count = Catalog.a(Connection2);
        try
        {
            BaseConnection actualHybridConnection = this.Plan().GetActualHybridConnection();
            BackupJob2 localJob = base.A(actualHybridConnection, this.BackupJob.A());
            int localNum = Catalog.a(actualHybridConnection);
            Catalog.a(localNum);
            localScope = this.GetFilesToDelete(localJob, str, this.VmPlan().GetRetentionPolicy());
            Logger.A(StringTable.GetString601(), localScope.Count);
        }
        finally
        {
            Catalog.a(count);
        }
        return localScope;
    }

    protected virtual bool GetBackupSettings2()
    {
        return false;
    }

    /// <summary>
    /// Returns at once for an empty list. With flag set, one formatted path is built per VM, with
    /// duplicates dropped, and passed to b().A. If flag is false or that call returns false, z()
    /// runs instead. Any exception is logged and not rethrown.
    /// </summary>
    protected void CleanUpVms(List<BackupFile> vmResources, string str, string str2, bool flag)
    {
        Logger.a(StringTable.LookupString975(), str, str2, vmResources.Count);
        if (vmResources.Count == 0)
        {
            return;
        }
        try
        {
            bool flag2 = false;
            if (flag)
            {
                List<string> list = new List<string>();
                foreach (BackupFile rc in vmResources)
                {
                    string text = string.Format(StringTable.LookupString834(), str2, str, rc.xj());
                    if (list.IndexOf(text) == -1)
                    {
                        list.Add(text);
                    }
                }
                flag2 = ((BackupSession)BackupJob).b().A(list);
            }
            if (!flag2)
            {
                z();
            }
        }
        catch (Exception ex)
        {
            Logger.b(StringTable.LookupString976(), ex);
        }
    }

    /// <summary>
    /// Returns the result of G(str). If that throws, the exception is logged and true is returned.
    /// </summary>
    protected bool TryDeleteFile(string str)
    {
        bool flag = false;
        try
        {
            flag = ((BackupSession)BackupJob).b().G(str);
        }
        catch (Exception ex)
        {
            Logger.b(StringTable.LookupString977(), ex);
            flag = true;
        }
        return flag;
    }

    /// <summary>
    /// HasErrors from the base takes precedence. Otherwise the result is Ok only if every task's
    /// BackupData().IsFull is true, including an empty list, and InComplete as soon as one is not.
    /// Example: full, full, not full gives InComplete.
    /// </summary>
    public override ArchiveKind GetRunMode()
    {
        if (base.GetRunMode() == ArchiveKind.HasErrors)
        {
            return ArchiveKind.HasErrors;
        }
        if (this.backupResults == null)
        {
            return ArchiveKind.NoFiles;
        }
        bool flag = true;
        foreach (VmBackupTask vmTask in this.backupResults)
        {
            flag &= vmTask.BackupData().IsFull;
            if (!flag)
            {
                break;
            }
        }
        if (!flag)
        {
            return ArchiveKind.InComplete;
        }
        return ArchiveKind.Ok;
    }
}

/// <summary>
/// Restores a plan's VM disks for a test run without uploading them. Each disk passed to
/// ProcessVirtualDisk is collected, and FinishStatus verifies the collected disks.
/// </summary>
class VirtualMachineTestRestore : VmRestoreJobBase
{
    readonly RestoreVirtualMachinesToTestPlan testPlan;

    readonly List<DiskEntry> diskEntries = new List<DiskEntry>();

    public VirtualMachineTestRestore(RestoreVirtualMachinesToTestPlan plan)
        : base(plan)
    {
        testPlan = plan;
        // Records feature usage only when the plan is set to delete on success.
        if (testPlan.DeletePlan == DeletePlan.OnSuccess)
        {
            FeatureUsageTracker.A(StatisticsFeature.DeleteConfiguredBackup);
        }
    }

    /// <summary>
    /// Verification runs over whatever disk entries ProcessVirtualDisk added, at the plan's point
    /// in time, and its errors are copied into the collector.
    /// </summary>
    protected override void FinishStatus()
    {
        ScheduledVerificationRun d = new ScheduledVerificationRun(planStatus, diskEntries, testPlan, testPlan.PointInTimeUTC, Connection(), cancelState);
        d.Run(testPlan.IsArchive);
        GetErrorCollector().AddErrors(d.GetErrorList());
    }

    protected override void ExecuteDiskUploads(string text)
    {
        //nothing to do
    }

    protected override void ProcessVirtualDisk(DiscUtils.VirtualDisk disk, string name, DiskUploadContext context)
    {
        Logger.a(StringTable.LookupString978());

        // Sets the context's cache type to NONE before the stream source is built over the disk
        // content.
        context.Btn.QO(CacheType.NONE);
        DiskStreamSource b = new DiskStreamSource(disk.Content, name, disk.Geometry, context.Btn);

        DiskEntry diskEntry = new DiskEntry(name, b);

        // Entries accumulate across calls and are read only in FinishStatus.
        diskEntries.Add(diskEntry);
    }
}
