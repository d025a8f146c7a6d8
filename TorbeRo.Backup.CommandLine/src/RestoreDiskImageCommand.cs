/*
 * Builds a restore plan for a disk image backup from command-line parameters and saves it through
 * PlanManager. PrepareRun registers the parameters. CheckMasterPassword resolves the connection,
 * creates restoreSession through SetupConnection and rejects invalid parameter combinations.
 * RunCommand then calls SetupPlan, whose IsAdministrator step reads the disk layout stored in the
 * backup and fills RestoreDiskConfiguration for one of three targets: a disk, a single partition,
 * or a virtual disk file. The backup layout comes from GetDiskInfoArray, while destinations are
 * checked against DiskInfoList, which is read once from the DiskEnumerator behind
 * ValidateMbsAccess.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using TorbeRo.Backup.Engine;
using TorbeRo.Backup.Engine.Plan;
using TorbeRo.Backup.Engine.Cloud.Connection;
using TorbeRo.Backup.CommandLine.Output;
using TorbeRo.Backup.DiskImage.data;

using TorbeRo.Backup.Engine.BackupBrowser.Archive;
using TorbeRo.Backup.Engine.BackupBrowser.DiskImage;
using App.Strings;

/// <summary>
/// Restore disk image command
/// </summary>
public class RestoreDiskImageCommand : RestorePageBase
{
    /// <summary>
    /// Parameter objects created in PrepareRun and read by CheckMasterPassword and IsAdministrator;
    /// they stay null until PrepareRun has run.
    /// </summary>
    private CommandParameter restoreDiskParameter;
    private CommandParameter entireDiskParameter;
    private CommandParameter restoreVolumeListParameter;
    private CommandParameter destinationDiskParameter;
    private CommandParameter restorePartitionsListParameter;
    private CommandParameter vdTypeParameter;
    private CommandParameter restoreVirtualDiskParameter;
    private CommandParameter destinationPath;
    private CommandParameter imageSize;
    /// <summary>
    /// Created by SetupConnection; GetDiskImageBackup reads its connection and source prefix, so
    /// SetupConnection has to run before SetupPlan.
    /// </summary>
    private RestoreSession restoreSession;

    /// <summary>
    /// Cache behind DiskInfoList; null until the first read.
    /// </summary>
    private List<DiskInfoCommunication> diskInfoList;
    /// <summary>
    /// Created lazily by the ValidateMbsAccess property and then reused.
    /// </summary>
    private DiskEnumerator diskEnumerator;

    /// <summary>
    /// Describes the command itself: a name and help text from the string table plus one
    /// description line.
    /// </summary>
    public override CommandParameter GetParameter()
    {
        var result = new CommandParameter(StringTable.LoadString630(), StringTable.LoadString631() + Environment.NewLine);

        result.Descriptions().Add(StringTable.LoadString632());
        return result;
    }

    /// <summary>
    /// Stores the new plan's ID in PlanOutput and sends it as the command's output; RunCommand
    /// calls it only after the plan has been added.
    /// </summary>
    public void RecordId(Guid id)
    {
        PlanOutput.Id = id;
        this.SendOutput<PlanOutputObject>(PlanOutput);
    }

    public PlanOutputObject PlanOutput = new PlanOutputObject();

    /// <summary>
    /// Edit mode is set to Adding, so this command always creates a new plan rather than editing
    /// one.
    /// </summary>
    public RestoreDiskImageCommand()
    {
        editMode = PlanPageBase.EditMode.Adding;
    }

    /// <summary>
    /// Help header: string-table text with pathLabel in the middle and blank lines between the
    /// parts.
    /// </summary>
    protected override string GetCommandName
    {
        get
        {
            return StringTable.LoadString633() + Environment.NewLine
                + Environment.NewLine + StringTable.LoadString634()
                   + pathLabel + StringTable.LoadString635() + Environment.NewLine;
        }
    }

    /// <summary>
    /// Each step stops at its first failure and ends the command through Finish(false). Exceptions
    /// from SetupPlan are printed as errors instead of escaping; these include the one
    /// IsAdministrator throws when no disk layout is found and the NotSupportedException from
    /// GetDiskImageBackup.
    /// </summary>
    protected override void RunCommand()
    {
        Statistics.AddFeature(StatisticsFeature.SecondDestination);

        if (GetIntermediatePlan<RestoreDiskImagePlan>() == false)
        {
            Finish(false);
            return;
        }

        try
        {
            if (this.SetupPlan() == false)
            {
                Finish(false);
                return;
            }
        }
        catch (Exception ex)
        {
            ConsoleWriter.Error(ex.Message, new string[0]);
            Finish(false);
            return;
        }

        // Reached only when every setup step succeeded; the plan is saved before its ID is
        // reported.
        PlanManager.AddPlan(GetDefaultAccount);
        WriteLine2(StringTable.LoadString636());
        this.RecordId(GetDefaultAccount.ID);
    }

    /// <summary>
    /// Typed view of the inherited plan field; the cast relies on GetIntermediatePlan having
    /// created a RestoreDiskImagePlan.
    /// </summary>
    protected new RestoreDiskImagePlan GetDefaultAccount
    {
        get { return (RestoreDiskImagePlan)plan; }
    }

    bool SetupPlan()
    {
        bool allOk = true;
        base.ModeParameter();
        base.InitializeCommonParameters();

        // Links the plan to the connection that CheckMasterPassword selected.
        GetDefaultAccount.ConnectionID = ((CommandBase)this).Connection.ID;

        // The single & (not &&) runs every step even after one has failed, so each prints its own
        // errors; the result is true only if all return true. IsAdministrator is the step that
        // builds the disk restore configuration.
        return allOk &
               ApplySchedule() &
               IsAdministrator() &
               base.IsModeSet() &
               ((PlanPageBase)this).ValidateMbsAccess();
    }

    /// <summary>
    /// Registers this command's parameters on top of the base ones, then hands over to the base
    /// PrepareRun.
    /// </summary>
    protected override void PrepareRun()
    {
        ((PlanPageBase)this).GetDefaultAccount();
        base.ParameterList();

        var registry = new ParameterRegistry();
        // The encryption-password parameter info is stored in ConnectionNameParameter and marked
        // as required.
        ConnectionNameParameter = registry.GetParameterInfo(ParameterRegistry.ParameterType.EncryptionPassword);
        ConnectionNameParameter.SetRequired(true);
        ((CommandBase)this).ParameterList().Add(ConnectionNameParameter);

        CreateActionFields(CommandBase.ActionType.Restore);

        restoreDiskParameter = new CommandParameter(
            StringTable.LoadString637(),
            StringTable.LoadString638());
        restoreDiskParameter.Descriptions().Add(StringTable.LoadString639());
        restoreDiskParameter.Descriptions().Add(StringTable.LoadString640());
        ((CommandBase)this).ParameterList().Add(restoreDiskParameter);

        entireDiskParameter = new CommandParameter(
            StringTable.LoadString511(),
            StringTable.LoadString641(),
            true);
        entireDiskParameter.Descriptions().Add(StringTable.LoadString513());
        // Flag parameter: it may appear without a value, and the checks only ask whether it is
        // present.
        entireDiskParameter.SetValueRequired(false);
        ((CommandBase)this).ParameterList().Add(entireDiskParameter);

        restoreVolumeListParameter = new CommandParameter(
            StringTable.LoadString485(),
            StringTable.LoadString642());
        restoreVolumeListParameter.Descriptions().Add(StringTable.LoadString643());
        ((CommandBase)this).ParameterList().Add(restoreVolumeListParameter);

        destinationDiskParameter = new CommandParameter(
            StringTable.LoadString644(),
            StringTable.LoadString645());
        destinationDiskParameter.Descriptions().Add(StringTable.LoadString646());
        ((CommandBase)this).ParameterList().Add(destinationDiskParameter);

        restorePartitionsListParameter = new CommandParameter(
            StringTable.LoadString647(),
            StringTable.LoadString648());
        restorePartitionsListParameter.Descriptions().Add(StringTable.LoadString649());
        ((CommandBase)this).ParameterList().Add(restorePartitionsListParameter);

        base.Connection();
        CreateNotificationFields(CommandBase.ActionType.Restore);
        ((CommandBase)this).InitializeCommonParameters();

        // Builds the help text for the format parameter, one line per entry in
        // VirtualDiskFileFormatList. Every line starts with the same string-table prefix, and
        // lines after the first also get a separator. For example, two formats give prefix+name1,
        // then prefix+separator+name2.
        System.Text.StringBuilder sb = new System.Text.StringBuilder();
        bool first = true;
        sb.AppendLine();
        foreach (RestoreToVirtualDiskArgs.VirtualDiskFileFormat diskImageType in RestoreDiskImagePlan.VirtualDiskFileFormatList)
        {
            sb.Append(StringTable.LoadString650());
            if (first)
                first = false;
            else
                sb.Append(StringTable.Text307());

            sb.AppendLine(diskImageType.DisplayName);
        }

        // The value has to match one DisplayName from that list exactly, because IsAdministrator
        // looks it up with ==.
        vdTypeParameter = new CommandParameter(
            StringTable.LoadString651(),
            StringTable.LoadString652(),
            sb.ToString());
        vdTypeParameter.Descriptions().Add(StringTable.LoadString653());
        ((CommandBase)this).ParameterList().Add(vdTypeParameter);

        restoreVirtualDiskParameter = new CommandParameter(
            StringTable.LoadString654(),
            StringTable.LoadString655());
        restoreVirtualDiskParameter.Descriptions().Add(StringTable.LoadString656());
        ((CommandBase)this).ParameterList().Add(restoreVirtualDiskParameter);

        destinationPath = new CommandParameter(
            StringTable.LoadString657(),
            StringTable.LoadString658());
        destinationPath.Descriptions().Add(StringTable.LoadString659());
        ((CommandBase)this).ParameterList().Add(destinationPath);

        // Requested size for a virtual disk; IsAdministrator uses it only when it is not smaller
        // than the estimated size.
        imageSize = new CommandParameter(
            StringTable.LoadString660(),
            StringTable.LoadString661());
        imageSize.Descriptions().Add(StringTable.LoadString662());
        ((CommandBase)this).ParameterList().Add(imageSize);

        base.AddScheduleParameters();
        base.PrepareRun();
    }

    /// <summary>
    /// Adds an authentication option to the command's options before the run.
    /// </summary>
    protected override void OnPreRun()
    {
        ((CommandBase)this).ParameterList().Options().Add(
            new AuthOption(StringTable.LoadString663(),
                StringTable.LoadString664()));
    }

    /// <summary>
    /// Runs the shared checks, resolves and possibly redirects the connection, and creates
    /// restoreSession. It then validates how the restore parameters combine. Each failure prints
    /// its own error, except where a called check handles that itself, and returns false.
    /// </summary>
    protected override bool CheckMasterPassword()
    {
        if (!base.CheckMasterPassword())
            return false;

        if (!((PlanPageBase)this).InitializeCommonParameters())
            return false;

        if (!base.ValidateMbsAccess())
            return false;

        ((CommandBase)this).Connection = FindAccount(ConnectionParameter, IsArchivePlan(), ((CommandBase)this).Connection != null);
        // FindAccount is told whether a connection was already set; a null result stops the
        // command.
        if (((CommandBase)this).Connection == null)
            return false;

        // When a redirect is needed, a clone of the connection gets IsRestoreOnly and the path
        // from BackupPathParameter, replaces Connection, and has its share connected through
        // EngineSettings. Otherwise, when ParameterList() holds and the connection's BackupPath
        // differs (ordinal, case-sensitive) from the plan's RestoreSourcePrefix, a clone is
        // pointed at that prefix the same way.
        if (NeedsBackupPathRedirect())
        {
            BaseConnection connection = ((CommandBase)this).Connection.Clone();
            connection.IsRestoreOnly = true;
            connection.BackupPath = BackupPathParameter.StringValue();
            ((CommandBase)this).Connection = connection;
            EngineSettings.Instance.FindShareAndConnect(ConnectionMapper.ToShareSettings(connection));
        }
        else if (((PlanPageBase)this).ParameterList() &&
                 !string.Equals(((CommandBase)this).Connection.BackupPath, base.GetDefaultAccount.RestoreSourcePrefix, StringComparison.Ordinal))
        {
            BaseConnection connection = ((CommandBase)this).Connection.Clone();
            connection.IsRestoreOnly = true;
            connection.BackupPath = base.GetDefaultAccount.RestoreSourcePrefix;
            ((CommandBase)this).Connection = connection;
            EngineSettings.Instance.FindShareAndConnect(ConnectionMapper.ToShareSettings(connection));
        }

        // Must happen before IsAdministrator, because GetDiskImageBackup reads the session created
        // here.
        SetupConnection(((CommandBase)this).Connection);

        if (!ValidateLogSending())
            return false;

        // The entire-disk flag and a volume list exclude each other.
        if (entireDiskParameter.IsPresent() && restoreVolumeListParameter.IsPresent())
        {
            ConsoleWriter.Error(StringTable.LoadString665(), new string[0]);
            return false;
        }

        // Exactly one target is allowed: a destination disk, a destination partition or a virtual
        // disk type. This is why the three target branches in IsAdministrator never overlap.
        if (!ExactlyOneTrue(destinationDiskParameter.IsPresent(), restorePartitionsListParameter.IsPresent(), vdTypeParameter.IsPresent()))
        {
            ConsoleWriter.Error(StringTable.LoadString666(), new string[0]);
            return false;
        }

        // A size applies only to a virtual disk target.
        if (imageSize.IsPresent())
        {
            if (destinationDiskParameter.IsPresent() || restorePartitionsListParameter.IsPresent())
            {
                ConsoleWriter.Error(StringTable.LoadString667(), new string[0]);
                return false;
            }
        }

        if (restoreDiskParameter.IsPresent() && !restoreDiskParameter.IsValid(false))
        {
            ConsoleWriter.Error(StringTable.LoadString668(), new string[0]);
            return false;
        }

        // A source has to be named, either as a disk, as a volume, or both.
        if (!restoreDiskParameter.IsPresent() && !restoreVolumeListParameter.IsPresent())
        {
            ConsoleWriter.Error(StringTable.LoadString669(), new string[0]);
            return false;
        }

        // The entire-disk flag needs a source disk.
        if (entireDiskParameter.IsPresent() && !restoreDiskParameter.IsPresent())
        {
            ConsoleWriter.Error(StringTable.LoadString670(), new string[0]);
            return false;
        }

        // The volume list must be valid and hold exactly one entry; the partition branch in
        // IsAdministrator reads it as a single GUID.
        if (restoreVolumeListParameter.IsPresent())
        {
            if (!restoreVolumeListParameter.IsValid(false))
            {
                ConsoleWriter.Error(StringTable.LoadString671(), new string[0]);
                return false;
            }

            if (restoreVolumeListParameter.Values().Count == 0)
            {
                ConsoleWriter.Error(StringTable.LoadString672(), new string[0]);
                return false;
            }

            if (restoreVolumeListParameter.Values().Count > 1)
            {
                ConsoleWriter.Error(StringTable.LoadString673(), new string[0]);
                return false;
            }
        }

        // A virtual disk target needs both destinationPath and a file name in
        // restoreVirtualDiskParameter.
        if (vdTypeParameter.IsPresent())
        {
            if (!destinationPath.IsPresent())
            {
                ConsoleWriter.Error(StringTable.LoadString674(), new string[0]);
                return false;
            }

            if (!restoreVirtualDiskParameter.IsPresent())
            {
                ConsoleWriter.Error(StringTable.LoadString675(), new string[0]);
                return false;
            }
        }

        // Counts volumes on the enumerated disks, not on the backup. A partition target combined
        // with the entire-disk flag is rejected when there is more than one volume in total. For
        // example, two disks with 2 and 1 volumes give 3 and fail.
        if (restorePartitionsListParameter.IsPresent() && entireDiskParameter.IsPresent() && GetVolumeCount() > 1)
        {
            ConsoleWriter.Error(StringTable.LoadString676(), new string[0]);
            return false;
        }

        return true;
    }

    /// <summary>
    /// Disks reported by DiskEnumerator.GetDisks(null), read once and cached. They serve as restore
    /// destinations and are separate from the layout stored in the backup.
    /// </summary>
    List<DiskInfoCommunication> DiskInfoList
    {
        get
        {
            if (diskInfoList == null)
                diskInfoList = ValidateMbsAccess.GetDisks(null);

            return diskInfoList;
        }
    }

    /// <summary>
    /// Total number of volumes across all enumerated disks.
    /// </summary>
    int GetVolumeCount()
    {
        return DiskInfoList.SelectMany(d => d.Volumes).Count();
    }

    /// <summary>
    /// Intializes the list of volumes or partitions that need to be restored
    /// </summary>
    /// <returns><c>true</c>, if restore volume list was intialized, <c>false</c> otherwise.</returns>
    protected new bool IsAdministrator()
    {
        // The layout from the backup is stored on the plan. A missing layout throws rather than
        // returning false, and RunCommand prints that as an error.
        var diskInfoArray = GetDiskInfoArray();
        if (diskInfoArray == null)
            throw new Exception(StringTable.LoadString677());
        GetDefaultAccount.DiskInfo = diskInfoArray;

        // Source disk of the restore: set from the volume list, then replaced by the restore-disk
        // parameter when that is given.
        DiskInfoCommunication targetDisk = null;

        if (restoreVolumeListParameter.IsPresent())
        {
            // During restore the volume which needs to be restored need to be enabled and all other volumes will be disabled
            foreach (var d in diskInfoArray)
                foreach (var v in d.Volumes)
                    v.Enabled = false;

            // Only matching volumes whose Supported flag is set become enabled. targetDisk ends as
            // the disk of the last enabled match, and stays null if none is supported.
            foreach (var volumeGuidToRestore in restoreVolumeListParameter.Values())
            {
                var volumeGuid = Guid.Parse(volumeGuidToRestore);
                foreach (var d in diskInfoArray)
                    foreach (var v in d.Volumes)
                        if (v.WindowsVolumeIdentity == volumeGuid)
                        {
                            v.Enabled = v.Supported;
                            if (v.Enabled)
                                targetDisk = d;
                        }
            }
        }

        // SingleOrDefault throws if two backup disks share the ID, and an unknown ID is reported
        // as an error. Without a volume list, volumes keep the Enabled values from the backup
        // data, and those decide what GetRestoreDisk collects.
        if (restoreDiskParameter.IsPresent())
        {
            targetDisk = diskInfoArray.SingleOrDefault(d => d.DiskId == restoreDiskParameter.GuidValue());
            if (targetDisk == null)
            {
                ConsoleWriter.Error(StringTable.LoadString678(), new string[0]);
                return false;
            }
        }

        if (vdTypeParameter.IsPresent())
        {
            GetDefaultAccount.DiskImageRestoreType = DiskImageRestoreTypeEnum.Vhd_vmdk;

            // The format is chosen by exact DisplayName match; when nothing matches, the given
            // name is printed in the error.
            GetDefaultAccount.DiskImageFileFormat = RestoreDiskImagePlan.VirtualDiskFileFormatList.
                SingleOrDefault(df => df.DisplayName == vdTypeParameter.StringValue());
            if (GetDefaultAccount.DiskImageFileFormat == null)
            {
                ConsoleWriter.Error(StringTable.LoadString679(), new string[] { vdTypeParameter.StringValue() });
                return false;
            }

            GetDefaultAccount.VirtualImageFileName = restoreVirtualDiskParameter.StringValue();
            GetDefaultAccount.Destination = destinationPath.StringValue();

            GetDefaultAccount.OverwriteExisting = true;

            // GetRestoreDisk replaces RestoreDiskConfiguration with one disk that holds every
            // enabled volume. Activate then receives the backup layout, and the estimated size is
            // computed from that disk.
            var disk = GetRestoreDisk(targetDisk, diskInfoArray);
            disk.Activate(diskInfoArray);

            var estimatedSize = RestoreDiskImagePlan.CalculateEstimatedSize(disk);

            // The requested size is used only when it is at least the estimate. A smaller request
            // is replaced by the estimate, with a warning showing the formatted estimate; for
            // example, an estimate of 500 and a request of 400 give 500.
            if (imageSize.IsPresent())
            {
                if (estimatedSize <= imageSize.IntValue())
                    disk.Capacity = imageSize.IntValue();
                else
                {
                    ConsoleWriter.Warning(StringTable.LoadString680(), new string[] { SizeFormatter2.Format(estimatedSize) });

                    disk.Capacity = estimatedSize;
                }
            }
            else
                disk.Capacity = estimatedSize;

            disk.Name = restoreVirtualDiskParameter.StringValue();
        }

        // The destination has to be one of the enumerated disks, not a backup disk. The restore
        // disk built from the enabled volumes is then aimed at it.
        if (destinationDiskParameter.IsPresent())
        {
            GetDefaultAccount.SpecificPartitions = false;

            var destinationDiskId = destinationDiskParameter.GuidValue();
            if (DiskInfoList.Where(d => d.DiskId == destinationDiskId).ToList().Count == 0)
            {
                ConsoleWriter.Error(StringTable.LoadString681(), new string[] { destinationDiskParameter.StringValue() });
                return false;
            }

            GetRestoreDisk(targetDisk, diskInfoArray).DestinationDiskId = destinationDiskId;
        }
        else if (restorePartitionsListParameter.IsPresent())
        {
            // Maps the single volume from the volume list to one enumerated volume. The
            // destination is checked first, so a missing source returns false only after
            // GetVolumeTuple has already printed its error.
            var sourceGuid = restoreVolumeListParameter.GuidValue();
            var sourcedisk = GetVolumeTuple(diskInfoArray, sourceGuid);

            var destinationGuid = restorePartitionsListParameter.GuidValue();
            var destinationdisk = DiskInfoSorter.ToVolumeTuples(DiskInfoList).SingleOrDefault(d => d.WindowsVolumeIdentity == destinationGuid);
            if (destinationdisk == null)
            {
                ConsoleWriter.Error(StringTable.LoadString682(), new string[0]);
                return false;
            }

            if (sourcedisk == null)
                return false;

            GetDefaultAccount.SpecificPartitions = true;

            // Built directly rather than through GetRestoreDisk: one source/destination volume
            // pair, with its length taken from the source volume.
            GetDefaultAccount.RestoreDiskConfiguration = new RestoreDisk[1];
            GetDefaultAccount.RestoreDiskConfiguration[0] = new RestoreDisk()
            {
                RestoreVolumes = new List<RestoreDisk.RestoreVolume>()
                {
                    new RestoreDisk.RestoreVolume()
                    {
                        SourceVolumeId = sourcedisk,
                        DestinationVolumeId = destinationdisk,
                        Length = sourcedisk.VolumeLength
                    }
                },
                DestinationDiskId = destinationdisk.DiskId,
                SourceDiskId = sourcedisk.DiskId,
            };
        }

        return true;
    }

    /// <summary>
    /// Replaces any earlier RestoreDiskConfiguration with a one-element array and returns that
    /// element. It collects every enabled volume on every backup disk, so its content depends on
    /// the Enabled flags. SourceDiskId stays unset when targetDisk is null.
    /// </summary>
    private RestoreDisk GetRestoreDisk(DiskInfoCommunication targetDisk, DiskInfoCommunication[] diskInfoArray)
    {
        GetDefaultAccount.RestoreDiskConfiguration = new RestoreDisk[1];

        var restoreDiskConfiguration = GetDefaultAccount.RestoreDiskConfiguration[0] = new RestoreDisk();
        restoreDiskConfiguration.Name = restoreVirtualDiskParameter.StringValue();

        if (targetDisk != null)
        {
            restoreDiskConfiguration.SourceDiskId = targetDisk.DiskId;
        }

        var restoreVolumeList = new List<RestoreDisk.RestoreVolume>();

        foreach (var d in diskInfoArray)
        {
            foreach (var v in d.Volumes)
            {
                if (v.Enabled)
                {
                    var restoreVolume = RestoreDisk.RestoreVolume.FromVolumeInfo(diskInfoArray, v);
                    restoreVolumeList.Add(restoreVolume);
                }
            }
        }

        restoreDiskConfiguration.RestoreVolumes = restoreVolumeList;
        return restoreDiskConfiguration;
    }

    /// <summary>
    /// Searches the backup volumes for the given volume GUID, skipping volumes that have none. The
    /// break leaves only the inner loop, so later disks are still scanned and a later match
    /// replaces an earlier one. Prints an error and returns null when nothing matches.
    /// </summary>
    static DiskVolumeTuple GetVolumeTuple(IEnumerable<DiskInfoCommunication> diskInfoArray, Guid volumeId)
    {
        DiskVolumeTuple volGuid = null;
        foreach (var disk in diskInfoArray)
            foreach (var volume in disk.Volumes)
                if (volume.WindowsVolumeIdentity.HasValue)
                    if (volume.WindowsVolumeIdentity.Value == volumeId)
                    {
                        volGuid = new DiskVolumeTuple(disk, volume);
                        break;
                    }

        if (volGuid == null)
        {
            ConsoleWriter.Error(StringTable.LoadString683(), new string[0]);
            return volGuid;
        }

        return volGuid;
    }

    /// <summary>
    /// The layout comes from one of two sources. With a chosen history file, the file must be a
    /// disk image archive, and its restore point path is stored on the plan. Otherwise the backup
    /// is found through restoreSession and RestorePoint is cleared. Every failure returns null.
    /// </summary>
    DiskInfoCommunication[] GetDiskInfoArray()
    {
        if (historyFile != null)
        {
            if (historyFile.GetArchiveType() != ArchiveType.DiskImage)
            {
                ConsoleWriter.Report(StringTable.LoadString684(), new string[0]);
                return null;
            }

            // The restore point is created once and reused on later calls.
            if (restorePointField == null)
            {
                restorePointField = historyFile.CreateRestorePoint();
            }

            var restorePoint = restorePointField as DiskImageRestoreSource;
            if (restorePoint == null)
            {
                ConsoleWriter.Report(StringTable.LoadString685(), new string[0]);
                return null;
            }

            GetDefaultAccount.RestorePoint = ((HistoryInfo)restorePoint).GetPath();

            // An archive that is missing gives null without a message.
            if (restorePoint.GetArchive() != null)
                return restorePoint.GetArchive().DiskInfo;

            return null;
        }

        var image = GetDiskImageBackup();
        if (image == null)
        {
            ConsoleWriter.Report(StringTable.LoadString686(), new string[0]);
            return null;
        }

        GetDefaultAccount.RestorePoint = null;
        return image.DiskInfo;
    }

    /// <summary>
    /// Opens a backup browser on restoreSession's connection and source prefix, then picks a backup
    /// by the plan's restore type. DateAndTime selects the backup at the given time,
    /// NumVersionBeforeDateTime takes the latest, and every other type throws
    /// NotSupportedException.
    /// </summary>
    DiskImageBackup GetDiskImageBackup()
    {
        var backupBrowser = DiskImageBackupFactory.Create(
            ((IBackupSource)restoreSession).GetConnection(),
            ((IBackupSource)restoreSession).GetSourcePrefix(),
            !((IBackupSource)restoreSession).IsSourcePath(),
            false);
        switch (GetDefaultAccount.RestoreType)
        {
            case RestoreType.ExactPointInTime:
                throw new NotSupportedException();
            case RestoreType.DateAndTime:
                return backupBrowser.GetBackupAtTime(restoreTypeField.GetDateTime());
            case RestoreType.NumVersionBeforeDateTime:
                return backupBrowser.GetLatestBackup();
            default:
                throw new NotSupportedException();
        }
    }

    /// <summary>
    /// Sets up the session that GetDiskImageBackup reads. It is not restore-only and has delete,
    /// sync, list-only and cache all off. The encryption password, packet size and parallel upload
    /// limit come from ConsoleMode2, and archive mode comes from IsArchiveSupported.
    /// </summary>
    void SetupConnection(BaseConnection source)
    {
        restoreSession = new RestoreSession(source);
        restoreSession.SetRestoreOnly(false);
        restoreSession.SetEncryptionPassword(ConsoleMode2.GetEncryptionPassword());
        restoreSession.SetDeleteMode(false);
        restoreSession.SetArchiveMode(IsArchiveSupported());
        restoreSession.SetSyncMode(false);
        restoreSession.SetListOnly(false);
        restoreSession.SetUseCache(false);
        restoreSession.SetTransferPacketSize(ConsoleMode2.GetTransferPacketSize());
        restoreSession.SetMaximumParallelUploads(ConsoleMode2.GetMaximumParallelUploads());
    }

    /// <summary>
    /// Hides the base member with a DiskEnumerator that is created on first read and shared by all
    /// later reads, including DiskInfoList.
    /// </summary>
    protected new DiskEnumerator ValidateMbsAccess
    {
        get
        {
            if (diskEnumerator == null)
                diskEnumerator = new DiskEnumerator();

            return diskEnumerator;
        }
    }

    /// <summary>
    /// Counts true values and stops once more than one has been seen. For example, (true, false,
    /// true) stops at 2 and returns false, all false gives 0 and false, and only a single true
    /// returns true.
    /// </summary>
    public bool ExactlyOneTrue(params bool[] p_bools)
    {
        int count = 0;
        for (int i = 0; i < p_bools.Length; i++)
        {
            if (p_bools[i])
                count++;

            if (count > 1)
                break;
        }

        return count == 1;
    }
}
