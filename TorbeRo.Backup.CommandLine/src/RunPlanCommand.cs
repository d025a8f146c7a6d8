/*
 * Finds one saved plan by GUID or by name and reports it on the console, either as serialized JSON
 * or as a readable summary of its settings. PrepareRun registers the name and id parameters, and
 * CheckMasterPassword rejects a call that sets neither. RunCommand then looks the plan up through
 * PlanManager, checks its signature and hands it to the Summary overload that matches its runtime
 * type. Each overload prints a header, its type-specific settings, the schedule and the pre/post
 * actions through shared helpers. RunCommand then ends with the notification settings. All text
 * goes through WriteLine2, WriteLineFormat and WriteNewLine, with format strings taken from
 * StringTable.
 */
using System;
using System.Linq;
using App.Strings;
using TorbeRo.Base.Schedule;
using TorbeRo.Backup.CommandLine.Output;
using TorbeRo.Backup.DiskImage.data;
using TorbeRo.Backup.Engine;
using TorbeRo.Backup.Engine.Cloud.Connection;
using TorbeRo.Backup.Engine.Plan;
using TorbeRo.Backup.Engine.Plan.Exchange;
using TorbeRo.Backup.Engine.Plan.VM;
using TorbeRo.Backup.Engine.Utils;
using TorbeRo.Backup.Engine.WindowsServer;

/// <summary>
/// Command driven through the CommandBase hooks overridden here: GetParameter supplies usage,
/// PrepareRun builds the parameter list, CheckMasterPassword guards the input, and RunCommand
/// produces the report.
/// </summary>
public class RunPlanCommand : CommandBase
{
    /// <summary>
    /// Created in PrepareRun and null before it, so CheckMasterPassword and RunCommand depend on
    /// PrepareRun having run first.
    /// </summary>
    private CommandParameter planNameParam;
    /// <summary>
    /// Plan GUID parameter. When it is set, it takes precedence over the name, both in the lookup
    /// and in every error message that echoes the requested plan.
    /// </summary>
    private CommandParameter planIdParam;

    public override CommandParameter GetParameter()
    {
        // Usage lists the name and id forms, with the output-type option added as an optional
        // parameter.
        var rez = new CommandParameter(StringTable.PlanNameUsage(), StringTable.PlanIdUsage());
        rez.OptionalParameters().Add(StringTable.OutputTypeUsage());
        return rez;
    }

    protected override void PrepareRun()
    {
        planNameParam = new CommandParameter(StringTable.Text125(), StringTable.PlanNameDescription());
        // The name and id parameters are both kept in fields, because later hooks read IsSet and
        // Value from them directly.
        ParameterList().AddParameter(planNameParam);
        planIdParam = new CommandParameter(StringTable.Text127(), StringTable.PlanIdDescription());
        ParameterList().AddParameter(planIdParam);
        InitializeCommonParameters();

        // Neither parameter is required on its own here; the rule that at least one must be given
        // is enforced in CheckMasterPassword.
        ParameterList().SetValidation(false);
        base.PrepareRun();
    }

    protected override bool CheckMasterPassword()
    {
        // With neither name nor id given, the command prints the empty-parameters error, calls
        // Finish(false) and returns false without calling the base check, so no password step
        // follows.
        if (!planNameParam.IsSet() && !planIdParam.IsSet())
        {
            ConsoleWriter.Error(StringTable.EmptyParamsMessage(), new string[0]);
            Finish(false);
            return false;
        }
        return base.CheckMasterPassword();
    }

    protected override string GetCommandName()
    {
        // Help text is two strings separated by a blank line, with a trailing newline.
        return StringTable.BackupSettings() + Environment.NewLine + Environment.NewLine
            + StringTable.CommandExample() + Environment.NewLine;
    }

    protected override void RunCommand()
    {
        // The proxy settings are applied before plans are loaded and before the summaries look up
        // any connections.
        EngineSettings.Instance.Proxer.ApplyProxy();

        Guid? guid = null;
        if (planIdParam.IsSet())
        {
            // new Guid throws FormatException for text that is not a valid GUID. Nothing here
            // catches it, so a malformed id ends RunCommand with that exception.
            guid = new Guid(planIdParam.Value());
        }

        BasePlan plan = null;

        // Linear search in which the first match wins. When a GUID is given, only IDs are compared
        // and the name is ignored, even if it was also passed and names a different plan.
        foreach (BasePlan bPlan in PlanManager.GetPlans())
        {
            if (guid != null)
            {
                if (!bPlan.ID.Equals(guid))
                    continue;

                plan = bPlan;
                break;
            }
            else
            {
                // The name comparison ignores case using the invariant culture, so "Daily" matches
                // "DAILY". If two plans share a name, the one that comes first in GetPlans order
                // is reported.
                if (bPlan.Name.Equals(planNameParam.Value(), StringComparison.InvariantCultureIgnoreCase))
                {
                    plan = bPlan;
                    break;
                }
            }
        }

        // A missing plan is reported as a JSON error object in JSON mode and as a console error
        // otherwise. Both show the id if it was set, else the name.
        if (plan == null)
        {
            if (OutputSettings.JsonExport)
            {
                string result = OutputSerializer<JsonOutputError>.GetString(new JsonOutputError(String.Format(StringTable.PlanNotFound(), planIdParam.IsSet() ? planIdParam.Value() : planNameParam.Value())), OutputSettings.JsonExportType);
                // The content type is written before the body, for both the error case here and
                // the plan export below.
                CommandOutput.ToOutputContentType(OutputSettings.JsonExportType, OutputType.StdOut);
                CommandOutput.ToOutput(result, OutputSettings.JsonExportType, OutputType.StdOut);
            }
            else
            {
                ConsoleWriter.Error(StringTable.PlanNotFound(), new string[] { planIdParam.IsSet() ? planIdParam.Value() : planNameParam.Value() });
            }
            return;
        }
        // A plan whose signature is not valid gets only its signature status, as a console error,
        // even when JSON output was requested. No details or notifications follow.
        if (plan.IsSignatureValid == false)
        {
            ConsoleWriter.Error(PlanSignatureMessages.GetSignatureStatus(plan), new string[0]);
            return;
        }

        // JSON export serializes the whole plan and returns early, skipping the text summary and
        // the notification block. The runtime type name is passed so the serializer is given the
        // concrete plan type rather than BasePlan.
        if (OutputSettings.JsonExport)
        {
            var type = plan.GetType().Name;
            var result = OutputSerializer<BasePlan>.Serialize(plan, type, OutputSettings.JsonExportType);
            CommandOutput.ToOutputContentType(OutputSettings.JsonExportType, OutputType.StdOut);
            CommandOutput.ToOutput(result, OutputSettings.JsonExportType, OutputType.StdOut);
            return;
        }

        // The is tests also match derived types, and they are tried top down. If a listed type
        // derives from another listed type, the earlier branch decides the report. Each cast fixes
        // the static type, which picks the Summary overload at compile time.
        if (plan is Plan)
        {
            Summary(plan as Plan);
        }
        else if (plan is BackupDatabasePlan)
        {
            Summary(plan as BackupDatabasePlan);
        }
        else if (plan is BackupDiskImagePlan)
        {
            Summary(plan as BackupDiskImagePlan);
        }
        else if (plan is BackupExchangePlan)
        {
            Summary(plan as BackupExchangePlan);
        }
        else if (plan is BackupPostgreSQLPlan)
        {
            Summary(plan as BackupPostgreSQLPlan);
        }
        else if (plan is BackupSystemImagePlan)
        {
            Summary(plan as BackupSystemImagePlan);
        }
        else if (plan is BackupVirtualMachinesESXiPlan)
        {
            Summary(plan as BackupVirtualMachinesESXiPlan);
        }
        else if (plan is BackupVirtualMachinesHyperVPlan)
        {
            Summary(plan as BackupVirtualMachinesHyperVPlan);
        }
        else if (plan is RestoreDiskImagePlan)
        {
            Summary(plan as RestoreDiskImagePlan);
        }
        else if (plan is RestorePlan)
        {
            Summary(plan as RestorePlan);
        }
        else if (plan is RestoreDatabaseFilesPlan)
        {
            Summary(plan as RestoreDatabaseFilesPlan);
        }
        else if (plan is RestoreDatabasePlan)
        {
            Summary(plan as RestoreDatabasePlan);
        }
        else if (plan is RestoreAzureVmPlan)
        {
            Summary(plan as RestoreAzureVmPlan);
        }
        else if (plan is VmFileLevelRestorePlan)
        {
            Summary(plan as VmFileLevelRestorePlan);
        }
        else if (plan is ConsistencyCheckPlan)
        {
            Summary(plan as ConsistencyCheckPlan);
        }
        else
        {
            // Plan types not listed above get the unsupported-type error, which echoes the id or
            // name, and return before the notification block.
            ConsoleWriter.Error(StringTable.PlanTypeNotSupported(), new string[] { planIdParam.IsSet() ? planIdParam.Value() : planNameParam.Value() });
            return;
        }

        // Reached after any type-specific summary returns normally, including the Plan and
        // BackupDatabasePlan overloads that swallow their own exceptions. It is not reached when
        // an exception escapes an overload.
        SummaryNotifications(plan);
    }

    /// <summary>
    /// Prints two independent blocks, one for the plan's Notification settings and one for the
    /// Windows event log. A null settings object in either block prints a single "off" line for
    /// that block.
    /// </summary>
    private void SummaryNotifications(BasePlan plan)
    {
        if (plan.Notification == null)
        {
            WriteLine2(StringTable.NotificationIsOff());
        }
        else
        {
            WriteLine2(StringTable.Notification());

            WriteLineFormat(StringTable.SendNotification(), new object[] { plan.Notification.SendNotification ? StringTable.Yes() : StringTable.No() });
            // The failure-only, report and subject lines appear only when SendNotification is
            // true. Otherwise the block ends after the yes/no line.
            if (plan.Notification.SendNotification)
            {
                WriteLineFormat(StringTable.OnlyOnFailure(), new object[] { plan.Notification.OnlyOnFailure ? StringTable.Yes() : StringTable.No() });
                WriteLineFormat(StringTable.GenerateReport(), new object[] { plan.Notification.GenerateReport ? StringTable.Yes() : StringTable.No() });

                WriteLineFormat(StringTable.SubjectString(), new object[] { plan.Notification.SubjectString });
            }
        }

        if (plan.WindowsEventLogNotification == null)
        {
            WriteLine2(StringTable.WindowsEventLogNotificationOff());
        }
        else
        {
            WriteLine2(StringTable.WindowsEventLogNotification());

            WriteLineFormat(StringTable.EventLogSendNotification(), new object[] { plan.WindowsEventLogNotification.SendNotification ? StringTable.Yes() : StringTable.No() });
            // The event log block has no report or subject settings; only the failure-only flag
            // follows, and only when sending is on.
            if (plan.WindowsEventLogNotification.SendNotification)
            {
                WriteLineFormat(StringTable.OnlyOnFailure(), new object[] { plan.WindowsEventLogNotification.OnlyOnFailure ? StringTable.Yes() : StringTable.No() });
            }
        }
    }

    /// <summary>
    /// Consistency-check plans have no restore or backup settings, so only the header, the schedule
    /// and the actions are printed.
    /// </summary>
    private void Summary(ConsistencyCheckPlan plan)
    {
        SummaryHeader(plan as BasePlan);
        // Summary(ScheduleSettings) prints nothing for a disabled schedule, so in that case this
        // yes/no line is the only schedule output.
        WriteLineFormat(StringTable.ConsistencyScheduleEnabled(), new object[] { plan.Schedule.Enabled ? StringTable.YesValue() : StringTable.NoValue() });
        Summary(plan.Schedule);
        SummaryActions(plan);
    }

    private void Summary(VmFileLevelRestorePlan plan)
    {
        // File-level restore from a VM snapshot: common restore lines first, then overwrite
        // options, destination and the host, VM and snapshot the files come from.
        SummaryHeader(plan as BasePlan);
        Summary(plan as BaseRestorePlan);
        WriteLineFormat(StringTable.OverwriteExisting(), new object[] { plan.OverwriteExisting ? StringTable.YesValue() : StringTable.NoValue() });
        // OnlyNewFiles is shown only when overwriting is on; otherwise the overwrite line stands
        // alone.
        if (plan.OverwriteExisting)
        {
            WriteLineFormat(StringTable.OnlyNewFiles(), new object[] { plan.OnlyNewFiles ? StringTable.YesValue() : StringTable.NoValue() });
        }
        WriteLineFormat(StringTable.Destination(), new object[] { plan.Destination });
        WriteNewLine();
        WriteLineFormat(StringTable.HostName(), new object[] { plan.HostName });
        WriteLineFormat(StringTable.VmName(), new object[] { plan.VmName });
        WriteLineFormat(StringTable.SnapshotName(), new object[] { plan.SnaphotName });
        // The items block is skipped entirely when the list is null or empty, so no empty heading
        // appears.
        if (plan.Items != null && plan.Items.Count > 0)
        {
            WriteLine2(StringTable.Items());
            foreach (string item in plan.Items)
            {
                WriteLineFormat(StringTable.Item(), new object[] { item });
            }
        }

        WriteLineFormat(StringTable.RestoreScheduleEnabled(), new object[] { plan.Schedule.Enabled ? StringTable.YesValue() : StringTable.NoValue() });
        Summary(plan.Schedule);
        SummaryActions(plan);
    }

    private void Summary(RestoreAzureVmPlan plan)
    {
        SummaryHeader(plan as BasePlan);
        Summary(plan as BaseRestorePlan);
        // The Azure target settings come from getter methods on the plan rather than from
        // properties.
        WriteLineFormat(StringTable.AzureSubscription(), new object[] { plan.GetSubscriptionName() });
        WriteLineFormat(StringTable.AzureResourceGroup(), new object[] { plan.GetResourceGroup() });
        WriteLineFormat(StringTable.Text235(), new object[] { plan.GetLocation() });
        WriteLineFormat(StringTable.AzureStorageAccount(), new object[] { plan.GetStorageAccount() });
        WriteLineFormat(StringTable.AzurePowerOn(), new object[] { plan.IsPowerOnAfterRestore() ? StringTable.YesValue() : StringTable.NoValue() });
        WriteLine2(StringTable.AzureVirtualMachines());
        // One line per machine, pairing the source host name with the new VM name it will be
        // restored as.
        foreach (RestoredVirtualMachine machine in plan.GetVirtualMachines())
        {
            WriteLineFormat(StringTable.AzureVirtualMachineItem(), new object[] { machine.HostName, machine.NewVMName });
        }
        WriteNewLine();
        WriteLineFormat(StringTable.ScheduleEnabledState(), new object[] { plan.Schedule.Enabled ? StringTable.YesValue() : StringTable.NoValue() });
        Summary(plan.Schedule);
        SummaryActions(plan);
        // The note is written after the actions, so it is the last line before the notification
        // block.
        WriteLine2(StringTable.AzureVmRestoreNote());
    }

    private void Summary(RestoreDatabasePlan plan)
    {
        // Header, then common restore lines, then the databases grouped by instance through the
        // BaseRestorePlanVolume overload, then the target server settings.
        SummaryHeader(plan as BasePlan);
        Summary(plan as BaseRestorePlan);
        Summary(plan as BaseRestorePlanVolume);

        WriteNewLine();
        WriteLineFormat(StringTable.DestinationInstanceName(), new object[] { plan.DestinationInstanceName });
        WriteLineFormat(StringTable.DataPath(), new object[] { plan.DataPath });
        WriteLineFormat(StringTable.LogPath(), new object[] { plan.LogPath });
        WriteLineFormat(StringTable.CloseConnection(), new object[] { plan.CloseConnection ? StringTable.YesValue() : StringTable.NoValue() });
        WriteLineFormat(StringTable.Overwrite(), new object[] { plan.Overwrite ? StringTable.YesValue() : StringTable.NoValue() });
        WriteLineFormat(StringTable.SecureConnection(), new object[] { plan.SecureConnection ? StringTable.YesValue() : StringTable.NoValue() });
        WriteLineFormat(StringTable.WindowsAuthentication(), new object[] { plan.WindowsAuthentication ? StringTable.YesValue() : StringTable.NoValue() });
        // The user name is printed only for SQL Server authentication, that is, when
        // WindowsAuthentication is false. No password line is written.
        if (!plan.WindowsAuthentication)
        {
            WriteLineFormat(StringTable.UserName(), new object[] { plan.UserName });
        }
        WriteNewLine();
        WriteLineFormat(StringTable.RestoreScheduleEnabled(), new object[] { plan.Schedule.Enabled ? StringTable.YesValue() : StringTable.NoValue() });
        Summary(plan.Schedule);
        SummaryActions(plan);
    }

    /// <summary>
    /// Prints the plan's databases grouped by instance name, each entry showing the original and
    /// new database name.
    /// </summary>
    private void Summary(BaseRestorePlanVolume plan)
    {
        WriteLine2(StringTable.Databases());

        // GroupBy keeps keys in the order of their first appearance. For example, A(I1), B(I2),
        // C(I1) prints instance I1 with A and C, then instance I2 with B.
        var instanceGroups = plan.GetDatabases().GroupBy(l => l.InstanceName);
        bool firstGroup = true;

        foreach (var instanceGroup in instanceGroups)
        {
            // A blank line separates groups but never precedes the first. The same pattern
            // separates entries inside a group below.
            if (firstGroup == false)
            {
                WriteNewLine();
            }
            WriteLineFormat(StringTable.InstanceName(), new object[] { instanceGroup.Key });

            // The entries are re-read from GetDatabases and filtered by the group key rather than
            // taken from the group itself, so GetDatabases is enumerated again for each instance.
            var instancesEntries = plan.GetDatabases().Where(l => l.InstanceName == instanceGroup.Key);

            var firstInstanceEntry = true;
            foreach (var instancesEntry in instancesEntries)
            {
                if (firstInstanceEntry == false)
                {
                    WriteNewLine();
                }
                WriteLineFormat(StringTable.DatabaseName(), new object[] { instancesEntry.DatabaseName });
                WriteLineFormat(StringTable.NewDatabaseName(), new object[] { instancesEntry.NewDatabaseName });

                firstInstanceEntry = false;
            }
            firstGroup = false;
        }
    }

    private void Summary(RestoreDatabaseFilesPlan plan)
    {
        // Database file restore: header, common restore lines and the database list, then where
        // the files go and how they are named.
        SummaryHeader(plan as BasePlan);
        Summary(plan as BaseRestorePlan);
        Summary(plan as BaseRestorePlanVolume);

        WriteLineFormat(StringTable.Destination(), new object[] { plan.Destination });
        WriteLineFormat(StringTable.CreateFolderForEachDatabase(), new object[] { plan.CreateFolderForEachDatabase });
        WriteLineFormat(StringTable.FileNameTemplate(), new object[] { plan.FileNameTemplate });

        // Only the restore schedule and actions follow; this plan type prints no server or
        // authentication settings.
        WriteLineFormat(StringTable.RestoreScheduleEnabled(), new object[] { plan.Schedule.Enabled ? StringTable.YesValue() : StringTable.NoValue() });
        Summary(plan.Schedule);
        SummaryActions(plan);
    }

    private void Summary(RestorePlan plan)
    {
        SummaryHeader(plan as BasePlan);
        Summary(plan as BaseRestorePlan);
        // The plan stores the inverse flag. With SkipExistingFiles true, "overwrite existing"
        // prints no and the OnlyNewFiles line is omitted.
        var overwriteExisting = !plan.SkipExistingFiles;
        WriteLineFormat(StringTable.OverwriteExisting(), new object[] { overwriteExisting ? StringTable.YesValue() : StringTable.NoValue() });
        if (overwriteExisting)
        {
            WriteLineFormat(StringTable.OnlyNewFiles(), new object[] { plan.OnlyNewFiles ? StringTable.YesValue() : StringTable.NoValue() });
        }
        WriteLineFormat(StringTable.RestoreDeletedFiles(), new object[] { plan.RestoreDeletedFiles ? StringTable.YesValue() : StringTable.NoValue() });
        // Restoring to the original location prints a fixed line in place of a destination path.
        if (plan.RestoreToOriginalLocation)
        {
            WriteLine2(StringTable.LoadString613());
        }
        else
        {
            WriteLineFormat(StringTable.Destination(), new object[] { plan.Destination });
        }

        WriteNewLine();

        // Deleted-files-by-date restores list versions, each with a path and a modify date
        // formatted by DateFormatString. All other restore types list the selected item paths.
        if (plan.RestoreType != RestoreType.DeletedFileByDate)
        {
            WriteLine2(StringTable.RestoreItems());

            foreach (PlanItem item in plan.Items)
            {
                WriteLineFormat(StringTable.ListItem(), new object[] { item.Path });
            }
        }
        else
        {
            WriteLine2(StringTable.Versions());
            foreach (VersionInfo item in plan.Versions)
            {
                WriteLineFormat(StringTable.Version(), new object[] { item.Path, item.ModifyDate.ToString(StringTable.DateFormatString()) });
            }
        }

        WriteLineFormat(StringTable.RestoreNtfsPermissions(), new object[] { plan.RestoreNTFSPermissions ? StringTable.YesValue() : StringTable.NoValue() });
        WriteLineFormat(StringTable.ScheduleEnabledState(), new object[] { plan.Schedule.Enabled });
        // As in the other overloads, the schedule detail lines appear only when the schedule is
        // enabled.
        Summary(plan.Schedule);
        SummaryActions(plan);
    }

    private void Summary(RestoreDiskImagePlan plan)
    {
        // Disk image restore in four passes: a mode line per target type, pairing of source and
        // destination disks, per-disk listing, and a target-specific trailer.
        SummaryHeader(plan as BasePlan);
        Summary(plan as BaseRestorePlan);
        // Any target type not handled below prints the unknown-plan-type line and returns, before
        // any disk, schedule or action output.
        switch (plan.DiskImageRestoreType)
        {
            case DiskImageRestoreTypeEnum.Local:
                WriteLineFormat(StringTable.LoadString420(), new object[] { StringTable.RecreateDiskOnDisk() });
                break;

            case DiskImageRestoreTypeEnum.CloudDrive:
                WriteLineFormat(StringTable.DiskImageFileFormat(), new object[] { plan.DiskImageFileFormat });
                break;

            case DiskImageRestoreTypeEnum.ToEC2:
                switch (plan.RestoreToEC2.EC2RestoreType)
                {
                    case RestoreToEC2Args.EC2RestoreTypeEnum.CreateVolume:
                        WriteLine2(StringTable.RestoreToEC2VolumeMode());
                        break;
                    case RestoreToEC2Args.EC2RestoreTypeEnum.CreateImage:
                        WriteLine2(StringTable.RestoreToEC2ImageMode());
                        break;
                    case RestoreToEC2Args.EC2RestoreTypeEnum.CreateInstance:
                        WriteLine2(StringTable.RestoreToEC2InstanceMode());
                        break;

                    default:
                        // An EC2 or Azure sub-mode outside the listed values throws
                        // ArgumentOutOfRangeException. Nothing here catches it, so RunCommand ends
                        // before the notifications.
                        throw new ArgumentOutOfRangeException();
                }
                break;

            case DiskImageRestoreTypeEnum.ToAzure:
                switch (plan.RestoreToAzure.AzureRestoreType)
                {
                    case RestoreToAzureArgs.AzureRestoreTypeEnum.CreateManagedDisks:
                        WriteLineFormat(StringTable.LoadString420(), new object[] { StringTable.RestoreToAzureCreateManagedDisksType() });
                        break;
                    case RestoreToAzureArgs.AzureRestoreTypeEnum.CreateVhdOnBlobStorage:
                        WriteLineFormat(StringTable.LoadString420(), new object[] { StringTable.RestoreToAzureCreateVhdsOnBlobType() });
                        break;
                    default:
                        throw new ArgumentOutOfRangeException();
                }
                break;

            case DiskImageRestoreTypeEnum.RestoreToVmWare:
                WriteLineFormat(StringTable.LoadString420(), new object[] { StringTable.RestoreToVmWare() });
                break;

            case DiskImageRestoreTypeEnum.RestoreToHyperV:
                WriteLineFormat(StringTable.LoadString420(), new object[] { StringTable.RestoreToHyperV() });
                break;

            default:
                WriteLine2(StringTable.UnknownPlanType());
                return;
        }

        // Only local restores need the current machine's disks. They are enumerated and given
        // their associations so destinations can be matched. The array stays null for other
        // targets and is passed on only in the local case.
        DiskInfoCommunication[] diskImageClientInfos = null;
        if (plan.DiskImageRestoreType == DiskImageRestoreTypeEnum.Local)
        {
            diskImageClientInfos = new DiskEnumerator().GetDisks(null).ToArray();
            DiskInfoSorter.SetListDiskAssociations(diskImageClientInfos);
        }

        // The pairing loop finishes for every disk before the printing loop below starts, so all
        // disks are activated before any is printed.
        foreach (RestoreDisk restoreDisk in plan.RestoreDiskConfiguration)
        {
            // Pair source and destination
            restoreDisk.Activate(plan.DiskInfo);
            if (plan.DiskImageRestoreType == DiskImageRestoreTypeEnum.Local)
            {
                restoreDisk.ActivateDestination(diskImageClientInfos);
            }
        }

        foreach (RestoreDisk restoreDisk in plan.RestoreDiskConfiguration)
        {
            switch (plan.DiskImageRestoreType)
            {
                case DiskImageRestoreTypeEnum.Local:
                    // For local restores, a whole-disk plan shows source and destination disks,
                    // while a specific-partitions plan shows each volume pair. A missing side is
                    // reported with its own not-exist line.
                    if (plan.SpecificPartitions == false)
                    {
                        WriteLine2(StringTable.RestorePlanFullDisk());
                        if (restoreDisk.SourceDisk != null)
                        {
                            WriteLineFormat(StringTable.DiskToRestoreFrom(), new object[] { restoreDisk.SourceDisk });
                        }
                        else
                        {
                            WriteLine2(StringTable.DiskToRestoreFromNotExist());
                        }
                        if (restoreDisk.DestinationDisk != null)
                        {
                            WriteLineFormat(StringTable.DiskToRestoreTo(), new object[] { restoreDisk.DestinationDisk.ToString() });
                        }
                        else
                        {
                            WriteLine2(StringTable.DiskToRestoreToNotExist());
                        }
                    }
                    else
                    {
                        WriteLine2(StringTable.RestorePlanSpecificVolumes());
                        foreach (RestoreDisk.RestoreVolume volume in restoreDisk.RestoreVolumes)
                        {
                            VolumeInfoCommunication sourceVolume = volume.SourceVolume;
                            if (sourceVolume != null)
                            {
                                // Each volume line carries label, length, used space and the
                                // dynamic flag, in that order, for both source and destination.
                                WriteLineFormat(StringTable.VolumeToRestoreFrom(), new object[] { sourceVolume.Label, sourceVolume.LengthString, sourceVolume.UsedSpaceString, sourceVolume.Dynamic });
                            }
                            else
                            {
                                WriteLine2(StringTable.VolumeToRestoreFromNotExist());
                            }

                            VolumeInfoCommunication destinationVolume = volume.DestinationVolume;
                            if (destinationVolume != null)
                            {
                                WriteLineFormat(StringTable.VolumeToRestoreTo(), new object[] { destinationVolume.Label, destinationVolume.LengthString, destinationVolume.UsedSpaceString, destinationVolume.Dynamic });
                            }
                            else
                            {
                                WriteLine2(StringTable.DiskToRestoreToNotExist());
                            }
                        }
                        WriteNewLine();
                    }
                    break;
                default:
                    // Non-local targets list source volumes grouped by disk id. Each group's
                    // heading uses the source disk of its first volume. For example, volumes on
                    // disks D1, D1 and D2 give two headings with two volumes and one volume.
                    foreach (IGrouping<Guid, RestoreDisk.RestoreVolume> group in restoreDisk.RestoreVolumes.GroupBy(l => l.DiskId))
                    {
                        WriteLineFormat(StringTable.DiskToRestoreFrom(), new object[] { group.First().SourceDisk.ToString() });
                        foreach (RestoreDisk.RestoreVolume volume in restoreDisk.RestoreVolumes.Where(l => l.DiskId == group.Key))
                        {
                            VolumeInfoCommunication io = volume.SourceVolume;
                            if (io != null)
                            {
                                WriteLineFormat(StringTable.SourceVolumeItem(), new object[] { io.Label, io.LengthString, io.UsedSpaceString, io.Dynamic });
                            }
                            else
                            {
                                WriteLine2(StringTable.SourceVolumeNotExist());
                            }
                        }
                        WriteNewLine();
                    }
                    break;
            }
        }

        // The first switch has already returned for any other type, so only its six listed types
        // reach here. Local and Hyper-V add nothing at this point.
        switch (plan.DiskImageRestoreType)
        {
            case DiskImageRestoreTypeEnum.CloudDrive:
                WriteLineFormat(StringTable.DestinationPath(), new object[] { plan.Destination });
                // For cloud drive targets, the plan's own name is printed as the copy file name.
                WriteLineFormat(StringTable.CopyFileName(), new object[] { plan.Name });
                break;

            case DiskImageRestoreTypeEnum.ToAzure:
                // Azure and EC2 target details are written by separate reporter classes, followed
                // by a blank line.
                new AzureRestoreHandler().PrintRestorePlan(plan);
                WriteNewLine();
                break;

            case DiskImageRestoreTypeEnum.ToEC2:
                new Ec2RestoreReporter().Restore(plan);
                WriteNewLine();
                break;

            case DiskImageRestoreTypeEnum.RestoreToVmWare:
                WriteRaw(StringTable.RestoreToVmWareHeader());
                WriteLine2(StringTable.RestoreToVmWareNote());
                break;

            case DiskImageRestoreTypeEnum.Local:
            case DiskImageRestoreTypeEnum.RestoreToHyperV:
                break;

            default:
                throw new ArgumentOutOfRangeException();
        }

        WriteLineFormat(StringTable.RestoreScheduleEnabled(), new object[] { plan.Schedule.Enabled ? StringTable.YesValue() : StringTable.NoValue() });
        Summary(plan.Schedule);
        SummaryActions(plan);
    }

    private void Summary(BackupExchangePlan plan)
    {
        // Exchange backup: header, version, each database with its type, name, data file and log
        // folder, then settings, VSS provider, schedules and actions.
        SummaryBackupHeader(plan as BaseBackupPlan);

        WriteLineFormat(StringTable.ExchangeVersion(), new object[] { plan.ExchangeVersion });

        bool first = true;
        WriteLine2(StringTable.ExchangeDatabases());
        foreach (Database database in plan.Databases)
        {
            // A blank line separates databases but never precedes the first.
            if (first == false)
            {
                WriteNewLine();
            }

            WriteLineFormat(StringTable.DatabaseType(), new object[] { database.DatabaseType });
            WriteLineFormat(StringTable.ExchangeDatabaseName(), new object[] { database.Name });
            WriteLineFormat(StringTable.DataFilePath(), new object[] { database.DataFilePath });
            WriteLineFormat(StringTable.LogFolderPath(), new object[] { database.LogFolderPath });

            first = false;
        }

        WriteNewLine();

        SummarySettings(plan as BaseBackupPlan);

        // The direct-access VSS flag is true when the plan's VSS provider ID equals the constant
        // on BackupDiskImagePlan. The Hyper-V, disk image and file backup overloads use the same
        // test.
        var isJetVss = plan.VSSProviderID == BackupDiskImagePlan.GUID_DirectAccessVSS;
        WriteLine2(string.Format(StringTable.UseDirectAccessVss(), isJetVss));
        WriteLine2(string.Format(StringTable.ScheduleEnabled(), plan.Schedule.Enabled));
        Summary(plan.Schedule);

        // The forced full schedule is printed only when UseFullSchedule is set; otherwise it is
        // omitted entirely.
        if (plan.UseFullSchedule)
        {
            WriteLine2(string.Format(StringTable.ScheduleFullEnabled(), plan.ForceFullSchedule));
            Summary(plan.ForceFullSchedule);
        }

        SummaryActions(plan);
    }

    private void Summary(BackupPostgreSQLPlan plan)
    {
        // PostgreSQL plans get only the unknown-plan-type line; RunCommand still adds the
        // notification block afterwards.
        WriteLine2(StringTable.UnknownPlanType());
    }

    private void Summary(BackupSystemImagePlan plan)
    {
        SummaryBackupHeader(plan as BaseBackupPlan);

        WriteLineFormat(StringTable.SystemImageBackupKindMode(), new object[] { plan.SystemImageBackupKind });

        // Local backups show the target type, path and remove-files flag, and Cloud prints the
        // unknown-plan-type line. Any other kind throws ArgumentOutOfRangeException, which nothing
        // here catches.
        switch (plan.SystemImageBackupKind)
        {
            case SystemImageBackupKinds.Local:
                WriteLineFormat(StringTable.SystemImageBackupTargetType(), new object[] { plan.BackupTarget });
                WriteLineFormat(StringTable.SystemImageBackupTargetPath(), new object[] { plan.TargetPath });
                WriteLineFormat(StringTable.SystemImageBackupRemoveFiles(), new object[] { plan.RemoveFilesFromTarget ? StringTable.YesValue() : StringTable.NoValue() });
                break;
            case SystemImageBackupKinds.Cloud:
                WriteLine2(StringTable.UnknownPlanType());
                break;
            default:
                throw new ArgumentOutOfRangeException();
        }
        WriteLine2(String.Format(StringTable.ScheduleEnabled(), plan.Schedule.Enabled));
        Summary(plan.Schedule);

        if (plan.UseFullSchedule)
        {
            WriteLine2(String.Format(StringTable.ScheduleFullEnabled(), plan.ForceFullSchedule));
            Summary(plan.ForceFullSchedule);
        }

        SummaryActions(plan);
    }

    private void Summary(BackupVirtualMachinesHyperVPlan plan)
    {
        // Same sequence as the ESXi overload, except that the direct-access VSS line comes before
        // the VM details.
        SummaryBackupHeader(plan as BaseBackupPlan);

        var isWssVss = plan.VSSProviderID == BackupDiskImagePlan.GUID_DirectAccessVSS;
        WriteLine2(string.Format(StringTable.UseDirectAccessVss(), isWssVss));

        Summary(plan as BackupVirtualMachinesPlan);
        SummarySettings(plan as BaseBackupPlan);
        WriteLine2(String.Format(StringTable.ScheduleEnabled(), plan.Schedule.Enabled));
        Summary(plan.Schedule);

        if (plan.UseFullSchedule)
        {
            WriteLine2(String.Format(StringTable.ScheduleFullEnabled(), plan.ForceFullSchedule));
            Summary(plan.ForceFullSchedule);
        }

        SummaryActions(plan);
    }

    private void Summary(BackupVirtualMachinesESXiPlan plan)
    {
        SummaryBackupHeader(plan as BaseBackupPlan);

        Summary(plan as BackupVirtualMachinesPlan);
        SummarySettings(plan as BaseBackupPlan);
        WriteLine2(String.Format(StringTable.ScheduleEnabled(), plan.Schedule.Enabled));
        Summary(plan.Schedule);

        if (plan.UseFullSchedule)
        {
            WriteLine2(String.Format(StringTable.ScheduleFullEnabled(), plan.ForceFullSchedule));
            Summary(plan.ForceFullSchedule);
        }

        SummaryActions(plan);
    }

    /// <summary>
    /// Shared VM section: the host and port, then which machines are covered. Specific lists each
    /// VM name, the other two modes print a fixed line, and any unlisted value prints the host line
    /// only.
    /// </summary>
    private void Summary(BackupVirtualMachinesPlan plan)
    {
        WriteLineFormat(StringTable.VMEsxiServer(), new object[] { plan.Host, plan.Port });

        switch (plan.VMBackupType)
        {
            case VMBackupTypes.Specific:
                foreach (string vm in plan.VirtualMachines)
                {
                    WriteLineFormat(StringTable.VmName(), new object[] { vm });
                }
                break;
            case VMBackupTypes.Wholeserver:
                WriteLine2(StringTable.VMBackupAllMachines());
                break;
            case VMBackupTypes.OnlyRunning:
                WriteLine2(StringTable.VMBackupOnlyRunning());
                break;
        }
    }

    private void Summary(BackupDiskImagePlan plan)
    {
        // Disk image backup: block, upload and VSS options, then every selected disk with its
        // enabled volumes and their per-volume options.
        SummaryBackupHeader(plan as BaseBackupPlan);

        WriteLineFormat(StringTable.ImageBlockSize(), new object[] { plan.BlockSize });
        WriteLineFormat(StringTable.ImagePrefetchBlockCount(), new object[] { plan.PrefetchBlockCount });
        WriteLineFormat(StringTable.ImageIgnoreBadSectors(), new object[] { plan.IgnoreBadSectors ? StringTable.Yes() : StringTable.No() });
        WriteLineFormat(StringTable.ImageUseDifferentialUpload(), new object[] { plan.UseDifferentialUpload ? StringTable.Yes() : StringTable.No() });
        WriteLineFormat(StringTable.ImageSyntheticFullBackup(), new object[] { plan.SyntheticFull ? StringTable.Yes() : StringTable.No() });

        // Disabling VSS replaces the provider line, so the direct-access answer is shown only
        // while VSS is in use.
        if (plan.DisableVSS)
        {
            WriteLine2(StringTable.ImageDisableVSS());
        }
        else
        {
            var isWssVss = plan.VSSProviderID == BackupDiskImagePlan.GUID_DirectAccessVSS;
            WriteLineFormat(StringTable.UseDirectAccessVss(), new object[] { isWssVss ? StringTable.Yes() : StringTable.No() });
        }

        WriteLine2(StringTable.ImageDisksList());
        // Only disks returned by CreateBackupDiskFilter are shown, and under each disk only
        // volumes whose Enabled flag is true.
        foreach (DiskInfoCommunication disk in DiskInfoSorter.CreateBackupDiskFilter(plan.DiskInfo))
        {
            WriteLineFormat(StringTable.ImageDiskModel(), new object[] { disk.Model, disk.DiskId });
            WriteLineFormat(StringTable.ImageDiskDriveType(), new object[] { disk.DriveType });
            WriteLineFormat(StringTable.ImageDiskCapacity(), new object[] { disk.CapacityString });
            WriteLineFormat(StringTable.ImageDiskPartitionTableType(), new object[] { disk.PartitionTableType });
            WriteLine2(StringTable.ImagePartitionList());
            foreach (VolumeInfoCommunication volume in disk.Volumes.Where((VolumeInfoCommunication v) => v.Enabled))
            {
                // Dynamic volumes use a separate label format; the identity is printed in both
                // cases.
                if (!volume.Dynamic)
                {
                    WriteLineFormat(StringTable.ImagePartitionLabel(), new object[] { volume.Label, volume.Identity });
                }
                else
                {
                    WriteLineFormat(StringTable.ImagePartitionLabelDynamic(), new object[] { volume.Label, volume.Identity });
                }

                WriteLineFormat(StringTable.ImagePartitionFileSystem(), new object[] { volume.FileSystemType });
                WriteLineFormat(StringTable.ImagePartitionLength(), new object[] { volume.LengthString });
                WriteLineFormat(StringTable.ImagePartitionUsedSpace(), new object[] { volume.UsedSpaceString });
                WriteLineFormat(StringTable.ImagePartitionRequiredBySystem(), new object[] { volume.RequiredBySystem ? StringTable.Yes() : StringTable.No() });

                var options = volume.BackupOptions;
                WriteLine2(StringTable.ImagePartitionBackupOptions());
                WriteLineFormat(StringTable.ImagePartitionUseVSS(), new object[] { options.UseVss ? StringTable.Yes() : StringTable.No() });
                WriteLineFormat(StringTable.ImagePartitionUseKeepBitLocker(), new object[] { options.KeepBitLocker ? StringTable.Yes() : StringTable.No() });

                // The exclusion heading and rules appear only when the array is non-null and
                // non-empty.
                if (options.ExcludeRules != null && options.ExcludeRules.Length != 0)
                {
                    WriteLine2(StringTable.ImagePartitionExcludedList());
                    foreach (FileExcludeRule rule in options.ExcludeRules)
                    {
                        WriteLineFormat(StringTable.ImagePartitionExcludedItem(), new object[] { rule.Folder, rule.Mask });
                    }
                }
            }
        }
        // The settings, schedule and full schedule are printed once, after all disks.
        SummarySettings(plan as BaseBackupPlan);
        WriteLineFormat(StringTable.ImageScheduleEnabled(), new object[] { plan.Schedule.Enabled ? StringTable.Yes() : StringTable.No() });
        Summary(plan.Schedule);
        if (plan.UseFullSchedule)
        {
            WriteLineFormat(StringTable.ScheduleFullEnabled(), new object[] { plan.ForceFullSchedule });
            Summary(plan.ForceFullSchedule);
        }
        WriteNewLine();

        SummaryActions(plan);
    }

    private void Summary(BackupDatabasePlan plan)
    {
        // The whole body sits in a try block. An exception prints its message as a console error,
        // lines already written stay on screen, and RunCommand still continues with the
        // notifications.
        try
        {
        SummaryBackupHeader(plan as BaseBackupPlan);

        WriteLine2(string.Format(StringTable.DatabaseInstanceName(), plan.InstanceName));
        WriteLine2(string.Format(StringTable.DatabaseSecureConnection(), plan.SecureConnection ? StringTable.SecureConnectionText() : StringTable.UnsecureConnectionText()));
        WriteLine2(string.Format(StringTable.DatabaseAuthentication(), plan.WindowsAuthentication ? StringTable.WindowsAuthenticationText() : StringTable.SqlServerAuthenticationText()));
        // The user name appears only for SQL Server authentication; Windows authentication needs
        // no name line.
        if (plan.WindowsAuthentication == false)
        {
            WriteLine2(string.Format(StringTable.DatabaseUserName(), plan.UserName));
        }
        WriteLine2(string.Format(StringTable.DatabaseSelectionTypeText(), plan.DatabaseSelectionType));

        // The database list is printed only for the Selected selection type; other types show just
        // the type value.
        if (plan.DatabaseSelectionType == DatabaseSelectionType.Selected)
        {
            WriteLine2(StringTable.DatabaseList());
            foreach (string item in plan.Databases)
            {
                WriteLine2(string.Format(StringTable.ListItem(), item));
            }
        }
        WriteLine2(string.Format(StringTable.DatabaseCopyOnly(), plan.CopyOnly));
        WriteLine2(string.Format(StringTable.DatabaseVerify(), plan.Verify));

        SummarySettings(plan as BaseBackupPlan);
        WriteLine2(String.Format(StringTable.ScheduleEnabled(), plan.Schedule.Enabled));
        Summary(plan.Schedule);

        // Three schedules follow in turn: full, differential and transaction log. Each prints its
        // enabled state, then its detail lines only when it is enabled.
        WriteLine2(string.Format(StringTable.DatabaseScheduleDiffEnabled(), plan.ScheduleDiff.Enabled));
        Summary(plan.ScheduleDiff);

        WriteLine2(string.Format(StringTable.DatabaseScheduleTLogEnabled(), plan.ScheduleTLog.Enabled));
        Summary(plan.ScheduleTLog);

        SummaryActions(plan);

        }
        catch (Exception exception)
        {
            ConsoleWriter.Error(exception.Message, new string[0]);
        }
    }

    /// <summary>
    /// Header for backup plans. A plan with a non-empty HybridID reports both a local account and a
    /// cloud account; otherwise it reports one account with its ID.
    /// </summary>
    private void SummaryBackupHeader(BaseBackupPlan plan)
    {
        WriteLineFormat(StringTable.BackupPlanName(), new object[] { plan.Name });
        WriteLineFormat(StringTable.BackupPlanId(), new object[] { plan.ID });
        if (plan.HybridID == Guid.Empty)
        {
            var connection = plan.GetActualConnection();

            // A missing connection prints the not-found line with the stored connection ID, and
            // the header ends there.
            if (connection == null)
            {
                WriteLineFormat(StringTable.AccountNotFound(), new object[] { plan.ConnectionID });
                return;
            }

            WriteLineFormat(StringTable.BackupPlanAccount(), new object[] { connection.ToString(), connection.ID });
        }
        else
        {
            // In the hybrid case, a missing account on either side is reported without stopping
            // the other side's line.
            var hybridConnection = plan.GetActualHybridConnection();

            if (hybridConnection == null)
            {
                WriteLineFormat(StringTable.HybridAccountNotFound(), new object[] { plan.ConnectionID });
            }
            else
            {
                WriteLineFormat(StringTable.LocalAccount(), new object[] { hybridConnection.DisplayName, hybridConnection.ID });
            }

            var cloudConnection = plan.GetActualConnection();

            if (cloudConnection == null)
            {
                WriteLineFormat(StringTable.CloudAccountNotFound(), new object[] { plan.ConnectionID });
            }
            else
            {
                WriteLineFormat(StringTable.CloudAccount(), new object[] { cloudConnection.DisplayName, cloudConnection.ID });
            }
        }
    }

    /// <summary>
    /// Header for restore and consistency-check plans. Unlike the backup header, the account is
    /// shown through its ToString only, without an ID.
    /// </summary>
    private void SummaryHeader(BasePlan plan)
    {
        WriteLineFormat(StringTable.BackupPlanName(), new object[] { plan.Name });
        WriteLineFormat(StringTable.BackupPlanId(), new object[] { plan.ID });
        var connection = plan.GetActualConnection();
        if (connection == null)
        {
            WriteLineFormat(StringTable.AccountNotFound(), new object[] { plan.ConnectionID });
            return;
        }
        WriteLineFormat(StringTable.PlanAccount(), new object[] { connection.ToString() });
    }

    /// <summary>
    /// Common restore lines: sync-first flag, what the restore covers, S3 retrieval options and a
    /// closing blank line.
    /// </summary>
    private void Summary(BaseRestorePlan plan)
    {
        WriteLine2(StringTable.RestorePlanShowsItems());
        WriteLineFormat(StringTable.RestorePlanSyncFirst(), new object[] { plan.SyncBeforeRun ? StringTable.YesValue() : StringTable.NoValue() });

        switch (plan.RestoreType)
        {
            case RestoreType.Everything:
                WriteLine2(StringTable.RestorePlanBackupEverything());
                break;
            case RestoreType.AfterDate:
                // Only RestorePlan carries the backup-date fields, so other restore plans show
                // just the point-in-time line here.
                var restorePlan = plan as RestorePlan;
                if (restorePlan != null)
                {
                    WriteLineFormat(StringTable.RestorePlanUseBackupDate(), new object[] { restorePlan.UseBackupDate });
                    WriteLineFormat(StringTable.RestorePlanRestoreFromPointInTime(), new object[] { restorePlan.RestoreFromPointInTime.ToString(StringTable.DateFormatString()) });
                }
                WriteLineFormat(StringTable.RestorePlanAfterSpecificTime(), new object[] { plan.PointInTime.ToString(StringTable.DateFormatString()) });
                break;
            case RestoreType.DeletedFileByDate:
                WriteLine2(StringTable.RestorePlanDeletedFiles());
                break;
        }

        // Glacier options apply only to S3 connections. LimitRestore true prints a single limit
        // line; otherwise the retrieval tier is shown.
        if (plan.GetActualConnection() is S3Connection)
        {
            if (plan.LimitRestore)
            {
                WriteLine2(StringTable.RestorePlanLimitRestore());
            }
            else
            {
                WriteLineFormat(StringTable.RestorePlanGlacierRestoreTier(), new object[] { plan.GlacierRestoreTier.ToString() });
            }
        }
        WriteNewLine();
    }

    /// <summary>
    /// Backup storage settings: compression, encryption and storage class. The algorithm and key
    /// size appear only when encryption is on.
    /// </summary>
    private void SummarySettings(BaseBackupPlan plan)
    {
        WriteLine2(StringTable.SettingsShowItems());

        WriteLine2(string.Format(StringTable.SettingsCompression(), plan.UseCompression ? StringTable.Yes() : StringTable.No()));
        WriteLine2(string.Format(StringTable.SettingsEncryption(), plan.UseEncryption ? StringTable.Yes() : StringTable.No()));
        if (plan.UseEncryption)
        {
            WriteLine2(string.Format(StringTable.SettingsEncryptionAlgorithm(), plan.EncryptionAlgorithm));
            WriteLine2(string.Format(StringTable.SettingsEncryptionKeySize(), plan.EncryptionKeySize));
        }
        WriteLine2(string.Format(StringTable.SettingsBackupStorageClass(), plan.GetStorageClass()));
    }

    /// <summary>
    /// The schedule's ToString is split on Environment.NewLine, and each part becomes one list
    /// item. A disabled schedule prints nothing. StringSplitOptions.None keeps empty parts, so a
    /// trailing newline yields an empty item.
    /// </summary>
    private void Summary(ScheduleSettings setting)
    {
        if (setting.Enabled)
        {
            String[] schedules = setting.ToString().Split(new[] { Environment.NewLine }, StringSplitOptions.None);

            foreach (string schedule in schedules)
            {
                WriteLineFormat(StringTable.ListItem(), new object[] { schedule });
            }
        }
    }

    private void SummaryActions(BasePlan plan)
    {
        // Pre and post actions are each printed only when present and enabled; a null Actions
        // object skips both.
        if (plan.Actions != null)
        {
            if (plan.Actions.Pre != null && plan.Actions.Pre.Enabled)
            {
                WriteLine2(StringTable.BackupActionPre());
                WriteLineFormat(StringTable.Item(), new object[] { plan.Actions.Pre.FullCommandLine });
                // Timeout is taken as seconds, so 90 prints as 00:01:30.
                WriteLineFormat(StringTable.Timeout(), new object[] { new TimeSpan(0, 0, plan.Actions.Pre.Timeout) });
                WriteLineFormat(StringTable.TerminateBackup(), new object[] { plan.Actions.Pre.TerminateOnFailure });
            }

            if (plan.Actions.Post != null && plan.Actions.Post.Enabled)
            {
                WriteLine2(StringTable.BackupActionPost());
                WriteLineFormat(StringTable.Item(), new object[] { plan.Actions.Post.FullCommandLine });
                WriteLineFormat(StringTable.Timeout(), new object[] { new TimeSpan(0, 0, plan.Actions.Post.Timeout) });
                WriteLineFormat(StringTable.RunOnBackupFailure(), new object[] { plan.Actions.Post.RunOnBackupFailure ? StringTable.Yes() : StringTable.No() });
            }
        }

        // The chained plan is looked up by id. If it is found, the line shows its name with the
        // folder-plus-id string; otherwise it shows the folder-plus-id string alone.
        if (plan.NextExectutionPlan != null)
        {
            WriteLine2(StringTable.NextExecutionPlan());
            var planNext = PlanManager.GetPlan(plan.NextExectutionPlan.Value);
            var nextPlanString = StringTable.NextExecutionPlanFolder() + plan.NextExectutionPlan.Value.ToString();
            var result = (planNext == null) ? nextPlanString : (string.Format(StringTable.NextExecutionPlanStringWithName(), planNext.Name, nextPlanString));
            WriteLineFormat(StringTable.NextExecutionPlanString(), new object[] { result });
            // The plan stores "only if success", so the value is negated here: a stored true
            // prints False for "execute even on fail".
            WriteLineFormat(StringTable.ExecuteNextEvenOnFail(), new object[] { !plan.ExecuteNextPlanOnlyIfSucces });
        }
    }

    private void Summary(Plan plan)
    {
        // File backup summary in a try block. As with the database overload, an exception prints
        // only its message, and RunCommand goes on to the notifications.
        try
        {
        SummaryBackupHeader(plan as BaseBackupPlan);

        WriteLine2(string.Format(StringTable.Simple(), plan.IsSimple));
            // The simple-mode target path is shown only when the plan is in simple mode.
            if (plan.IsSimple)
            {
                WriteLine2(string.Format(StringTable.SimpleTarget(), plan.CustomPath));
            }

        WriteLine2(string.Format(StringTable.AlwaysUseVSS(), plan.AlwaysUseVSS));
        var isWssVss = plan.VSSProviderID == BackupDiskImagePlan.GUID_DirectAccessVSS;
        WriteLine2(string.Format(StringTable.UseDirectAccessVss(), isWssVss));
        WriteLine2(string.Format(StringTable.FastNtfsScan(), plan.UseFastNtfsScan));
        WriteLine2(string.Format(StringTable.UseDifferentialUpload(), plan.UseDifferentialUpload));

        WriteLine2(StringTable.ItemsToInclude());
        foreach (PlanItem item in plan.Items)
        {
            WriteLine2(string.Format(StringTable.ListItem(), item.Path));
        }

        // The excluded items and excluded folders lists each appear only when non-null and
        // non-empty.
        if (plan.ExcludedItems != null && plan.ExcludedItems.Count > 0)
        {
            WriteLine2(StringTable.ExcludedItems());
            foreach (PlanItem item in plan.ExcludedItems)
            {
                WriteLineFormat(StringTable.ListItem(), new object[] { item.Path });
            }
        }

        if (plan.ExcludeFodlerList != null && plan.ExcludeFodlerList.Count > 0)
        {
            WriteLine2(StringTable.ExcludedFolders());
            foreach (string excludeFolder in plan.ExcludeFodlerList)
            {
                WriteLineFormat(StringTable.ListItem(), new object[] { excludeFolder });
            }
        }

        WriteLine2(string.Format(StringTable.Filter(), plan.BackupFilter.FilterType));
        // Masks are shown only for include or exclude filter types; any other filter type prints
        // just the type line.
        if (plan.BackupFilter.FilterType == FilterTypes.IncludeFilters)
        {
            WriteLine2(string.Format(StringTable.IncludeByMask(), SizeFormatter.GetFilterResult(plan.BackupFilter.Filters)));
        }
        if (plan.BackupFilter.FilterType == FilterTypes.ExcludeFilters)
        {
            WriteLine2(string.Format(StringTable.ExcludeByMask(), SizeFormatter.GetFilterResult(plan.BackupFilter.Filters)));
        }
        WriteLine2(string.Format(StringTable.IncludeHiddenAndSystem(), plan.BackupFilter.IncludeSystemAndHidden));

        // DateTime.MinValue means no cutoff, and the line is omitted. Otherwise the UTC value is
        // converted to local time for display.
        if (plan.GetRealBackupOnlyAfterUTC() != DateTime.MinValue)
        {
            WriteLine2(string.Format(StringTable.BackupAfterCommulativeDate(), plan.GetRealBackupOnlyAfterUTC().ToLocalTime()));
        }
        WriteLine2(string.Format(StringTable.UseCompression(), plan.UseCompression));
        WriteLine2(string.Format(StringTable.UseEncryption(), plan.UseEncryption));
        // Unlike SummarySettings, this overload prints the encryption algorithm but no key size.
        if (plan.UseEncryption)
        {
            WriteLine2(string.Format(StringTable.EncryptionAlgorithm(), plan.EncryptionAlgorithm));
        }
        WriteLine2(string.Format(StringTable.BackupStorageClass(), plan.GetStorageClass()));
        WriteLine2(string.Format(StringTable.ScheduleEnabled(), plan.Schedule.Enabled));
        Summary(plan.Schedule);
        // Unlike the other backup overloads, the full-schedule state line is always printed here,
        // not gated on UseFullSchedule. Its details still appear only when that schedule is
        // enabled.
        WriteLine2(String.Format(StringTable.ScheduleFullEnabled(), plan.ForceFullSchedule.Enabled));
        Summary(plan.ForceFullSchedule);
        WriteNewLine();
        SummaryActions(plan);
        }
        catch (Exception exception)
        {
            ConsoleWriter.Error(exception.Message, new string[0]);
        }
    }
}
