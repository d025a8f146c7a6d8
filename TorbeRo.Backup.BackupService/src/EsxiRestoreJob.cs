/*
 * Restores virtual machines from backups onto an ESXi host, one machine per pass of the loop in
 * RunBackup. Each pass opens a fresh ESXi connection task, picks the next eligible plan VM with
 * GetNextVirtualMachine, finds the target datastore and hands off to RestoreVirtualMachineSafe.
 * That method turns per-VM exceptions into failure counters and a stored first error, which
 * ResolveErrors and the notification methods read after the loop. RestoreVirtualMachine loads the
 * VM configuration from an archive or the backup catalog, handles a same-named VM already on the
 * host, creates the VM, prepares cold-storage blocks, queues one disk stream per disk and then
 * calls Restorer.Q. backupCatalog must be loaded in RunBackup before any catalog lookup, and
 * totalVMCount and processedVMCount drive the per-VM progress range.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using App.Strings;
using TorbeRo.Base.StreamImpl;
using TorbeRo.Backup.Engine;
using TorbeRo.Backup.Engine.Cloud.Connection;
using TorbeRo.Backup.Engine.Plan;
using TorbeRo.Backup.Engine.Plan.VM;
using TorbeRo.Backup.Engine.PlanHistory;
using TorbeRo.Backup.Engine.Status;
using TorbeRo.Backup.Engine.Status.Error;
using TorbeRo.Backup.Engine.Status.Error.Restore;
using TorbeRo.Backup.Engine.VM;
using TorbeRo.Backup.Engine.Exceptions.VM;
using TorbeRo.Backup.Engine.Utils.Report;
using TorbeRo.Backup.Engine.BackupBrowser.ProgressLines;
using TorbeRo.Backup.BackupService;
using TorbeRo.Backup.VM.ESXi.Config;
using TorbeRo.Backup.ESXiEngine;
using TorbeRo.Backup.DiskImage.blocklevel;
using TorbeRo.Backup.DiskImage.data;
using TorbeRo.Client.Exceptions;
using TorbeRo.Client.SG.MBS;

internal class EsxiRestoreJob : RestoreRunner
{
	/// <summary>
	/// Loaded at the start of RunBackup. GetBackupPoint and CreateDiskRestoreItem read it, so they
	/// must only run after that point.
	/// </summary>
	private BackupCatalog2 backupCatalog;

	private RestoreVirtualMachinesESXiPlan esxiPlan;

	/// <summary>
	/// Set when a DecryptionFailedException is caught. While it is set, ResolveErrors reports an
	/// invalid-password error instead of the stored first error.
	/// </summary>
	private bool invalidPasswordOccurred = false;

	/// <summary>
	/// Computed on the first loop pass. It is recomputed on each pass while it stays zero, and it
	/// is the divisor for the progress range in RestoreVirtualMachine.
	/// </summary>
	private int totalVMCount;

	/// <summary>
	/// Counts finished passes, failed ones included, because RestoreVirtualMachineSafe catches
	/// per-VM exceptions.
	/// </summary>
	private int processedVMCount = 0;

	/// <summary>
	/// Subtracted from the plan's VM count to give the succeeded figure in reports.
	/// </summary>
	private int failedVMCount;

	/// <summary>
	/// Stores the first error
	/// </summary>
	private Exception firstError = null;

	/// <summary>
	/// Stores the first error message
	/// </summary>
	private string firstErrorMessage = string.Empty;

	public EsxiRestoreJob(RestoreVirtualMachinesESXiPlan plan)
		: base(plan)
	{
		esxiPlan = plan;
		((CopyStatus)GetPlanStatus()).Save(default(ExecutionStatus));
	}

	/// <summary>
	/// Calls GetNextVirtualMachine with a scratch list until it returns null, so the count is the
	/// number of names added to that list. Each call lists the host's VMs again. The overwrite
	/// errors that GetNextVirtualMachine records are also recorded during this counting.
	/// </summary>
	private int CountVirtualMachines(IBackupTask task)
	{
		List<string> processed = new List<string>();
		do
		{
		}
		while (GetNextVirtualMachine(task, processed) != null);

		return processed.Count;
	}

	/// <summary>
	/// Lists the VMs on the host, then walks the plan's VMs in order. A VM qualifies when no host
	/// VM has its NewVMName, when the existing one is not powered on, or when the behavior is
	/// createNew or onlyCreatedDeleted. A running same-named VM under any other behavior is
	/// skipped. Example: plan VMs A (absent on host) and B (running, other behavior) give A, then
	/// null.
	/// </summary>
	private RestoredVirtualMachine GetNextVirtualMachine(IBackupTask task, List<string> processed)
	{
		List<BackupFile> machines = new List<BackupFile>(((SnapshotEntry)(DiskRecord)(object)task.xh(((IRestorePlanView)esxiPlan).b(), (ICancelable)cancelState)).xT((ICancelable)cancelState));
		foreach (RestoredVirtualMachine item in ((IRestorePlanView)esxiPlan).A())
		{
			// Host VMs are matched on the target name (NewVMName), case-insensitively.
			BackupFile existing = machines.Find((BackupFile r) => r.xj().Equals(item.NewVMName, StringComparison.CurrentCultureIgnoreCase));
			bool flag;
			if (existing == null)
			{
				flag = true;
			}
			else
			{
				if (existing.xL() != VMPowerStates.on)
				{
					flag = true;
				}
				else
				{
					if (((IRestorePlanView)esxiPlan).e() == VMRestoreBehavior.createNew)
					{
						flag = true;
					}
					else
					{
						if (((IRestorePlanView)esxiPlan).e() == VMRestoreBehavior.onlyCreatedDeleted)
						{
							flag = true;
						}
						else
						{
							flag = false;
						}
					}
				}
			}
			// The processed list is keyed by the source VMName, not by NewVMName, also
			// case-insensitively.
			if (flag && !Enumerable.Contains(processed, item.VMName, StringComparer.CurrentCultureIgnoreCase))
			{
				// The VM is still returned when overwriting is not allowed. RestoreVirtualMachine
				// then logs it and returns without changing the existing machine.
				if (existing != null && !((IRestorePlanView)esxiPlan).a())
				{
					GetErrorCollector().AddError((BaseError)CannotOverwriteVirtualMachineError.GetInstance());
				}
				processed.Add(item.VMName);
				return item;
			}
		}
		return null;
	}

	protected override bool UseDedup()
	{
		return true;
	}

	/// <summary>
	/// Marks a progress line as completed first. It then refuses cluster connections that do not
	/// support VMs, before any timers start or any catalog is read.
	/// </summary>
	protected override void RunBackup()
	{
		planStatus.ProgressLines.A<CopyProgressLine>(ProgressLineIds.Cwd, delegate(CopyProgressLine line)
		{
			((IProgressLine)line).A(100);
			((IProgressLine)line).CYr = ProgressLineType.Info;
			((IProgressLine)line).A(ProgressLineStatus.Completed);
			((IProgressLine)line).CYq = ProgressLineFormat.Cwx;
		});
		// The feature flag selects whether VM support is read through an SGConnectionWrapper or
		// directly from the connection.
		if (ClusterChecker.A(Connection2) && (FeatureFlags.aC() ? (!((DedupConnection)new SGConnectionWrapper((SGConnection)(object)Connection2)).IsSupportVM) : (!((DedupConnection)(object)Connection2).IsSupportVM)))
		{
			throw new NotSupportedException(StringTable.GetString679());
		}
		StartTimers();
		GetPlanStatus();

		backupCatalog = BackupCatalog2.A(Connection2, ((BackupSession)BackupJob).A(), false);
		List<string> processed = new List<string>();
		// Each pass gets its own connection task, which the using block disposes after that VM.
		// The loop ends when no eligible VM remains.
		while (true)
		{
			EsxiConnectionInfo connectionInfo = new EsxiConnectionInfo();
			EsxiConnectionSettings settings = CreateConnectionSettings(connectionInfo);
			using (IBackupTask task = ((ConnectionBase)connectionInfo).xe((ConnectionSettings)settings))
			{
				// Task errors are reported as they occur through OnTaskError, in addition to the
				// exceptions caught per VM.
				if ((object)task is ProgressReporter)
				{
					((ProgressReporter)(object)task).A(OnTaskError);
				}
				if (totalVMCount == 0)
				{
					totalVMCount = CountVirtualMachines(task);
				}
				RestoredVirtualMachine vm = GetNextVirtualMachine(task, processed);
				if (vm == null)
				{
					Logger.a((object)StringTable.GetString736());
					break;
				}
				if (ClusterChecker.a(Connection2))
				{
					EngineSettings.Instance.FindShareAndConnect(ClusterChecker.B(Connection2));
				}
				// The datastore is looked up by exact name. A missing datastore throws outside
				// RestoreVirtualMachineSafe, so it stops the whole loop rather than failing one
				// VM.
				DiskRecord diskRecord = (DiskRecord)(object)task.xh(((IRestorePlanView)esxiPlan).b(), (ICancelable)cancelState);
				ThrottleGate datastore = diskRecord.c().Find(IsTargetDatastore);
				if (datastore == null)
				{
					throw new Exception(StringTable.GetString737() + esxiPlan.Datastore);
				}
				RestoreVirtualMachineSafe(Connection2, vm, new OperationHandlers((ProgressReporter)(object)task, diskRecord, datastore));
			}
			// checked arithmetic throws on overflow instead of wrapping.
			processedVMCount = checked(processedVMCount + 1);
		}
	}

	/// <summary>
	/// Sets the global decryption password before each VM. Any exception is logged, written to the
	/// report with a zero size, counted as a failure and, if it is the first one seen, kept for
	/// ResolveErrors.
	/// </summary>
	private void RestoreVirtualMachineSafe(BaseConnection connection, RestoredVirtualMachine vm, OperationHandlers handlers)
	{
		try
		{
			EngineConfiguration.A().a().AdvancedOptions.DecryptionPassword = ((BasePlan)esxiPlan).EncryptionPassword;
			RestoreVirtualMachine(connection, vm, handlers);
		}
		catch (Exception ex)
		{
			Logger.b((object)string.Format(StringTable.GetString738(), (object)vm.NewVMName), ex);
			ReportWriter2.A(new Record(Connection2, ex.Message, OperationTypes.Restore, string.Format(StringTable.BI(), (object)((IBackupTask)handlers.GetPrimaryHandler()).A(), (object)vm.VMName), 0L, Plan().ID, DateTime.UtcNow, 0));
			failedVMCount = checked(failedVMCount + 1);
			if (ex is DecryptionFailedException)
			{
				invalidPasswordOccurred = true;
			}
			// The first error is detected through an empty message, so an exception with an empty
			// message is later replaced by the next one.
			if (string.IsNullOrEmpty(firstErrorMessage))
			{
				firstErrorMessage = ex.Message;
				firstError = ex;
			}
		}
	}

	/// <summary>
	/// A generic error for the first failure is created only when the run was not interrupted by
	/// schedule or manually, no password failure happened, and at least one VM failed.
	/// </summary>
	protected override void ResolveErrors()
	{
		if (InterruptReason != TorbeRo.Backup.BackupService.EngineInterruptedReason.Schedule && InterruptReason != TorbeRo.Backup.BackupService.EngineInterruptedReason.Manual && !invalidPasswordOccurred && failedVMCount > 0)
		{
			GetErrorCreator().CreateError(firstError, Plan());
		}

		if (invalidPasswordOccurred)
		{
			GetErrorCollector().AddError((BaseError)RestoreErrorInvalidPassword.GetInstance());
		}

		base.ResolveErrors();
	}

	/// <summary>
	/// Queues one RestoreFileTask per cold-storage block version. Only when at least one was queued
	/// does it update the status and call Restorer.Q. The logged count is items.Count, including
	/// zero.
	/// </summary>
	private void RestoreColdStorageItems(List<Tuple<ColdStorageObject, ArchiveFileInfo>> items)
	{
		bool hasItems = false;
		for (int i = 0; i < items.Count; i = checked(i + 1))
		{
			Logger.A(StringTable.GetString419(), (object)((ArchiveItem)(BlockLevelFile)(object)items[i].Item1).BK());
			ArchiveFileInfo version = items[i].Item2;
			RestoreFileTask task = new RestoreFileTask((BlockLevelFile)(object)items[i].Item1, version, ((ArchiveSizeInfo)version).B().a(), (BaseRestorePlan)esxiPlan);
			Restorer.A((BackupOperation)task);
			hasItems = true;
		}
		if (hasItems)
		{
			((CopyStatus)GetPlanStatus()).Description = TorbeRo.Backup.Engine.Properties.Resources.strNextRestoreStatusCheck;
			((CopyStatus)GetPlanStatus()).Save();
			Restorer.Q();
		}
		Logger.a(StringTable.GetString739(), (object)items.Count);
	}

	/// <summary>
	/// Calls OG on each cold-storage object. A failure is logged and the loop continues, so one
	/// object cannot stop the rest. It runs from RestoreVirtualMachine's finally block, so it also
	/// runs after a failed disk restore.
	/// </summary>
	private void FreezeColdStorageItems(List<Tuple<ColdStorageObject, ArchiveFileInfo>> items, ICancelable cancelable)
	{
		Logger.a(StringTable.GetString740(), (object)items.Count);
		if (items.Count > 0)
		{
			((CopyStatus)GetPlanStatus()).Description = TorbeRo.Backup.BackupService.Properties.Resource.strFreezingBackColdStorageFiles;
			((CopyStatus)GetPlanStatus()).Save();
			foreach (Tuple<ColdStorageObject, ArchiveFileInfo> item in items)
			{
				try
				{
					item.Item1.OG(cancelable, (object)null);
				}
				catch (Exception ex)
				{
					Logger.B((object)string.Format(StringTable.GetString741(), (object)item.Item1), ex);
				}
			}
		}
	}

	/// <summary>
	/// Creates and fills the target VM, then streams its disks. The VM's progress line is marked
	/// completed before the disk tasks run.
	/// </summary>
	private void RestoreVirtualMachine(BaseConnection connection, RestoredVirtualMachine vm, OperationHandlers handlers)
	{
		GetPlanStatus().ProgressLines.A((IProgressLine)new VMProgressLine(vm.NewVMName, vm.NewVMName, string.Format(StringTable.cl(), (object)vm.NewVMName), StringTable.W()));
		IProgressSource prepareStrategy;
		if (!Plan().IsArchive)
		{
			prepareStrategy = new VmRestoreStrategy<RestoreVirtualMachinesESXiPlan>(esxiPlan, vm, BackupJob, backupCatalog, Restorer, GetHandlers(), Catalog, default(StorageType), cancelState);
		}
		else
		{
			prepareStrategy = new RestorePrepareStrategy(esxiPlan, Connection(), Restorer, GetHandlers(), base.ToWebActionInfo((string)null), cancelState);
		}
		prepareStrategy.AddProgressListener(delegate(object sender, RestorePrepareStrategyProgress e)
		{
		});
		prepareStrategy.RemoveProgressListener(delegate(object sender, RestorePrepareStrategyProgress e)
		{
		});
		prepareStrategy.ClearProgressListeners(delegate(object sender, RestorePrepareStrategyProgress e)
		{
		});
		// Only the configuration load is timed. If it takes more than 15 minutes (for example
		// 16.2), Reconnect replaces the ESXi task and datastore listing in handlers before they
		// are used again.
		DateTime utcNow = DateTime.UtcNow;
		VMConfigESXi config = Plan().IsArchive ? GetArchiveVMConfig(vm) : GetVMConfig(vm);
		double totalMinutes = DateTime.UtcNow.Subtract(utcNow).TotalMinutes;
		Logger.A(StringTable.GetString742(), (object)totalMinutes);
		if (totalMinutes > 15.0)
		{
			Reconnect(handlers);
		}
		// Read after any reconnect, so the address comes from the current primary handler.
		string hostAddress = ((EsxiConnectionInfo)(object)((IBackupTask)handlers.GetPrimaryHandler()).a()).B();
		List<BackupFile> source = new List<BackupFile>(((SnapshotEntry)handlers.GetSecondaryHandler()).xT((ICancelable)cancelState));
		VirtualMachineHost machine = (VirtualMachineHost)(object)source.Find((BackupFile r) => r.xj().Equals(vm.NewVMName, StringComparison.CurrentCultureIgnoreCase));
		// A same-named VM is handled only when overwriting is allowed: xp is called when it is
		// powered on, then xQ. Otherwise the method returns early, and the VM counts as processed
		// but not as failed.
		if (machine != null)
		{
			if (((IRestorePlanView)esxiPlan).a())
			{
				if (((BackupFile)machine).xL() == VMPowerStates.on)
				{
					((BackupFile)machine).xp((ICancelable)cancelState);
				}
				((BackupFile)machine).xQ((ICancelable)cancelState);
			}
			else
			{
				Logger.a((object)(StringTable.GetString743() + vm.NewVMName));
				return;
			}
		}
		// Creates the VM from the loaded configuration. Its path, name and disk list feed the disk
		// streams below.
		machine = handlers.GetPrimaryHandler().A(config, vm.NewVMName, handlers.GetSecondaryHandler(), handlers.GetFallbackHandler(), true, (ICancelable)cancelState);
		Version esxiVersion = ((IBackupTask)handlers.GetPrimaryHandler()).a().A();
		string vmPath = machine.E();
		string vmName = ((BackupFile)machine).xj();
		List<DiskBackupInfo2> disks = new List<DiskBackupInfo2>();
		foreach (BUl disk in ((BackupFile)machine).xk())
		{
			DiskBackupInfo2 diskInfo = new DiskBackupInfo2(((BTs)disk).gk(), ((BTs)disk).gL(), ((BTs)disk).gJ(), ((BTs)disk).gj(), ((BTs)disk).gK());
			diskInfo.A(((BTs)disk).gi());
			disks.Add(diskInfo);
		}
		((IBackupTask)handlers.GetPrimaryHandler()).xg();
		// Archive plans skip cold storage. For other plans, CollectColdStorageItems also restores
		// those blocks before any disk is streamed.
		List<Tuple<ColdStorageObject, ArchiveFileInfo>> coldItems = Plan().IsArchive ? new List<Tuple<ColdStorageObject, ArchiveFileInfo>>() : CollectColdStorageItems(connection, vm, disks, config);
		ESXiAccessorBase.CreateInstance(esxiVersion, EngineSettings.RunTimeDirectory);
		((CopyStatus)GetPlanStatus()).Description = TorbeRo.Backup.BackupService.Properties.Resource.strRestoringVMDisks;
		((CopyStatus)GetPlanStatus()).Save();
		planStatus.ProgressLines.A<VMProgressLine>(vm.NewVMName, delegate(VMProgressLine line)
		{
			((IProgressLine)line).CYr = ProgressLineType.Info;
			((IProgressLine)line).A(100);
			((IProgressLine)line).A(ProgressLineStatus.Completed);
		});
		try
		{
			List<Stream> list = new List<Stream>();
			foreach (DiskBackupInfo2 disk in disks)
			{
				string diskName = GetDiskName(disk, config);
				// Each disk gets a stream that writes into the new VM's folder using the plan's
				// connection host and credentials. All of them are disposed after Restorer.Q
				// returns.
				BUT diskStream = new BUT(esxiPlan.ConnectionHost, ((IRestorePlanView)esxiPlan).c(), ((IRestorePlanView)esxiPlan).D(), ((IRestorePlanView)esxiPlan).C(), vmPath, disk.A(), EngineSettings.Instance.VMBufferSize, hostAddress, (ICancelable)cancelState);
				list.Add((Stream)diskStream);
				IRestoreTask restoreTask = Plan().IsArchive ? CreateArchiveDiskTask(vm, diskName, diskStream) : CreateDiskRestoreItem(vm, diskName, diskStream);
				Restorer.A(restoreTask);
			}
			// Sets the progress range for this VM with integer division. Example: processedVMCount
			// 1 and totalVMCount 4 give 25 to 50.
			Restorer.A(checked(processedVMCount * 100) / totalVMCount);
			Restorer.a(checked((processedVMCount + 1) * 100) / totalVMCount);
			if (FeatureFlags.aC())
			{
				Restorer.A(GetRestoreBudget());
				Restorer.a(StorageLimits.RestoreLimit);
				Restorer.c(false);
			}
			Restorer.Q();
			foreach (Stream stream in list)
			{
				stream.Dispose();
			}
			if (((IRestorePlanView)esxiPlan).E())
			{
				CompleteVirtualMachineRestore(vmName);
			}
			// Checked after the restore has run, so data may already have been written. The
			// exception is caught by RestoreVirtualMachineSafe and counted as a failed VM.
			if (Restorer.H() && FeatureFlags.aC())
			{
				throw new RestoreQuotaExceededException(string.Format(TorbeRo.Backup.Engine.Properties.Resources.strRestoreQuotaLimitExceeded, (object)SizeFormatter.A(StorageLimits.RestoreLimit)))
				{
					RestoreLimit = StorageLimits.RestoreLimit
				};
			}
		}
		finally
		{
			((CopyStatus)GetPlanStatus()).Description = TorbeRo.Backup.Engine.Properties.Resources.strNotStarted;
			((CopyStatus)GetPlanStatus()).Save();
			FreezeColdStorageItems(coldItems, (ICancelable)cancelState);
		}
	}

	/// <summary>
	/// Parses the configuration string stored with the archived VM. A missing backup data object
	/// throws, and the caller counts that VM as failed.
	/// </summary>
	private VMConfigESXi GetArchiveVMConfig(RestoredVirtualMachine vm)
	{
		afQ archivedVM = FindArchivedVM(vm);
		if ((object)archivedVM.a() == null)
		{
			throw new Exception(string.Format(StringTable.GetString744(), (object)vm.VMName));
		}
		return VMConfigESXi.FromString(((BaseVMBackupData)archivedVM.a()).VMConfig);
	}

	/// <summary>
	/// If the archive's G().aB() reports true, it calls G().A with the plan's encryption password
	/// and fetches the archive again before searching. The host name must match exactly, while the
	/// VM name is compared case-insensitively. Each call repeats the whole lookup.
	/// </summary>
	private afQ FindArchivedVM(RestoredVirtualMachine vm)
	{
		afq archive = ToWebActionInfo<afq>((string)null);
		if (((ArchiveContext)archive).G().aB())
		{
			((ArchiveContext)archive).G().A(planStatus, ((BasePlan)RestorePlan).EncryptionPassword, (ICancelable)cancelState);
			archive = ToWebActionInfo<afq>((string)null);
		}
		afP host = Enumerable.FirstOrDefault<afP>((IEnumerable<afP>)archive.A(), (afP h) => h.jU() == vm.HostName);
		if (host == null)
		{
			throw new Exception(string.Format(StringTable.GetString745(), (object)vm.HostName));
		}
		afQ archivedVM = Enumerable.FirstOrDefault<afQ>((IEnumerable<afQ>)host.A(), (afQ v) => v.jU().Equals(vm.VMName, StringComparison.CurrentCultureIgnoreCase));
		if (archivedVM == null)
		{
			throw new Exception(string.Format(StringTable.GetString746(), (object)vm.VMName));
		}
		return archivedVM;
	}

	private IRestoreTask CreateArchiveDiskTask(RestoredVirtualMachine vm, string diskFileName, BUT diskStream)
	{
		// The disk file name must exist in the archived VM (invariant-culture, case-insensitive)
		// before the reader is opened.
		if (Enumerable.FirstOrDefault<afp>((IEnumerable<afp>)FindArchivedVM(vm).B(), (afp f) => string.Compare(f.jU(), diskFileName, StringComparison.InvariantCultureIgnoreCase) == 0) == null)
		{
			throw new Exception(string.Format(StringTable.GetString747(), (object)diskFileName, (object)vm.VMName));
		}
		DiskImageReader reader = new DiskImageReader(BackupPathParser.A(true, vm.HostName, default(StorageType), vm.VMName, (string)null), base.ToWebActionInfo((string)null), AccessMode.readWrite, (ICancelable)cancelState, GetAvailableRestore(), IsIncremental());
		Stream stream = reader.Open(diskFileName, FileMode.Open, FileAccess.Read, FileShare.Read);
		// Non-sparse streams are wrapped with Ownership.Dispose, so disposing the wrapper also
		// disposes the opened stream.
		if (!(stream is DiscUtils.SparseStream))
		{
			stream = DiscUtils.SparseStream.FromStream(stream, DiscUtils.Ownership.Dispose);
		}
		sS task = new sS(GetPlanStatus(), vm.NewVMName, diskFileName, (CancelableOperation)cancelState, stream as DiscUtils.SparseStream, (Stream)diskStream, Connection(), ((DiskUploadContext)reader).Btn, GetRestoreBudget());
		// Each progress event from the archive disk task calls SendPlanStarted.
		task.A(new EventHandler<EventArgs>(OnTaskProgress));
		return task;
	}

	private void OnTaskProgress(object sender, EventArgs e)
	{
		SendPlanStarted();
	}

	/// <summary>
	/// Goes from backup point to the VM folder's metadata index, to the version at the point's
	/// ModifyDateUTC, to its config file. Each missing step throws with the VM name.
	/// </summary>
	private VMConfigESXi GetVMConfig(RestoredVirtualMachine vm)
	{
		VMBackupPoint backupPoint = GetBackupPoint(vm);
		BackupMetadataIndex index = BackupJob.C(BackupPathParser.A(true, vm.HostName, default(StorageType), vm.VMName));
		if (index == null)
		{
			throw new Exception(string.Format(StringTable.LookupString748(), (object)vm.VMName));
		}
		ArchiveFileInfo version = index.a(backupPoint.ModifyDateUTC);
		if (version == null)
		{
			throw new Exception(string.Format(StringTable.LookupString749(), (object)vm.VMName));
		}
		BlockLevelFile configFile = (BlockLevelFile)(object)((ArchiveSizeInfo)version).kp();
		if (configFile == null)
		{
			throw new Exception(string.Format(StringTable.LookupString750(), (object)vm.VMName));
		}
		((CopyStatus)GetPlanStatus()).Save(ExecutionStatus.DownloadConfigFile);
		// A config file held in cold storage gets Rq called on it before it is read.
		if ((object)configFile is ColdStorageObject)
		{
			((CopyStatus)GetPlanStatus()).Description = TorbeRo.Backup.BackupService.Properties.Resource.strPreparingConfigFile;
			((CopyStatus)GetPlanStatus()).Save();
			configFile.Rq((ICancelable)CancelHandle);
		}
		((CopyStatus)GetPlanStatus()).Description = TorbeRo.Backup.BackupService.Properties.Resource.strCreatingVirtualMachine;
		((CopyStatus)GetPlanStatus()).Save();
		VMConfigESXi config = null;
		using (Stream stream = configFile.Fo(CancelHandle))
		{
			config = VMConfigESXi.FromXmlStream(stream);
		}
		return config;
	}

	/// <summary>
	/// Resolves host, then VM, then the backup point at the plan's PointInTime. Only a missing
	/// point throws BackupMachineNotFoundException; the other two throw a plain Exception.
	/// </summary>
	private VMBackupPoint GetBackupPoint(RestoredVirtualMachine vm)
	{
		BackupHostEntry host = backupCatalog.A(vm.HostName);
		if (host == null)
		{
			throw new Exception(string.Format(StringTable.LookupString751(), (object)vm.HostName));
		}
		BackupVMEntry vmEntry = host.A(vm.VMName);
		if (vmEntry == null)
		{
			throw new Exception(string.Format(StringTable.LookupString752(), (object)vm.VMName));
		}
		VMBackupPoint backupPoint = vmEntry.A(((BaseRestorePlan)esxiPlan).PointInTime);
		if (backupPoint == null)
		{
			throw new BackupMachineNotFoundException(string.Format(StringTable.LookupString753(), (object)vm.VMName));
		}
		return backupPoint;
	}

	/// <summary>
	/// Repeats GetBackupPoint's lookups, then finds this disk's version at the point's
	/// ModifyDateUTC. Block-level v2 versions go to an sW item with the catalog and encryption
	/// password, and other versions to a RestoreFileItem2.
	/// </summary>
	private RestoreFileItem2 CreateDiskRestoreItem(RestoredVirtualMachine vm, string diskName, BUT diskStream)
	{
		BackupHostEntry host = backupCatalog.A(vm.HostName);
		if (host == null)
		{
			throw new Exception(string.Format(StringTable.LookupString751(), (object)vm.HostName));
		}

		BackupVMEntry vmEntry = host.A(vm.VMName);
		if (vmEntry == null)
		{
			throw new Exception(string.Format(StringTable.LookupString752(), (object)vm.VMName));
		}

		VMBackupPoint backupPoint = vmEntry.A(((BaseRestorePlan)esxiPlan).PointInTime);
		if (backupPoint == null)
		{
			throw new BackupMachineNotFoundException(string.Format(StringTable.LookupString753(), (object)vm.VMName));
		}

		string path = BackupPathParser.A(true, vm.HostName, default(StorageType), vm.VMName, diskName);
		BackupMetadataIndex index = BackupJob.C(path);
		if (index == null)
		{
			throw new Exception(string.Format(StringTable.LookupString754(), (object)diskName, (object)vm.VMName));
		}

		ArchiveFileInfo version = index.a(backupPoint.ModifyDateUTC);
		if (version == null)
		{
			throw new Exception(string.Format(StringTable.LookupString755(), (object)vm.VMName, (object)backupPoint.ModifyDateUTC));
		}
		if (!version.IsBlockLevel2)
		{
			return new RestoreFileItem2(path, (Stream)diskStream, ((IRestorePlanView)esxiPlan).D(), version);
		}

		return new sW(Catalog, (CancelableOperation)null, path, (Stream)diskStream, ((BasePlan)esxiPlan).EncryptionPassword, version);
	}

	/// <summary>
	/// Opens a separate connection, lists the datastore again and calls xP on the restored VM.
	/// Enumerable.Single throws unless exactly one VM has the name.
	/// </summary>
	private void CompleteVirtualMachineRestore(string vmName)
	{
		EsxiConnectionInfo connectionInfo = new EsxiConnectionInfo();
		EsxiConnectionSettings settings = CreateConnectionSettings(connectionInfo);

		using (IBackupTask task = ((ConnectionBase)connectionInfo).xe((ConnectionSettings)settings))
		{
			DiskRecord diskRecord = (DiskRecord)(object)task.xh(((IRestorePlanView)esxiPlan).b(), (ICancelable)cancelState);
			((BackupFile)(VirtualMachineHost)(object)Enumerable.Single<BackupFile>((IEnumerable<BackupFile>)((SnapshotEntry)diskRecord).xT((ICancelable)cancelState), (BackupFile r) => r.xj().Equals(vmName, StringComparison.CurrentCultureIgnoreCase))).xP((SnapshotEntry)diskRecord, (ICancelable)cancelState);
		}
	}

	/// <summary>
	/// The old primary handler is disposed and cleared before a new task and datastore listing are
	/// created from the plan's settings.
	/// </summary>
	private void Reconnect(OperationHandlers handlers)
	{
		((IBackupTask)handlers.GetPrimaryHandler()).xg();
		((IBackupTask)handlers.GetPrimaryHandler()).Dispose();
		handlers.SetPrimaryHandler((ProgressReporter)null);
		EsxiConnectionInfo connectionInfo = new EsxiConnectionInfo();
		EsxiConnectionSettings settings = CreateConnectionSettings(connectionInfo);
		handlers.SetPrimaryHandler((ProgressReporter)(object)((ConnectionBase)connectionInfo).xe((ConnectionSettings)settings));
		handlers.SetSecondaryHandler((DiskRecord)(object)((IBackupTask)handlers.GetPrimaryHandler()).xh(((IRestorePlanView)esxiPlan).b(), (ICancelable)cancelState));
		Logger.a(StringTable.LookupString756(), (object)((SnapshotEntry)handlers.GetSecondaryHandler()).xt());
	}

	/// <summary>
	/// Only block-level v2 disk versions are scanned. For every block, if its absolute-content file
	/// is a ColdStorageObject, Of is called on it, and it is kept when OC returns false. The kept
	/// blocks are restored immediately, and the same list is returned for FreezeColdStorageItems.
	/// </summary>
	private List<Tuple<ColdStorageObject, ArchiveFileInfo>> CollectColdStorageItems(BaseConnection connection, RestoredVirtualMachine vm, List<DiskBackupInfo2> disks, VMConfigESXi config)
	{
		VMBackupPoint backupPoint = GetBackupPoint(vm);
		List<Tuple<ColdStorageObject, ArchiveFileInfo>> items = new List<Tuple<ColdStorageObject, ArchiveFileInfo>>();
		foreach (DiskBackupInfo2 disk in disks)
		{
			string diskName = GetDiskName(disk, config);
			string path = BackupPathParser.A(true, vm.HostName, default(StorageType), vm.VMName, diskName);
			BackupMetadataIndex index = BackupJob.C(path);
			if (index == null)
			{
				throw new Exception(string.Format(StringTable.LookupString757(), (object)diskName, (object)vm.VMName));
			}

			ArchiveFileInfo version = index.a(backupPoint.ModifyDateUTC);
			if (version == null)
			{
				throw new Exception(string.Format(StringTable.LookupString758(), (object)vm.VMName, (object)backupPoint.ModifyDateUTC));
			}

			if (!version.IsBlockLevel2) continue;

			VolumeReader reader = new VolumeReader(connection, (CacheStore)null, version, Catalog, (CancelableOperation)cancelState);
			foreach (int blockIndex in GetBlockIndexes((BYh)reader, connection, version))
			{
				ArchiveFileInfo blockVersion = null;
				try
				{
					blockVersion = reader.a(blockIndex);
				}
				catch (FileNotFoundException ex)
				{
					// A missing block file is skipped with a log entry only when
					// BlockLevelIgnoreBadBlocks is on; otherwise the exception propagates.
					if (EngineSettings.Instance.BlockLevelIgnoreBadBlocks)
					{
						Logger.b((object)string.Format(StringTable.LookupString759(), (object)path), (Exception)ex);
						continue;
					}
					throw;
				}

				ColdStorageObject coldObject = (object)Connection().GetBlockLevel2File((IBackupVersion)blockVersion, BaseConnection.BlockLevel2FileType.AbsoluteContent) as ColdStorageObject;
				if (coldObject != null)
				{
					coldObject.Of((ICancelable)cancelState);
					if (!coldObject.OC((ICancelable)cancelState))
					{
						items.Add(Tuple.Create(coldObject, blockVersion));
					}
				}
			}
		}
		RestoreColdStorageItems(items);
		return items;
	}

	/// <summary>
	/// Reads the block indexes of a block-level version. On the first PreparingRequiredException it
	/// calls A on the version's context file and retries; a second one is rethrown.
	/// </summary>
	private List<int> GetBlockIndexes(BYh source, BaseConnection connection, ArchiveFileInfo version)
	{
		bool prepared = false;
		List<int> indexes = new List<int>();
		while (true)
		{
			try
			{
				// The stream is opened read-only when bad blocks are ignored, and read-write
				// otherwise.
				using (VolumeStream stream = new VolumeStream(new BYF(((BasePlan)esxiPlan).EncryptionPassword), source, EngineSettings.Instance.BlockLevelIgnoreBadBlocks ? AccessMode.readOnly : AccessMode.readWrite, EngineSettings.Instance.MemoryManagerTemporaryFolder, (DiskRestoreLimit)null))
				{
					indexes.AddRange(stream.B());
					break;
				}
			}
			catch (PreparingRequiredException)
			{
				if (!prepared)
				{
					Logger.a(StringTable.LookupString760(), (object)((ArchiveSizeInfo)version).HistoryPath);
					connection.GetBlockLevel2File((IBackupVersion)version, BaseConnection.BlockLevel2FileType.Context).A((ICancelable)CancelHandle);
					prepared = true;
					continue;
				}
				throw;
			}
		}
		return indexes;
	}

	/// <summary>
	/// Returns the device label found by the disk's UUID in the config, or disk.a() when the label
	/// is null or empty.
	/// </summary>
	private static string GetDiskName(DiskBackupInfo2 disk, VMConfigESXi config)
	{
		string text = disk.a();
		string label = config.GetVirtualDeviceLabelByUuid(disk.d().ToString());
		if (!string.IsNullOrEmpty(label))
		{
			text = label;
		}
		return text;
	}

	/// <summary>
	/// Fills new connection settings with the plan's host, c() and D(). RunBackup,
	/// CompleteVirtualMachineRestore and Reconnect all use it to build connections the same way.
	/// </summary>
	private EsxiConnectionSettings CreateConnectionSettings(EsxiConnectionInfo connectionInfo)
	{
		EsxiConnectionSettings settings = (EsxiConnectionSettings)(object)((ConnectionBase)connectionInfo).xF();
		settings.A(esxiPlan.ConnectionHost);
		settings.a(((IRestorePlanView)esxiPlan).c());
		settings.B(((IRestorePlanView)esxiPlan).D());
		return settings;
	}

	protected override BackupObjectTypes GetBackupObjectType()
	{
		return BackupObjectTypes.ESXi;
	}

	/// <summary>
	/// Succeeded equals the plan's VM count minus failures, for example 5 minus 2 gives 3. VMs
	/// skipped or not reached are counted as succeeded.
	/// </summary>
	protected override string GetEventLogMessage()
	{
		return VmReportBuilder.BuildDeletionReport((BasePlan)esxiPlan, GetPlanStatus(), Name(), checked(((IRestorePlanView)esxiPlan).A().Count - failedVMCount), failedVMCount, StringTable.GetString686());
	}

	protected override void SendEmailNotification()
	{
		int succeeded = checked(((IRestorePlanView)esxiPlan).A().Count - failedVMCount);
		int failed = failedVMCount;
		VmReportBuilder.SendVMwareNotification(this, notification, esxiPlan.ConnectionHost, succeeded, failed);
	}

	protected override void SendSmtpNotification()
	{
		int succeeded = checked(((IRestorePlanView)esxiPlan).A().Count - failedVMCount);
		int failed = failedVMCount;
		VmReportBuilder.ReportVMwareStatus(this, esxiPlan.ConnectionHost, succeeded, failed);
	}

	protected override bool IsCloudAccount()
	{
		return true;
	}

	/// <summary>
	/// Attached in RunBackup when the connection task is a ProgressReporter, and turns each
	/// reported task error into a plan error.
	/// </summary>
	private void OnTaskError(object sender, Btx e)
	{
		GetErrorCreator().CreateError(e.A(), Plan());
	}

	/// <summary>
	/// Datastore names are compared with exact, case-sensitive equality.
	/// </summary>
	private bool IsTargetDatastore(ThrottleGate datastore)
	{
		return ((BUG)datastore).xv() == esxiPlan.Datastore;
	}
}
