/*
 * Restores disk images to EC2. Each disk passed to PrepareRestoreDisk becomes a DiskRestoreTask
 * inside a CopyJob, and the task is also kept in RestoreTasks. SaveRunSummary then adds one
 * CompositeJob over those tasks, saves the status and executes the restorer. The one
 * Ec2ClientFactory is shared by every task, the composite job and FinishRun. Progress from the
 * composite job reaches the plan status through UpdateProgressLine.
 */
using System;
using System.Collections.Generic;
using TorbeRo.Backup.Engine.BackupBrowser.ProgressLines;
using TorbeRo.Backup.DiskImage.data;
using TorbeRo.Backup.Engine;
using TorbeRo.Backup.Engine.Plan;
using TorbeRo.Backup.Engine.Status;
using App.Strings;

class DiskImageEc2Restore : DiskImageRestoreOperation
{
    private const StatisticsFeature Ec2RestoreFeature = (StatisticsFeature)4;
    private const ExecutionStatus RunningStatus = (ExecutionStatus)2;
    /// <summary>
    /// When the plan's EC2RestoreType equals this value, queued tasks receive false as their third
    /// constructor argument.
    /// </summary>
    private const RestoreToEC2Args.EC2RestoreTypeEnum NoInstanceRestoreType = (RestoreToEC2Args.EC2RestoreTypeEnum)2;

    private readonly Ec2ClientFactory updater;
    /// <summary>
    /// Gains one entry per queued disk and is handed whole to the CompositeJob in SaveRunSummary.
    /// </summary>
    protected readonly List<DiskRestoreTask> RestoreTasks = new List<DiskRestoreTask>();

    public DiskImageEc2Restore(RestoreDiskImagePlan plan)
        : base(plan)
    {
        updater = new Ec2ClientFactory(new CloudConnection(), ((RestoreDiskImagePlanBase)plan).RestoreToEC2);
        FeatureUsageTracker.EnableFeature(Ec2RestoreFeature);
    }

    protected override void PrepareRestoreDisk(RestoreDisk disk)
    {
        Logger.InfoFormat(StringTable.GetString546(), new object[0]);
        QueueDiskRestore(disk);
    }

    private void QueueDiskRestore(RestoreDisk disk)
    {
        ((RestoreDiskImagePlanBase)DiskImagePlan).RestoreToEC2.InstancePlanTag = ((BasePlan)DiskImagePlan).Name;
        ((RestoreDiskImagePlanBase)DiskImagePlan).RestoreToEC2.InstanceNameTag = Plan().GetActualConnection().BackupPath + StringTable.GetInstanceNameSuffix();

        Logger.Info(StringTable.GetString547());
        // The third argument is true for every EC2 restore type except NoInstanceRestoreType.
        var step = new DiskRestoreTask(new DiskImageSource(disk), updater, ((RestoreDiskImagePlanBase)DiskImagePlan).RestoreToEC2.EC2RestoreType != NoInstanceRestoreType, ((RestoreDiskImagePlanBase)DiskImagePlan).DiskPrepareOptions);
        RestoreTasks.Add(step);
        var process = new CopyJob(planStatus, step, Connection2, new JobCallbacks.JobCallback(ToWebActionInfo), false);
        process.AddStoppedHandler(new EventHandler<EventArgs>(OnRestoreStopped));
        // The job is only queued here; nothing runs until SaveRunSummary calls Execute.
        Restorer.Add(process);
    }

    protected override void SaveRunSummary()
    {
        ((CopyStatus)GetPlanStatus()).Save(RunningStatus);
        Logger.Info(StringTable.GetString422());

        // Added after the per-disk CopyJobs already queued, so it is given every task collected up
        // to this point.
        Restorer.Add(new CompositeJob(RestoreTasks, updater, new CompositeJob.CompositeJobHandler(UpdateProgressLine)));

        ((CopyStatus)GetPlanStatus()).Description = StringTable.GetRestoreDescription();
        // Saving before Execute keeps the running status and the restore description on record
        // while the jobs run.
        SaveStatus();
        Restorer.Execute();

        Logger.Info(StringTable.GetString423());
    }

    protected override void FinishRun()
    {
        updater.GetClient(false).SetChunkSize(-1L);
    }

    private void UpdateProgressLine(string lineKey, bool completed, bool failed, string description)
    {
        var state = new ProgressState();
        state.MarkCompleted = completed;
        state.MarkFailed = failed;
        state.Description = description;
        // The line is added under the key first so that the following Update has an entry to
        // change.
        GetPlanStatus().ProgressLines.Add(new ProgressLine(lineKey, ProgressLineKeys.Phase));
        GetPlanStatus().ProgressLines.Update<ProgressLine>(lineKey, new Action<ProgressLine>(state.ApplyLineStatus));
        ((CopyStatus)GetPlanStatus()).Description = state.Description;
        ((CopyStatus)GetPlanStatus()).SaveAlways(false);
    }

    private sealed class ProgressState
    {
        private const ProgressLineStatus CompletedLineStatus = (ProgressLineStatus)7;
        private const ProgressLineStatus FailedLineStatus = (ProgressLineStatus)5;
        private const ProgressLineType MarkedLineType = (ProgressLineType)2;

        public bool MarkCompleted;
        public bool MarkFailed;
        public string Description;

        internal void ApplyLineStatus(ProgressLine line)
        {
            // Completed wins over failed when both are set. With neither set, only the description
            // changes.
            if (MarkCompleted)
            {
                ((IProgressLine)line).SetStatus(CompletedLineStatus);
                ((IProgressLine)line).LineType = MarkedLineType;
            }
            else if (MarkFailed)
            {
                ((IProgressLine)line).SetStatus(FailedLineStatus);
                ((IProgressLine)line).LineType = MarkedLineType;
            }

            line.Description = Description;
        }
    }
}
