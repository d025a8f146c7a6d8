/*
 * A verification run over a disk list given by the caller. Its last run time is a fixed value
 * passed in at construction instead of one read from an archive session. The VM name and ID come
 * from the test plan. GetItems returns the given list instance, and Cleanup does nothing.
 */
using System;
using System.Collections.Generic;
using TorbeRo.Backup.Engine.Cloud.Connection;
using TorbeRo.Backup.Engine.Status;

internal class ScheduledVerificationRun : CopyOperation
{
  private readonly List<DiskEntry> disks;

  private readonly DateTime lastRunTime;

  public ScheduledVerificationRun(PlanStatus status, List<DiskEntry> disks, RestoreTestPlan plan, DateTime lastRunTime, BaseConnection connection, CancelState2 cancelState)
    : base(plan.GetVmName(), status, plan, plan.ID, connection, cancelState)
  {
    this.disks = disks;
    this.lastRunTime = lastRunTime;
  }

  protected override List<DiskEntry> GetItems()
  {
    return disks;
  }

  protected override void Cleanup()
  {
  }

  protected override DateTime GetLastRunTime()
  {
    return lastRunTime;
  }
}
