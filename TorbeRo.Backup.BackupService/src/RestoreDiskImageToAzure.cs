/*
 * Restores backed-up disk images to an Azure or a VMware ESXi target, and reads the stored restore
 * map of a backed-up file. Both restore tasks fill hooks of DiskImageRestoreOperation:
 * PrepareRestoreDisk wraps each disk in a source-to-target stream, puts that stream in a CopyJob
 * and queues the job on Restorer, and SaveRunSummary does the work left after the copies. The
 * VMware task needs OnRestoreStarting to run before any PrepareRestoreDisk, because
 * CreateVirtualMachine sets the server version, connection name, config path and disk list that
 * PrepareRestoreDisk reads. RestoreMapBuilder parses the map stored on the archive target into a
 * BackupInfo, or returns null when there is none.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

using TorbeRo.Backup.Engine;
using TorbeRo.Backup.Engine.Plan;
using TorbeRo.Backup.Engine.Status;
using TorbeRo.Backup.Engine.VM;
using TorbeRo.Backup.DiskImage.data;
using TorbeRo.Backup.DiskImage.streams;
using TorbeRo.Backup.ESXiEngine;
using TorbeRo.Backup.VM.ESXi.Config;
using TorbeRo.Base;
using TorbeRo.Base.Arguments;
using TorbeRo.Base.StreamImpl;

using TorbeRo.Backup.Engine.MBS.Support;
using TorbeRo.Backup.DiskImage.MBS;
using App.Strings;

/// <summary>
/// Restores to Azure through one activator that all disks share, and keeps every disk stream so
/// that the copy-on-write step can reach them after the copies.
/// </summary>
class AzureRestoreTask : DiskImageRestoreOperation
{
	/// <summary>
	/// Shared by all disks, so each ConfigureRestoreDisk call overwrites TargetLocation.AzureVmType
	/// and the value left is the one from the last disk prepared.
	/// </summary>
	ActivateStreamRestoreToAzure targetStreamActivator;
	/// <summary>
	/// Filled in ConfigureRestoreDisk and passed to CreateCopyOnWriteForRestoredDisksProcessor in
	/// SaveRunSummary.
	/// </summary>
	private readonly List<RestoreDiskImageToAzureStream> disk = new List<RestoreDiskImageToAzureStream>();

	public AzureRestoreTask(RestoreDiskImagePlan plan)
		: base(plan)
	{
		targetStreamActivator = new ActivateStreamRestoreToAzure(
			new CloudConnection(),
			DiskImagePlan.RestoreToAzure);
	}

	override protected void PrepareRestoreDisk(RestoreDisk disk)
	{
		Logger.Warn(StringTable.StartingRestorationToAzure());
        ConfigureRestoreDisk(disk);
	}

	protected void ConfigureRestoreDisk(RestoreDisk disk)
	{
	    DiskImagePlan.RestoreToAzure.InstancePlanTag = DiskImagePlan.Name;
        DiskImagePlan.RestoreToAzure.InstanceNameTag = Plan().GetActualConnection().BackupPath + StringTable.GetString672();
		// True for every restore type except AzureVMRestore, and the same flag drives both
		// DoPrepare and the stream's copy-on-write behaviour.
		var copyOnWriteBehaviour = DiskImagePlan.RestoreToAzure.AzureRestoreType != RestoreToAzureArgs.AzureRestoreTypeEnum.AzureVMRestore;
        DiskImagePlan.DiskPrepareOptions.DoPrepare = copyOnWriteBehaviour;

		// A GPT disk that stays GPT gives a Generation2 VM. An MBR disk, or a GPT disk with
		// ConvertToMBR set, gives Generation1.
		if(disk.SourceDisk.PartitionTableType == PartitionTableType.GPT && !DiskImagePlan.ConvertToMBR)
		{
			targetStreamActivator.TargetLocation.AzureVmType = RestoreToAzureArgs.AzureVmTypeEnum.Generation2;
			Logger.Info(StringTable.AzureVmVGeneration2());
		}
		else
		{
			targetStreamActivator.TargetLocation.AzureVmType = RestoreToAzureArgs.AzureVmTypeEnum.Generation1;
			Logger.Info(StringTable.AzureVmVGeneration1());
		}			

		Logger.Info(StringTable.GetString677());
		var diskForRestore = new RestoreDiskImageToAzureStream(new DiskImageSource(disk), targetStreamActivator, copyOnWriteBehaviour, DiskImagePlan.DiskPrepareOptions);
		this.disk.Add(diskForRestore);
		// The ChangeStatus callback writes each progress message into the plan status, and
		// OnRestoreStopped is attached before the job is queued.
		CopyJob processor = new CopyJob(planStatus, diskForRestore, Connection2, new JobCallbacks.JobCallback(ChangeStatus), false);

		processor.AddStoppedHandler(new EventHandler<EventArgs>(OnRestoreStopped));
		Restorer.AddProcessor(processor);
	}

	/// <summary>
	/// Saves the status as Completing, queues the copy-on-write processor after the per-disk jobs,
	/// calls Process, then sets the status back to Working.
	/// </summary>
	override protected void SaveRunSummary()
	{
		((CopyStatus)GetPlanStatus()).Save(ExecutionStatus.Completing);
        Logger.Info(StringTable.GetString422());
		Restorer.AddProcessor(new CreateCopyOnWriteForRestoredDisksProcessor(this.disk, targetStreamActivator, new CreateCopyOnWriteForRestoredDisksProcessor.ChangeStatus(ChangeState)));
		GetPlanStatus().Description = StringTable.Cleaning_up();
		Restorer.Process();

		((CopyStatus)GetPlanStatus()).Save(ExecutionStatus.Working);

		Logger.Info(StringTable.GetString423());
	}

	override protected void FinishRun()
	{
		targetStreamActivator.CreateOutputStream(false).SetChunkSize(-1);
	}

	/// <summary>
	/// Used as the CopyJob callback and does the same as ChangeState, which exists for the
	/// processor's own delegate type.
	/// </summary>
	private void ChangeStatus(string message)
	{
		GetPlanStatus().Description = message;
		GetPlanStatus().SaveAlways(false);
	}

	private void ChangeState(string message)
	{
		GetPlanStatus().Description = message;
		GetPlanStatus().SaveAlways(false);
	}
}

/// <summary>
/// Restores to VMware by first building a new VM on the ESXi host, then streaming each disk image
/// into that VM's virtual disks.
/// </summary>
class VMwareRestoreTask : DiskImageRestoreOperation
{
	/// <summary>
	/// The fields from here to datastorePath are filled by CreateVirtualMachine and read by
	/// PrepareRestoreDisk.
	/// </summary>
	private Version serverVersion;
	private readonly RestoreToVMwareArgs restoreArgs;
	private readonly RestoreDisk[] restoreDisks;
	private List<DiskBackupInfo2> datastores;
	private String datastorePath;
	private string connectionName;
	protected readonly List<RestoreDiskImageToStreamAdapter> diskStreams = new List<RestoreDiskImageToStreamAdapter>();

	public VMwareRestoreTask(RestoreDiskImagePlan plan)
		: base(plan)
	{
		restoreArgs = plan.RestoreToVMware;
		restoreDisks = plan.RestoreDiskConfiguration;
	}

	override protected void PrepareRestoreDisk(RestoreDisk rd)
	{
		// Create stream and activator for disk
		Logger.Info(StringTable.startedRestore(), rd.Name);
		// First throws when no disk of the created VM has a PathName equal to rd.Name. The names
		// match only because CreateVirtualMachine renamed the restore disks before it declared the
		// VM disks.
		var sourceDatastore = datastores.First(ds => ds.PathName == rd.Name);

		// Needs the serverVersion that CreateVirtualMachine read from the host.
		ESXiAccessorBase.CreateInstance(serverVersion, EngineSettings.RunTimeDirectory);

		VMWareStreamOutput targetStream = new VMWareStreamOutput(restoreArgs.Host,
			restoreArgs.Login, restoreArgs.Password, restoreArgs.Port, datastorePath,
			sourceDatastore.Path, EngineSettings.Instance.VMBufferSize, connectionName, cancelState);

		RestoreDiskImageToStreamAdapter resDisk = new RestoreDiskImageToStreamAdapter(new DiskImageSource(rd), targetStream, true);

		// Add restored disk and it's adapter to list
		diskStreams.Add(resDisk);

		// Unlike the Azure task, this job gets a restore budget from GetRestoreBudget.
		CopyJob processor = new CopyJob(
			planStatus,
			resDisk,
			Connection2,
			new JobCallbacks.JobCallback(ToWebActionInfo),
			GetRestoreBudget()
			);

		processor.AddStoppedHandler(new EventHandler<EventArgs>(OnRestoreStopped));
		Restorer.AddProcessor(processor);
	}

	override protected void OnRestoreStarting()
	{
		CreateVirtualMachine();
	}

	private void CreateVirtualMachine()
	{
		// fix disk names to be specific
		var j = 0;
		// Renames each disk with a 1-based counter, so three disks are formatted with 1, 2 and 3.
		// These names become the VM disk files and the lookup keys in PrepareRestoreDisk.
		foreach (var rd in restoreDisks)
		{
			rd.Name = string.Format(StringTable.vM_SFile(), ++j);
		}

		// Connect to ESXi
		GetPlanStatus().Description = StringTable.creatingVM();
		GetPlanStatus().SaveAlways(false);

		var factory = new EsxiConnectionInfo();
		var connParams = (EsxiConnectionSettings)factory.CreateConnParamsWrapper();
		connParams.Server = restoreArgs.Host;
		connParams.UserName = restoreArgs.Login;
		connParams.Password = restoreArgs.Password;

		// The using block disposes the accessor even when a step below throws, while Disconnect
		// runs only on the normal path.
		using (var accessor = (ProgressReporter)factory.CreateRemoteAccessor(connParams))
		{
			connectionName = factory.GetName();
			var logFunc = new ProgressReporter.LogStringFunc(HandleESXLog);
			accessor.ActionNotify += logFunc;

			// Kept for ESXiAccessorBase.CreateInstance in PrepareRestoreDisk.
			serverVersion = accessor.GetVersion().ToClientVersion();

			// Create VM
			var env = (DiskRecord)accessor.GetEnvironmentBrowser(restoreArgs.RestoreToHost, cancelState);
			// Find returns null when the datastore name does not match. The run stops then, before
			// any existing VM is touched.
			var ds = env.GetDataStores().Find(it => it.PathName == restoreArgs.Datastore);
			if (ds == null)
				throw new Exception(string.Format("Datastore {0} was not found on the target host.", restoreArgs.Datastore));

			// find required guestOS
			var guestId = String.IsNullOrEmpty(restoreArgs.GuestId) ? StringTable.DefaultGuestId() : restoreArgs.GuestId;

			var os = env.GetGuestOSDescriptors().FirstOrDefault(it => it.Id == guestId);

			if (os == null)
				throw new Exception(string.Format(StringTable.UnsupportedGuestOs(), guestId));
			
			// A VM with the same name is powered off if it is running and then removed. This
			// happens only after the datastore and guest OS checks have passed.
			var existingVm = (VirtualMachineHost)env.GetVirtualMachines(cancelState).Find(it => it.Name == restoreArgs.VmName);

			if (existingVm != null)
			{
				GetPlanStatus().Description = StringTable.VMPoweringOff();
				GetPlanStatus().SaveAlways(false);

				if (existingVm.GetPowerState() == VMPowerStates.PoweredOn)
					existingVm.PowerOff(cancelState);
				existingVm.Remove(cancelState);
			}

			GetPlanStatus().Description = StringTable.CreatingDescriptorOfAVM();
			GetPlanStatus().SaveAlways(false);

			var config = new VMConfigESXi
			{
				MemoryMB = restoreArgs.MemoryMB,
				NumCPUs = restoreArgs.NumCPUs,
				GuestId = os.Id
			};

			// Only the first disk decides the firmware. GPT sets the efi value, and any other
			// table type keeps the config default.
			if (restoreDisks.FirstOrDefault()!=null && restoreDisks.First().SourceDisk != null)
			{
				// set the firmware using DiskInfo from the first disk in plan
				config.Firmware = restoreDisks.First().SourceDisk.PartitionTableType == PartitionTableType.GPT ? StringTable.efi() : config.Firmware;
			}

			config.SetVmLocation(ds.PathName, restoreArgs.VmName);

			// One virtual disk per restore disk, with that disk's capacity. All disks share the
			// thin provisioning and eager scrub flags.
			config.AddVirtualDisks(restoreDisks.Select(it => new VMConfigESXi.VMConfigVirtualDisk
				{
					DiskFile = it.Name,
					DiskSize = it.Capacity,

					ThinProvisioned = restoreArgs.ThinProvisioned,
					EagerlyScrub = restoreArgs.EagerlyScrub
				}).ToArray());

			// No network adapter is added when restoreArgs.Network is empty.
			if (!string.IsNullOrEmpty(restoreArgs.Network))
			{
				config.AddNetwork(os.Network, restoreArgs.Network);
			}

			GetPlanStatus().Description = StringTable.CreatingVM();
			GetPlanStatus().SaveAlways(false);

			var vm = accessor.CreateVirtualMachine(config, restoreArgs.VmName, env, ds,
				false, cancelState);

			// The VM's config path becomes the target path of every VMWareStreamOutput.
			datastorePath = vm.GetConfigPath();

			GetPlanStatus().Description = StringTable.Allocatingdiskspaceonthedatastore();
			GetPlanStatus().SaveAlways(false);

			// Built from the disks the host actually created, so PrepareRestoreDisk can take each
			// disk's datastore Path.
			datastores = new List<DiskBackupInfo2>();
			foreach (var vmDisk in vm.GetDisks())
			{
				datastores.Add(new DiskBackupInfo2(vmDisk.Name, vmDisk.Path, vmDisk.Datastore, vmDisk.Capacity, vmDisk.Key));
			}

			accessor.Disconnect();

			GetPlanStatus().Description = StringTable.Cleaning_up();
			GetPlanStatus().SaveAlways(false);
		} 
	}

	/// <summary>
	/// Runs only when PowerOnAfterRestore is set. It opens a new ESXi connection and powers on the
	/// VM found by name. If no VM has that name, the power-on is skipped without an error.
	/// </summary>
	override protected void SaveRunSummary()
	{
		if (restoreArgs.PowerOnAfterRestore)
		{
			GetPlanStatus().Description = string.Format(StringTable.PoweringOnVM(), restoreArgs.VmName);
			GetPlanStatus().SaveAlways(false);
			Logger.Info(StringTable.PoweringOnVM(), restoreArgs.VmName);

		    var factory = new EsxiConnectionInfo();
            var connParams = (EsxiConnectionSettings)factory.CreateConnParamsWrapper();
            connParams.Server = restoreArgs.Host;
            connParams.UserName = restoreArgs.Login;
            connParams.Password = restoreArgs.Password;

            using (var accessor = (ProgressReporter)factory.CreateRemoteAccessor(connParams))
			{
			    var env = (DiskRecord)accessor.GetEnvironmentBrowser(restoreArgs.RestoreToHost, cancelState);
                var vm = env.GetVirtualMachines(cancelState).Find(it => it.Name == restoreArgs.VmName);

				if (vm != null)
				{
                    vm.PowerOn(env, cancelState);
				}
				accessor.Disconnect();
			}
			GetPlanStatus().Description = StringTable.Cleaning_up();
			GetPlanStatus().SaveAlways(false);
		}
	}

	override protected void FinishRun()
	{
	}

	/// <summary>
	/// Each notification from the ESXi accessor is passed to CreateError together with the plan.
	/// </summary>
	private void HandleESXLog(object sender, ActionNotifyEventArgs e)
	{
        GetErrorCreator().CreateError(e.Message, Plan());
	}
}

/// <summary>
/// Reads the restore map that the archive target stores for one block-level source file.
/// </summary>
class RestoreMapBuilder : IBackupInfoGetterFromTarget
{
    readonly ArchiveContext archive;
    readonly bool StatusBackupInTheFuture;
    readonly BlockLevelFile source;
    readonly Version internalVersion;
    public RestoreMapBuilder(ArchiveContext archive, BlockLevelFile source, bool StatusBackupInTheFuture)
    {
        this.archive = archive;
        this.source = source;
        this.StatusBackupInTheFuture = StatusBackupInTheFuture;
        // When the flag is false, the constructor reads the internal version from the archive's
        // plan, and the parser below then uses it.
        if (!StatusBackupInTheFuture)
            this.internalVersion = archive.GetPlan().InternalVersion;
    }

    /// <summary>
    /// Returns null when StatusBackupInTheFuture is set, when archive is null, or when no file is
    /// stored for the source GUID. Only that last case logs a warning.
    /// </summary>
    public BackupInfo BuildRestorePlan()
    {
        if ((!StatusBackupInTheFuture) && (archive!=null))
        {
            var targetFile = archive.Target.GetSingleFile(source.GetGuid());

            if (targetFile == null)
            {
                Logger.Warn(StringTable.OBackupPlanWasNotRunBefore(), source.GetGuid(), archive.Target.GetBaseFullPath());
                return null;
            }

            // The Map of the stored entry is parsed with the plan's internal version, and ReadFile
            // fills the new BackupInfo using the current transport.
            var parser = new OptionParser(targetFile.GetEntry().GetFile().Map, internalVersion);

            BackupInfo res = new BackupInfo(internalVersion);

            parser.ReadFile(res, TransportProvider.GetTransport(), null);

            return res;
        }

        return null;
    }
}
