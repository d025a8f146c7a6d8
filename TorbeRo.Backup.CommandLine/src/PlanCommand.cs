/*
 * Gives plan commands typed access to the plan as BaseBackupPlan. SetPlanId stores the id and
 * sends PlanOutput, which SendOutput emits only while structured output is on.
 */
using System;
using TorbeRo.Backup.CommandLine.Output;
using TorbeRo.Backup.Engine.Plan;

public abstract class PlanCommand : BackupPlanOptions
{
    public PlanOutputObject PlanOutput = new PlanOutputObject();

    protected BaseBackupPlan BackupPlan
    {
        get { return (BaseBackupPlan) plan; }
        set { plan = value; }
    }

    public void SetPlanId(Guid planId)
    {
        PlanOutput.Id = planId;
        SendOutput<PlanOutputObject>(PlanOutput);
    }
}
