/*
 * Shared flow for restoring a backed-up VM's disks to a cloud target. RunBackup rejects cloud
 * connections that lack VM support, then sets up progress lines and calls ConfigureChunkSize. It
 * sets the decryption password and builds a catalog and a file source, and it fails if the VM has
 * no files. Next it checks disk counts against Azure or GCE size limits, opens each file as a
 * VirtualDisk and hands it to the subclass's ProcessVirtualDisk. FinishStatus then waits for all
 * queued Restorer tasks, and ExecuteDiskUploads runs only if none of them failed. File locators
 * are disposed and cancel handlers released in finally blocks on every exit from that stage.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using App.Strings;
using TorbeRo.AzureClient.AzureVM.JsonSyntax;
using TorbeRo.Backup.Engine.BackupBrowser.ProgressLines;
using TorbeRo.Backup.Engine.BackupBrowser.VM;
using TorbeRo.Backup.Engine.Cloud.Connection;
using TorbeRo.Backup.Engine.DiskImage;
using TorbeRo.Backup.Engine.Plan;
using TorbeRo.Backup.Engine.Plan.VM;
using TorbeRo.Backup.Engine.Status;
using TorbeRo.Backup.DiskImage.data;
using TorbeRo.Base.StreamImpl;
using TorbeRo.Client.SG.MBS;
using TorbeRo.GoogleClient.GoogleVM.JsonSyntax;
using DiscUtils;

internal abstract class VmRestoreJobBase : RestoreRunner
{
	/// <summary>
	/// Same plan object passed to the base constructor, kept under its VM plan type.
	/// </summary>
	protected RestoreVirtualMachinesToCloudPlan vmPlan;

	protected abstract void ExecuteDiskUploads(string vmName);

	protected abstract void ProcessVirtualDisk(VirtualDisk diffDisk, string diskPath, DiskUploadContext disk);

	public VmRestoreJobBase(RestoreVirtualMachinesToCloudPlan p)
		: base(p)
	{
		vmPlan = p;
		GetPlanStatus().Save(ExecutionStatus.Unknown);
	}

	protected override void RunBackup()
	{
		// With dedup enabled, the connection is wrapped as an SG connection before the VM-support
		// check. Otherwise it is cast directly.
		if (ClusterChecker.IsCloudConnection(Connection2))
		{
			if ((FeatureFlags.IsDedupEnabled() &&
				 !((DedupConnection)new SGConnectionWrapper((SGConnection)Connection2)).IsSupportVM) ||
				(!FeatureFlags.IsDedupEnabled() && !((DedupConnection)Connection2).IsSupportVM))
			{
				throw new NotSupportedException(StringTable.GetString679());
			}
		}

		planStatus.ProgressLines.Apply<CopyProgressLine>(ProgressLineIds.CopyOperation, new Action<CopyProgressLine>(this.ConfigureCopyLine));
		planStatus.ProgressLines.Add(new DriverProgressLine(ProgressLineKeys.Status));

		ConfigureChunkSize();

		// The password is stored in the engine configuration from GetInstance before any disk is
		// opened.
		EngineConfiguration.GetInstance().GetSettingsManager().AdvancedOptions.DecryptionPassword = vmPlan.EncryptionPassword;
		PrepareBackup();
		GetPlanStatus();

		BackupCatalog2 vmClient;
		bool cancelledOrCompleted;
		RestoredVirtualMachine virtualMachine;
		IProgressSource explorer;
		List<VMFile> vmFiles;

		if (Plan() is RestoreTestPlan)
		{
			// Only test plans install the driver, and the run stops here if that step reports
			// cancelled or completed.
			InstallEldosDriver(out cancelledOrCompleted);
			if (cancelledOrCompleted)
			{
				return;
			}
		}

		// HyperV catalogs use the host password. Other hosts use an ESXi catalog whose flag is the
		// negation of IsRestoreOnly.
		vmClient = vmPlan.HostType == StorageType.HyperV
			? BackupCatalog2.Create(Connection2, ((BackupSession)BackupJob).GetHostPassword(), false)
			: EsxiBackupCatalog.Create(Connection2, !Connection2.IsRestoreOnly, false);

		virtualMachine = new RestoredVirtualMachine
		{
			HostName = vmPlan.HostName,
			VMName = vmPlan.VmName
		};

		if (!Plan().IsArchive)
		{
			if (vmPlan.HostType != StorageType.HyperV)
			{
				explorer = new RestorePreparationStrategy<RestoreVirtualMachinesToCloudPlan>(vmPlan, virtualMachine, BackupJob, vmClient, Restorer, GetHandlers(), Catalog, cancelState);
			}
			else
			{
				explorer = new VmRestoreStrategy<RestoreVirtualMachinesToCloudPlan>(vmPlan, virtualMachine, BackupJob, vmClient, Restorer, GetHandlers(), Catalog, vmPlan.HostType, cancelState);
			}
		}
		else
		{
			explorer = new RestorePrepareStrategy((BaseRestorePlan)Plan2, Connection(), Restorer, GetHandlers(), base.ToWebActionInfo((string)null), cancelState);
		}

		explorer.AddProgressListener((sender, e) => { });
		explorer.RemoveProgressListener((sender, e) => { });
		explorer.ClearProgressListeners((sender, e) => { });

		var hybridPsfS = GetPsfS();
		vmFiles = hybridPsfS.GetFiles();

		// A null or empty file list is a fatal error before any task is queued.
		if (vmFiles == null || !vmFiles.Any())
		{
			throw new DiskImageFatalException(StringTable.GetString680());
		}

		try
		{
			if (vmPlan.IsArchive)
			{
				ArchiveContext provider = GetRestoreContext<ArchiveContext>(vmPlan.RestorePoint);
				RestorePrepareStrategy explorerR = new RestorePrepareStrategy(vmPlan, Connection(), Restorer, GetHandlers(), provider, cancelState);
				explorerR.AddProgressListener((sender, e) => { });
				explorerR.RemoveProgressListener((sender, e) => { });
			}

			// Count - 1 is compared with the size's MaxDataDiskCount, which is parsed from a
			// string. With a maximum of 4, 5 files pass (4 > 4 is false) and 6 files throw. An
			// unknown size or an unparsable count skips the check.
			if (vmFiles.Count > 1 && vmPlan.DiskImageRestoreType == DiskImageRestoreTypeEnum.DataDisk)
			{
				var tp = new AzureProvider(new CloudConnection(), vmPlan.RestoreToAzure);
				AzureVMSize azureSize = tp.GetClient().ListVmSizes(tp.AzureArgs.Location, null).value.Where(s => s.Name == tp.AzureArgs.VMSize).FirstOrDefault();
				int maxDisks = 0;
				if (azureSize != null && int.TryParse(azureSize.MaxDataDiskCount, out maxDisks) && vmFiles.Count - 1 > maxDisks)
				{
					throw new Exception(string.Format(StringTable.GetString681(), maxDisks));
				}
			}

			// Applies only when a GCE instance is created. Here all files count against
			// maximumPersistentDisks, so 5 files with a limit of 4 throw.
			if (vmFiles.Count > 1 && vmPlan.DiskImageRestoreType == DiskImageRestoreTypeEnum.DataDiskGCE && vmPlan.RestoreToGCE.GCERestoreType == RestoreToGCEArgs.GCERestoreTypeEnum.CreateInstance)
			{
				var tp = new GceRestoreService(new CloudConnection(), vmPlan.RestoreToGCE);
				MachineType gceSize = tp.GetClient().ListMachineTypes(tp.GceArgs.Zone, null).FirstOrDefault(s => s.id == tp.GceArgs.MachineType);
				if (gceSize != null && vmFiles.Count > gceSize.maximumPersistentDisks)
				{
					throw new Exception(string.Format(StringTable.GetString682(), gceSize.maximumPersistentDisks));
				}
			}

			if (vmFiles.Count > 0 && vmPlan.DiskImageRestoreType == DiskImageRestoreTypeEnum.VirtualDisk)
			{
				string source = string.Format(StringTable.GetString683(), vmPlan.Destination);
				foreach (VMFile vmFile in vmFiles)
				{
					source += string.Format(StringTable.GetString684(), PathHelper.GetFileName(vmFile.HistoryPath), vmPlan.RestoreToVirtualDisk.DiskImageFileFormat.Name.ToLower());
				}
				// Each entry from the loop is appended, and the trailing separator is removed
				// after trimming.
				GetPlanStatus().VmFilesDownloadDestination = source.Trim().TrimEnd(';');
				GetPlanStatus().Save();
			}

			// Every locator is recorded before its disk is opened, so all of them are disposed
			// even if a later disk throws.
			var locatorsToClose = new List<FileLocator>();
			try
			{
				try
				{
					foreach (VMFile vmFile in vmFiles)
					{
						FileLocator diskFile = hybridPsfS.GetFileLocator();
						locatorsToClose.Add(diskFile);

						SetGlacierDeleteFlags(diskFile);
						OpenAndRun(PathHelper.ToLocalPath(vmFile.HistoryPath), diskFile as DiskUploadContext);
					}
				}
				finally
				{
					// Runs even when opening a disk throws, so the saved description is always
					// reset.
					GetPlanStatus().Description = StringTable.GetStatusText();
					GetPlanStatus().SaveAlways(false);
				}

				planStatus.ProgressLines.Apply<DriverProgressLine>(ProgressLineIds.DriverOperation, line =>
				{
					((IProgressLine)line).LineType = ProgressLineType.EnumOfPlanItems;
					((IProgressLine)line).SetStatus(ProgressLineStatus.Hidden);
					((IProgressLine)line).SetPercentage(100);
				});

				// Blocks until every copy task queued by ProcessVirtualDisk has finished, so the
				// failure check below sees all of them.
				FinishStatus();

				if (cancelState != null && ((CancelState)cancelState).Cancelled)
				{
					return;
				}

				if (!Restorer.GetFailedTasks().Any())
				{
					ExecuteDiskUploads(vmPlan.VmName);

					// The final status is Failed if the upload step added failed tasks. Otherwise
					// it is Ready, or Cancelled when the run was interrupted.
					GetPlanStatus().Save(Restorer.GetFailedTasks().Any()
						? ExecutionStatus.Failed
						: !IsInterrupted() ? ExecutionStatus.Ready : ExecutionStatus.Cancelled);
					return;
				}

				GetPlanStatus().Save(ExecutionStatus.Failed);
			}
			finally
			{
				foreach (FileLocator locator in locatorsToClose)
				{
					locator.Dispose();
				}
			}
		}
		finally
		{
			// Runs on every exit from the outer try, including the early returns above.
			base.CancelHandlers((ICancelable)cancelState);
		}
	}

	/// <summary>
	/// Archive plans use a snapshot source for VMware hosts and an archive source for other hosts.
	/// Non-archive plans use a VM backup file provider limited by the available restore and restore
	/// budget.
	/// </summary>
	private IFileBrowser GetPsfS()
	{
		if (vmPlan.IsArchive)
		{
			if (vmPlan.HostType == StorageType.VMware)
			{
				return new SnapshotRestoreSource(base.ToWebActionInfo((string)null), vmPlan, CancelHandle, true, GetAvailableRestore(), IsIncremental());
			}

			return new ArchiveRestoreSource(base.ToWebActionInfo((string)null), vmPlan, CancelHandle, true, GetAvailableRestore(), IsIncremental());
		}

		return new VMBackupFileProvider(Connection(), vmPlan, CancelHandle, true, new DiskRestoreLimit(GetAvailableRestore(), GetRestoreBudget()));
	}

	/// <summary>
	/// Only composite locators are handled. Each part that is a ColdStorageObject gets a restore
	/// request using the plan's tier, and other locators are left unchanged.
	/// </summary>
	private void SetGlacierDeleteFlags(FileLocator diskFile)
	{
		if (diskFile is CompositeFileLocator)
		{
			foreach (BlockLevelFile item in ((CompositeFileLocator)diskFile).GetParts())
			{
				ColdStorageObject coldObject = (object)item as ColdStorageObject;
				if (coldObject != null)
				{
					coldObject.RequestRestore((ICancelable)cancelState, new ColdRestoreRequest(vmPlan.GlacierRestoreTier));
				}
			}
		}
	}

	/// <summary>
	/// Saves the Finishing status before WaitForCompletion blocks for the queued tasks.
	/// </summary>
	protected virtual void FinishStatus()
	{
		GetPlanStatus().Description = StringTable.GetStatusText();
		GetPlanStatus().Save(ExecutionStatus.Finishing);
		Restorer.WaitForCompletion();
	}

	protected virtual void ConfigureChunkSize()
	{
	}

	private void OpenAndRun(string diskPath, DiskUploadContext disk)
	{
		// A null result from OpenDisk is fatal, so ProcessVirtualDisk never receives a null disk.
		VirtualDisk v = SnapshotCatalog.OpenDisk(diskPath, (FileLocator)disk, false);
		if (v == null)
		{
			throw new DiskImageFatalException(string.Format(StringTable.GetString685(), diskPath));
		}
		ProcessVirtualDisk(v, diskPath, disk);
	}

	protected new void ToWebActionInfo(string description)
	{
		PlanStatus status = GetPlanStatus();
		// Locking the status object keeps the description change and the save together against
		// other code that locks the same object.
		lock (status)
		{
			status.Description = description;
			status.SaveAlways(false);
		}
	}

	protected override BackupObjectTypes GetBackupObjectType()
	{
		return BackupObjectTypes.VirtualMachine;
	}

	protected override string GetEventLogMessage()
	{
		// Created count is uploaded files minus failed tasks; for example, 5 uploaded and 1 failed
		// gives 4 created and 1 failed.
		return VmReportBuilder.BuildDeletionReport(Plan2, GetPlanStatus(), Name(), GetPlanStatus().UploadedFileCount - Restorer.GetFailedTasks().Length, Restorer.GetFailedTasks().Length, StringTable.GetString686());
	}

	protected override void SendEmailNotification()
	{
		int created = GetPlanStatus().UploadedFileCount - Restorer.GetFailedTasks().Length;
		int failed = Restorer.GetFailedTasks().Length;
		VmReportBuilder.SendVMwareNotification(this, notification, vmPlan.HostName, created, failed);
	}

	protected override void SendSmtpNotification()
	{
		int created = GetPlanStatus().UploadedFileCount - Restorer.GetFailedTasks().Length;
		int failed = Restorer.GetFailedTasks().Length;
		VmReportBuilder.ReportVMwareStatus(this, vmPlan.HostName, created, failed);
	}

	protected override bool IsCloudAccount()
	{
		return true;
	}

	/// <summary>
	/// The copy line is hidden at 100%, and its item format follows the host type, HyperV or
	/// VMware.
	/// </summary>
	private void ConfigureCopyLine(CopyProgressLine line)
	{
		((IProgressLine)line).SetPercentage(100);
		((IProgressLine)line).LineType = ProgressLineType.EnumOfPlanItems;
		((IProgressLine)line).SetStatus(ProgressLineStatus.Hidden);
		((IProgressLine)line).ItemFormat = vmPlan.HostType == StorageType.HyperV ? ProgressLineFormat.HyperVVm : ProgressLineFormat.VmwareVm;
	}
}
