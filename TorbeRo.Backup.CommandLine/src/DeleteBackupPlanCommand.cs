/*
 * Deletes one backup plan identified by name or by ID. PrepareRun adds both parameters, and
 * CheckMasterPassword requires at least one of them. RunCommand scans PlanManager.GetPlans for the
 * first match, deletes it, logs the removal and sends Output. When no plan matches or DeletePlan
 * throws, it writes an error and calls Finish(false).
 */
using System;
using TorbeRo.Backup.CommandLine.Output;
using TorbeRo.Backup.CommandLine.Properties;
using TorbeRo.Backup.Engine;
using TorbeRo.Backup.Engine.Plan;

public class DeleteBackupPlanCommand : PlanCommand
{
    private CommandParameter name;
    private CommandParameter id;

    public override CommandParameter GetParameter()
    {
        return new CommandParameter(Resources.DeletePlanCommand,
                                    Resources.DeletePlanCommandDescription);
    }

    protected override void PrepareRun()
    {
        name = new CommandParameter(Resources.NamePropertyName, Resources.strNameOfTheExistedBackupPlan);
        ParameterList().Add(name);
        id = new CommandParameter(Resources.strID, Resources.strIdOfTheExistedBackupPlan);
        ParameterList().Add(id);

        InitializeCommonParameters();
        ParameterList().IsValidWithoutParameters = false;

        base.PrepareRun();
    }

    protected override bool CheckMasterPassword()
    {
        if (!name.IsSet && !id.IsSet)
        {
            ConsoleWriter.WriteError(Resources.strDeletePlanNotSpecifiedObjectToDelete);
            return false;
        }

        return base.CheckMasterPassword();
    }

    protected override string GetCommandName()
    {
        return Resources.DeletePlanCommandDescription + Environment.NewLine + Environment.NewLine + Resources.strCommandValidForMSP360Solutions + Environment.NewLine;
    }

    protected override void RunCommand()
    {
        Statistics.Track(StatisticsFeature.DeleteBackupPlan);

        BasePlan plan = null;
        foreach (BasePlan source in PlanManager.GetPlans())
        {
            // Name takes precedence: when both are given, only the name is compared. Both
            // comparisons ignore case under the invariant culture, and the ID is compared through
            // its ToString form. Example: name "Daily" matches a plan named "daily".
            if (name.IsSet ? source.Name.Equals(name.Value, StringComparison.InvariantCultureIgnoreCase) : source.ID.ToString().Equals(id.Value, StringComparison.InvariantCultureIgnoreCase))
            {
                plan = source;
                break;
            }
        }
        if (plan == null)
        {
            // The error and the success messages name whichever identifier selected the plan, the
            // name if given, otherwise the ID.
            ConsoleWriter.WriteError(Resources.strDeletePlanCurrentStateNotFound, name.IsSet ? name.Value : id.Value);
            Finish(false);
            return;
        }

        try
        {
            PlanManager.DeletePlan(plan);
            WriteLineFormat(Resources.strDeletePlanDeleted, name.IsSet ? name.Value : id.Value);
            AppLog.LogNotice(string.Format(Resources.wordPlanRemoved, name.IsSet ? name.Value : id.Value));
            ReturnResult();
        }
        catch (Exception ex)
        {
            ConsoleWriter.WriteError(ex.Message);
            Finish(false);
        }
    }

    /// <summary>
    /// Sends Output after a successful deletion; none of its fields are filled in this command.
    /// </summary>
    public void ReturnResult()
    {
        this.SendOutput<DeleteBackupPlanOutputObject>(Output);
    }

    public DeleteBackupPlanOutputObject Output = new DeleteBackupPlanOutputObject();
}
