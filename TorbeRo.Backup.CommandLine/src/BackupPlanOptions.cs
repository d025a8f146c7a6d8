/*
 * Builds the command-line options for creating or editing a backup plan, checks them against each
 * other and against the cloud connection, and writes accepted values into the plan held by the
 * base page. DefineParameters registers every option. When the product supports archives, some
 * options also go into legacyOnlyOptions, which an archive plan may not change, and others into
 * DeferredOptions, which a non-archive plan may not change. Validation runs through
 * CheckMasterPassword, ValidateStorageOptions and CheckRetentionParameter. Apply,
 * ApplyActionParameters, CheckAndApplyRetention and the GFS, immutability and forward-incremental
 * steps then copy changed values onto the plan, printing each change or an error and returning
 * false or throwing on conflicts. ValidateStorageOptions sets IsStorageClassWasReset, which
 * ApplyStorageClassOptions reads later, so it has to run first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using App.Strings;
using TorbeRo.Backup.CommandLine;
using TorbeRo.Backup.CommandLine.Properties;
using TorbeRo.Backup.Engine;
using TorbeRo.Backup.Engine.BackupBrowser.Archive;
using TorbeRo.Backup.Engine.Cloud.Connection;
using TorbeRo.Backup.Engine.Plan;
using TorbeRo.Backup.Engine.Plan.GFS;
using TorbeRo.Base;
using TorbeRo.Base.Encryption;
using TorbeRo.S3Client.S3;

/// <summary>
/// Each option field is created by DefineParameters or a helper it calls and stays null when its
/// creating branch is skipped, so later code either tests for null or repeats the same
/// IsArchiveSupported, IsEditMode or immutability condition before using it.
/// </summary>
public class BackupPlanOptions : PlanPageBase
{
    /// <summary>
    /// Compression, encryption, storage class and server-side encryption fields are set in
    /// BackUpCloudParameters. ArchiveOption, FullConsistencyCheckOption and the GFS fields exist
    /// only with archive support. RunRestoreVerificationOption exists only after
    /// ArchiveBackupParameters runs with archive support.
    /// </summary>
    protected CommandParameter CompressFilesOption;
    protected CommandParameter LegacyOption;
    protected CommandParameter EncryptionAlgorithmOption;
    protected CommandParameter ServerSideEncryptionOption;
    protected CommandParameter StandardIaOption;
    protected CommandParameter OneZoneIaOption;
    protected CommandParameter StorageClassOption;
    /// <summary>
    /// Read only inside this class; retentionTimeOption is also used by the forward-incremental
    /// checks and by the forward-incremental description text.
    /// </summary>
    private CommandParameter retentionUseDefaultsOption;
    private CommandParameter retentionTimeOption;
    protected CommandParameter RetentionVersionsOption;
    protected CommandParameter RetentionDeleteLastOption;
    protected CommandParameter RetentionDelayOption;
    protected CommandParameter SavePlanInCloudOption;
    protected CommandParameter NextPlanOption;
    protected CommandParameter ExecuteNextPlanOption;
    protected CommandParameter ForceFullNextPlanOption;
    protected CommandParameter ExecuteNextPlanIfSuccessOption;
    protected CommandParameter ArchiveOption;
    protected CommandParameter FullConsistencyCheckOption;
    protected CommandParameter RunRestoreVerificationOption;
    /// <summary>
    /// Options that an archive plan may not change, keyed by parameter name. AddOption creates the
    /// dictionary on first use, so it stays null until then, and CheckFormatCompatibility tests for
    /// null.
    /// </summary>
    private Dictionary<string, CommandParameter> legacyOnlyOptions;
    /// <summary>
    /// Options that only an archive plan may change, keyed by name. AddDeferredOption creates the
    /// dictionary lazily and ignores every call without archive support.
    /// </summary>
    protected Dictionary<string, CommandParameter> DeferredOptions;
    protected const string IncompatibleParameterMessage = "this parameter is not compatible with the new backup format.";
    protected const string NewFormatOnlyParameterMessage = "this parameter can be applied with the new backup format only.";
    /// <summary>
    /// The keep-period and start-month options exist only with archive support. The three Disable
    /// options additionally need edit mode, so CheckImmutabilityParameters reads them only under
    /// IsEditMode.
    /// </summary>
    protected CommandParameter WeeklyGfsOption;
    protected CommandParameter MonthlyGfsOption;
    protected CommandParameter YearlyGfsOption;
    protected CommandParameter YearlyStartMonthOption;
    protected CommandParameter WeeklyGfsDisableOption;
    protected CommandParameter MonthlyGfsDisableOption;
    protected CommandParameter YearlyGfsDisableOption;
    /// <summary>
    /// Both immutability options are created together, only when some configured account has
    /// immutability enabled, so either both are null or neither is.
    /// </summary>
    protected CommandParameter ImmutabilityGovernanceOption;
    protected CommandParameter ImmutabilityOption;
    protected CommandParameter ForwardIncrementalOption;
    protected CommandParameter ReduceEarlyDeletionFeeOption;
    /// <summary>
    /// Set by ValidateStorageOptions to whether the current connection uses unified billing. While
    /// it is true, only the Standard class is accepted from options, and an existing non-Standard
    /// class on an S3 plan is forced back to Standard.
    /// </summary>
    private bool isStorageClassWasReset;

    /// <summary>
    /// Display name for each storage class that can be chosen by name. The option's help text lists
    /// these names, and both validation and apply map a value back to its key by a case-insensitive
    /// match against this table.
    /// </summary>
    protected readonly Dictionary<StorageClass, string> StorageClassNames = new Dictionary<StorageClass, string>()
        {
            {StorageClass.Standard, StringTable.LookupString829()},
            {StorageClass.IntelligentTiering, StringTable.LookupString913()},
            {StorageClass.StandardIa, StringTable.LookupString914()},
            {StorageClass.OneZoneIa, StringTable.LookupString915()},
            {StorageClass.Reduced_redundancy, StringTable.Text297()},
            {StorageClass.Glacier_IR, StringTable.LookupString916()},
            {StorageClass.Glacier, StringTable.LookupString917()},
        };
    /// <summary>
    /// Accepted values for the restore-verification option. They are joined into its help text and
    /// checked with IsValueInArray before a RunRestoreVerificationOnType is picked by prefix.
    /// </summary>
    public string[] ArchiveOptionValues = new[]
        {
             StringTable.LookupString891(),
             StringTable.LookupString892(),
             StringTable.LookupString893(),
             StringTable.LookupString894()
        };
    /// <summary>
    /// Accepted values for the encryption algorithm option. Apply checks membership first, then
    /// derives both the algorithm and the key length from the text itself.
    /// </summary>
    public string[] EncryptionAlgorithmValues = new[]
        {
             StringTable.LookupString895(), 
             StringTable.LookupString896(),
             StringTable.LookupString897(),
             StringTable.LookupString898(),
             StringTable.LookupString899(),
             StringTable.LookupString900(),
             StringTable.LookupString901(),
             StringTable.LookupString902(),
             StringTable.LookupString903(),
             StringTable.LookupString904(),
             StringTable.LookupString905(),
             StringTable.LookupString906(),
             StringTable.LookupString907(),
             StringTable.LookupString908(),
             StringTable.LookupString909(),
             StringTable.LookupString910(),
             StringTable.LookupString911(),
             StringTable.LookupString912()
        };

    /// <summary>
    /// Holds whatever the last ValidateStorageOptions call left, and false before any call.
    /// CheckStorageClassAllowed and ApplyStorageClassOptions read it.
    /// </summary>
    protected bool IsStorageClassWasReset
    {
        get { return isStorageClassWasReset; }
        set { isStorageClassWasReset = value; }
    }

    /// <summary>
    /// Registers a parameter in legacyOnlyOptions, creating the dictionary on first use. Unlike
    /// AddDeferredOption it has no archive-support check of its own, so callers in this class call
    /// it only inside IsArchiveSupported branches. When isForward is true, the parameter's
    /// description is replaced. Dictionary.Add throws on a name already present, so each parameter
    /// can be registered only once.
    /// </summary>
    protected virtual void AddOption(CommandParameter parameter, bool isForward)
    {
        if (parameter == null)
        {
            throw new ArgumentNullException(StringTable.LoadString732());
        }
        if (legacyOnlyOptions == null)
        {
            legacyOnlyOptions = new Dictionary<string, CommandParameter>();
        }
        if (isForward)
        {
            parameter.SetDescription(StringTable.LoadString733());
        }
        legacyOnlyOptions.Add(parameter.GetName(), parameter);
    }

    /// <summary>
    /// Registers a parameter in DeferredOptions when the product supports archives. Without archive
    /// support it does nothing, not even the null check. isForward replaces the description with a
    /// different table string than AddOption uses, and duplicate names throw from Dictionary.Add.
    /// </summary>
    protected virtual void AddDeferredOption(CommandParameter parameter, bool isForward)
    {
        if (IsArchiveSupported)
        {
            if (parameter == null)
            {
                throw new ArgumentNullException(StringTable.LoadString732());
            }
            if (DeferredOptions == null)
            {
                DeferredOptions = new Dictionary<string, CommandParameter>();
            }
            if (isForward)
            {
                parameter.SetDescription(StringTable.LoadString516());
            }

            DeferredOptions.Add(parameter.GetName(), parameter);
        }
    }

    /// <summary>
    /// Lets the base class fill scheduleParameters first, then requires a Default entry. Without
    /// one it throws instead of going on with no schedule.
    /// </summary>
    protected override void AddScheduleParameters()
    {
        base.AddScheduleParameters();

        ScheduleDefinition defaultScheduleType;
        if (!scheduleParameters.TryGetValue(TypeScheduleParameters.Default, out defaultScheduleType))
        {
            throw new ArgumentOutOfRangeException(StringTable.LoadString376());
        }

        AddScheduleOptions(defaultScheduleType);
    }

    /// <summary>
    /// Copies the default schedule's sub-items into legacyOnlyOptions, so CheckFormatCompatibility
    /// refuses changes to them on an archive plan. Nothing happens when there is no schedule or no
    /// archive support.
    /// </summary>
    protected virtual void AddScheduleOptions(ScheduleDefinition defaultScheduleType)
    {
        if (defaultScheduleType == null || !IsArchiveSupported)
        {
            return;
        }
        foreach (CommandParameter item in defaultScheduleType.GetSubItems())
        {
            legacyOnlyOptions.Add(item.GetName(), item);
        }
    }

    /// <summary>
    /// Adds the restore-verification option only with archive support.
    /// CheckAndApplyArchiveVerificationRestorePlan tests the same product flag before it reads the
    /// option.
    /// </summary>
    public void ArchiveBackupParameters()
    {
        if (ProductSettings.GetInstance().IsArchiveSupport)
        {
            RunRestoreVerificationOption = new CommandParameter(StringTable.LoadString734(),
                StringTable.LoadString735(),
                string.Join(StringTable.LoadString736(), ArchiveOptionValues));

            ParameterList.AddParameter(RunRestoreVerificationOption);
        }
    }

    /// <summary>
    /// Registers the compression, encryption, storage-class and server-side encryption options,
    /// most of them taken ready-made from ParameterRegistry.
    /// </summary>
    public void BackUpCloudParameters()
    {            
        var factory = new ParameterRegistry();
        CompressFilesOption = factory.GetParameterInfo(ParameterRegistry.ParameterType.CompressFiles);
        ParameterList.AddParameter(CompressFilesOption);           
        EncryptionAlgorithmOption = factory.GetParameterInfo(ParameterRegistry.ParameterType.EncryptionAlgorithm);
        ParameterList.AddParameter(EncryptionAlgorithmOption);

        // ConnectionNameParameter receives the encryption password parameter and is marked
        // required. Apply later reads it as the password once an algorithm has been chosen.
        ConnectionNameParameter = factory.GetParameterInfo(ParameterRegistry.ParameterType.EncryptionPassword);
        ConnectionNameParameter.SetRequirement(true);
        ParameterList.AddParameter(ConnectionNameParameter);

        StandardIaOption = factory.GetParameterInfo(ParameterRegistry.ParameterType.UseStandardIA);
        StandardIaOption.SetDefaultValue(false);
        ParameterList.AddParameter(StandardIaOption);

        OneZoneIaOption = factory.GetParameterInfo(ParameterRegistry.ParameterType.UseOneZoneIA);
        OneZoneIaOption.SetDefaultValue(false);
        ParameterList.AddParameter(OneZoneIaOption);

        // The allowed values are the StorageClassNames display names joined into one string, so a
        // class added to that table also appears in the help text.
        StorageClassOption = new CommandParameter(StringTable.LoadString737(), StringTable.LoadString738(),
            string.Join(StringTable.Text307(), StorageClassNames.Select(x => x.Value)));
        StorageClassOption.SetDescription(StringTable.LoadString739());
        ParameterList.AddParameter(StorageClassOption);

        ServerSideEncryptionOption = factory.GetParameterInfo(ParameterRegistry.ParameterType.UseServerSideEncryption);
        ParameterList.AddParameter(ServerSideEncryptionOption);
        //MBS
        if (ProductSettings.GetInstance().IsMbs)
        {
            // Under the MBS product setting, extra text is appended to both descriptions rather
            // than replacing them.
            StorageClassOption.SetDescription(StorageClassOption.GetDescription() + StringTable.LoadString740());
            ServerSideEncryptionOption.SetDescription(ServerSideEncryptionOption.GetDescription() + StringTable.LoadString741());
        }
    }

    /// <summary>
    /// Registers every backup-plan option in a fixed order. With archive support, options that only
    /// suit one backup format are also put into DeferredOptions or legacyOnlyOptions. Fields this
    /// method does not reach stay null.
    /// </summary>
    public void DefineParameters()
    {
        if (IsArchiveSupported)
        {
            // Putting ArchiveOption into DeferredOptions never blocks it, because a changed
            // ArchiveOption on its own makes IsArchivePlan true.
            ArchiveOption = new CommandParameter(StringTable.LoadString742(), StringTable.LoadString743(), true, StringTable.LoadString744());
            ParameterList.AddParameter(ArchiveOption);
            AddDeferredOption(ArchiveOption, false);
        }

        base.GetDefaultAccount();

        BackUpCloudParameters();           

        if (IsArchiveSupported)
        {
            FullConsistencyCheckOption = new CommandParameter(StringTable.LoadString745(),
                StringTable.LoadString746(), StringTable.LoadString395());
            ParameterList.AddParameter(FullConsistencyCheckOption);
            AddDeferredOption(FullConsistencyCheckOption, true);
        }

        // Registered for every product; with archive support it gets another description and
        // becomes legacy-only.
        SavePlanInCloudOption = new CommandParameter(StringTable.Text316(), StringTable.LoadString747(), StringTable.Text133());
        ParameterList.AddParameter(SavePlanInCloudOption);
        if (IsArchiveSupported)
        {
            SavePlanInCloudOption.SetDescription(StringTable.LoadString748());
            AddOption(SavePlanInCloudOption, false);
        }

        CreateActionFields(CommandBase.ActionType.Backup);
        AddNextPlanParameters();
        CreateNotificationFields(CommandBase.ActionType.Backup);

        // Use-defaults, versions, delete-last and delay go into legacyOnlyOptions with isForward
        // set, so an archive plan refuses them. Retention time is left out of that group, and
        // CheckAndApplyForewardIncremental relies on it for archive plans.
        retentionUseDefaultsOption = new CommandParameter(StringTable.LookupString749(), StringTable.LookupString750(), StringTable.Text133());
        if (IsArchiveSupported)
        {
            AddOption(retentionUseDefaultsOption, true);
        }
        ParameterList.AddParameter(retentionUseDefaultsOption);

        retentionTimeOption = new CommandParameter(StringTable.LookupString751(), StringTable.LookupString752(), StringTable.LookupString753());
        ParameterList.AddParameter(retentionTimeOption);

        RetentionVersionsOption = new CommandParameter(StringTable.LookupString754(), StringTable.LookupString755(), StringTable.LookupString756());
        if (IsArchiveSupported)
        {
            AddOption(RetentionVersionsOption, true);
        }
        ParameterList.AddParameter(RetentionVersionsOption);

        RetentionDeleteLastOption = new CommandParameter(StringTable.LookupString757(), StringTable.LookupString758(), StringTable.Text133());
        if (IsArchiveSupported)
        {
            AddOption(RetentionDeleteLastOption, true);
        }
        ParameterList.AddParameter(RetentionDeleteLastOption);

        RetentionDelayOption = new CommandParameter(StringTable.LookupString759(), StringTable.LookupString760(), StringTable.LookupString753());
        if (IsArchiveSupported)
        {
            AddOption(RetentionDelayOption, true);
        }
        ParameterList.AddParameter(RetentionDelayOption);

        // The GFS block exists only with archive support. Every option in it is deferred, so
        // changing one on a non-archive plan fails CheckFormatCompatibility.
        if (IsArchiveSupported)
        {
            if (IsEditMode())
            {
                // Disable switches are offered only in edit mode, and CheckImmutabilityParameters
                // reads them under the same IsEditMode check.
                WeeklyGfsDisableOption = new CommandParameter(StringTable.LookupString761(), StringTable.LookupString762(), true, StringTable.LookupString763());
                WeeklyGfsDisableOption.GetAliases().Add(StringTable.LookupString764());
                ParameterList.AddParameter(WeeklyGfsDisableOption);
                AddDeferredOption(WeeklyGfsDisableOption, false);
            }

            // The help text embeds the weekly maximum keep period from GFSWeeklyStorageType, the
            // same limit that CheckRetentionParameter enforces.
            WeeklyGfsOption = new CommandParameter(StringTable.LookupString765(), StringTable.LookupString766(),
                string.Format(StringTable.LookupString767(), new GFSWeeklyStorageType().StoragePeriodMaxLimit),
                StringTable.LookupString763());
            WeeklyGfsOption.GetAliases().Add(StringTable.LookupString768());
            WeeklyGfsOption.SetExample(StringTable.LookupString769());
            ParameterList.AddParameter(WeeklyGfsOption);
            AddDeferredOption(WeeklyGfsOption, false);

            if (IsEditMode())
            {
                MonthlyGfsDisableOption = new CommandParameter(StringTable.LookupString770(), StringTable.LookupString771(), true, StringTable.LookupString763());
                MonthlyGfsDisableOption.GetAliases().Add(StringTable.LookupString772());
                ParameterList.AddParameter(MonthlyGfsDisableOption);
                AddDeferredOption(MonthlyGfsDisableOption, false);
            }

            MonthlyGfsOption = new CommandParameter(StringTable.LookupString773(), StringTable.LookupString774(),
                string.Format(StringTable.LookupString767(), new GFSMonthlyStorageType().StoragePeriodMaxLimit),
                StringTable.LookupString763());
            MonthlyGfsOption.GetAliases().Add(StringTable.LookupString775());
            MonthlyGfsOption.SetExample(StringTable.LookupString776());
            ParameterList.AddParameter(MonthlyGfsOption);
            AddDeferredOption(MonthlyGfsOption, false);

            if (IsEditMode())
            {
                YearlyGfsDisableOption = new CommandParameter(StringTable.LookupString777(), StringTable.LookupString778(), true, StringTable.LookupString763());
                YearlyGfsDisableOption.GetAliases().Add(StringTable.LookupString779());
                ParameterList.AddParameter(YearlyGfsDisableOption);
                AddDeferredOption(YearlyGfsDisableOption, false);
            }

            YearlyGfsOption = new CommandParameter(StringTable.LookupString780(), StringTable.LookupString781(),
                string.Format(StringTable.LookupString767(), new GFSYearlyStorageType().StoragePeriodMaxLimit),
                StringTable.LookupString763());
            YearlyGfsOption.GetAliases().Add(StringTable.LookupString782());
            YearlyGfsOption.SetExample(StringTable.LookupString783());
            ParameterList.AddParameter(YearlyGfsOption);
            AddDeferredOption(YearlyGfsOption, false);

            YearlyStartMonthOption = new CommandParameter(StringTable.LookupString784(), StringTable.LookupString785(),
                StringTable.LookupString786(), StringTable.LookupString763());
            YearlyStartMonthOption.GetAliases().Add(StringTable.LookupString787());
            ParameterList.AddParameter(YearlyStartMonthOption);
            AddDeferredOption(YearlyStartMonthOption, false);

            // ImmutabilityOption is built before the governance option because the governance
            // description quotes its name. Its note is set afterwards because the note quotes the
            // governance option's name. The governance option is hidden from the help list.
            if (IsAllowedImmutabilityEnabled())
            {
                ImmutabilityOption = new CommandParameter(StringTable.LookupString788(), StringTable.LookupString789(), true);
                ImmutabilityGovernanceOption = new CommandParameter(StringTable.LookupString790(),
                    string.Format(StringTable.LookupString791(), ImmutabilityOption.GetName()), StringTable.LookupString792());
                ImmutabilityGovernanceOption.GetAliases().Add(StringTable.LookupString793());
                ImmutabilityGovernanceOption.SetHidden(true);
                ParameterList.AddParameter(ImmutabilityGovernanceOption);
                AddDeferredOption(ImmutabilityGovernanceOption, true);

                ImmutabilityOption.SetNote(string.Format(StringTable.LookupString794(), ImmutabilityGovernanceOption.GetName()));
                ParameterList.AddParameter(ImmutabilityOption);
                AddDeferredOption(ImmutabilityOption, true);
            }

            // retentionTimeOption is always created earlier in this method, so the null branch of
            // this expression is not taken here.
            ForwardIncrementalOption = new CommandParameter(StringTable.LookupString795(), StringTable.LookupString796(), StringTable.Text109(),
                StringTable.LookupString797() + string.Format(StringTable.LookupString798(),
                    retentionTimeOption == null ? StringTable.LookupString751() : retentionTimeOption.GetName()));
            ForwardIncrementalOption.SetExample(StringTable.LookupString799());
            ParameterList.AddParameter(ForwardIncrementalOption);
            AddDeferredOption(ForwardIncrementalOption, false);

            ReduceEarlyDeletionFeeOption = new CommandParameter(StringTable.LookupString800(), StringTable.LookupString801(),
                StringTable.LoadString395(), StringTable.LookupString802());
            ReduceEarlyDeletionFeeOption.SetExample(StringTable.LookupString803());
            ParameterList.AddParameter(ReduceEarlyDeletionFeeOption);
            AddDeferredOption(ReduceEarlyDeletionFeeOption, false);
        }

        // Sorting is switched off before the last option, the missed-schedule field, is added.
        ParameterList.SetSorted(false);

        missedScheduleField = new CommandParameter(StringTable.LookupString804(), StringTable.LookupString805(), StringTable.LookupString806());
        ParameterList.AddParameter(missedScheduleField);
    }

    /// <summary>
    /// Uses the non-short-circuit &amp; so the format check and its error output run even when the
    /// base password check already failed. The result is true only if both checks pass.
    /// </summary>
    protected override bool CheckMasterPassword()
    {
        return base.CheckMasterPassword() & CheckFormatCompatibility();
    }

    /// <summary>
    /// Everything passes without archive support. Otherwise an archive plan may not change any
    /// legacy-only option and a non-archive plan may not change any deferred option. The first
    /// offender found is reported and ends the check. When GFS options exist, their numeric ranges
    /// decide the result.
    /// </summary>
    private bool CheckFormatCompatibility()
    {
        if (!IsArchiveSupported)
        {
            return true;
        }
        var isArchive = IsArchivePlan;
        if (legacyOnlyOptions != null && isArchive)
        {
            foreach (CommandParameter option in legacyOnlyOptions.Values)
            {
                if (option.IsValueChanged)
                {
                    // The exception object is only handed to ConsoleWriter.Error for output, not
                    // thrown.
                    ConsoleWriter.Error(new PlanItemStateException(option));
                    return false;
                }
            }
        }
        if (DeferredOptions != null && !isArchive)
        {
            foreach (CommandParameter option in DeferredOptions.Values)
            {
                if (option.IsValueChanged)
                {
                    ConsoleWriter.Error(new PlanItemException(option));
                    return false;
                }
            }
        }
        // WeeklyGfsOption is non-null exactly when the GFS block in DefineParameters ran. That
        // block also created the monthly, yearly and start-month options that
        // CheckRetentionParameter reads.
        if (WeeklyGfsOption != null)
        {
            return CheckRetentionParameter();
        }
        return true;
    }

    /// <summary>
    /// Checks the storage options against the connection and the product settings before Apply.
    /// Each failure prints one error and returns false. On success it records in
    /// IsStorageClassWasReset whether the connection uses unified billing, which later limits
    /// storage classes to Standard.
    /// </summary>
    public bool ValidateStorageOptions()
    {
        if (!ValidateConnection())
        {
            return false;
        }
        var connection = Connection;
        // A changed Standard-IA value that fails IsBooleanValue is always rejected. On a missing
        // or non-S3 connection the error comes from CheckCloudTypeSupported; otherwise this method
        // prints its own message. The One Zone check below works the same way.
        if (StandardIaOption.IsValueChanged && !StandardIaOption.IsBooleanValue())
        {
            if (!CheckCloudTypeSupported(connection, false))
            {
                return false;
            }
            ConsoleWriter.Error(StringTable.LookupString807(), new string[0]);
            return false;
        }
        if (OneZoneIaOption.IsValueChanged && !OneZoneIaOption.IsBooleanValue())
        {
            if (!CheckCloudTypeSupported(connection, false))
            {
                return false;
            }
            ConsoleWriter.Error(StringTable.LookupString808(), new string[0]);
            return false;
        }
        // Both IA switches given and both true is a conflict. True and false passes here, and
        // Apply then ends with Standard, because the One Zone step runs second and maps false to
        // Standard.
        if (StandardIaOption.IsValueChanged && OneZoneIaOption.IsValueChanged &&
            StandardIaOption.GetValueAsBool() == OneZoneIaOption.GetValueAsBool() && StandardIaOption.GetValueAsBool())
        {
            ConsoleWriter.Error(StringTable.LookupString809(), new string[0]);
            return false;
        }
        //MBS
        if (ProductSettings.GetInstance().IsMbs)
        {
            // Account features are refreshed only when one of these three options was given, and
            // before the allowance checks. A changed One Zone value is gated by the same
            // AllowStandardIa flag as Standard-IA.
            if (StandardIaOption.IsValueChanged || OneZoneIaOption.IsValueChanged || ServerSideEncryptionOption.IsValueChanged)
            {
                AccountFeatures.Refresh(false);
                if (!ProductSettings.GetInstance().AllowStandardIa && StandardIaOption.IsValueChanged)
                {
                    ConsoleWriter.Error(StringTable.LookupString810(), new string[] { StandardIaOption.GetName() });
                    return false;
                }
                if (!ProductSettings.GetInstance().AllowStandardIa && OneZoneIaOption.IsValueChanged)
                {
                    ConsoleWriter.Error(StringTable.LookupString810(), new string[] { OneZoneIaOption.GetName() });
                    return false;
                }
                if (!AccountFeatures.IsServerSideEncryptionAllowed() && ServerSideEncryptionOption.IsValueChanged)
                {
                    ConsoleWriter.Error(StringTable.LookupString810(), new string[] { ServerSideEncryptionOption.GetName() });
                    return false;
                }
            }
        }
        // A named storage class needs an S3 connection and a case-insensitive match in
        // StorageClassNames. FirstOrDefault returns a default pair when nothing matches, and a key
        // equal to default(StorageClass) is treated as no match.
        if (StorageClassOption.IsValueChanged)
        {
            if (!CheckCloudTypeSupported(connection, false))
            {
                return false;
            }
            if (StorageClassNames.FirstOrDefault(x => x.Value.ToLower() == StorageClassOption.GetValue().ToLower()).Key == default(StorageClass))
            {
                ConsoleWriter.Error(string.Format(StringTable.LookupString811(), StorageClassOption.GetName(),
                    string.Join(StringTable.Text307(), StorageClassNames.Select(x => x.Value))), new string[0]);
                return false;
            }
            // Under MBS, naming any storage class also requires AllowStandardIa.
            if (ProductSettings.GetInstance().IsMbs && !ProductSettings.GetInstance().AllowStandardIa)
            {
                ConsoleWriter.Error(StringTable.LookupString810(), new string[] { StorageClassOption.GetName() });
                return false;
            }
        }
        // Recomputed on every successful pass: true only when a connection exists and it is a
        // unified-billing connection.
        IsStorageClassWasReset = Connection != null && Connection.UnifiedBillingConnection;
        return true;
    }

    /// <summary>
    /// Only Amazon S3 and Amazon S3 China connections pass. A null connection always prints its
    /// error, even when silent is set; silent suppresses only the unsupported-cloud message.
    /// </summary>
    protected bool CheckCloudTypeSupported(BaseConnection connection, bool silent = false)
    {
        if (connection == null)
        {
            ConsoleWriter.Error(StringTable.LookupString812(), new string[0]);
            return false;
        }
        switch (connection.GetSettings().CloudType)
        {
            case CloudType.AmazonS3:
            case CloudType.AmazonS3China:
                return true;
        }
        if (!silent)
        {
            ConsoleWriter.Error(StringTable.LookupString813(), new string[0]);
        }
        return false;
    }

    /// <summary>
    /// Checks the four GFS options in order with &amp;&amp;, so evaluation stops at the first
    /// out-of-range value, and later options are neither checked nor reset. Each keep period must
    /// lie from 1 to its type's StoragePeriodMaxLimit, and the start month from 1 to 12.
    /// </summary>
    public bool CheckRetentionParameter()
    {
        return ValidateOptionRange(WeeklyGfsOption, 1,
                   (new GFSWeeklyStorageType()).StoragePeriodMaxLimit) &&
               ValidateOptionRange(MonthlyGfsOption, 1,
                   (new GFSMonthlyStorageType()).StoragePeriodMaxLimit) &&
               ValidateOptionRange(YearlyGfsOption, 1,
                   (new GFSYearlyStorageType()).StoragePeriodMaxLimit) &&
               ValidateOptionRange(YearlyStartMonthOption, 1, 12);
    }

    /// <summary>
    /// Only a changed value is checked, and both bounds are inclusive. An out-of-range number
    /// resets the parameter and returns false without a message; for example, a start month of 13
    /// against 1..12 is reset. Any exception raised while reading the value is printed and also
    /// yields false.
    /// </summary>
    protected bool ValidateOptionRange(CommandParameter parameter, int minvalue, int maxValue)
    {
        var isValid = true;
        try
        {
            if (parameter.IsValueChanged)
            {
                if (parameter.GetValueAsInt() < minvalue || parameter.GetValueAsInt() > maxValue)
                {
                    parameter.ResetValue();
                    isValid = false;
                }
            }
        }
        catch (Exception ex)
        {
            ConsoleWriter.Error(ex);
            isValid = false;
        }

        return isValid;
    }

    /// <summary>
    /// Apply backup specific setting parameters
    /// </summary>
    public bool Apply()
    {
        // The hard casts to BaseBackupPlan here and to IStorageClassSettings below throw
        // InvalidCastException for a plan of another type.
        var backupPlan = (BaseBackupPlan)plan;
        if (EncryptionAlgorithmOption.IsValueChanged)
        {
            // The value is first checked against EncryptionAlgorithmValues. Each
            // EncryptionAlgorithm member is then tried in enum order, and the first whose name
            // (or, for TripleDES, a separate table string) begins the value is used. When no
            // member matches, nothing is set and Apply goes on.
            if (EncryptionAlgorithmOption.IsValueInArray(EncryptionAlgorithmValues, true))
            {
                foreach (EncryptionAlgorithm type in Enum.GetValues(typeof(EncryptionAlgorithm)))
                {
                    var value = type == EncryptionAlgorithm.TripleDES ? StringTable.LookupString814() : type.ToString();
                    if (EncryptionAlgorithmOption.GetValue().IndexOf(value, StringComparison.CurrentCultureIgnoreCase) == 0)
                    {
                        backupPlan.EncryptionAlgorithm = type;
                        var keyLength = 0;
                        // The text after the matched prefix must be an integer key length. If it
                        // is not, the algorithm has already been stored on the plan, but an error
                        // is printed and Apply returns false.
                        if (int.TryParse(EncryptionAlgorithmOption.GetValue().Substring(value.Length), out keyLength))
                        {
                            if (type == EncryptionAlgorithm.TripleDES)
                            {
                                // Triple DES lengths are scaled by 64/56, multiplying first in
                                // integer arithmetic: 168 gives 168*64 = 10752, and 10752/56 =
                                // 192; 112 gives 128.
                                backupPlan.EncryptionKeySize = keyLength*64/56;
                            }
                            else
                            {
                                backupPlan.EncryptionKeySize = keyLength;
                            }
                            WriteLineFormat(StringTable.LookupString815(), new object[] { backupPlan.EncryptionAlgorithm, backupPlan.EncryptionKeySize });  
                            // A chosen algorithm needs the password option in the same run. A
                            // non-empty password turns encryption on and ends the search; an empty
                            // or missing password fails the call.
                            if (ConnectionNameParameter.IsValueChanged)
                            {
                                if(String.IsNullOrEmpty(ConnectionNameParameter.GetValue()))
                                {
                                    ConsoleWriter.Error(StringTable.LookupString816(), new string[0]);
                                    return false;                                       
                                }
                                plan.EncryptionPassword = ConnectionNameParameter.GetValue();
                                plan.UseEncryption = true;
                                WriteLine2(StringTable.LookupString817());
                                break;
                            }
                            ConsoleWriter.Error(StringTable.LookupString818(), new string[0]);
                            return false;
                        }
                        ConsoleWriter.Error(StringTable.LookupString819(), new string[] { EncryptionAlgorithmOption.GetValue() });                            
                        return false;
                    }
                }
            }
            else
            {
                ConsoleWriter.Error(StringTable.LookupString820(), new string[] { EncryptionAlgorithmOption.GetValue() });
                return false;
            }
        }

        // Runs after the algorithm step, so giving both an algorithm and the edit-mode disable
        // switch ends with encryption off.
        if (IsEditMode() && disableEncryptionField.IsValueChanged)
        {
            plan.UseEncryption = false;
            WriteLine2(StringTable.LookupString821());
        }
        if (ServerSideEncryptionOption.IsValueChanged)
        {
            backupPlan.UseServerSideEncryption = ServerSideEncryptionOption.GetValueAsBool();
            WriteLineFormat(StringTable.LookupString822(), new object[] { backupPlan.UseServerSideEncryption.ToString() });
        }

        // A storage-class error stops Apply before compression, archive, GFS and
        // forward-incremental settings are touched.
        if (!ApplyStorageClassOptions((IStorageClassSettings)plan))
        {
            return false;
        }
        if (CompressFilesOption.IsValueChanged)
        {
            backupPlan.UseCompression = CompressFilesOption.GetValueAsBool();
            WriteLine2(string.Format(StringTable.LookupString823(), backupPlan.UseCompression));
        }

        // Changing ArchiveOption on a plan that is already archive prints a warning but still
        // proceeds. IsArchivePlan is true here because the option was given.
        if (ArchiveOption != null && ArchiveOption.IsValueChanged)
        {
            if (backupPlan.IsArchive)
            {
                ConsoleWriter.Warning(StringTable.LookupString824(), new string[0]);
            }
            backupPlan.IsArchive = IsArchivePlan;
            WriteLineFormat(StringTable.LookupString825(), new object[] { backupPlan.IsArchive.ToString() });

            // Synthetic full follows the archive flag unless the plan reports synthetic as
            // unsupported; a null IsSyntheticSupported counts as supported.
            if (backupPlan.IsSyntheticSupported ?? true)
            {
                backupPlan.SyntheticFull = backupPlan.IsArchive;
                WriteLineFormat(StringTable.LookupString826(), new object[] { backupPlan.SyntheticFull.ToString() });
            }
        }
        if (IsArchiveSupported && FullConsistencyCheckOption != null && FullConsistencyCheckOption.IsValueChanged)
        {
            backupPlan.UseFullConsistencyCheck = FullConsistencyCheckOption.GetValueAsBool();
            WriteLineFormat(StringTable.LookupString827(), new object[] { backupPlan.UseFullConsistencyCheck });
        }

        // GFS and immutability run first because the forward-incremental checks read the final
        // GFSPolicySettings.IsEnabled.
        if (!CheckImmutabilityParameters())
            return false;            
        return CheckAndApplyForewardIncremental();
    }

    /// <summary>
    /// Applies the three storage-class options in a fixed order, each overwriting the last, so
    /// StorageClassOption wins when several are given. Each result must pass
    /// CheckStorageClassAllowed. Afterwards, on an S3 connection with the reset flag set, a class
    /// that is still not Standard can only be one already on the plan; it is forced to Standard and
    /// S3 acceleration is turned off.
    /// </summary>
    protected bool ApplyStorageClassOptions(IStorageClassSettings settings)
    {
        var connection = Connection;
        if (StandardIaOption.IsValueChanged)
        {
            settings.StorageClass = StandardIaOption.GetValueAsBool() ? StorageClass.StandardIa : StorageClass.Standard;
            if (!CheckStorageClassAllowed(settings.GetStorageClass()))
            {
                return false;
            }
            WriteLineFormat(StringTable.LookupString828(), new object[] { (settings.GetStorageClass() == StorageClass.StandardIa) ? StringTable.LookupString830() : StringTable.LookupString829() });
        }
        if (OneZoneIaOption.IsValueChanged)
        {
            settings.StorageClass = OneZoneIaOption.GetValueAsBool() ? StorageClass.OneZoneIa : StorageClass.Standard;
            if (!CheckStorageClassAllowed(settings.GetStorageClass()))
            {
                return false;
            }
            WriteLineFormat(StringTable.LookupString828(), new object[] { (settings.GetStorageClass() == StorageClass.OneZoneIa) ? StringTable.LookupString831() : StringTable.LookupString829() });
        }
        if (StorageClassOption.IsValueChanged)
        {
            // Relies on ValidateStorageOptions having rejected unknown names;
            // StorageClassNames[key] then yields the display name that is printed.
            var parameterStorageClass = StorageClassNames.FirstOrDefault(x => x.Value.ToLower() == StorageClassOption.GetValue().ToLower());
            settings.StorageClass = parameterStorageClass.Key;
            if (!CheckStorageClassAllowed(settings.GetStorageClass()))
            {
                return false;
            }
            WriteLineFormat(StringTable.LookupString828(), new object[] { StorageClassNames[parameterStorageClass.Key] });
        }

        if (CheckCloudTypeSupported(connection, true) && IsStorageClassWasReset && settings.GetStorageClass() != StorageClass.Standard)
        {
            settings.StorageClass = StorageClass.Standard;
            WriteLine2(StringTable.LookupString832());
            var planUseS3AccelerationSettings = settings as IUseS3AccelerationSettings;
            if (planUseS3AccelerationSettings != null && planUseS3AccelerationSettings.UseS3Acceleration)
            {
                planUseS3AccelerationSettings.UseS3Acceleration = false;
                WriteLine2(StringTable.LookupString833());
            }
        }

        return true;
    }

    /// <summary>
    /// Fails only when the unified-billing reset flag is set and the class is anything other than
    /// Standard.
    /// </summary>
    protected bool CheckStorageClassAllowed(StorageClass storageClass)
    {
        if (IsStorageClassWasReset && storageClass != StorageClass.Standard)
        {
            ConsoleWriter.Error(StringTable.LookupString834(), new string[0]);
            return false;
        }

        return true;
    }

    /// <summary>
    /// Apply all common backup parameter
    /// </summary>
    protected bool ApplyActionParameters()
    {
        // Giving the sync option with no value counts as true, because an empty value list
        // short-circuits before GetValueAsBool is called.
        if(syncBeforeRunField.IsValueChanged)
        {
            plan.SyncBeforeRun = (syncBeforeRunField.GetValues().Count == 0 || syncBeforeRunField.GetValueAsBool());
        }
         
        //save plan
        if (SavePlanInCloudOption.IsValueChanged)
        {
            plan.SavePlanInCloud = SavePlanInCloudOption.GetValueAsBool();
        }

        //pre event handler
        if (preActionCommandField.IsValueChanged)
        {
            // In create mode a fresh pre-action replaces any existing one, enabled and terminating
            // on failure by default. An empty command leaves the action present but disabled.
            if (IsCreateMode() || plan.Actions.Pre == null)
            {
                plan.Actions.Pre = new BackupActionPre {Enabled = true, TerminateOnFailure = true};
            }
            plan.Actions.Pre.FullCommandLine = preActionCommandField.GetValue();                
            if (string.IsNullOrEmpty(plan.Actions.Pre.FullCommandLine))
                plan.Actions.Pre.Enabled = false;
        }
        // The option value is stored inverted into TerminateOnFailure. It needs a pre-action,
        // either already on the plan or created by the command option just above.
        if (preActionTerminateField.IsValueChanged)
        {
            if (plan.Actions.Pre == null)
                throw new ArgumentException(
                    string.Format(Resources.parameter_is_required_for_pre_action_command, preActionCommandField.GetName()));
            plan.Actions.Pre.TerminateOnFailure = !preActionTerminateField.GetValueAsBool();
        }
        // Only edit mode can switch the pre-action on or off, and enabling one that has no command
        // line throws.
        if (IsEditMode() && preActionEnabledField.IsValueChanged)
        {
            if (plan.Actions.Pre == null)
                throw new ArgumentException(
                    string.Format(Resources.parameter_is_required_for_pre_action_command, preActionCommandField.GetName()));
            plan.Actions.Pre.Enabled = preActionEnabledField.GetValueAsBool();

            if (plan.Actions.Pre.Enabled && string.IsNullOrEmpty(plan.Actions.Pre.FullCommandLine))
            {
                throw new ArgumentException(
                    String.Format(Resources.parameter_is_required_for_pre_action_command, preActionCommandField.GetName()));
            }
        }

        //post event handler
        if (postActionCommandField.IsValueChanged)
        {
            // Unlike the pre-action, an empty post-action command does not disable the action.
            if (IsCreateMode() || plan.Actions.Post == null)
            {
                plan.Actions.Post = new BackupActionPost() { Enabled = true, RunOnBackupFailure = false };
            }
            plan.Actions.Post.FullCommandLine = postActionCommandField.GetValue();
        }
        // RunOnBackupFailure takes the option value directly, without inversion, and also needs an
        // existing post-action.
        if (postActionRunOnFailureField.IsValueChanged)
        {
            if (plan.Actions.Post == null)
                throw new ArgumentException(
                    string.Format(Resources.parameter_is_required_for_post_action_command, postActionCommandField.GetName()));
            plan.Actions.Post.RunOnBackupFailure = postActionRunOnFailureField.GetValueAsBool();
        }
        if (IsEditMode() && postActionEnabledField.IsValueChanged)
        {
            if (plan.Actions.Post == null)
                throw new ArgumentException(
                    string.Format(Resources.parameter_is_required_for_post_action_command, postActionCommandField.GetName()));
            plan.Actions.Post.Enabled = postActionEnabledField.GetValueAsBool();
            if (plan.Actions.Post.Enabled && string.IsNullOrEmpty(plan.Actions.Post.FullCommandLine))
            {
                throw new ArgumentException(
                    string.Format(Resources.parameter_is_required_for_post_action_command, postActionCommandField.GetName()));
            }
        }

        if (!ApplyActionNext())
            return false;

        return ValidateMbsAccess();
    }

    /// <summary>
    /// ExecuteNextPlan is reset on each call to whether its switch was given, so in edit mode it
    /// becomes false unless this run gives that switch or a next plan. A next-plan value is looked
    /// up by GUID when it parses as one and by name otherwise. Finally, any plan set to execute
    /// another must point at an id that PlanManager still finds.
    /// </summary>
    private bool ApplyActionNext()
    {
        //next action
        plan.ExecuteNextPlan = ExecuteNextPlanOption.IsValueChanged;
        if (NextPlanOption.IsValueChanged)
        {
            // The old link is cleared first, so a failed lookup leaves the plan with no next plan
            // and returns false.
            plan.NextExectutionPlan = null;
            if (NextPlanOption.GetValueAsGuid(false))
            {
                var planId = NextPlanOption.GetValueAsGuid();
                if (!SetNextExecutionPlan(PlanManager.GetPlanById(planId),
                    String.Format(StringTable.LookupString835(), planId)))
                    return false;
            }
            else
            {
                var planName = NextPlanOption.GetValue();
                if (!SetNextExecutionPlan(PlanManager.GetPlanByName(planName),
                    String.Format(StringTable.LookupString836(), planName)))
                    return false;
            }
            plan.ExecuteNextPlan = true;
        }

        if (ExecuteNextPlanIfSuccessOption.IsValueChanged)
        {
            plan.ExecuteNextPlanOnlyIfSucces = ExecuteNextPlanIfSuccessOption.GetValueAsBool();
        }
        if (ForceFullNextPlanOption.IsValueChanged)
        {
            plan.ForceFullNextPlan = ForceFullNextPlanOption.GetValueAsBool();
        }

        if (plan.ExecuteNextPlan)
        {
            // For example, in edit mode with the execute switch given but no next-plan value, the
            // stored NextExectutionPlan must still resolve, or the call fails.
            var result = plan.NextExectutionPlan.HasValue &&
                         PlanManager.GetPlanById(plan.NextExectutionPlan.Value) != null;
            if (!result)
            {
                ConsoleWriter.Error(StringTable.LookupString837(), new string[0]);
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// Stores the found plan's ID and prints it. A null plan instead prints the supplied lookup
    /// description inside a generic error.
    /// </summary>
    private bool SetNextExecutionPlan(BasePlan nextPlan, string error)
    {
        if (nextPlan == null)
        {
            ConsoleWriter.Error(StringTable.LookupString838(), new string[] { error });
            return false;
        }
        plan.NextExectutionPlan = nextPlan.ID;
        Console.WriteLine(StringTable.LookupString839(), plan.NextExectutionPlan.ToString());

        return true;
    }

    /// <summary>
    /// Apply common backup retention parameter
    /// </summary>
    public bool CheckAndApplyRetention()
    {
        // The hard cast throws for another plan type, so this null test only catches a null plan.
        var backupPlan = (BaseBackupPlan)plan;
        if (backupPlan == null)
        {
            return false;
        }
        // A retention time that fails IsValid leaves the plan's old value in place. The
        // delete-last option is applied only when a retention time is also given in this run, and
        // it is stored inverted.
        if (retentionTimeOption.IsValueChanged)
        {
            if (retentionTimeOption.IsValid(true))
            {
                backupPlan.RetentionTime = retentionTimeOption.GetValueAsTimeSpan();
                WriteLineFormat(StringTable.LookupString840(), new object[] {
                     (backupPlan.RetentionTime == TimeSpan.MaxValue) ? StringTable.LookupString841() : backupPlan.RetentionTime.ToString() });
            }
            if (RetentionDeleteLastOption.IsValueChanged)
            {
                backupPlan.RetentionDeleteLastVersion = !RetentionDeleteLastOption.GetValueAsBool();
            }
        }

        if (RetentionDelayOption.IsValueChanged && RetentionDelayOption.IsValid(true))
        {
            backupPlan.RetentionDelay = RetentionDelayOption.GetValueAsTimeSpan();
            WriteLineFormat(StringTable.LookupString842(), new object[] {
                 (backupPlan.RetentionDelay == TimeSpan.MaxValue) ? StringTable.LookupString843() : backupPlan.RetentionDelay.ToString() });
        }

        // A value equal, ignoring case, to one keyword string means unlimited and is stored as
        // int.MaxValue. Any other valid value is stored as given; an invalid one is reset without
        // a message.
        if (RetentionVersionsOption.IsValueChanged)
        {
            if (string.Compare(RetentionVersionsOption.GetValue(), StringTable.LookupString844(), true) == 0)
            {
                backupPlan.RetentionNumberOfVersions = int.MaxValue;
                WriteLine2(StringTable.LookupString845());
            }
            else if (RetentionVersionsOption.IsValid())
            {
                backupPlan.RetentionNumberOfVersions = RetentionVersionsOption.GetValueAsInt();
                WriteLineFormat(StringTable.LookupString846(), new object[] {
                     backupPlan.RetentionNumberOfVersions });
            }
            else
            {
                RetentionVersionsOption.ResetValue();
            }
        }

        // Without an explicit setting, defaults apply only to a non-archive plan where neither
        // retention time nor versions was given. For example, a non-archive plan given only a
        // retention time gets false.
        if (retentionUseDefaultsOption.IsValueChanged)
        {
            backupPlan.RetentionUseDefaultSettings = retentionUseDefaultsOption.GetValueAsBool();
        }
        else
        {
            backupPlan.RetentionUseDefaultSettings = (!IsArchivePlan &&
                !retentionTimeOption.IsValueChanged && !RetentionVersionsOption.IsValueChanged);
        }
        return true;
    }

    /// <summary>
    /// Requires a disk image plan and throws ArgumentOutOfRangeException otherwise, even when the
    /// option was not given. The option is accepted only on an archive plan. Its value must be in
    /// ArchiveOptionValues and then selects the first RunRestoreVerificationOnType whose name
    /// begins the value. If no name matches, the plan is left unchanged and true is returned.
    /// </summary>
    protected bool CheckAndApplyArchiveVerificationRestorePlan()
    {
        var diskImagePlan = plan as BackupDiskImagePlan;
        if (diskImagePlan == null)
        {
            throw new ArgumentOutOfRangeException();
        }

        if (ProductSettings.GetInstance().IsArchiveSupport && RunRestoreVerificationOption.IsValueChanged)
        {
            if (IsArchivePlan)
            {
                if (RunRestoreVerificationOption.IsValueInArray(ArchiveOptionValues, true))
                {
                    foreach (RunRestoreVerificationOnType type in
                     Enum.GetValues(typeof(RunRestoreVerificationOnType)))
                    {
                        if (RunRestoreVerificationOption.GetValue().IndexOf(type.ToString(),
                            StringComparison.CurrentCultureIgnoreCase) == 0)
                        {
                            diskImagePlan.RunRestoreVerificationOn = type;
                            break;
                        }
                    }
                }
                else
                {
                    ConsoleWriter.Error(StringTable.LookupString847(), new string[] { RunRestoreVerificationOption.GetValue() });
                    return false;
                }
            }
            else
            {
                ConsoleWriter.Error(StringTable.LookupString848(), new string[] { RunRestoreVerificationOption.GetDisplayName() });
                return false;
            }
        }
        return true;

    }

    /// <summary>
    /// Applies GFS keep periods and immutability to an archive plan and turns GFS off for any other
    /// plan. The GFS option fields are non-null here because IsArchivePlan can only be true with
    /// archive support. Conflicts throw instead of returning false.
    /// </summary>
    public bool CheckImmutabilityParameters()
    {
        var backupPlan = (BaseBackupPlan)plan;
        if (IsArchivePlan)
        {
            // Keeps the original overall GFS state for the edit-mode comparison below.
            var isEnable = backupPlan.GFSPolicySettings.IsEnabled;
            var isChanged = false;
            // Giving any keep period enables both that level and GFS as a whole;
            // CheckRetentionParameter range-checked the value earlier.
            if (WeeklyGfsOption.IsValueChanged)
            {
                backupPlan.GFSPolicySettings.IsEnabled = true;
                backupPlan.GFSPolicySettings.Weekly.IsEnabled = true;
                backupPlan.GFSPolicySettings.Weekly.StorePeriod = WeeklyGfsOption.GetValueAsInt();

                WriteLineFormat(StringTable.LookupString849(), new object[] { backupPlan.GFSPolicySettings.Weekly.StorePeriod });
                isChanged = true;
            }
            if (MonthlyGfsOption.IsValueChanged)
            {
                backupPlan.GFSPolicySettings.IsEnabled = true;
                backupPlan.GFSPolicySettings.Monthly.IsEnabled = true;
                backupPlan.GFSPolicySettings.Monthly.StorePeriod = MonthlyGfsOption.GetValueAsInt();

                WriteLineFormat(StringTable.LookupString850(), new object[] { backupPlan.GFSPolicySettings.Monthly.StorePeriod });
                isChanged = true;
            }
            if (YearlyGfsOption.IsValueChanged)
            {
                backupPlan.GFSPolicySettings.IsEnabled = true;
                backupPlan.GFSPolicySettings.Yearly.IsEnabled = true;
                backupPlan.GFSPolicySettings.Yearly.StorePeriod = YearlyGfsOption.GetValueAsInt();

                WriteLineFormat(StringTable.LookupString851(), new object[] { backupPlan.GFSPolicySettings.Yearly.StorePeriod });
                isChanged = true;
            }
            // The month number is cast straight to Months. A warning is printed when GFS is not
            // enabled at this point.
            if (YearlyStartMonthOption.IsValueChanged)
            {
                backupPlan.GFSPolicySettings.Yearly.TakeBackupFromMonth =
                    (Months)YearlyStartMonthOption.GetValueAsInt();

                WriteLineFormat(StringTable.LookupString852(), new object[] { backupPlan.GFSPolicySettings.Yearly.TakeBackupFromMonth });
                if (!backupPlan.GFSPolicySettings.IsEnabled)
                {
                    ConsoleWriter.Warning(StringTable.LookupString853(), new string[0]);
                }
            }
            if (IsEditMode())
            {
                if (WeeklyGfsDisableOption.IsValueChanged)
                {
                    backupPlan.GFSPolicySettings.Weekly.IsEnabled = false;
                    // The weekly period option is marked unchanged once its level is disabled, so
                    // later reads of WeeklyGfsOption.IsValueChanged see no change.
                    WeeklyGfsOption.SetValueChanged(false);
                    isChanged = true;
                }
                if (MonthlyGfsDisableOption.IsValueChanged)
                {
                    backupPlan.GFSPolicySettings.Monthly.IsEnabled = false;
                    MonthlyGfsDisableOption.SetValueChanged(false);
                    isChanged = true;
                }
                if (YearlyGfsDisableOption.IsValueChanged)
                {
                    backupPlan.GFSPolicySettings.Yearly.IsEnabled = false;
                    YearlyGfsDisableOption.SetValueChanged(false);
                    isChanged = true;
                }


                // When any level was set or disabled in this run, overall GFS becomes the OR of
                // the three levels; otherwise it returns to its original state. Example: a plan
                // with only weekly enabled, given the weekly disable switch, ends with all three
                // false, so GFS turns off and the change is printed.
                backupPlan.GFSPolicySettings.IsEnabled = isChanged ? backupPlan.GFSPolicySettings.Weekly.IsEnabled || backupPlan.GFSPolicySettings.Monthly.IsEnabled || backupPlan.GFSPolicySettings.Yearly.IsEnabled : isEnable;
                if (backupPlan.GFSPolicySettings.IsEnabled != isEnable)
                {
                    WriteLineFormat(StringTable.LookupString854(), new object[] { backupPlan.GFSPolicySettings.IsEnabled ? StringTable.LookupString856() : StringTable.LookupString855() });
                }
            }
            // && binds tighter than ||, so this tests whether either immutability option was
            // given. Both are created together, so the checks below can use both once one is
            // non-null.
            if (ImmutabilityGovernanceOption != null && ImmutabilityGovernanceOption.IsValueChanged || ImmutabilityOption != null && ImmutabilityOption.IsValueChanged)
            {
                // Immutability needs GFS enabled. The immutability switch alone throws, and a true
                // governance value also requires the immutability switch to be true. A false
                // governance value turns immutability off.
                if (!backupPlan.GFSPolicySettings.IsEnabled)
                {
                    throw new Exception(StringTable.LookupString857());
                }
                if (ImmutabilityOption.IsValueChanged && !ImmutabilityGovernanceOption.IsValueChanged)
                {
                    throw new Exception(string.Format(StringTable.LookupString858(), ImmutabilityGovernanceOption.GetName(), ImmutabilityOption.GetName()));
                }
                if (ImmutabilityGovernanceOption.GetValueAsBool())
                {
                    if (!ImmutabilityOption.GetValueAsBool())
                    {
                        throw new Exception(string.Format(StringTable.LookupString859(), ImmutabilityOption.GetName(), ImmutabilityGovernanceOption.GetName()));
                    }
                    backupPlan.GFSPolicySettings.ImmutabilityEnabled = true;
                    WriteLine2(StringTable.LookupString860());
                }
                else
                {
                    backupPlan.GFSPolicySettings.ImmutabilityEnabled = false;
                    WriteLine2(StringTable.LookupString861());
                }
            }
        }
        else
        {
            // Any non-archive plan has GFS switched off unconditionally.
            backupPlan.GFSPolicySettings.IsEnabled = false;
        }

        return true;
    }

    /// <summary>
    /// Applies forward-incremental and early-deletion settings to an archive plan, then checks the
    /// result, throwing an Exception with a message on conflict. The starting ForwardIncremental
    /// and SyntheticFull values are kept so that only real changes are printed.
    /// </summary>
    private bool CheckAndApplyForewardIncremental()
    {
        var backupPlan = (BaseBackupPlan)plan;
        var isForwardIncremental = backupPlan.ForwardIncremental;
        var isSyntheticChanged = backupPlan.SyntheticFull;
        var isConsoleSyntheticSupported = false;
        var isXmlRetentionValue = false;
        ScheduleDefinition defScheduleType;
        // A missing default schedule leaves defScheduleType null, which the later checks treat as
        // having no schedule value.
        if (!scheduleParameters.TryGetValue(TypeScheduleParameters.Default, out defScheduleType))
        {
            defScheduleType = null;
        }
        if (IsArchivePlan)
        {
            if (ForwardIncrementalOption.IsValueChanged)
            {
                // The plan's schedule is enabled exactly when forward incremental is on.
                backupPlan.ForwardIncremental = ForwardIncrementalOption.GetValueAsBool();
                backupPlan.Schedule.Enabled = backupPlan.ForwardIncremental;

                if (backupPlan.ForwardIncremental)
                {
                    // Turning it on replaces a zero or unlimited retention time with 30 days and
                    // forces synthetic full. isConsoleSyntheticSupported records that no retention
                    // time was given in this run, and isXmlRetentionValue records that the default
                    // schedule is missing or has no value.
                    if (backupPlan.RetentionTime.Equals(TimeSpan.Zero) ||
                        backupPlan.RetentionTime.Equals(TimeSpan.MaxValue))
                    {
                        backupPlan.RetentionTime = new TimeSpan(30, 0, 0, 0);
                    }
                    backupPlan.SyntheticFull = true;

                    isConsoleSyntheticSupported = !retentionTimeOption.IsValueChanged;
                    isXmlRetentionValue = defScheduleType == null || !defScheduleType.HasValue;
                }
                else
                {
                    // Turning it off clears the retention time to zero.
                    backupPlan.RetentionTime = TimeSpan.Zero;
                }
            }

            if (ReduceEarlyDeletionFeeOption.IsValueChanged)
            {
                // Reducing early-deletion fees can be switched on only while the plan, as updated
                // just above, is forward incremental.
                if (ReduceEarlyDeletionFeeOption.GetValueAsBool() && !backupPlan.ForwardIncremental)
                {
                    throw (new Exception(StringTable.LookupString862()));
                }

                backupPlan.AutomaticallyReduceEarlyDeletionFee = ReduceEarlyDeletionFeeOption.GetValueAsBool();
            }

            // A forward-incremental plan needs GFS off and a positive, finite retention time. When
            // a connection is set, it must support synthetic backups and must not prohibit the
            // plan's storage class for synthetic.
            if (backupPlan.ForwardIncremental)
            {
                if (Connection != null)
                {
                    if (!Connection.IsSyntheticSupported)
                    {
                        throw (new Exception(StringTable.LookupString863()));
                    }

                    if (Connection.GetStorageClassesProhibitedForSynthetic()
                        .Any(x => x.GetValue() == (int)backupPlan.GetStorageClass()))
                    {
                        throw (new Exception(StringTable.LookupString864()));
                    }
                }

                if (backupPlan.GFSPolicySettings.IsEnabled)
                {
                    throw (new Exception(StringTable.LookupString865()));
                }

                // Example: turning forward incremental on without a retention-time option sets 30
                // days above, but isConsoleSyntheticSupported is true, so this throws with a
                // message naming the retention-time option.
                if (isConsoleSyntheticSupported || backupPlan.RetentionTime <= TimeSpan.Zero
                    || backupPlan.RetentionTime == TimeSpan.MaxValue)
                {
                    StringBuilder result = new StringBuilder(StringTable.LookupString866());

                    result.AppendFormat(isConsoleSyntheticSupported ? StringTable.LookupString868()
                        : StringTable.LookupString867(), retentionTimeOption.GetName());

                    throw (new Exception(result.ToString()));
                }

                // In create mode the default schedule is checked for a value even when the flag
                // above was not set.
                if (IsCreateMode() && !isXmlRetentionValue)
                {
                    isXmlRetentionValue = !defScheduleType.HasValue;
                }

                if (isXmlRetentionValue)
                {
                    throw (new Exception(StringTable.LookupString869()));
                }
            }
        }
        else
        {
            // Non-archive plans never keep forward incremental or early-deletion fee reduction.
            backupPlan.ForwardIncremental = false;
            backupPlan.AutomaticallyReduceEarlyDeletionFee = false;
        }

        if (backupPlan.ForwardIncremental != isForwardIncremental)
        {
            WriteLineFormat(StringTable.LookupString870(), new object[] { backupPlan.ForwardIncremental ? StringTable.LookupString856() : StringTable.LookupString855() });
        }

        if (backupPlan.SyntheticFull != isSyntheticChanged)
        {
            WriteLineFormat(StringTable.LookupString871(), new object[] { backupPlan.SyntheticFull ? StringTable.LookupString856() : StringTable.LookupString855() });
        }

        return true;
    }

    /// <summary>
    /// Starting backup plan
    /// </summary>
    public void StartPlanIfRequested(CommandParameter parameterIsBackup)
    {
        // Starts only when the given switch was passed. Start is told not to throw on execution
        // errors, not to wait for the backup and not to set an exit code.
        if (parameterIsBackup.IsValueChanged)
        {
            plan.Start(isThrowExecutingError: false, isAwaitBackup: false, isNeedToSetExitCode: false);

            WriteLine2(StringTable.LookupString874());
            WriteLine2(StringTable.LoadString388());
        }
    }

    protected override bool IsArchiveSupported
    {
        // Read from product settings on every access, not cached.
        get { return ProductSettings.GetInstance().IsArchiveSupport; }
    }

    protected override bool IsArchivePlan
    {
        // Always false without archive support. In create mode a plan is archive only when
        // ArchiveOption was given. In edit mode it is archive when the option was given or the
        // current plan, or the previous saved configuration when none is loaded, is already
        // archive; with no configuration only the option counts.
        get
        {
            if (IsArchiveSupported)
            {
                if (IsCreateMode())
                {
                    return ArchiveOption != null && ArchiveOption.IsValueChanged;
                }
                else
                {
                    var backupPlan = plan==null?this.GetPreviousPlanConfiguration<BaseBackupPlan>():plan;
                    if (backupPlan == null)
                    {
                        return ArchiveOption != null && ArchiveOption.IsValueChanged;
                    }

                    return ArchiveOption != null && ArchiveOption.IsValueChanged || backupPlan.IsArchive;
                }
            }
            return false;
        }
    }

    /// <summary>
    /// True when at least one configured account has immutability enabled; an empty account list
    /// gives false.
    /// </summary>
    private bool IsAllowedImmutabilityEnabled()
    {
        foreach (BaseConnection account in EngineSettings.Instance.Accounts)
        {
            if (account.ImmutabilityEnabled)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Registers the next-plan options. The next-plan example embeds a freshly generated GUID, so
    /// the help text shows a different id on each run.
    /// </summary>
    protected void AddNextPlanParameters()
    {
        //next action
        NextPlanOption = new CommandParameter(StringTable.LookupString875(), StringTable.LookupString876());
        NextPlanOption.GetAliases().Add(StringTable.LookupString877());
        NextPlanOption.SetExample(StringTable.LookupString878() + string.Format(StringTable.LookupString879(), Guid.NewGuid()));
        ParameterList.AddParameter(NextPlanOption);

        // The execute switch takes no value; ApplyActionNext looks only at whether it was given.
        ExecuteNextPlanOption = new CommandParameter(StringTable.LookupString880(), StringTable.LookupString881(), true);
        ExecuteNextPlanOption.GetAliases().Add(StringTable.LookupString882());
        ExecuteNextPlanOption.SetExample(StringTable.LookupString882());
        ParameterList.AddParameter(ExecuteNextPlanOption);

        ExecuteNextPlanIfSuccessOption = new CommandParameter(StringTable.LookupString883(), StringTable.LookupString884(), StringTable.Text109());
        ExecuteNextPlanIfSuccessOption.GetAliases().Add(StringTable.LookupString885());
        ExecuteNextPlanIfSuccessOption.SetExample(StringTable.LookupString886());
        ParameterList.AddParameter(ExecuteNextPlanIfSuccessOption);

        ForceFullNextPlanOption = new CommandParameter(StringTable.LookupString887(), StringTable.LookupString888(), StringTable.Text109());
        ForceFullNextPlanOption.GetAliases().Add(StringTable.LookupString889());
        ForceFullNextPlanOption.SetExample(StringTable.LookupString890());
        ParameterList.AddParameter(ForceFullNextPlanOption);
    }
}
