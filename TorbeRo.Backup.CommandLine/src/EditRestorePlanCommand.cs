/*
 * Edits an existing restore plan. It checks the plan mode, optionally turns off the schedule,
 * requires the default account to resolve, and saves the object returned by GetDefaultAccount on
 * the RestoreCommand view. Note that base.GetDefaultAccount() yields a bool, while the
 * RestoreCommand cast yields the object that is edited and saved.
 */
using System;
using App.Strings;

public class EditRestorePlanCommand : RestorePlanCommand {
    public EditRestorePlanCommand() {
        editMode = PlanPageBase.EditMode.Editing;
    }

    public override CommandParameter GetParameter() {
        return new CommandParameter(StringTable.LookupString1540(), StringTable.LookupString1541() + Environment.NewLine);
    }

    protected override string GetCommandName() {
        return StringTable.LookupString1542() + Environment.NewLine + Environment.NewLine +
               StringTable.LookupString1543() + pathLabel + Environment.NewLine;
    }

    protected override void RunCommand() {
        Statistics.Track(TorbeRo.Backup.Engine.StatisticsFeature.Plans);
        TorbeRo.Backup.Engine.EngineSettings.Instance.Proxer.ApplyProxy();
        if (!IsModeSet<TorbeRo.Backup.Engine.Plan.RestorePlan>()) {
            Finish(false);
            return;
        }

        // When ApplyOptions fails, the command finishes with failure and nothing is saved.
        if (!ApplyOptions()) {
            Finish(false);
            return;
        }

        PlanManager.SavePlan(((RestoreCommand)this).GetDefaultAccount());
    }

    /// <summary>
    /// The path options are cleared after the base setup has added them.
    /// </summary>
    protected override void PrepareRun() {
        base.PrepareRun();
        
        ClearPathParameters();
    }

    /// <summary>
    /// The schedule is turned off before the base account check, and the schedule is printed only
    /// if it is still enabled afterwards.
    /// </summary>
    private bool ApplyOptions() {
        if (disableScheduleField.IsSet()) {
            ((RestoreCommand)this).GetDefaultAccount().Schedule.Enabled = false;
            WriteLine2(StringTable.LookupString1492());
        }
        
        if (!base.GetDefaultAccount())
            return false;
        
        if (((RestoreCommand)this).GetDefaultAccount().Schedule.Enabled)
            WriteLineFormat(StringTable.Text111(), ((RestoreCommand)this).GetDefaultAccount().Schedule);

        return true;
    }
}
