/*
 * Backs up Hyper-V virtual machines for one plan, one VM at a time. SetVmNames opens a fresh
 * connection per VM, asks the base class for the next VM and copies it. ExecuteCopy then takes one
 * of two paths. RunLegacyBackup reads files through the storage client's shadow copy.
 * RunSnapshotBackup makes a VM checkpoint through HyperVVmImporter and may use a change tracking
 * point from the previous archive to copy only changed disk blocks. Both paths route each file to
 * BackupSingleFile, BackupDiskImage or CollectDiskFiles, which register progress lines and write
 * through base.WriteDiskImage. The importer, vmCancelState and the openStreams/openDisks lists are
 * shared across these calls, and CloseVirtualDisks disposes the lists.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Management;
using System.Threading;
using App.Strings;
using TorbeRo.Backup.BackupService.Engines.Archives;
using TorbeRo.Backup.Engine;
using TorbeRo.Backup.Engine.BackupBrowser.ProgressLines;
using TorbeRo.Backup.Engine.BackupBrowser.VM;
using TorbeRo.Backup.Engine.DiskImage;
using TorbeRo.Backup.Engine.Exceptions;
using TorbeRo.Backup.Engine.Exceptions.VM;
using TorbeRo.Backup.Engine.Plan.VM;
using TorbeRo.Backup.Engine.Status;
using TorbeRo.Backup.Engine.Status.Error;
using TorbeRo.Backup.Engine.Status.Error.License;
using TorbeRo.Backup.Engine.Utils;
using TorbeRo.Backup.Engine.VM;
using TorbeRo.Client.SG.MBS;
using DiscUtils;
using ChangedExtent = TorbeRo.Base.StreamImpl.StreamExtent;
using ICancelable = TorbeRo.Base.StreamImpl.ICancelable;

/// <summary>
/// Every file path below lists each stream and VirtualDisk it opens in openStreams or openDisks,
/// and the lists are disposed only in CloseVirtualDisks.
/// </summary>
internal class HyperVBackupTask : VmBackupBase
{
	/// <summary>
	/// Passes a new BackupStorageClient to the base. It also updates the CopyProgressLine under
	/// ProgressLineIds.Cwd to use format CwW from the moment the task exists.
	/// </summary>
	public HyperVBackupTask(BackupVirtualMachinesHyperVPlan plan) : base(plan, new BackupStorageClient())
	{
		planStatus.ProgressLines.A<CopyProgressLine>(ProgressLineIds.Cwd, line => ((IProgressLine)line).CYq = ProgressLineFormat.CwW);
	}

	/// <summary>
	/// Casts Plan() on every access, so an InvalidCastException is thrown if the runner was built
	/// with a plan of another type.
	/// </summary>
	private BackupVirtualMachinesHyperVPlan HyperVPlan
	{
		get
		{
			return (BackupVirtualMachinesHyperVPlan)Plan();
		}
	}

	protected override string GetHostName()
	{
		return ((BackupVirtualMachinesPlan)HyperVPlan).Host;
	}

	/// <summary>
	/// Runs the whole VM loop until FindNextVm returns null. Then it disposes each backup task and
	/// finishes the error context. The success and failure endings make the same fp() then o()
	/// calls and differ only in whether null or the caught exception is passed to A.
	/// </summary>
	protected override void SetVmNames(List<string> vmNames)
	{
		try
		{
			planStatus.ProgressLines.CxY = true;
			while (true)
			{
				// Builds a new session and connection on each pass, and the using block disposes
				// the BackupJob before the next VM is looked up.
				HyperVSessionBuilder sessionBuilder = new HyperVSessionBuilder();
				Btn connectionSettings = (Btn)((ConnectionBase)sessionBuilder).xF();
				connectionSettings.a(HyperVPlan.ClusterBackup);
				using (BackupJob server = (BackupJob)((ConnectionBase)sessionBuilder).xe((ConnectionSettings)connectionSettings))
				{
					// For cluster backup, settings built from a null first argument, the plan
					// login and true, plus the plan password, are applied to the connection before
					// any VM is looked up.
					if (HyperVPlan.ClusterBackup)
					{
						Btn clusterSettings = sessionBuilder.A((string)null, ((BackupVirtualMachinesPlan)HyperVPlan).Login, true);
						clusterSettings.B(((BackupVirtualMachinesPlan)HyperVPlan).Password);
						server.a(clusterSettings);
					}
					// A null result is the only way out of the loop, so a run with no VM left ends
					// here and goes on to the disposal steps below.
					HyperVVmHost vmHost = (HyperVVmHost)base.FindNextVm((IBackupTask)server, vmNames);
					if (vmHost == null)
					{
						break;
					}
					// When J() is true and the plan is not a cluster backup, the VM is skipped and
					// the loop starts over with a new connection.
					if (vmHost.J() && !HyperVPlan.ClusterBackup)
					{
						continue;
					}
					// In cluster mode, a VM with J() true is copied through the BackupJob that
					// server.A returns for vmHost.i(), not through the first connection.
					if (HyperVPlan.ClusterBackup && vmHost.J())
					{
						BackupJob ownerServer = server.A(vmHost.i());
						base.CopyVirtualMachine((IBackupTask)ownerServer, (BackupFile)vmHost);
					}
					else
					{
						base.CopyVirtualMachine((IBackupTask)server, (BackupFile)vmHost);
					}
				}
			}
			// Runs only after the loop ends normally. An exception in any VM copy jumps straight
			// to the catch, which skips the disposal of the tasks from GetBackupSettings2.
			Logger.a((object)StringTable.kX());
			foreach (VmBackupTask backupTask in GetBackupSettings2())
			{
				backupTask.Dispose();
			}
			Logger.a((object)StringTable.kx());
			((BackupPlanRunner<ErrorReporter>)this).GetPendingBytes().A((Exception)null);
			((ArchiveErrorContext)((BackupPlanRunner<ErrorReporter>)this).GetPendingBytes()).fp();
			((ArchiveErrorContext)((BackupPlanRunner<ErrorReporter>)this).GetPendingBytes()).o();
			Logger.a((object)StringTable.kY());
		}
		catch (Exception ex)
		{
			((BackupPlanRunner<ErrorReporter>)this).GetPendingBytes().A(ex);
			((ArchiveErrorContext)((BackupPlanRunner<ErrorReporter>)this).GetPendingBytes()).fp();
			((ArchiveErrorContext)((BackupPlanRunner<ErrorReporter>)this).GetPendingBytes()).o();
		}
	}

	/// <summary>
	/// Each VM gets its own HyperVBackupSession, keyed by the VM name from xj() and sharing the
	/// runner-wide cancelState.
	/// </summary>
	protected override VmBackupTask CreateBackupItem(BackupFile vm)
	{
		return new HyperVBackupSession(HyperVPlan, vm.xj(), cancelState);
	}

	protected override BackupObjectTypes GetBackupObjectType()
	{
		return BackupObjectTypes.VM;
	}

	/// <summary>
	/// The plan's SnapshotType is logged. The legacy shadow-copy path runs whenever BackupJob.c()
	/// is false, whatever SnapshotType the plan asks for.
	/// </summary>
	protected override void ExecuteCopy(IBackupTask server, BackupFile vm, VmBackupTask backup)
	{
		Logger.a(StringTable.GetString711(), (object)((BackupVirtualMachinesHyperVPlan)((BackupPlanRunner<ErrorReporter>)this).GetRestoreBudget()).SnapshotType);
		if (!BackupJob.c())
		{
			Logger.a((object)StringTable.GetString712());
			RunLegacyBackup(server, vm, backup);
			return;
		}
		RunSnapshotBackup(server, vm, backup, ((BackupVirtualMachinesHyperVPlan)((BackupPlanRunner<ErrorReporter>)this).GetRestoreBudget()).SnapshotType);
	}

	/// <summary>
	/// Copies a VM by reading its files through the storage client's shadow copy instead of a
	/// checkpoint. The VM layout is loaded first, then the snapshot is prepared, an exclude filter
	/// is built, the snapshot config is stored on the session, and every file is written under the
	/// plan host's archive path. The finally block always closes disks and calls storageClient.d(),
	/// even on failure.
	/// </summary>
	private void RunLegacyBackup(IBackupTask server, BackupFile vm, VmBackupTask backup)
	{
		// The importer is built with false as its second argument here, while RunSnapshotBackup
		// passes the plan's UseChangeBlockTracking in that place.
		importer = new HyperVVmImporter((BackupJob)server, false);
		BackupStorageClient storageClient = (BackupStorageClient)((BackupEngine)this).GetErrorTracker();
		try
		{
			HyperVBackupSession session = (HyperVBackupSession)backup;
			HyperVVmHost vmHost = (HyperVVmHost)vm;
			string vmName = ((BackupFile)vmHost).xj();
			SnapshotResult snapshot = LoadVmStructure(vmHost, server as BackupJob);
			// snapshot.B() is called before the null test on snapshot.A() below.
			snapshot.B();
			ThrowIfInterrupted();
			// The VM's Cwg line is completed at once, and the CwI line added next stays open until
			// the snapshot config has been stored.
			planStatus.ProgressLines.A<VMProgressLine>(ProgressLineIds.Cwg + ((BackupFile)vmHost).xj(), line => CompleteLine(line));
			planStatus.ProgressLines.A((IProgressLine)new aId(ProgressLineIds.CwI + vmName, ProgressLineFormat.CXH, vmName, vmName));
			List<string> vmFiles = PrepareShadowCopy(storageClient, vmHost);
			List<string> excludeFilter = BuildExcludeFilter(vm, vmFiles, storageClient, snapshot);
			Logger.a((object)string.Format(StringTable.ky(), ((BackupFile)vmHost).xj()));
			if (snapshot.A() == null)
			{
				// With no snapshot config from the VM structure, one is rebuilt from the VM's own
				// files. Each file is mapped through the storage client's A(path, cancelState) and
				// kept only when FileNameHelper.A accepts the mapped path.
				snapshot = new SnapshotResult((ISnapshotSource)new SnapshotFileList(vmFiles.Select(path => ((BackupTaskContext)storageClient).A(path, (ICancelable)cancelState)).Where(path => FileNameHelper.A(path)).ToArray()), vmHost.h(), (string)null, ((BackupJob)server).B());
			}
			session.SetSnapshots(snapshot.A());
			planStatus.ProgressLines.A<aId>(ProgressLineIds.CwI + vmName, line => CompleteLine(line));
			// The legacy archive path always uses the plan's Host, while the snapshot path may use
			// the owner host from job.G().
			string archivePath = BackupPathParser.A(true, ((BackupVirtualMachinesPlan)HyperVPlan).Host, StorageType.HyperV, ((BackupFile)vmHost).xj(), (string)null);
			base.a(archivePath, session.GetArchiveFileName());
			BackupStorageFiles(vmFiles, storageClient, vmHost, excludeFilter, ((BackupVirtualMachinesPlan)HyperVPlan).Host);
			Logger.a((object)string.Format(StringTable.kZ(), ((BackupFile)vmHost).xj()));
			ThrowIfInterrupted();
			((BackupPlanRunner<ErrorReporter>)this).GetPendingBytes().b();
			Logger.a((object)string.Format(StringTable.kz(), ((BackupFile)vmHost).xj()));
			((CopyStatus)((BackupEngine)this).GetPlanStatus()).Description = string.Empty;
			((CopyStatus)((BackupEngine)this).GetPlanStatus()).SaveAlways(false);
		}
		catch (Exception ex)
		{
			// The VM's progress line is marked as failed and the error is logged before
			// rethrowing, so the caller still sees the exception after the finally block runs.
			planStatus.ProgressLines.A(ProgressLineStatus.Error, vm.xj());
			Logger.b((object)string.Format(StringTable.GetString696(), vm.xj()), ex);
			throw;
		}
		finally
		{
			// Disposes every stream and disk opened for this VM first. The Cwi progress line is
			// then shown only while storageClient.d() runs and completed after it.
			CloseVirtualDisks();
			Logger.a((object)string.Format(StringTable.LA(), vm.xj()));
			planStatus.ProgressLines.A((IProgressLine)new aId(ProgressLineIds.Cwi + vm.xj(), ProgressLineFormat.CXh, vm.xj(), vm.xj()));
			((BackupTaskContext)storageClient).d();
			planStatus.ProgressLines.A<aId>(ProgressLineIds.Cwi + vm.xj(), line => CompleteLine(line));
		}
	}

	/// <summary>
	/// With CBRCT snapshots, the file list comes from the checkpoint. The checkpoint property named
	/// by StringTable.La() is passed to importer.A, and the set from importer.E(checkpoint) is
	/// appended. Other snapshot types take the plain list from importer.a(vm), and the checkpoint
	/// is not read.
	/// </summary>
	private List<string> GetVmFiles(HyperVVmHost vm, ManagementObject checkpoint)
	{
		if (((BackupVirtualMachinesHyperVPlan)((BackupPlanRunner<ErrorReporter>)this).GetRestoreBudget()).SnapshotType == BackupSnapshotType.CBRCT)
		{
			string currentSnapshot = (string)checkpoint[StringTable.La()];
			Logger.a(StringTable.LB(), (object)currentSnapshot);
			List<string> files = importer.A(vm, currentSnapshot);
			HashSet<string> extraFiles = importer.E(checkpoint);
			files.AddRange(extraFiles);
			return files;
		}
		return importer.a(vm);
	}

	/// <summary>
	/// Returns snapshot.A(), which may be null. When it is not null, the Childs of the config from
	/// snapshot.b() are cleared. For CBRCT that config has its disk paths replaced by parent disk
	/// names and is returned instead.
	/// </summary>
	private HyperVSnapshotConfig GetSnapshotConfig(SnapshotResult snapshot)
	{
		HyperVSnapshotConfig result = snapshot.A();
		if (snapshot.A() != null)
		{
			HyperVSnapshotConfig config = snapshot.b();
			config.Childs.Clear();
			if (((BackupVirtualMachinesHyperVPlan)((BackupPlanRunner<ErrorReporter>)this).GetRestoreBudget()).SnapshotType == BackupSnapshotType.CBRCT)
			{
				NormalizeDiskPaths(config);
				result = config;
			}
		}
		return result;
	}

	/// <summary>
	/// Built only from two table strings and the plan ID, so every call for the same plan yields
	/// the same name. That lets the checkpoint calls at the start and in the finally block refer to
	/// one name.
	/// </summary>
	private string GetSnapshotName()
	{
		return string.Format(StringTable.Cw(), StringTable.GetString698(), Plan().ID);
	}

	/// <summary>
	/// Creates a new tracking point after the disk data is written. It is kept on the session, and
	/// so counted as the current point for cleanup, only when the importer's second check returns
	/// true. Otherwise the session's point is left as it was before this call.
	/// </summary>
	private void CreateTrackingPoint(HyperVVmHost vm, HyperVBackupSession session)
	{
		ChangeTrackingPoint trackingPoint = importer.a(vm, vmCancelState);
		if (importer.a(vm, trackingPoint, vmCancelState))
		{
			session.SetChangeTrackingPoint(trackingPoint);
			Logger.a(StringTable.Lb(), new object[] { trackingPoint.B() });
		}
	}

	/// <summary>
	/// Writes the disks that BackupFiles set aside for block-level copy, and does nothing when
	/// trackingPoint is null. Each disk keeps its index in the tracking point's array even when
	/// earlier disks are skipped. For example, with disks [A, B] where A matches a protected file,
	/// only B is added, with index 1.
	/// </summary>
	private void BackupTrackedDisks(HyperVVmHost vm, ChangeTrackingPoint trackingPoint, string host, List<string> protectedFiles, List<string> trackedFiles)
	{
		if (trackingPoint != null)
		{
			List<DiskInfo> disks = new List<DiskInfo>();
			for (int index = 0; index < trackingPoint.A().Length; index = checked(index + 1))
			{
				UJ disk = trackingPoint.A()[index];
				// Names are compared case-insensitively after GetParentDiskName, so a disk that
				// matches a protected file is never copied here.
				if (!protectedFiles.Exists(path => HyperVSnapshotConfig.GetParentDiskName(PathHelper.c(path)).ToLowerInvariant() == HyperVSnapshotConfig.GetParentDiskName(PathHelper.c(disk.A()).ToLowerInvariant())))
				{
					string diskPath = trackedFiles.FirstOrDefault(path => HyperVSnapshotConfig.GetParentDiskName(PathHelper.c(path)).ToLowerInvariant() == HyperVSnapshotConfig.GetParentDiskName(PathHelper.c(disk.A()).ToLowerInvariant()));
					// A tracking-point disk with no matching file in trackedFiles is skipped
					// without any message.
					if (diskPath != null)
					{
						disks.Add((DiskInfo)new BtO(disk.a(), index, disk.b(), Guid.Empty, diskPath, new FileInfo(diskPath).Name));
					}
				}
			}
			List<DiskBackupInfo2> diskInfos = base.CreateDiskInfos((BackupFile)vm, (SnapshotSet)trackingPoint, disks, host);
			CollectDiskFiles(vm, diskInfos, host, Guid.Empty.ToString(), openStreams);
		}
	}

	/// <summary>
	/// Copies a VM from a checkpoint. Steps: resolve the previous tracking point, check it against
	/// the VM, create the checkpoint, list files, write them, then record a new tracking point and
	/// remove stale ones. The finally block always closes disks and removes the checkpoint or the
	/// named snapshot. It also detaches the importer and disposes the shadow context, logging any
	/// failure in those last two steps instead of throwing it.
	/// </summary>
	private void RunSnapshotBackup(IBackupTask server, BackupFile vm, VmBackupTask backup, BackupSnapshotType snapshotType)
	{
		BackupJob job = server as BackupJob;
		importer = new HyperVVmImporter(job, ((BackupVirtualMachinesPlan)HyperVPlan).UseChangeBlockTracking);
		HyperVBackupSession session = (HyperVBackupSession)backup;
		HyperVVmHost vmHost = (HyperVVmHost)vm;
		session.SetSnapshotType(snapshotType);
		ManagementObject checkpoint = null;
		Logger.a(StringTable.GetString699(), new object[] { ((BackupFile)vmHost).xj(), vmHost.I() });
		Logger.A(((BackupFile)vmHost).xm());
		// Clustered VMs, those with J() true, are stored under the host name from job.G(). All
		// others are stored under the plan host.
		string host = vmHost.J() ? job.G() : ((BackupVirtualMachinesPlan)HyperVPlan).Host;
		vmCancelState = new BackupCancelState(job, (ICancelable)cancelState);
		// Change tracking is used only when three things hold: xr() is true for the VM, the plan
		// enables it, and the snapshot type is CBRCT.
		bool useChangeTracking = ((BackupFile)vmHost).xr() && ((BackupVirtualMachinesPlan)HyperVPlan).UseChangeBlockTracking && snapshotType == BackupSnapshotType.CBRCT;
		string archivePath = BackupPathParser.A(true, host, StorageType.HyperV, ((BackupFile)vmHost).xj(), (string)null);
		// A shadow context exists only for non-CBRCT runs. BackupSingleFile uses it to read files
		// of a running VM.
		BackupTaskContext shadowContext = snapshotType == BackupSnapshotType.CBRCT ? null : new BackupTaskContext();
		ChangeTrackingPoint trackingPoint = ToWebActionInfo(vm);
		session.SetChangeTrackingPoint(trackingPoint);
		bool trackingInvalid = false;
		// An incremental change-tracking run with no earlier point reports one of two errors,
		// chosen by vmHost.G(), but carries on. With trackingPoint null, every disk then goes
		// through BackupDiskImage as a full image.
		if (useChangeTracking && SendPlanStarted() == BackupPhases.Incremental && trackingPoint == null)
		{
			if (!vmHost.G())
			{
				Logger.B(StringTable.LC(), ((BackupFile)vmHost).xj());
				planStatus.ProgressLines.A<VMProgressLine>(ProgressLineIds.Cwg + ((BackupFile)vmHost).xj(), line => line.Cxq = aIj.CXW + StringTable.DN() + aIj.CXy);
				((BackupEngine)this).GetErrorCreator().CreateError(new ChangeTrackingNotSupportedByVmVersionException(((BackupFile)vmHost).xj()), Plan());
			}
			else
			{
				trackingInvalid = true;
				string message = string.Format(StringTable.Lc(), ((BackupFile)vmHost).xj());
				Logger.B((object)message);
				planStatus.ProgressLines.A<VMProgressLine>(ProgressLineIds.Cwg + ((BackupFile)vmHost).xj(), line => line.Cxq = aIj.CXW + StringTable.DN() + aIj.CXx);
				((BackupEngine)this).GetErrorCreator().CreateError(new PreviousTrackingPointNotFoundCbtDisabledException(message, ((BackupFile)vmHost).xj()), Plan());
			}
		}
		// Runs before the checkpoint is made and changes the captured trackingPoint and
		// trackingInvalid. Without change tracking, the catalog point is passed to importer.A and
		// then dropped. With change tracking, the point is dropped and an error is reported when
		// the session has no match among the VM's current points. It is also dropped when those
		// points cannot be read.
		Action restoreTrackingState = () =>
		{
			if (!useChangeTracking)
			{
				importer.A(vmHost, trackingPoint, vmCancelState);
				session.SetChangeTrackingPoint((ChangeTrackingPoint)null);
				trackingPoint = null;
				return;
			}
			if (!trackingInvalid)
			{
				try
				{
					ChangeTrackingPoint[] currentPoints = importer.b(vmHost).ToArray();
					trackingInvalid = !session.HasMatchingTrackingPoint(currentPoints);
				}
				catch (Exception trackingError)
				{
					trackingInvalid = true;
					Logger.a(StringTable.Lh(), trackingError.Message);
				}
			}
			// Both operands are plain bools, so the non-short-circuit & gives the same result as
			// &&.
			if (trackingPoint != null & trackingInvalid)
			{
				string message = string.Format(StringTable.LI(), ((BackupFile)vmHost).xj());
				Logger.B(message, trackingPoint.B());
				planStatus.ProgressLines.A<VMProgressLine>(ProgressLineIds.Cwg + ((BackupFile)vmHost).xj(), line => line.Cxq = aIj.CXW + StringTable.DN() + aIj.CXY);
				((BackupEngine)this).GetErrorCreator().CreateError(new PreviousTrackingPointNotFoundCbtDisabledException(message, ((BackupFile)vmHost).xj()), Plan());
				session.SetChangeTrackingPoint((ChangeTrackingPoint)null);
				trackingPoint = null;
			}
		};
		// Callback given to the importer when the checkpoint is created. It updates the named CwI
		// line. For a running VM where importer.c returns false, it also records an aAK error.
		Action<string> reportCheckpoint = name =>
		{
			planStatus.ProgressLines.A<aId>(ProgressLineIds.CwI + name, line => line.CWk = aIj.CXZ);
			if (((BackupFile)vmHost).xL() == VMPowerStates.Running && !importer.c(vmHost))
			{
				((BackupEngine)this).GetErrorCreator().CreateError(new aAK(((BackupFile)vmHost).xj()), Plan());
			}
		};
		try
		{
			planStatus.ProgressLines.A((IProgressLine)new aId(ProgressLineIds.CwI + ((BackupFile)vmHost).xj(), ProgressLineFormat.CXH, ((BackupFile)vmHost).xj(), ((BackupFile)vmHost).xj()));
			// Pass-through disks raise an error entry but do not stop the backup. They also force
			// the true flag passed into checkpoint creation below.
			bool hasPassThroughDisks = ((BackupJob)server).b(vmHost);
			if (hasPassThroughDisks)
			{
				((BackupEngine)this).GetErrorCreator().CreateError(new PassThroughDisksDetectedException(((BackupFile)vmHost).xj()), Plan());
				Logger.B(StringTable.GetString700(), ((BackupFile)vmHost).xj());
			}
			if (importer.C(vmHost))
			{
				Logger.B(StringTable.GetString701(), ((BackupFile)vmHost).xj());
			}
			// The tracking state must be settled here, before checkpoint creation, because the
			// trackingPoint captured by the closure is what BackupFiles and the final importer
			// call see.
			restoreTrackingState();
			planStatus.ProgressLines.A<VMProgressLine>(ProgressLineIds.Cwg + ((BackupFile)vmHost).xj(), line => CompleteLine(line));
			importer.A(vmHost, vmCancelState, GetSnapshotName());
			checkpoint = importer.A(vmHost, vmCancelState, useChangeTracking | hasPassThroughDisks, reportCheckpoint, GetSnapshotName());
			CloudTypeMatcher.A(5000, (ICancelable)cancelState);
			SnapshotResult snapshot = LoadVmStructure(vmHost, server as BackupJob);
			ThrowIfInterrupted();
			base.ToWebActionInfo((BackupFile)vmHost);
			// The checkpoint returned above decides which file list GetVmFiles reads for CBRCT.
			List<string> vmFiles = GetVmFiles(vmHost, checkpoint);
			List<string> runningFiles = null;
			// Protected files are skipped by BackupSingleFile and by the tracked-disk pass.
			// Non-CBRCT runs add a second set, and only running VMs get a runningFiles list.
			List<string> protectedFiles = snapshot.A(((BackupFile)vmHost).xj(), vmHost.h(), vmFiles, HyperVPlan, snapshotType == BackupSnapshotType.CBRCT);
			if (snapshotType != BackupSnapshotType.CBRCT)
			{
				List<string> otherFiles = snapshot.A(vmHost.h(), vmFiles, false);
				protectedFiles.AddRange(otherFiles);
				if (((BackupFile)vmHost).xL() == VMPowerStates.Running)
				{
					runningFiles = snapshot.A(vmHost.h(), vmFiles);
				}
			}
			snapshot.B();
			if (snapshot.A() == null)
			{
				// Unlike the legacy path, this fallback keeps the importer's paths as they are and
				// only filters them with FileNameHelper.A.
				snapshot = new SnapshotResult((ISnapshotSource)new SnapshotFileList(vmFiles.Where(path => FileNameHelper.A(path)).ToArray()), vmHost.h(), (string)null, ((BackupJob)server).B());
			}
			session.SetSnapshots(GetSnapshotConfig(snapshot));
			if (vmHost.J())
			{
				session.SetRoleProperties(vmHost.j());
			}
			planStatus.ProgressLines.A<aId>(ProgressLineIds.CwI + ((BackupFile)vmHost).xj(), line => CompleteLine(line));
			// Sets tracked disks aside and writes them after all other files, then logs completion
			// and checks for cancellation.
			BackupFiles(vmFiles, vmHost, protectedFiles, host, snapshotType, trackingPoint, useChangeTracking, runningFiles, shadowContext);
			Logger.a((object)string.Format(StringTable.kZ(), ((BackupFile)vmHost).xj()));
			ThrowIfInterrupted();
			((BackupPlanRunner<ErrorReporter>)this).GetPendingBytes().b();
			// Disks are closed before the new tracking point is created, so no disk handle from
			// this run stays open at that step.
			CloseVirtualDisks();
			if (useChangeTracking)
			{
				CreateTrackingPoint(vmHost, session);
			}
			base.a(archivePath, session.GetArchiveFileName());
			((BackupPlanRunner<ErrorReporter>)this).GetPendingBytes().b();
			// With change tracking on, the previous point (possibly null) is passed to importer.A
			// once more. Then every catalog point for this VM that differs from the session's
			// current point is handed to cleanup.
			if (useChangeTracking)
			{
				importer.A(vmHost, trackingPoint, vmCancelState);
			}
			CleanupOldTrackingPoints(vmHost, session.BackupData(), importer, vmCancelState);
			Logger.a((object)string.Format(StringTable.kz(), ((BackupFile)vmHost).xj()));
			((CopyStatus)((BackupEngine)this).GetPlanStatus()).Description = string.Empty;
			((CopyStatus)((BackupEngine)this).GetPlanStatus()).SaveAlways(false);
		}
		catch (Exception ex)
		{
			// The failure is logged and rethrown so the caller records it. Cleanup of the
			// checkpoint and contexts still runs in the finally block.
			planStatus.ProgressLines.A(ProgressLineStatus.Error, vm.xj());
			Logger.b((object)string.Format(StringTable.GetString696(), vm.xj()), ex);
			throw;
		}
		finally
		{
			CloseVirtualDisks();
			// A checkpoint is removed through importer.a only when importer.d accepts it, after a
			// fixed 10-second wait. Otherwise the named snapshot call is repeated instead.
			if (checkpoint != null && importer.d(checkpoint))
			{
				planStatus.ProgressLines.A((IProgressLine)new aId(ProgressLineIds.Cwi + ((BackupFile)vmHost).xj(), ProgressLineFormat.CXh, ((BackupFile)vmHost).xj(), ((BackupFile)vmHost).xj()));
				Thread.Sleep(10000);
				importer.a(checkpoint, vmCancelState);
				planStatus.ProgressLines.A<aId>(ProgressLineIds.Cwi + ((BackupFile)vmHost).xj(), line => CompleteLine(line));
			}
			else
			{
				importer.A(vmHost, vmCancelState, GetSnapshotName());
			}
			// Detach and shadow-context failures are only logged, so they never replace an
			// exception already being rethrown.
			try
			{
				importer.C();
			}
			catch (Exception detachError)
			{
				Logger.B(StringTable.GetString706(), importer.a(), detachError.Message);
			}
			try
			{
				if (shadowContext != null)
				{
					shadowContext.d();
				}
			}
			catch (Exception disposeError)
			{
				Logger.B(StringTable.GetString707(), disposeError.Message);
			}
		}
	}

	/// <summary>
	/// Disposes streams before disks. The wrappers and raw content streams listed in openStreams
	/// are built on the VirtualDisk objects in openDisks.
	/// </summary>
	private void CloseVirtualDisks()
	{
		Logger.B(StringTable.GetString697(), new object[0]);
		foreach (Stream stream in openStreams)
		{
			stream.Dispose();
		}
		foreach (VirtualDisk virtualDisk in openDisks)
		{
			virtualDisk.Dispose();
		}
	}

	/// <summary>
	/// Checks the license before the run. For cluster plans, the license client gets the plan
	/// credentials, B() is called and the cluster name is registered first, without the
	/// FeatureFlags value. The main check then uses the cluster name or the local machine name. A
	/// failed package adds a VMLicenseSocketError under the Cwd line and returns false without
	/// calling the base check.
	/// </summary>
	protected override bool CheckLicense()
	{
		int editionExtra = FeatureFlags.aN();
		PlanCleaner.qc licensePackage;
		using (BUZ licenseClient = new BUZ((string)null, HyperVPlan.ClusterBackup ? ((BackupVirtualMachinesPlan)HyperVPlan).Login : null, HyperVPlan.ClusterBackup ? ((BackupVirtualMachinesPlan)HyperVPlan).Password : null))
		{
			if (HyperVPlan.ClusterBackup)
			{
				licenseClient.B();
				PlanCleaner.A((tt)licenseClient, EngineSettings.Instance.HyperVClusterName, default(Guid?), ((BackupVirtualMachinesPlan)HyperVPlan).VMBackupType, (List<string>)null);
			}
			licensePackage = PlanCleaner.A((tt)licenseClient, HyperVPlan.ClusterBackup ? EngineSettings.Instance.HyperVClusterName : Environment.MachineName, editionExtra, default(Guid?), ((BackupVirtualMachinesPlan)HyperVPlan).VMBackupType, (List<string>)null);
		}
		if (!licensePackage.BMG)
		{
			((BackupEngine)this).GetErrorCollector().AddError((BaseError)VMLicenseSocketError.GetInstance(licensePackage.BMg), typeof(CopyProgressLine), ProgressLineIds.Cwd);
			return false;
		}
		return base.CheckLicense();
	}

	/// <summary>
	/// Searches restore points in descending order of g(), or H() when g() is null, and returns the
	/// first ChangeBlockTrakingPoint found on a node whose jU() equals the VM name. That value may
	/// itself be null. Any exception, including a failed cast to BackupServiceProvider, is logged
	/// and yields null.
	/// </summary>
	protected ChangeTrackingPoint ToWebActionInfo(BackupFile vm)
	{
		try
		{
			foreach (BackupServiceProvider provider in ((IEnumerable<ArchiveContext>)((ArchiveBackupEngine)this).GetPendingBytes().n()).OrderByDescending(restorePoint => restorePoint.g() ?? restorePoint.H()).Cast<BackupServiceProvider>())
			{
				if (provider.a() != null && provider.a().Count > 0)
				{
					foreach (BackupHostNode hostNode in provider.a())
					{
						BackupVMNode vmNode = ((IEnumerable<BackupVMNode>)hostNode.A()).FirstOrDefault(node => node.jU() == vm.xj());
						if (vmNode != null && vmNode.A() != null)
						{
							return vmNode.A().ChangeBlockTrakingPoint;
						}
					}
				}
			}
		}
		catch (Exception ex)
		{
			Logger.B(StringTable.LD(), vm.xj(), ex.Message);
		}
		return null;
	}

	/// <summary>
	/// Takes the last node for the VM in each restore point. Each point whose B() differs from the
	/// current point's B() is passed to vmImporter.A in one call, and only after that is it cleared
	/// from its node and saved with g(). Any error is logged and swallowed. Single() throws when a
	/// restore point has more than one host, so nothing is removed in that case.
	/// </summary>
	private void CleanupOldTrackingPoints(HyperVVmHost vm, ChangeTrackingPoint currentPoint, HyperVVmImporter vmImporter, BackupCancelState state)
	{
		if (currentPoint == null)
		{
			return;
		}
		try
		{
			IEnumerable<BackupVMNode> nodes = ((IEnumerable)((ArchiveBackupEngine)this).GetPendingBytes().n()).OfType<BackupServiceProvider>()
				.Where(provider => provider.a().Count > 0)
				.Select(provider => ((IEnumerable<BackupVMNode>)((IEnumerable<BackupHostNode>)provider.a()).Single().A()).LastOrDefault(node => node.jU() == ((BackupFile)vm).xj()))
				.Where(node => node != null && node.A() != null);
			List<BackupVMNode> staleNodes = new List<BackupVMNode>();
			List<ChangeTrackingPoint> stalePoints = new List<ChangeTrackingPoint>();
			foreach (BackupVMNode node in nodes)
			{
				ChangeTrackingPoint trackingPoint = node.A().ChangeBlockTrakingPoint;
				if (trackingPoint != null && !(trackingPoint.B() == currentPoint.B()))
				{
					staleNodes.Add(node);
					stalePoints.Add(trackingPoint);
				}
			}
			vmImporter.A(vm, (IEnumerable<ChangeTrackingPoint>)stalePoints, state);
			foreach (BackupVMNode staleNode in staleNodes)
			{
				staleNode.A().ChangeBlockTrakingPoint = (ChangeTrackingPoint)null;
				staleNode.g();
			}
		}
		catch (Exception ex)
		{
			Logger.B(StringTable.Ld(), ((BackupFile)vm).xj(), ex.Message);
		}
	}

	/// <summary>
	/// Uses the importer and vmCancelState set up by RunSnapshotBackup. CollectDiskFiles reads maps
	/// like this as offset-to-length pairs.
	/// </summary>
	protected override Dictionary<long, long> GetChangedBlocks(BackupFile vm, SnapshotSet snapshots, DiskInfo disk, string path)
	{
		return importer.A(disk, vmCancelState);
	}

	/// <summary>
	/// No disk is skipped by this override.
	/// </summary>
	protected override bool ShouldSkipDisk(BackupFile vm, DiskInfo disk, SnapshotSet snapshots)
	{
		return false;
	}

	/// <summary>
	/// Opens each disk read-only with DiscUtils. diskLength is the sum of allocated extents, or 0
	/// when Extents is null. copiedLength is the sum of the changed extents, for example 10 MiB
	/// plus 4 MiB gives 14 MiB. Sparse copy needs D() to be true and GetRunContext() to be false.
	/// </summary>
	protected override void CollectDiskFiles(BackupFile vm, List<DiskBackupInfo2> disks, string host, string snapshotId, List<Stream> streams)
	{
		foreach (DiskBackupInfo2 diskEntry in disks)
		{
			ThrowIfInterrupted();
			Logger.B(StringTable.LookupString766(), new object[] { vm, diskEntry.a(), host, diskEntry.A() });
			VirtualDisk virtualDisk = VirtualDisk.OpenDisk(diskEntry.A(), FileAccess.Read);
			SparseStream sparseDisk = virtualDisk.Content;
			long diskLength = sparseDisk.Extents != null ? sparseDisk.Extents.Sum(extent => extent.Length) : 0L;
			Dictionary<long, long> extentMap = diskEntry.c() ?? new Dictionary<long, long>();
			List<ChangedExtent> changedExtents = extentMap.Keys.Select(offset => new ChangedExtent(offset, extentMap[offset])).ToList();
			long copiedLength = changedExtents.Sum(extent => extent.Length);
			bool useSparse = diskEntry.D() && !GetRunContext();
			// An incremental run with no earlier archive entry for E() drops the changed extents
			// and copies the whole disk, so copiedLength becomes diskLength.
			if (useSparse && SendPlanStarted() == BackupPhases.Incremental && ((ArchiveBackupEngine)this).GetHandlers().G().C(diskEntry.E()) == null)
			{
				useSparse = false;
				changedExtents = null;
				copiedLength = diskLength;
				Logger.a(StringTable.LE(), new object[] { diskEntry.A() });
			}
			if (useSparse)
			{
				Logger.a(StringTable.LookupString767(), new object[] { diskEntry.A(), SizeFormatter.A(copiedLength) });
			}
			else
			{
				Logger.a(StringTable.LookupString768(), new object[] { diskEntry.A() });
			}
			string diskName = HyperVSnapshotConfig.GetDiskNameIfIsDiskFile(diskEntry.A());
			string stepId = HyperVSnapshotConfig.GetUniqueDiskOrFileStepId(diskEntry.E());
			planStatus.ProgressLines.A((IProgressLine)new aIh(stepId + diskName, diskName, diskName, diskLength, true));
			// The metadata stored with the image keeps the disk's ChangeID from B() and its
			// DiscUtils parameters.
			string metadata = SerializeHelper<VMDiskMetadata>.ToXmlString(new VMDiskMetadata
			{
				ChangeID = diskEntry.B(),
				VirtualDiskParameters = virtualDisk.Parameters
			});
			// The disk and both streams are kept open until CloseVirtualDisks, because the wrapper
			// reads from sparseDisk.
			openDisks.Add(virtualDisk);
			SparseStreamWrapper sparseWrapper = new SparseStreamWrapper(sparseDisk, changedExtents, useSparse);
			streams.Add(sparseDisk);
			streams.Add(sparseWrapper);
			bool hasDiskName = planStatus.ProgressLines.a((IProgressLine)new aIs(stepId + diskName, vm.xj(), ProgressLineStatus.Pending, ProgressLineType.Disk));
			long writtenLength = base.WriteDiskImage(sparseWrapper, PathHelper.c(diskEntry.E()), diskEntry.E(), metadata);
			// A disk with no allocated extents is reported as 0 bytes written, whatever
			// WriteDiskImage returned.
			if (diskLength == 0L)
			{
				writtenLength = 0L;
			}
			Logger.B(StringTable.Le(), new object[]
			{
				SizeFormatter.A(diskLength),
				SizeFormatter.A(copiedLength),
				SizeFormatter.A(writtenLength),
				SizeFormatter.A(((Stream)sparseWrapper).Length),
				useSparse
			});
			// Marks the disk line as done. CWx changes from 1 to 2, and CwB shows the written size
			// for sparse copies or the allocated size for full ones.
			planStatus.ProgressLines.A<aIh>(stepId + diskName, line =>
			{
				if (line.CWx == 1)
				{
					line.CWx = 2;
				}
				line.CWY = 2;
				line.CwA = copiedLength;
				line.CWz = copiedLength;
				line.CwB = useSparse ? writtenLength : diskLength;
				((IProgressLine)line).CYq = line.CWx == 0 ? ProgressLineFormat.CXp + StringTable.kU() : ProgressLineFormat.CXp + StringTable.kt();
				((IProgressLine)line).CYr = ProgressLineType.File;
				((IProgressLine)line).A(100);
				((IProgressLine)line).A(ProgressLineStatus.Success);
			});
			planStatus.ProgressLines.A<aIs>(stepId + diskName, line =>
			{
				if (hasDiskName)
				{
					line.CYd = diskName;
				}
				// Unlike diskLength above, this sum does not check Extents for null.
				line.A(diskEntry.E(), ((Stream)sparseWrapper).Length, sparseDisk.Extents.Sum(extent => extent.Length), true);
			});
		}
	}

	/// <summary>
	/// Clears Childs only when it is not null. Each disk path is replaced by its parent disk name,
	/// so the stored config refers to parent disks.
	/// </summary>
	private void NormalizeDiskPaths(HyperVSnapshotConfig config)
	{
		if (config.Childs != null)
		{
			config.Childs.Clear();
		}
		foreach (HyperVSnapshotConfigDisk configDisk in config.Disks)
		{
			configDisk.Path = HyperVSnapshotConfig.GetParentDiskName(configDisk.Path);
		}
	}

	/// <summary>
	/// Routes each VM file to its writer. A CBRCT disk file whose parent name matches a
	/// tracking-point disk is set aside for BackupTrackedDisks, provided change tracking is on. For
	/// example, "DATA.vhdx" and "data.vhdx" match because both sides are lowercased. Every other
	/// file goes to BackupSingleFile immediately.
	/// </summary>
	private void BackupFiles(List<string> vmFiles, HyperVVmHost vm, List<string> protectedFiles, string host, BackupSnapshotType snapshotType, ChangeTrackingPoint trackingPoint, bool useChangeTracking, List<string> runningFiles, BackupTaskContext shadowContext)
	{
		List<string> trackedFiles = new List<string>();
		foreach (string path in vmFiles)
		{
			ThrowIfInterrupted();
			string relativePath = FileNameHelper.E(path);
			bool tracked = false;
			if (snapshotType == BackupSnapshotType.CBRCT && FileNameHelper.c(path) && trackingPoint != null)
			{
				string parentDiskName = HyperVSnapshotConfig.GetParentDiskName(relativePath.TrimStart(new char[] { '\\' }));
				if (trackingPoint.A().Select(disk => HyperVSnapshotConfig.GetParentDiskName(FileNameHelper.E(disk.A().TrimStart(new char[] { '\\' })))).Any(name => name.ToLowerInvariant() == parentDiskName.ToLowerInvariant()) & useChangeTracking)
				{
					trackedFiles.Add(path);
					tracked = true;
				}
			}
			if (!tracked)
			{
				BackupSingleFile(relativePath, path, ((BackupFile)vm).xj(), protectedFiles, host, snapshotType, runningFiles, shadowContext, trackingPoint);
			}
		}
		// The set-aside disks are written only after all other files.
		if (useChangeTracking)
		{
			BackupTrackedDisks(vm, trackingPoint, host, protectedFiles, trackedFiles);
		}
	}

	/// <summary>
	/// Used by the legacy path. Each path is mapped through the storage client, and a mapped path
	/// that ArchivePathHelper.B accepts is expanded into several paths. Every file is written as a
	/// Normal snapshot with no running-file list, shadow context or tracking point, so
	/// BackupSingleFile never takes its CBRCT or shadow-read branches here.
	/// </summary>
	private void BackupStorageFiles(List<string> files, BackupStorageClient storageClient, HyperVVmHost vm, List<string> protectedFiles, string host)
	{
		foreach (string path in files)
		{
			ThrowIfInterrupted();
			string fullPath = ((BackupTaskContext)storageClient).A(path, (ICancelable)cancelState);
			if (ArchivePathHelper.B(fullPath))
			{
				foreach (string restorePath in ArchivePathHelper.E(fullPath))
				{
					string relativePath = FileNameHelper.E(restorePath);
					BackupSingleFile(relativePath, restorePath, ((BackupFile)vm).xj(), protectedFiles, host, BackupSnapshotType.Normal, (List<string>)null, (BackupTaskContext)null, (ChangeTrackingPoint)null);
				}
			}
			else
			{
				string relativePath = FileNameHelper.E(fullPath);
				BackupSingleFile(relativePath, fullPath, ((BackupFile)vm).xj(), protectedFiles, host, BackupSnapshotType.Normal, (List<string>)null, (BackupTaskContext)null, (ChangeTrackingPoint)null);
			}
		}
	}

	private void BackupDiskImage(string relativePath, string diskPath, string vmName, string host)
	{
		// The image is stored under the relative path's directory joined with the file name from
		// GetParentDiskName.
		string archivePath = BackupPathParser.A(true, host, StorageType.HyperV, vmName, PathHelper.a(PathHelper.b(relativePath), PathHelper.c(HyperVSnapshotConfig.GetParentDiskName(relativePath.TrimStart(new char[] { '\\' })))));
		VMFileType fileType = FileNameHelper.d(diskPath);
		Logger.B(StringTable.LF(), new object[] { relativePath, diskPath, fileType, archivePath });
		VirtualDisk virtualDisk = VirtualDisk.OpenDisk(diskPath, FileAccess.Read);
		string metadata = SerializeHelper<VMDiskMetadata>.ToXmlString(new VMDiskMetadata
		{
			VirtualDiskParameters = virtualDisk.Parameters
		});
		SparseStream sparseDisk = virtualDisk.Content;
		string diskName = HyperVSnapshotConfig.GetDiskNameIfIsDiskFile(diskPath);
		string stepId = HyperVSnapshotConfig.GetUniqueDiskOrFileStepId(archivePath);
		openDisks.Add(virtualDisk);
		// The wrapper is built with no extent list, so the whole disk content is copied. The
		// metadata carries no ChangeID.
		SparseStreamWrapper sparseWrapper = new SparseStreamWrapper(sparseDisk);
		openStreams.Add(sparseDisk);
		openStreams.Add(sparseWrapper);
		// The progress line is registered and filled before the write starts, and CYd is set only
		// when a(...) returns true.
		bool hasDiskName = planStatus.ProgressLines.a((IProgressLine)new aIs(stepId + diskName, vmName, ProgressLineStatus.Pending, ProgressLineType.Disk));
		planStatus.ProgressLines.A<aIs>(stepId + diskName, line =>
		{
			if (hasDiskName)
			{
				line.CYd = HyperVSnapshotConfig.GetDiskNameIfIsDiskFile(diskPath);
			}
			line.A(archivePath, ((Stream)sparseWrapper).Length, sparseDisk.Extents.Sum(extent => extent.Length), true);
		});
		base.WriteDiskImage(sparseWrapper, relativePath, archivePath, metadata);
	}

	/// <summary>
	/// Skips files that match a protected file by name, ignoring case, and files that
	/// FileNameHelper.C flags. A CBRCT disk file that matches a tracking-point disk is also
	/// skipped, because BackupTrackedDisks writes it. Any other CBRCT disk file goes to
	/// BackupDiskImage as a full image. Every remaining file is streamed as a plain file.
	/// </summary>
	private void BackupSingleFile(string relativePath, string path, string vmName, List<string> protectedFiles, string host, BackupSnapshotType snapshotType, List<string> runningFiles, BackupTaskContext shadowContext, ChangeTrackingPoint trackingPoint = null)
	{
		if (protectedFiles.Exists(file => PathHelper.c(file).ToLowerInvariant() == PathHelper.c(relativePath).ToLowerInvariant()))
		{
			Logger.A(string.Format(StringTable.Lf(), relativePath, path));
			return;
		}
		if (FileNameHelper.C(path))
		{
			Logger.A(string.Format(StringTable.LG(), relativePath, path));
			return;
		}
		if (snapshotType == BackupSnapshotType.CBRCT && FileNameHelper.c(path))
		{
			if (trackingPoint != null)
			{
				string parentDiskName = HyperVSnapshotConfig.GetParentDiskName(relativePath.TrimStart(new char[] { '\\' }));
				if (trackingPoint.A().Select(disk => HyperVSnapshotConfig.GetParentDiskName(FileNameHelper.E(disk.A().TrimStart(new char[] { '\\' })))).Any(name => name.ToLowerInvariant() == parentDiskName.ToLowerInvariant()))
				{
					return;
				}
			}
			BackupDiskImage(relativePath, path, vmName, host);
			return;
		}
		string archivePath = BackupPathParser.A(true, host, StorageType.HyperV, vmName, relativePath.TrimStart(new char[] { '\\' }));
		VMFileType fileType = FileNameHelper.d(path);
		Logger.B(StringTable.Lg(), new object[] { relativePath, path, fileType, archivePath });
		string resolvedPath = null;
		// For non-disk files, the importer's a() directory is searched recursively for a file of
		// the same name, and the first match is read. When none is found, the original path is
		// used.
		if (!FileNameHelper.c(path))
		{
			resolvedPath = ((IEnumerable<string>)ArchivePathHelper.a(importer.a(), PathHelper.c(path), SearchOption.AllDirectories)).FirstOrDefault();
		}
		if (resolvedPath == null)
		{
			resolvedPath = path;
		}
		Stream fileStream = null;
		// Only runningFiles entries that FileNameHelper.a or FileNameHelper.A accepts are opened
		// through the shadow context. If opening fails, the error is logged and the file is read
		// directly instead.
		if (runningFiles != null && shadowContext != null)
		{
			if (FileNameHelper.a(resolvedPath) || FileNameHelper.A(resolvedPath))
			{
				if (runningFiles.Exists(file => file.Equals(resolvedPath, StringComparison.CurrentCultureIgnoreCase)))
				{
					try
					{
						fileStream = new RemoteFileStream(shadowContext.A(resolvedPath, (ICancelable)new CancelState()), FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
					}
					catch (Exception ex)
					{
						fileStream = null;
						Logger.a(StringTable.GetString705(), resolvedPath, ex.Message);
					}
				}
			}
		}
		if (fileStream == null)
		{
			fileStream = new LocalFileStream(resolvedPath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite, false);
		}
		// Ownership.None leaves fileStream open when the wrapper is disposed, so both streams are
		// listed for CloseVirtualDisks.
		SparseStreamWrapper sparseWrapper = new SparseStreamWrapper(SparseStream.FromStream(fileStream, Ownership.None));
		openStreams.Add(sparseWrapper);
		openStreams.Add(fileStream);
		string diskName = HyperVSnapshotConfig.GetDiskNameIfIsDiskFile(path);
		string stepId = HyperVSnapshotConfig.GetUniqueDiskOrFileStepId(archivePath);
		// Files without a disk name use a progress line keyed by stepId alone. Disk files add the
		// disk name to the key.
		if (string.IsNullOrEmpty(diskName))
		{
			bool hasLine = planStatus.ProgressLines.a((IProgressLine)new aIs(stepId, vmName, ProgressLineStatus.Queued, ProgressLineType.File));
			planStatus.ProgressLines.A<aIs>(stepId, line =>
			{
				if (hasLine)
				{
					line.CYd = StringTable.Li();
					((IProgressLine)line).B();
				}
				line.A(archivePath, ((Stream)sparseWrapper).Length, ((Stream)sparseWrapper).Length, false);
			});
		}
		else
		{
			bool hasLine = planStatus.ProgressLines.a((IProgressLine)new aIs(stepId + diskName, vmName, ProgressLineStatus.Queued, ProgressLineType.File));
			planStatus.ProgressLines.A<aIs>(stepId + diskName, line =>
			{
				if (hasLine)
				{
					line.CYd = diskName;
					((IProgressLine)line).B();
				}
				line.A(archivePath, ((Stream)sparseWrapper).Length, ((Stream)sparseWrapper).Length, false);
			});
		}
		// Plain files are written with null metadata.
		base.WriteDiskImage(sparseWrapper, relativePath, archivePath, (string)null);
	}

	/// <summary>
	/// Prepares a shadow copy for the legacy path. It sets the plan's VSSProviderID and the status
	/// handlers, and collects the volumes behind the VM's files. It then starts a snapshot of those
	/// volumes with a single BackupItem for vm.h(), at Incremental priority. The list returned by
	/// storageClient.a(vm) is what gets backed up.
	/// </summary>
	private List<string> PrepareShadowCopy(BackupStorageClient storageClient, HyperVVmHost vm)
	{
		((BackupTaskContext)storageClient).A(HyperVPlan.VSSProviderID);
		((BackupTaskContext)storageClient).A(new EventHandler<StatusEventArgs>(OnStatusTextSet));
		((BackupTaskContext)storageClient).B(new EventHandler<StatusEventArgs>(OnStatusTextCleared));
		List<string> files = storageClient.A(vm);
		HashSet<string> volumes = storageClient.A(files);
		List<IBackupItem> items = new List<IBackupItem>
		{
			(IBackupItem)new BackupItem(vm.h())
		};
		((BackupTaskContext)storageClient).A((IEnumerable<string>)volumes, items, BackupPriority.Incremental, (ICancelable)cancelState);
		return storageClient.a(vm);
	}

	/// <summary>
	/// Reads the VM layout through the current importer, so it must run after Run*Backup has
	/// assigned one. Only files that FileNameHelper.A accepts are passed to the SnapshotSelection,
	/// and the log says whether a snapshot config was found.
	/// </summary>
	private SnapshotResult LoadVmStructure(HyperVVmHost vm, BackupJob server)
	{
		Logger.a((object)string.Format(StringTable.GetString718(), vm.h()));
		List<string> allFiles = importer.A(vm);
		SnapshotResult snapshot;
		List<string> vmFiles = new List<string>();
		foreach (string file in allFiles)
		{
			if (FileNameHelper.A(file))
			{
				vmFiles.Add(file);
			}
		}
		snapshot = new SnapshotResult((ISnapshotSource)new SnapshotSelection(vmFiles.ToArray(), vm.h(), vm.b(), server.B()), vm.h(), (string)null, server.B());
		Logger.a((object)string.Format(StringTable.GetString721(), vm.h(), snapshot.A() != null ? StringTable.GetString723() : StringTable.GetString722()));
		return snapshot;
	}

	private List<string> BuildExcludeFilter(BackupFile vm, List<string> files, BackupStorageClient storageClient, SnapshotResult snapshot)
	{
		// Only files whose PathHelper.C value, lowercased, is one of the four table strings are
		// kept. Each one is mapped through the storage client.
		string[] paths = files
			.Where(file => new List<string>
			{
				StringTable.GetString688(),
				StringTable.cO(),
				StringTable.GetString687(),
				StringTable.GetString729()
			}.Contains(PathHelper.C(file).ToLowerInvariant()))
			.Select(file => ((BackupTaskContext)storageClient).A(file, (ICancelable)cancelState))
			.ToArray();
		SnapshotCatalog.SnapshotInfo[] snapshots = SnapshotCatalog.SnapshotInfo.A(paths.ToArray());
		Logger.a((object)string.Format(StringTable.LH(), paths.Count(), string.Join(StringTable.GetString714(), paths)));
		foreach (SnapshotCatalog.SnapshotInfo snapshotInfo in snapshots.Where(info => info.a() == null))
		{
			Logger.a((object)snapshotInfo.A(StringTable.W()));
		}
		Logger.a((object)StringTable.GetString715());
		// A snapshot config set in the plan for this VM name takes priority over the one read from
		// the VM. With neither, no file is excluded.
		HyperVSnapshotConfig config = ((IEnumerable<HyperVVMConfig>)HyperVPlan.HyperVMachinesEx).Where(machine => machine.VMName == vm.xj()).Select(machine => machine.SnapshotConfig).FirstOrDefault();
		if (config == null)
		{
			Logger.a((object)string.Format(StringTable.GetString716(), vm.xj()));
			config = snapshot.A();
		}
		else
		{
			Logger.a((object)string.Format(StringTable.GetString717(), config.DumpConfig(StringTable.W())));
		}
		if (config == null)
		{
			return new List<string>();
		}
		List<string> excludeFilter = HyperVSnapshotConfig.PrepareExcludeFilter(config, snapshots);
		// The filter is built first, and then the config's enable state is updated from
		// snapshot.A().
		HyperVSnapshotConfig.UpdateEnableStateByPlan(config, snapshot.A());
		return excludeFilter;
	}

	/// <summary>
	/// Runs a FileQuery over the one path, for the plan host and HyperV storage, under the instance
	/// mutex. The query is cancellable through cancelState, and the items it yields are the ones
	/// returned for deletion.
	/// </summary>
	protected override List<DeleteItem> GetRetentionItems(BackupJob2 job, string path, RetentionPolicy retention)
	{
		FileQuery query = new FileQuery(((BackupVirtualMachinesPlan)HyperVPlan).Host, StorageType.HyperV, (IEnumerable<string>)new string[] { path }, retention, Catalog, (BackupSession)job, ((BackupEngine)this).GetInstanceMutex());
		((BackupItemResult)query).A((ICancelable)cancelState);
		return ((BackupPlanRunner<ErrorReporter>)this).CollectItems((BackupItemResult)query);
	}

	/// <summary>
	/// Hooked up in PrepareShadowCopy. It shows the storage client's status text and saves the
	/// status as RUNNING_CONFIRMED.
	/// </summary>
	private void OnStatusTextSet(object sender, StatusEventArgs e)
	{
		((CopyStatus)((BackupEngine)this).GetPlanStatus()).Description = e.A();
		((CopyStatus)((BackupEngine)this).GetPlanStatus()).Save(ExecutionStatus.RUNNING_CONFIRMED);
	}

	/// <summary>
	/// Clears the text set by OnStatusTextSet and saves the status as UNKNOWN.
	/// </summary>
	private void OnStatusTextCleared(object sender, StatusEventArgs e)
	{
		((CopyStatus)((BackupEngine)this).GetPlanStatus()).Description = string.Empty;
		((CopyStatus)((BackupEngine)this).GetPlanStatus()).Save(ExecutionStatus.UNKNOWN);
	}

	/// <summary>
	/// Marks a line as 100% done with Success and shows it as a File line.
	/// </summary>
	private static void CompleteLine(IProgressLine line)
	{
		line.A(ProgressLineStatus.Success);
		line.A(100);
		line.CYr = ProgressLineType.File;
	}

	/// <summary>
	/// Replaced for each VM by RunLegacyBackup or RunSnapshotBackup. GetChangedBlocks and the
	/// file-listing helpers use whichever importer was set last.
	/// </summary>
	private HyperVVmImporter importer;

	/// <summary>
	/// Set only in RunSnapshotBackup, where it wraps the connection and cancelState. The legacy
	/// path leaves it as it was.
	/// </summary>
	private BackupCancelState vmCancelState;

	/// <summary>
	/// Streams opened for the current VM. CloseVirtualDisks disposes each one, and both wrappers
	/// and the streams they read from are listed here.
	/// </summary>
	private List<Stream> openStreams = new List<Stream>();

	/// <summary>
	/// Disks opened with VirtualDisk.OpenDisk. CloseVirtualDisks disposes them after the streams.
	/// </summary>
	private List<VirtualDisk> openDisks = new List<VirtualDisk>();
}
