/*
 * Runs a file-level backup of a PostgreSQL data directory. It validates the plan's directories and
 * connection settings and places a marker file in the data directory. It then copies the data
 * directory, and in one mode the xlog directory, through the error tracker, and walks the resolved
 * tree to queue every file for upload. File versions reported back by the transfer are added to a
 * PostgreSQLBackupData record, which is written to an XML history file, uploaded unencrypted and
 * saved to the catalog. The retention policy then picks history items to delete, and the
 * notification and event-log overrides report the run's status counters.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Text;
using System.IO;

using App.Strings;
using TorbeRo.Backup.Engine;
using TorbeRo.Backup.Engine.Plan;
using TorbeRo.Backup.Engine.PlanHistory;
using TorbeRo.Backup.Engine.PostgreSQL;
using TorbeRo.Backup.Engine.Utils;
using TorbeRo.Backup.Engine.Status;

using TorbeRo.Backup.Engine.WebService;
using TorbeRo.Backup.BackupService;
using TorbeRo.Backup.Engine.BackupBrowser.PostgreSQL;
using TorbeRo.Base;


/// <summary>
/// Backup engine for a BackupPostgreSQLPlan whose fields hold the state of one run. When
/// isIncremental is true, the WAL commands in GetBackupSettings2 and PgStart are skipped, and
/// subfolders named like xlogdir are walked together with the rest of the tree.
/// </summary>
internal class PostgreSqlBackupJob : BackupEngineBase
{
    /// <summary>
    /// Upload queue created in RunBackup from the adjusted backup options; it stays null until
    /// then, which is why GetUploadedFilesCount checks it.
    /// </summary>
    private ArchiveWriter fileTransfer;
    protected bool isIncremental;

    /// <summary>
    /// Hides the base method and casts the runner's plan to BackupPostgreSQLPlan, so every plan
    /// setting in this class is read through this cast; a plan of another type makes the cast throw
    /// InvalidCastException.
    /// </summary>
    protected new BackupPostgreSQLPlan GetRestoreBudget()
    {
        return (BackupPostgreSQLPlan)((BackupPlanRunner<ArchiveErrorContext>)this).GetRestoreBudget();
    }

    /// <summary>
    /// Collects this run's metadata: flags, creation time, one entry per uploaded file, summed
    /// sizes and empty folder names. It is serialized into the history file and passed to
    /// Catalog.SaveToFile at the end of a successful run.
    /// </summary>
    private PostgreSQLBackupData PgSQLData = new PostgreSQLBackupData();
    /// <summary>
    /// File names that ProcessDirectory skips. They are compared with a lower-cased file name, so
    /// an entry matches only if the table returns it in lower case. RunBackup also looks for the
    /// first entry inside the data directory before it copies anything.
    /// </summary>
    protected readonly string[] skippedFileNames = new string[] { StringTable.GetString633(), StringTable.GetString634(), StringTable.GetString635(), StringTable.GetString636(), StringTable.GetString637() };

    /// <summary>
    /// Saves the Initializing status as soon as the job is constructed, before RunBackup runs.
    /// </summary>
    public PostgreSqlBackupJob(BackupPostgreSQLPlan bPlan) : base(bPlan, new BackupTaskContext())
    {
        ((BackupEngine)this).GetPlanStatus().Save(ExecutionStatus.Initializing);
    }

    /// <summary>
    /// Each cancel check throws OperationCanceledException, and the empty catch below swallows it,
    /// so a cancelled run ends quietly after the finally block. Any other exception, such as a
    /// failed validation, leaves RunBackup after the finally block has run.
    /// </summary>
    protected override void RunBackup()
    {
        // Holds the marker path only while the marker may exist on disk. It is set to null after
        // the normal deletion, so the finally block then does nothing.
        string markerFile = null;
        try
        {
            // Checks the data directory through PgHelper before timers start; the same directory
            // is checked again below through ArchivePathHelper.
            if (!PgHelper.DirectoryExists(GetRestoreBudget().DataDirectory))
                throw new Exception(string.Format(StringTable.GetString638(), GetRestoreBudget().DataDirectory));

            StartTimers();
            // Writes through the shared EngineConfiguration instance, so synchronous file transfer
            // stays switched on for the whole engine configuration, not only for this job.
            EngineConfiguration.Instance.Connection.AdvancedOptions.UseSynchronousTransferForFiles = true;

            PgSQLData.Compressed = GetRestoreBudget().UseCompression;
            PgSQLData.Encrypted = GetRestoreBudget().UseEncryption;
            // CreateDateUTC also becomes the modification time of the uploaded history file.
            PgSQLData.CreateDateUTC = DateTime.UtcNow;

            PgSQLData.DedupDatabaseName = GetRestoreBudget().PgDatabaseName;

            // This options object is kept for the rest of the run; encryption on it is switched
            // off and restored around the history-file upload.
            BackupOptions fileSettings = ((BackupPlanRunner<ArchiveErrorContext>)this).GetBackupSettings2();

            if (InterruptReason == EngineInterruptedReason.None)
            {
                // Sets an exclude filter, turns off VSS and the fast NTFS scan, and turns on
                // differential upload. SetBackupOptions applies these settings before
                // CreateTransfer builds fileTransfer from them.
                fileSettings.BackupFilter.FilterType = FilterTypes.Exclude;
                fileSettings.IsSimple = false;
                fileSettings.UseVSSFullMode = false;
                fileSettings.AlwaysUseVSS = false;
                fileSettings.UseFastNtfsScan = false;
                fileSettings.UseVSSForDifferentialUpload = false;
                fileSettings.UseDifferentialUpload = true;
                BackupOptionsHelper.SetBackupOptions(true, fileSettings);
                ((BackupPlanRunner<ArchiveErrorContext>)this).ToWebActionInfo(new ArchiveErrorContext(Plan.ID, Catalog, ((BackupEngine)this).GetPlanStatus(), ((BackupEngine)this).GetErrorTracker()));
                ((BackupPlanRunner<ArchiveErrorContext>)this).GetPendingBytes().SetStuffMode(false);
                ((BackupPlanRunner<ArchiveErrorContext>)this).GetPendingBytes().ItemProcessed += new EventHandler<ItemEventArgs>(OnItemProcessed);
                fileTransfer = CreateTransfer(fileSettings, GetRunContext(), ((BackupEngine)this).GetPlanStatus());
                // Each file version reported when collection finishes is added to PgSQLData
                // through ToWebActionInfo.
                fileTransfer.CollectingFilesFinished += new EventHandler<TorbeRo.Backup.Engine.Utils.EventArgs<ProgressParams>>(FileTransferCollectingFilesFinished);
            }

            if (InterruptReason == EngineInterruptedReason.None)
            {
                // Each failed check logs an error and throws. markerFile is still null at this
                // point, so the finally block deletes nothing.
                if (!ArchivePathHelper.DirectoryExists(GetRestoreBudget().DataDirectory))
                {
                    Logger.Error(StringTable.GetString639(), GetRestoreBudget().DataDirectory);
                    throw new Exception(string.Format(StringTable.GetString640(), GetRestoreBudget().DataDirectory));
                }

                if (!ArchivePathHelper.DirectoryExists(GetRestoreBudget().BaseDirectory))
                {
                    Logger.Error(StringTable.GetString641(), GetRestoreBudget().BaseDirectory);
                    throw new Exception(string.Format(StringTable.GetString642(), GetRestoreBudget().BaseDirectory));
                }

                if (string.IsNullOrEmpty(GetRestoreBudget().PgHostName))
                {
                    Logger.Error(StringTable.GetString643());
                    throw new Exception(StringTable.GetString643());
                }

                if (GetRestoreBudget().PgPort < 0 && GetRestoreBudget().PgPort > 65535)
                {
                    Logger.Error(StringTable.GetString644());
                    throw new Exception(StringTable.GetString644());
                }
            }

            // IsServiceOn holds the result of CheckRepositoryServiceIsOff. When it is false, the
            // recovery-file check, the marker start time, the WAL commands and the second xlog
            // copy all run.
            bool IsServiceOn = GetRestoreBudget().CheckRepositoryServiceIsOff();
            PgBackupMarker BackupLock = new PgBackupMarker() { DataDir = GetRestoreBudget().DataDirectory };
            // If the marker reports itself active, the run throws before markerFile is set, so the
            // finally block leaves that existing marker untouched.
            if (BackupLock.IsActive)
            {
                Logger.Error(StringTable.GetString645());
                throw new Exception(StringTable.GetString646());
            }
            // From here on, any exception makes the finally block delete the marker file if it
            // exists.
            markerFile = BackupLock.FileName;

            string xlogPath;

            if (!IsServiceOn)
            {
                // The recovery file name is the first entry of skippedFileNames, looked up inside
                // the data directory.
                string recoveryconfPath = PathHelper.CombinePath(GetRestoreBudget().DataDirectory, StringTable.GetString633());

                if (FileOps.FileExists(recoveryconfPath))
                {
                    // For each of the two line prefixes, the last matching line wins. If reading
                    // fails, the error is logged and the values stay null. The exception below is
                    // thrown in every case and carries whatever was captured.
                    string restore_command = null;
                    string archive_cleanup_command = null;
                    try
                    {
                        string line;
                        using (StreamReader reader = new StreamReader(recoveryconfPath))
                        {
                            while ((line = reader.ReadLine()) != null)
                            {
                                if (line.StartsWith(StringTable.GetString647(), StringComparison.InvariantCultureIgnoreCase))
                                    restore_command = line;
                                else if (line.StartsWith(StringTable.GetString648(), StringComparison.InvariantCultureIgnoreCase))
                                    archive_cleanup_command = line;
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        Logger.Error(StringTable.GetString649(), ex);
                    }
                    throw new Exception(string.Format(StringTable.GetString650(), restore_command, archive_cleanup_command));
                }

                // The start time is set before GetBackupSettings2, which is this class's own
                // version, sends its WAL commands.
                BackupLock.StartTime = DateTime.UtcNow;
                GetBackupSettings2();
            }

            // Copies the data directory and any junction targets found under it; the returned
            // context is not used.
            StartTransfer(GetRestoreBudget().DataDirectory);
            // Computed once and used both for the second copy and for the later xlog walk.
            xlogPath = PathHelper.CombinePath(GetRestoreBudget().DataDirectory, GetRestoreBudget().xlogdir);

            // Sends two WAL commands through ArchiveWalLog unless the job is incremental.
            PgStart();

            // FinishTime is set after PgStart. The xlog directory is copied a second time only
            // when IsServiceOn is false.
            BackupLock.FinishTime = DateTime.UtcNow;
            if (!IsServiceOn)
                StartTransfer(xlogPath);

            // The marker is removed here on the normal path. If an exception is thrown earlier,
            // the finally block removes it.
            FileOps.DeleteFile(BackupLock.FileName);
            markerFile = null;
            BackupLock = null;

            // cancel?
            if (InterruptReason != EngineInterruptedReason.None)
            {
                throw new OperationCanceledException();
            }

            // Reads the version file into PgSQLData when it is present; if it is absent,
            // PgVersionShareString is left unset.
            string vf = PathHelper.CombinePath(GetRestoreBudget().DataDirectory, StringTable.GetString651());
            if (System.IO.File.Exists(vf))
            {
                PgSQLData.PgVersionShareString = System.IO.File.ReadAllText(vf);
            }

            // The Version constructor throws if the executing assembly's FileVersion string cannot
            // be parsed.
            PgSQLData.BackupVersion = new Version(FileVersionInfo.GetVersionInfo(System.Reflection.Assembly.GetExecutingAssembly().Location).FileVersion);

            // The queued count from this walk is not used. An empty basePath means files directly
            // in the data directory get an empty archive base path.
            int dummy = 0;
            ProcessDirectory(string.Empty, ((BackupEngine)this).GetErrorTracker().ResolvePath(GetRestoreBudget().DataDirectory, cancelState), out dummy);

            // cancel?
            if (InterruptReason != EngineInterruptedReason.None)
            {
                throw new OperationCanceledException();
            }

            // When the base's GetRestoreBudget overload returns true, fileTransfer is also passed
            // to the base ToWebActionInfo as a BackupHistory.
            if (base.GetRestoreBudget())
            {
                base.ToWebActionInfo((BackupHistory)fileTransfer);
            }

            ((BackupPlanRunner<ArchiveErrorContext>)this).GetPendingBytes().Flush();

            // Pending bytes are always flushed but committed only when the run is not interrupted.
            // The base status flag read next decides whether the xlog pass and the history file
            // happen.
            if (InterruptReason == EngineInterruptedReason.None)
            {
                ((BackupPlanRunner<ArchiveErrorContext>)this).GetPendingBytes().Commit();
            }
            // cancel?
            bool succeeded = base.GetPlanStatus();
            if (InterruptReason != EngineInterruptedReason.None)
            {
                throw new OperationCanceledException();
            }

            if (succeeded)
            {
                // The xlog pass resets the pending bytes so it forms its own batch, then walks
                // xlogPath using xlogdir as the base path. With that base path, ProcessDirectory
                // treats files as WAL files and trims their names.
                if (!IsServiceOn)
                {
                    ((BackupPlanRunner<ArchiveErrorContext>)this).GetPendingBytes().Reset();
                    // cancel?
                    if (InterruptReason != EngineInterruptedReason.None)
                    {
                        throw new OperationCanceledException();
                    }

                    ProcessDirectory(GetRestoreBudget().xlogdir, ((BackupEngine)this).GetErrorTracker().ResolvePath(xlogPath, cancelState), out dummy);
                    // A zero count adds the full xlogPath here. ProcessDirectory has already added
                    // its relative base path for the same case, so an empty xlog folder is
                    // recorded under two names.
                    if (dummy == 0)
                    {
                        PgSQLData.EmptyFolderNames.Add(xlogPath);
                    }

                    // cancel?
                    if (InterruptReason != EngineInterruptedReason.None)
                    {
                        throw new OperationCanceledException();
                    }

                    ((BackupPlanRunner<ArchiveErrorContext>)this).GetPendingBytes().Flush();
                    if (InterruptReason == EngineInterruptedReason.None)
                    {
                        ((BackupPlanRunner<ArchiveErrorContext>)this).GetPendingBytes().Commit();
                    }
                    // cancel?
                    succeeded = base.GetPlanStatus();
                    if (InterruptReason != EngineInterruptedReason.None)
                    {
                        throw new OperationCanceledException();
                    }
                }

                // history file

                string historyFile = PathHelper.GenerateBackupHistoryFile();

                // The history file captures PgSQLData as it stands after both passes, with its
                // timestamp set to the run's creation time.
                SerializeHelper<PostgreSQLBackupData>.ToXml(historyFile, PgSQLData);
                ((IMetadataFile)new MetadataFile(historyFile)).SetModificationTimeUtc(PgSQLData.CreateDateUTC);

                // Encryption is switched off only for the history-file upload and commit, then
                // restored in finally if it was on before. An exception during the upload
                // therefore cannot leave encryption disabled.
                bool UseEncryption = fileSettings.UseEncryption;
                try
                {
                    fileSettings.UseEncryption = false;
                    BackupOptionsHelper.SetBackupOptions(true, fileSettings);
                    fileTransfer.AddFilesToQueue(new FileUploadTask(historyFile, TransferItemContext.Create(true, TransferItemContext.GetDefaultBase()), cancelState), false);
                    ((BackupPlanRunner<ArchiveErrorContext>)this).GetPendingBytes().Commit();
                }
                finally
                {
                    if (UseEncryption)
                    {
                        fileSettings.UseEncryption = true;
                        BackupOptionsHelper.SetBackupOptions(true, fileSettings);
                    }
                }

                try
                {
                    // Only the local copy is deleted; a failure is logged and does not stop the
                    // run.
                    FileOps.DeleteFile(historyFile);
                }
                catch (Exception ex)
                {
                    Logger.Error(StringTable.GetString293(), ex);
                }
            }
            if (InterruptReason == EngineInterruptedReason.None && succeeded)
            {
                // The catalog receives PgSQLData only when the run succeeded and was not
                // interrupted.
                Catalog.SaveToFile(PgSQLData);
            }

            if (InterruptReason == EngineInterruptedReason.None)
            {
                ((BackupEngine)this).GetPlanStatus().Save(ExecutionStatus.Purging);
                ((BackupEngine)this).GetPlanStatus().Progress = 85;
                // Purging sets progress to 85 and takes a read lock on BackupJob.
                // HistoryPurgeProcessor applies the plan's retention policy against the catalog.
                // The resulting deletes are queued through a DataWriter, which the using block
                // disposes after WaitForTransfer returns.
                BackupJob.LockForReading();
                List<DeleteItem> toDelete = new List<DeleteItem>();
                HistoryPurgeProcessor proc = new HistoryPurgeProcessor(((BaseBackupPlan)GetRestoreBudget()).GetRetentionPolicy(), Catalog, BackupJob, ((BackupEngine)this).GetInstanceMutex());
                proc.CancelableProcess(cancelState);
                toDelete.AddRange(proc.FilesToDelete);
                ((BackupEngine)this).GetPlanStatus().FilesToDeleteCount = toDelete.Count;
                ((BackupEngine)this).GetPlanStatus().Progress = 85;
                Logger.Info(StringTable.GetString482(), toDelete.Count);
                using (DataWriter FilesToDeleteChangeLocking = CreateTransfer(Catalog, true))
                {
                    QueueDeleteBatch(FilesToDeleteChangeLocking, new List<BackupOperation>(toDelete));
                    WaitForTransfer();
                }
                Logger.Info(StringTable.GetString652());
            }
        }
        catch (OperationCanceledException)
        {
        }
        finally
        {
            // Deletes the marker if an exception left it behind. On the normal path markerFile is
            // already null here.
            if (markerFile != null && FileOps.FileExists(markerFile))
                FileOps.DeleteFile(markerFile);
        }
    }

    /// <summary>
    /// Yields only the targets of reparse-point (junction) subdirectories and descends into each
    /// target. Ordinary subdirectories are not searched, so a junction nested under a plain folder
    /// is not found. Example: data/a linking to X, and X/b linking to Y, yields X and then Y.
    /// </summary>
    IEnumerable<string> EnumerateRecursive(string sourceDirectory)
    {
        foreach (var srcDirectory in ArchivePathHelper.GetDirectories(sourceDirectory))
        {
            if (((IMetadataFile)new FileSystemEntry(srcDirectory)).GetAttributes().HasFlag(FileAttributes.ReparsePoint))
            {
                var trueTarget = FileDateReader.GetTrueDirectoryPathForJunction(srcDirectory);
                yield return trueTarget;
                foreach (var child in EnumerateRecursive(trueTarget))
                    yield return child;
            }
        }
    }

    /// <summary>
    /// Recursively queues uploads, using basePath as the archive-relative folder and
    /// sourceDirectory as the real disk location, and records folders that end up with nothing
    /// queued. The out parameter is overwritten by each recursive call. For example, with two
    /// walked subfolders, the last of them queuing 0 tasks, plus 3 files, the result is 0 + 3 + 2 =
    /// 5.
    /// </summary>
    void ProcessDirectory(string basePath, string sourceDirectory, out int cntTasksQueued)
    {
        cntTasksQueued = 0;
        int cntReallyQueued = 0;
        // cancel?
        if (InterruptReason != EngineInterruptedReason.None)
        {
            throw new OperationCanceledException();
        }

        // An empty basePath stays empty. A non-empty one that does not end with the separator is
        // rebuilt through the table format after trailing backslashes are trimmed.
        if (!string.IsNullOrEmpty(basePath) && !basePath.EndsWith(StringTable.GetSeparatorString()))
            basePath = string.Format(StringTable.GetString653(), basePath.TrimEnd(new char[] { '\\' }));

        foreach (string srcDirectory in ArchivePathHelper.GetDirectories(sourceDirectory))
        {
            string folderName = PathHelper.GetFileName(srcDirectory);

            // Subfolders named like xlogdir, compared case-insensitively, are skipped unless
            // isIncremental is set. Every walked subfolder adds one to cntReallyQueued, even if it
            // turns out empty.
            if (!folderName.Equals(GetRestoreBudget().xlogdir, StringComparison.InvariantCultureIgnoreCase) || isIncremental)
            {
                cntReallyQueued++;

                string resolvedPath;

                // A junction is resolved to its target and then through ResolvePath. The archive
                // path still uses the junction's own folder name, so the target's content appears
                // under the link's name.
                if (((IMetadataFile)new FileSystemEntry(srcDirectory)).GetAttributes().HasFlag(FileAttributes.ReparsePoint))
                {
                    // possibly a TBS
                    resolvedPath = FileDateReader.GetTrueDirectoryPathForJunction(srcDirectory);
                    resolvedPath = ((BackupEngine)this).GetErrorTracker().ResolvePath(resolvedPath, cancelState);
                }
                else
                {
                    resolvedPath = srcDirectory;
                }

                string dirName = string.Format(StringTable.GetString654(), basePath, folderName);
                ProcessDirectory(dirName, resolvedPath, out cntTasksQueued);
            }
        }

        // files

        bool isXlog = basePath.TrimEnd(new char[] { '\\' }).Equals(GetRestoreBudget().xlogdir, StringComparison.InvariantCultureIgnoreCase);

        // The isXlog flag compares basePath, with trailing backslashes trimmed, against xlogdir,
        // case-insensitively.
        foreach (var fPath in ArchivePathHelper.GetFiles(sourceDirectory))
        {
            // Skipping a file does not count as a queued task.
            if (skippedFileNames.Contains(PathHelper.GetFileName(fPath).ToLower()))
            {
                Logger.Info(StringTable.GetString655(), fPath);
                continue;
            }

            var fName = fPath;

            // Only the name stored in the archive changes here; the upload still reads from fPath.
            // The data-directory path from PgHelper supplies the name only when that file exists.
            if (StringTable.GetString656().Equals(fPath, StringComparison.InvariantCultureIgnoreCase))
            {
                fName = FileOps.FileExists(PgHelper.GetDataDirPath(GetRestoreBudget().DataDirectory)) ? PgHelper.GetDataDirPath(GetRestoreBudget().DataDirectory) : fPath;
            }

            if (isXlog)
            {
                // TrimEnd removes any trailing run of the given characters, not one whole suffix
                // string, from the stored name.
                fName = fPath.TrimEnd(StringTable.GetString657().ToCharArray());
            }

            fileTransfer.AddFilesToQueue(new FileUploadTask(fPath, TransferItemContext.Create(true, basePath, PathHelper.GetFileName(fName)), cancelState), false);
            cntTasksQueued++;
        }

        // Walked subfolders count toward the total, so a folder that holds only empty subfolders
        // is not itself recorded as empty. The entry it adds is the relative basePath.
        cntTasksQueued += cntReallyQueued;

        if (cntTasksQueued == 0)
        {
            this.PgSQLData.EmptyFolderNames.Add(basePath);
        }
    }

    /// <summary>
    /// Folds one uploaded file version into PgSQLData. Versions under the configuration or report
    /// history folders are ignored. A missing OriginalSize adds nothing to the original size, while
    /// CompressedSize is always added.
    /// </summary>
    public void ToWebActionInfo(FileVersion fv)
    {
        if (fv.HistoryPath.StartsWith(HistoryPathHelper.ConfigurationFolderName))
        {
            return;
        }
        if (fv.HistoryPath.StartsWith(HistoryPathHelper.ReportFolderName))
        {
            return;
        }

        PostgreSQLFile PgSQLFile = new PostgreSQLFile();

        PgSQLFile.DatabaseID = fv.DBId;
        PgSQLFile.DateModifiedUTC = fv.ModifyDateUTC;
        PgSQLFile.HistoryPath = fv.HistoryPath;

        PgSQLData.Files.Add(PgSQLFile);
        PgSQLData.CompressedSize += fv.CompressedSize;
        if (fv.OriginalSize.HasValue)
        {
            PgSQLData.OriginalSize += fv.OriginalSize.Value;
        }
    }

    /// <summary>
    /// Returns a failed-file count: the plan status total plus fileTransfer's failures once the
    /// transfer exists.
    /// </summary>
    private int GetUploadedFilesCount()
    {
        int failed = ((BackupEngine)this).GetPlanStatus().TotalFailedFileCount;
        if (fileTransfer != null)
        {
            failed += fileTransfer.FilesFailed;
        }
        return failed;
    }

    /// <summary>
    /// Hides the base method and returns uploaded plus failed file counts; it is used as
    /// FilesToBackup and in the event-log text.
    /// </summary>
    protected new int GetPlanStatus()
    {
        return ((BackupEngine)this).GetPlanStatus().TotalUploadedFileCount + GetUploadedFilesCount();
    }

    protected override bool IsCloudAccount
    {
        get
        {
            return true;
        }
    }

    /// <summary>
    /// Clears the pending file versions and resets FatalException before the base notification
    /// runs.
    /// </summary>
    protected override void BeforeNotify()
    {
        if (((BackupPlanRunner<ArchiveErrorContext>)this).GetPendingBytes() != null)
        {
            ((BackupPlanRunner<ArchiveErrorContext>)this).GetPendingBytes().GetFileVersions().Clear();
        }
        FatalException = null;
        base.BeforeNotify();
    }

    /// <summary>
    /// DiffDataToBackup stays -1 unless the connection supports advanced differential backup, in
    /// which case it equals the uploaded size. If the proxy call returns false while
    /// SendNotificationToEndUser is set, only the session GUID is logged and the method returns.
    /// Otherwise the session ID is passed on to ToWebActionInfo.
    /// </summary>
    protected override void SendFinishedMbsNotification()
    {
        if (Plan == null || ((BackupEngine)this).GetPlanStatus() == null)
        {
            return;
        }
        if (Connection2 == null)
        {
            return;
        }

        long diffDataToBackup = -1;
        if (Connection2.IsSupportAdvancedDifferential)
        {
            diffDataToBackup = ((BackupEngine)this).GetPlanStatus().TotalUploadedFileSize;
        }

        int failed = GetUploadedFilesCount();
        TorbeRo.Client.SG.MBS.BackupNotificationFiles notification = new TorbeRo.Client.SG.MBS.BackupNotificationFiles();
        ToWebActionInfo(notification);
        notification.FilesCopied = ((BackupEngine)this).GetPlanStatus().TotalUploadedFileCount;
        notification.FilesFailed = failed;
        notification.FilesScanned = ((BackupEngine)this).GetPlanStatus().TotalScannedFileCount;
        notification.FilesToBackup = GetPlanStatus();
        notification.DataCopied = ((BackupEngine)this).GetPlanStatus().TotalUploadedFileSize;
        notification.DataToBackup = ((BackupEngine)this).GetPlanStatus().TotalDataSize;
        notification.DataScanned = ((BackupEngine)this).GetPlanStatus().TotalScannedFileSize;
        notification.DiffDataToBackup = diffDataToBackup;

        if (!TorbeRo.Backup.Engine.WebService.MBS.BackupNotification2Proxy.BackupFilesNotification(notification, cancelState) && notification.SendNotificationToEndUser)
        {
            LogSessionGuid(notification.SessionID);
            return;
        }
        ToWebActionInfo(notification.SessionID);
    }

    protected override TorbeRo.Client.SG.MBS.BackupObjectTypes GetBackupObjectType()
    {
        return TorbeRo.Client.SG.MBS.BackupObjectTypes.Pg;
    }

    /// <summary>
    /// Builds the same counters as the notification above and hands them to the notification
    /// field's BackupFilesNotification.
    /// </summary>
    protected override void SendEmailNotification()
    {
        if (Plan == null || ((BackupEngine)this).GetPlanStatus() == null)
        {
            return;
        }
        if (Connection2 == null)
        {
            return;
        }

        long diffDataToBackup = -1;
        if (Connection2.IsSupportAdvancedDifferential)
        {
            diffDataToBackup = ((BackupEngine)this).GetPlanStatus().TotalUploadedFileSize;
        }

        int failed = GetUploadedFilesCount();
        BackupNotificationFiles notification = new BackupNotificationFiles();
        ToWebActionInfo(notification);
        notification.FilesCopied = ((BackupEngine)this).GetPlanStatus().TotalUploadedFileCount;
        notification.FilesFailed = failed;
        notification.FilesScanned = ((BackupEngine)this).GetPlanStatus().TotalScannedFileCount;
        notification.FilesToBackup = GetPlanStatus();
        notification.DataCopied = ((BackupEngine)this).GetPlanStatus().TotalUploadedFileSize;
        notification.DataToBackup = ((BackupEngine)this).GetPlanStatus().TotalDataSize;
        notification.DataScanned = ((BackupEngine)this).GetPlanStatus().TotalScannedFileSize;
        notification.DiffDataToBackup = diffDataToBackup;
        this.notification.BackupFilesNotification(notification);
    }

    /// <summary>
    /// Fills the same counters, then loads a report from BuildReport with the delay-purge and
    /// purge-timer data and the statistics. The delay flags, left time and name strings are passed
    /// as fixed values: false, -1 and empty strings.
    /// </summary>
    protected override void SendSmtpNotification()
    {
        if (Plan == null || ((BackupEngine)this).GetPlanStatus() == null)
        {
            return;
        }
        if (Connection2 == null)
        {
            return;
        }

        long diffDataToBackup = -1;
        if (Connection2.IsSupportAdvancedDifferential)
        {
            diffDataToBackup = ((BackupEngine)this).GetPlanStatus().TotalUploadedFileSize;
        }

        int failed = GetUploadedFilesCount();
        BackupNotificationFiles notification = new BackupNotificationFiles();
        ToWebActionInfo(notification);
        notification.FilesCopied = ((BackupEngine)this).GetPlanStatus().TotalUploadedFileCount;
        notification.FilesFailed = failed;
        notification.FilesScanned = ((BackupEngine)this).GetPlanStatus().TotalScannedFileCount;
        notification.FilesToBackup = GetPlanStatus();
        notification.DataCopied = ((BackupEngine)this).GetPlanStatus().TotalUploadedFileSize;
        notification.DataToBackup = ((BackupEngine)this).GetPlanStatus().TotalDataSize;
        notification.DataScanned = ((BackupEngine)this).GetPlanStatus().TotalScannedFileSize;
        notification.DiffDataToBackup = diffDataToBackup;

        bool delaypurge = false;
        int delaypurgedlefttime = -1;
        string fullConnectionName = string.Empty;
        string fullBackupPath = string.Empty;
        string backupSetType = string.Empty;
        string compactionNeeded = string.Empty;
        string macFullComputerName = string.Empty;

        BackupNotificationBase2 backupDataUpdateMessage = BuildReport();
        backupDataUpdateMessage.LoadDelayPurgeInfo(notification.DelayPurgeFiles);
        backupDataUpdateMessage.LoadPurgeTimerInfo(notification.DaysLeftToPurge);

        backupDataUpdateMessage.LoadBackupStatistics(((BackupEngine)this).GetPlanStatus().TotalUploadedFileCount, failed, ((BackupEngine)this).GetPlanStatus().TotalScannedFileCount, ((BackupEngine)this).GetPlanStatus().TotalFileCount, ((BackupEngine)this).GetPlanStatus().TotalUploadedFileSize, ((BackupEngine)this).GetPlanStatus().TotalDataSize, ((BackupEngine)this).GetPlanStatus().TotalScannedFileSize, delaypurgedlefttime, 0, diffDataToBackup, delaypurge, false,
                    fullConnectionName, fullBackupPath, backupSetType, compactionNeeded, macFullComputerName, null);
    }

    /// <summary>
    /// Builds plain text with one label and value per line. User name and email lines appear only
    /// when set, and the differential line appears only when the value is positive. Pre- and
    /// post-action lines appear only for actions that are enabled and executed, followed by a blank
    /// line if any were printed.
    /// </summary>
    protected override string GetEventLogMessage()
    {
        StringBuilder logHeader = new StringBuilder();
        logHeader.Append(StringTable.GetString324());
        logHeader.Append(EngineSettings.ProductName);
        logHeader.Append(Environment.NewLine);
        logHeader.Append(StringTable.GetString325());
        logHeader.Append(EngineSettings.GetEngineVersion());
        logHeader.Append(Environment.NewLine);
        logHeader.Append(StringTable.GetString326());
        logHeader.Append(Plan.Name);
        logHeader.Append(Environment.NewLine);
        logHeader.Append(StringTable.GetString627());
        logHeader.Append(Plan.GetActualConnection().BackupPath);
        logHeader.Append(Environment.NewLine);
        logHeader.Append(StringTable.GetString658());
        logHeader.Append(Plan.GetActualConnection().Bucket);
        logHeader.Append(Environment.NewLine);
        logHeader.Append(Environment.NewLine);
        logHeader.Append(StringTable.GetString328());
        logHeader.Append(TordaFenLogger.TimeSpanToString(((BackupEngine)this).GetPlanStatus().ElapsedTime));
        logHeader.Append(Environment.NewLine);

        if (!string.IsNullOrEmpty(EngineSettings.Instance.NotificationSettings.UserName))
        {
            logHeader.Append(StringTable.GetString329());
            logHeader.Append(EngineSettings.Instance.NotificationSettings.UserName);
            logHeader.Append(Environment.NewLine);
        }
        if (!string.IsNullOrEmpty(EngineSettings.Instance.NotificationSettings.Email))
        {
            logHeader.Append(StringTable.GetString330());
            logHeader.Append(EngineSettings.Instance.NotificationSettings.Email);
            logHeader.Append(Environment.NewLine);
        }

        logHeader.Append(Environment.NewLine);
        logHeader.Append(StringTable.GetString424());
        logHeader.Append(((BackupEngine)this).GetPlanStatus().TotalScannedFileCount);
        logHeader.Append(Environment.NewLine);
        logHeader.Append(StringTable.GetString659());
        logHeader.Append(GetPlanStatus());
        logHeader.Append(Environment.NewLine);
        logHeader.Append(StringTable.GetString333());
        logHeader.Append(((BackupEngine)this).GetPlanStatus().TotalUploadedFileCount);
        logHeader.Append(Environment.NewLine);
        int failedFilesCount = GetUploadedFilesCount();
        logHeader.Append(StringTable.GetString426());
        logHeader.Append(failedFilesCount);
        logHeader.Append(Environment.NewLine);

        logHeader.Append(Environment.NewLine);
        logHeader.Append(StringTable.GetString427());
        logHeader.Append(((BackupEngine)this).GetPlanStatus().TotalScannedFileSize);
        logHeader.Append(Environment.NewLine);

        logHeader.Append(StringTable.GetString660());
        logHeader.Append(((BackupEngine)this).GetPlanStatus().TotalDataSize);
        logHeader.Append(Environment.NewLine);

        logHeader.Append(StringTable.GetString335());
        logHeader.Append(((BackupEngine)this).GetPlanStatus().TotalUploadedFileSize);
        logHeader.Append(Environment.NewLine);

        long diffDataToBackup = -1;
        if (Connection2.IsSupportAdvancedDifferential)
        {
            diffDataToBackup = ((BackupEngine)this).GetPlanStatus().TotalUploadedFileSize;
        }

        if (diffDataToBackup > 0)
        {
            logHeader.Append(StringTable.GetString429());
            logHeader.Append(diffDataToBackup);
            logHeader.Append(Environment.NewLine);
        }
        logHeader.Append(Environment.NewLine);
        logHeader.Append(StringTable.GetString336());
        logHeader.Append(Name);
        logHeader.Append(Environment.NewLine);
        logHeader.Append(Environment.NewLine);

        if (Plan.Actions != null)
        {
            bool actionsApplied = false;
            if (Plan.Actions.Pre != null && Plan.Actions.Pre.Enabled && Plan.Actions.Pre.Executed)
            {
                logHeader.AppendFormat(StringTable.GetString431(), Plan.Actions.Pre.CommandLine);
                logHeader.Append(Environment.NewLine);
                logHeader.AppendFormat(StringTable.GetString432(), Plan.Actions.Pre.Failed ? StringTable.GetString434() : StringTable.GetString433());
                logHeader.Append(Environment.NewLine);
                actionsApplied = true;
            }
            if (Plan.Actions.Post != null && Plan.Actions.Post.Enabled && Plan.Actions.Post.Executed)
            {
                logHeader.AppendFormat(StringTable.GetString435(), Plan.Actions.Post.CommandLine);
                logHeader.Append(Environment.NewLine);
                logHeader.AppendFormat(StringTable.GetString436(), Plan.Actions.Post.Failed ? StringTable.GetString434() : StringTable.GetString433());
                logHeader.Append(Environment.NewLine);
                actionsApplied = true;
            }
            if (actionsApplied)
            {
                logHeader.Append(Environment.NewLine);
            }
        }

        return logHeader.ToString();
    }

    #region archive wal

    /// <summary>
    /// Passes the given string, with the plan's psql path, port, user, password, host and database,
    /// to PgHelper.CopyWalFile.
    /// </summary>
    private void ArchiveWalLog(string fileName)
    {
        PgHelper.CopyWalFile(GetRestoreBudget().GetPsqlPath(), fileName, GetRestoreBudget().PgPort, GetRestoreBudget().PgUser, GetRestoreBudget().PgPassword, GetRestoreBudget().PgHostName, GetRestoreBudget().PgDatabaseName);
    }

    #endregion

    /// <summary>
    /// Clears errors, then builds a set from the folder and every junction target
    /// EnumerateRecursive finds; the HashSet drops duplicate prepared paths. It subscribes the
    /// three status handlers and blocks in CopyAndWait until the copy ends or cancelState stops it.
    /// </summary>
    protected BackupTaskContext StartTransfer(string SourceFolderPath)
    {
        ((BackupEngine)this).GetErrorTracker().ClearIfAny();

        HashSet<string> SourceServerPaths = new HashSet<string>();
        SourceServerPaths.Add(BackupTaskContext.PrepareLocalFileToLupa(SourceFolderPath));
        foreach (var firstLevelSubFolder in EnumerateRecursive(SourceFolderPath))
        {
            SourceServerPaths.Add(BackupTaskContext.PrepareLocalFileToLupa(firstLevelSubFolder));
        }

        BackupTaskContext WalFileTransfer = ((BackupEngine)this).GetErrorTracker();
        WalFileTransfer.TransferCollectingFilesFinished += new EventHandler<StatusEventArgs>(WalFileTransferCollectingFilesFinished);
        WalFileTransfer.FileNameOfTransferInProgress += new EventHandler<StatusEventArgs>(WalFileTransferFileNameOfTransferInProgress);
        WalFileTransfer.ResultingStateWhenSuccess += new EventHandler<ProgressEventArgs>(WalFileTransferResultingStateWhenSuccess);
        WalFileTransfer.CopyAndWait(SourceServerPaths, new List<IBackupItem>(0), BackupPriority.Normal, cancelState);
        return WalFileTransfer;
    }

    /// <summary>
    /// Hides the base method and does nothing for incremental jobs. Otherwise it sends one WAL
    /// command, then a marker command built with the current UTC time in the table's date format.
    /// </summary>
    public new void GetBackupSettings2()
    {
        if (isIncremental)
        {
            return;
        }
        Logger.Info(StringTable.GetString661());
        ArchiveWalLog(StringTable.GetString662());

        string MarkBackupCmd = string.Format(StringTable.GetString663(), DateTime.UtcNow.ToString(StringTable.GetString664()));
        Logger.Info(StringTable.GetString665(), MarkBackupCmd);
        ArchiveWalLog(string.Format(StringTable.GetString666(), MarkBackupCmd));
    }

    /// <summary>
    /// Logs and sends two WAL commands in a fixed order; incremental jobs skip both.
    /// </summary>
    private void PgStart()
    {
        if (isIncremental)
        {
            return;
        }

        Logger.Info(StringTable.GetString667());

        ArchiveWalLog(StringTable.GetString668());

        Logger.Info(StringTable.GetString661());

        ArchiveWalLog(StringTable.GetString662());
    }

    /// <summary>
    /// A Stopped state from the base takes precedence. After that, a null PgSQLData yields Error,
    /// and IsFull chooses CurrentlyFull over CurrentlyNormal.
    /// </summary>
    public override ArchiveKind GetRunMode()
    {
        if (base.GetRunMode() == ArchiveKind.Stopped)
        {
            return ArchiveKind.Stopped;
        }
        if (PgSQLData == null)
        {
            return ArchiveKind.Error;
        }
        if (PgSQLData.IsFull)
        {
            return ArchiveKind.CurrentlyFull;
        }
        return ArchiveKind.CurrentlyNormal;
    }

    /// <summary>
    /// The cast throws InvalidCastException if the processed item is not a BackupItemWithPath.
    /// </summary>
    private void OnItemProcessed(object sender, ItemEventArgs e)
    {
        ToWebActionInfo(((BackupItemWithPath)e.Item).GetFileVersion());
    }

    void FileTransferCollectingFilesFinished(object sender, TorbeRo.Backup.Engine.Utils.EventArgs<ProgressParams> e)
    {
        ToWebActionInfo(e.Params.GetFileVersion());
    }

    /// <summary>
    /// When collection finishes, the status description takes the event message and the status is
    /// saved as Idle.
    /// </summary>
    private void WalFileTransferCollectingFilesFinished(object sender, StatusEventArgs e)
    {
        ((BackupEngine)this).GetPlanStatus().Description = e.Message;
        ((BackupEngine)this).GetPlanStatus().Save(ExecutionStatus.Idle);
    }

    /// <summary>
    /// While a file is transferring, its message becomes the description and the status is saved as
    /// Running.
    /// </summary>
    private void WalFileTransferFileNameOfTransferInProgress(object sender, StatusEventArgs e)
    {
        ((BackupEngine)this).GetPlanStatus().Description = e.Message;
        ((BackupEngine)this).GetPlanStatus().Save(ExecutionStatus.Running);
    }

    /// <summary>
    /// On success, the status description takes the event message and the status returns to Idle.
    /// </summary>
    private void WalFileTransferResultingStateWhenSuccess(object sender, ProgressEventArgs e)
    {
        ((BackupEngine)this).GetPlanStatus().Description = e.Message;
        ((BackupEngine)this).GetPlanStatus().Save(ExecutionStatus.Idle);
    }
}
