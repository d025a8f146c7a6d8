/*
 * Runs one file backup plan from start to finish and then reports on it. The constructor marks the
 * plan status as Preparing. RunBackup checks limits and pre-run conditions, then calls Backup.
 * Backup prunes the catalog and builds the upload queue (a DefaultUploadJob). It hooks queue and
 * engine events, has the engine from IsPaused scan the plan items, and optionally runs an
 * ArchiveWriter pass. It then processes the queue and collects the version ids to purge.
 * OnQueueReady feeds retention deletions into a DataWriter through QueueDeletes. The fields
 * _daysLeftToDelete and _filesToPurgeAfter are filled as a side effect of that deletion
 * enumeration, and are read later by the detailed report and by the MBS, email and SMTP
 * notifications.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.Text;
using System.Threading;
using System.Xml;
using System.Xml.XPath;
using System.Xml.Xsl;
using App.Strings;
using TorbeRo.Backup.BackupService;
using TorbeRo.Backup.Engine;
using TorbeRo.Backup.Engine.Cloud.Connection;
using TorbeRo.Backup.Engine.Cloud.Operation;
using TorbeRo.Backup.Engine.Plan;
using TorbeRo.Backup.Engine.PlanHistory;
using TorbeRo.Backup.Engine.Status;
using TorbeRo.Backup.Engine.Status.Error;
using TorbeRo.Backup.Engine.Status.Error.General;
using TorbeRo.Backup.Engine.Utils;
using TorbeRo.Backup.Engine.Utils.Report;
using TorbeRo.Backup.Engine.WebService;
using TorbeRo.Backup.Engine.WebService.MBS;
using TorbeRo.Base;
using TorbeRo.Base.Schedule;
using TorbeRo.Base.StreamImpl;
using TorbeRo.Client.Options;
using ArchiveRunner = BackupPlanRunner<ArchiveErrorContext>;

/// <summary>
/// Subclasses must supply IsPaused, which creates the engine that scans the plan.
/// CreateDeleteSession and ToWebActionInfo(Exception) are virtual and can be replaced.
/// </summary>
internal abstract class PlanBackupEngine : BackupEngineBase
{
    /// <summary>
    /// Set from IsPaused inside Backup, so it stays null on purge-only runs or when Backup returns
    /// early. Interrupt and ResolveErrors check it for null before use.
    /// </summary>
    protected BackupHistory CurrentEngine;

    /// <summary>
    /// Written only after GetDeletedFilesIterator is enumerated to the end: int.MaxValue when the
    /// connection cannot delete, otherwise the delete session's value. An early stop leaves the
    /// previous value, which is 0 on a fresh instance.
    /// </summary>
    private int _daysLeftToDelete;

    /// <summary>
    /// Delayed-purge entries from the last fully enumerated delete session. It stays null if no
    /// enumeration finished, so every reader checks for null first.
    /// </summary>
    private List<RetentionEntry> _filesToPurgeAfter;

    /// <summary>
    /// The same plan object that is passed to the base class. Code casts it to BasePlan or
    /// BaseBackupPlan to reach the encryption, compression and retention members.
    /// </summary>
    protected readonly TorbeRo.Backup.Engine.Plan.Plan CurrentPlan;

    /// <summary>
    /// Called once per Backup run. Its result becomes CurrentEngine and receives the space limit,
    /// handlers and plan items.
    /// </summary>
    protected abstract BackupHistory IsPaused();

    /// <summary>
    /// Only its Count is read: it is the second number in the deletion progress text built by
    /// BackupPlan_Progress.
    /// </summary>
    private readonly List<FileVersion> _deletedFiles = new List<FileVersion>();
    /// <summary>
    /// Where the uploaded detailed report can be fetched: a signed URL, the IoUrlPrefix string plus
    /// a cloud path, or empty. Every notification sends it as DetailedReportUrl.
    /// </summary>
    private string _detailedReportIoLocation = string.Empty;

    /// <summary>
    /// Clears SearchFinished so the UI sees a scan as not yet done, and saves Preparing before any
    /// run step touches the status.
    /// </summary>
    public PlanBackupEngine(TorbeRo.Backup.Engine.Plan.Plan plan, BackupTaskContext connector) : base(plan, connector)
    {
        CurrentPlan = plan;
        ((BackupEngine)this).GetPlanStatus().SearchFinished = false;
        ((CopyStatus)((BackupEngine)this).GetPlanStatus()).Save(ExecutionStatus.Preparing);
    }

    /// <summary>
    /// The password is set only when file name encryption is on. Plans without it leave
    /// EncryptionSession untouched.
    /// </summary>
    protected override void ConfigureAndSubscribe()
    {
        base.ConfigureAndSubscribe();
        if (CurrentPlan.UseFileNameEncryption)
            EncryptionSession.SetPassword(((BasePlan)CurrentPlan).EncryptionPassword);
    }

    /// <summary>
    /// Switches the process into backup-semantics file access when the plan asks for the backup
    /// operator and the privilege is actually granted.
    /// </summary>
    protected override void ConfigureBackupOperator()
    {
        base.ConfigureBackupOperator();
        // Starts false and turns true only when HasPrivilege reports the backup privilege. An
        // exception before that call leaves it false.
        var useBackupSemantics = false;
        if (CurrentPlan.UseBackupOperator)
        {
            // Holds the old and new privilege-state strings. They are logged together only when
            // the privilege check succeeds.
            var sb = new StringBuilder();
            try
            {
                sb.Append(StringTable.BackupOldPrivilegeState());
                // The backup privilege and then the restore privilege are enabled, but only the
                // backup privilege is checked afterwards.
                EldosDriverApi.EnablePrivilege(DriverCommand.BackupPrivilege);
                sb.Append(StringTable.BackupNewPrivilegeState());
                EldosDriverApi.EnablePrivilege(DriverCommand.RestorePrivilege);
                EldosDriverApi.HasPrivilege(DriverCommand.BackupPrivilege, out useBackupSemantics);
                if (useBackupSemantics)
                    Logger.Log(StringTable.BackupPrivilegeEnabled(), sb);
            }
            catch (Exception)
            {
                // A failure is logged and not rethrown, so the run goes on with normal file
                // access.
                Logger.LogError(StringTable.BackupPrivilegeError());
            }
        }

        // Both global flags get the same value on every call. A plan without UseBackupOperator
        // therefore resets them to false for the whole process.
        PhysicalFileOptions.Instance.UseBackupSemantics = useBackupSemantics;
        GlobalOptions.Instance.GeneralOptions.UseBackupOperator = useBackupSemantics;
    }

    protected override void LogConnectionDetails()
    {
        base.LogConnectionDetails();
        Logger.Log(StringTable.BackupCompression(), ((BaseBackupPlan)CurrentPlan).UseCompression);
    }

    /// <summary>
    /// The whole method is in try/catch so a failure while logging the end-of-run statistics never
    /// aborts the end of the run.
    /// </summary>
    protected override void LogProgressLines()
    {
        try
        {
            base.LogProgressLines();
            var planStatus = ((BackupEngine)this).GetPlanStatus();
            Logger.Log(StringTable.BackupStatistics(), planStatus.TotalScannedFileCount,
                SizeFormatter.FormatSize(planStatus.TotalScannedFileSize), planStatus.TotalUploadedFileCount,
                SizeFormatter.FormatSize(planStatus.TotalUploadedFileSize), planStatus.TotalDeletedFileCount,
                planStatus.TotalFailedFileCount);
            // The speed line is written only when the runner has a pending queue, so runs that
            // never built one log the counts alone.
            var fileQueue = ((ArchiveRunner)this).GetPendingBytes();
            if (fileQueue != null)
                Logger.Log(StringTable.BackupSpeedStatistics(), fileQueue.GetProcessedCount(),
                    fileQueue.GetAverageSpeed(), SizeFormatter.FormatSize(fileQueue.GetAverageSpeed()));
        }
        catch (Exception ex)
        {
            Logger.LogError(StringTable.ErrorLoggingEndStatistics(), ex);
        }
    }

    /// <summary>
    /// Three settings files: the plan database name, the engine settings file and the UI settings.
    /// When the plan is saved in the cloud, their cloud copies get the same retention pass as
    /// backed-up files.
    /// </summary>
    private IEnumerable<string> GetFilesToTreatAsSystemFiles()
    {
        return new List<string> {PlanCleaner.GetDatabaseFileName(Plan()), EngineSettings.FileName, EngineSettings.UISettings};
    }

    /// <summary>
    /// A lazy iterator, so its work and its writes to _daysLeftToDelete and _filesToPurgeAfter
    /// happen only as the caller enumerates. Regular retention items come first, then the items for
    /// the configuration files.
    /// </summary>
    private IEnumerable<DeleteItem> GetDeletedFilesIterator(BackupJob2 job, BackupRequest retentionPolicy)
    {
        // The connection cannot delete: the method reports "never" (int.MaxValue days) and an
        // empty delayed list, and yields nothing.
        if (!((BackupSession)job).GetConnection().IsSupportDelete)
        {
            _daysLeftToDelete = int.MaxValue;
            _filesToPurgeAfter = new List<RetentionEntry>();
            yield break;
        }

        // A null session ends the enumeration without touching either field, so they keep the
        // values from earlier.
        var deleteSession = CreateDeleteSession(retentionPolicy, job);
        if (deleteSession == null)
            yield break;

        // The cancellation and progress handler must be attached before GetItems is enumerated so
        // deletion can be stopped and reported.
        deleteSession.SetCancellation(cancelState);
        deleteSession.Progress += OnDeleteSessionProgress;
        foreach (var item in deleteSession.GetItems())
        {
            // Checked per item. Leaving here also skips the field assignments at the end.
            if (IsInterrupted())
                yield break;
            yield return item;
        }

        if (((BasePlan)CurrentPlan).SavePlanInCloud)
        {
            foreach (var fileName in GetFilesToTreatAsSystemFiles())
            {
                ((BackupEngine)this).ToWebActionInfo(StringTable.CheckingConfigurationFiles());
                // Builds the expected cloud path from the configuration folder name and the bare
                // file name. A file missing from the catalog is skipped.
                var configPath = string.Format(StringTable.ConfigurationFilePathFormat(),
                    HistoryPathHelper.ConfigurationFolderName, PathHelper.GetFileName(fileName));
                TorbeRo.Backup.Engine.PlanHistory.File configFile = ((BackupSession)job).GetCatalog().FindFile(configPath);
                if (configFile == null)
                    continue;
                foreach (var item in deleteSession.GetItems(configFile))
                    yield return item;
            }
        }

        // Reached only after both loops finish. Note that OnQueueReady calls this iterator twice
        // for hybrid plans, so the second job's values overwrite the first.
        _daysLeftToDelete = deleteSession.GetDaysLeftToDelete();
        _filesToPurgeAfter = deleteSession.GetDelayedFiles();
    }

    /// <summary>
    /// The default session uses the plan's retention policy, the job and the engine's instance
    /// mutex. Subclasses may return null to skip deletions.
    /// </summary>
    protected virtual BackupItemResult CreateDeleteSession(BackupRequest retentionPolicy, BackupJob2 job)
    {
        return new DeleteSessionImpl(retentionPolicy, job, ((BackupEngine)this).GetInstanceMutex());
    }

    /// <summary>
    /// Runs under stopLock, and isStopped turns repeated calls into no-ops. The base interrupt runs
    /// first, then the method waits for the scanning engine and then for planHost. Each wait has
    /// its own try, so a failure in the first wait still lets the second one run.
    /// </summary>
    internal override void Interrupt(EngineInterruptedReason reason)
    {
        lock (stopLock)
        {
            if (isStopped)
                return;
            base.Interrupt(reason);
            if (CurrentEngine != null)
                try
                {
                    CurrentEngine.WaitToStop();
                    Logger.LogInfo(StringTable.BackupFileSourceStopping());
                }
                catch (Exception ex)
                {
                    Logger.LogError(StringTable.ErrorExecutingFileSourceStopping(), ex);
                }

            if (planHost != null)
                try
                {
                    planHost.WaitToStop();
                    Logger.LogInfo(StringTable.BackupFileTargetStopping());
                }
                catch (Exception ex)
                {
                    Logger.LogError(StringTable.ErrorExecutingFileQueueStopping(), ex);
                }
        }
    }

    /// <summary>
    /// Whether the run may continue past files in use is taken directly from the plan's
    /// SkipInUseFiles flag.
    /// </summary>
    protected override bool Resume()
    {
        return CurrentPlan.SkipInUseFiles;
    }

    /// <summary>
    /// Copies the current errors of the scanning engine and of planHost into the engine's error
    /// collector. When either one reports LimitExceeded, it adds a size-limit error built for the
    /// matching connection (local or hybrid). CreateSizeLimitError may return null, and then
    /// nothing is added.
    /// </summary>
    protected override void ResolveErrors()
    {
        var criticalErrors = new List<BaseError>();
        if (CurrentEngine != null)
        {
            foreach (BaseError error in CurrentEngine.GetCollector().GetListCurrentErrors())
                ((BackupEngine)this).GetErrorCollector().AddError(error);
            if (CurrentEngine.LimitExceeded())
            {
                var baseError = CreateSizeLimitError(false, Plan2.GetActualConnection(), localSpaceLimited,
                    ((BackupEngine)this).GetPendingBytes());
                if (baseError != null)
                    ((BackupEngine)this).GetErrorCollector().AddError(baseError);
            }
        }

        if (planHost != null)
        {
            foreach (BaseError error in planHost.GetCollector().GetListCurrentErrors())
                ((BackupEngine)this).GetErrorCollector().AddError(error);

            if (planHost.LimitExceeded())
            {
                var baseError = CreateSizeLimitError(false, Plan2.GetActualHybridConnection(), hybridSpaceLimited,
                    hybridRestoreBudget);
                if (baseError != null)
                    ((BackupEngine)this).GetErrorCollector().AddError(baseError);
            }
        }

        criticalErrors.ForEach(AddToErrorCollector);
        base.ResolveErrors();
    }

    /// <summary>
    /// Refuses the run up front on an over-quota admin-pack MBS account. Then it either purges only
    /// or runs the full Backup, and afterwards hands the hybrid purge ids on.
    /// </summary>
    protected override void RunBackup()
    {
        // The limit has a 10% margin. With SpaceLimit 100 GB, used space 105 GB passes (110 >
        // 105), but 111 GB throws.
        if (FeatureFlags.IsAdminPack() && BaseConnection.IsMBSConnection(Connection2) &&
            StorageLimits.SpaceLimit * 1.1 < StorageLimits.UsedSpace)
            throw new SpaceLimitException(StorageLimits.SpaceLimit);

        var purgeOnly = false;
        var continueUpload = false;
        // CheckBeforeBackup can set both flags through ref. A false result ends the run before any
        // timer starts.
        if (!CheckBeforeBackup(ref purgeOnly, ref continueUpload))
            return;

        StartTimers();

        if (continueUpload)
            base.GetBackupSettings2();

        // The purge-only runs skip scanning and uploading entirely.
        if (purgeOnly)
            base.GetInstanceMutex();
        else
            Backup();

        base.GetHandlers();

        // For hybrid plans, the queue's purged ids and the archive writer's FileVersionsToDelete
        // are merged into one list. That list and any base file locator are passed on together.
        if (Plan().IsHybrid())
        {
            var fileQueue = (DefaultUploadJob)((ArchiveRunner)this).GetPendingBytes();
            // The ids are copied before the source list is cleared and set to null, so the copy
            // survives. The null also makes later "purgedIds != null" checks skip merging.
            var idsToDeleteFromCloud = new List<int>(fileQueue.PurgedPhysicalVersionIds);
            fileQueue.PurgedPhysicalVersionIds.Clear();
            fileQueue.PurgedPhysicalVersionIds = null;
            BaseFileLocator baseFileLocator = null;
            if (CurrentEngine is ArchiveWriter)
            {
                var archiveWriter = (ArchiveWriter)CurrentEngine;
                if (archiveWriter.FileVersionsToDelete != null)
                {
                    idsToDeleteFromCloud.AddRange(archiveWriter.FileVersionsToDelete);
                    archiveWriter.FileVersionsToDelete.Clear();
                    archiveWriter.FileVersionsToDelete = null;
                }

                // The locator stays null unless the current engine is an ArchiveWriter that has
                // one.
                if (archiveWriter.GetBaseFileLocator() != null)
                    baseFileLocator = archiveWriter.GetBaseFileLocator();
            }

            base.ToWebActionInfo(idsToDeleteFromCloud, baseFileLocator);
        }
        else
        {
            // A non-hybrid plan that still carries a HybridID gets an AccountNotDefinedError,
            // downgraded to Warning so it does not fail the run.
            var backupPlan = Plan() as BaseBackupPlan;
            if (backupPlan != null && backupPlan.HybridID != Guid.Empty)
            {
                var warnError = AccountNotDefinedError.GetInstance();
                warnError.Priority = Priority.Warning;
                ((BackupEngine)this).GetErrorCollector().AddError(warnError);
            }
        }

        // Only for a normal, complete run that is neither purge-only nor real-time.
        if (InterruptReason == EngineInterruptedReason.None && !purgeOnly && !IsRealTimePlan())
            GetErrorCollector();
    }

    /// <summary>
    /// Real-time plans are rescheduled at now plus the instant-backup notification interval, in
    /// UTC. Other plans use the base schedule.
    /// </summary>
    protected override DateTime GetNextRunTime2()
    {
        if (IsRealTimePlan())
            return DateTime.UtcNow.Add(EngineSettings.Instance.InstantBackupNotificationInterval);
        return base.GetNextRunTime2();
    }

    /// <summary>
    /// True only when the run is not an import-to-disk run, the schedule is enabled and set to
    /// ImmediatelyAfterChanges, and GetRunContext() is false.
    /// </summary>
    protected override bool IsRealTimePlan()
    {
        return !ImportToDisk &&
               Plan().Schedule.RecurType == RecurType.ImmediatelyAfterChanges &&
               Plan().Schedule.Enabled && !GetRunContext();
    }

    /// <summary>
    /// The main pass: prune the catalog, build and wire the queue, scan, optionally run the archive
    /// pass, process the queue, save, and collect purge ids. When the run is interrupted before it
    /// starts, the body is skipped, but the real-time flag and the description reset at the end
    /// still run.
    /// </summary>
    private void Backup()
    {
        if (IsRealTimePlan())
            GetInstanceMutex();

        if (InterruptReason == EngineInterruptedReason.None)
        {
            var planStatus = ((BackupEngine)this).GetPlanStatus();
            // A status already in one of the listed modes is kept. Any other mode is reset to
            // Preparing.
            if (!CloudTypeMatcher.IsAnyOf(((CopyStatus)planStatus).Mode, new object[]
                {
                    ExecutionStatus.Backup, ExecutionStatus.Error, ExecutionStatus.Stopping, ExecutionStatus.Stopped,
                    ExecutionStatus.Success, ExecutionStatus.Warning, ExecutionStatus.Deleting,
                    ExecutionStatus.DeletingPaused
                }))
                ((CopyStatus)planStatus).Save(ExecutionStatus.Preparing);
            if (FeatureFlags.IsAdminPack())
                OnAfterStart();
            // UseHybridV1 is a setting on the shared EngineSettings instance, not on this plan, so
            // it stays set for later work in the process.
            if (Plan().IsHybrid())
                EngineSettings.Instance.UseHybridV1 = true;

            // Catalog entries outside the plan's drive roots are removed before the queue is built
            // over the catalog.
            IsReady();
            ((ArchiveRunner)this).ToWebActionInfo((ArchiveErrorContext)new DefaultUploadJob(((BasePlan)CurrentPlan).ID,
                Catalog, planStatus, ((BackupEngine)this).GetErrorTracker(), Plan().IsHybrid()));

            // The new queue is registered with the runner and read back here. Every handler below
            // is attached before any item can reach it.
            var fileQueue = ((ArchiveRunner)this).GetPendingBytes();
            fileQueue.SetSkipOpenedFiles(!CurrentPlan.SkipInUseFiles);
            fileQueue.AddFolderRemovedHandler(BackupCopy_RemoveFolder);
            fileQueue.AddFileDeletedHandler(new FileDeletedEventHandler(BackupPlan_Progress));
            // The file-version, purge and corruption handlers all persist the file-version
            // storage, so the catalog keeps up with each change.
            fileQueue.AddFileVersionAddedHandler(FileQueue_FileVersionAdded);
            fileQueue.AddPurgeHandler(FileQueue_Purged);
            fileQueue.AddCorruptionHandler(FileQueue_DataCorrupted);
            ((BackupEngine)this).ToWebActionInfo(new EventHandler(OnEnginePaused));
            base.AddResumedHandler(OnEngineResumed);
            ((BackupEngine)this).GetErrorTracker().AddRateLimitsHandler(FileQueue_RateLimitsSent);
            ((BackupEngine)this).GetErrorTracker().AddBackupPolicyHandler(FileQueueOnApplyBackupPolicy);
            // The connection gets the plan as its options, with !IsSimple as the first argument.
            // GetLastStatusTime restores this same call after it temporarily uses other options.
            Connection2.SetBackupOptions(!CurrentPlan.IsSimple, CurrentPlan);

            // The engine's processed items are forwarded into the queue by
            // DeletionExecutorOnUploadDiskImageFile.
            CurrentEngine = IsPaused();
            CurrentEngine.SetRemainingSpace(RemainingSpace);
            CurrentEngine.AddItemProcessedHandler(DeletionExecutorOnUploadDiskImageFile);
            if (((BaseBackupPlan)CurrentPlan).UseRansomwareDetection)
                CurrentEngine.AddRansomwareHandler(new EventHandler<RansomwareEventArgs>(RecordRansomware));

            // Scans the included items minus the excluded ones. SearchFinished is set only after
            // this returns.
            CurrentEngine.Initialize(CurrentPlan.Items, CurrentPlan.ExcludedItems, ((BasePlan)CurrentPlan).ID);
            planStatus.SearchFinished = true;

            ToWebActionInfo(CurrentEngine.GetStatistics());

            // The second pass runs only when there is no interruption and GetRestoreBudget() is
            // true. The iterator is disposed in finally even if the pass throws.
            if (InterruptReason == EngineInterruptedReason.None && base.GetRestoreBudget())
            {
                var fileSource = new BackupFileProcessor(CurrentPlan, BackupJob, Plan().ID, cancelState);
                BackupHistory baseBackupFileIterator = ArchiveWriter.Create(CurrentPlan, BackupJob, fileSource,
                    Plan().ID, GetRunContext(), cancelState, base.ToWebActionInfo((BaseBackupPlan)CurrentPlan),
                    ((BackupEngine)this).GetErrorTracker(), null, null);
                try
                {
                    baseBackupFileIterator.PurgeDependenciesComplete += BaseBackupFileIteratorOnPurgeDependenciesComplete;
                    baseBackupFileIterator.AddItemProcessedHandler(OnItemPathResolved);
                    if (((BaseBackupPlan)CurrentPlan).UseRansomwareDetection)
                        baseBackupFileIterator.AddRansomwareHandler(new EventHandler<RansomwareEventArgs>(RecordRansomware));

                    base.ToWebActionInfo(baseBackupFileIterator);

                    // Merges the iterator's purge ids into the queue's list without duplicates,
                    // then clears the source so the same ids are not merged twice. Example: queue
                    // [5, 7] plus iterator [7, 9] gives [5, 7, 9].
                    var purgedIds = ((DefaultUploadJob)((ArchiveRunner)this).GetPendingBytes()).PurgedPhysicalVersionIds;
                    if (purgedIds != null)
                    {
                        for (var index = 0; index < baseBackupFileIterator.VersionsToPurge.GetIds().Count; index++)
                        {
                            var id = baseBackupFileIterator.VersionsToPurge.GetIds()[index];
                            if (!purgedIds.Contains(id))
                                purgedIds.Add(id);
                        }

                        baseBackupFileIterator.VersionsToPurge.GetIds().Clear();
                    }
                }
                finally
                {
                    if (baseBackupFileIterator != null)
                        ((IDisposable)baseBackupFileIterator).Dispose();
                }
            }

            // The queue is processed even after an interruption. Saving the changes and writing
            // the archive records happen only when the run was not interrupted.
            fileQueue.ProcessQueue();
            if (InterruptReason == EngineInterruptedReason.None)
            {
                Logger.Log(StringTable.BackupWritingChangesToLocalSettings());

                fileQueue.SaveChanges();

                Thread.Sleep(1000);

                // Compressed and decompressed report records are written only for a positive byte
                // count, and only when the engine is an ArchiveWriter.
                var selectVersionsExecutor = CurrentEngine as ArchiveWriter;
                if (selectVersionsExecutor != null)
                {
                    if (selectVersionsExecutor.BytesAddedToArchive > 0)
                        ReportWriter2.AddCompressedRecord(selectVersionsExecutor.BytesAddedToArchive,
                            StringTable.ArchiveDataRecord(), Plan().ID, Connection(),
                            selectVersionsExecutor.CompressedPieceCount, 0);
                    if (selectVersionsExecutor.DecompressedBytes > 0)
                        ReportWriter2.AddDecompressedRecord(selectVersionsExecutor.DecompressedBytes,
                            StringTable.ArchiveDataRecord(), Plan().ID, Connection(),
                            selectVersionsExecutor.CompressedPieceCount, 0);
                }
            }
            else
                Logger.LogError(StringTable.BackupCopyActionsWereStopped());

            Logger.Log(StringTable.BackupCopyActionsFinished());

            // These two handlers are detached so later purges or version adds stop rewriting the
            // storage.
            fileQueue.RemoveFileVersionAddedHandler(FileQueue_FileVersionAdded);
            fileQueue.RemovePurgeHandler(FileQueue_Purged);

            // The same duplicate-free merge as above, this time from CurrentEngine. It is skipped
            // when RunBackup has already nulled the list.
            var pendingPurgedIds = ((DefaultUploadJob)fileQueue).PurgedPhysicalVersionIds;
            if (pendingPurgedIds != null)
            {
                for (var index = 0; index < CurrentEngine.VersionsToPurge.GetIds().Count; index++)
                {
                    var id = CurrentEngine.VersionsToPurge.GetIds()[index];
                    if (!pendingPurgedIds.Contains(id))
                        pendingPurgedIds.Add(id);
                }

                CurrentEngine.VersionsToPurge.GetIds().Clear();
            }
        }

        if (IsRealTimePlan())
            RaisePlanFlag();

        ((CopyStatus)((BackupEngine)this).GetPlanStatus()).Description = string.Empty;
    }

    /// <summary>
    /// This handler and the next two all persist the current engine's file-version storage through
    /// SaveFileVersionStorage.
    /// </summary>
    private void FileQueue_Purged(object sender, PurgeEventArgs e)
    {
        SaveFileVersionStorage();
    }

    private void FileQueue_FileVersionAdded(object sender, ItemEventArgs e)
    {
        SaveFileVersionStorage();
    }

    private void FileQueue_DataCorrupted()
    {
        SaveFileVersionStorage();
    }

    protected virtual void ToWebActionInfo(Exception exception)
    {
    }

    /// <summary>
    /// The error tracker is closed only after base disposal has run.
    /// </summary>
    public override void Dispose()
    {
        base.Dispose();
        ((BackupEngine)this).GetErrorTracker().Close();
    }

    /// <summary>
    /// Hands CurrentEngine to the runner. It is called from queue and engine event handlers while a
    /// run is in progress.
    /// </summary>
    private void SaveFileVersionStorage()
    {
        ((ArchiveRunner)this).ToWebActionInfo(CurrentEngine);
    }

    /// <summary>
    /// Queues the retention deletions for the main job and, for hybrid plans, for the hybrid job
    /// too. It then records the total queued count as FilesToDeleteCount.
    /// </summary>
    protected override void OnQueueReady(DataWriter writer)
    {
        Connection2.SetBackupOptions(true, CurrentPlan);
        var retentionPolicy = ((BaseBackupPlan)CurrentPlan).GetRetentionPolicy() as BackupRequest;
        // Hybrid delete settings get the plan itself as DeleteLocalSettings before the deletions
        // are enumerated.
        if (retentionPolicy is HybridDeleteFileSettings)
            ((HybridDeleteFileSettings)(object)retentionPolicy).DeleteLocalSettings = (BackupRequest)CurrentPlan;

        QueueDeletes(writer, BackupJob, retentionPolicy);
        if (Plan().IsHybrid())
        {
            var hybridConnection = Plan().GetActualHybridConnection();
            var hybridJob = base.CreateHybridJob(hybridConnection, BackupJob.GetStorage());
            // The hybrid pass uses the plan itself as its retention policy, not the policy object
            // from the plan.
            QueueDeletes(writer, hybridJob, (BackupRequest)CurrentPlan);
        }

        ((BackupEngine)this).GetPlanStatus().FilesToDeleteCount = writer.GetTotalCount();
    }

    /// <summary>
    /// Streams deletion items into the writer with back-pressure. Once the queue reaches
    /// UploadQueueMaximumItemsIn, it waits until the count falls below UploadQueueItemsOnContinue.
    /// Example: with 1000 and 500, it stalls at 1000 and polls every second until fewer than 500
    /// remain.
    /// </summary>
    private void QueueDeletes(DataWriter writer, BackupJob2 job, BackupRequest retentionPolicy)
    {
        foreach (var item in GetDeletedFilesIterator(job, retentionPolicy))
        {
            // Checked per item and inside the wait loop, so a stop request is not blocked by a
            // full queue.
            ThrowIfInterrupted();
            if (writer.GetQueuedCount() >= EngineSettings.Instance.UploadQueueMaximumItemsIn)
            {
                while (writer.GetQueuedCount() >= EngineSettings.Instance.UploadQueueItemsOnContinue)
                {
                    if (Logger.IsVerbose())
                        Logger.LogVerbose(StringTable.DeleteQueueIsFull(), writer.GetQueuedCount());
                    Thread.Sleep(1000);
                    ThrowIfInterrupted();
                    ((BackupEngine)this).ToWebActionInfo(StringTable.WaitingForDeleteQueue());
                }
            }

            // The item's connection is handed to the runner only when GetInstanceMutex() is null
            // and the connection supports multi-delete.
            if (((ArchiveRunner)this).GetInstanceMutex() == null && ((BackupOperation)item).GetConnection().IsSupportMultiDelete)
                ((ArchiveRunner)this).ToWebActionInfo(((BackupOperation)item).GetConnection());

            QueueDelete(writer, (BackupOperation)item);
            ((BackupEngine)this).ToWebActionInfo(StringTable.Deleting());
        }

        // A final null item is queued after the loop, even when the iterator yielded nothing.
        QueueDelete(writer, null);
        ((BackupEngine)this).ToWebActionInfo(StringTable.Deleting());
    }

    /// <summary>
    /// Adds each operation the engine processes to the pending queue, then persists the
    /// file-version storage. An exception propagates to the engine that raised the event.
    /// </summary>
    private void DeletionExecutorOnUploadDiskImageFile(object sender, EventArgs<BackupOperation> eventArgs)
    {
        try
        {
            ((ArchiveRunner)this).GetPendingBytes().AddOperation(eventArgs.Params);
            SaveFileVersionStorage();
        }
        catch (Exception)
        {
            throw;
        }
    }

    /// <summary>
    /// Logs each deleted file by local name and plan path, and saves a description of the form
    /// "deleted so far / _deletedFiles.Count".
    /// </summary>
    private void BackupPlan_Progress(object sender, FileDeletedEventArgs e)
    {
        Logger.Log(StringTable.BackupFileSucceed(), e.GetOperation().GetLocalName(), e.GetOperation().GetPlanPath());
        var copyStatus = (CopyStatus)((BackupEngine)this).GetPlanStatus();
        copyStatus.Description = string.Format(CultureStrings.FilesDeletedCounter(),
            ((BackupEngine)this).GetPlanStatus().DeletedFileCount, _deletedFiles.Count);
        copyStatus.Save();
    }

    /// <summary>
    /// Failed count = failures in the plan status plus failures in the error collector, when a
    /// collector exists. Example: 3 + 2 = 5. Every report and notification uses it as FilesFailed.
    /// </summary>
    protected int GetHandlers()
    {
        var failedCount = ((BackupEngine)this).GetPlanStatus().TotalFailedFileCount;
        if (((BackupEngine)this).GetErrorCollector() != null)
            failedCount = failedCount + ((BackupEngine)this).GetErrorCollector().GetFailedCount();

        return failedCount;
    }

    /// <summary>
    /// Returns the queue's processed count narrowed to int, or 0 when there is no queue. The
    /// reports and notifications use it as files copied or files to back up.
    /// </summary>
    protected int GetErrorTracker()
    {
        if (((ArchiveRunner)this).GetPendingBytes() != null)
            return (int)((ArchiveRunner)this).GetPendingBytes().GetProcessedCount();
        else
            return 0;
    }

    /// <summary>
    /// On resume the status goes back to Backup and the queue shows status again. On pause (below)
    /// only the status display stops.
    /// </summary>
    private void OnEngineResumed(object sender, EventArgs e)
    {
        ((CopyStatus)((BackupEngine)this).GetPlanStatus()).Save(ExecutionStatus.Backup);
        ((ArchiveRunner)this).GetPendingBytes().StartShowingStatus();
    }

    private void OnEnginePaused(object sender, EventArgs e)
    {
        ((ArchiveRunner)this).GetPendingBytes().StopShowingStatus();
    }

    /// <summary>
    /// Builds the detailed report into a temporary file and uploads it to the report target. It
    /// records where the report can be fetched, and always restores the plan's upload options
    /// afterwards.
    /// </summary>
    protected void GetLastStatusTime()
    {
        _detailedReportIoLocation = string.Empty;
        var detailedReportTargetConnection = Connection2;
        // Hybrid plans put the report on the hybrid destination. The main connection is used only
        // otherwise.
        if (Plan().IsHybrid())
            detailedReportTargetConnection = Plan().GetActualHybridConnection();

        // Requires the plan to generate reports and a target that supports detailed reports.
        // Otherwise _detailedReportIoLocation stays empty.
        if (Plan().Notification.GenerateReport && detailedReportTargetConnection != null &&
            detailedReportTargetConnection.IsSupportDetailedReport)
            try
            {
                var planInfo = string.Empty;
                // Skipped when file name encryption is on, or when there is no status or job.
                if (!CurrentPlan.UseFileNameEncryption && ((BackupEngine)this).GetPlanStatus() != null && BackupJob != null)
                {
                    BackupItemWithPath job = null;
                    // Path.GetTempFileName creates an empty file. Both writers rely on that: the
                    // XML path appends to the file.
                    planInfo = Path.GetTempFileName();

                    if (FeatureFlags.UseJsonDetailedReport())
                        LogDetailedJobJson(planInfo);
                    else
                        LogDetailedJobXml(planInfo);

                    var compression = false;
                    // The report is uploaded as a simple item (IsSimple false). Compression is on
                    // except for file system, Backblaze and the listed SG cloud types. Encryption
                    // is switched off only for file system targets.
                    var backupFileSettingsForDetailedReport = new BackupOptions {IsSimple = compression};

                    backupFileSettingsForDetailedReport.UseCompression = true;
                    if (detailedReportTargetConnection is FileSystemConnection)
                        backupFileSettingsForDetailedReport.UseCompression = false;
                    if (detailedReportTargetConnection is BackblazeConnection)
                        backupFileSettingsForDetailedReport.UseCompression = false;
                    if (detailedReportTargetConnection is SGConnection &&
                        CloudTypeMatcher.IsAnyOf(((SGConnection)detailedReportTargetConnection).SGCloudTypeValue,
                            new object[] {CloudType.FS_ARCHIVE_NSP, CloudType.FileSystem}))
                        backupFileSettingsForDetailedReport.UseCompression = false;
                    if (detailedReportTargetConnection is FileSystemConnection)
                        backupFileSettingsForDetailedReport.UseEncryption = false;

                    detailedReportTargetConnection.SetBackupOptions(false, backupFileSettingsForDetailedReport);
                    // This changes the process-wide engine options, not just this upload.
                    EngineConfiguration.Instance().GetOptions().AdvancedOptions.UseCompressionContainer = false;
                    job = null;

                    var reportJob = BackupJob;
                    // Hybrid plans build a job over the hybrid connection that shares the main
                    // job's storage.
                    if (Plan().IsHybrid())
                        reportJob = base.CreateHybridJob(detailedReportTargetConnection, BackupJob.GetStorage());

                    var reportFileSource = new BackupFileProcessor(backupFileSettingsForDetailedReport, reportJob, Plan().ID, cancelState);
                    BackupHistory detailedReportBackupFileIterator = new ArchiveWriter(backupFileSettingsForDetailedReport,
                        reportJob, reportFileSource, Plan().ID, GetRunContext(), cancelState,
                        ((BackupEngine)this).GetErrorTracker(), null, null);
                    try
                    {
                        // The lambda keeps the last item processed, which is the report file
                        // written on the next line.
                        detailedReportBackupFileIterator.AddItemProcessedHandler((sender, fileVersionEventArgs) => job = (BackupItemWithPath)fileVersionEventArgs.Params);
                        detailedReportBackupFileIterator.WriteFileFromPath(planInfo, Plan().ID);
                    }
                    finally
                    {
                        if (detailedReportBackupFileIterator != null)
                            ((IDisposable)detailedReportBackupFileIterator).Dispose();
                    }

                    if (job != null)
                    {
                        // A throwaway queue with an empty plan id and a fresh PlanStatus uploads
                        // the report. Its counters therefore stay out of the plan's status, apart
                        // from the size added below.
                        using (ArchiveErrorContext detailedFileStorage = new DefaultUploadJob(Guid.Empty,
                                   ((BackupSession)reportJob).GetCatalog(), new TorbeRo.Backup.Engine.Status.PlanStatus(),
                                   ((BackupEngine)this).GetErrorTracker(), false))
                        {
                            detailedFileStorage.SetCancellation(cancelState);
                            detailedFileStorage.AddOperation(job);
                            detailedFileStorage.ProcessQueue();
                            detailedFileStorage.SaveChanges();
                        }

                        // On success, the location is a signed URL when the target supports one.
                        // Otherwise it is IoUrlPrefix plus the full cloud path. A failed upload is
                        // added to the main queue's GetDeletedFiles list.
                        if (((BackupOperation)job).GetStatus() == OperationStatus.Success)
                        {
                            if (detailedReportTargetConnection.IsSupportSignedUrl)
                            {
                                _detailedReportIoLocation = job.GetSignedUrl();
                            }
                            else
                            {
                                var cloudPath = detailedReportTargetConnection.GetCloudPath(new CloudPathRequest(
                                    ((BackupOperation)job).GetLocalName(), ((BackupOperation)job).GetPlanPath(), compression,
                                    false, string.Empty, string.Empty,
                                    TorbeRo.Backup.Engine.BackupBrowser.QueueCreator.FileType.PreparedPath, null));
                                _detailedReportIoLocation = string.Concat(StringTable.IoUrlPrefix(), cloudPath.GetFullName());
                            }

                            var planStatus1 = ((BackupEngine)this).GetPlanStatus();
                            ((CopyStatus)planStatus1).UploadedFileSize += ((BackupOperation)job).GetFileSize();
                        }
                        else
                        {
                            ((ArchiveRunner)this).GetPendingBytes().GetDeletedFiles().Add(job);
                        }
                    }

                    if (FileOps.Exists(planInfo))
                        FileOps.Delete(planInfo);
                }
            }
            catch (Exception ex)
            {
                Logger.LogError(StringTable.DetailedReportErrorOnUploadingDetailsFile(), ex);
            }
            finally
            {
                // Runs on success and on failure, so the connection goes back to the plan's own
                // options after the report settings.
                if (detailedReportTargetConnection != null)
                    detailedReportTargetConnection.SetBackupOptions(!CurrentPlan.IsSimple, CurrentPlan);
            }
    }

    /// <summary>
    /// Writes the report as JSON from the current statuses and from the report records since the
    /// run's start time.
    /// </summary>
    private void LogDetailedJobJson(string outputFile)
    {
        Logger.LogInfo(StringTable.UsingJsonFormatForDetailedReport());

        var planStatus = ((BackupEngine)this).GetPlanStatus();
        var copyStatus = (CopyStatus)planStatus;
        var startTime = ((BackupEngine)this).GetLastStatusTime();

        var fileData = new ReportUploadJson();
        fileData.PlanName = Plan().Name;
        fileData.ComputerName = Environment.MachineName;
        fileData.BuildVersion = Assembly.GetExecutingAssembly().GetName().Version.ToString();
        fileData.Encryption = ((BasePlan)CurrentPlan).UseEncryption ? StringTable.Yes() : StringTable.No();
        fileData.FileNameEncryption = CurrentPlan.UseFileNameEncryption ? StringTable.Yes() : StringTable.No();
        fileData.Compression = ((BaseBackupPlan)CurrentPlan).UseCompression ? StringTable.Yes() : StringTable.No();
        fileData.DateStart = SizeFormatter.FormatDate(startTime);
        fileData.Duration = SizeFormatter.FormatDuration(DateTime.Now.Subtract(startTime));

        // The error is empty when there is none or when it has Information priority. Otherwise its
        // text is written.
        fileData.Error = copyStatus.Error == null || (copyStatus.Error != null && copyStatus.Error.Priority == Priority.Information) ?
            string.Empty : copyStatus.Error.ToString();

        fileData.Result = copyStatus.Mode.ToString();
        fileData.FilesScanned = planStatus.TotalScannedFileCount;
        fileData.DataScanned = planStatus.TotalScannedFileSize;
        fileData.DataToBackup = planStatus.TotalDataSize;
        fileData.DataCopied = planStatus.TotalUploadedFileSize;

        fileData.FilesCopied = new List<ReportInfoJson>();
        fileData.FilesFailed = new List<ReportInfoErrorJson>();
        fileData.FilesPurged = new List<ReportInfoJson>();
        IList<Record> recordList = ReportWriter2.GetRecordList(Plan().ID, OperationTypes.All, false, true, false, startTime, null);
        var actualConnectionDisplayName = ((BasePlan)CurrentPlan).GetActualConnection().DisplayName;

        // Hybrid plans show the hybrid account name. They keep only the records whose
        // DestinationId matches the hybrid destination.
        if (((BasePlan)CurrentPlan).IsHybrid() && ((BasePlan)CurrentPlan).GetActualHybridConnection() != null)
        {
            actualConnectionDisplayName = ((BasePlan)CurrentPlan).GetActualHybridConnection().DisplayName;
            BackupCatalog dbUtil;
            // Reuses the report writer's database when it is a BackupCatalog. Otherwise it opens
            // one for the plan's main connection.
            if (ReportWriter2.GetDatabase() is BackupCatalog)
                dbUtil = (BackupCatalog)ReportWriter2.GetDatabase();
            else
                dbUtil = SqliteDatabaseAccessor.GetDatabaseUtil(Plan().GetActualConnection(), false);

            var destinationId = dbUtil.GetDestinationId(Plan().GetActualHybridConnection());
            recordList = recordList.Where(r => r.DestinationId == destinationId).ToList();
        }

        fileData.AccountName = actualConnectionDisplayName;

        // A backup record with no message counts as copied. A purge record counts as purged even
        // if it has a message. Any other record with a message counts as failed. Records that
        // match none of these are left out.
        foreach (var record in recordList)
            if (record.OperationType == OperationTypes.Backup &&
                string.IsNullOrEmpty(record.Message))
                fileData.FilesCopied.Add(new ReportInfoJson
                {
                    FileName = record.FilePath,
                    Size = record.FileSize
                });
            else if (record.OperationType == OperationTypes.Purge)
                fileData.FilesPurged.Add(new ReportInfoErrorJson
                {
                    FileName = record.FilePath,
                    Size = record.FileSize
                });
            else if (!string.IsNullOrEmpty(record.Message))
                fileData.FilesFailed.Add(new ReportInfoErrorJson
                {
                    FileName = record.FilePath,
                    Size = record.FileSize,
                    Error = record.Message
                });

        Logger.Log(StringTable.DetailedReportWritingDataToJson());
        var reportOutput = JsonSerializer<ReportUploadJson>.GetString(fileData, true);
        // Overwrites the temporary file with the serialized JSON.
        System.IO.File.WriteAllText(outputFile, reportOutput);
    }

    /// <summary>
    /// Builds the XML report in memory, then runs it through the XSLT embedded in the resources.
    /// The transformed output is appended to outputFile.
    /// </summary>
    private void LogDetailedJobXml(string outputFile)
    {
        Logger.Log(StringTable.UsingXmlFormatForDetailedReport(), outputFile);
        var startTime = ((BackupEngine)this).GetLastStatusTime();
        IList<Record> recordList = ReportWriter2.GetRecordList(Plan().ID, OperationTypes.All, false, true, false, startTime, null);

        var fileData = new XmlWriterSettings();
        fileData.Indent = true;
        fileData.IndentChars = StringTable.IndentCharacters();

        TextWriter textWriter = new StringWriter();
        // The XML goes into a StringWriter, not a file, because the raw XML is only input to the
        // transform below.
        using (var writer = XmlWriter.Create(textWriter, fileData))
        {
            var planStatus = ((BackupEngine)this).GetPlanStatus();
            var copyStatus = (CopyStatus)planStatus;

            writer.WriteStartElement(StringTable.XmlRootElement());
            Logger.Log(StringTable.DetailedReportWritingDataToXml());
            // The app name attribute is the product name for admin-pack and plus-pack builds, and
            // a fixed agent name otherwise.
            if (FeatureFlags.IsAdminPack() || FeatureFlags.IsPlusPack())
                writer.WriteAttributeString(StringTable.XmlAppName(), EngineSettings.ProductName);
            else
                writer.WriteAttributeString(StringTable.XmlAppName(), StringTable.XmlAppValueBackupAgent());
            writer.WriteAttributeString(StringTable.XmlPlanName(), Plan().Name);
            writer.WriteAttributeString(StringTable.XmlBackupSimple(), CurrentPlan.IsSimple ? StringTable.XmlYes() : StringTable.XmlNo());
            writer.WriteAttributeString(StringTable.XmlBackupDifferential(), CurrentPlan.UseDifferentialUpload ? StringTable.XmlYes() : StringTable.XmlNo());
            writer.WriteAttributeString(StringTable.XmlBackupEncryption(), ((BasePlan)CurrentPlan).UseEncryption ? StringTable.XmlYes() : StringTable.XmlNo());
            writer.WriteAttributeString(StringTable.XmlBackupFileNameEncryption(), CurrentPlan.UseFileNameEncryption ? StringTable.XmlYes() : StringTable.XmlNo());
            writer.WriteAttributeString(StringTable.XmlBackupCompression(), ((BaseBackupPlan)CurrentPlan).UseCompression ? StringTable.XmlYes() : StringTable.XmlNo());
            var actualConnectionDisplayName = ((BasePlan)CurrentPlan).GetActualConnection().DisplayName;

            // Same hybrid account name and destination filter as the JSON path.
            if (((BasePlan)CurrentPlan).IsHybrid() && ((BasePlan)CurrentPlan).GetActualHybridConnection() != null)
            {
                actualConnectionDisplayName = ((BasePlan)CurrentPlan).GetActualHybridConnection().DisplayName;
                BackupCatalog dbUtil;
                if (ReportWriter2.GetDatabase() is BackupCatalog)
                    dbUtil = (BackupCatalog)ReportWriter2.GetDatabase();
                else
                    dbUtil = SqliteDatabaseAccessor.GetDatabaseUtil(Plan().GetActualConnection(), false);

                var destinationId = dbUtil.GetDestinationId(Plan().GetActualHybridConnection());
                recordList = recordList.Where(r => r.DestinationId == destinationId).ToList();
            }

            writer.WriteAttributeString(StringTable.XmlBackupAccount(), actualConnectionDisplayName);
            writer.WriteAttributeString(StringTable.XmlBackupDateStart(), SizeFormatter.FormatDate(startTime));
            writer.WriteAttributeString(StringTable.XmlBackupDuration(), SizeFormatter.FormatDuration(DateTime.Now.Subtract(startTime)));

            // The same error rule as the JSON path: empty for no error or an Information-priority
            // error.
            writer.WriteAttributeString(StringTable.XmlBackupError(), copyStatus.Error == null ||
                                                                    (copyStatus.Error != null &&
                                                                     copyStatus.Error.Priority ==
                                                                     Priority.Information)
                ? string.Empty
                : copyStatus.Error.ToString());

            writer.WriteAttributeString(StringTable.XmlBackupFilesDeleted(), planStatus.TotalDeletedFileCount.ToString());
            // Failed files come from GetHandlers and copied files from GetErrorTracker. The other
            // counts come straight from the plan status.
            writer.WriteAttributeString(StringTable.XmlBackupFilesFailed(), GetHandlers().ToString());
            writer.WriteAttributeString(StringTable.XmlBackupFilesScanned(), planStatus.TotalScannedFileCount.ToString());
            writer.WriteAttributeString(StringTable.XmlBackupDataScanned(), planStatus.TotalScannedFileSize.ToString());
            writer.WriteAttributeString(StringTable.XmlBackupFilesCopied(), GetErrorTracker().ToString());
            writer.WriteAttributeString(StringTable.XmlBackupDataToBackup(), planStatus.TotalDataSize.ToString());
            writer.WriteAttributeString(StringTable.XmlBackupDataCopied(), planStatus.TotalUploadedFileCount.ToString());
            writer.WriteAttributeString(StringTable.XmlBackupDataFileSize(), planStatus.TotalUploadedFileSize.ToString());

            Logger.Log(StringTable.DetailedReportWritingRecord());
            // Same record classification as the JSON path. Copied and purged records carry their
            // size as an attribute and their path as CDATA.
            foreach (var record in recordList)
            {
                if (record.OperationType == OperationTypes.Backup && string.IsNullOrEmpty(record.Message))
                {
                    writer.WriteStartElement(StringTable.XmlAttributeSize());
                    writer.WriteAttributeString(StringTable.XmlAttributeSize(), record.FileSize.ToString());
                    writer.WriteCData(record.FilePath);
                    writer.WriteEndElement();
                }
                else if (record.OperationType == OperationTypes.Purge)
                {
                    writer.WriteStartElement(StringTable.XmlElementFilePurged());
                    writer.WriteAttributeString(StringTable.XmlAttributeSize(), record.FileSize.ToString());
                    writer.WriteCData(record.FilePath);
                    writer.WriteEndElement();
                }
                else if (!string.IsNullOrEmpty(record.Message))
                {
                    // A failure while writing one failed record is logged with its message, and
                    // the loop goes on to the next record.
                    try
                    {
                        writer.WriteStartElement(StringTable.XmlElementFileFailed());
                        writer.WriteCData(record.FilePath);
                        writer.WriteStartElement(StringTable.XmlElementFileError());
                        writer.WriteCData(record.Message);
                        writer.WriteEndElement();
                        writer.WriteEndElement();
                    }
                    catch (Exception exception)
                    {
                        Logger.LogError(StringTable.DetailedReportFileMessage() + record.Message, exception);
                    }
                }
            }

            // Delayed-purge files are written only if a delete enumeration finished. Each one
            // carries its size, the days left under ActualRetentionDelay, and its path.
            if (_filesToPurgeAfter != null)
            {
                foreach (var delayedFile in _filesToPurgeAfter)
                {
                    writer.WriteStartElement(StringTable.XmlElementDeletedFile());
                    writer.WriteAttributeString(StringTable.XmlAttributeSize(), delayedFile.GetFileSize().ToString());
                    writer.WriteAttributeString(StringTable.XmlElementDeletedFile(),
                        delayedFile.GetDaysLeft(((BaseBackupPlan)CurrentPlan).ActualRetentionDelay).ToString());
                    writer.WriteCData(delayedFile.GetPath());
                    writer.WriteEndElement();
                }
            }

            // Closes the root element, and the flush pushes everything into the StringWriter
            // before it is read below.
            writer.WriteEndElement();

            writer.Flush();
        }

        Logger.Log(StringTable.DetailedReportStatisticsComplete());
        // The XSLT is loaded from the embedded resource and applied to an XPath document parsed
        // from the in-memory XML.
        using (var stringReader = new StringReader(textWriter.ToString()))
        {
            var xslCompiledTransform = new XslCompiledTransform();
            using (var textReader2 = new StringReader(TorbeRo.Backup.Engine.Properties.Resources.backup_detailed_report))
            {
                using (XmlReader xmlReader2 = XmlReader.Create(textReader2))
                {
                    xslCompiledTransform.Load(xmlReader2);

                    // Appending to the empty temporary file leaves the transformed report as the
                    // file's whole content.
                    using (var textWriter2 = FileOps.AppendText(outputFile))
                    {
                        var xpathDocument = new XPathDocument(stringReader);
                        var navigable = xpathDocument.CreateNavigator();

                        var argumentList = new XsltArgumentList();
                        xslCompiledTransform.Transform(navigable, argumentList, textWriter2);
                    }
                }
            }
        }

        textWriter.Dispose();
    }

    /// <summary>
    /// Always true for this engine type.
    /// </summary>
    protected override bool IsCloudAccount()
    {
        return true;
    }

    /// <summary>
    /// Uploads the detailed report through ReportWriter, which replaces the stored location. It
    /// then clears the queue's deleted-file list and FatalException before the base notification
    /// runs.
    /// </summary>
    protected override void BeforeNotify()
    {
        var reportWriter = new ReportWriter(_filesToPurgeAfter, cancelState, Plan() as TorbeRo.Backup.Engine.Plan.Plan,
            ((BackupEngine)this).GetPlanStatus(), BackupJob, GetRunContext(), ((BackupEngine)this).GetLastStatusTime(),
            ((ArchiveRunner)this).GetPendingBytes(), new Func<int>(GetHandlers), new Func<int>(GetErrorTracker), null);
        _detailedReportIoLocation = reportWriter.UploadDetailedReport();

        if (((ArchiveRunner)this).GetPendingBytes() != null)
            ((ArchiveRunner)this).GetPendingBytes().GetDeletedFiles().Clear();

        FatalException = null;
        base.BeforeNotify();
    }

    /// <summary>
    /// Sends the MBS "backup finished" notification, returning early when there is no plan or
    /// status.
    /// </summary>
    protected override void SendFinishedMbsNotification()
    {
        var planStatus = ((BackupEngine)this).GetPlanStatus();
        if (Plan() == null || planStatus == null)
            return;
        // -1 means no differential figure. It becomes the uploaded size only when differential
        // upload is on and the connection supports it for the plan's simple or advanced mode.
        long diffDataToBackupUpl = -1;

        if (CurrentPlan.UseDifferentialUpload && Connection2 != null)
        {
            if ((CurrentPlan.IsSimple && Connection2.IsSupportSimpleDifferential) ||
                !CurrentPlan.IsSimple && Connection2.IsSupportAdvancedDifferential)
                diffDataToBackupUpl = planStatus.TotalUploadedFileSize;
        }

        var failedCount = GetHandlers();

        var backupNotificationFiles = new TorbeRo.Client.SG.MBS.BackupNotificationFiles();
        var notificationBase = (TorbeRo.Client.SG.MBS.BackupNotificationBase)backupNotificationFiles;
        ((BackupEngine)this).ToWebActionInfo(notificationBase);
        backupNotificationFiles.FilesCopied = planStatus.TotalUploadedFileCount;
        backupNotificationFiles.FilesFailed = failedCount;
        backupNotificationFiles.FilesScanned = planStatus.TotalScannedFileCount;
        backupNotificationFiles.FilesToBackup = GetErrorTracker();
        backupNotificationFiles.DataCopied = planStatus.TotalUploadedFileSize;
        backupNotificationFiles.DataToBackup = planStatus.TotalDataSize;
        backupNotificationFiles.DataScanned = planStatus.TotalScannedFileSize;
        backupNotificationFiles.DiffDataToBackup = diffDataToBackupUpl;
        backupNotificationFiles.DetailedReportUrl = _detailedReportIoLocation;
        notificationBase.DaysLeftToDelete = _daysLeftToDelete;
        backupNotificationFiles.ImportBackupPlanInfo = null;
        notificationBase.IsRealTime = IsRealTimePlan();
        // The earliest delay among the delayed files is reported, clamped to at least 1. Example:
        // days left [0, 3] gives a minimum of 0, which is sent as 1.
        if (_filesToPurgeAfter != null && _filesToPurgeAfter.Count > 0)
        {
            backupNotificationFiles.DelayPurgeFiles = _filesToPurgeAfter.Count;
            backupNotificationFiles.DaysLeftToPurge = _filesToPurgeAfter.Min(x => x.GetDaysLeft(((BaseBackupPlan)CurrentPlan).ActualRetentionDelay));
            if (backupNotificationFiles.DaysLeftToPurge < 1)
                backupNotificationFiles.DaysLeftToPurge = 1;
        }

        var success = BackupNotification2Proxy.BackupFilesNotification(backupNotificationFiles, cancelState);

        // When the call fails and the notification was meant for the end user, only the session id
        // is logged. Otherwise it is passed on.
        if (!success && notificationBase.SendNotificationToEndUser)
        {
            ((BackupEngine)this).LogSessionGuid(notificationBase.SessionID);
            return;
        }

        ((BackupEngine)this).ToWebActionInfo(notificationBase.SessionID);
    }

    /// <summary>
    /// Same counts and purge-delay rule as the MBS notification, built on the web-service types. It
    /// also carries importInfo and marks the object type as Files.
    /// </summary>
    protected override void SendEmailNotification()
    {
        var planStatus = ((BackupEngine)this).GetPlanStatus();
        if (Plan() == null || planStatus == null)
            return;

        long diffDataToBackupUpl = -1;

        if (CurrentPlan.UseDifferentialUpload && Connection2 != null)
        {
            if ((CurrentPlan.IsSimple && Connection2.IsSupportSimpleDifferential) ||
                !CurrentPlan.IsSimple && Connection2.IsSupportAdvancedDifferential)
                diffDataToBackupUpl = planStatus.TotalUploadedFileSize;
        }

        var failedCount = GetHandlers();

        var backupNotificationFiles = new TorbeRo.Backup.Engine.WebService.BackupNotificationFiles();
        ((BackupEngine)this).ToWebActionInfo((TorbeRo.Backup.Engine.WebService.BackupNotificationBase)backupNotificationFiles);
        backupNotificationFiles.FilesCopied = planStatus.TotalUploadedFileCount;
        backupNotificationFiles.FilesFailed = failedCount;
        backupNotificationFiles.FilesScanned = planStatus.TotalScannedFileCount;
        backupNotificationFiles.FilesToBackup = GetErrorTracker();
        backupNotificationFiles.DataCopied = planStatus.TotalUploadedFileSize;
        backupNotificationFiles.DataToBackup = planStatus.TotalDataSize;
        backupNotificationFiles.DataScanned = planStatus.TotalScannedFileSize;
        backupNotificationFiles.DiffDataToBackup = diffDataToBackupUpl;
        backupNotificationFiles.DetailedReportUrl = _detailedReportIoLocation;
        backupNotificationFiles.DaysLeftToDelete = _daysLeftToDelete;
        backupNotificationFiles.ImportBackupPlanInfo = importInfo;
        ((TorbeRo.Backup.Engine.WebService.BackupNotificationBase)backupNotificationFiles).BackupObjectType = BackupObjectTypes.Files;
        if (_filesToPurgeAfter != null && _filesToPurgeAfter.Count > 0)
        {
            backupNotificationFiles.DelayPurgeFiles = _filesToPurgeAfter.Count;
            backupNotificationFiles.DaysLeftToPurge = _filesToPurgeAfter.Min(x => x.GetDaysLeft(((BaseBackupPlan)CurrentPlan).ActualRetentionDelay));
            if (backupNotificationFiles.DaysLeftToPurge < 1)
                backupNotificationFiles.DaysLeftToPurge = 1;
        }

        notification.BackupFilesNotification(backupNotificationFiles);
    }

    /// <summary>
    /// Same counts and purge-delay rule as above, but passed positionally to the report controller,
    /// with -1 in the eighth argument.
    /// </summary>
    protected override void SendSmtpNotification()
    {
        var planStatus = ((BackupEngine)this).GetPlanStatus();
        if (Plan() == null || planStatus == null)
            return;

        long diffDataToBackupUpl = -1;

        if (CurrentPlan.UseDifferentialUpload && Connection2 != null)
        {
            if ((CurrentPlan.IsSimple && Connection2.IsSupportSimpleDifferential) ||
                !CurrentPlan.IsSimple && Connection2.IsSupportAdvancedDifferential)
                diffDataToBackupUpl = planStatus.TotalUploadedFileSize;
        }

        var failedCount = GetHandlers();

        var backupNotificationFiles = new TorbeRo.Backup.Engine.WebService.BackupNotificationFiles();
        ((BackupEngine)this).ToWebActionInfo((TorbeRo.Backup.Engine.WebService.BackupNotificationBase)backupNotificationFiles);
        backupNotificationFiles.FilesCopied = planStatus.TotalUploadedFileCount;
        backupNotificationFiles.FilesFailed = failedCount;
        backupNotificationFiles.FilesScanned = planStatus.TotalScannedFileCount;
        backupNotificationFiles.FilesToBackup = GetErrorTracker();
        backupNotificationFiles.DataCopied = planStatus.TotalUploadedFileSize;
        backupNotificationFiles.DataToBackup = planStatus.TotalDataSize;
        backupNotificationFiles.DataScanned = planStatus.TotalScannedFileSize;
        backupNotificationFiles.DiffDataToBackup = diffDataToBackupUpl;
        backupNotificationFiles.DetailedReportUrl = _detailedReportIoLocation;
        backupNotificationFiles.DaysLeftToDelete = _daysLeftToDelete;
        backupNotificationFiles.ImportBackupPlanInfo = importInfo;
        if (_filesToPurgeAfter != null && _filesToPurgeAfter.Count > 0)
        {
            backupNotificationFiles.DelayPurgeFiles = _filesToPurgeAfter.Count;
            backupNotificationFiles.DaysLeftToPurge = _filesToPurgeAfter.Min(x => x.GetDaysLeft(((BaseBackupPlan)CurrentPlan).ActualRetentionDelay));
            if (backupNotificationFiles.DaysLeftToPurge < 1)
                backupNotificationFiles.DaysLeftToPurge = 1;
        }

        // The import values default to false or empty and are filled only when importInfo is
        // present.
        var continueBackupOn = false;
        var importPlanStatus = string.Empty;
        var importJobId = string.Empty;
        var importJobCreationDate = string.Empty;
        var importDeviceLocationStatus = string.Empty;
        var importJobStatus = string.Empty;

        if (importInfo != null)
        {
            continueBackupOn = importInfo.IsAWSUsed;
            // This sets the engine's ImportToDisk property, which IsRealTimePlan also reads.
            ImportToDisk = importInfo.ImportBackupToDisk;
            importPlanStatus = importInfo.ImportBackupPlanStatus.ToString();
            importJobId = importInfo.JobID;
            importJobCreationDate = importInfo.JobCreationDate.ToString();
            importDeviceLocationStatus = importInfo.ImportDeviceLocationStatus.ToString();
            importJobStatus = importInfo.ImportJobProgressStatus.ToString();
        }

        var notificationController = BuildReport();
        notificationController.SetDelayPurgeFiles(backupNotificationFiles.DelayPurgeFiles);
        notificationController.SetDaysLeftToPurge(backupNotificationFiles.DaysLeftToPurge);
        notificationController.BackupFilesNotification(planStatus.TotalUploadedFileCount,
                                                       failedCount,
                                                       planStatus.TotalScannedFileCount,
                                                       planStatus.TotalFileCount,
                                                       planStatus.TotalUploadedFileSize,
                                                       planStatus.TotalDataSize,
                                                       planStatus.TotalScannedFileSize,
                                                       -1,
                                                       _daysLeftToDelete,
                                                       diffDataToBackupUpl,
                                                       continueBackupOn,
                                                       ImportToDisk,
                                                       importPlanStatus,
                                                       importJobId,
                                                       importJobCreationDate,
                                                       importDeviceLocationStatus,
                                                       importJobStatus,
                                                       _detailedReportIoLocation);
    }

    /// <summary>
    /// The event log text is built from the plan, the connection, the status, GetErrorTracker,
    /// GetHandlers and the days left to delete.
    /// </summary>
    protected override string GetEventLogMessage()
    {
        return FileBackupReportBuilder.BuildReport(CurrentPlan, Connection2, ((BackupEngine)this).GetPlanStatus(),
            GetErrorTracker(), GetHandlers(), _daysLeftToDelete, Name());
    }

    /// <summary>
    /// Takes the connection, settings, both sources and the two flags from the arguments. The job,
    /// plan id, cancellation, status and run context come from the engine's own state.
    /// </summary>
    public override BackupHistory CreateFileTask(BaseConnection connection, string path, IBackupFileSettings settings,
        BackupJob2 job, BackupJob2 hybridJob, BackupFileSource source, BackupFileSource hybridSource, Guid planId,
        ICancelable cancelable, TorbeRo.Backup.Engine.Status.PlanStatus planStatus, PlanItems items,
        bool firstOption, bool secondOption, BackupTaskContext context)
    {
        return new BackupTaskImpl(connection, base.ToWebActionInfo((BaseBackupPlan)Plan()), settings, BackupJob,
            source, hybridSource, Plan().ID, cancelState, ((BackupEngine)this).GetPlanStatus(), null,
            firstOption, secondOption, GetRunContext(), context);
    }

    /// <summary>
    /// Removes catalog entries that lie outside the drive roots of the plan items. When the catalog
    /// reports failure, the database is marked for recreation. Any exception is only logged.
    /// </summary>
    protected void IsReady()
    {
        try
        {
            var includedPaths = new List<string>();
            foreach (PlanItem source in CurrentPlan.Items)
            {
                // Each root is recorded once. Example: C:\Data and C:\Users both give "C:\", so
                // the list holds it a single time.
                var dir = Directory.GetDirectoryRoot(source.ComparablePath);
                if (includedPaths.IndexOf(dir) == -1)
                    includedPaths.Add(dir);
            }

            if (!((BackupSession)BackupJob).GetCatalog().DeleteFilesFoldersOutOfIncludes(includedPaths))
                DatabaseNeedsRecreation();
        }
        catch (Exception ex)
        {
            Logger.LogError(StringTable.ClearingFolderError(), ex);
        }
    }

    private void OnDeleteSessionProgress(object sender, EventArgs e)
    {
        ((BackupEngine)this).ToWebActionInfo(StringTable.DeletingVersions());
    }

    private void AddToErrorCollector(BaseError error)
    {
        ((BackupEngine)this).GetErrorCollector().AddError(error);
    }

    private void BackupCopy_RemoveFolder(object sender, EventArgs e)
    {
        ((BackupEngine)this).ToWebActionInfo(StringTable.RemovingFolder());
    }

    /// <summary>
    /// Rate-limit messages are shown with the BackupTokens status. Backup-policy messages (below)
    /// are shown with Preparing.
    /// </summary>
    private void FileQueue_RateLimitsSent(object sender, StatusEventArgs e)
    {
        var copyStatus = (CopyStatus)((BackupEngine)this).GetPlanStatus();
        copyStatus.Description = e.GetMessage();
        copyStatus.Save(ExecutionStatus.BackupTokens);
    }

    private void FileQueueOnApplyBackupPolicy(object sender, StatusEventArgs e)
    {
        var copyStatus = (CopyStatus)((BackupEngine)this).GetPlanStatus();
        copyStatus.Description = e.GetMessage();
        copyStatus.Save(ExecutionStatus.Preparing);
    }

    private void BaseBackupFileIteratorOnPurgeDependenciesComplete(object sender, EventArgs e)
    {
        ((BackupEngine)this).ToWebActionInfo(StringTable.PurgingDependencies());
    }

    /// <summary>
    /// Sets the path of each item the archive pass resolves, passing false as the second argument.
    /// </summary>
    private void OnItemPathResolved(object sender, EventArgs<BackupOperation> e)
    {
        SetItemPath(e.Params, false);
    }

    /// <summary>
    /// JSON report contracts. The DataMember Order values rank the members within each type.
    /// ReportUploadJson is the type that LogDetailedJobJson fills.
    /// </summary>
    [Serializable]
    [Obfuscation]
    [DataContract]
    public class ReportBaseJson
    {
        [DataMember(Order = 1)]
        public string PlanName { get; set; }

        [DataMember(Order = 2)]
        public string ComputerName { get; set; }

        [DataMember(Order = 3)]
        public string BuildVersion { get; set; }

        [DataMember(Order = 4)]
        public string DateStart { get; set; }

        [DataMember(Order = 5)]
        public string Duration { get; set; }

        [DataMember(Order = 6)]
        public string Result { get; set; }

        [DataMember(Order = 7)]
        public string AccountName { get; set; }

        /// <summary>
        /// Empty unless the run ended with an error above Information priority.
        /// </summary>
        [DataMember(Order = 999)]
        public string Error { get; set; }

        /// <summary>
        /// Filled with records that carry a message and are neither clean backups nor purges.
        /// </summary>
        [DataMember(Order = 1003)]
        public List<ReportInfoErrorJson> FilesFailed { get; set; }
    }

    [Serializable]
    [DataContract]
    [Obfuscation]
    public class ReportUploadJson : ReportBaseJson
    {
        [DataMember(Order = 10)]
        public string Encryption { get; set; }

        [DataMember(Order = 11)]
        public string FileNameEncryption { get; set; }

        [DataMember(Order = 12)]
        public string Compression { get; set; }

        /// <summary>
        /// The counts and sizes come straight from the plan status. Sizes are in the same units as
        /// TotalScannedFileSize and TotalUploadedFileSize.
        /// </summary>
        [DataMember(Order = 100)]
        public int FilesScanned { get; set; }

        [DataMember(Order = 101)]
        public long DataScanned { get; set; }

        [DataMember(Order = 103)]
        public long DataToBackup { get; set; }

        [DataMember(Order = 104)]
        public long DataCopied { get; set; }

        /// <summary>
        /// Filled with backup records that have no message. FilesPurged below receives every purge
        /// record.
        /// </summary>
        [DataMember(Order = 1001)]
        public List<ReportInfoJson> FilesCopied { get; set; }

        [DataMember(Order = 1002)]
        public List<ReportInfoJson> FilesPurged { get; set; }
    }

    /// <summary>
    /// Restore-side report contract with its own data-to-restore size and copied list.
    /// </summary>
    [Serializable]
    [Obfuscation]
    [DataContract]
    public class ReportDownloadJson : ReportBaseJson
    {
        [DataMember(Order = 104)]
        public long DataToRestore { get; set; }

        [DataMember(Order = 106)]
        public long DataCopied { get; set; }

        [DataMember(Order = 1001)]
        public List<ReportInfoJson> FilesCopied { get; set; }
    }

    /// <summary>
    /// One file line in the report: its path and size.
    /// </summary>
    [Serializable]
    [Obfuscation]
    [DataContract]
    public class ReportInfoJson
    {
        [DataMember]
        public string FileName { get; set; }

        [DataMember]
        public long Size { get; set; }
    }

    /// <summary>
    /// A file line that also carries the error message from its report record.
    /// </summary>
    [Serializable]
    [DataContract]
    [Obfuscation]
    public class ReportInfoErrorJson : ReportInfoJson
    {
        [DataMember]
        public string Error { get; set; }
    }

    /// <summary>
    /// A file line that also carries a day count as text.
    /// </summary>
    [Serializable]
    [Obfuscation]
    [DataContract]
    public class ReportInfoDelayFileJson : ReportInfoJson
    {
        [DataMember]
        public string Days { get; set; }
    }
}
