/*
 * Adds a database backup plan from the command line. PrepareRun creates the connection, database,
 * copy-only, verify and schedule options, and adds differential and transaction log schedules
 * after the base schedule. RunCommand then loads the options into a new BackupDatabasePlan, copies
 * the set values onto it, checks access, schedules and log sending, and saves the plan with
 * PlanManager only if every step succeeds. The option fields are shared state: PrepareRun must run
 * before ReadOptionsIntoPlan reads them. The three schedule definitions are kept in
 * scheduleParameters under their type, and ApplySchedule needs all three to be there.
 */
using System;
using System.Collections.Generic;
using App.Strings;
using TorbeRo.Backup.CommandLine;
using TorbeRo.Backup.Engine;
using TorbeRo.Backup.Engine.Plan;
using TorbeRo.Backup.Engine.Utils;

/// <summary>
/// Represents the command which adds a database backup plan
/// </summary>
public class DatabaseBackupPlanEditor : PlanCommand
{
    /// <summary>
    /// These option fields stay null until PrepareRun creates them, and ReadOptionsIntoPlan reads
    /// them without null checks.
    /// </summary>
    private CommandParameter ServerParameter;
    private CommandParameter UseWinAuthenticationParameter;
    private CommandParameter UseEncryptedConnectionParameter;
    private CommandParameter UserNameParameter;
    private CommandParameter DatabasePasswordParameter;
    private CommandParameter DataBasesSelectionTypeParameter;
    private CommandParameter SelectedDatabasesParameter;
    private CommandParameter UseCopyBackupParameter;
    private CommandParameter UseVerifyParameter;

    /// <summary>
    /// DatabaseBackupPlanEditor constructor
    /// </summary>
    public DatabaseBackupPlanEditor()
    {
        editMode = PlanPageBase.EditMode.Adding;
    }

    /// <summary>
    /// Gets the command's parameters object
    /// </summary>
    /// <returns>Returns paramer's object</returns>
    public override CommandParameter GetParameter()
    {
        return new CommandParameter(StringTable.Text349(), StringTable.Text350());
    }

    /// <summary>
    /// Gets the command description
    /// </summary>
    protected override string GetCommandName
    {
        get
        {
            return StringTable.Text351() + Environment.NewLine
                + Environment.NewLine
                + StringTable.Text352() + pathLabel
                + StringTable.Text353() + Environment.NewLine;
        }
    }

    /// <summary>
    /// Reads the options into the plan and saves it
    /// </summary>
    protected override void RunCommand()
    {
        Statistics.QuickPoint(StatisticsFeature.CreateBackupPlanWizard);
        // The later casts of plan to BackupDatabasePlan need this step to succeed first; on
        // failure the command finishes unsuccessfully and saves nothing.
        if (!ProcessParameters<BackupDatabasePlan>())
        {
            Finish(false);
            return;
        }

        // The try catches exceptions thrown while reading options, such as Enum.Parse failing on
        // an unknown selection type or ApplySchedule throwing on a missing schedule entry, and
        // reports them as a console error instead of saving.
        try
        {
            if (!ReadOptionsIntoPlan())
            {
                Finish(false);
                return;
            }
        }
        catch (Exception ex)
        {
            ConsoleWriter.WriteError(ex.Message);
            Finish(false);
            return;
        }

        // The plan is saved only after ReadOptionsIntoPlan returns true, so a plan that fails any
        // check is never stored.
        PlanManager.AddPlan((BackupDatabasePlan)plan);
        WriteLine2(StringTable.Text354());

        SetPlanId(plan.ID);
    }

    /// <summary>
    /// Checks the common parameters and the access rights
    /// </summary>
    /// <returns>Returns true if the command may go on</returns>
    protected override bool CheckMasterPassword()
    {
        // Each check stops the command at the first failure: common parameters first, then
        // administrator rights, then the base password check.
        if (!((PlanPageBase)this).InitializeCommonParameters())
            return false;

        if (!IsAdministrator())
            return false;

        return base.CheckMasterPassword();
    }

    /// <summary>
    /// Pick all parameters from main parameters list, 
    /// verify that all is correct.
    /// </summary>
    /// <returns>Returns true if all parameters are correct</returns>
    protected virtual bool ReadOptionsIntoPlan()
    {
        BackupDatabasePlan plan = (BackupDatabasePlan)this.plan;

        //master data
        if (((PlanPageBase)this).Connection())
            plan.ConnectionID = ((CommandBase)this).Connection.ID;

        if (planNameField.IsParameterSetted)
            plan.Name = planNameField.GetParameter();

        if (ServerParameter.IsParameterSetted)
            plan.InstanceName = ServerParameter.GetParameter();

        if (DatabasePasswordParameter.IsParameterSetted)
            plan.Password = DatabasePasswordParameter.GetParameter();

        if (UserNameParameter.IsParameterSetted)
            plan.UserName = UserNameParameter.GetParameter();

        if (UseEncryptedConnectionParameter.IsParameterSetted)
            plan.SecureConnection = UseEncryptedConnectionParameter.GetBoolParameter();

        if (UseWinAuthenticationParameter.IsParameterSetted)
            plan.WindowsAuthentication = UseWinAuthenticationParameter.GetBoolParameter();

        // Enum.Parse matches the text case-sensitively against DatabaseSelectionType names and
        // throws ArgumentException on any other text, which RunCommand then reports.
        if (DataBasesSelectionTypeParameter.IsParameterSetted)
            plan.DatabaseSelectionType = (DatabaseSelectionType)Enum.Parse(typeof(DatabaseSelectionType), DataBasesSelectionTypeParameter.GetParameter().ToString());

        // Setting the database list always replaces it with an empty list. Names are added only
        // when the selection type, parsed just above or already on the plan, is Selected. With any
        // other type the given names are dropped and the list stays empty.
        if (SelectedDatabasesParameter.IsParameterSetted)
        {
            plan.Databases = new List<string>();

            if (plan.DatabaseSelectionType == DatabaseSelectionType.Selected)
            {
                plan.Databases.AddRange(SelectedDatabasesParameter.GetParameterArray());
            }
        }

        if (UseCopyBackupParameter.IsParameterSetted)
            plan.CopyOnly = UseCopyBackupParameter.GetBoolParameter();

        //override property                                
        if (UseVerifyParameter.IsParameterSetted)
            plan.Verify = UseVerifyParameter.GetBoolParameter();

        // The non-short-circuit &= runs every check even after one fails, so each check can print
        // its own errors in one run.
        bool result = ValidateMbsAccess();
        result &= ApplySchedule();
        result &= WriteNewLine();
        result &= ValidateLogSending();

        //schedule data
        if (plan.Schedule.Enabled)
            WriteLineFormat(StringTable.Text111(), plan.Schedule);

        if (plan.ScheduleDiff.Enabled)
            WriteLineFormat(StringTable.Text355(), plan.ScheduleDiff);

        if (plan.ScheduleTLog.Enabled)
            WriteLineFormat(StringTable.Text356(), plan.ScheduleTLog);

        // The value of the common PasswordParameter is kept in the plan's Tag, apart from the
        // database password above.
        if (PasswordParameter.IsParameterSetted)
            plan.Tag = PasswordParameter.GetParameter();

        return result;
    }

    /// <summary>
    /// Creates the parameters of the database backup plan
    /// </summary>
    protected override void PrepareRun()
    {
        ParameterList();

        ServerParameter = new CommandParameter(StringTable.Text357(), StringTable.Text358());
        ((CommandBase)this).ParameterList().Add(ServerParameter);

        UseEncryptedConnectionParameter = new CommandParameter(StringTable.Text359(), StringTable.Text360(), StringTable.Text133());
        ((CommandBase)this).ParameterList().Add(UseEncryptedConnectionParameter);

        UseWinAuthenticationParameter = new CommandParameter(StringTable.Text215(), StringTable.Text361(), StringTable.Text133());
        ((CommandBase)this).ParameterList().Add(UseWinAuthenticationParameter);

        UserNameParameter = new CommandParameter(StringTable.Text177(), StringTable.Text362());
        ((CommandBase)this).ParameterList().Add(UserNameParameter);

        DatabasePasswordParameter = new CommandParameter(StringTable.Text254(), StringTable.Text363());
        // HasSecureInput is set only on the database password among this class's own options.
        DatabasePasswordParameter.HasSecureInput = true;
        ((CommandBase)this).ParameterList().Add(DatabasePasswordParameter);

        DataBasesSelectionTypeParameter =
            new CommandParameter(StringTable.Text364(),
                                 StringTable.Text365(),
                                 StringTable.Text366());
        ((CommandBase)this).ParameterList().Add(DataBasesSelectionTypeParameter);

        SelectedDatabasesParameter = new CommandParameter(StringTable.Text367(),
                                                          StringTable.Text368());
        SelectedDatabasesParameter.SetConstantValue(StringTable.Text369());
        ((CommandBase)this).ParameterList().Add(SelectedDatabasesParameter);

        UseCopyBackupParameter = new CommandParameter(StringTable.Text370(), StringTable.Text371(), StringTable.Text133());
        ((CommandBase)this).ParameterList().Add(UseCopyBackupParameter);

        //Create verify backup override property 
        UseVerifyParameter = new CommandParameter(StringTable.Text372(), StringTable.Text373(), StringTable.Text133());
        ((CommandBase)this).ParameterList().Add(UseVerifyParameter);

        ((CommandBase)this).InitializeCommonParameters();
        // The schedule options are added after the plan's own options and before base.PrepareRun,
        // so they exist when the base completes setup.
        AddScheduleParameters();
        base.PrepareRun();
    }

    /// <summary>
    /// Adds the differential and transaction log schedules
    /// </summary>
    protected override void AddScheduleParameters()
    {
        base.AddScheduleParameters();

        // Each extra schedule copies its options into the shared parameter list. It is also stored
        // under its ParameterType key, which ApplySchedule later looks up.
        ScheduleDefinition schedule = new ScheduleDefinition(TypeScheduleParameters.Diff, IsArchiveSupported);
        schedule.CopyTo(((CommandBase)this).ParameterList());
        scheduleParameters.Add(schedule.ParameterType, schedule);

        schedule = new ScheduleDefinition(TypeScheduleParameters.TLog, IsArchiveSupported);
        schedule.CopyTo(((CommandBase)this).ParameterList());
        scheduleParameters.Add(schedule.ParameterType, schedule);
    }

    /// <summary>
    /// Adds the authentication option
    /// </summary>
    protected override void OnPreRun()
    {
        string name = StringTable.Text374();
        ((CommandBase)this).ParameterList().Options.Add(new AuthOption(name, StringTable.LoadString375()));
    }

    /// <summary>
    /// Applies the full, differential and transaction log schedules to the plan
    /// </summary>
    /// <returns>Returns true if all parameters are correct</returns>
    protected override bool ApplySchedule()
    {
        // Exactly three entries are expected: Default plus the Diff and TLog entries that
        // AddScheduleParameters adds. Any other count throws, and RunCommand reports the
        // exception.
        if (scheduleParameters.Count != 3)
            throw new ArgumentOutOfRangeException(StringTable.LoadString376());

        ScheduleDefinition item;
        if (!scheduleParameters.TryGetValue(TypeScheduleParameters.Default, out item))
            throw new ArgumentNullException(StringTable.Text36());
        // Each definition is bound to the plan's matching schedule before ApplySchedules runs, so
        // the applied settings land on the plan's own schedule objects.
        item.Bind(plan.Schedule);

        ScheduleDefinition itemDiff;
        if (!scheduleParameters.TryGetValue(TypeScheduleParameters.Diff, out itemDiff))
            throw new ArgumentNullException(StringTable.LoadString377());
        itemDiff.Bind(((BackupDatabasePlan)plan).ScheduleDiff);

        ScheduleDefinition itemTLog;
        if (!scheduleParameters.TryGetValue(TypeScheduleParameters.TLog, out itemTLog))
            throw new ArgumentNullException(StringTable.LoadString378());
        itemTLog.Bind(((BackupDatabasePlan)plan).ScheduleTLog);

        // When applying fails, the dependency check below is skipped and the failure is returned
        // as is.
        bool result = ScheduleApplier.ApplySchedules(scheduleParameters, scheduleField, IsArchivePlan);

        if (!result)
            return result;

        // Differential and transaction log schedules need the full schedule. For example, if full
        // is disabled and Diff and TLog are enabled, both are switched off, one error is printed
        // for each, and the result is false.
        if (!item.Settings.Enabled)
        {
            if (itemDiff.Settings.Enabled)
            {
                itemDiff.Settings.Enabled = false;
                ConsoleWriter.WriteError(StringTable.LoadString379(),
                    itemDiff.ParameterType.ToString());
                result = false;
            }

            if (itemTLog.Settings.Enabled)
            {
                itemTLog.Settings.Enabled = false;
                ConsoleWriter.WriteError(StringTable.LoadString379(),
                    itemTLog.ParameterType.ToString());
                result = false;
            }
        }

        return result;
    }

    /// <summary>
    /// Returns false: archive mode is not supported
    /// </summary>
    protected override bool IsArchiveSupported
    {
        get
        {
            // With false, both extra schedule definitions are built without archive support.
            return false;
        }
    }

    /// <summary>
    /// Returns false: the plan is not an archive plan
    /// </summary>
    protected override bool IsArchivePlan
    {
        get
        {
            // With false, ApplySchedules treats the plan as a non-archive plan.
            return false;
        }
    }
}
