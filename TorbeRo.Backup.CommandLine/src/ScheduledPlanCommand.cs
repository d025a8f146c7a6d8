/*
 * Applies a backup plan's default and force-full schedules from parsed parameters. ApplySchedule
 * requires scheduleParameters to hold exactly these two keys. It seeds each definition from the
 * plan's current settings, lets ScheduleApplier apply the parsed values, then writes both back
 * through SetScheduleSettings. It also holds the folder and chain parameter fields that
 * FileBackupCommand fills.
 */
using System;
using TorbeRo.Backup.CommandLine;
using TorbeRo.Backup.Engine.Plan;
using App.Strings;

public abstract class ScheduledPlanCommand : PlanCommand
{
    protected CommandParameter FolderParameter;
    protected CommandParameter ChainParameter;

    protected override bool ApplySchedule()
    {
        if (scheduleParameters.Count != 2 || !scheduleParameters.ContainsKey(TypeScheduleParameters.Default) ||
            !scheduleParameters.ContainsKey(TypeScheduleParameters.ForceFull))
        {
            throw new ArgumentOutOfRangeException(StringTable.LoadString376());
        }

        ScheduleDefinition defaultSchedule;
        if (!scheduleParameters.TryGetValue(TypeScheduleParameters.Default, out defaultSchedule))
        {
            throw new ArgumentNullException(StringTable.Text36());
        }

        ScheduleDefinition forceFullSchedule;
        if (!scheduleParameters.TryGetValue(TypeScheduleParameters.ForceFull, out forceFullSchedule))
        {
            throw new ArgumentNullException(StringTable.Text37());
        }

        var backupPlan = (BaseBackupPlan) plan;
        var schedule = backupPlan.GetScheduleSettings();
        // The tuple order is force-full in Item1 and default in Item2. SetScheduleSettings below
        // takes them in the opposite order.
        forceFullSchedule.A(schedule.Item1.Clone());
        defaultSchedule.A(schedule.Item2.Clone());
        // On failure, SetScheduleSettings is never reached, so the plan keeps its earlier
        // schedules.
        if (!ScheduleApplier.ApplySchedules(scheduleParameters, scheduleField, IsArchivePlan()))
        {
            return false;
        }

        backupPlan.SetScheduleSettings(defaultSchedule.Settings(), forceFullSchedule.Settings(), IsScheduleEnabled, UseDifferentialUpload, backupPlan.ForwardIncremental);
        if (defaultSchedule.Settings().Enabled)
        {
            WriteLineFormat(StringTable.Text111(), defaultSchedule.Settings());
        }

        if (forceFullSchedule.Settings().Enabled)
        {
            var plan2 = backupPlan as Plan;
            // The message is chosen only for a Plan; other plan types always get LookupString938.
            var useDifferentialUpload = plan2 != null && plan2.UseDifferentialUpload;
            WriteLineFormat(!useDifferentialUpload ? StringTable.LookupString938() : StringTable.LookupString937(), forceFullSchedule.Settings());
        }

        return true;
    }

    /// <summary>
    /// Passed to SetScheduleSettings as the schedule-enabled flag; overrides can turn it off.
    /// </summary>
    public virtual bool IsScheduleEnabled
    {
        get { return true; }
    }

    public virtual bool UseDifferentialUpload
    {
        get
        {
            // IBackupFileSettings is checked first, then BackupDiskImagePlan. Any other plan gives
            // false.
            IBackupFileSettings backupFileSettings = plan as IBackupFileSettings;
            if (backupFileSettings != null)
            {
                return backupFileSettings.UseDifferentialUpload;
            }
            var backupDiskImagePlan = plan as BackupDiskImagePlan;
            return backupDiskImagePlan != null && backupDiskImagePlan.UseDifferentialUpload;
        }
    }
}
