/*
 * Turns command-line options into the settings of a disk image backup plan: which volumes are
 * imaged, which disks or volumes are included or excluded, which folders are skipped, and the VSS,
 * block and bad-sector options. PrepareRun registers the options and OnPreRun adds usage samples;
 * CheckMasterPassword then enumerates the machine's disks into DiskInfoList and validates option
 * combinations and ranges. RunCommand loads the registered plan and calls Connection, which
 * applies InitializeCommonParameters and then ParameterList before the plan is subscribed.
 * DiskInfoList is assigned only in CheckMasterPassword and read by InitializeCommonParameters, so
 * the check has to run first. Several members hide base members with new, and the casts to
 * PlanPageBase, CommandBase and BackupPlanOptions reach the hidden base versions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using App.Strings;
using TorbeRo.Backup.DiskImage.data;
using TorbeRo.Backup.Engine;
using TorbeRo.Backup.Engine.Plan;

/// <summary>
/// Disk image backup command
/// </summary>
public class DiskImageBackupCommand : FileBackupCommand
{
    /// <summary>
    /// Name of the command line key
    /// </summary>
    protected CommandParameter AllVolumesOption;
    /// <summary>
    /// Name of the command line key
    /// </summary>
    protected CommandParameter SystemVolumesOption;
    /// <summary>
    /// Name of the command line key
    /// </summary>
    protected CommandParameter BootVolumesOption;
    /// <summary>
    /// Name of the command line key
    /// </summary>
    protected CommandParameter VolumeGuidsOption;
    /// <summary>
    /// Name of the command line key
    /// </summary>
    protected CommandParameter DisableVssOption;
    /// <summary>
    /// Name of the command line key
    /// </summary>
    protected CommandParameter SyntheticFullOption;
    /// <summary>
    /// Ignore bad sectors
    /// </summary>
    protected CommandParameter IgnoreBadSectorsOption;
    /// <summary>
    /// Use differential upload
    /// </summary>
    protected CommandParameter UseDifferentialUploadOption;
    /// <summary>
    /// Name of the command line key
    /// </summary>
    protected CommandParameter VssProviderOption;
    /// <summary>
    /// Name of the command line key
    /// </summary>
    protected CommandParameter PrefetchBlockCountOption;
    /// <summary>
    /// Name of the command line key
    /// </summary>
    protected CommandParameter BlockSizeOption;
    /// <summary>
    /// Name of the command line key
    /// </summary>
    protected CommandParameter ExcludeVolumesOption;
    /// <summary>
    /// Name of the command line key
    /// </summary>
    protected CommandParameter IncludedVolumeGuidsOption;
    /// <summary>
    /// Name of the command line key
    /// </summary>
    protected CommandParameter ExcludedVolumeGuidsOption;

    /// <summary>
    /// Loaded disk information
    /// </summary>
    protected List<DiskInfoCommunication> DiskInfoList;

    /// <summary>
    /// Available block sizes
    /// </summary>
    public readonly int[] BlockSizeOptions = new[] { 128, 256, 512, 1024 };

    /// <summary>
    /// Initializes a new instance of the <see cref="DiskImageBackupCommand"/> class.
    /// </summary>
    public DiskImageBackupCommand()
    {
        editMode = EditMode.Adding;
    }

    /// <summary>
    /// Gets the command line switch name
    /// </summary>
    /// <returns>Command line argument name.</returns>
    public override CommandParameter GetParameter()
    {
        return new CommandParameter(StringTable.LoadString496(), StringTable.LoadString497());
    }

    /// <summary>
    /// Gets the command help.
    /// </summary>
    protected override string GetCommandName
    {
        get
        {
            // The help text puts pathLabel between two string-table fragments and ends with a line
            // break.
            return StringTable.LoadString498() + Environment.NewLine + Environment.NewLine +
                   StringTable.LoadString499() + pathLabel + StringTable.LoadString471() + Environment.NewLine;
        }
    }

    /// <summary>
    /// Command to run 
    /// </summary>
    protected override void RunCommand()
    {
        // The statistic is recorded before the plan is loaded, so runs that later fail are counted
        // too.
        Statistics.Add(StatisticsFeature.Image_Backup);

        if (!GetRegisteredPlan<BackupDiskImagePlan>()) // Load the registered plan
        {
            Finish(false);
            return;
        }

        try
        {
            // Connection applies all options to the plan; a false result or any exception ends the
            // command with Finish(false), and the plan is then never subscribed.
            if (!Connection())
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

        // Reached only after the plan loaded and every option applied; the plan is subscribed
        // before its ID is set.
        PlanManager.Subscribe(plan);
        WriteLine2(StringTable.Text354());
        SetPlanId(plan.ID);
    }

    /// <summary>
    /// Current disk image plan
    /// </summary>
    protected new BackupDiskImagePlan GetDefaultAccount
    {
        // The cast throws InvalidCastException if plan holds another plan type; RunCommand loads
        // it through GetRegisteredPlan<BackupDiskImagePlan> first.
        get { return (BackupDiskImagePlan)plan; }
    }

    /// <summary>
    /// Parses the plan arguments.
    /// </summary>
    /// <returns>true if succeed.</returns>
    public new bool Connection()
    {
        bool bOk = true;
        BackupDiskImagePlan diskImagePlan = (BackupDiskImagePlan)plan;
        // ConnectionID comes from the Connection member of CommandBase, selected by the cast, not
        // from this Connection method.
        diskImagePlan.ConnectionID = ((CommandBase)this).Connection.ID;
        if (planNameField.Enabled)
            diskImagePlan.Name = planNameField.GetValue();

        // The single & does not short-circuit, so every step runs and can report its own errors
        // even after an earlier one returned false; the result is true only when all of them
        // return true. InitializeCommonParameters runs before ParameterList, so folder exclusions
        // are added to the DiskInfo array that the first call installs.
        bool result = bOk & base.ValidateMbsAccess() & WriteNewLine() & ValidateLogSending() &
                      InitializeCommonParameters() & ParameterList() & ApplySchedule() & GetOutputCount();

        // The tag is set whether or not the steps above succeeded.
        if (PasswordParameter.Enabled)
            diskImagePlan.Tag = PasswordParameter.GetValue();
        return result;
    }

    /// <summary>
    /// Adds the exclusion.
    /// </summary>
    /// <returns>Exclusion added</returns>
    protected new bool ParameterList()
    {
        // The base ParameterList call is evaluated first; when it returns true and ChainParameter
        // is enabled, folder exclusions are switched off and cleared from the plan's disks.
        // Otherwise, including when the base call returns false, an enabled FolderParameter
        // rebuilds the exclusions from scratch.
        if (((PlanPageBase)this).ParameterList() && ChainParameter.Enabled)
        {
            GetDefaultAccount.ExcludeEnabled = false;
            DiskInfoSorter.ClearExcludeFolders(GetDefaultAccount.DiskInfo);
        }
        // Add exclusion only
        else if (FolderParameter.Enabled)
        {
            DiskInfoSorter.ClearExcludeFolders(GetDefaultAccount.DiskInfo);
            // Matches "Volume{GUID}\" at the start of a mount point, after an optional "\\?\" or "?\"
            // prefix; the GUID group is optional,
            // so a match can still yield an empty GUID that TryParse rejects.
            var rexSearch = "(?<Mountpoint>^(?:\\\\\\\\\\?\\\\|\\?\\\\)?(Volume\\{(?<VolumeGuid>[\\da-fA-F]{8}-[\\da-fA-F]{4}-[\\da-fA-F]{4}-[\\da-fA-F]{4}-[\\da-fA-F]{12})?\\})\\\\)(.*)";
            // Paths are processed in sorted order, which fixes the order of the added rules; a
            // path whose volume is not found on any disk is skipped without a message.
            foreach (string path in FolderParameter.GetValues().OrderBy(v => v))
            {
                string prc_folder = PathHelper.GetMountPoint(path);
                // Find volume where exclude folder
                VolumeInfoCommunication volume = null;
                foreach (DiskInfoCommunication disk in GetDefaultAccount.DiskInfo)
                {
                    // Volume GUID paths are matched by identity through the regex; any other mount
                    // point is compared to MountPointsInfo ignoring case, so c:\ matches C:\.
                    if (prc_folder.StartsWith(@"\\?\Volume") || prc_folder.StartsWith(@"?\Volume"))// Exclude by volume GUID, get mount point
                    {
                        Match mathVolume = Regex.Match(prc_folder, rexSearch, RegexOptions.IgnoreCase);
                        if (mathVolume.Success)
                        {
                            Guid volumeguid;
                            string value = mathVolume.Groups["VolumeGuid"].Value;
                            if (Guid.TryParse(value, out volumeguid))
                            {
                                volume =
                                    disk.Volumes.FirstOrDefault(v => v.WindowsVolumeIdentity.Equals(volumeguid));
                            }
                        }
                    }
                    else
                    {
                        volume =
                            disk.Volumes.FirstOrDefault(
                                v => v.MountPointsInfo.Equals(prc_folder, StringComparison.OrdinalIgnoreCase));
                    }

                    // The first disk holding a matching volume wins and the search stops there.
                    if (volume != null)
                    {
                        break;
                    }
                }

                if (volume != null)
                {
                    // A disabled volume only produces a warning; no rule is added and the
                    // exclusion flag is not set by it.
                    if (!volume.Enabled)
                    {
                        ConsoleWriter.WriteWarning(StringTable.LoadString504(), volume.MountPointsInfo);
                    }
                    else
                    {
                        // ExcludeRules is an array, so it is copied to a list, extended and
                        // written back. The rule folder is the path after the mount point with one
                        // leading separator: for D:\Data\Temp on mount point D:\ with separator \,
                        // Substring(3) gives Data\Temp and the folder becomes \Data\Temp. Mask is
                        // empty and the rule is recursive.
                        List<FileExcludeRule> excludeRules = volume.BackupOptions.ExcludeRules.ToList();
                        excludeRules.Add(new FileExcludeRule()
                                             {
                                                 Folder = PathHelper.DirectorySeparatorChar.ToString() + path.Substring(prc_folder.Length).TrimStart(PathHelper.DirectorySeparatorChar),
                                                 Mask = "",
                                                 Recursive = true,
                                                 DeleteFolder = true
                                             });
                        // If add at least one folder from at least one volume set flag that file exclusion is enabled
                        if (!GetDefaultAccount.ExcludeEnabled)
                            GetDefaultAccount.ExcludeEnabled = true;
                        volume.BackupOptions.ExcludeRules = excludeRules.ToArray();
                        WriteLineFormat(StringTable.LoadString451(), path);
                    }
                }
            }
        }
        // Always true, so this step never fails the & chain in Connection.
        return true;
    }

    /// <summary>
    /// Gets the selected disk information.
    /// </summary>
    /// <returns>true if succeed.</returns>
    protected new bool InitializeCommonParameters()
    {
        // Target volumes
        if (((PlanPageBase)this).Connection())
        {
            // When the base Connection check is true the selection starts from None, before the
            // option chain below picks a mode.
            GetDefaultAccount.BackupVolumes = BackupDiskImagePlan.BackupTargetVolumes.None;
        }
        // All volumes
        if (AllVolumesOption.Enabled)
        {
            // Volume options are checked in a fixed priority: all volumes, then system volumes,
            // then boot volumes (only for archive plans), then explicit GUIDs; only the first
            // enabled one is applied.
            GetDefaultAccount.BackupVolumes = BackupDiskImagePlan.BackupTargetVolumes.AllVolumes;
            DiskInfoSorter.SelectAllVolumes(DiskInfoList);
        }
        // System volumes
        else if (SystemVolumesOption.Enabled)
        {
            GetDefaultAccount.BackupVolumes = BackupDiskImagePlan.BackupTargetVolumes.SystemVolumes;
            DiskInfoSorter.SelectSystemVolumes(DiskInfoList);
        }
        // Select one disk with system volumes 
        else if (IsArchivePlan() && BootVolumesOption.Enabled)
        {
            GetDefaultAccount.BackupVolumes = BackupDiskImagePlan.BackupTargetVolumes.SelectedVolumesSingleDisk;
            DiskInfoSorter.SelectSystemVolumesWithFirstDisk(DiskInfoList);
        }
        else if (VolumeGuidsOption.Enabled) // Custom volumes
        {
            bool unselectPrevVolumes = true;
            // When the plan already uses selected volumes, the old selection is cleared in both
            // the plan and the enumerated info, and SelectVolumes is told to unselect previous
            // volumes only when the base Connection check is false.
            if (GetDefaultAccount.BackupVolumes == BackupDiskImagePlan.BackupTargetVolumes.SelectedVolumes)
            {
                DiskInfoSorter.UnselectAllVolumes(GetDefaultAccount.DiskInfo, DiskInfoList);
                unselectPrevVolumes = !((PlanPageBase)this).Connection();
            }
            GetDefaultAccount.BackupVolumes = BackupDiskImagePlan.BackupTargetVolumes.SelectedVolumes;
            // Guid.Parse runs lazily; if SelectVolumes enumerates the sequence, a malformed value
            // throws FormatException there, which RunCommand catches and reports.
            IEnumerable<Guid> selectedVolumes = VolumeGuidsOption.GetValues().Select(Guid.Parse);
            DiskInfoSorter.SelectVolumes(DiskInfoList, selectedVolumes, unselectPrevVolumes);
        }
        else
        {
            // With no volume option, the enumerated disks are unselected and then combined with
            // the plan's stored DiskInfo through DiskInfoSorter.Union.
            DiskInfoSorter.UnselectAllVolumes(GetDefaultAccount.DiskInfo, DiskInfoList);
            DiskInfoSorter.Union(GetDefaultAccount.DiskInfo, DiskInfoList);
        }

        // Replace plan disk info with loaded and selected
        GetDefaultAccount.DiskInfo = DiskInfoList.Select(v => (DiskInfoCommunication)v.Clone()).ToArray();
        // excluded disk and volume
        if (ExcludeVolumesOption.Enabled)
        {
            // ExcludeVolumesOption takes precedence over the GUID lists, which are only applied
            // when it is off; CheckMasterPassword refuses to combine them. Excluded GUIDs are
            // processed before included ones, and any missing GUID fails the whole call.
            if (!DiskInfoSorter.SelectDisks(GetDefaultAccount.DiskInfo, ExcludeVolumesOption.GetBool())) return false;
        }
        else
        {
            if (ExcludedVolumeGuidsOption.Enabled && !SelectDisk(ExcludedVolumeGuidsOption.GetValues(), false)) return false;
            if (IncludedVolumeGuidsOption.Enabled && !SelectDisk(IncludedVolumeGuidsOption.GetValues(), true)) return false;
        }

        if (DisableVssOption.Enabled) GetDefaultAccount.DisableVSS = DisableVssOption.GetBool();
        if (SyntheticFullOption.Enabled) GetDefaultAccount.SyntheticFull = SyntheticFullOption.GetBool();
        // True stores BackupDiskImagePlan.GUID_DirectAccessVSS; false stores Guid.Empty.
        if (VssProviderOption.Enabled) GetDefaultAccount.VSSProviderID = VssProviderOption.GetBool() ?
            BackupDiskImagePlan.GUID_DirectAccessVSS : Guid.Empty;
        if (PrefetchBlockCountOption.Enabled) GetDefaultAccount.PrefetchBlockCount = PrefetchBlockCountOption.GetInt();
        // Only this option is tested with HasValue rather than Enabled; the value is multiplied by
        // 1024, so 256 becomes 262144.
        if (BlockSizeOption.HasValue) GetDefaultAccount.BlockSize = BlockSizeOption.GetInt() * 1024;
        if (IgnoreBadSectorsOption.Enabled) GetDefaultAccount.IgnoreBadSectors = IgnoreBadSectorsOption.GetBool();
        if (UseDifferentialUploadOption.Enabled) GetDefaultAccount.UseDifferentialUpload = UseDifferentialUploadOption.GetBool();
        return true;
    }

    /// <summary>
    /// Selects the disk.
    /// </summary>
    /// <param name="strGuids">The GUIDS.</param>
    /// <param name="byVolumeGuid">if set to <c>true</c> [by volume GUID].</param>
    /// <returns>result</returns>
    private bool SelectDisk(List<string> strGuids, bool byVolumeGuid)
    {
        // Returns true only when every GUID was found; each missing one gets its own warning, with
        // a label chosen by byVolumeGuid.
        IEnumerable<Guid> selectedVolumes = strGuids.Select(Guid.Parse);
        List<Guid> notFoundVolumes;
        DiskInfoSorter.SelectDisk(GetDefaultAccount.DiskInfo, byVolumeGuid, selectedVolumes, out notFoundVolumes);
        foreach (Guid notFoundVolume in notFoundVolumes)
        {
            ConsoleWriter.WriteWarning(StringTable.LoadString506(),
                byVolumeGuid ? StringTable.LoadString508() : StringTable.LoadString507(), notFoundVolume.ToString());
        }
        return !notFoundVolumes.Any();
    }

    /// <summary>
    /// Initializes the command line arguments.
    /// </summary>
    protected override void PrepareRun()
    {
        // Notifications are disabled for this command, and base.ParameterList runs before any disk
        // image option is added.
        notificationsEnabled = false;
        base.ParameterList();

        AllVolumesOption = new CommandParameter(StringTable.LoadString414(), StringTable.LoadString509(), true);
        AllVolumesOption.Validation.Add(StringTable.LoadString510());
        ((CommandBase)this).ParameterList().Add(AllVolumesOption);

        SystemVolumesOption = new CommandParameter(StringTable.LoadString511(), StringTable.LoadString512(), true);
        SystemVolumesOption.Validation.Add(StringTable.LoadString513());
        ((CommandBase)this).ParameterList().Add(SystemVolumesOption);

        BootVolumesOption = new CommandParameter(StringTable.LoadString408(), StringTable.LoadString514(), true);
        BootVolumesOption.Validation.Add(StringTable.LoadString515());
        // The boot volumes option is always created, but it is registered, annotated and put in
        // DeferredOptions only when archives are supported; Dictionary.Add throws if an option of
        // the same name is already deferred.
        if (IsArchiveSupported())
        {
            ((CommandBase)this).ParameterList().Add(BootVolumesOption);
            BootVolumesOption.SetNote(StringTable.LoadString516());
            if (DeferredOptions == null)
            {
                DeferredOptions = new Dictionary<string, CommandParameter>();
            }
            DeferredOptions.Add(BootVolumesOption.Name, BootVolumesOption);
        }

        VolumeGuidsOption = new CommandParameter(StringTable.LoadString485(), StringTable.LoadString517());
        VolumeGuidsOption.Validation.Add(StringTable.LoadString518());
        ((CommandBase)this).ParameterList().Add(VolumeGuidsOption);

        ExcludeVolumesOption = new CommandParameter(StringTable.LoadString519(), StringTable.LoadString520(), StringTable.Text109());
        ((CommandBase)this).ParameterList().Add(ExcludeVolumesOption);

        IncludedVolumeGuidsOption = new CommandParameter(StringTable.LoadString521(), StringTable.LoadString522());
        IncludedVolumeGuidsOption.AllowList(true);
        // The sample text embeds three newly generated GUIDs, so it differs on every run.
        IncludedVolumeGuidsOption.SetSample(string.Format(StringTable.LoadString523(), Guid.NewGuid(), Guid.NewGuid(), Guid.NewGuid()));
        ((CommandBase)this).ParameterList().Add(IncludedVolumeGuidsOption);

        ExcludedVolumeGuidsOption = new CommandParameter(StringTable.LoadString524(), StringTable.LoadString525());
        ExcludedVolumeGuidsOption.AllowList(true);
        ExcludedVolumeGuidsOption.SetSample(string.Format(StringTable.LoadString526(), Guid.NewGuid(), Guid.NewGuid(), Guid.NewGuid()));
        ((CommandBase)this).ParameterList().Add(ExcludedVolumeGuidsOption);

        DisableVssOption = new CommandParameter(StringTable.LoadString527(), StringTable.LoadString528(), StringTable.Text109());
        ((CommandBase)this).ParameterList().Add(DisableVssOption);

        SyntheticFullOption = new CommandParameter(StringTable.LoadString529(), StringTable.LoadString530(), StringTable.LoadString395());
        ((CommandBase)this).ParameterList().Add(SyntheticFullOption);

        IgnoreBadSectorsOption = new CommandParameter(StringTable.LoadString531(), StringTable.LoadString532(), StringTable.LoadString395());
        ((CommandBase)this).ParameterList().Add(IgnoreBadSectorsOption);

        UseDifferentialUploadOption = new CommandParameter(StringTable.LoadString396(), StringTable.LoadString397(), StringTable.Text109());
        ((CommandBase)this).ParameterList().Add(UseDifferentialUploadOption);

        VssProviderOption = new CommandParameter(StringTable.LoadString533(), StringTable.LoadString534(), StringTable.Text109());
        ((CommandBase)this).ParameterList().Add(VssProviderOption);

        PrefetchBlockCountOption = new CommandParameter(StringTable.LoadString535(), StringTable.LoadString536());
        ((CommandBase)this).ParameterList().Add(PrefetchBlockCountOption);

        ((CommandBase)this).InitializeCommonParameters();

        // Builds the text of allowed block sizes from BlockSizeOptions, putting the separator
        // string before every entry but the first, so 128, 256, 512 and 1024 end up with three
        // separators between them.
        string blockSizes = string.Empty;
        bool first = true;
        foreach (int blockSize in BlockSizeOptions)
        {
            if (first)
            {
                first = false;
            }
            else
            {
                blockSizes += StringTable.Text307();
            }
            blockSizes += blockSize.ToString(StringTable.LoadString537());
        }
        BlockSizeOption = new CommandParameter(StringTable.LoadString538(), StringTable.LoadString539(), blockSizes);
        ((CommandBase)this).ParameterList().Add(BlockSizeOption);

        base.GetDefaultAccount();
        AddScheduleParameters();
        base.PrepareRun();
        ((BackupPlanOptions)this).GetDefaultAccount();
    }

    /// <summary>
    /// Adds the command samples.
    /// </summary>
    protected override void OnPreRun()
    {
        // Only the time of day matters: 21:30 is rendered with the current culture's short time
        // pattern and then rewritten by the regex before it goes into the first two samples.
        DateTime sampleTime = new DateTime(1, 1, 1, 21, 30, 0);
        string time = sampleTime.ToShortTimeString();
        time = Regex.Replace(time, StringTable.LoadString540(), StringTable.Text200());

        string sample = StringTable.LoadString541() + time + StringTable.LoadString542();
        string description = StringTable.LoadString543() + time;
        ((CommandBase)this).ParameterList().Samples.Add(new AuthOption(sample, description));

        sample = StringTable.LoadString544() + time + StringTable.LoadString545();
        description = StringTable.LoadString546() + time + StringTable.LoadString547();
        ((CommandBase)this).ParameterList().Samples.Add(new AuthOption(sample, description));

        sample = StringTable.LoadString548();
        description = StringTable.LoadString549();
        ((CommandBase)this).ParameterList().Samples.Add(new AuthOption(sample, description));

        sample = StringTable.LoadString550();
        description = StringTable.LoadString551();
        ((CommandBase)this).ParameterList().Samples.Add(new AuthOption(sample, description));
    }

    /// <summary>
    /// Tests the arguments.
    /// </summary>
    /// <returns>true if succeed.</returns>
    protected override bool CheckMasterPassword()
    {
        // Creating the enumerator can throw; its message is shown and the check fails before
        // anything else is validated.
        DiskEnumerator diskEnumerator = null;
        try
        {
            diskEnumerator = new DiskEnumerator();
        }
        catch (Exception ex)
        {
            ConsoleWriter.WriteError(ex.Message);
            return false;
        }
        // The enumerated disks are cloned into DiskInfoList, which InitializeCommonParameters
        // later selects from and copies into the plan.
        DiskInfoList = diskEnumerator.GetDisks(null).Select(v => (DiskInfoCommunication)v.Clone()).ToList();

        if (!base.CheckMasterPassword())
        {
            return false;
        }
        if (!((PlanPageBase)this).InitializeCommonParameters())
        {
            return false;
        }
        if (!base.IsAdministrator())
        {
            return false;
        }

        // Under the base Connection check, a plan ID and a volume option cannot be combined, one
        // of them is required, and the volume selection is checked only when no plan ID is given.
        if (((PlanPageBase)this).Connection())
        {
            if (planIdField.Enabled && ModeParameter)
            {
                ConsoleWriter.WriteError(StringTable.LoadString552());
                return false;
            }
            if (!ModeParameter && !planIdField.Enabled)
            {
                ConsoleWriter.WriteError(StringTable.LoadString553());
                return false;
            }
            if (!planIdField.Enabled && !CheckVolumeSelection())
            {
                return false;
            }
        }

        if (ExcludeVolumesOption.Enabled)
        {
            // The error names the included list when it is enabled, otherwise the excluded list.
            if (IncludedVolumeGuidsOption.Enabled || ExcludedVolumeGuidsOption.Enabled)
            {
                ConsoleWriter.WriteError(StringTable.LoadString554(), ExcludeVolumesOption.Name,
                    IncludedVolumeGuidsOption.Enabled ? IncludedVolumeGuidsOption.Name : ExcludedVolumeGuidsOption.Name);
                return false;
            }
        }

        if (ExcludeVolumesOption.Enabled || ExcludedVolumeGuidsOption.Enabled || IncludedVolumeGuidsOption.Enabled)
        {
            // Any disk or volume include/exclude option requires DiskInfoSorter.CanSelectDisks to
            // accept the enumerated disks; otherwise a warning is written and the check fails.
            if (!DiskInfoSorter.CanSelectDisks(DiskInfoList))
            {
                ConsoleWriter.WriteWarning(StringTable.LoadString555());
                return false;
            }
        }

        if (PrefetchBlockCountOption.Enabled)
        {
            if (!PrefetchBlockCountOption.Validate(true))
            {
                return false;
            }
            int blockCount = PrefetchBlockCountOption.GetInt();
            // The range is inclusive: 0 and 100 pass, -1 and 101 fail.
            if (blockCount < 0 || blockCount > 100)
            {
                ConsoleWriter.WriteError(StringTable.LoadString556());
                return false;
            }
        }

        if (BlockSizeOption.Enabled)
        {
            if (!BlockSizeOption.Validate(true))
            {
                return false;
            }
            int blockSize = BlockSizeOption.GetInt();
            // The value must equal one of BlockSizeOptions exactly, so 256 passes and 300 fails.
            if (!BlockSizeOptions.Contains(blockSize))
            {
                ConsoleWriter.WriteError(StringTable.LoadString557());
                return false;
            }
        }

        // Each boolean option, when given, must hold a value IsValidBool accepts; the first
        // invalid one ends the check with its own message.
        if (IgnoreBadSectorsOption.Enabled && !IgnoreBadSectorsOption.IsValidBool())
        {
            ConsoleWriter.WriteError(StringTable.LoadString558());
            return false;
        }

        if (UseDifferentialUploadOption.Enabled && !UseDifferentialUploadOption.IsValidBool())
        {
            ConsoleWriter.WriteError(StringTable.LoadString559());
            return false;
        }

        if (DisableVssOption.Enabled && !DisableVssOption.IsValidBool())
        {
            ConsoleWriter.WriteError(StringTable.LoadString560());
            return false;
        }

        if (SyntheticFullOption.Enabled && !SyntheticFullOption.IsValidBool())
        {
            ConsoleWriter.WriteError(StringTable.LoadString561());
            return false;
        }

        if (VssProviderOption.Enabled && !VssProviderOption.IsValidBool())
        {
            ConsoleWriter.WriteError(StringTable.LoadString562());
            return false;
        }
        // After all local checks, the result comes from FileBackupCommand's Connection.
        return base.Connection();
    }

    /// <summary>
    /// Checks the volumes selection.
    /// </summary>
    /// <returns>Result</returns>
    private bool CheckVolumeSelection()
    {
        bool bOk = true;

        // && binds tighter than ||, so this rejects either all four volume options together or
        // system volumes together with GUIDs; for example all volumes plus GUIDs passes this
        // branch and goes on to the GUID checks.
        if (IsModeSet || SystemVolumesOption.Enabled && VolumeGuidsOption.Enabled)
        {
            StringBuilder options = new StringBuilder();
            options.AppendFormat(StringTable.LoadString563(), AllVolumesOption.Name, SystemVolumesOption.Name);
            if (IsArchivePlan())
            {
                options.AppendFormat(StringTable.LoadString564(), BootVolumesOption.Name);
            }
            options.AppendFormat(StringTable.LoadString565(), VolumeGuidsOption.Name);
            ConsoleWriter.WriteError(StringTable.LoadString566(), options.ToString());
            bOk = false;
        }
        else if (VolumeGuidsOption.Enabled)
        {
            // An enabled GUID option with no values is an error.
            if (VolumeGuidsOption.GetValues().Count == 0)
            {
                ConsoleWriter.WriteError(StringTable.LoadString567());
                bOk = false;
            }
            else
            {
                foreach (string value in VolumeGuidsOption.GetValues())
                {
                    Guid volumeGuid;
                    // Each value must parse, exist on one of the enumerated disks and be
                    // supported; the first failure writes its error and stops the loop.
                    if (!Guid.TryParse(value, out volumeGuid))
                    {
                        ConsoleWriter.WriteError(StringTable.LoadString568() + value);
                        bOk = false;
                        break;
                    }

                    VolumeInfoCommunication volume = null;
                    foreach (DiskInfoCommunication disk in DiskInfoList)
                    {
                        // SingleOrDefault throws InvalidOperationException if one disk lists the
                        // same identity on two volumes; an unsupported match fails at once without
                        // searching further disks.
                        volume = disk.Volumes.SingleOrDefault(v => v.WindowsVolumeIdentity == volumeGuid);
                        if (volume != null)
                        {
                            if (volume.Supported)
                            {
                                break;
                            }
                            ConsoleWriter.WriteError(StringTable.LoadString569() + volumeGuid.ToString() + StringTable.LoadString570());
                            bOk = false;
                            break;
                        }
                    }

                    // A null here means no disk held the GUID, since the loop over disks only
                    // leaves a non-null volume by break.
                    if (volume == null)
                    {
                        ConsoleWriter.WriteError(StringTable.LoadString571() + volumeGuid.ToString());
                        bOk = false;
                        break;
                    }

                    if (!bOk)
                    {
                        break;
                    }
                }
            }
        }
        return bOk;
    }

    /// <summary>
    /// Whether any volume selection is specified
    /// </summary>
    protected new bool ModeParameter
    {
        // True when any of the four volume options is given, with the boot option decided by
        // ValidateMbsAccess below.
        get { return AllVolumesOption.Enabled || SystemVolumesOption.Enabled || ValidateMbsAccess || VolumeGuidsOption.Enabled; }
    }

    /// <summary>
    /// Whether all volume selections are specified
    /// </summary>
    protected new bool IsModeSet
    {
        // True only when all four volume options are given together.
        get { return AllVolumesOption.Enabled && SystemVolumesOption.Enabled && ValidateMbsAccess && VolumeGuidsOption.Enabled; }
    }

    /// <summary>
    /// Whether boot volumes are selected
    /// </summary>
    protected new bool ValidateMbsAccess
    {
        // The boot volumes option counts only when the plan is an archive plan.
        get { return IsArchivePlan() && BootVolumesOption.Enabled; }
    }
}
