/*
 * Base for verification runs whose last run time is whatever the stored session's H() returns,
 * read again on every call. DiskImageTestPlans uses that same value as a plan's PointInTime.
 */
using System;
using TorbeRo.Backup.Engine.Cloud.Connection;
using TorbeRo.Backup.Engine.Status;

internal abstract class TimedVerificationRun : CopyOperation
{
  private readonly ArchiveContext session;

  protected TimedVerificationRun(ArchiveRestoreSession session, string name, PlanStatus status, RestoreTestPlan plan, Guid planId, BaseConnection connection, CancelState2 cancelState)
    : base(name, status, plan, planId, connection, cancelState)
  {
    this.session = session;
  }

  protected override DateTime GetLastRunTime()
  {
    return session.H();
  }
}
