/*
 * Edits an existing database backup plan. The constructor switches the inherited editor to editing
 * mode, PrepareRun adds two flags that turn off the differential and transaction-log schedules,
 * and RunCommand checks the plan mode, reads the options into the plan, saves it and records its
 * ID. In this command, disableOptionField supplies the new plan name and PasswordParameter
 * supplies the plan's Tag.
 */
using System;
using App.Strings;

public class EditDatabasePlanCommand : DatabaseBackupPlanEditor {
    public EditDatabasePlanCommand() {
        editMode = PlanPageBase.EditMode.Editing;
    }

    public override CommandParameter GetParameter() {
        return new CommandParameter(StringTable.LookupString1482(), StringTable.LookupString1483());
    }

    protected override string GetCommandName() {
        return StringTable.LookupString1484() + Environment.NewLine + Environment.NewLine +
               StringTable.LookupString1485() + pathLabel + StringTable.Text353() + Environment.NewLine;
    }

    /// <summary>
    /// Adds one extra auth option to the parameter list before the command runs.
    /// </summary>
    protected override void OnPreRun() {
        var id = StringTable.LookupString1486();
        ((CommandBase)this).ParameterList().AuthOptions().Add(new AuthOption(id, StringTable.LookupString1487()));
    }
    
    protected override void RunCommand() {
        Statistics.Track(TorbeRo.Backup.Engine.StatisticsFeature.Plans);
        TorbeRo.Backup.Engine.EngineSettings.Instance.Proxer.ApplyProxy();
        // When the plan is not set up as a BackupDatabasePlan, the command finishes with failure
        // without reading any options.
        if (!IsModeSet<TorbeRo.Backup.Engine.Plan.BackupDatabasePlan>()) {
            Finish(false);
            return;
        }
        // Only ReadOptionsIntoPlan is inside the try, so an exception thrown by SavePlan is not
        // caught here.
        try {
            if (!ReadOptionsIntoPlan()) {
                Finish(false);
                return;
            }
        } catch (Exception ex) {
            ConsoleWriter.WriteError(ex.Message);
            Finish(false);
            return;
        }


        PlanManager.SavePlan(plan);

        WriteLine2(StringTable.LookupString1488());
        // The plan ID is set only after the plan has been saved.
        SetPlanId(plan.ID);
    }

    protected override void PrepareRun() {
        base.PrepareRun();

        ((CommandBase)this).ParameterList().Remove(planIdField);

        // IndexOf returns -1 when the mode parameter is absent, and the two flags are then
        // appended at the end. Both are inserted at the same index, so TLog ends up before Diff;
        // for example, with i = 3, Diff goes to 3, then TLog takes 3 and Diff moves to 4.
        var i = ((CommandBase)this).ParameterList().IndexOf(((CommandBase)this).ModeParameter());
        
        DiffScheduleParameter = new CommandParameter(StringTable.LookupString1489(), StringTable.LookupString932(), true);
        TLogScheduleParameter = new CommandParameter(StringTable.LookupString1490(), StringTable.LookupString932(), true);

        if (i < 0)
            i = ((CommandBase)this).ParameterList().Items().Count;
        ((CommandBase)this).ParameterList().Insert(i, DiffScheduleParameter);
        ((CommandBase)this).ParameterList().Insert(i, TLogScheduleParameter);
    }

    protected override bool CheckMasterPassword() {
        // Fails when both an existing plan and a plan name are given.
        if (planNameField.IsSet() && existingPlanField.IsSet()) {
            ConsoleWriter.WriteError(StringTable.LookupString1491());
            return false;
        }

        return base.CheckMasterPassword();
    }

    /// <summary>
    /// The three disable flags are checked only while the main schedule is enabled, and they run
    /// before base.ReadOptionsIntoPlan. Turning off the main schedule also turns off the
    /// differential and transaction-log schedules.
    /// </summary>
    protected override bool ReadOptionsIntoPlan() {
        if (plan.Schedule.Enabled) {
            if (disableScheduleField.IsSet()) {
                plan.Schedule.Enabled = false;

                plan.ScheduleDiff.Enabled = false;
                plan.ScheduleTLog.Enabled = false;

                WriteLine2(StringTable.LookupString1492());
            }

            if (DiffScheduleParameter.IsSet()) {
                plan.ScheduleDiff.Enabled = false;
                WriteLine2(StringTable.LookupString1493());
            }

            if (TLogScheduleParameter.IsSet()) {
                plan.ScheduleTLog.Enabled = false;
                WriteLine2(StringTable.LookupString1494());
            }
        }

        // When the base reader fails, false is returned before the name or tag is changed.
        if (!base.ReadOptionsIntoPlan())
            return false;

        // The value of disableOptionField becomes the plan name, and the new name is echoed.
        if (disableOptionField.IsSet()) {
            plan.Name = disableOptionField.GetValue();
            WriteLine2(string.Format(StringTable.LookupString1495(), plan.Name));
        }

        // The value of PasswordParameter is stored in plan.Tag and printed.
        if (PasswordParameter.IsSet()) {
            plan.Tag = PasswordParameter.GetValue();
            WriteLine2(string.Format(StringTable.LookupString1496(), plan.Tag));
        }

        return true;
    }

    /// <summary>
    /// These flag parameters are created in PrepareRun and read in ReadOptionsIntoPlan.
    /// </summary>
    protected CommandParameter DiffScheduleParameter;
    protected CommandParameter TLogScheduleParameter;
}
