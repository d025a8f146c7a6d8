/*
 * Runs a backup plan as a repeating instant-backup loop over paths reported by a source scanner.
 * GetInstanceMutex starts the scanner and IsPaused builds the file source and archive writer. Both
 * must have run before RaisePlanFlag, which returns at once without a scanner and otherwise uses
 * all three fields. Each pass waits out the instant interval and flushes pending work. It then
 * sorts the scanner's paths so descendants follow their parent, and classifies each path by
 * comparing its cached file and folder state with the disk. The handlers either queue uploads or
 * mark and unmark missed entries, stamped with the pass start time held in the writer.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using App.Strings;
using TorbeRo.Backup.Engine;
using TorbeRo.Backup.Engine.Plan;
using TorbeRo.Backup.Engine.Status;
using TorbeRo.Base.StreamImpl;

class BackupRun : PlanBackupEngine
{
    /// <summary>
    /// Created in IsPaused; its ProcessStarted value is the timestamp the handlers pass to
    /// MarkAsIndexed.
    /// </summary>
    ArchiveWriter snapshotWriter;
    /// <summary>
    /// Created and started in GetInstanceMutex; a null value makes RaisePlanFlag return without
    /// doing anything.
    /// </summary>
    SourceScanner folderState;
    /// <summary>
    /// Source of the cached per-path file and folder state that RaisePlanFlag reads and the
    /// handlers update.
    /// </summary>
    BackupFileSource fileSource;

    public BackupRun(TorbeRo.Backup.Engine.Plan.Plan plan): base(plan, new BackupTaskContext())
    {
    }

    protected override void GetInstanceMutex()
    {
        Logger.Info(StringTable.LookupString799());
        // The scanner is started here, so its state dictionary is filled before RaisePlanFlag
        // reads it with GetState.
        folderState = new SourceScanner(CurrentPlan);
        folderState.Start();
    }

    protected override BackupHistory IsPaused()
    {
        // The file source is built first because ArchiveWriter.Create takes it as an argument.
        this.fileSource = ((BackupEngineBase)this).CreateFileSource(CurrentPlan, ((BackupEngineBase)this).GetErrorTracker(), this.Plan().ID, this.cancelState);
        this.snapshotWriter = ArchiveWriter.Create(CurrentPlan, this.BackupJob, this.fileSource, this.Plan().ID, this.GetRunContext(), this.cancelState, ((BackupEngineBase)this).ToWebActionInfo((BaseBackupPlan)CurrentPlan), ((BackupEngine)this).GetErrorTracker(), ((BackupEngine)this).GetPlanStatus(), null);
        // NTFS permissions are written only when the plan asks for them and is not a simple plan.
        this.snapshotWriter.SetWriteNtfsPermissions(CurrentPlan.BackupNTFSPermissions && !CurrentPlan.IsSimple);
        // Deleted files are written only when both plan flags are set; the second flag is also
        // passed on its own on the next line.
        this.snapshotWriter.SetWriteDeletedFiles(CurrentPlan.SaveDeletedDataInCloud && CurrentPlan.SaveDeletedDataAllowed);
        this.snapshotWriter.SetSaveDeletedDataAllowed(CurrentPlan.SaveDeletedDataAllowed);
        return this.snapshotWriter;
    }

    public bool GetRestoreBudget()
    {
        // The handlers use this writer setting to choose between MarkMissedFile and MarkAsIndexed
        // or UnmarkMissedFile.
        return this.snapshotWriter.GetSaveDeletedData();
    }

    public DateTime GetPendingBytes()
    {
        // Returns the pass start time set by GetPlanStatus below, not a byte count.
        return this.snapshotWriter.ProcessStarted;
    }

    public void GetPlanStatus()
    {
        // Stored as UTC, so every entry marked during one pass carries the same start time.
        this.snapshotWriter.ProcessStarted = DateTime.Now.ToUniversalTime();
    }

    protected override void RaisePlanFlag()
    {
        bool forceFinish = false;
        if (folderState == null)
        {
            return;
        }

        if (SleepPreventer != null)
        {
            // A failed Dispose is only logged; the finally block clears the field either way, so
            // later code never sees a disposed instance.
            try
            {
                SleepPreventer.Dispose();
            }
            catch
            {
                Logger.Error(StringTable.LookupDisposeError());
            }
            finally
            {
                SleepPreventer = null;
            }
        }

        ((BackupEngine)this).GetPlanStatus().UpdateTotalCounters();
        ((CopyStatus)((BackupEngine)this).GetPlanStatus()).Save();

        // Each iteration is one backup pass. The loop ends only through an interrupt or after a
        // pass that sent notifications.
        while (true)
        {
            // Waits until the last successful backup's finish time plus InstantBackupInterval has
            // passed. It polls once per second and stops early on an interrupt.
            while (DateTime.Now < ((BackupPlanRunner<ArchiveErrorContext>)this).GetPendingBytes().GetLastSuccessfulBackupFinished() + EngineSettings.Instance.InstantBackupInterval)
            {
                if (InterruptReason != 0)
                    break;

                // Whole seconds left, rounded down. For example, 125.7 s gives 125, which is over
                // 60, so the minutes message is shown; 45.2 s gives 45 and the seconds message. A
                // value of 0 skips the status update for that tick.
                int timeSpan = (int)Math.Floor((((BackupPlanRunner<ArchiveErrorContext>)this).GetPendingBytes().GetLastSuccessfulBackupFinished() + EngineSettings.Instance.InstantBackupInterval - DateTime.Now).TotalSeconds);

                if (timeSpan > 0)
                {
                    TimeSpan timeFromNextRun = TimeSpan.FromSeconds(timeSpan);

                    ((CopyStatus)((BackupEngine)this).GetPlanStatus()).Description = timeSpan > 60 ? string.Format(TorbeRo.Backup.Engine.Properties.Resources.strInstantBackupStartsInMinutes, timeFromNextRun.ToString(StringTable.LookupString800())) : string.Format(TorbeRo.Backup.Engine.Properties.Resources.strInstantBackupStartsInSec, timeSpan);

                    ((CopyStatus)((BackupEngine)this).GetPlanStatus()).Save(ExecutionStatus.Instant);
                }


                Thread.Sleep(1000);
            }

            // forceFinish is set only at the end of a pass and checked only after the next wait
            // loop, so the method returns once that wait ends.
            if (forceFinish)
                return;

            if (InterruptReason != 0)
                return;

            ((CopyStatus)((BackupEngine)this).GetPlanStatus()).Description = string.Empty;
            ((BackupSession)this.BackupJob).Flush();

            // Pending work from the previous pass is flushed, including uploads queued by
            // HadleExistsNotInCloud. The next call then stamps the new pass start time before any
            // handler runs.
            this.Aggregator.Flush();
            ((BackupPlanRunner<ArchiveErrorContext>)this).GetPendingBytes().Flush();
            GetPlanStatus();

            // Maps each changed path to a flag. A true flag cancels the child check below, so the
            // path is handled as if it had no descendants.
            Dictionary<string, bool> savePathes = folderState.GetState();

            string lastFolderMatch = StringTable.GetEmptyText();

            bool lastMatchWithEx = false;

            // PathComparer orders paths segment by segment, so "C:\a\b" sorts right after "C:\a"
            // and before "C:\a.txt". An ordinal sort would put "C:\a.txt" between them. The
            // descendant checks below rely on this order.
            var folderStateKeys = new List<string>(savePathes.Keys.OrderBy(p => p, new PathComparer(PathHelper.DirectorySeparator)));
            for (int i = 0; i < folderStateKeys.Count; i++)
            {
                var path = folderStateKeys[i];


                // True when the next sorted key lies under this path. For example, the path "C:\a"
                // followed by "C:\a\b" gives true, because the character at index 4 is the
                // separator.
                bool currentMatchesHasChildPath = i < (folderStateKeys.Count - 1) && folderStateKeys[i + 1].StartsWith(path) &&
                    folderStateKeys[i + 1][path.Length] == Path.DirectorySeparatorChar;


                // Skips every descendant of the last path whose subtree is already covered,
                // logging it only once. Because descendants follow their parent, the first path
                // outside that subtree resets the match.
                if (!string.IsNullOrEmpty(lastFolderMatch) && path.StartsWith(lastFolderMatch) && path[lastFolderMatch.Length] == Path.DirectorySeparatorChar)
                {
                    if (!lastMatchWithEx)
                    {
                        Logger.Info(StringTable.LookupString801(), lastFolderMatch);
                        lastMatchWithEx = true;
                    }
                    continue;
                }
                else
                {
                    lastMatchWithEx = false;
                    lastFolderMatch = StringTable.GetEmptyText();
                }


                bool existsInFilesCache = false;

                bool existsInDirCache = false;

                bool isDir = false;

                bool isFile = false;

                bool isFileFullyIndexed = false;

                bool isFileIndexed = false;

                bool isJustIndexed = false;

                bool isMissedWhenIndexed = false;

                bool folderContainsNoItems = false;

                // A saved file entry whose timestamp is not DateTime.MaxValue counts as fully
                // indexed. It also counts as just indexed when a folder entry exists under the
                // path plus a fixed suffix.
                var fileInfo = fileSource.GetSavedState(path);

                if (fileInfo != null)
                {
                    existsInFilesCache = true;

                    var fileStateInfoState = ((EntryHolder)(object)fileInfo).GetEntry() as TimestampedEntry;

                    if (fileStateInfoState != null)
                    {
                        if (fileStateInfoState.ModificationDTUtc != DateTime.MaxValue)
                        {
                            isFileFullyIndexed = true;

                            if (fileSource.GetFolderState(path + StringTable.LookupString802()) != null)
                            {
                                isJustIndexed = true;
                            }
                        }
                    }
                }

                // For the folder entry, a real timestamp and the not-found state are captured
                // separately and passed to HandleExistsInCloudNotInStorage.
                var directoryState = fileSource.GetFolderState(path);

                if (directoryState != null)
                {
                    existsInDirCache = true;

                    if (directoryState.GetLastWriteTime() != DateTime.MaxValue)
                    {
                        isFileIndexed = true;
                    }

                    if (directoryState.IsNotFound())
                    {
                        isMissedWhenIndexed = true;
                    }
                }

                // The file check comes first, so isFile and isDir are never both true.
                if (FileOps.FileExists(path))
                {
                    isFile = true;
                }
                else if (ArchivePathHelper.DirectoryExists(path))
                {
                    isDir = true;

                    var curDir = new DirectoryInfo(path);

                    // Only an empty directory sets this flag, which
                    // HandleExistsInCloudWasInStorage uses to decide whether to upload the folder.
                    folderContainsNoItems = curDir.GetFileSystemInfos().Length == 0;
                }

                currentMatchesHasChildPath &= !savePathes[path];

                // The chain covers every mix of the two cache flags with the three disk states
                // (file, directory, absent). The only mix left for the final warning is a path
                // found in neither cache and absent from disk. Wherever lastFolderMatch is set,
                // the subtree below the path is skipped.
                if (existsInDirCache && existsInFilesCache && !isFile && !isDir)
                {
                    HandleDirsMissedFiles(fileInfo, isFileFullyIndexed, isJustIndexed, WhatToDo.Mark);

                    lastFolderMatch = path;

                    HandleExistsInCloudNotInStorage(directoryState, isFileIndexed, isMissedWhenIndexed, path, WhatToDo.Mark);
                }
                else if (existsInDirCache && !existsInFilesCache && !isFile && !isDir)
                {
                    HandleExistsInCloudNotInStorage(directoryState, isFileIndexed, isMissedWhenIndexed, path, WhatToDo.Mark);
                }
                else if (!existsInDirCache && existsInFilesCache && !isFile && !isDir)
                {
                    HandleDirsMissedFiles(fileInfo, isFileFullyIndexed, isJustIndexed, WhatToDo.Mark);

                    lastFolderMatch = path;
                }
                else if (!existsInDirCache && !existsInFilesCache && isFile && !isDir)
                {
                    // A file with no cached state is queued for upload as new.
                    HadleExistsNotInCloud(path);
                }
                else if (existsInDirCache && !existsInFilesCache && isFile && !isDir)
                {
                    // When the file is back on disk, its folder entry is unmarked before the file
                    // is queued for upload.
                    HandleExistsInCloudNotInStorage(directoryState, isFileIndexed, isMissedWhenIndexed, path, WhatToDo.Unmark);
                    HadleExistsNotInCloud(path);
                }
                else if (!existsInDirCache && existsInFilesCache && isFile && !isDir)
                {
                    HandleDirsMissedFiles(fileInfo, isFileFullyIndexed, isJustIndexed, WhatToDo.Mark);
                    lastFolderMatch = path;
                    HadleExistsNotInCloud(path);
                }
                else if (existsInDirCache && existsInFilesCache && isFile && !isDir)
                {
                    HandleDirsMissedFiles(fileInfo, isFileFullyIndexed, isJustIndexed, WhatToDo.Mark);
                    lastFolderMatch = path;
                    HandleExistsInCloudNotInStorage(directoryState, isFileIndexed, isMissedWhenIndexed, path, WhatToDo.Unmark);
                    HadleExistsNotInCloud(path);
                }
                else if (!existsInDirCache && !existsInFilesCache && !isFile && isDir)
                {
                    // A directory without cached state is queued. Its descendants are skipped only
                    // when it has contents, since the folder item covers them.
                    HandleExistsInCloudWasInStorage(folderContainsNoItems, path);

                    if (!folderContainsNoItems)
                    {
                        lastFolderMatch = path;
                    }
                }
                else if (!existsInDirCache && existsInFilesCache && !isFile && isDir)
                {
                    // With a saved file entry, the directory itself is handled only when no
                    // descendant follows in the sorted list; otherwise each child is handled on
                    // its own.
                    if (!currentMatchesHasChildPath)
                    {
                        HandleExistsInCloudWasInStorage(folderContainsNoItems, path);

                        if (!folderContainsNoItems)
                        {
                            lastFolderMatch = path;
                        }
                    }
                }
                else if (existsInDirCache && !existsInFilesCache && !isFile && isDir)
                {
                    HandleExistsInCloudNotInStorage(directoryState, isFileIndexed, isMissedWhenIndexed, path, WhatToDo.Mark);
                    HandleExistsInCloudWasInStorage(folderContainsNoItems, path);

                    if (!folderContainsNoItems)
                    {
                        lastFolderMatch = path;
                    }
                }
                else if (existsInDirCache && existsInFilesCache && !isFile && isDir)
                {
                    HandleExistsInCloudNotInStorage(directoryState, isFileIndexed, isMissedWhenIndexed, path, WhatToDo.Mark);

                    if (!currentMatchesHasChildPath)
                    {
                        HandleExistsInCloudWasInStorage(folderContainsNoItems, path);
                        if (!folderContainsNoItems)
                        {
                            lastFolderMatch = path;
                        }
                    }
                }
                else
                {
                    // Reached only for a path found in neither cache and absent from disk.
                    Logger.Warn(StringTable.LookupString803(), path);
                }
            }


            // The dictionary is the one GetState returned, so clearing it drops this pass's paths
            // before the next pass.
            savePathes.Clear();

            folderStateKeys.Clear();

            ((BackupPlanRunner<ArchiveErrorContext>)this).GetPendingBytes().FinalizeBackup();

            ((BackupPlanRunner<ArchiveErrorContext>)this).GetPendingBytes().IndexFilesContent();

            // Checksums are generated only when the feature is on and this pass uploaded a
            // positive number of bytes.
            if (FeatureFlags.GenerateChecksum() && ((CopyStatus)((BackupEngine)this).GetPlanStatus()).UploadedFileSize > 0)
            {
                OnAfterStart();
            }



            if (folderState.CreateChecksums())
            {
                this.GetErrorCollector();
            }

            ((BackupEngine)this).GetPlanStatus().UpdateTotalCounters();

            // After notifications, counters are cleared and StartTime is reset to UTC now.
            // forceFinish makes the loop return after its next wait.
            if (this.ShouldSendInstantNotification())
            {
                FinishRun();
                this.LogResourceUsage();
                this.SaveRunSummary();
                SendNotifications();
                ((BackupEngine)this).GetPlanStatus().ClearTotalCounters();

                this.StartTime = DateTime.UtcNow;
                forceFinish = true;
            }
        }
    }

    void HadleExistsNotInCloud(string path)
    {
        // The path and its directory content from the writer become a FileUploadTask. It is queued
        // on the aggregator, which the next pass flushes.
        var dirContent = snapshotWriter.GetDirectoryContent(path);
        var dirSnapshotItem = new PathInfo(path, dirContent);
        IFileTask copyAction = new FileUploadTask(dirContent, dirSnapshotItem, this.cancelState);

        this.Aggregator.Add(copyAction, true);
    }

    void HandleExistsInCloudWasInStorage(bool isNewItem, string path)
    {
        // Because && binds before ||, any directory with contents is always added, and an empty
        // one only when the writer backs up empty folders.
        if (isNewItem && snapshotWriter.BackupEmptyFolders() || !isNewItem)
        {
            var addToDeleted = new PathInfo(path, path);
            IFolderTask copyAction = new FileUploadItem(path, addToDeleted, this.cancelState);

            snapshotWriter.Add(copyAction, true);
        }
    }

    /// <summary>
    /// Callers pass the folder entry's real-timestamp flag as isFileFullyIndexed and its not-found
    /// state as isFileIndexed. In Mark mode: with a timestamp, nothing is done if it was not found,
    /// otherwise the path is marked missed when deleted data is saved. Without a timestamp, the
    /// entry is stamped as indexed unless it gets marked missed. In Unmark mode, a not-found entry
    /// is unmarked, then restamped with false.
    /// </summary>
    void HandleExistsInCloudNotInStorage(FileNode fileInfo, bool isFileFullyIndexed, bool isFileIndexed, string path, WhatToDo whatToDo)
    {
        if (whatToDo == WhatToDo.Mark)
        {
            if (isFileFullyIndexed == true)
            {
                if (isFileIndexed == true)
                {
                    return;
                }
                else
                {
                    if (this.GetRestoreBudget())
                    {
                        snapshotWriter.MarkMissedFile(path);
                        return;
                    }
                }
            }
            else
            {
                if (isFileIndexed == true)
                {
                    fileSource.MarkAsIndexed(fileInfo, GetPendingBytes(), true);
                    return;
                }
                else
                {
                    if (this.GetRestoreBudget())
                    {
                        snapshotWriter.MarkMissedFile(path);
                        return;
                    }

                    fileSource.MarkAsIndexed(fileInfo, GetPendingBytes(), true);
                    return;
                }
            }
        }
        else
        {
            if (isFileFullyIndexed == false)
            {
                // With no timestamp, an entry that was not marked not found is left untouched.
                if (!isFileIndexed)
                {
                    return;
                }

                fileSource.Unmark(new List<FileNode>() { fileInfo }, 0);
                fileSource.MarkAsIndexed(fileInfo, GetPendingBytes(), false);
            }
            else
            {
                if (isFileIndexed == true)
                {
                    fileSource.Unmark(new List<FileNode>() { fileInfo }, 0);
                }

                fileSource.MarkAsIndexed(fileInfo, GetPendingBytes(), false);
            }
        }

    }

    /// <summary>
    /// Callers pass the just-indexed flag as isFileIndexed. The Mark branch follows
    /// HandleExistsInCloudNotInStorage but works on the file entry. In Unmark mode, a timestamped,
    /// just-indexed entry is unmarked. A timestamped entry that was not just indexed is reset to
    /// DateTime.MaxValue. Without a timestamp, an entry is unmarked only when it was just indexed
    /// and deleted data is saved.
    /// </summary>
    void HandleDirsMissedFiles(FileEntry fileInfo, bool isFileFullyIndexed, bool isFileIndexed, WhatToDo whatToDo)
    {
        if (whatToDo == WhatToDo.Mark)
        {
            if (isFileFullyIndexed == true)
            {
                if (isFileIndexed == true)
                {
                    return;
                }
                else
                {
                    if (this.GetRestoreBudget())
                    {
                        snapshotWriter.MarkMissedFile(fileInfo);
                        return;
                    }
                }
            }
            else
            {
                if (isFileIndexed == true)
                {
                    fileSource.MarkAsIndexed(fileInfo, GetPendingBytes());
                    return;
                }
                else
                {
                    if (this.GetRestoreBudget())
                    {
                        snapshotWriter.MarkMissedFile(fileInfo);
                        return;
                    }

                    fileSource.MarkAsIndexed(fileInfo, GetPendingBytes());
                    return;
                }
            }
        }
        else
        {
            if (isFileFullyIndexed == false)
            {
                if (!isFileIndexed)
                {
                    return;
                }

                if (this.GetRestoreBudget())
                {
                    fileSource.UnmarkMissedFile(fileInfo, 0);
                    return;
                }
            }
            else
            {
                if (isFileIndexed == true)
                {
                    fileSource.UnmarkMissedFile(fileInfo, 0);
                    return;
                }
                else
                {
                    // DateTime.MaxValue is the same value RaisePlanFlag reads as "not fully
                    // indexed", so the next pass treats this entry that way.
                    fileSource.MarkAsIndexed(fileInfo, DateTime.MaxValue);
                }
            }
        }
    }

    protected override BackupItemResult CreateDeleteSession(BackupRequest request, BackupJob2 job)
    {
        return base.CreateDeleteSession(request, job);
    }

    protected override void SetItemPath(BackupOperation operation, bool force = false)
    {
        // Every call reaches the base with force set to true, whatever the caller passed.
        base.SetItemPath(operation, true);
    }

    /// <summary>
    /// Selects whether the handlers add marks for paths missing from disk or remove them for paths
    /// present again.
    /// </summary>
    [Obfuscation]
    private enum WhatToDo
    {
        Unmark = 0,
        Mark = 1,
    }
}

class PathComparer : IComparer<string>
{
    char m_delimiter;
    public PathComparer(char a_delimiter)
    {
        SetSeparator(a_delimiter);
    }
    public char GetSeparator()
    {
        return m_delimiter;
    }
    protected void SetSeparator(char value)
    {
        m_delimiter = value;
    }
    /// <summary>
    /// Segments are compared one by one with culture-sensitive string.Compare. When all shared
    /// segments are equal, the path with fewer segments sorts first, so "C:\a" precedes "C:\a\b".
    /// </summary>
    public int Compare(string x, string y)
    {
        var splittedX = x.Split(GetSeparator());
        var splittedY = y.Split(GetSeparator());
        for (int i = 0; i < splittedX.Length && i < splittedY.Length; i++)
        {
            int res = string.Compare(splittedX[i], splittedY[i]);
            if (res != 0)
                return res;
        }
        return splittedX.Length.CompareTo(splittedY.Length);
    }
}
