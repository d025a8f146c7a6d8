/*
 * Deletes backed-up files, folders and, when archives are supported, a whole archive container or
 * one of its generations from a storage account. CheckMasterPassword rejects archive parameters in
 * modes without archive support, then defers to ValidateMbsAccess. RunCommand resolves the
 * account, connects shares if needed and checks the connection. It deletes the archive first, then
 * expands the given paths into backup versions grouped by account. Each group is deleted through a
 * ProgressNotifier whose events update deletedCount and Output.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using App.Strings;
using TorbeRo.Backup.CommandLine.Output;
using TorbeRo.Backup.CommandLine.Properties;
using TorbeRo.Backup.Engine;
using TorbeRo.Backup.Engine.DBUtils.Archive;
using TorbeRo.Backup.Engine.WebService.MBS;

public class DeleteFilesAndFoldersCommand : CommandBase
{
    /// <summary>
    /// Set when the account is a share, so ExitProgram disconnects all shares at the end of
    /// RunCommand.
    /// </summary>
    private bool disconnectShares;
    private CommandParameter containerParameter;
    private CommandParameter archiveMarker;
    private CommandParameter filePath;
    private CommandParameter folderPath;
    /// <summary>
    /// Incremented by DeleteNotifier and ArchiveDeleteNotifier for each deleted item and logged
    /// once at the end of RunCommand.
    /// </summary>
    private int deletedCount;

    public DeleteFilesAndFoldersInfo Output = new DeleteFilesAndFoldersInfo();

    public override CommandParameter GetParameter()
    {
        return new CommandParameter(Resources.strDeleteFileAndFolderCommand, Resources.DeleteDescription + Environment.NewLine);
    }

    protected override void PrepareRun()
    {
        ParameterRegistry registry = new ParameterRegistry();
        ConnectionParameter = registry.GetParameterInfo(ParameterRegistry.ParameterType.Account);
        ParameterList().Add(ConnectionParameter);

        containerParameter = new CommandParameter(Resources.strContainer, Resources.strContainer, null, Resources.strContainerValueName);
        containerParameter.Examples.Add(StringTable.LookupString1085());
        // The default-container text embeds a newly generated GUID each time PrepareRun runs.
        containerParameter.AdvancedDescription = string.Format(Resources.DefaultContainerValue, Guid.NewGuid());
        ParameterList().Add(containerParameter);
        containerParameter.IsVisible = ConsoleMode2.SupportsArchive();

        archiveMarker = new CommandParameter(Resources.strArchiveMarker, Resources.strArchiveMarker, null, Resources.strArchiveMarkerValueName);
        archiveMarker.Examples.Add(Resources.strArchiveMarkerExample);
        // The help text states a time window ending at the current UTC time. Its start is a fixed
        // number of seconds earlier, and both ends are converted to local time when PrepareRun
        // builds the help.
        archiveMarker.AdvancedDescription = string.Format(Resources.strArchiveMarkerMustBeInInterval, containerParameter.DisplayName, (DateTime.UtcNow - TimeSpan.FromSeconds(1048576)).ToLocalTime(), DateTime.UtcNow.ToLocalTime());
        ParameterList().Add(archiveMarker);
        archiveMarker.IsVisible = ConsoleMode2.SupportsArchive();

        // filePath and folderPath may be given several times; RunCommand iterates their Values.
        filePath = new CommandParameter(StringTable.LoadString408(), Resources.strSpecifiesPathToDeleteOptionHelp);
        filePath.Examples.Add(StringTable.LookupString978());
        ParameterList().Add(filePath);

        folderPath = new CommandParameter(StringTable.Text305(), Resources.strSpecifiesFolderToDeleteOptionHelp);
        folderPath.Examples.Add(StringTable.LookupString979());
        ParameterList().Add(folderPath);

        InitializeCommonParameters();
        base.PrepareRun();
    }

    protected override string GetCommandName()
    {
        return Resources.strDeleteFileAndFolderCommandHelp;
    }

    protected override bool CheckMasterPassword()
    {
        if (!base.CheckMasterPassword())
        {
            return false;
        }

        // Example: the mode has no archive support and a container is given, so the error names
        // both archive parameters and the check fails.
        if (!ConsoleMode2.SupportsArchive())
        {
            if (containerParameter.IsSet || archiveMarker.IsSet)
            {
                ConsoleWriter.WriteError(Resources.strParametersNotSupportedInThisMode, containerParameter.Name, archiveMarker.Name);
                return false;
            }
        }

        return ValidateMbsAccess();
    }

    protected override void RunCommand()
    {
        // Reset so the count logged at the end covers only this run.
        deletedCount = 0;
        EngineSettings.Instance.Proxer.ApplyProxy();
        if (ProductSettings.Instance.IsMbs)
        {
            // For MBS products the account information is refreshed before the account is looked
            // up.
            MBSWebHelper.UpdateAccount(null, true, null, true);
        }

        // The second argument is true only when archive parameters are used in an archive-capable
        // mode; the third reports whether a connection already existed. A null result ends the
        // command unsuccessfully.
        Connection = FindAccount(ConnectionParameter, ConsoleMode2.SupportsArchive() && (containerParameter.IsSet || archiveMarker.IsSet), Connection != null);

        if (Connection == null)
        {
            Finish(false);
            return;
        }

        string shareAccountID = Connection.AccountID;

        // Share accounts are connected before any data is read; disconnectShares records that they
        // must be disconnected afterwards.
        if (ShareUtils.IsShareID(shareAccountID))
        {
            EngineSettings.Instance.FindShareAndConnect(shareAccountID);
            disconnectShares = true;
        }

        Output.Account.Name = Connection.DisplayName;
        Output.Account.ID = Connection.ID;

        RestoreSession accountWithBucket = new RestoreSession(Connection);
        try
        {
            // The connection status is recorded only when IsValid returns true. An exception from
            // the check ends the command.
            if (accountWithBucket.Connection.IsValid())
            {
                Output.Account.Connection = Resources.wordConnected;
                WriteLine2(Resources.strConnectionInitializedMessage);
            }
        }
        catch (Exception ex)
        {
            ConsoleWriter.WriteError(Resources.strConnectionErrorMessage, ex.Message);
            Finish(false);
            return;
        }

        // Archive deletion needs both product archive support and a container. A marker given
        // without a container has no effect here.
        if (ProductSettings.Instance.IsArchiveSupport && containerParameter.IsSet)
        {
            DeleteArchive(new FileSearcher(accountWithBucket, false));
        }

        List<HistoryInfo> deleteItems = new List<HistoryInfo>();

        if (filePath.IsSet)
        {
            // Paths not found on the account produce a warning and are skipped. Found items are
            // logged, listed in Output.ToDelete and queued for deletion.
            foreach (string sourcePath in filePath.Values)
            {
                FileItem file = accountWithBucket.FindFile(sourcePath);
                if (file != null)
                {
                    deleteItems.Add(file);
                    WriteLineFormat(Resources.strDeleteFileMarkedForDeletion, sourcePath);
                    AppLog.LogNotice(string.Format(Resources.wordMarkAndSweep, file.FullPath));
                    Output.ToDelete.Add(sourcePath);
                }
                else
                {
                    ConsoleWriter.WriteWarning(Resources.strFileNotFound, sourcePath);
                }
            }
        }

        if (folderPath.IsSet)
        {
            foreach (string sourcePath in folderPath.Values)
            {
                FolderItem folder = accountWithBucket.FindFolder(sourcePath);
                if (folder != null)
                {
                    deleteItems.Add(folder);
                    WriteLineFormat(Resources.strDeleteFolderMarkedForDeletion, sourcePath);
                    AppLog.LogNotice(string.Format(Resources.wordMarkAndSweep, folder.FullPath));
                    Output.ToDelete.Add(sourcePath);
                }
                else
                {
                    ConsoleWriter.WriteWarning(Resources.strFolderNotFound, sourcePath);
                }
            }
        }

        // Logs each found item to MBS before deletion; this has effect only for MBS products.
        deleteItems.ForEach(DeleteItemLogMBS);

        // Walks breadth-first over the queue. A file adds all its versions, or writes an error
        // when it has none. A folder adds the versions of its direct files and enqueues its
        // subfolders. Example: folder A holds file f with 2 versions and subfolder B holding file
        // g with 1 version, on one account, giving one list of 3 versions.
        Queue<HistoryInfo> queue = new Queue<HistoryInfo>(deleteItems);
        Dictionary<IBackupSource, List<BackupVersion>> delete = new Dictionary<IBackupSource, List<BackupVersion>>();
        while (queue.Count > 0)
        {
            HistoryInfo item = queue.Dequeue();
            // Versions are grouped by item.Account so each backup source gets a single Delete call
            // over its own connection.
            if (!delete.ContainsKey(item.Account)) delete.Add(item.Account, new List<BackupVersion>());

            if (item is BackupVersion)
            {
                delete[item.Account].Add(item as BackupVersion);
            }
            else if (item is FileItem)
            {
                if ((item as FileItem).Versions.Count > 0)
                    delete[item.Account].AddRange((item as FileItem).Versions);
                else ConsoleWriter.WriteError(string.Format(Resources.strCantDeleteFolder, item.Path));
            }
            else if (item is FolderItem)
            {
                foreach (FileItem file in (item as FolderItem).Files) delete[item.Account].AddRange(file.Versions);
                foreach (FolderItem folder in (item as FolderItem).Subfolders) queue.Enqueue(folder);
            }
        }

        if (delete.Count > 0)
        {
            foreach (var account2del in delete.Keys)
            {
                using (ProgressNotifier notifier = new ProgressNotifier(account2del))
                {
                    notifier.DeleteEvent += DeleteNotifier;
                    notifier.Delete(account2del.Connection, delete[account2del]);

                    // Delete may return while notifications are still pending. Polling every 500
                    // ms until IsNotifying is false keeps the notifier alive, and deletedCount
                    // incomplete, no longer than needed.
                    while (notifier.IsNotifying())
                    {
                        System.Threading.Thread.Sleep(500);
                    }
                }
            }
        }

        // Logs the total of archive and version deletions counted by the two handlers.
        AppLog.LogNotice(string.Format(Resources.strDeletePluginResult, deletedCount, Connection.DisplayName));

        ReturnResult();
        ExitProgram(disconnectShares);
    }

    /// <summary>
    /// Finds the container named by the container parameter and warns if it is absent. With a
    /// marker it picks the first non-broken generation whose Archive.Marker equals the value, then
    /// falls back to one whose Name equals it. Without a marker the whole container is collected
    /// for deletion.
    /// </summary>
    private void DeleteArchive(FileSearcher dataInfo)
    {
        BunchInfo archive = dataInfo.GetArchive(containerParameter.Value);

        if (archive == null)
        {
            ConsoleWriter.WriteWarning(Resources.strDeletePluginArchiveNotFound, containerParameter.Value);
            return;
        }

        IEnumerable<DeletionTarget> archivesToDel = null;
        if (archiveMarker.IsSet)
        {
            GenerationInfo2 generation = archive.Generations.Where(p => p.Archive.Marker == archiveMarker.Value && p.Archive.BrokenType == ArchiveBrokenTypes.NotBroken).FirstOrDefault();
            if (generation == null)
            {
                generation = archive.Generations.Where(p => p.Name == archiveMarker.Value && p.Archive.BrokenType == ArchiveBrokenTypes.NotBroken).FirstOrDefault();
            }

            if (generation == null)
            {
                ConsoleWriter.WriteWarning(Resources.strDeletePluginArchiveWithSpecifiedMarkerNotFound, archiveMarker.Value);
                return;
            }

            archivesToDel = DeletionTarget.Collect(new GenerationInfo2[] { generation }, null);
            DeleteItemLogMBS(generation);
        }
        else
        {
            archivesToDel = DeletionTarget.Collect(new BunchInfo[] { archive }, null);
            DeleteItemLogMBS(archive);
        }

        if (archivesToDel.Any())
        {
            // Zeroes the count again just before archive deletions start.
            deletedCount = 0;

            using (ProgressNotifier notifier = new ProgressNotifier(dataInfo))
            {
                notifier.ArchiveDeleteEvent += ArchiveDeleteNotifier;
                notifier.Delete(archivesToDel);

                while (notifier.IsNotifying())
                {
                    System.Threading.Thread.Sleep(500);
                }
            }
        }
        else
        {
            ConsoleWriter.WriteWarning(Resources.strDeletePluginFilesConnectedWithArchiveNotFind);
        }
    }

    private void ExitProgram(bool disconnect)
    {
        if (disconnect)
        {
            EngineSettings.Instance.DisconnectAllShares();
        }
    }

    /// <summary>
    /// A batch result counts each DeletedItemResult as deleted and reports every other item as an
    /// error. A single result is always counted as deleted.
    /// </summary>
    private void DeleteNotifier(object sender, DeleteEventArgs arg)
    {
        var group = arg.Result as BatchDeleteResult;
        if (group != null)
        {
            foreach (ErrorInfo r in group.Items)
            {
                if (r is DeletedItemResult)
                {
                    WriteLineFormat(Resources.strDeleteFolderObjectsWasDeleted, r.Path);
                    Output.Deleted.Add(r.Path);
                    deletedCount++;
                }
                else
                {
                    ConsoleWriter.WriteError(Resources.strDeletePluginExceptionDuringDeleteWith01, r.Path);
                }
            }
        }
        else
        {
            WriteLineFormat(Resources.strDeleteFolderObjectsWasDeleted, arg.Result.Path);
            Output.Deleted.Add(arg.Result.Path);
            deletedCount++;
        }
    }

    public void ReturnResult()
    {
        this.SendOutput<DeleteFilesAndFoldersInfo>(Output);
    }

    /// <summary>
    /// Sends the item's modification time to the MBS deletion log, only for MBS products.
    /// </summary>
    private void DeleteItemLogMBS(HistoryInfo item)
    {
        if (ProductSettings.Instance.IsMbs)
        {
            MBSWebHelper.LoggingDeleteData(item.ModificationTime, null);
        }
    }

    /// <summary>
    /// Counts every archive deletion event, including unrecognized targets. Generations are
    /// recorded by Name, bunches by Identifier, and any other target by ToString.
    /// </summary>
    private void ArchiveDeleteNotifier(object sender, ArchiveDeleteEventArgs arg)
    {
        deletedCount++;
        var generation = arg.Result.Target as GenerationInfo2;
        if (generation != null)
        {
            WriteLineFormat(Resources.strDeletePluginArchiveObjectsWasDeleted, generation.Name);
            Output.Deleted.Add(string.Format(Resources.strArchiveWasDeleted, generation.Name));
            return;
        }

        var bunch = arg.Result.Target as BunchInfo;
        if (bunch != null)
        {
            WriteLineFormat(Resources.strDeletePluginBunchObjectsWasDeleted, bunch.Identifier);
            Output.Deleted.Add(string.Format(Resources.strBunchWasDeleted, bunch.Identifier));
            return;
        }

        Output.Deleted.Add(arg.Result.Target.ToString());
    }
}
