/*
 * Restores disk images to Google Compute Engine. PrepareRestoreDisk runs for each disk: it tags
 * the target with the plan name and an instance name, wraps the disk in a DiskDriverRestore and
 * queues a CopyJob for it. SaveRunSummary then queues one GceRestoreStep over all collected
 * restores and runs the restorer. Disks must therefore be prepared before the summary step, and
 * FinishRun hands the shared GCE service to GceRestoreStep.A.
 */
using System.Collections.Generic;
using TorbeRo.Backup.DiskImage.data;
using TorbeRo.Backup.Engine.Plan;
using TorbeRo.Backup.Engine.Status;

internal class RestoreDiskImageStep : DiskImageRestoreOperation
{
	private GceRestoreService gceService;

	/// <summary>
	/// Collects every disk restore prepared during the run, so the final GceRestoreStep sees all of
	/// them together.
	/// </summary>
	protected readonly List<DiskDriverRestore> diskRestores = new List<DiskDriverRestore>();

	public RestoreDiskImageStep(RestoreDiskImagePlan plan)
		: base(plan)
	{
		gceService = new GceRestoreService(new CloudConnection(), ((RestoreDiskImagePlanBase)plan).RestoreToGCE);
	}

	protected override void PrepareRestoreDisk(RestoreDisk rd)
	{
		((RestoreDiskImagePlanBase)DiskImagePlan).RestoreToGCE.InstancePlanTag = ((BasePlan)DiskImagePlan).Name;
		((RestoreDiskImagePlanBase)DiskImagePlan).RestoreToGCE.InstanceNameTag = Plan().GetActualConnection().BackupPath + global::App.Strings.StringTable.DP();
		global::Logger.a(global::App.Strings.StringTable.GetString421());
		// The third DiskDriverRestore argument is the inverse of this flag, so it is false when a
		// new instance is being created.
		bool createNew = ((RestoreDiskImagePlanBase)DiskImagePlan).RestoreToGCE.GCERestoreType == RestoreToGCEArgs.GCERestoreTypeEnum.CreateNew;
		DiskDriverRestore driverRestore = new DiskDriverRestore(new DiskImageSource(rd), gceService, !createNew, gceService.BxQ.DriversUrl);
		diskRestores.Add(driverRestore);
		CopyJob copyJob = new CopyJob(planStatus, driverRestore, Connection2, ToWebActionInfo, false);
		copyJob.A(OnRestoreStopped);
		Restorer.A(copyJob);
	}

	protected override void SaveRunSummary()
	{
		((CopyStatus)GetPlanStatus()).Save(ExecutionStatus.GeneratingReport);
		global::Logger.a(global::App.Strings.StringTable.GetString422());
		Restorer.A(new GceRestoreStep(diskRestores, gceService, UpdateDescription));
		((CopyStatus)GetPlanStatus()).Description = global::App.Strings.StringTable.W();
		Restorer.Q();
		global::Logger.a(global::App.Strings.StringTable.GetString423());
	}

	protected override void FinishRun()
	{
		GceRestoreStep.A(gceService);
	}

	/// <summary>
	/// Used as the callback from GceRestoreStep; each message replaces the status description and
	/// is persisted immediately through SaveAlways.
	/// </summary>
	private void UpdateDescription(string data)
	{
		((CopyStatus)GetPlanStatus()).Description = data;
		((CopyStatus)GetPlanStatus()).SaveAlways();
	}
}
