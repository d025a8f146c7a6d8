/*
 * Edits an existing disk-image backup plan. PrepareRun adds a flag that turns off the force-full
 * schedule, CheckMasterPassword requires exactly one of the plan name and the existing-plan
 * option, and RunCommand checks the plan mode, applies the options, saves the plan and records its
 * ID. ApplyOptions combines each validation step with a non-short-circuit &, so all of them run
 * and report even after one fails.
 */
using System;
using App.Strings;

public class EditDiskImagePlanCommand : DiskImageBackupCommand {
    public override CommandParameter GetParameter() {
        return new CommandParameter(StringTable.LookupString1522(), StringTable.LookupString1523());
    }

    public EditDiskImagePlanCommand() {
        editMode = PlanPageBase.EditMode.Editing;
    }

    protected override string GetCommandName() {
        return StringTable.LookupString1524() + Environment.NewLine + Environment.NewLine +
               StringTable.LookupString1525() + pathLabel + StringTable.Text353() + Environment.NewLine;
    }
    
    /// <summary>
    /// Adds two extra auth options before the command runs.
    /// </summary>
    protected override void OnPreRun() {
        var id = StringTable.LookupString1526();
        var descr = StringTable.LookupString1527();
        ((CommandBase)this).ParameterList().AuthOptions().Add(new AuthOption(id, descr));

        id = StringTable.LookupString1528();
        descr = StringTable.LookupString1529();
        ((CommandBase)this).ParameterList().AuthOptions().Add(new AuthOption(id, descr));
    }
    
    /// <summary>
    /// When the plan is not set up as a BackupDiskImagePlan, the command finishes with failure and
    /// nothing is changed.
    /// </summary>
    protected override void RunCommand() {
        Statistics.Track(TorbeRo.Backup.Engine.StatisticsFeature.Plans);
        if (!IsModeSet<TorbeRo.Backup.Engine.Plan.BackupDiskImagePlan>()) {
            Finish(false);
            return;
        }

        try {
            if (!ApplyOptions()) {
                Finish(false);
                return;
            }
        } catch (Exception ex) {
            ConsoleWriter.WriteError(ex.Message);
            Finish(false);
            return;
        }

        // The plan is saved only when ApplyOptions returned true, and only then is its ID set.
        PlanManager.SavePlan(plan);
        SetPlanId(plan.ID);

        WriteLine2(StringTable.LookupString1488());
    }


    /// <summary>
    /// The cast throws InvalidCastException if plan is not a BackupDiskImagePlan, and RunCommand's
    /// catch reports that as an error.
    /// </summary>
    private bool ApplyOptions() {
        var result = true;
        var diskImagePlan = (TorbeRo.Backup.Engine.Plan.BackupDiskImagePlan)plan;

        if (disableOptionField.IsSet()) {
            plan.Name = disableOptionField.GetValue();
            WriteLine2(string.Format(StringTable.LookupString1495(), plan.Name));
        }

        // The & operator evaluates ValidateMbsAccess even though result starts as true, and it
        // does not short-circuit.
        var baseResult = result & ((BackupPlanOptions)this).ValidateMbsAccess();

        if (disableScheduleField.IsSet()) {
            diskImagePlan.Schedule.Enabled = false;
            WriteLine2(StringTable.LookupString1492());
        }

        if (disableForceFullField.IsSet()) {
            diskImagePlan.ForceFullSchedule.Enabled = false;
            WriteLine2(StringTable.LookupString1492());
        }

        // Every operand is evaluated left to right, whatever the earlier ones returned, so each
        // step still runs and prints its own messages.
        var validationResult = baseResult & WriteNewLine() & ValidateLogSending() & InitializeCommonParameters() & ParameterList() & ApplySchedule();

        // The tag is set whether or not validation passed, but RunCommand saves the plan only when
        // the result is true.
        if (PasswordParameter.IsSet()) {
            plan.Tag = PasswordParameter.GetValue();
            WriteLine2(string.Format(StringTable.LookupString1496(), plan.Tag));
        }

        return validationResult;
    }

    /// <summary>
    /// Exactly one of the plan name and the existing-plan option must be given; both or neither is
    /// rejected before the base check.
    /// </summary>
    protected override bool CheckMasterPassword() {
        if (planNameField.IsSet() && existingPlanField.IsSet()) {
            ConsoleWriter.WriteError(StringTable.LookupString1530());
            return false;
        }

        if (!planNameField.IsSet() && !existingPlanField.IsSet()) {
            ConsoleWriter.WriteError(StringTable.LookupString1531());
            return false;
        }

        return base.CheckMasterPassword();
    }

    /// <summary>
    /// The force-full flag is added after the base options, so it is listed last.
    /// </summary>
    protected override void PrepareRun() {
        base.PrepareRun();

        disableForceFullField = new CommandParameter(StringTable.LookupString1499(), StringTable.LookupString1500(), true);
        ((CommandBase)this).ParameterList().Add(disableForceFullField);
    }
}
