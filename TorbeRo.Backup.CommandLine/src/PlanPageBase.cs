/*
 * Declares the command-line parameters that plan commands share, registers them in the base
 * parameter list according to the edit mode, and then writes the parsed values into a plan. The
 * edit mode decides which fields exist. Adding (where Connection is true) gets a plan-id field.
 * Editing (where ParameterList is true) gets an existing-plan field and disable switches. The
 * field-creating methods must run before InitializeCommonParameters, LoadPlan, ValidateMbsAccess
 * and ApplySchedule, because those read the fields they create. The plan field and base.Connection
 * are shared state: LoadPlan and InitializePlan set both, and InitializePlan leaves the
 * connection's ID on the plan.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using App.Strings;
using TorbeRo.Backup.CommandLine;
using TorbeRo.Backup.Engine.Cloud.Connection;
using TorbeRo.Backup.Engine.Plan;
using TorbeRo.Backup.Engine.Utils;

public abstract partial class PlanPageBase : CommandBase
{
    /// <summary>
    /// Selects which fields GetDefaultAccount and CreateActionFields register and which checks
    /// InitializeCommonParameters makes. LoadPlan switches it to Editing when the plan is found by
    /// id.
    /// </summary>
    [Obfuscation]
    public enum EditMode
    {
        Adding,
        Editing
    }

    /// <summary>
    /// Starts as Adding, the first enum member, until a subclass or LoadPlan changes it.
    /// </summary>
    protected EditMode editMode;

    protected CommandParameter editingPrimaryField;

    protected CommandParameter primaryField;

    protected CommandParameter editingSecondaryField;

    protected CommandParameter secondaryField;

    protected CommandParameter syncBeforeRunField;

    protected CommandParameter scheduleField;

    protected CommandParameter planNameField;

    protected CommandParameter existingPlanField;

    protected CommandParameter disableOptionField;

    protected CommandParameter planIdField;

    protected CommandParameter disableEncryptionField;

    protected CommandParameter disableScheduleField;

    protected CommandParameter preActionEnabledField;

    protected CommandParameter preActionCommandField;

    protected CommandParameter preActionTerminateField;

    protected CommandParameter postActionEnabledField;

    protected CommandParameter postActionCommandField;

    protected CommandParameter postActionRunOnFailureField;

    /// <summary>
    /// Plan being added or edited. ValidateMbsAccess and ApplySchedule dereference it, so it must
    /// be set before they run.
    /// </summary>
    protected BasePlan plan;

    protected CommandParameter notificationModeField;

    protected CommandParameter notificationSubjectField;

    protected CommandParameter reportField;

    protected CommandParameter eventLogModeField;

    protected CommandParameter missedScheduleField;

    /// <summary>
    /// Keyed by schedule parameter type. The base ApplySchedule accepts exactly one entry, the
    /// Default one added by AddScheduleParameters.
    /// </summary>
    protected Dictionary<TypeScheduleParameters, ScheduleDefinition> scheduleParameters = new Dictionary<TypeScheduleParameters, ScheduleDefinition>();

    /// <summary>
    /// When false, CreateNotificationFields leaves reportField null, and ValidateMbsAccess then
    /// skips report handling.
    /// </summary>
    protected bool notificationsEnabled = true;

    /// <summary>
    /// Chosen once per instance from ProductSettings when the object is constructed.
    /// </summary>
    protected string pathLabel = ProductSettings.Instance.AllowPrePostActions
        ? StringTable.LookupString1074()
        : StringTable.Text73();

    /// <summary>
    /// True only in Adding mode. It hides the base member, so the account connection object is
    /// reached as base.Connection.
    /// </summary>
    protected new bool Connection
    {
        get { return editMode == EditMode.Adding; }
    }

    /// <summary>
    /// True only in Editing mode. The real parameter collection is reached as base.ParameterList.
    /// </summary>
    protected new bool ParameterList
    {
        get { return editMode == EditMode.Editing; }
    }

    protected virtual bool IsArchiveSupported
    {
        get { return false; }
    }

    /// <summary>
    /// InitializePlan passes this to the account lookup and rejects an existing connection that
    /// cannot hold archives when it is true.
    /// </summary>
    protected virtual bool IsArchivePlan
    {
        get { return false; }
    }

    /// <summary>
    /// Editing mode registers editingPrimaryField and editingSecondaryField before primaryField and
    /// secondaryField. For example, Editing adds four fields in that order, while Adding adds only
    /// the last two.
    /// </summary>
    protected void CreateFileFields(ActionType actionType)
    {
        // ActionType.add picks one text and every other action type picks the other. The text is
        // spliced into each field's description.
        var method = actionType == ActionType.add ? StringTable.LookupString1008() : StringTable.LookupString1007();
        if (editMode == EditMode.Editing)
        {
            editingPrimaryField = new CommandParameter(
                StringTable.LookupString1009(),
                StringTable.LookupString1010() + method + StringTable.LookupString1011());
            base.ParameterList.Add(editingPrimaryField);

            editingSecondaryField = new CommandParameter(
                StringTable.LookupString1012(),
                StringTable.LookupString1013() + method + StringTable.LookupString1011());
            base.ParameterList.Add(editingSecondaryField);
        }

        primaryField = new CommandParameter(
            StringTable.LookupString1014(),
            StringTable.LookupString1015() + method + StringTable.LookupString1016());
        primaryField.SetExample(StringTable.LookupString1017());
        base.ParameterList.Add(primaryField);

        secondaryField = new CommandParameter(
            StringTable.LoadString620(),
            StringTable.LookupString1018() + method + StringTable.LookupString1016());
        secondaryField.SetExample(StringTable.LookupString1019());
        base.ParameterList.Add(secondaryField);
    }

    /// <summary>
    /// Registers the account parameter, the plan name, the mode-specific fields, and then the
    /// sync-before-run and schedule fields. ConnectionParameter is read by LoadPlan and
    /// InitializePlan, so this must run before either of them.
    /// </summary>
    protected new void GetDefaultAccount()
    {
        var registry = new ParameterRegistry();
        ConnectionParameter = registry.GetParameterInfo(ParameterRegistry.ParameterType.Account);
        base.ParameterList.Add(ConnectionParameter);

        planNameField = new CommandParameter(StringTable.Text125(), StringTable.Text126());
        base.ParameterList.Add(planNameField);

        // Only Adding mode creates planIdField, so it stays null in Editing mode; LoadPlan
        // null-checks it for that reason.
        if (Connection)
        {
            planIdField = new CommandParameter(StringTable.LookupString1020(), StringTable.LookupString1021());
            planIdField.Aliases.Add(StringTable.LookupString1022());
            planIdField.SetExample(StringTable.LookupString1023());
            base.ParameterList.Add(planIdField);
        }

        if (ParameterList)
        {
            existingPlanField = new CommandParameter(StringTable.Text127(), StringTable.Text128());
            // Inserted at position 1 rather than appended. The plan-name field was appended at
            // position 1 or later, so this field always ends up listed ahead of it.
            base.ParameterList.Insert(1, existingPlanField);

            disableOptionField = new CommandParameter(StringTable.LookupString1024(), StringTable.LookupString1025());
            base.ParameterList.Add(disableOptionField);

            disableEncryptionField = registry.GetParameterInfo(ParameterRegistry.ParameterType.DisableEncryption);
            base.ParameterList.Add(disableEncryptionField);

            disableScheduleField = registry.GetParameterInfo(ParameterRegistry.ParameterType.DisableSchedule);
            base.ParameterList.Add(disableScheduleField);
        }

        syncBeforeRunField = new CommandParameter(
            StringTable.Text247(),
            StringTable.LookupString1026(),
            StringTable.Text109());
        base.ParameterList.Add(syncBeforeRunField);

        scheduleField = new CommandParameter(StringTable.LookupString1027(), StringTable.LookupString1028());
        base.ParameterList.Add(scheduleField);
    }

    /// <summary>
    /// Needs the plan name or the plan id in Adding mode, and the plan name or the existing plan in
    /// Editing mode. Otherwise it writes an error and returns false. Each check reads only the
    /// fields created for its own mode.
    /// </summary>
    protected new bool InitializeCommonParameters()
    {
        if (Connection && !planNameField.IsSetValue && !planIdField.IsSetValue)
        {
            ConsoleWriter.WriteError(StringTable.LookupString1029(), new string[0]);
            return false;
        }

        if (ParameterList && !planNameField.IsSetValue && !existingPlanField.IsSetValue)
        {
            ConsoleWriter.WriteError(StringTable.LookupString1030(), new string[0]);
            return false;
        }

        return true;
    }

    /// <summary>
    /// The enabled switches exist only in Editing mode. The command, terminate and run-on-failure
    /// fields exist in both modes. Every field is allowed only when ProductSettings permits
    /// pre/post actions.
    /// </summary>
    protected void CreateActionFields(ActionType actionType)
    {
        var method = actionType == ActionType.add ? StringTable.LookupString1008() : StringTable.LookupString1007();

        if (ParameterList)
        {
            preActionEnabledField = new CommandParameter(
                StringTable.LookupString1031(),
                StringTable.LookupString1032(),
                StringTable.Text109());
            preActionEnabledField.IsAllowed = ProductSettings.Instance.AllowPrePostActions;
            preActionEnabledField.Aliases.Add(StringTable.LookupString1033());
            preActionEnabledField.SetExample(StringTable.LookupString1034());
            base.ParameterList.Add(preActionEnabledField);
        }

        preActionCommandField = new CommandParameter(
            StringTable.LookupString1035(),
            StringTable.LookupString1036() + method + StringTable.LookupString1037());
        preActionCommandField.IsAllowed = ProductSettings.Instance.AllowPrePostActions;
        base.ParameterList.Add(preActionCommandField);

        preActionTerminateField = new CommandParameter(
            StringTable.LookupString1038(),
            StringTable.LookupString1039() + method + StringTable.LookupString1040() + method +
            StringTable.LookupString1041(),
            StringTable.Text133());
        preActionTerminateField.IsAllowed = ProductSettings.Instance.AllowPrePostActions;
        base.ParameterList.Add(preActionTerminateField);

        if (ParameterList)
        {
            postActionEnabledField = new CommandParameter(
                StringTable.LookupString1042(),
                StringTable.LookupString1043(),
                StringTable.Text109());
            postActionEnabledField.IsAllowed = ProductSettings.Instance.AllowPrePostActions;
            postActionEnabledField.Aliases.Add(StringTable.LookupString1044());
            postActionEnabledField.SetExample(StringTable.LookupString1045());
            base.ParameterList.Add(postActionEnabledField);
        }

        postActionCommandField = new CommandParameter(
            StringTable.LookupString1046(),
            StringTable.LookupString1047() + method + StringTable.LookupString1048());
        postActionCommandField.IsAllowed = ProductSettings.Instance.AllowPrePostActions;
        base.ParameterList.Add(postActionCommandField);

        postActionRunOnFailureField = new CommandParameter(
            StringTable.LookupString1049(),
            StringTable.LookupString1050() + method + StringTable.LookupString1051() + method +
            StringTable.LookupString1052(),
            StringTable.Text133());
        postActionRunOnFailureField.IsAllowed = ProductSettings.Instance.AllowPrePostActions;
        base.ParameterList.Add(postActionRunOnFailureField);
    }

    /// <summary>
    /// Outside IsMbs, the notification-mode description gets an extra suffix and a subject field is
    /// added. The report field is added only while notificationsEnabled is true. ValidateMbsAccess
    /// reads notificationModeField and eventLogModeField without null checks, so this must run
    /// first.
    /// </summary>
    public void CreateNotificationFields(ActionType actionType)
    {
        var method = actionType == ActionType.add ? StringTable.LookupString1008() : StringTable.LookupString1007();

        notificationModeField = new CommandParameter(
            StringTable.LookupString1053(),
            StringTable.LookupString1054() + method + StringTable.LookupString1055(),
            StringTable.LookupString1056());
        if (!ProductSettings.Instance.IsMbs)
            notificationModeField.Description = notificationModeField.Description + StringTable.LookupString1057();
        base.ParameterList.Add(notificationModeField);

        if (!ProductSettings.Instance.IsMbs)
        {
            notificationSubjectField = new CommandParameter(StringTable.LookupString1058(), StringTable.LookupString1059());
            notificationSubjectField.Aliases.Add(StringTable.LookupString1060());
            base.ParameterList.Add(notificationSubjectField);
        }

        if (notificationsEnabled)
        {
            reportField = new CommandParameter(
                StringTable.LookupString1061(),
                StringTable.LookupString1062(),
                StringTable.Text133());
            base.ParameterList.Add(reportField);
        }

        eventLogModeField = new CommandParameter(
            StringTable.LookupString1063(),
            StringTable.LookupString1064() + method + StringTable.LookupString1065(),
            StringTable.LookupString1056());
        base.ParameterList.Add(eventLogModeField);
    }

    /// <summary>
    /// Tries the plan id, then the plan name, then the existing-plan GUID, and uses the first field
    /// that is set. The id path returns a copy made by CreatePlanCopy and switches to Editing mode.
    /// The other two paths cast whatever PlanManager returns. If the id is unknown or the plan has
    /// the wrong type, it writes an error and returns null.
    /// </summary>
    protected TPlan LoadPlan<TPlan>() where TPlan : BasePlan
    {
        TPlan result = default(TPlan);
        BasePlan found = null;
        try
        {
            if (planIdField != null && planIdField.IsSetValue)
            {
                BasePlan source = PlanManager.GetPlan(planIdField.Value);
                if (source == null)
                {
                    ConsoleWriter.WriteError(StringTable.LookupString1066(), new string[] { planIdField.Value });
                    return default(TPlan);
                }

                // A type mismatch is reported here instead of failing the cast, unlike the name
                // and existing-plan paths.
                if (!(source is TPlan))
                {
                    ConsoleWriter.WriteError(StringTable.LookupString1067(), new string[0]);
                    return default(TPlan);
                }

                found = source;
                result = (TPlan)(object)source.CreatePlanCopy();
                editMode = EditMode.Editing;
            }
            else if (planNameField != null && planNameField.IsSetValue)
            {
                found = PlanManager.GetPlan(planNameField.Value);
                // A plan of another type makes this cast throw InvalidCastException, which the
                // catch below wraps together with the plan it found. A null result casts without
                // error and is handled after the try.
                result = (TPlan)found;
            }
            else if (existingPlanField != null && existingPlanField.IsSetValue)
            {
                found = PlanManager.GetPlanById(existingPlanField.GuidValue);
                result = (TPlan)found;
            }
        }
        catch (InvalidCastException ex)
        {
            // With no plan found, the original exception is rethrown unchanged.
            if (found == null)
                throw;
            throw new BasePlanException(found, ex);
        }

        // Reached when no lookup field is set or a lookup returned null; both cases raise
        // BasePlanException with a FileNotFoundException inside.
        if (result == null)
            throw new BasePlanException(found, new FileNotFoundException(StringTable.Text2()));

        if (!result.IsSignatureValid)
            throw new Exception(PlanSignatureMessages.GetSignatureStatus(result));

        // A connection already set on the command is kept; otherwise the plan's own connection is
        // used. An explicitly given account parameter overrides both and is searched using the
        // plan's archive flag.
        if (base.Connection == null)
            base.Connection = result.GetActualConnection();

        if (ConnectionParameter.IsSetValue)
            base.Connection = ((PlanResolver)this).FindAccount(ConnectionParameter, result.IsArchive, false);

        // Finish(false) is called when no connection could be resolved, and the plan is still
        // returned afterwards.
        if (base.Connection == null)
            base.Finish(false);

        return result;
    }

    /// <summary>
    /// Creates a new plan only when none is set. In Editing mode a missing plan is reported as an
    /// error. An account lookup runs when no connection exists yet or an account was given;
    /// otherwise an archive plan whose connection lacks archive support throws. The finally block
    /// copies the connection ID onto the plan on every exit path, including false returns and
    /// exceptions, whenever both exist.
    /// </summary>
    public bool InitializePlan<TPlan>() where TPlan : BasePlan, new()
    {
        try
        {
            if (plan == null)
                plan = CreatePlan<TPlan>();

            if (ParameterList && plan == null)
            {
                ConsoleWriter.WriteError(StringTable.LookupString1068(), new string[0]);
                return false;
            }

            if (base.Connection == null || ConnectionParameter.IsSetValue)
            {
                // The third argument tells FindAccount whether a connection was already present.
                BaseConnection connection = ((PlanResolver)this).FindAccount(
                    ConnectionParameter, IsArchivePlan, base.Connection != null);
                base.Connection = connection;
                if (connection == null)
                    return false;
            }
            else if (IsArchivePlan && !base.Connection.IsSupportArchive)
            {
                throw new DescriptiveException();
            }

            return true;
        }
        finally
        {
            if (plan != null && base.Connection != null)
                plan.ConnectionID = base.Connection.ID;
        }
    }

    /// <summary>
    /// Starts from the plan's current notification flags in Editing mode and from false/false in
    /// Adding mode. The notification mode field then overrides them with one of three recognised
    /// values, and any other value leaves them as they were. For example, editing a plan with
    /// SendNotification and OnlyOnFailure both true, and choosing the third mode, stores
    /// SendNotification false with OnlyOnFailure still true.
    /// </summary>
    protected new virtual bool ValidateMbsAccess()
    {
        bool sendNotification = ParameterList && plan.Notification != null && plan.Notification.SendNotification;
        bool onlyOnFailure = ParameterList && plan.Notification != null && plan.Notification.OnlyOnFailure;
        string mode;
        if (notificationModeField.IsSetValue)
        {
            mode = notificationModeField.Value;
            if (mode == StringTable.LookupString1069())
            {
                sendNotification = true;
                onlyOnFailure = false;
            }
            else if (mode == StringTable.LookupString1070())
            {
                sendNotification = true;
                onlyOnFailure = true;
            }
            else if (mode == StringTable.LookupString1073())
            {
                sendNotification = false;
            }
        }

        // Email and server settings are checked only when a notification will be sent. Failing
        // either check writes an error and returns false before the plan is modified.
        if (sendNotification)
        {
            if (!ProductSettings.Instance.IsMbs &&
                string.IsNullOrEmpty(TorbeRo.Backup.Engine.EngineSettings.Instance.NotificationSettings.Email))
            {
                ConsoleWriter.WriteError(StringTable.LookupString1071(), new string[0]);
                return false;
            }

            if (ProductSettings.Instance.SMTPNotificationOnly &&
                string.IsNullOrEmpty(TorbeRo.Backup.Engine.EngineSettings.Instance.NotificationSettings.Server))
            {
                ConsoleWriter.WriteError(StringTable.LookupString1072(), new string[0]);
                return false;
            }
        }

        if (plan.Notification == null)
            plan.Notification = new NotificationSettings();
        plan.Notification.SendNotification = sendNotification;
        plan.Notification.OnlyOnFailure = onlyOnFailure;

        if (notificationSubjectField != null && notificationSubjectField.IsSetValue)
            plan.Notification.Subject = notificationSubjectField.Value;

        // The report flag is copied only when the value passes ValidateBoolean.
        if (reportField != null && reportField.IsSetValue && reportField.ValidateBoolean(true))
            plan.Notification.GenerateReport = reportField.BoolValue;

        // Unlike the email flags, the event-log settings are changed in place. An unset or
        // unrecognised mode therefore keeps the plan's existing event-log choice.
        if (plan.WindowsEventLogNotification == null)
            plan.WindowsEventLogNotification = new WindowsEventLogNotificationSettings();

        if (eventLogModeField.IsSetValue)
        {
            mode = eventLogModeField.Value;
            if (mode == StringTable.LookupString1069())
            {
                plan.WindowsEventLogNotification.SendNotification = true;
                plan.WindowsEventLogNotification.OnlyOnFailure = false;
            }
            else if (mode == StringTable.LookupString1070())
            {
                plan.WindowsEventLogNotification.SendNotification = true;
                plan.WindowsEventLogNotification.OnlyOnFailure = true;
            }
            else if (mode == StringTable.LookupString1073())
            {
                plan.WindowsEventLogNotification.SendNotification = false;
            }
        }

        // Null-guarded because nothing in this class creates missedScheduleField.
        if (missedScheduleField != null && missedScheduleField.IsSetValue)
            plan.ForceMissedSchedule = missedScheduleField.BoolValue;

        return true;
    }

    /// <summary>
    /// Adds one Default schedule definition, copies its parameters into the command's list, and
    /// records it. A second call would throw from Dictionary.Add on the duplicate Default key.
    /// </summary>
    protected virtual void AddScheduleParameters()
    {
        var definition = new ScheduleDefinition(TypeScheduleParameters.Default, IsArchiveSupported);
        definition.CopyTo(base.ParameterList);
        scheduleParameters.Add(definition.ParameterType, definition);
    }

    /// <summary>
    /// Throws unless scheduleParameters holds exactly one entry and that entry is the Default one.
    /// It then loads plan.Schedule into the definition before ScheduleApplier applies the parsed
    /// values.
    /// </summary>
    protected virtual bool ApplySchedule()
    {
        if (scheduleParameters.Count != 1)
            throw new ArgumentOutOfRangeException(StringTable.LoadString376());

        ScheduleDefinition definition;
        if (!scheduleParameters.TryGetValue(TypeScheduleParameters.Default, out definition))
            throw new ArgumentNullException(StringTable.Text36());

        definition.SetSchedule(plan.Schedule);
        return ScheduleApplier.ApplySchedules(scheduleParameters, scheduleField, false);
    }
}
