/*
 * A verification run over a disk list given by the caller, named by the test plan's VM name and
 * keyed by its ID. GetItems returns that same list instance. Cleanup does nothing. The last run
 * time comes from the archive session through TimedVerificationRun.
 */
using System.Collections.Generic;
using TorbeRo.Backup.Engine.Cloud.Connection;
using TorbeRo.Backup.Engine.Status;

internal class ListedVerificationRun : TimedVerificationRun
{
  private readonly List<DiskEntry> disks;

  public ListedVerificationRun(ArchiveRestoreSession session, PlanStatus status, List<DiskEntry> disks, RestoreTestPlan plan, BaseConnection connection, CancelState2 cancelState)
    : base(session, plan.GetVmName(), status, plan, plan.ID, connection, cancelState)
  {
    this.disks = disks;
  }

  protected override List<DiskEntry> GetItems()
  {
    return disks;
  }

  protected override void Cleanup()
  {
  }
}
