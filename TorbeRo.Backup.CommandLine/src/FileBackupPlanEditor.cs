/*
 * Adds a file backup plan from the command line and can start it right after saving. PrepareRun
 * creates the source, filter, VSS, NTFS, retention, simple-mode and schedule options, adding some
 * of them only when the product is not MBS. RunCommand loads a new Plan, merges source and
 * excluded items into it, then applies retention, filter and schedule options and saves only when
 * all checks pass. The option fields and SelectedItems are shared across these steps. PrepareRun
 * must create the options before any method reads them, and GetDefaultAccount must fill
 * SelectedItems before ParameterList writes them into the plan.
 */
using System;
using System.Globalization;
using App.Strings;
using TorbeRo.Backup.CommandLine;
using TorbeRo.Backup.Engine;
using TorbeRo.Backup.Engine.Cloud.Connection;
using TorbeRo.Backup.Engine.Plan;
using TorbeRo.Backup.Engine.Utils;
using FilePlan = TorbeRo.Backup.Engine.Plan.Plan;

/// <summary>
/// Represents the command which adds a file backup plan.
/// </summary>
public class FileBackupPlanEditor : ScheduledPlanCommand
{
    /// <summary>
    /// Starts the plan after it is saved
    /// </summary>
    protected CommandParameter StartPlanOption;
    /// <summary>
    /// Date after which files are backed up
    /// </summary>
    protected CommandParameter BackupOnlyAfterOption;
    /// <summary>
    /// Custom path of the simple mode
    /// </summary>
    protected CommandParameter CustomPathOption;
    /// <summary>
    /// Simple mode
    /// </summary>
    protected CommandParameter SimpleModeOption;
    /// <summary>
    /// Shared read/write mode on error
    /// </summary>
    protected CommandParameter ShareReadWriteOption;
    /// <summary>
    /// Always use VSS
    /// </summary>
    protected CommandParameter AlwaysUseVssOption;
    /// <summary>
    /// System and hidden files
    /// </summary>
    protected CommandParameter IncludeSystemHiddenOption;
    /// <summary>
    /// Differential upload
    /// </summary>
    protected CommandParameter DifferentialUploadOption;
    /// <summary>
    /// Exclude folders list
    /// </summary>
    protected CommandParameter ExcludeFoldersOption;
    /// <summary>
    /// Include filters
    /// </summary>
    protected CommandParameter IncludeFiltersOption;
    /// <summary>
    /// Exclude filters
    /// </summary>
    protected CommandParameter ExcludeFiltersOption;
    /// <summary>
    /// Fast NTFS scan
    /// </summary>
    protected CommandParameter FastNtfsScanOption;
    /// <summary>
    /// Delete cloud versions if deleted locally
    /// </summary>
    protected CommandParameter DeleteLocallyOption;
    /// <summary>
    /// Source items
    /// </summary>
    protected CommandParameter SourceItemsOption;
    /// <summary>
    /// Source list
    /// </summary>
    protected CommandParameter SourceListOption;
    /// <summary>
    /// Backup empty folders
    /// </summary>
    protected CommandParameter EmptyFoldersOption;
    /// <summary>
    /// Ignore errors on path not found
    /// </summary>
    protected CommandParameter IgnorePathErrorsOption;
    /// <summary>
    /// Items selected for the plan
    /// </summary>
    protected PlanItems SelectedItems;

    /// <summary>
    /// These two NTFS and EFS options are private; CheckMasterPassword checks their values and
    /// InitializeCommonParameters copies them to the plan.
    /// </summary>
    private CommandParameter BackupNtfsPermissionsOption;
    private CommandParameter BackupEfsAsIsOption;

    /// <summary>
    /// FileBackupPlanEditor constructor
    /// </summary>
    public FileBackupPlanEditor()
    {
        editMode = PlanPageBase.EditMode.Adding;
    }

    /// <summary>
    /// Gets the command's parameters object
    /// </summary>
    /// <returns>Returns paramer's object</returns>
    public override CommandParameter GetParameter()
    {
        return new CommandParameter(StringTable.LoadString380(), StringTable.LoadString381());
    }

    /// <summary>
    /// Gets the command description
    /// </summary>
    protected override string GetCommandName
    {
        get
        {
            // The SSE and Standard-IA parts of the description are used only for Amazon
            // connections where product settings allow them; otherwise a StringTable text takes
            // their place.
            bool isAmazon = GetAmazonFeatures() == CommandBase.AmazonFeatures.True;

            string sseString = isAmazon && ProductSettings.GetInstance().AllowSSE ? StringTable.LoadString382() : StringTable.Text200();

            string standardIaString = isAmazon && ProductSettings.GetInstance().AllowStandardIa ? StringTable.LoadString383() : StringTable.Text200();
            return StringTable.LoadString384() + Environment.NewLine
                + Environment.NewLine
                + StringTable.LoadString385()
                + sseString
                + standardIaString
                + StringTable.LoadString386()
                + pathLabel
                + StringTable.LoadString387()
                + Environment.NewLine;
        }
    }

    /// <summary>
    /// Reads the options into the plan, saves it and starts it if asked
    /// </summary>
    protected override void RunCommand()
    {
        Statistics.QuickPoint(StatisticsFeature.CreateBackupPlanWizard);

        // The proxy is applied before any plan or connection work, so the later steps go through
        // the configured proxy.
        EngineSettings.Instance.Proxer.ApplyProxy();

        if (!ProcessParameters<FilePlan>())
        {
            Finish(false);
            return;
        }
        // With no connection after the parameters are processed, the command stops here, before
        // any item is read or the plan is saved.
        if (((CommandBase)this).Connection == null)
            return;

        // Source and excluded items are merged before ParameterList, because ParameterList copies
        // SelectedItems into plan.Items.
        if (!GetDefaultAccount())
        {
            Finish(false);
            return;
        }

        // Exceptions raised while applying options, for example from a parameter read, are printed
        // as errors, and the plan is not saved.
        try
        {
            if (!ParameterList())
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

        PlanManager.AddPlan((FilePlan)plan);
        WriteLine2(StringTable.Text354());

        // Starting happens only after saving, and only if the start option was given.
        if (StartPlanOption.IsParameterSetted)
        {
            // The saved plan is looked up by its own ID before it is started.
            if (PlanManager.FindPlanById(plan.ID.ToString()) == null)
            {
                // If the plan cannot be found by its ID after being added, the start is abandoned
                // and the command ends unsuccessfully.
                ConsoleWriter.WriteError(StringTable.LoadString388(), plan.ID.ToString());
                Finish(false);
                return;
            }

            ((FilePlan)plan).Start(false, false, false);
            WriteLine2(StringTable.LoadString389());
        }

        // The ID is recorded only on the success paths, after saving and after any start.
        SetPlanId(plan.ID);
    }

    /// <summary>
    /// Collects the plan items and the excluded items
    /// </summary>
    /// <returns>Returns true</returns>
    protected bool GetDefaultAccount()
    {
        // SelectedItems starts from the plan's current items, so merged items add to them instead
        // of replacing them.
        SelectedItems = ((FilePlan)plan).Items;
        PlanItems items = GetPlanItems(SourceItemsOption, SourceListOption);
        MergePlanItems(SelectedItems, items, ((FilePlan)plan).ExcludedItems);

        // The editing item fields are merged only when both exist.
        if (editingSecondaryField != null && editingPrimaryField != null)
        {
            items = GetPlanItems(editingSecondaryField, editingPrimaryField);
            MergePlanItems(SelectedItems, items, ((FilePlan)plan).ExcludedItems);
        }

        // Excluded items are merged with the roles of the lists swapped: ExcludedItems is the
        // target, and SelectedItems is passed as the third argument.
        PlanItems excludedItems = GetPlanItems(secondaryField, primaryField);
        MergePlanItems(((FilePlan)plan).ExcludedItems, excludedItems, SelectedItems);

        ((FilePlan)plan).Items = SelectedItems;

        // Always returns true, so the failure branch in RunCommand is never taken through this
        // call.
        return true;
    }

    /// <summary>
    /// Creates the parameters of the file backup plan
    /// </summary>
    protected override void PrepareRun()
    {
        base.ParameterList();
        ((CommandBase)this).InitializeCommonParameters();
        // Simple mode and custom path exist only outside MBS, so both fields stay null under MBS.
        // IsScheduleEnabled checks them for null, and InitializeCommonParameters reads them only
        // in the non-MBS branch.
        if (!ProductSettings.GetInstance().IsMbs)
        {
            SimpleModeOption = new CommandParameter(StringTable.Text245(), StringTable.LoadString390(), StringTable.Text109());
            ((CommandBase)this).ParameterList().Add(SimpleModeOption);
            if (IsArchiveSupported)
            {
                AddOption(SimpleModeOption, true);
            }

            CustomPathOption = new CommandParameter(StringTable.Text257(), StringTable.LoadString391());
            CustomPathOption.SetConstantValue(StringTable.LoadString392());
            ((CommandBase)this).ParameterList().Add(CustomPathOption);
            if (IsArchiveSupported)
            {
                AddOption(CustomPathOption, true);
            }
        }

        FastNtfsScanOption = new CommandParameter(StringTable.LoadString393(), StringTable.LoadString394(), StringTable.LoadString395());
        ((CommandBase)this).ParameterList().Add(FastNtfsScanOption);

        DifferentialUploadOption = new CommandParameter(StringTable.LoadString396(), StringTable.LoadString397(), StringTable.Text109());
        ((CommandBase)this).ParameterList().Add(DifferentialUploadOption);
        if (IsArchiveSupported)
        {
            AddOption(DifferentialUploadOption, true);
        }

        BackupNtfsPermissionsOption = new CommandParameter(StringTable.LoadString398(), StringTable.LoadString399());
        ((CommandBase)this).ParameterList().Add(BackupNtfsPermissionsOption);

        // A fresh Plan supplies the default AlwaysUseVSS value. That value decides which of the
        // two format slots in the description gets StringTable.LoadString403 and which gets an
        // empty string.
        FilePlan defaultPlan = new FilePlan();
        AlwaysUseVssOption = new CommandParameter(StringTable.LoadString400(), StringTable.LoadString401(),
            string.Format(StringTable.LoadString402(),
                defaultPlan.AlwaysUseVSS ? StringTable.LoadString403() : string.Empty, defaultPlan.AlwaysUseVSS ? string.Empty : StringTable.LoadString403()));
        ((CommandBase)this).ParameterList().Add(AlwaysUseVssOption);

        BackupEfsAsIsOption = new CommandParameter(StringTable.LoadString404(), StringTable.LoadString405(), StringTable.Text109());
        ((CommandBase)this).ParameterList().Add(BackupEfsAsIsOption);
        // The EFS option is the only one here passed to AddDeferredOption, and this happens
        // without checking IsArchiveSupported.
        AddDeferredOption(BackupEfsAsIsOption, true);

        ShareReadWriteOption = new CommandParameter(StringTable.LoadString406(), StringTable.LoadString407(), StringTable.Text109());
        ((CommandBase)this).ParameterList().Add(ShareReadWriteOption);

        SourceListOption = new CommandParameter(StringTable.LoadString408(), StringTable.LoadString409());
        ((CommandBase)this).ParameterList().Add(SourceListOption);

        SourceItemsOption = new CommandParameter(StringTable.Text305(), StringTable.LoadString410());
        ((CommandBase)this).ParameterList().Add(SourceItemsOption);

        ((PlanPageBase)this).CreateFileFields(CommandBase.ActionType.Backup);

        DeleteLocallyOption = new CommandParameter(StringTable.LoadString411(), StringTable.LoadString412());
        DeleteLocallyOption.SetConstantValue(StringTable.LoadString413());
        ((CommandBase)this).ParameterList().Add(DeleteLocallyOption);
        if (IsArchiveSupported)
        {
            AddOption(DeleteLocallyOption, true);
        }

        StartPlanOption = new CommandParameter(StringTable.LoadString414(), StringTable.LoadString415());
        // The start option is marked not required, so leaving it out does not fail validation.
        StartPlanOption.SetRequired(false);
        ((CommandBase)this).ParameterList().Add(StartPlanOption);

        EmptyFoldersOption = new CommandParameter(StringTable.LoadString416(), StringTable.LoadString417(), StringTable.Text109());
        ((CommandBase)this).ParameterList().Add(EmptyFoldersOption);

        BackupOnlyAfterOption = new CommandParameter(StringTable.LoadString418(), StringTable.LoadString419());
        // The sample value is built from the current local date and time in short formats, so it
        // changes with each run and with the culture.
        BackupOnlyAfterOption.SetConstantValue(string.Format(StringTable.LoadString420(),
            string.Concat(DateTime.Now.ToShortDateString(), StringTable.Text73(), DateTime.Now.ToShortTimeString())));
        ((CommandBase)this).ParameterList().Add(BackupOnlyAfterOption);

        IncludeSystemHiddenOption = new CommandParameter(StringTable.LoadString421(), StringTable.LoadString422(), StringTable.LoadString395());
        ((CommandBase)this).ParameterList().Add(IncludeSystemHiddenOption);

        ExcludeFoldersOption = new CommandParameter(StringTable.LoadString423(), StringTable.LoadString424());
        ExcludeFoldersOption.SetConstantValue(StringTable.LoadString425());
        ((CommandBase)this).ParameterList().Add(ExcludeFoldersOption);

        IncludeFiltersOption = new CommandParameter(StringTable.LoadString426(), StringTable.LoadString427());
        IncludeFiltersOption.SetConstantValue(StringTable.LoadString428());
        ((CommandBase)this).ParameterList().Add(IncludeFiltersOption);

        ExcludeFiltersOption = new CommandParameter(StringTable.LoadString429(), StringTable.LoadString430());
        ExcludeFiltersOption.SetConstantValue(StringTable.LoadString431());
        ((CommandBase)this).ParameterList().Add(ExcludeFiltersOption);

        IgnorePathErrorsOption = new CommandParameter(StringTable.LoadString432(), StringTable.LoadString433(), StringTable.Text109());
        ((CommandBase)this).ParameterList().Add(IgnorePathErrorsOption);

        LegacyOption = new CommandParameter(StringTable.LoadString434(), StringTable.LoadString435(), StringTable.Text109());
        ((CommandBase)this).ParameterList().Add(LegacyOption);
        if (IsArchiveSupported)
        {
            AddOption(LegacyOption, true);
        }

        // The ForceFull schedule is added after all other options and before base.PrepareRun. The
        // parameter list is completed last.
        AddScheduleParameters();
        base.PrepareRun();
        ((CommandBase)this).ParameterList().Complete(true);
    }

    /// <summary>
    /// Adds the authentication options
    /// </summary>
    protected override void OnPreRun()
    {
        ((CommandBase)this).ParameterList().Options.Add(new AuthOption(StringTable.LoadString436(), StringTable.LoadString437()));
        ((CommandBase)this).ParameterList().Options.Add(new AuthOption(StringTable.LoadString438(), StringTable.LoadString439()));
    }

    /// <summary>
    /// Check all the parameters. If any parameter is incorrect, returns false
    /// </summary>
    /// <returns>Returns false if any parameter is entered incorrect, else returns true</returns>
    protected override bool CheckMasterPassword()
    {
        // The base checks run first, then the PlanPageBase common parameters; the cast reaches
        // that class's member rather than this class's filter method of the same name.
        if (!base.CheckMasterPassword())
            return false;

        if (!((PlanPageBase)this).InitializeCommonParameters())
            return false;

        // Include and exclude filters cannot be used together. InitializeCommonParameters would
        // also apply only the include list, through its else-if.
        if (IncludeFiltersOption.IsParameterSetted && ExcludeFiltersOption.IsParameterSetted)
        {
            ConsoleWriter.WriteError(StringTable.LoadString440());
            return false;
        }

        // When the PlanPageBase Connection check returns true, a plan needs sources: neither
        // source option given and no SelectedItems is an error.
        if (((PlanPageBase)this).Connection() && !SourceItemsOption.IsParameterSetted && !SourceListOption.IsParameterSetted && SelectedItems == null)
        {
            ConsoleWriter.WriteError(StringTable.LoadString441());
            return false;
        }

        if (BackupNtfsPermissionsOption.IsParameterSetted && !BackupNtfsPermissionsOption.IsValidValue(true))
        {
            ConsoleWriter.WriteError(StringTable.LoadString442(), BackupNtfsPermissionsOption.GetName());
            return false;
        }

        if (BackupEfsAsIsOption.IsParameterSetted && !BackupEfsAsIsOption.IsValidValue(true))
        {
            ConsoleWriter.WriteError(StringTable.LoadString442(), BackupEfsAsIsOption.GetName());
            return false;
        }

        // Administrator rights are checked last, only after every option check has passed.
        return IsAdministrator();
    }

    /// <summary>
    /// Gets and sets the retention parameters 
    /// </summary>
    /// <returns>Returns true if the parameters are correct</returns>
    protected bool Connection()
    {
        if (!ValidateLogSending())
            return false;

        // Save-deleted counts as on only if the legacy option is given, turned on and true.
        // Delete-locally counts as on if it is given and enabled. Both on together is rejected.
        bool saveDeletedIsSet = LegacyOption != null && LegacyOption.IsParameterSetted;
        bool saveDeletedInCloud = saveDeletedIsSet && LegacyOption.IsTurnedOn && LegacyOption.GetBoolParameter();
        bool isDeletingCloud = DeleteLocallyOption.IsParameterSetted && DeleteLocallyOption.IsEnabled;

        if (saveDeletedInCloud & isDeletingCloud)
        {
            ConsoleWriter.WriteError(StringTable.LoadString443());
            return false;
        }

        FilePlan filePlan = (FilePlan)plan;

        if (saveDeletedIsSet && !filePlan.SaveDeletedDataAllowed)
        {
            ConsoleWriter.WriteError(StringTable.LoadString444());
            return false;
        }

        // Any explicit save-deleted value is rejected for either Glacier connection type, even a
        // false one.
        if (saveDeletedIsSet && (((CommandBase)this).Connection is GlacierConnection || ((CommandBase)this).Connection is GlacierChineseConnection))
        {
            ConsoleWriter.WriteError(StringTable.LoadString445());
            return false;
        }

        if (DeleteLocallyOption.IsParameterSetted)
        {
            if (DeleteLocallyOption.IsEnabled)
            {
                filePlan.DeleteCloudVersionIfDeletedLocally = true;
                // The value of the delete-locally option is read as an integer and stored as
                // DeleteIfDeletedLocallyAfter.
                filePlan.DeleteIfDeletedLocallyAfter = DeleteLocallyOption.GetIntParameter();

                // Turning on delete-locally switches off save-deleted data already on the plan,
                // with a warning. This happens only when the PlanPageBase ParameterList check is
                // true and save-deleted is allowed.
                if (((PlanPageBase)this).ParameterList() && filePlan.SaveDeletedDataAllowed && filePlan.SaveDeletedDataInCloud)
                {
                    filePlan.SaveDeletedDataInCloud = false;
                    ConsoleWriter.WriteWarning(StringTable.LoadString446());
                }
            }
            else
            {
                filePlan.DeleteCloudVersionIfDeletedLocally = false;
            }
        }

        if (saveDeletedIsSet)
        {
            try
            {
                // GetBoolParameter may throw on a value it cannot read as a boolean; that case
                // becomes an error and a false result.
                filePlan.SaveDeletedDataInCloud = LegacyOption.GetBoolParameter();
            }
            catch (Exception)
            {
                ConsoleWriter.WriteError(StringTable.LoadString447());
                return false;
            }

            // The reverse conflict: when save-deleted ends up on, a delete-locally flag already on
            // the plan is cleared with a warning.
            if (((PlanPageBase)this).ParameterList() && filePlan.DeleteCloudVersionIfDeletedLocally && filePlan.SaveDeletedDataInCloud)
            {
                filePlan.DeleteCloudVersionIfDeletedLocally = false;
                ConsoleWriter.WriteWarning(StringTable.LoadString448());
            }
        }

        return WriteNewLine();
    }

    /// <summary>
    /// Pick and set all params to the plan 
    /// </summary>
    /// <returns>Returns true if all parameters are correct</returns>
    public bool ParameterList()
    {
        bool result = true;
        FilePlan plan = (FilePlan)this.plan;

        //master data
        if (planNameField.IsParameterSetted)
            plan.Name = planNameField.GetParameter();

        // Connection is read here without a null check; RunCommand has already returned if it is
        // null.
        plan.ConnectionID = ((CommandBase)this).Connection.ID;

        plan.Items = SelectedItems;

        // The non-short-circuit & runs retention, filter and schedule steps even after one fails.
        // For example, if Connection() returns false, the filters are still applied and echoed,
        // but the overall result is false.
        return result & Connection() & InitializeCommonParameters() & ApplySchedule();
    }

    /// <summary>
    /// Process filter parameters
    /// </summary>
    /// <returns>Returns true if all parameters are correct</returns>
    protected bool InitializeCommonParameters()
    {
        bool result = true;
        FilePlan plan = (FilePlan)this.plan;

        //filter
        if (IncludeFiltersOption.IsParameterSetted)
        {
            // Filters are appended to the plan's existing list, not replacing it. Only one filter
            // type is applied, and include wins because of the else-if.
            plan.BackupFilter.FilterType = FilterTypes.Include;

            string[] includeArray = IncludeFiltersOption.GetParameterArray();

            plan.BackupFilter.Filters.AddRange(includeArray);

            WriteLineFormat(StringTable.LoadString449(),
                       string.Join(StringTable.Text268(), includeArray));
        }
        else if (ExcludeFiltersOption.IsParameterSetted)
        {
            plan.BackupFilter.FilterType = FilterTypes.Exclude;

            string[] excludeArray = ExcludeFiltersOption.GetParameterArray();

            plan.BackupFilter.Filters.AddRange(excludeArray);

            WriteLineFormat(StringTable.LoadString450(),
                       string.Join(StringTable.Text268(), excludeArray));
        }
        if (ExcludeFoldersOption.IsParameterSetted)
        {
            // The folder exclusion list, unlike the filters, is cleared before the new entries are
            // added.
            plan.ExcludeFodlerList.Clear();
            plan.ExcludeFodlerList.AddRange(ExcludeFoldersOption.GetParameterArray());
            WriteLineFormat(StringTable.LoadString451(),
                       string.Join(StringTable.Text268(), ExcludeFoldersOption.GetParameterArray()));
        }
        if (DifferentialUploadOption.IsParameterSetted)
        {
            // Giving the differential upload option while it is not turned on sets the flag to
            // false and fails the whole read.
            if (!DifferentialUploadOption.IsTurnedOn)
            {
                plan.UseDifferentialUpload = false;
                ConsoleWriter.WriteError(StringTable.LoadString452());
                result = false;
            }
            else
            {
                plan.UseDifferentialUpload = DifferentialUploadOption.GetBoolParameter();
                WriteLineFormat(StringTable.LoadString453(),
                           DifferentialUploadOption.GetBoolParameter());
            }
        }
        if (IncludeSystemHiddenOption.IsParameterSetted && IncludeSystemHiddenOption.IsValidValue(true))
        {
            // The plan stores the negation of the option value, and the echo negates it back, so
            // the printed value matches what was given.
            plan.BackupFilter.IncludeSystemAndHidden = !IncludeSystemHiddenOption.GetBoolParameter();
            WriteLineFormat(StringTable.LoadString454(), !plan.BackupFilter.IncludeSystemAndHidden);
        }
        if (CompressFilesOption.IsParameterSetted)
        {
            plan.CompressionFilter.FilterType = default(FilterTypes);
        }
        if (ShareReadWriteOption.IsParameterSetted)
        {
            plan.UseShareReadWriteModeOnError = ShareReadWriteOption.GetBoolParameter();
            WriteLineFormat(StringTable.LoadString455(),
                       plan.UseShareReadWriteModeOnError.ToString());
        }
        if (EmptyFoldersOption.IsParameterSetted)
        {
            plan.BackupEmptyFolders = EmptyFoldersOption.GetBoolParameter();
            WriteLineFormat(StringTable.LoadString456(),
                       plan.BackupEmptyFolders.ToString());
        }
        if (!ProductSettings.GetInstance().IsMbs)
        {
            //Simple mode 
            if (SimpleModeOption.IsParameterSetted)
            {
                plan.IsSimple = SimpleModeOption.GetBoolParameter();
                WriteLineFormat(StringTable.LoadString457(),
                           plan.IsSimple.ToString());
            }

            if (CustomPathOption.IsParameterSetted)
            {
                // Setting a custom path forces simple mode on. An explicit simple-mode value of
                // false together with a custom path is reported as an error, but the plan stays
                // simple.
                plan.IsSimple = true;

                plan.CustomPath = CustomPathOption.GetParameter();

                WriteLineFormat(StringTable.LoadString458(), plan.CustomPath);

                if (SimpleModeOption.IsParameterSetted && !SimpleModeOption.GetBoolParameter())
                {
                    ConsoleWriter.WriteError(StringTable.LoadString459());
                    result = false;
                }
            }

            // Simple plans cannot take an encryption algorithm option; this check uses the plan's
            // final IsSimple value after both options above.
            if (plan.IsSimple && EncryptionAlgorithmOption.IsParameterSetted)
            {
                ConsoleWriter.WriteError(StringTable.LoadString460());
                result = false;
            }
        }

        if (FastNtfsScanOption.IsParameterSetted)
        {
            plan.UseFastNtfsScan = FastNtfsScanOption.GetBoolParameter();
            WriteLineFormat(StringTable.LoadString461(),
                       plan.UseFastNtfsScan.ToString());
        }

        if (AlwaysUseVssOption.IsParameterSetted)
        {
            plan.AlwaysUseVSS = AlwaysUseVssOption.GetBoolParameter();
            WriteLineFormat(StringTable.LoadString462(),
                       plan.AlwaysUseVSS.ToString());
        }

        if (BackupOnlyAfterOption.IsParameterSetted)
        {
            DateTime dt;

            // The date is parsed with the current culture and treated as local time, then stored
            // in UTC. For example, 10:00 local in a UTC+2 zone is stored as 08:00 UTC.
            if (DateTime.TryParse(BackupOnlyAfterOption.GetParameter(), CultureInfo.CurrentCulture, DateTimeStyles.AssumeLocal, out dt))
            {
                plan.BackupOnlyAfterUTC = dt.ToUniversalTime();
                WriteLineFormat(StringTable.LoadString463(),
                           dt);
            }
            else
            {
                // An unparsable date fails the read and prints help text, and the plan's
                // BackupOnlyAfterUTC keeps its earlier value.
                ConsoleWriter.WriteError(StringTable.LoadString464(), BackupOnlyAfterOption.GetParameter());
                result = false;
                WriteLine2(StringTable.LoadString399());
            }
        }

        if (IgnorePathErrorsOption.IsParameterSetted)
        {
            plan.UseIgnoreErrorsOnPathNotFound = IgnorePathErrorsOption.GetBoolParameter();
            WriteLineFormat(StringTable.LoadString465(),
                       plan.UseIgnoreErrorsOnPathNotFound.ToString());
        }
        // The NTFS and EFS values are copied without echoing; their validity was checked in
        // CheckMasterPassword.
        WriteLine2(StringTable.Text200());
        if (BackupNtfsPermissionsOption.IsParameterSetted)
        {
            plan.BackupNTFSPermissions = BackupNtfsPermissionsOption.GetBoolParameter();
        }

        if (BackupEfsAsIsOption.IsParameterSetted)
        {
            plan.BackupEfsFilesAsIs = BackupEfsAsIsOption.GetBoolParameter();
        }

        if (PasswordParameter.IsParameterSetted)
            plan.Tag = PasswordParameter.GetParameter();

        // The MBS access check runs last and its result is combined with the others, so it runs
        // even when an earlier option failed.
        result &= ValidateMbsAccess();
        return result;
    }

    /// <summary>
    /// Adding scheduling extra parameters 
    /// </summary>
    protected override void AddScheduleParameters()
    {
        base.AddScheduleParameters();

        // The ForceFull schedule joins the base schedule entries in scheduleParameters under its
        // own type key, for the base schedule handling to use.
        ScheduleDefinition forceFullSchedule = new ScheduleDefinition(TypeScheduleParameters.ForceFull, IsArchiveSupported);
        forceFullSchedule.CopyTo(((CommandBase)this).ParameterList());
        scheduleParameters.Add(forceFullSchedule.ParameterType, forceFullSchedule);
    }

    /// <summary>
    /// Returns true if neither simple mode nor custom path is set
    /// </summary>
    public override bool IsScheduleEnabled
    {
        get
        {
            // Scheduling is disabled as soon as either simple mode or a custom path is given. Null
            // fields, as under MBS, count as not given, so the result is then true.
            return (SimpleModeOption == null || !SimpleModeOption.IsParameterSetted)
                && (CustomPathOption == null || !CustomPathOption.IsParameterSetted);
        }
    }
}
