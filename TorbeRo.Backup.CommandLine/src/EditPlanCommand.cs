/*
 * Edits an existing file backup plan. PrepareRun adds options to re-back up files modified since a
 * given time and to turn off the force-full schedule, then clears the path options. RunCommand
 * checks the plan mode, loads the plan's current items, resolves the default account, and applies
 * the options in ApplyOptions. It then saves the plan and, if asked, starts it. ApplyOptions
 * accumulates its result with &=, so later options are still applied and reported after an earlier
 * one fails, but a failed result stops the plan from being saved.
 */
using System;
using System.Globalization;
using System.Linq;
using App.Strings;

public class EditPlanCommand : FileBackupPlanEditor {
    public EditPlanCommand() {
        editMode = PlanPageBase.EditMode.Editing;
    }

    public override CommandParameter GetParameter() {
        return new CommandParameter(StringTable.LookupString1497(), StringTable.LookupString1498());
    }
    
    protected override void PrepareRun() {
        base.PrepareRun();

        // The force-full flag is added first because the re-backup option is inserted right before
        // it.
        disableForceFullField = new CommandParameter(StringTable.LookupString1499(), StringTable.LookupString1500(), true);
        ((CommandBase)this).ParameterList().Add(disableForceFullField);

        ReBackupSinceParameter = new CommandParameter(StringTable.LookupString1501(), StringTable.LookupString1502());
        // The example timestamp is built from the current local date and time using the current
        // culture's short formats, and it appears only in the help example.
        var todayTimestamp =
            string.Concat(DateTime.Now.ToShortDateString(), StringTable.Text73(), DateTime.Now.ToShortTimeString());
        ReBackupSinceParameter.SetExample(string.Format(StringTable.LookupString1261(), todayTimestamp));

        ((CommandBase)this).ParameterList().Insert(((CommandBase)this).ParameterList().IndexOf(disableForceFullField), ReBackupSinceParameter);
        ((CommandBase)this).ClearPathParameters();
    }
    
    /// <summary>
    /// Adds two extra auth options before the command runs.
    /// </summary>
    protected override void OnPreRun() {
        var id = StringTable.LookupString1503();
        ((CommandBase)this).ParameterList().AuthOptions().Add(new AuthOption(id, StringTable.LookupString1504()));

        id = StringTable.LookupString1505();
        ((CommandBase)this).ParameterList().AuthOptions().Add(new AuthOption(id, StringTable.LookupString1506()));
    }
    
    /// <summary>
    /// At least one of the plan name and the existing-plan option is required; unlike the
    /// disk-image editor, giving both is not rejected here.
    /// </summary>
    protected override bool CheckMasterPassword() {
        if (!planNameField.IsSet() && !existingPlanField.IsSet()) {
            ConsoleWriter.WriteError(StringTable.LookupString1507());
            return false;
        }

        return base.CheckMasterPassword();
    }

    private bool ApplyOptions() {
        var result = true;

        var backupPlan = plan;

        if (disableOptionField.IsSet()) {
            backupPlan.Name = disableOptionField.GetValue();
            WriteLine2(string.Format(StringTable.LookupString1495(), backupPlan.Name));
        }

        if (PasswordParameter.IsSet()) {
            backupPlan.Tag = PasswordParameter.GetValue();
            WriteLine2(string.Format(StringTable.LookupString1496(), backupPlan.Tag));
        }

        // Items are replaced only when SelectedItems is non-empty. RunCommand first sets
        // SelectedItems to the plan's own items, so the list stays the same unless the base editor
        // changes it. Excluded items are printed only when there are any.
        if (SelectedItems != null && SelectedItems.Count > 0) {
            backupPlan.Items = SelectedItems;
            WriteLine2(StringTable.LookupString1508());
            foreach (var item in SelectedItems)
                WriteLine2(StringTable.LookupString1509() + item.Path);

            if (backupPlan.ExcludedItems.Any()) {
                ((CommandBase)this).WriteNewLine();
                WriteLine2(StringTable.LookupString1510());
                foreach (var item in backupPlan.ExcludedItems)
                    WriteLine2(StringTable.LookupString1509() + item.Path);
            }
        }

        // Setting either the include or the exclude filter option clears all existing filters of
        // the plan.
        if (IncludeFiltersOption.IsSet() || ExcludeFiltersOption.IsSet()) {
            backupPlan.BackupFilter.Filters.Clear();
        }

        result &= Connection();

        if (disableEncryptionField.IsSet()) {
            plan.UseEncryption = false;
            WriteLine2(StringTable.LookupString821());
        }

        // The value is parsed with the current culture and treated as local time, then stored as
        // UTC; on a machine at UTC+2, for example, 10:00 is stored as 08:00 UTC. A value that does
        // not parse prints an error and makes the result false, but the remaining options are
        // still applied.
        if (ReBackupSinceParameter.IsSet()) {
            DateTime time;
            if (DateTime.TryParse(ReBackupSinceParameter.GetValue(), CultureInfo.CurrentCulture, DateTimeStyles.AssumeLocal, out time)) {
                backupPlan.ReBackupModifiedSinceUTC = time.ToUniversalTime();
                WriteLineFormat(StringTable.LookupString1511(), time);
            } else {
                ConsoleWriter.WriteError(StringTable.LookupString1512(), ReBackupSinceParameter.GetValue());
                result = false;
            }
        }

        result &= InitializeCommonParameters();

        if (disableScheduleField.IsSet()) {
            backupPlan.Schedule.Enabled = false;

            WriteLine2(StringTable.LookupString1492());
        }

        // The force-full schedule is turned off independently of the main schedule flag above.
        if (disableForceFullField.IsSet()) {
            backupPlan.ForceFullSchedule.Enabled = false;
            WriteLine2(StringTable.LookupString1513());
        }

        result &= ApplySchedule();

        return result;
    }

    /// <summary>
    /// The two storage-class help fragments are included only when GetAmazonFeatures returns True
    /// and the product settings allow them; otherwise Text200 is used in their place.
    /// </summary>
    protected override string GetCommandName() {
        var supportsStorygeClasses = GetAmazonFeatures() == AmazonFeatures.True;
        var glacier = supportsStorygeClasses && ProductSettings.Current().AllowSSE ? StringTable.LoadString382() : StringTable.Text200();
        var inf = supportsStorygeClasses && ProductSettings.Current().AllowStandardIa ? StringTable.LoadString383() : StringTable.Text200();

        return StringTable.LookupString1514() + Environment.NewLine + Environment.NewLine +
               StringTable.LookupString1515() + glacier + inf + StringTable.LookupString1516() +
               pathLabel + StringTable.LoadString387() + Environment.NewLine;
    }
    
    protected override void RunCommand() {
        Statistics.Track(TorbeRo.Backup.Engine.StatisticsFeature.Plans);
        TorbeRo.Backup.Engine.EngineSettings.Instance.Proxer.ApplyProxy();
        // When the plan is not set up as a Plan, the command finishes with failure and the plan is
        // left untouched.
        if (!IsModeSet<TorbeRo.Backup.Engine.Plan.Plan>()) {
            Finish(false);
            return;
        }

        // The plan's current items are loaded first, so ApplyOptions has a list to keep or
        // replace.
        SelectedItems = plan.Items;

        // When no default account can be resolved, the command finishes with failure before any
        // option is applied.
        if (!base.GetDefaultAccount()) {
            Finish(false);
            return;
        }

        // Only ApplyOptions is inside the try, so exceptions from saving or starting the plan are
        // not caught here.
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

        PlanManager.SavePlan(plan);

        WriteLine2(StringTable.LookupString1488());
        SetPlanId(plan.ID);

        // The plan is started only after it has been saved and its ID set, so the run uses the
        // edited settings.
        if (StartPlanOption.IsSet()) {
            plan.Start(false, false, false);
            WriteLine2(StringTable.LookupString874());
            WriteLine2(StringTable.LoadString388());
        }
    }

    /// <summary>
    /// This field is created and inserted in PrepareRun and read in ApplyOptions.
    /// </summary>
    protected CommandParameter ReBackupSinceParameter;
}
