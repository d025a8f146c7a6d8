/*
 * Adds restore behaviour on top of PlanPageBase. It treats the shared plan as a BaseRestorePlan
 * through GetDefaultAccount and fills in its restore type, point in time, delete-after-restore
 * choice, encryption password and pre/post actions from the parsed parameters. Connection() and
 * ParameterList(), void methods hiding the base members, register the restore fields.
 * ValidateLogSending finds a history file and a restore point by GUID and date when archives are
 * supported. GetAmazonFeatures then reconciles the plan's restore type and point in time with that
 * restore point, so it reads values that IsAdministrator and ValidateLogSending set.
 */
using System;
using App.Strings;
using TorbeRo.Backup.CommandLine.Properties;
using TorbeRo.Backup.Engine.Plan;

public abstract class RestorePageBase : PlanPageBase
{
    private const RestoreType LatestVersionRestore = (RestoreType)0;

    private const RestoreType PointInTimeRestore = (RestoreType)1;

    private const DeletePlan KeepPlan = (DeletePlan)0;

    private const DeletePlan DeletePlanAfterRestore = (DeletePlan)2;

    protected CommandParameter restoreTypeField;

    protected CommandParameter deletePlanField;

    protected CommandParameter restoreGuidField;

    protected CommandParameter pointInTimeField;

    protected BunchInfo historyFile;

    protected ArchiveInfo restorePointField;

    /// <summary>
    /// Casts the shared plan field. It yields null when no plan is set and throws
    /// InvalidCastException when the plan is another plan type.
    /// </summary>
    protected new BaseRestorePlan GetDefaultAccount()
    {
        return (BaseRestorePlan)plan;
    }

    protected void SetRestorePlan(BaseRestorePlan restorePlan)
    {
        plan = restorePlan;
    }

    protected virtual bool UseLongDateFormat
    {
        get { return false; }
    }

    protected override bool IsArchiveSupported
    {
        get { return ProductSettings.Instance.IsArchiveSupport; }
    }

    /// <summary>
    /// True in Adding mode whenever archives are supported. In Editing mode, every read reloads the
    /// plan through LoadPlan and replaces the plan field, so a read can throw LoadPlan's
    /// exceptions. InitializePlan reads this property.
    /// </summary>
    protected override bool IsArchivePlan
    {
        get
        {
            if (IsArchiveSupported)
            {
                if (base.ParameterList)
                {
                    plan = LoadPlan<BaseRestorePlan>();
                    if (plan == null)
                        return false;
                    return plan.IsArchive;
                }
                return true;
            }
            return false;
        }
    }

    /// <summary>
    /// Registers the restore type, backup path and delete-plan fields. The restore-type example
    /// embeds the current local time at the moment of registration.
    /// </summary>
    public new void Connection()
    {
        restoreTypeField = new CommandParameter(
            StringTable.LookupString1075(),
            StringTable.LookupString1076(),
            StringTable.LookupString1077());
        restoreTypeField.SetExample(string.Format(StringTable.LookupString1078(), DateTime.Now));
        restoreTypeField.Aliases.Add(StringTable.LookupString1079());
        ((CommandBase)this).ParameterList.Add(restoreTypeField);

        BackupPathParameter = new CommandParameter(StringTable.Text340(), StringTable.LookupString1080());
        // The backup path gets a default value only outside IsMbs.
        if (!ProductSettings.Instance.IsMbs)
            BackupPathParameter.SetDefaultValue(StringTable.LookupString1081());
        ((CommandBase)this).ParameterList.Add(BackupPathParameter);

        deletePlanField = new CommandParameter(
            StringTable.LookupString1082(),
            StringTable.LookupString1083(),
            StringTable.LoadString395());
        deletePlanField.Aliases.Add(StringTable.LookupString1084());
        ((CommandBase)this).ParameterList.Add(deletePlanField);
    }

    /// <summary>
    /// The restore GUID and point-in-time fields exist only when archives are supported.
    /// ValidateLogSending returns early otherwise, so it never touches them while they are null.
    /// </summary>
    public new void ParameterList()
    {
        if (IsArchiveSupported)
        {
            restoreGuidField = new CommandParameter(StringTable.LookupString1085(), StringTable.LookupString1086());
            restoreGuidField.SetExample(string.Format(StringTable.LookupString1087(), Guid.NewGuid()));
            ((CommandBase)this).ParameterList.Add(restoreGuidField);

            pointInTimeField = new CommandParameter(StringTable.LookupString1088(), StringTable.LookupString1089());
            pointInTimeField.SetExample(string.Format(StringTable.LookupString1090(), DateParser.Format(DateTime.UtcNow)));
            ((CommandBase)this).ParameterList.Add(pointInTimeField);
        }
    }

    /// <summary>
    /// Applies the backup-path redirect and the sync flag, then the mode-specific name, delete-plan
    /// and encryption settings. It finishes by applying the restore type, whose result it returns.
    /// </summary>
    public new bool InitializeCommonParameters()
    {
        if (NeedsBackupPathRedirect())
        {
            GetDefaultAccount().RestoreSourcePrefix = BackupPathParameter.Value;
        }

        if (syncBeforeRunField.IsSetValue)
        {
            // A flag given with no value counts as true; otherwise its boolean value is used.
            plan.SyncBeforeRun = syncBeforeRunField.Values.Count == 0 ||
                                 syncBeforeRunField.BoolValue;
        }

        if (base.Connection)
        {
            if (planNameField.IsSetValue)
                GetDefaultAccount().Name = planNameField.Value;

            // In Adding mode an unset delete-plan field still stores KeepPlan. In Editing mode the
            // plan's existing choice is changed only when the field is set.
            if (!deletePlanField.IsSetValue)
                GetDefaultAccount().DeletePlan = KeepPlan;
            else
                GetDefaultAccount().DeletePlan = deletePlanField.BoolValue ? DeletePlanAfterRestore : KeepPlan;
        }

        if (base.ParameterList)
        {
            if (deletePlanField.IsSetValue)
                GetDefaultAccount().DeletePlan = deletePlanField.BoolValue ? DeletePlanAfterRestore : KeepPlan;

            // Only turns encryption off; no parameter in this method turns it back on.
            if (disableEncryptionField.IsSetValue)
            {
                plan.UseEncryption = false;
            }
        }

        return IsAdministrator();
    }

    /// <summary>
    /// The three keywords select a latest-version restore. Any text that DateTime.TryParse accepts
    /// in the current culture selects a point-in-time restore at that moment. Anything else returns
    /// false. Without the field, Adding mode defaults to latest version, while Editing mode keeps
    /// the plan's existing type.
    /// </summary>
    protected new bool IsAdministrator()
    {
        if (restoreTypeField.IsSetValue)
        {
            if (restoreTypeField.ValueEqualsAny(new string[]
                {
                    StringTable.LookupString1091(), StringTable.LookupString1092(), StringTable.LoadString584()
                }))
            {
                GetDefaultAccount().RestoreType = LatestVersionRestore;
                WriteLine2(StringTable.LookupString1093());
                return true;
            }

            DateTime res;
            if (DateTime.TryParse(restoreTypeField.Value, out res))
            {
                GetDefaultAccount().RestoreType = PointInTimeRestore;
                GetDefaultAccount().PointInTime = res;
                // UseLongDateFormat chooses the formatted full value; otherwise only the short
                // date is echoed.
                var strPIT = UseLongDateFormat
                    ? string.Format(StringTable.LookupString1094(), GetDefaultAccount().PointInTime)
                    : GetDefaultAccount().PointInTime.ToShortDateString();

                WriteLineFormat(StringTable.LookupString1095(), new object[] { strPIT });
                return true;
            }

            return false;
        }

        if (base.Connection)
        {
            GetDefaultAccount().RestoreType = LatestVersionRestore;
            WriteLine2(StringTable.LookupString1093());
            return true;
        }

        return true;
    }

    /// <summary>
    /// A set ConnectionNameParameter becomes the plan's encryption password and switches encryption
    /// on.
    /// </summary>
    protected new bool ModeParameter()
    {
        if (ConnectionNameParameter != null && ConnectionNameParameter.IsSetValue)
        {
            GetDefaultAccount().EncryptionPassword = ConnectionNameParameter.Value;
            GetDefaultAccount().UseEncryption = true;

            WriteLine2(StringTable.LookupString1096());
        }
        return true;
    }

    /// <summary>
    /// In Adding mode, or when the action is missing, a command value creates a fresh action. Pre
    /// actions start enabled and terminating on failure; post actions start enabled and not running
    /// on backup failure. Editing an existing action replaces only its command line. An empty
    /// command disables the action. The terminate, run-on-failure and enabled options throw
    /// ArgumentException when there is no action to modify.
    /// </summary>
    protected new bool IsModeSet()
    {
        if (preActionCommandField.IsSetValue)
        {
            if (base.Connection || GetDefaultAccount().Actions.Pre == null)
            {
                GetDefaultAccount().Actions.Pre = new BackupActionPre { Enabled = true, TerminateOnFailure = true };
            }
            GetDefaultAccount().Actions.Pre.FullCommandLine = preActionCommandField.Value;
            if (String.IsNullOrEmpty(GetDefaultAccount().Actions.Pre.FullCommandLine))
                GetDefaultAccount().Actions.Pre.Enabled = false;
        }

        if (preActionTerminateField.IsSetValue)
        {
            if (GetDefaultAccount().Actions.Pre == null)
            {
                throw new ArgumentException(
                    String.Format(
                        Resources.parameter_is_required_for_pre_action_command,
                        preActionCommandField.Name));
            }
            // Stored inverted, so a true parameter value clears TerminateOnFailure.
            GetDefaultAccount().Actions.Pre.TerminateOnFailure = !preActionTerminateField.BoolValue;
        }

        if (base.ParameterList && preActionEnabledField.IsSetValue)
        {
            if (GetDefaultAccount().Actions.Pre == null)
            {
                throw new ArgumentException(
                    String.Format(
                        Resources.parameter_is_required_for_pre_action_command,
                        preActionCommandField.Name));
            }
            GetDefaultAccount().Actions.Pre.Enabled = preActionEnabledField.BoolValue;
            // Enabling an action that has no command line is rejected, rather than left as an
            // enabled action with an empty command.
            if (GetDefaultAccount().Actions.Pre.Enabled && string.IsNullOrEmpty(GetDefaultAccount().Actions.Pre.FullCommandLine))
            {
                throw new ArgumentException(
                    String.Format(
                        Resources.parameter_is_required_for_pre_action_command,
                        preActionCommandField.Name));
            }
        }

        // Mirrors the pre-action handling, except that RunOnBackupFailure is copied without
        // inversion.
        if (postActionCommandField.IsSetValue)
        {
            if (base.Connection || GetDefaultAccount().Actions.Post == null)
            {
                GetDefaultAccount().Actions.Post = new BackupActionPost { Enabled = true, RunOnBackupFailure = false };
            }
            GetDefaultAccount().Actions.Post.FullCommandLine = postActionCommandField.Value;
            if (String.IsNullOrEmpty(GetDefaultAccount().Actions.Post.FullCommandLine))
                GetDefaultAccount().Actions.Post.Enabled = false;
        }

        if (postActionRunOnFailureField.IsSetValue)
        {
            if (GetDefaultAccount().Actions.Post == null)
            {
                throw new ArgumentException(
                    String.Format(
                        Resources.parameter_is_required_for_post_action_command,
                        postActionCommandField.Name));
            }
            GetDefaultAccount().Actions.Post.RunOnBackupFailure = postActionRunOnFailureField.BoolValue;
        }

        if (base.ParameterList && postActionEnabledField.IsSetValue)
        {
            if (GetDefaultAccount().Actions.Post == null)
            {
                throw new ArgumentException(
                    String.Format(
                        Resources.parameter_is_required_for_post_action_command,
                        postActionCommandField.Name));
            }
            GetDefaultAccount().Actions.Post.Enabled = postActionEnabledField.BoolValue;
            if (GetDefaultAccount().Actions.Post.Enabled && string.IsNullOrEmpty(GetDefaultAccount().Actions.Post.FullCommandLine))
            {
                throw new ArgumentException(
                    String.Format(
                        Resources.parameter_is_required_for_post_action_command,
                        postActionCommandField.Name));
            }
        }

        return true;
    }

    /// <summary>
    /// Accepts the same three keywords and parseable dates as IsAdministrator, so a value that
    /// passes here never reaches IsAdministrator's false branch. The error names the field's
    /// ValueName.
    /// </summary>
    protected new bool ValidateMbsAccess()
    {
        DateTime res;
        if (restoreTypeField.IsSetValue &&
            !restoreTypeField.ValueEqualsAny(new string[]
            {
                StringTable.LookupString1091(), StringTable.LookupString1092(), StringTable.LoadString584()
            }) &&
            !DateTime.TryParse(restoreTypeField.Value, out res))
        {
            ConsoleWriter.WriteError(StringTable.LookupString1097(), new string[] { restoreTypeField.ValueName });
            return false;
        }
        return true;
    }

    /// <summary>
    /// When a GUID is given, the connection is initialised and the history file looked up; a
    /// missing file returns false. A point in time requires the GUID. Parse failures and exceptions
    /// from FindByDate are both reported as the same date error. A date with no matching restore
    /// point gets its own error.
    /// </summary>
    protected new bool ValidateLogSending()
    {
        if (!IsArchiveSupported)
            return true;

        if (restoreGuidField.IsSetValue)
        {
            InitializeConnection();
            historyFile = FindFile(restoreGuidField.Value);
            if (historyFile == null)
                return false;
        }

        if (pointInTimeField.IsSetValue)
        {
            if (!restoreGuidField.IsSetValue)
            {
                ConsoleWriter.WriteError(StringTable.LookupString1098(),
                    new string[] { restoreGuidField.Name, pointInTimeField.Name });
                return false;
            }

            try
            {
                DateTime date = DateParser.Parse(pointInTimeField.Value);
                // historyFile is non-null here, because a missing GUID or a missing file already
                // returned false above.
                restorePointField = historyFile.FindByDate(date);
            }
            catch (Exception)
            {
                ConsoleWriter.WriteError(StringTable.LookupString972(), new string[] { pointInTimeField.Value });
                return false;
            }

            if (restorePointField == null)
            {
                ConsoleWriter.WriteError(StringTable.LookupString1099(), new string[] { pointInTimeField.Value });
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// Runs only when ValidateLogSending found a history file. A point-in-time restore later than
    /// the found restore point is moved back to that point. A mismatch between the restore type and
    /// the presence of a restore point flips the type. The plan's RestorePoint path comes from the
    /// restore point, or from the latest version when there is none.
    /// </summary>
    protected new void GetAmazonFeatures()
    {
        if (historyFile != null)
        {
            if (GetDefaultAccount().RestoreType == PointInTimeRestore && restorePointField != null)
            {
                DateTime pointInTime = GetDefaultAccount().PointInTime;
                // A positive difference means the requested time is after the restore point. For
                // example, a request for 12:00 against a point at 10:30 local time becomes 10:30.
                if (pointInTime.Subtract(restorePointField.Date.ToLocalTime()) > TimeSpan.FromSeconds(0d))
                {
                    WriteLineFormat(StringTable.LookupString1100(), new object[]
                    {
                        GetDefaultAccount().PointInTime, restorePointField.Date.ToLocalTime()
                    });
                    GetDefaultAccount().PointInTime = restorePointField.Date.ToLocalTime();
                }
            }
            else if (GetDefaultAccount().RestoreType == PointInTimeRestore && restorePointField == null ||
                     GetDefaultAccount().RestoreType == LatestVersionRestore && restorePointField != null)
            {
                // Point-in-time without a restore point becomes latest version with PointInTime
                // set to DateTime.MaxValue. Latest version with a restore point becomes
                // point-in-time at that point's local date.
                GetDefaultAccount().RestoreType = restorePointField == null ? LatestVersionRestore : PointInTimeRestore;
                WriteLineFormat(StringTable.LookupString1101(), new object[] { GetDefaultAccount().RestoreType });
                GetDefaultAccount().PointInTime = restorePointField != null
                    ? restorePointField.Date.ToLocalTime()
                    : DateTime.MaxValue;
                WriteLineFormat(StringTable.LookupString1102(), new object[] { GetDefaultAccount().PointInTime });
            }

            GetDefaultAccount().RestorePoint = restorePointField == null
                ? ((HistoryInfo)historyFile.GetLatestVersion()).HistoryPath
                : ((HistoryInfo)restorePointField).HistoryPath;
        }
    }
}
