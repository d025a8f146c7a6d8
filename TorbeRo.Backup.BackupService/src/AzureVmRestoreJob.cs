/*
 * Restores a backed-up VM's disks to Azure. The base class calls ProcessVirtualDisk once per disk.
 * That method probes the disk for a system file, picks the Azure VM type from the partition table
 * and queues a copy task on Restorer. The VM type is written into the AzureArgs of the single
 * shared `_azureProvider`, so each disk overwrites it. System disks go to the front of both
 * `_uploadStreamParams` and the task queue. After every copy task has finished, ExecuteDiskUploads
 * queues one switch-off task over the collected stream params and blocks until it completes.
 */
using System;
using System.Collections.Generic;
using App.Strings;
using TorbeRo.Backup.Engine.Plan;
using TorbeRo.Backup.Engine.Plan.VM;
using TorbeRo.Backup.Engine.Status;
using DiscUtils;
using DiscUtils.Partitions;

internal class AzureVmRestoreJob : VmRestoreJobBase
{
    /// <summary>
    /// Stream params in upload order, with system disks at index 0; the switch-off task in
    /// ExecuteDiskUploads receives this list.
    /// </summary>
    private readonly List<AzureVMUploadStreamParams> _uploadStreamParams = new List<AzureVMUploadStreamParams>();
    private readonly AzureProvider _azureProvider;
    /// <summary>
    /// Stays null until a system disk is processed. A data disk processed before any system disk
    /// therefore keeps its own partition-derived type.
    /// </summary>
    private RestoreToAzureArgs.AzureVmTypeEnum? _systemVmType;

    public AzureVmRestoreJob(RestoreVirtualMachinesToCloudPlan p)
        : base(p)
    {
        // The plan is cast to RestoreDiskImagePlanBase only to read its RestoreToAzure arguments.
        this._azureProvider = new AzureProvider(new CloudConnection(), ((RestoreDiskImagePlanBase)p).RestoreToAzure);
    }

    protected override void ConfigureChunkSize()
    {
        // Runs from the base RunBackup before any disk is opened.
        this._azureProvider.GetBlobClient(false).SetChunkSize(-1L);
    }

    protected override void ExecuteDiskUploads(string vmName)
    {
        // The status is saved as Running before the task is queued and as Ready only after
        // WaitForCompletion returns.
        GetPlanStatus().Save(ExecutionStatus.Running);
        Logger.Info(StringTable.GetString422());
        Restorer.AddTask(new SwitchOffTaskParams(_uploadStreamParams, _azureProvider, new SwitchOffTaskParams.DescriptionHandler(this.UpdateDescription)));
        GetPlanStatus().Description = StringTable.GetStatusText();
        Restorer.WaitForCompletion();
        GetPlanStatus().Save(ExecutionStatus.Ready);
        Logger.Info(StringTable.GetString423());
    }

    protected override void ProcessVirtualDisk(VirtualDisk diffDisk, string diskPath, DiskUploadContext disk)
    {
        vmPlan.RestoreToAzure.InstancePlanTag = vmPlan.Name;
        vmPlan.RestoreToAzure.InstanceNameTag = Plan().GetActualConnection().BackupPath + StringTable.GetString672();
        // True for every restore type except FromSnapshot. The same flag drives disk preparation
        // and is passed into the stream params.
        var diagnostic = vmPlan.RestoreToAzure.AzureRestoreType != RestoreToAzureArgs.AzureRestoreTypeEnum.FromSnapshot;
        vmPlan.DiskPrepareOptions.DoPrepare = diagnostic;
        Logger.Info(StringTable.GetString673());
        // Yields true only when the probed path exists on the disk's file system, with false
        // passed as the fallback.
        bool isRestoringSystem = DiskFileSystemChecks.Probe<bool>(diffDisk, (fs) =>
        {
            var osProductInfoFilePath = StringTable.GetString678();
            bool exists = fs.Exists(osProductInfoFilePath);
            return new DiskFileSystemChecks.ExistenceResult<bool>(exists, exists);
        }, false);

        // A GPT disk with BIOS boot, and any MBR or unpartitioned disk, both map to BIOS. Only a
        // GPT disk without BIOS boot maps to Generation2.
        if (diffDisk.IsPartitioned && diffDisk.Partitions is GuidPartitionTable)
        {
            if (((GuidPartitionTable) diffDisk.Partitions).IsBiosBoot())
            {
                _azureProvider.AzureArgs.AzureVmType = RestoreToAzureArgs.AzureVmTypeEnum.BIOS;
                Logger.Info(StringTable.GetString674());
                Logger.Info(StringTable.GetString675());
            }
            else
            {
                _azureProvider.AzureArgs.AzureVmType = RestoreToAzureArgs.AzureVmTypeEnum.Generation2;
                Logger.Info(StringTable.GetString676());
            }
        }
        else
        {
            _azureProvider.AzureArgs.AzureVmType = RestoreToAzureArgs.AzureVmTypeEnum.BIOS;
            Logger.Info(StringTable.GetString675());
        }

        // Once a system disk has set the VM type, data disks keep that type.
        if (isRestoringSystem)
            _systemVmType = _azureProvider.AzureArgs.AzureVmType;
        else if (_systemVmType.HasValue)
            _azureProvider.AzureArgs.AzureVmType = _systemVmType.Value;

        Logger.Info(StringTable.GetString677());
        var vmStreamParams = new AzureVMUploadStreamParams(new DiskStreamSource(diffDisk.Content, diskPath, diffDisk.Geometry, disk.Buffers), _azureProvider, diagnostic, vmPlan.DiskPrepareOptions);

        var op = new CopyJob(planStatus, vmStreamParams, Connection2, new JobCallbacks.JobCallback(this.OnCancelingErase), false);
        op.AddStoppedHandler(new EventHandler<EventArgs>(OnRestoreStopped));

        // For disks processed in the order data1, system, data2, the list becomes [system, data1,
        // data2], and the system copy task is queued at position 0.
        if (isRestoringSystem)
        {
            _uploadStreamParams.Insert(0, vmStreamParams);
            Restorer.AddTask(op, 0);
        }
        else
        {
            _uploadStreamParams.Add(vmStreamParams);
            Restorer.AddTask(op);
        }
    }

    /// <summary>
    /// Callback for the copy job; it forces a save so the message is persisted at once.
    /// </summary>
    private void OnCancelingErase(string message)
    {
        GetPlanStatus().Description = message;
        GetPlanStatus().SaveAlways(false);
    }

    /// <summary>
    /// Handler for the switch-off task's progress text; it updates and force-saves the plan status.
    /// </summary>
    private void UpdateDescription(string op)
    {
        GetPlanStatus().Description = op;
        GetPlanStatus().SaveAlways(false);
    }
}
