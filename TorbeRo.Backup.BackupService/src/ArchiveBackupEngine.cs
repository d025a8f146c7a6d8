/*
 * Runs one archive-format backup of a plan, then deletes expired restore points and updates the
 * storage-efficiency estimate. RunBackup is the driver. It picks a phase from the phase field and
 * calls the subclass's RunPhase, which is expected to reach CreatePhase. CreatePhase builds a
 * FullPhase, IncrementalPhase or SyntheticFullPhase; that phase prepares the generation, creates
 * the restore point and starts the generation run. A FullReasonException from a phase turns the
 * run into a true full, and retriable errors restart the whole attempt with resume set. The phases
 * and the engine share the generation, the container, the current and previous restore points and
 * the isIncremental/isTrueFull flags, and change them only through the engine's setters. Deletion
 * progress is shared between the writer's callbacks and status saves under syncLock.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using App.Strings;
using TorbeRo.Backup.BackupService.Engines.Archives;
using TorbeRo.Backup.Engine;
using TorbeRo.Backup.Engine.BackupBrowser.Archive;
using TorbeRo.Backup.Engine.BackupBrowser.ProgressLines;
using TorbeRo.Backup.Engine.Cloud.Connection;
using TorbeRo.Backup.Engine.DBUtils.Archive;
using TorbeRo.Backup.Engine.DBUtils.Archive.GenerationDb;
using TorbeRo.Backup.Engine.DBUtils.Archive.GenerationsAccessors;
using TorbeRo.Backup.Engine.EfficiencyEstimation;
using TorbeRo.Backup.Engine.Exceptions;
using TorbeRo.Backup.Engine.Plan;
using TorbeRo.Backup.Engine.Plan.GFS;
using TorbeRo.Backup.Engine.PlanHistory;
using TorbeRo.Backup.Engine.Status;
using TorbeRo.Backup.Engine.Status.Error;
using TorbeRo.Backup.Engine.Status.Error.Archive;
using TorbeRo.Backup.Engine.Utils;
using TorbeRo.Backup.Engine.Utils.Report;
using TorbeRo.Base.Encryption;
using TorbeRo.Base.Options;
using TorbeRo.Base.StreamImpl;
using TorbeRo.Client.Archiving.JsonSyntax;
using TorbeRo.Client.Archiving.v3;
using TorbeRo.Client.Exceptions;
using TorbeRo.Client.SG.MBS;
using ServiceResources = TorbeRo.Backup.BackupService.Properties.Resource;
using EngineResources = TorbeRo.Backup.Engine.Properties.Resources;

/// <summary>
/// Subclasses provide RunPhase and StartSyntheticFull. Many members here hide base members with
/// `new`, so the unqualified call and the `base.` call return different objects. For example,
/// GetPendingBytes() returns this engine's generation, while base.GetPendingBytes() returns the
/// base's error and entry context. Likewise, GetRestoreBudget() returns the archive container,
/// while base.GetRestoreBudget() returns the plan. Check which one a line uses before changing it.
/// </summary>
internal abstract class ArchiveBackupEngine : BackupPlanRunner<ErrorReporter>
{
    /// <summary>
    /// Status values written into progress lines throughout the file. IncrementalPhase compares a
    /// line's status against LineWarning with `&lt;`, so these three are also relied on for their
    /// ordering.
    /// </summary>
    private const ProgressLineStatus LineSucceeded = (ProgressLineStatus)5;
    private const ProgressLineStatus LineWarning = (ProgressLineStatus)6;
    private const ProgressLineStatus LineFailed = (ProgressLineStatus)7;
    /// <summary>
    /// LineFinished is set as the CYr type of every progress line this class completes, together
    /// with percentage 100.
    /// </summary>
    private const ProgressLineType LineFinished = (ProgressLineType)2;
    /// <summary>
    /// Compared with DBRestorePoint.BackupResult both in NeedsLegacyPurge and when the GFS chain
    /// for notifications is found.
    /// </summary>
    private const BackupResults SuccessResult = (BackupResults)2;
    /// <summary>
    /// Chosen whenever the options enable compression, otherwise the default value. It feeds into
    /// the parameter hash, so VerifyParameters sees a hash change when compression is switched on
    /// or off.
    /// </summary>
    private const CompressionAlgorithm BestCompression = (CompressionAlgorithm)3;

    /// <summary>
    /// Set through ToWebActionInfo(ArchiveReader), read through SendAfterStart and disposed by
    /// ToWebActionInfo(DBGeneration). The phases pass it to the generation run as an aUU.
    /// </summary>
    private ArchiveReader archiveReader;
    /// <summary>
    /// Created on first use by GetInstanceMutex and handed to every phase's generation run.
    /// LoadContainer(true) and ResetGenerationDatabase call kD on it before the container is loaded
    /// again.
    /// </summary>
    protected internal ArchiveDatabaseReader sessionCache;
    /// <summary>
    /// Assigned once per RunBackup from the connection. It is used by the forward-incremental
    /// engine, by the log upload and by every phase's generation run.
    /// </summary>
    private StorageIoProvider storageIoProvider;
    private ArchiveContainer archiveContainer;
    /// <summary>
    /// The generation the run writes into. CurrentDbGeneration reads its database record, so that
    /// property needs this field to be set.
    /// </summary>
    private BackupGeneration generation;
    /// <summary>
    /// Returned by GetBackupSettings2 and set by SetCurrentRestorePoint, which
    /// WithPreviousRestorePoint calls. Despite those names, this is the restore point created by
    /// the current run.
    /// </summary>
    private ArchiveContext currentRestorePoint;
    /// <summary>
    /// Returned by GetHandlers and set by PreviousRestorePoint or WithRestorePoint.
    /// PrepareGeneration(true) and the empty-restore-point branch of IncrementalPhase clear it.
    /// </summary>
    private ArchiveContext previousRestorePoint;
    private ArchiveAccessor generationAccessor;
    /// <summary>
    /// Filled lazily by IsReady from the container's last restore point. It is cleared after a
    /// successful synthetic full, so the next IsReady call reads the new last restore point.
    /// </summary>
    private ArchiveMetadata archiveMetadata;
    /// <summary>
    /// GetRunContext is true when either of these two flags is set. PrepareGeneration and
    /// RunBackup's fallback to a true full set isTrueFull; SetReady sets isIncremental.
    /// </summary>
    private bool isIncremental;
    private bool isTrueFull;
    /// <summary>
    /// Read by CreatePhase to choose the phase class, and compared in several places. It is set
    /// through ToWebActionInfo(BackupPhases) or WithPhase.
    /// </summary>
    private BackupPhases phase;
    /// <summary>
    /// Non-null only while expired restore points are being queued and deleted in
    /// GetErrorCollector. Reads and the final reset happen under syncLock, so that IsSuccessfulRun,
    /// called from writer events and status saves, sees a writer that is still alive.
    /// </summary>
    protected DataWriter activeWriter;
    protected RetentionPolicy retentionSettings;
    protected ArchiveKind archiveKind;

    /// <summary>
    /// Creation of archive by content: incremental, true full or synthetic full.
    /// </summary>
    protected abstract void RunPhase(bool resume, IRetryHandler retryHandler);

    protected abstract void StartSyntheticFull();

    /// <summary>
    /// Hides the base member of the same name. It returns the archive container, which can be null
    /// until LoadContainer, PrepareGeneration or WithArchiveHandle set it.
    /// </summary>
    protected internal new ArchiveContainer GetRestoreBudget()
    {
        return archiveContainer;
    }

    internal void ToWebActionInfo(ArchiveContainer container)
    {
        archiveContainer = container;
    }

    public new BackupGeneration GetPendingBytes()
    {
        return generation;
    }

    private void SetGeneration(BackupGeneration value)
    {
        generation = value;
    }

    private DBGeneration CurrentDbGeneration
    {
        // Computed on every access from the current generation, so it reflects whichever
        // generation SetGeneration stored last.
        get { return GetPendingBytes().a(); }
    }

    public new ArchiveContext GetBackupSettings2()
    {
        return currentRestorePoint;
    }

    private void SetCurrentRestorePoint(ArchiveContext value)
    {
        currentRestorePoint = value;
    }

    public new ArchiveContext GetHandlers()
    {
        return previousRestorePoint;
    }

    public void PreviousRestorePoint(ArchiveContext value)
    {
        previousRestorePoint = value;
    }

    public new ArchiveDatabaseReader GetInstanceMutex()
    {
        // The reader is created once with BackupJob and false, and later calls reuse that
        // instance.
        return sessionCache ?? (sessionCache = new ArchiveDatabaseReader(BackupJob, false));
    }

    private ArchiveAccessor GenerationAccessor
    {
        get { return generationAccessor; }
        set { generationAccessor = value; }
    }

    /// <summary>
    /// Passed as a flag to every phase's generation run. Subclasses override it to change that
    /// flag.
    /// </summary>
    internal virtual bool UsesPreviousGeneration()
    {
        return false;
    }

    public new StorageIoProvider IsPaused()
    {
        return storageIoProvider;
    }

    private PlanStatus CurrentStatus
    {
        // The cast selects BackupEngine's status-returning GetPlanStatus. Inside this class,
        // base.GetPlanStatus() is a boolean test instead; IsSyntheticFullDue uses it that way.
        get { return ((BackupEngine)this).GetPlanStatus(); }
    }

    /// <summary>
    /// handle dead locks in progress data
    /// </summary>
    protected readonly object syncLock = new object();

    protected ArchiveBackupEngine()
    {
    }

    /// <summary>
    /// The constructor changes process-wide state: GeneralOptions.Instance.UseLongRetries is set
    /// for everything that reads that singleton. It also turns off SupportsCbFileContainers on the
    /// actual connection's server settings, when there is a connection.
    /// </summary>
    protected ArchiveBackupEngine(BaseBackupPlan plan, BackupTaskContext context)
        : base(plan, context)
    {
        BaseConnection actualConnection = Plan().GetActualConnection();
        if (actualConnection != null)
        {
            actualConnection.GetServer().A().SupportsCbFileContainers = false;
        }

        GeneralOptions.Instance.UseLongRetries = true;
        // Archive progress starts empty, and the dat/sql in-progress collections and the IsFull
        // flag are cleared, so no values from another run type show up in this run's status.
        planStatus.ArchiveProgressData = new ArchiveProgressData();
        planStatus.DatFileInProgressCollection = null;
        planStatus.SqlFileInProgressCollection = null;
        planStatus.IsFull = null;
    }

    /// <summary>
    /// With reset, the session reader's kD runs and the cached container is dropped before loading
    /// again by plan ID. The result can be null when the session has no container for the plan.
    /// </summary>
    private ArchiveContainer LoadContainer(bool reset = false)
    {
        if (reset)
        {
            GetInstanceMutex().kD();
            ToWebActionInfo((ArchiveContainer)null);
        }
        ToWebActionInfo(GetInstanceMutex().A(Plan().ID));
        return GetRestoreBudget();
    }

    /// <summary>
    /// Entries go to the base's context, not to this engine's generation; AddEntryRef does the same
    /// for references.
    /// </summary>
    private void AddEntry(ArchiveEntryRecord entry)
    {
        base.GetPendingBytes().A(entry);
    }

    private void AddEntryRef(ArchiveEntryRef entry)
    {
        // The reference's CSr is read as a LogEntry (null when it is another type) and wrapped in
        // an arH before it is added.
        arH record = new arH(uB.A(entry.CSr as LogEntry, null));
        base.GetPendingBytes().A((are)record);
    }

    /// <summary>
    /// Builds a synthetic full restore point from the previous restore points.
    /// </summary>
    protected void ToWebActionInfo(TOCMetadata toc = null)
    {
        // An interrupted run returns before anything is created, so no restore point or progress
        // line is added.
        if (InterruptReason != 0)
        {
            return;
        }

        planStatus.ProgressLines.A((IProgressLine)new aiA(ProgressLineKeys.Cxb));
        // CreatePhase uses the phase field. RunBackup sets it to SyntheticFull before calling
        // StartSyntheticFull, in which case this creates the synthetic restore point and starts
        // the generation run before any data is copied.
        CreatePhase(false, null, toc);

        planStatus.IsSyntheticPreparing = true;
        planStatus.IsSyntheticRunning = false;

        // The synthetic full is assembled from the container's last restore point (N()). Without
        // one there is nothing to assemble, and the method throws.
        ArchiveContext lastRestorePoint = GetRestoreBudget().N();
        if (lastRestorePoint == null)
        {
            throw new Exception(StringTable.LookupString1060());
        }

        GeneralOptions.Instance.UseLongRetries = true;
        ToWebActionInfo(aiB.A(lastRestorePoint));
        // The size on cloud of the last restore point is kept as NonSyntheticSize and handed to
        // the task as its size baseline.
        planStatus.NonSyntheticSize = lastRestorePoint.a().SizeOnCloud;

        // The task combines the previous restore point's generation (GetHandlers().G()) with the
        // new current generation and the container, so GetHandlers must be set by this point.
        BaseGenerationTask task = new BaseGenerationTask(Connection(), GenerationAccessor, GetHandlers().G(), GetPendingBytes(), GetRestoreBudget(), planStatus.NonSyntheticSize, (ICancelable)cancelState);

        aPS.aPs transferScope;
        // First pass: every reference the task yields is added to the base context. Cancellation
        // is checked before each item, so a long list stops at the next item once cancel is
        // requested.
        foreach (ArchiveEntryRef entry in task.c())
        {
            CloudTypeMatcher.A((ICancelable)cancelState);
            AddEntryRef(entry);
        }
        base.GetPendingBytes().A((Exception)null);

        // The two flags are switched together, so status readers see either preparation or
        // copying, never both.
        planStatus.IsSyntheticPreparing = false;
        planStatus.IsSyntheticRunning = true;

        try
        {
            // Second pass: each item's size b() is added to SyntheticSize before the item is
            // handed on. For example, items of 10 and 20 bytes raise SyntheticSize by 30. The Cwk
            // line is then refreshed through UpdateSyntheticSize, which writes only positive
            // totals.
            foreach (aGg item in task.A(false))
            {
                CloudTypeMatcher.A((ICancelable)cancelState);
                planStatus.SyntheticSize = planStatus.SyntheticSize + ((ArchiveEntryRecord)item).b();
                base.GetPendingBytes().A().A(item);
                planStatus.ProgressLines.A<aiA>(ProgressLineIds.Cwk, UpdateSyntheticSize);
            }
            // This ending call and the task's A(...) run only when every item went through. The
            // finally block below runs after either outcome.
            base.GetPendingBytes().A().A();
            task.A(base.GetPendingBytes().A());
        }
        finally
        {
            // Runs even after a failure or cancellation, so the task always gets CSS and its F()
            // call.
            task.A(base.GetPendingBytes().A().CSS);
            task.F();
        }

        // CSt is set after the copy loop, and the Cwk line is then completed with the final
        // SyntheticSize before the aIw line for the next stage is added.
        base.GetPendingBytes().A().CSt = true;
        planStatus.ProgressLines.A<aiA>(ProgressLineIds.Cwk, CompleteSyntheticSize);
        planStatus.ProgressLines.A((IProgressLine)new aIw(ProgressLineKeys.Cxb));

        // The scope object from task.qe.E() is released in the finally block together with
        // task.e(), whether or not the third pass completes.
        transferScope = task.qe.E();
        try
        {
            // Third pass: each item collected in CSS is added to the base context as a record
            // entry.
            foreach (aGg item in base.GetPendingBytes().A().CSS)
            {
                CloudTypeMatcher.A((ICancelable)cancelState);
                AddEntry(item);
            }
            base.GetPendingBytes().a((Exception)null);
            ((ArchiveErrorContext)base.GetPendingBytes()).o();
        }
        finally
        {
            transferScope.A();
            task.e();
        }

        // Success needs both no global error (B()) and no per-operation F() result. An empty
        // operation list counts as success, because All returns true on an empty sequence.
        if (((ArchiveErrorContext)base.GetPendingBytes()).B() == null
            && ((ArchiveErrorContext)base.GetPendingBytes()).b().All(operation => operation.F() == null))
        {
            planStatus.ProgressLines.A<aIw>(ProgressLineIds.CwL, CompleteSyntheticStatus);
            CurrentStatus.Description = string.Empty;
            // Clearing the cached metadata makes IsReady recompute it from the newest restore
            // point, which is now the synthetic one.
            ToWebActionInfo((ArchiveMetadata)null);
            // When DeleteSyntheticIncrementalRestorePoint is on, the previous restore point is
            // marked for purge. The previous generation's record is then passed to
            // ToWebActionInfo(DBGeneration), which disposes the reader and can apply aFP to that
            // generation.
            if (GetHandlers() != null && EngineSettings.Instance.ArchiveSettings.DeleteSyntheticIncrementalRestorePoint)
            {
                GenerationAccessor.MarkingRestorePointForPurge(GetHandlers().G().a(), GetHandlers().F());
                ToWebActionInfo(GetHandlers().G().a());
            }
            return;
        }

        // Failure path: the CwL line is marked failed, the status description is cleared, and the
        // context's global error is thrown to the caller.
        planStatus.ProgressLines.A<aIw>(ProgressLineIds.CwL, line => ((IProgressLine)line).A(LineFailed));
        CurrentStatus.Description = string.Empty;
        throw ((ArchiveErrorContext)base.GetPendingBytes()).B();
    }

    /// <summary>
    /// Maps the phase field to a phase object and to archiveKind, which GetRunMode returns. Any
    /// other phase value throws with the value appended to the message. After ExecuteArchive
    /// returns, the Cwd copy line is marked finished, succeeded and at 100.
    /// </summary>
    protected ArchivePhase CreatePhase(bool resume, IRetryHandler retryHandler, TOCMetadata toc = null)
    {
        ArchivePhase archivePhase;
        if (SendPlanStarted() == BackupPhases.TrueFull)
        {
            archivePhase = new FullPhase(this);
            archiveKind = ArchiveKind.Full;
        }
        else if (SendPlanStarted() == BackupPhases.Incremental)
        {
            archivePhase = new IncrementalPhase(this);
            archiveKind = ArchiveKind.Incremental;
        }
        else if (SendPlanStarted() == BackupPhases.SyntheticFull)
        {
            archivePhase = new SyntheticFullPhase(this);
            archiveKind = ArchiveKind.SyntheticFull;
        }
        else
        {
            throw new Exception(StringTable.LookupString1061() + SendPlanStarted().ToString());
        }

        archivePhase.ExecuteArchive(toc, resume, retryHandler);
        planStatus.ProgressLines.A<CopyProgressLine>(ProgressLineIds.Cwd, line =>
        {
            ((IProgressLine)line).CYr = LineFinished;
            ((IProgressLine)line).A(LineSucceeded);
            ((IProgressLine)line).A(100);
        });
        return archivePhase;
    }

    protected sealed override void RunBackup()
    {
        EventHandler<aps> progressHandler = null;
        EventHandler<EventArgs> resetHandler = null;
        try
        {
            // Quota check, only with feature flag aC and an MBS connection. It throws when used
            // space exceeds 110% of the limit: with a 100 GB limit, 111 GB used throws and 109 GB
            // used passes.
            if (FeatureFlags.aC() && BaseConnection.IsMBSConnection(Connection2) && StorageLimits.SpaceLimit * 1.1 < StorageLimits.UsedSpace)
            {
                throw new QuotaExceededException(string.Format(EngineResources.strQuotaLimitExceeded, SizeFormatter.A(StorageLimits.SpaceLimit)));
            }
            // OpenStack and Glacier connections are rejected before any state is prepared.
            if (!IsConnectionSupported())
            {
                throw new zz();
            }

            StartTimers();
            // The generation accessor and the storage provider are set up before the phase loop,
            // because every phase and the purge use them.
            GenerationAccessor = GetInstanceMutex().D();
            storageIoProvider = Connection().GetStorageIoServiceProvider((IBackupFileSettings)base.GetBackupSettings2());
            // Calls this class's GetErrorCreator, which acts on the previous restore point when
            // its B() is true.
            GetErrorCreator();

            // Budget for whole-attempt restarts. The outer catch decrements it and stops retrying
            // once it reaches zero.
            int restartRetryLimit = EngineSettings.Instance.MaximumRestartCountDebug;
            bool resume = false;
            // Starts incremental when neither flag is set, or when a synthetic full is due.
            // Example: isTrueFull true and isIncremental false makes GetRunContext true and
            // IsSyntheticFullDue false, so the run starts as a full.
            bool incremental = !GetRunContext() || IsSyntheticFullDue();

            // The delegates are kept in locals so the finally block can unsubscribe the same
            // instances from apv.
            progressHandler = OnStorageProgress;
            apv.A(progressHandler);
            resetHandler = OnStorageProgressReset;
            apv.A(resetHandler);

            while (true)
            {
                try
                {
                    // Each attempt gets a fresh RetryPolicy sized from the remaining restart
                    // budget. With a budget of 2, the first attempt allows 3 retries; after one
                    // restart the budget is 1 and the new policy allows 2.
                    int retryLimit = restartRetryLimit + 1;
                    // Once a fallback has set isTrueFull, later restarts stay full even when they
                    // resume.
                    incremental = incremental && !IsTrueFull();
                    RetryPolicy retryPolicy = new RetryPolicy(retryLimit);
                    ToWebActionInfo(incremental ? BackupPhases.Incremental : BackupPhases.TrueFull);

                    bool firstRun = true;
                    // RunPhase is repeated until it returns without a FullReasonException. Each
                    // reason decides whether the same phase is retried or the run switches to a
                    // true full.
                    while (true)
                    {
                        try
                        {
                            RunPhase(resume, retryPolicy);
                            break;
                        }
                        catch (FullReasonException tex)
                        {
                            // Reason 9 on the first pass: the CwD line's CxM is cleared, the last
                            // generation is processed through ToWebActionInfo(ICancelable), code
                            // 1522 is removed from the error collector, and the same phase is
                            // tried again.
                            if (tex.Reason() == (FullReason)9 && firstRun)
                            {
                                firstRun = false;
                                planStatus.ProgressLines.A<aIn>(ProgressLineIds.CwD, line => line.CxM = null);
                                ToWebActionInfo((ICancelable)cancelState);
                                ((BackupEngine)this).GetErrorCollector().Remove((CodeError)1522);
                            }
                            else if (tex.Reason() == (FullReason)16)
                            {
                                firstRun = false;
                                Logger.B((object)StringTable.LookupString1062());
                                ResetGenerationDatabase(cancelState);
                            }
                            else
                            {
                                // Any other reason, or reason 9 on a later pass, leads here. For a
                                // repeated reason 9, the dedup database path is logged before the
                                // run switches to a true full.
                                if (tex.Reason() == (FullReason)9 && !firstRun)
                                {
                                    string databasePath = HistoryPathHelper.GetDedupDatabasePath(GetPendingBytes());
                                    Logger.B((object)string.Concat(StringTable.LookupString1063(), databasePath, StringTable.LookupString1064()));
                                }
                                // The true-full flag, the phase and the recorded reason change
                                // together. The next RunPhase pass then builds a FullPhase, and
                                // the status carries the reason that caused it.
                                SetLicenseBypassed(true);
                                ToWebActionInfo(BackupPhases.TrueFull);
                                planStatus.ReasonFullArchivingMode = tex.Reason();
                                Logger.B((object)StringTable.LookupString1065());
                            }
                        }
                    }

                    // exit loop
                    break;
                }
                catch (Exception ex)
                {
                    // The post-decrement tests the old value: a budget of 0 rethrows, while a
                    // budget of 1 passes and becomes 0. Errors that ArchiveErrorContext.B does not
                    // accept are rethrown whatever the budget.
                    if (restartRetryLimit-- <= 0 || !ArchiveErrorContext.B(ex))
                    {
                        throw;
                    }

                    Logger.b((object)ex.Message, ex);
                    // Later attempts resume instead of starting over.
                    resume = true;

                    int restartIntervalSec = EngineSettings.Instance.RestartIntervalSec;
                    Logger.B(StringTable.LookupString1066(), (object)restartIntervalSec, (object)restartRetryLimit);

                    // The wait gets the interval multiplied by 1000 (30 becomes 30000) together
                    // with the cancel state, so a cancel can cut the wait short.
                    CloudTypeMatcher.A(restartIntervalSec * 1000, (ICancelable)cancelState);

                    Logger.B((object)StringTable.LookupString1067());
                }
            }

            // check for global errors
            if (((ArchiveErrorContext)base.GetPendingBytes()).B() != null)
            {
                // A global error recorded during the phases stops the run here, before
                // forward-incremental or synthetic-full work starts.
                throw ((ArchiveErrorContext)base.GetPendingBytes()).B();
            }

            // The efficiency estimate is only kept for plans with ForwardIncremental set.
            if (base.GetRestoreBudget().ForwardIncremental)
            {
                UpdateEfficiencyEstimation();
            }

            // The forward-incremental engine is built each run, even if it is not executed,
            // because IsGfsGenerationDetected below is asked of it.
            ForwardIncrementalEngine forwardEngine = new ForwardIncrementalEngine(this, base.GetPendingBytes(), cancelState)
                .WithArchiveTree(IsPaused())
                .WithErrorCreator(base.GetErrorCreator())
                .WithEfficiencyEstimation(GetRestoreBudget().i());

            // The `&&` terms bind first, so the condition is (synthetic enabled and due and not
            // true full) or GFS generation detected. A detected GFS generation starts a synthetic
            // full even in a true-full run, as long as forward incremental did not run.
            if (!IsTrueFull() && forwardEngine.CanRunForwardIncremental())
            {
                forwardEngine.Execute();
            }
            else if (base.GetRestoreBudget().IsSyntheticFullEnabled() && IsSyntheticFullDue() && !IsTrueFull() || forwardEngine.IsGfsGenerationDetected())
            {
                ToWebActionInfo(BackupPhases.SyntheticFull);
                StartSyntheticFull();
            }

            ((ArchiveSizeInfo)GetBackupSettings2()).kK();
        }
        catch (Exception ex)
        {
            // Access-denied errors are wrapped in aMY before they are recorded or rethrown.
            if (ex is UnauthorizedAccessException)
            {
                ex = new aMY(ex);
            }
            // With a base context present and no cancellation, the error is recorded and execution
            // continues, so expired restore points are still purged. Cancellation, or a missing
            // context, rethrows instead.
            if (base.GetPendingBytes() != null && !(ex is OperationCanceledException))
            {
                ((ArchiveErrorContext)base.GetPendingBytes()).A(new zw(ex), (ErrorItem)null);
            }
            else
            {
                throw;
            }
        }
        finally
        {
            // Runs on every exit path, so the storage progress events stop updating this run's
            // lines.
            apv.a(progressHandler);
            apv.a(resetHandler);
        }

        // A cancel requested while the phases ran stops here, before any deletion starts.
        CloudTypeMatcher.A((ICancelable)cancelState);

        if (InterruptReason == 0)
        {
            try
            {
                // Runs this class's GetErrorCollector override, which deletes expired restore
                // points. If it fails, the Cwo line is closed as failed and the status is saved
                // before the exception propagates.
                GetErrorCollector();
            }
            catch
            {
                planStatus.ProgressLines.A<aIy>(ProgressLineIds.Cwo, line =>
                {
                    ((IProgressLine)line).CYr = LineFinished;
                    ((IProgressLine)line).A(100);
                    ((IProgressLine)line).A(LineFailed);
                });
                planStatus.SaveAlways(false);
                throw;
            }
        }

        if (base.GetRestoreBudget().ForwardIncremental)
        {
            EfficiencyEstimation estimation = GetRestoreBudget().i();
            // The same UTC instant is used for purging and for both byte-hour figures, so they are
            // computed against one date.
            DateTime nowUtc = DateTime.Now.ToUniversalTime();
            estimation.Purge(nowUtc);
            long ffiByteHours = estimation.CalculateFFiByteHoursOnUtcDate(nowUtc);
            long regularByteHours = estimation.CalculateRegularByteHoursOnUtcDate(nowUtc);
            // Each byte-hour total is logged twice, once divided by 1073741824 (2^30) and once
            // raw: 3221225472 byte-hours are logged as 3 and as 3221225472.
            Logger.a((object)string.Format(StringTable.LookupString1068(), new object[] { ffiByteHours / 1073741824L, ffiByteHours, regularByteHours / 1073741824L, regularByteHours, estimation.CalculateEfficiencyInPercent(DateTime.UtcNow) }));
            GetRestoreBudget().A(estimation);
        }
    }

    /// <summary>
    /// Failures never leave this method: any exception is logged and the container's o() is called,
    /// the same call used at the start for incremental or true-full runs.
    /// </summary>
    private void UpdateEfficiencyEstimation()
    {
        try
        {
            if (IsIncremental() || IsTrueFull())
            {
                GetRestoreBudget().o();
            }

            EfficiencyEstimation estimation = GetRestoreBudget().i();
            estimation.SetRetention(base.GetRestoreBudget().RetentionTime);

            // When the run is not incremental and the estimate holds nothing yet, the estimate is
            // seeded from every restore point of the generation. Each restore point's LK() size
            // must have a value, or .Value throws and the catch applies.
            if (!IsIncremental() && estimation.IsEmpty && GetPendingBytes().n().Any())
            {
                foreach (ArchiveContext restorePoint in GetPendingBytes().n())
                {
                    FfiBaseRestorePoint point = new FfiBaseRestorePoint();
                    point.BackupDateUtc = restorePoint.H();
                    point.BackupSizeInBytes = ((ArchiveSizeInfo)restorePoint).LK().Value;
                    estimation.AppendRestorePoint(point);
                }
            }
            else
            {
                // Otherwise only the current restore point is appended, sized by the bytes this
                // run sent, not by its stored size.
                FfiBaseRestorePoint point = new FfiBaseRestorePoint();
                point.BackupDateUtc = GetBackupSettings2().H();
                point.BackupSizeInBytes = CurrentStatus.BytesSent;
                estimation.AppendRestorePoint(point);
            }

            GetRestoreBudget().A(estimation);
        }
        catch (Exception ex)
        {
            Logger.b((object)ex);
            GetRestoreBudget().o();
        }
    }

    /// <summary>
    /// Processes the container's last generation with the plan's encryption password. The Cwd
    /// line's CyZ flag is true for the duration and cleared in the finally block. Errors are logged
    /// and written to the line, not rethrown, so RunBackup's reason-9 retry still happens.
    /// </summary>
    public void ToWebActionInfo(ICancelable cancelable)
    {
        Logger.B((object)StringTable.LookupString1069());
        planStatus.ProgressLines.A<CopyProgressLine>(ProgressLineIds.Cwd, line => line.CyZ = true);

        // A missing container is loaded without reset. If there is still none, or it has no last
        // generation (M()), there is nothing to process.
        if (GetRestoreBudget() == null)
        {
            ToWebActionInfo(LoadContainer(false));
        }
        if (GetRestoreBudget() == null)
        {
            return;
        }

        BackupGeneration lastGeneration = GetRestoreBudget().M();
        if (lastGeneration == null)
        {
            return;
        }

        try
        {
            lastGeneration.A(planStatus, Plan().EncryptionPassword, cancelable);
        }
        catch (Exception ex)
        {
            string errorMessage = string.Format(StringTable.LookupString1070(), ex.Message);
            Logger.b((object)errorMessage, ex);
            planStatus.ProgressLines.A<CopyProgressLine>(ProgressLineIds.Cwd, line =>
            {
                line.CyZ = false;
                line.Cyz = errorMessage;
            });
        }
        finally
        {
            planStatus.ProgressLines.A<CopyProgressLine>(ProgressLineIds.Cwd, line => line.CyZ = false);
        }
    }

    /// <summary>
    /// Deletes the local generation database of the container's m() generation, then deletes the
    /// remote copy, then drops the session cache. Any failure marks the Cwd line failed and is
    /// rethrown.
    /// </summary>
    private void ResetGenerationDatabase(CancelState2 cancel)
    {
        planStatus.ProgressLines.A<CopyProgressLine>(ProgressLineIds.Cwd, line => line.CZA = true);

        if (GetRestoreBudget() == null)
        {
            ToWebActionInfo(LoadContainer(false));
        }
        if (GetRestoreBudget() == null)
        {
            return;
        }

        BackupGeneration lastGeneration = GetRestoreBudget().m();
        if (lastGeneration == null)
        {
            return;
        }

        try
        {
            GenerationDbInitializer.Delete(lastGeneration.a());
            Logger.B((object)StringTable.LookupString1071());
            Logger.B((object)StringTable.LookupString1072());

            BaseConnection connection = Plan().GetActualConnection();
            aBL remover = new aBL(connection, (string)null);
            // The remote path must be relative to the bucket. With bucket "b" and delimiter "/",
            // "b/x/y" becomes "x/y"; a path without that prefix is used unchanged.
            string remotePath = aiB.A(connection, lastGeneration.a()).ToString();
            if (!string.IsNullOrEmpty(connection.Bucket))
            {
                string bucketPrefix = connection.Bucket + connection.Delimeter;
                if (remotePath.StartsWith(bucketPrefix, StringComparison.Ordinal))
                {
                    remotePath = remotePath.Substring(bucketPrefix.Length);
                }
            }
            remover.A((Action<BackupCatalog>)null, new string[] { remotePath }, false);

            // The session cache is dropped last, so the next container load reads the state after
            // the deletion.
            GetInstanceMutex().kD();
        }
        catch (Exception ex)
        {
            Logger.b((object)StringTable.LookupString1073(), ex);
            planStatus.ProgressLines.A<CopyProgressLine>(ProgressLineIds.Cwd, line =>
            {
                line.CZA = false;
                ((IProgressLine)line).A(LineFailed);
            });
            throw;
        }

        planStatus.ProgressLines.A<CopyProgressLine>(ProgressLineIds.Cwd, line => line.CZA = false);
    }

    private bool IsConnectionSupported()
    {
        if (Connection() is OpenStackConnection || Connection() is GlacierConnection)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Computed only while the cache is empty and a container exists. It stays null when the
    /// container has no last restore point, and is recomputed after ToWebActionInfo(null).
    /// </summary>
    internal new ArchiveMetadata IsReady()
    {
        if (archiveMetadata == null && GetRestoreBudget() != null)
        {
            ArchiveContext lastRestorePoint = GetRestoreBudget().N();
            if (lastRestorePoint != null)
            {
                archiveMetadata = aiB.A(lastRestorePoint);
            }
        }
        return archiveMetadata;
    }

    internal void ToWebActionInfo(ArchiveMetadata metadata)
    {
        archiveMetadata = metadata;
    }

    /// <summary>
    /// Uploads the backup log file to the current restore point.
    /// </summary>
    internal new void ToWebActionInfo(string logFilePath)
    {
        // Without a current restore point there is nothing to attach the log to; the CwT line is
        // closed as failed and nothing is thrown.
        if (GetBackupSettings2() == null)
        {
            Logger.A(StringTable.LookupString1074());
            planStatus.ProgressLines.A<aIl>(ProgressLineIds.CwT, line =>
            {
                line.Cxe += ServiceResources.strFailedRestorePointNotDefined;
                ((IProgressLine)line).A(LineFailed);
                ((IProgressLine)line).CYr = LineFinished;
            });
            return;
        }

        try
        {
            // A cancelled run closes the line with a warning and skips the upload.
            if (((CancelState)cancelState).Cancelled)
            {
                Logger.A(StringTable.LookupString1075());
                planStatus.ProgressLines.A<aIl>(ProgressLineIds.CwT, line =>
                {
                    line.Cxe += ServiceResources.strCancelled;
                    ((IProgressLine)line).A(LineWarning);
                    ((IProgressLine)line).CYr = LineFinished;
                });
                return;
            }

            // The upload needs both a log path and archive metadata from IsReady; otherwise the
            // line is closed as failed for an empty source.
            if (!string.IsNullOrEmpty(logFilePath) && IsReady() != null)
            {
                ArchiveContext restorePoint = GetBackupSettings2();
                // After a synthetic full or a forward-incremental phase with an a() error context,
                // the log goes to the previous restore point. That restore point's error list is
                // set to the current errors, or merged with them when it already has errors, and
                // is persisted through CompleteUpdateRestorePoint before the upload.
                if (CloudTypeMatcher.A(SendPlanStarted(), new object[] { BackupPhases.SyntheticFull, BackupPhases.ForwardIncremental })
                    && ((ArchiveErrorContext)base.GetPendingBytes()).a() != null)
                {
                    restorePoint = GetHandlers();
                    if (!GetHandlers().a().HasBackupErrors)
                    {
                        GetHandlers().a().BackupErrorList = ((ArchiveErrorContext)base.GetPendingBytes()).D().GetListCurrentErrors();
                    }
                    else
                    {
                        // An ErrorCollector with no plan status is used only to merge the two
                        // lists into one.
                        ErrorCollector errors = new ErrorCollector((PlanStatus)null);
                        errors.AddErrors(GetHandlers().a().BackupErrorList);
                        errors.AddErrors(((ArchiveErrorContext)base.GetPendingBytes()).D().GetListCurrentErrors());
                        GetHandlers().a().BackupErrorList = errors.GetListCurrentErrors();
                    }
                    GenerationAccessor.CompleteUpdateRestorePoint(restorePoint.G().a(), restorePoint.a());
                }

                using (RemoteFileStream logStream = FileOps.A(logFilePath, FileMode.Open, FileAccess.Read))
                {
                    planStatus.ProgressLines.A<aIl>(ProgressLineIds.CwT, line => line.Cxe = line.Cxe + ServiceResources.strUploading + ProgressLinesParser.Cxv);
                    // Uploads the open log stream into the chosen restore point; the returned size
                    // is logged and shown on the CwT line.
                    abg uploadResult = aiO.A(restorePoint, logStream, storageIoProvider, (ICancelable)cancelState);
                    Logger.a(StringTable.LookupString1076(), new object[] { uploadResult.A() });
                    planStatus.ProgressLines.A<aIl>(ProgressLineIds.CwT, line =>
                    {
                        line.Cxe += string.Format(StringTable.LookupString1111(), SizeFormatter.A(uploadResult.A()));
                        ((IProgressLine)line).A(LineSucceeded);
                        ((IProgressLine)line).CYr = LineFinished;
                        ((IProgressLine)line).A(100);
                    });
                }

                // The folder that holds the log file is passed to ArchivePathHelper.a only when
                // ArchivePathHelper.B accepts that folder's parent.
                string logFolder = PathHelper.b(logFilePath);
                if (ArchivePathHelper.B(PathHelper.b(logFolder)))
                {
                    ArchivePathHelper.a(logFolder, true);
                }
            }
            else
            {
                Logger.A(StringTable.LookupString1077());
                planStatus.ProgressLines.A<aIl>(ProgressLineIds.CwT, line =>
                {
                    line.Cxe += ServiceResources.strFailedSourceWritingLogIsEmpty;
                    ((IProgressLine)line).A(LineFailed);
                    ((IProgressLine)line).CYr = LineFinished;
                });
            }
        }
        catch (Exception ex)
        {
            // Upload failures are added to the status errors (the list is created when absent) and
            // the line is closed as failed. The exception is not rethrown, so the backup result
            // stands.
            BaseError error = FailedUploadBackupLogFileError.GetInstance(ex);
            if (CurrentStatus.Errors == null)
            {
                CurrentStatus.Errors = new ErrorList();
            }
            CurrentStatus.Errors.Add(error);
            planStatus.ProgressLines.A<aIl>(ProgressLineIds.CwT, line =>
            {
                line.Cxe += ServiceResources.strFailed;
                ((IProgressLine)line).A(LineFailed);
                ((IProgressLine)line).CYr = LineFinished;
            });
        }
    }

    /// <summary>
    /// Hides the base method of the same name; RunBackup calls this one before the phase loop.
    /// </summary>
    protected new void GetErrorCreator()
    {
        if (GetHandlers() != null && GetHandlers().B())
        {
            GetHandlers().Y();
        }
    }

    public new bool IsIncremental()
    {
        return isIncremental;
    }

    public new void SetReady(bool value)
    {
        isIncremental = value;
    }

    public new bool IsTrueFull()
    {
        return isTrueFull;
    }

    public new void SetLicenseBypassed(bool value)
    {
        isTrueFull = value;
    }

    /// <summary>
    /// Due only when the base's GetPlanStatus test is false, the incremental flag is set, and the
    /// plan enables synthetic fulls.
    /// </summary>
    public bool IsSyntheticFullDue()
    {
        return !base.GetPlanStatus() && IsIncremental() && ((BaseBackupPlan)(object)Plan2).IsSyntheticFullEnabled();
    }

    public bool IsSyntheticFullActive()
    {
        return IsSyntheticFullDue() && IsIncremental();
    }

    /// <summary>
    /// Overrides the base. True when either flag is set; RunBackup and IncrementalPhase use it to
    /// choose the backup logic type.
    /// </summary>
    public override bool GetRunContext()
    {
        return IsIncremental() || IsTrueFull();
    }

    public new BackupPhases SendPlanStarted()
    {
        return phase;
    }

    protected void ToWebActionInfo(BackupPhases value)
    {
        phase = value;
    }

    public new ArchiveReader SendAfterStart()
    {
        return archiveReader;
    }

    /// <summary>
    /// CreateRestorePoint uses this test: only the Incremental phase carries the previous file
    /// totals forward.
    /// </summary>
    protected static bool IsNotIncremental(BackupPhases backupPhase)
    {
        return backupPhase != BackupPhases.Incremental;
    }

    /// <summary>
    /// Reads the last version of the named file from the current generation's database and
    /// deserializes its metadata Xml as T. Every failure is logged and gives default(T), null for
    /// reference types, the same result as when the file or its metadata is missing.
    /// </summary>
    protected T LoadMetadata<T>(string fileName)
    {
        T result = default(T);
        try
        {
            DBArchiveFile archiveFile = GenerationAccessor.Execute<DBArchiveFile>(GetPendingBytes().a(), false,
                (GenerationDbSession session) => session.GenerationAccessor.GetLastFileByPath(fileName));
            if (archiveFile != null)
            {
                ItemMetadata metadata = ItemMetadata.FromString(archiveFile.Metadata);
                if (metadata != null)
                {
                    result = SerializeHelper<T>.FromText(metadata.Xml);
                }
            }
        }
        catch (Exception ex)
        {
            Logger.B((object)string.Format(StringTable.LookupString1078(), fileName), ex);
        }
        return result;
    }

    internal void UnsubscribeTocEvents()
    {
        ChangeTocSubscription(TocAndPartEvents.Unsubscribe);
    }

    internal new void GetMbsBackupStatus()
    {
        ChangeTocSubscription(TocAndPartEvents.Subscribe);
    }

    /// <summary>
    /// The phases unsubscribe before the generation run is set up and subscribe after, so each
    /// handler is attached once. Removal works with new delegate instances because .NET delegates
    /// compare equal when target and method match.
    /// </summary>
    private void ChangeTocSubscription(TocAndPartEvents action)
    {
        if (action == TocAndPartEvents.Subscribe)
        {
            base.GetPendingBytes().A(new EventHandler<atL>(OnBackupFinished));
            base.GetPendingBytes().A(new EventHandler<atJ>(OnPartEvent));
            base.GetPendingBytes().A(new EventHandler<atj>(OnTocEvent));
            return;
        }
        if (action == TocAndPartEvents.Unsubscribe)
        {
            base.GetPendingBytes().a(new EventHandler<atL>(OnBackupFinished));
            base.GetPendingBytes().a(new EventHandler<atJ>(OnPartEvent));
            base.GetPendingBytes().a(new EventHandler<atj>(OnTocEvent));
        }
    }

    /// <summary>
    /// Adds an aIz line whose id depends on whether e.A() is asW. Consistency-check errors are
    /// removed before the list is serialized into the event, so they are not stored with the
    /// restore point. The final flag stays true only when e.B() was true and no remaining error
    /// changed the summary status from its default.
    /// </summary>
    protected void OnBackupFinished(object sender, atL e)
    {
        if (e.A() is asW)
        {
            planStatus.ProgressLines.A((IProgressLine)new aIz(ProgressLineIds.Cwm, ProgressLineKeys.Cxb));
        }
        else
        {
            planStatus.ProgressLines.A((IProgressLine)new aIz(ProgressLineIds.CwM, ProgressLineKeys.CxB));
        }

        ResolveErrors();

        ErrorList errors = ((BackupEngine)this).GetErrorCollector().GetListCurrentErrors();
        if (errors != null)
        {
            errors.RemoveAll(error => error is ConsistencyCheckError);
        }
        e.B(errors != null && errors.Any() ? errors.SerializeToString((SerializeType)1) : null);

        ArchiveRestorePointSummaryStatus summaryStatus = default(ArchiveRestorePointSummaryStatus);
        if (errors != null && errors.Any())
        {
            summaryStatus = aFN.A(summaryStatus, errors.GetErrorPriority());
        }
        e.A(e.B() && summaryStatus == default(ArchiveRestorePointSummaryStatus));
    }

    /// <summary>
    /// Completes the Cwm or CwM line depending on e.D(), then passes the current restore point's
    /// a() value back into its own a().
    /// </summary>
    protected void OnPartEvent(object sender, atJ e)
    {
        if (e.D())
        {
            planStatus.ProgressLines.A<aIz>(ProgressLineIds.Cwm, line =>
            {
                ((IProgressLine)line).A(LineSucceeded);
                ((IProgressLine)line).CYr = LineFinished;
                ((IProgressLine)line).A(100);
            });
        }
        else
        {
            planStatus.ProgressLines.A<aIz>(ProgressLineIds.CwM, line =>
            {
                ((IProgressLine)line).A(LineSucceeded);
                ((IProgressLine)line).CYr = LineFinished;
                ((IProgressLine)line).A(100);
            });
        }
        GetBackupSettings2().a(GetBackupSettings2().a());
    }

    private void OnTocEvent(object sender, atj e)
    {
        planStatus.ProgressLines.E();
    }

    /// <summary>
    /// The reader is disposed here but the field is not cleared. aFP is applied to the previous
    /// generation only when the run has a generation, a run context and a non-Incremental phase.
    /// When no record is supplied, the accessor looks up the one preceding the current generation.
    /// </summary>
    protected void ToWebActionInfo(DBGeneration previousGeneration = null)
    {
        if (SendAfterStart() != null)
        {
            SendAfterStart().Dispose();
        }
        if (GetPendingBytes() != null && GetRunContext() && SendPlanStarted() != BackupPhases.Incremental)
        {
            previousGeneration = previousGeneration ?? GenerationAccessor.GetPreviousGeneration(GetPendingBytes().a());
            if (previousGeneration != null)
            {
                aFP.A(GenerationAccessor, previousGeneration);
            }
        }
    }

    /// <summary>
    /// Only the legacy purge path calls this. Without an override the NotSupportedException is
    /// caught there and only the legacy purge line is marked failed.
    /// </summary>
    protected virtual void WriteArchiveBlocks(DataWriter writer)
    {
        throw new NotSupportedException(StringTable.LookupString1079());
    }

    /// <summary>
    /// Requires a converted plan, PurgeLegacyData, and a current restore point whose result equals
    /// SuccessResult. GetErrorCollector evaluates it twice, so it must give the same answer both
    /// times.
    /// </summary>
    private bool NeedsLegacyPurge()
    {
        return Plan().Converted
               && Plan().PurgeLegacyData
               && GetBackupSettings2().a().BackupResult == SuccessResult;
    }

    /// <summary>
    /// Deletes the expired restore points with all their files from storage.
    /// </summary>
    protected override void GetErrorCollector()
    {
        // The counters are zeroed even for interrupted runs, so status never shows deletion counts
        // left from before.
        CurrentStatus.FilesToDeleteCount = 0;
        CurrentStatus.DeletedFileCount = 0;

        if (InterruptReason == 0)
        {
            // Progress -1 is held while deleting; UpdateDeleteProgress replaces it once there is a
            // total, and 100 is set at the end.
            CurrentStatus.Progress = -1;

            // When ransomware is flagged, nothing is deleted and only a log line is written.
            if (CurrentStatus.IsRansomwareDetected)
            {
                Logger.C(StringTable.GetString603(), new object[0]);
            }
            else if (((ArchiveErrorContext)base.GetPendingBytes()).a() == null && base.GetHandlers())
            {
                ((ArchiveSizeInfo)GetRestoreBudget()).kK();
                // GFS store types are applied to the container's restore points before any
                // deletion is queued, so retention sees them.
                base.GetRestoreBudget().GFSPolicySettings.ApplyStoreTypes(GetRestoreBudget().h().ToArray(), GetPendingBytes(), ((BackupEngine)this).GetErrorCollector(), (ICancelable)cancelState);

                if (NeedsLegacyPurge())
                {
                    planStatus.ProgressLines.A((IProgressLine)new aIb(ProgressLineKeys.CxB));
                }

                planStatus.ProgressLines.A((IProgressLine)new aIy(ProgressLineKeys.CxB));

                if (!CloudTypeMatcher.A(CurrentStatus.Mode, new object[] { (ExecutionStatus)4, (ExecutionStatus)5, (ExecutionStatus)10, (ExecutionStatus)9, (ExecutionStatus)29, (ExecutionStatus)30 }))
                {
                    // save before delete, otherwise the last restore point is not seen if deletion fails
                    CurrentStatus.Save((ExecutionStatus)3);
                }

                // One writer serves both the legacy purge and the expired-restore-point deletions,
                // and it is disposed after both.
                using (DataWriter writer = ((BackupEngine)this).CreateTransfer(Catalog, true))
                {
                    if (NeedsLegacyPurge())
                    {
                        long deletedBytes = 0L;
                        bool legacyPurgeFailed = false;
                        try
                        {
                            // The legacy purge queues its blocks, publishes the count, waits for
                            // the writer, then reports the writer's bnd and bnE values when they
                            // are positive. deletedBytes is the sum of the writer's B() and b().
                            WriteArchiveBlocks(writer);
                            CurrentStatus.FilesToDeleteCount = writer.C();
                            planStatus.ProgressLines.A<aIb>(ProgressLineIds.CwP, SetDeleteCount);
                            CurrentStatus.SaveAlways(false);

                            WaitForTransfer();

                            if (writer.bnd > 0)
                            {
                                ReportWriter2.A(writer.bnd, StringTable.GetString606(), Plan().ID, Connection(), DateTime.Now, 0);
                            }
                            if (writer.bnE > 0)
                            {
                                ReportWriter2.a(writer.bnE, StringTable.GetString606(), Plan().ID, Connection(), DateTime.Now, 0);
                            }

                            deletedBytes = writer.B() + writer.b();
                            Logger.a(StringTable.LookupString1080(), (object)deletedBytes);
                        }
                        catch (Exception ex)
                        {
                            // A legacy purge failure is contained: the line is marked failed and
                            // the regular retention purge below still runs.
                            legacyPurgeFailed = true;
                            planStatus.ProgressLines.A<aIb>(ProgressLineIds.CwP, line => ((IProgressLine)line).A(LineFailed));
                            CurrentStatus.SaveAlways(false);
                            Logger.B(StringTable.LookupString1081(), (object)ex);
                        }
                        finally
                        {
                            // The line is finished in every case, succeeded or failed, with
                            // whatever byte count was reached.
                            planStatus.ProgressLines.A<aIb>(ProgressLineIds.CwP, line =>
                            {
                                line.a(deletedBytes);
                                ((IProgressLine)line).CYr = LineFinished;
                                ((IProgressLine)line).A(legacyPurgeFailed ? LineFailed : LineSucceeded);
                                ((IProgressLine)line).A(100);
                            });
                            CurrentStatus.SaveAlways(false);
                        }
                    }

                    try
                    {
                        // OnItemDeleted reports each deleted generation. activeWriter is set
                        // before queueing so progress refreshes can read the writer's counts.
                        writer.A(new EventHandler<Wg>(OnItemDeleted));
                        activeWriter = writer;
                        QueueExpiredDeletions(writer);
                        WaitForTransfer();
                    }
                    finally
                    {
                        // Finalizes the Cwo line and clears activeWriter even when queueing or
                        // waiting throws.
                        ToWebActionInfo(writer);
                    }
                }

                Logger.a(StringTable.GetString607(), (object)CurrentStatus.FilesToDeleteCount);
            }

            CurrentStatus.Progress = 100;
        }

        ((BackupEngine)this).ToWebActionInfo(StringTable.GetString608());
        // These two calls run for interrupted runs as well as completed ones.
        aCx.A(base.GetRestoreBudget(), planStatus, (ICancelable)cancelState);
    }

    protected new virtual void IsSuccessfulRun()
    {
        // Shared with the writer finalization and with SaveStatus, so the writer is not read while
        // it is being cleared.
        lock (syncLock)
        {
            if (activeWriter == null)
            {
                return;
            }
            if (planStatus == null)
            {
                return;
            }

            // Percentage is 100 × (C() + a()) / A() on the line: A() = 200, C() = 50 and a() = 30
            // give 40. The A() > 0 test avoids division by zero while no size is known.
            planStatus.FilesToDeleteCount = activeWriter.C();
            planStatus.DeletedFileCount = activeWriter.B();
            art progressSnapshot = activeWriter.G();
            planStatus.ProgressLines.A<aIy>(ProgressLineIds.Cwo, line =>
            {
                if (line.A() > 0L)
                {
                    if (progressSnapshot != null)
                    {
                        line.B(progressSnapshot.a());
                        line.a(progressSnapshot.A());
                        // The snapshot's B and b counts are copied only when at least one is
                        // positive, so zeros from a snapshot do not overwrite earlier values.
                        if (progressSnapshot.B() > 0L || progressSnapshot.b() > 0L)
                        {
                            line.b(progressSnapshot.B());
                            line.C(progressSnapshot.b());
                        }
                    }
                    ((IProgressLine)line).A((int)(100L * (line.C() + line.a()) / line.A()));
                }
            });
        }
    }

    protected virtual void ToWebActionInfo(DataWriter writer)
    {
        // The lock is re-entrant, so the nested IsSuccessfulRun call on the same thread does not
        // block.
        lock (syncLock)
        {
            IsSuccessfulRun();
            planStatus.ProgressLines.A<aIy>(ProgressLineIds.Cwo, line =>
            {
                ProgressLineStatus status = LineSucceeded;
                // Writer errors downgrade the line to a warning and are copied into the run's
                // error collector with their codes. Otherwise the line's a() receives its A()
                // value.
                if (writer.d().GetListCurrentErrors().Any())
                {
                    status = LineWarning;
                    ((BackupEngine)this).GetErrorCollector().AddErrors(writer.d().GetListCurrentErrors());
                    foreach (CodeError code in writer.d().GetErrorCodes())
                    {
                        ((IProgressLine)line).CYS.Add(code);
                    }
                }
                else
                {
                    line.a(line.A());
                }
                ((IProgressLine)line).CYr = LineFinished;
                ((IProgressLine)line).A(100);
                ((IProgressLine)line).A(status);
            });
            activeWriter = null;
        }
        // Saved outside the lock after activeWriter has been cleared.
        planStatus.SaveAlways(false);
    }

    private void QueueExpiredDeletions(DataWriter writer)
    {
        // Reloaded with reset so retention works on the current container state, not on a cached
        // one.
        ArchiveContainer container = LoadContainer(true);
        if (container == null)
        {
            return;
        }

        RetentionPolicy policy = base.GetRestoreBudget().GetRetentionPolicy();
        // The runner can be null, in which case nothing is queued and no end marker is sent.
        RetentionRunner runner = RetentionRunner.A(container, policy, (BackupSession)GetInstanceMutex(), ((BackupEngine)this).GetInstanceMutex());
        if (runner == null)
        {
            return;
        }

        ((BackupItemResult)runner).A((ICancelable)cancelState);
        ((BackupItemResult)runner).CGA += new EventHandler(OnRetentionProgress);

        foreach (BackupOperation operation in runner.B())
        {
            ThrowIfInterrupted();

            if (operation is SingleDeleteRequest)
            {
                ((SingleDeleteRequest)(object)operation).A(new EventHandler<PurgeFailureArgs>(OnPurgeFailed));
            }

            // Back-pressure: once the writer's queue reaches UploadQueueMaximumItemsIn, queueing
            // waits in one-second steps until the queue is below UploadQueueItemsOnContinue. With
            // 1000 and 500, queueing pauses at 1000 and goes on at 499. Each step checks for
            // interruption.
            if (writer.c() >= EngineSettings.Instance.UploadQueueMaximumItemsIn)
            {
                while (writer.c() >= EngineSettings.Instance.UploadQueueItemsOnContinue)
                {
                    if (Logger.A())
                    {
                        Logger.A(StringTable.ak(), (object)writer.c());
                    }
                    Thread.Sleep(1000);
                    ThrowIfInterrupted();
                    ((BackupEngine)this).ToWebActionInfo(StringTable.LookupString1082());
                }
            }

            // When the operation has a known size, it is added to the Cwo line's total before
            // queueing, so the percentage has a denominator.
            long? addedSize = ((SingleDeleteRequest)(object)operation).A().LK();
            if (addedSize.HasValue)
            {
                planStatus.ProgressLines.A<aIy>(ProgressLineIds.Cwo, line => line.A(line.A() + addedSize.Value));
                planStatus.Save();
            }

            base.QueueDelete(writer, operation);
            ((BackupEngine)this).ToWebActionInfo(StringTable.LookupString1083());
        }

        // The null operation is queued after the last real one, and the runner's error, if any, is
        // added only after that.
        base.QueueDelete(writer, (BackupOperation)null);
        ((BackupEngine)this).ToWebActionInfo(StringTable.LookupString1083());

        if (runner.a() != null)
        {
            ((BackupEngine)this).GetErrorCollector().AddError(runner.a());
        }
    }

    /// <summary>
    /// Single throws unless StartDelete yields exactly one operation. After the wait, every restore
    /// point with the same I() is removed from the generation's list.
    /// </summary>
    internal void DeleteRestorePoint2(ArchiveContext restorePoint, ICancelable cancelable)
    {
        using (DataWriter writer = ((BackupEngine)this).CreateTransfer(Catalog, true))
        {
            base.QueueDelete(writer, ((ArchiveSizeInfo)restorePoint).StartDelete(cancelable).Single<BackupOperation>());
            WaitForTransfer();
        }
        GetPendingBytes().n().RemoveAll(point => point.I() == restorePoint.I());
    }

    protected override void UpdateDeleteProgress(object sender, FileDeletedEventArgs e)
    {
        if (CurrentStatus != null)
        {
            // Integer percentage computed in long: 25 deleted of 200 gives 12 (12.5 truncated).
            // With nothing to delete, -1 is kept.
            CurrentStatus.Progress = CurrentStatus.FilesToDeleteCount > 0
                ? (int)(CurrentStatus.DeletedFileCount * 100L / CurrentStatus.FilesToDeleteCount)
                : -1;
            CurrentStatus.Save();
        }
    }

    private void OnPurgeFailed(object sender, PurgeFailureArgs e)
    {
        if (e.A() != null)
        {
            // Non-purge exceptions are wrapped in a PurgeException that carries the sender's path.
            // The error code is added to the Cwo line as a warning and reported, and the purge
            // goes on.
            PurgeException purgeException = e.A() as PurgeException ?? new PurgeException(((aSM)sender).pt().BK(), e.A());
            BaseError error = base.GetErrorCreator().CreateError(purgeException, Plan());
            planStatus.ProgressLines.A<aIy>(ProgressLineIds.Cwo, line =>
            {
                ((IProgressLine)line).CYS.Add(error.Code);
                ((IProgressLine)line).A(LineWarning);
            });
            ReportWriter2.A(error, Connection(), default(OperationTypes), ((aSM)sender).pt().BK(), 0L, Plan().ID, error.CaptionError);
        }
    }

    protected override void SaveStatus()
    {
        // Before the base save, archive plans with a base context get its B() call, refreshed
        // deletion progress and finished progress lines.
        if (base.GetRestoreBudget() != null && base.GetRestoreBudget().IsArchive && base.GetPendingBytes() != null)
        {
            base.GetPendingBytes().B();
            IsSuccessfulRun();
            OnFinishing();
        }

        base.SaveStatus();
    }

    protected virtual void ProcessItem(BackupOperation operation, bool noWarning = false)
    {
        throw new NotSupportedException();
    }

    public override void OnFinishing()
    {
        if (planStatus == null)
        {
            return;
        }
        if (planStatus.ArchiveProgressData == null)
        {
            return;
        }

        ArchiveProgressData progress = planStatus.ArchiveProgressData;
        // Read before the branch. C() selects the archive rendering; otherwise the fallback
        // rendering runs only when the lines are not in their empty state.
        bool isInEmptyState = planStatus.ProgressLines.b();

        if (planStatus.ProgressLines.C())
        {
            RenderArchiveProgress(progress);
            return;
        }

        if (!isInEmptyState)
        {
            RenderFallbackProgress(progress);
        }
    }

    public virtual void RenderArchiveProgress(ArchiveProgressData progress)
    {
        planStatus.ProgressLines.A(new Action<ProgressLine3>(ResetProgress));
    }

    public virtual void RenderFallbackProgress(ArchiveProgressData progress)
    {
        planStatus.ProgressLines.A(new Action<ProgressLine3>(line =>
        {
            // Percentage of read bytes that were not new: 1000 read with 250 new gives 75. Zero
            // read bytes gives 0 rather than a division.
            line.Cyi = planStatus.ReadFileSize == 0L
                ? 0
                : (int)((planStatus.ReadFileSize - progress.NewBytes) * 100d / planStatus.ReadFileSize);
            line.CyJ = (int)progress.CompressionRatio;
            line.Cyj = planStatus.ReadFileSize;
            line.CyK = planStatus.BytesSent;
        }));
    }

    protected override void LogConnectionDetails()
    {
        // Synthetic-due runs log their own connection details; SG connections also log the license
        // value. Other runs use the base logging.
        if (IsSyntheticFullDue())
        {
            if (Connection2 is SGConnection)
            {
                Logger.a(StringTable.bD(), (object)Connection2.Bucket, (object)(Connection2 as SGConnection).SGFolderPath, (object)Connection2.BackupPath);
                Logger.a(StringTable.bd(), (object)LicenseService.A().C((ICancelable)cancelState));
            }
            else
            {
                Logger.a(StringTable.bE(), (object)Connection2.Bucket, (object)Connection2.BackupPath);
            }

            Logger.a(StringTable.LookupString1084(), (object)(string.IsNullOrEmpty(((BackupEngine)this).GetRunContext().a())
                ? string.Empty
                : string.Format(StringTable.bF(), ((BackupEngine)this).GetRunContext().a())));
            Logger.a(StringTable.bf(), (object)Plan().UseEncryption);
            return;
        }

        base.LogConnectionDetails();
    }

    protected override bool CheckLicense()
    {
        // The base license check must pass first. For cluster connections, the backup path must
        // contain no invalid path characters and no '/': "C:/backups" fails, and an empty path
        // passes.
        if (!base.CheckLicense())
        {
            return false;
        }

        BaseConnection connection = Plan().GetActualConnection();
        if (connection != null && ClusterChecker.a(connection))
        {
            string backupPath = string.Empty;
            if (connection is FileSystemConnection)
            {
                backupPath = ((FileSystemConnection)connection).Path;
            }
            else if (connection is SGConnection)
            {
                backupPath = ((FileSystemConnection)((SGConnection)connection).GetCloudConnection()).Path;
            }

            if (backupPath.IndexOfAny(Path.GetInvalidPathChars()) >= 0 || backupPath.IndexOfAny(new char[] { '/' }) >= 0)
            {
                Logger.b(StringTable.LookupString1085(), (object)backupPath);
                base.GetErrorCreator().CreateError(new InvalidAccountBackupPathException(backupPath), Plan());
                return false;
            }
        }
        return true;
    }

    public ArchiveBackupEngine ToWebActionInfo(ArchiveReader reader)
    {
        // A null reader raises reason 9, which RunBackup handles with one retry after processing
        // the last generation.
        if (reader == null)
        {
            throw new FullReasonException((FullReason)9);
        }
        archiveReader = reader;
        return this;
    }

    public ArchiveBackupEngine WithRestorePoint(ArchiveContext restorePoint)
    {
        PreviousRestorePoint(restorePoint);
        return this;
    }

    public ArchiveBackupEngine WithPreviousRestorePoint(ArchiveContext restorePoint)
    {
        SetCurrentRestorePoint(restorePoint);
        return this;
    }

    protected void ToWebActionInfo(BackupNotificationBase notification)
    {
        // The GFS fields are reset first, so a notification with no current restore point carries
        // defaults.
        notification.GFSType = default(GFSStorageType);
        notification.PurgeDateUTC = null;
        notification.IsImmutable = null;

        if (GetBackupSettings2() == null)
        {
            return;
        }

        notification.RestorePointDateUTC = GetBackupSettings2().H();

        DBRestorePoint[] restorePoints = GenerationAccessor.GetRestorePoints(CurrentDbGeneration);
        // The chain is every point before the first successful one plus that first successful
        // point: results [failed, failed, success, success] give the first three. GFS type, purge
        // date and immutability are copied only when the current restore point is in that chain.
        if (restorePoints.Any(point => point.BackupResult == SuccessResult))
        {
            DBRestorePoint[] chain = restorePoints
                .TakeWhile(point => point.BackupResult != SuccessResult)
                .Union(new DBRestorePoint[] { restorePoints.First(point => point.BackupResult == SuccessResult) })
                .ToArray();

            if (chain.Any(IsCurrentRestorePoint))
            {
                switch (GetBackupSettings2().G().C())
                {
                    case (GFSStorageTypes)1:
                        notification.GFSType = (GFSStorageType)1;
                        break;
                    case (GFSStorageTypes)2:
                        notification.GFSType = (GFSStorageType)2;
                        break;
                    case (GFSStorageTypes)3:
                        notification.GFSType = (GFSStorageType)3;
                        break;
                    default:
                        notification.GFSType = default(GFSStorageType);
                        break;
                }
                notification.PurgeDateUTC = GetBackupSettings2().G().D();
                notification.IsImmutable = GetBackupSettings2().G().d();
            }
        }
    }

    /// <summary>
    /// Stays at its default until CreatePhase runs.
    /// </summary>
    public override ArchiveKind GetRunMode()
    {
        return archiveKind;
    }

    public ArchiveBackupEngine WithArchiveHandle(ArchiveContainer container)
    {
        ToWebActionInfo(container);
        return this;
    }

    public ArchiveBackupEngine WithGeneration(BackupGeneration value)
    {
        SetGeneration(value);
        return this;
    }

    public ArchiveBackupEngine WithPhase(BackupPhases value)
    {
        ToWebActionInfo(value);
        return this;
    }

    private void UpdateSyntheticSize(aiA line)
    {
        // Zero totals are skipped, so the line is not reset to 0 before the first item is counted.
        if (planStatus.SyntheticSize > 0L)
        {
            line.CyT = planStatus.SyntheticSize;
        }
    }

    private void CompleteSyntheticSize(aiA line)
    {
        line.CyT = planStatus.SyntheticSize;
        ((IProgressLine)line).A(LineSucceeded);
        ((IProgressLine)line).CYr = LineFinished;
        ((IProgressLine)line).A(100);
    }

    private void CompleteSyntheticStatus(aIw line)
    {
        line.CYW = planStatus.SyntheticSize;
        line.CYw = base.GetPendingBytes().A().CST;
        ((IProgressLine)line).A(LineSucceeded);
    }

    private void OnStorageProgress(object sender, aps e)
    {
        // Only lines in state 1 get the storage progress values.
        planStatus.ProgressLines.A((ProgressLineState)1, new Action<IProgressLine>(line => line.CYV.A(e.a(), e.A())));
    }

    private void OnStorageProgressReset(object sender, EventArgs e)
    {
        planStatus.ProgressLines.A((ProgressLineState)1, new Action<IProgressLine>(line => line.CYV.C()));
    }

    private void SetDeleteCount(aIb line)
    {
        line.A((long)CurrentStatus.FilesToDeleteCount);
    }

    private void OnItemDeleted(object sender, Wg e)
    {
        if (e.A() != null)
        {
            IsSuccessfulRun();
            BackupGeneration deletedGeneration = e.A().A() as BackupGeneration;
            if (deletedGeneration != null)
            {
                ReportWriter2.A(Connection(), default(OperationTypes), ((ArchiveSizeInfo)deletedGeneration).kp().BK(),
                    string.Format(StringTable.LookupString1086(), deletedGeneration.l()), default(EnumResult), ((ArchiveSizeInfo)deletedGeneration).LK());
            }
        }
    }

    private void OnRetentionProgress(object sender, EventArgs e)
    {
        ((BackupEngine)this).ToWebActionInfo(StringTable.LookupString1087());
    }

    private void ResetProgress(ProgressLine3 line)
    {
        // -1 marks both percentages as not applicable; only the uploaded size is shown.
        line.Cyi = -1;
        line.CyJ = -1;
        line.Cyk = planStatus.SyntheticUploadedFileSize;
    }

    private bool IsCurrentRestorePoint(DBRestorePoint point)
    {
        // Exact DateTime equality with the current restore point's H(); a stored date that differs
        // even slightly does not match.
        return point.StartDate == GetBackupSettings2().H();
    }

    /// <summary>
    /// Incremental phase: it fails with a FullReasonException whenever the previous chain cannot be
    /// continued, and RunBackup answers that by switching to a true full.
    /// </summary>
    internal class IncrementalPhase : ArchivePhase
    {
        public IncrementalPhase(ArchiveBackupEngine engine)
            : base(engine)
        {
        }

        public override bool IsSynthetic()
        {
            return false;
        }

        /// <summary>
        /// Checks the consistency of the previous restore points before an incremental run.
        /// </summary>
        protected new void ResolveGenerationHandle()
        {
            try
            {
                owner.planStatus.ProgressLines.A((IProgressLine)new aIe(ProgressLineKeys.CxA));
                aAz consistencyResult = aaB.A(owner.GetPendingBytes(), ((BackupEngine)owner).GetErrorCollector(), (ICancelable)owner.cancelState);
                Logger.A(consistencyResult.ToString());

                if (consistencyResult.C().Any())
                {
                    if (consistencyResult.C().Any(error => error.IsFatalError))
                    {
                        Logger.B((object)string.Concat(StringTable.LookupString1088(),
                            consistencyResult.C().Aggregate(string.Empty,
                                (text, error) => text + error.GetLogMessage() + StringTable.GetString703(),
                                text => text.TrimEnd(' ', ',')),
                            StringTable.LookupString1089()));

                        ((BackupEngine)owner).GetErrorCollector().AddErrors(ErrorListExt.ToErrorList(consistencyResult.C()));
                        owner.planStatus.ProgressLines.A<aIe>(ProgressLineIds.CwE, line =>
                        {
                            foreach (ConsistencyCheckError error in consistencyResult.C())
                            {
                                ((IProgressLine)line).CYS.Add(error.Code);
                            }
                            ((IProgressLine)line).A(100);
                            ((IProgressLine)line).CYr = LineFinished;
                            ((IProgressLine)line).A(LineFailed);
                            line.CWl = false;
                        });
                        throw new FullReasonException((FullReason)8);
                    }

                    owner.planStatus.ProgressLines.A<aIe>(ProgressLineIds.CwE, line =>
                    {
                        foreach (ConsistencyCheckError error in consistencyResult.C())
                        {
                            ((IProgressLine)line).CYS.Add(error.Code);
                        }
                        ((IProgressLine)line).A(100);
                        ((IProgressLine)line).CYr = LineFinished;
                        ((IProgressLine)line).A(LineWarning);
                        line.CWl = false;
                    });
                }
                else
                {
                    owner.planStatus.ProgressLines.A<aIe>(ProgressLineIds.CwE, line =>
                    {
                        ((IProgressLine)line).A(100);
                        ((IProgressLine)line).CYr = LineFinished;
                        ((IProgressLine)line).A(LineSucceeded);
                        line.CWl = false;
                    });
                }

                if (consistencyResult.D())
                {
                    owner.planStatus.ProgressLines.A<aIe>(ProgressLineIds.CwE, line =>
                    {
                        if (((IProgressLine)line).b() < LineWarning)
                        {
                            ((IProgressLine)line).A(LineWarning);
                        }
                    });
                    ReportWriter2.A(owner.Connection(), (OperationTypes)6, string.Format(StringTable.LookupString1090(), owner.GetPendingBytes().l(), owner.GetPendingBytes()),
                        Wz.A((FullReason)15), (EnumResult)2, null);
                    throw new FullReasonException((FullReason)15);
                }

                if (owner.IsSyntheticFullDue() && consistencyResult.c())
                {
                    owner.planStatus.ProgressLines.A<aIe>(ProgressLineIds.CwE, line =>
                    {
                        if (((IProgressLine)line).b() < LineWarning)
                        {
                            ((IProgressLine)line).A(LineWarning);
                        }
                    });
                    ReportWriter2.A(owner.Connection(), (OperationTypes)6, string.Format(StringTable.LookupString1090(), owner.GetPendingBytes().l(), owner.GetPendingBytes()),
                        Wz.A((FullReason)14), (EnumResult)2, null);
                    throw new FullReasonException((FullReason)14);
                }
            }
            catch (OperationCanceledException)
            {
                throw;
            }
            catch (FullReasonException ex)
            {
                ((BackupEngine)owner).GetErrorCreator().CreateErrorByFullReason(ex.Reason());
                owner.planStatus.ReasonFullArchivingMode = ex.Reason();
                throw;
            }
            catch (Exception ex)
            {
                if (ex is UnauthorizedAccessException)
                {
                    ex = new aMY(ex);
                }
                BaseError blockError = ((BackupEngine)owner).GetErrorCreator().CreateError(ex, owner.Plan());
                owner.planStatus.ProgressLines.A<aIe>(ProgressLineIds.CwE, line =>
                {
                    ((IProgressLine)line).CYS.Add(blockError.Code);
                    ((IProgressLine)line).A(100);
                    ((IProgressLine)line).CYr = LineFinished;
                    ((IProgressLine)line).A(LineFailed);
                    line.CWl = false;
                });
                Logger.b((object)StringTable.LookupString1091(), ex);
                throw ex;
            }
        }

        /// <summary>
        /// No generation, or no restore point passing J(), gives reason 7. A hash mismatch picks
        /// the first difference in this order: block size 5, compression 4, encryption algorithm or
        /// use 3, key size 2, otherwise 6. For example, same block size with compression switched
        /// on gives reason 4.
        /// </summary>
        protected void VerifyParameters(BaseBackupPlan plan, byte[] parametersHash, CompressionAlgorithm compression, BackupOptions options)
        {
            if (owner.GetPendingBytes() == null || !owner.GetPendingBytes().n().Exists(point => point.J()))
            {
                Logger.B((object)StringTable.LookupString1092());
                throw new FullReasonException((FullReason)7);
            }

            if (plan != null)
            {
                DBGenerationParameters parameters = owner.CurrentDbGeneration != null ? owner.CurrentDbGeneration.Parameters : null;
                if (owner.CurrentDbGeneration == null || parameters.ParamsHash == null || !parametersHash.SequenceEqual(parameters.ParamsHash))
                {
                    string message = StringTable.LookupString1093();
                    if (owner.CurrentDbGeneration == null)
                    {
                        message += StringTable.LookupString1094();
                    }
                    else if (parameters.ParamsHash == null)
                    {
                        message += StringTable.LookupString1095();
                    }
                    else
                    {
                        message += StringTable.LookupString1096();
                    }
                    Logger.B((object)message);

                    FullReason reason = (FullReason)6;
                    if (owner.CurrentDbGeneration != null)
                    {
                        DBEncryptionSettings encryption = parameters.EncryptionSettings;
                        int? blockSize = parameters.BlockSize;
                        if (blockSize != plan.ArchiveBlockSize)
                        {
                            reason = (FullReason)5;
                        }
                        else if (!parameters.CompressionAlgorithm.Equals(compression))
                        {
                            reason = (FullReason)4;
                        }
                        else if (encryption != null && (options.EncryptionAlgorithm != encryption.Algorithm || options.UseEncryption != encryption.UseEncryption))
                        {
                            reason = (FullReason)3;
                        }
                        else if (encryption != null && options.EncryptionKeySize != encryption.KeySize)
                        {
                            reason = (FullReason)2;
                        }
                    }
                    throw new FullReasonException(reason);
                }
            }
        }

        private void CheckBlockErrors()
        {
            Type[] ignoredErrorTypes = new Type[] { typeof(BlockNotFoundError) };
            // The match is on the exact runtime type, so subclasses of BlockNotFoundError do not
            // trigger reason 13.
            if (owner.GetHandlers().ae() != null && owner.GetHandlers().ae().Any(error => ignoredErrorTypes.Contains(error.GetType())))
            {
                throw new FullReasonException((FullReason)13);
            }
        }

        /// <summary>
        /// The order matters: prepare the generation, validate the previous restore point and the
        /// parameters, check consistency (skipped on resume), then create or reuse the restore
        /// point and start the generation run. Any FullReasonException on the way deletes the
        /// current restore point from the generation database and disposes the reader before it is
        /// rethrown to RunBackup.
        /// </summary>
        public override void ExecuteArchive(TOCMetadata toc, bool resume, IRetryHandler retryHandler)
        {
            afd reader = null;
            try
            {
                owner.ChangeTocSubscription(TocAndPartEvents.Unsubscribe);
                BackupOptions options = ((BackupPlanRunner<ErrorReporter>)owner).GetBackupSettings2();

                try
                {
                    PrepareGeneration(false);
                }
                catch (GenerationRepositoryCorruptedException)
                {
                    // A corrupted generation repository becomes reason 16, which RunBackup answers
                    // by resetting the generation database.
                    throw new FullReasonException((FullReason)16);
                }

                if (ForwardIncrementalEngine.A(owner.GetPendingBytes()))
                {
                    PrepareGeneration(false);
                }

                // The reason is cleared so an incremental run does not report a full reason left
                // from before.
                owner.planStatus.ReasonFullArchivingMode = null;

                if (currentArchive == null || owner.GetPendingBytes() == null || owner.GetHandlers() == null)
                {
                    if (currentArchive == null)
                    {
                        Logger.B(StringTable.LookupString1097(), (object)owner.Plan().ID);
                    }
                    else
                    {
                        Logger.B(StringTable.LookupString1098(), (object)currentArchive.b());
                    }
                    throw new FullReasonException(default(FullReason));
                }

                // When the previous restore point is empty in the database, the engine tries to
                // clean up its generation. It then clears the previous restore point and the
                // generation, and forces a full with reason 7.
                if (owner.GetHandlers().J() && owner.GenerationAccessor.IsRestorePointEmpty(owner.GetHandlers().G().a(), owner.GetHandlers().F()))
                {
                    try
                    {
                        BackupGeneration.A(owner.GetHandlers().G(), ((BackupEngine)owner).GetErrorCollector(), (ICancelable)owner.cancelState);
                    }
                    catch (OperationCanceledException)
                    {
                        throw;
                    }
                    catch (Exception ex)
                    {
                        Logger.b((object)StringTable.LookupString1099(), ex);
                    }
                    Logger.B(StringTable.LookupString1100(), (object)owner.GetHandlers().G().g(), (object)owner.GetHandlers());
                    owner.PreviousRestorePoint(null);
                    owner.SetGeneration(null);
                    throw new FullReasonException((FullReason)7);
                }

                SequenceNumber sequence = owner.GetHandlers() == null ? null : new SequenceNumber(owner.GetHandlers().I());
                // The number is read through SequenceNumber's postfix operator, from a
                // SequenceNumber built on the previous restore point's I().
                int nextSequence = sequence == null ? 0 : (sequence++).Value();

                BaseBackupPlan plan = ((BackupPlanRunner<ErrorReporter>)owner).GetRestoreBudget();
                // When the generation's aB() is true, its A() runs with the plan status and
                // encryption password before the parameters are checked.
                if (owner.GetPendingBytes().aB())
                {
                    owner.GetPendingBytes().A(((BackupEngine)owner).GetPlanStatus(), plan.EncryptionPassword, (ICancelable)owner.cancelState);
                }

                EncryptionSettings encryption = options.GetEncryptionSettings();
                CompressionAlgorithm compression = options.UseCompression ? BestCompression : default(CompressionAlgorithm);
                byte[] parametersHash = aUP.A(compression, encryption, plan.ArchiveBlockSize, plan.ClientSideDeduplication);

                CheckBlockErrors();
                reader = base.ResolveGenerationHandle();
                if (!resume)
                {
                    ResolveGenerationHandle();
                }
                VerifyParameters(plan, parametersHash, compression, options);
                if (!resume)
                {
                    RunConsistencyCheck(currentArchive, plan);
                }

                owner.planStatus.IsFull = false;
                Logger.A(StringTable.LookupString1101());
                // The reader is stored on the engine so the generation run below receives it
                // through SendAfterStart.
                owner.ToWebActionInfo((ArchiveReader)reader);

                DateTime startTime = CloudTypeMatcher.F(DateTime.UtcNow);
                int restoredCount = 0;
                ArchiveContext restorePoint;
                if (resume)
                {
                    restorePoint = FindBaseRestorePoint(startTime, nextSequence, out restoredCount);
                }
                else
                {
                    restorePoint = CreateRestorePoint(startTime, nextSequence);
                }

                // The signature file name comes from the previous restore point's FFI name, else
                // its regular name, else aaB.A on the new restore point.
                string signatureFileName = owner.GetHandlers().a().FfiSgnFileName ?? owner.GetHandlers().a().SgnFileName;
                if (string.IsNullOrEmpty(signatureFileName))
                {
                    signatureFileName = aaB.A(owner.Connection(), owner.GenerationAccessor, restorePoint.a());
                }

                aUi itemSource = new aUi(owner.CurrentDbGeneration.ArchiveFormat.InternalVersion, (arZ)new FilteredItemProvider(restorePoint, false));
                ((aUg)itemSource).A().IsSynthetic = false;

                ArchiveMetadata metadata = aiB.A(owner.GetBackupSettings2());
                ((BackupPlanRunner<ErrorReporter>)owner).GetPendingBytes().A(owner.Connection2, (IBackupFileSettings)options, metadata, (aUU)owner.SendAfterStart(), itemSource,
                    owner.GetBackupSettings2(), toc, IsSynthetic(), false, owner.sessionCache, signatureFileName, owner.UsesPreviousGeneration(), restoredCount, resume,
                    owner.RemainingSpace, ((BackupEngine)owner).GetPendingBytes(), retryHandler, owner.IsPaused(), (ICancelable)owner.cancelState);
                owner.ChangeTocSubscription(TocAndPartEvents.Subscribe);

                bool runContext = owner.GetRunContext();
                bool syntheticFullDue = owner.IsSyntheticFullDue();
                // Logic type 3 when a synthetic full is due, 2 when either run flag is set,
                // otherwise 1.
                BackupLogicType logicType = syntheticFullDue ? (BackupLogicType)3 : runContext ? (BackupLogicType)2 : (BackupLogicType)1;
                owner.planStatus.ProgressLines.A<CopyProgressLine>(ProgressLineIds.Cwd, line => line.CyU = logicType);

                string chainMarker = StringTable.W();
                if (runContext)
                {
                    if (syntheticFullDue)
                    {
                        // A due synthetic full with no recorded reason gets reason 1, so the chain
                        // marker shows a reason.
                        if (!owner.planStatus.ReasonFullArchivingMode.HasValue)
                        {
                            owner.planStatus.ReasonFullArchivingMode = (FullReason)1;
                        }
                    }
                    if (owner.planStatus.ReasonFullArchivingMode.HasValue)
                    {
                        chainMarker = Wz.A(owner.planStatus.ReasonFullArchivingMode.Value);
                        owner.planStatus.ProgressLines.A<CopyProgressLine>(ProgressLineIds.Cwd, line => line.Cyu = chainMarker);
                    }
                }
                owner.planStatus.ProgressLines.A(new Action<ProgressLine3>(line => line.A(logicType, chainMarker)));
            }
            catch (FullReasonException ex)
            {
                if (owner.GetBackupSettings2() != null)
                {
                    owner.GenerationAccessor.DeleteRestorePoint(owner.GetBackupSettings2().a());
                }
                if (reader != null)
                {
                    ((ArchiveReader)reader).Dispose();
                }
                ((BackupEngine)owner).GetErrorCreator().CreateErrorByFullReason(ex.Reason());
                throw;
            }
        }
    }

    protected class FullPhase : ArchivePhase
    {
        public FullPhase(ArchiveBackupEngine engine)
            : base(engine)
        {
        }

        public override bool IsSynthetic()
        {
            return false;
        }

        /// <summary>
        /// PrepareGeneration(true) clears the generation and the previous restore point. A new
        /// generation is saved before the restore point is created, unless a resumable restore
        /// point is found.
        /// </summary>
        public override void ExecuteArchive(TOCMetadata toc, bool resume, IRetryHandler retryHandler)
        {
            owner.ChangeTocSubscription(TocAndPartEvents.Unsubscribe);
            BackupOptions options = ((BackupPlanRunner<ErrorReporter>)owner).GetBackupSettings2();
            PrepareGeneration(true);

            // A fresh (non-resumed) full on an incremental run gets reason 1, unless a synthetic
            // full is active.
            if (!resume && owner.IsIncremental() && !owner.IsSyntheticFullActive())
            {
                owner.planStatus.ReasonFullArchivingMode = (FullReason)1;
            }

            BaseBackupPlan plan = (BaseBackupPlan)(object)owner.Plan2;
            EncryptionSettings encryption = options.GetEncryptionSettings();
            CompressionAlgorithm compression = options.UseCompression ? BestCompression : default(CompressionAlgorithm);
            byte[] parametersHash = aUP.A(compression, encryption, plan.ArchiveBlockSize, plan.ClientSideDeduplication);

            if (!resume)
            {
                RunConsistencyCheck(currentArchive, plan);
            }

            owner.planStatus.IsFull = true;
            if (resume)
            {
                Logger.b(StringTable.LookupString1102(), new object[0]);
            }
            else
            {
                Logger.a(StringTable.LookupString1103(), new object[] { owner.planStatus.ReasonFullArchivingMode });
            }

            int sequence = owner.GetHandlers() == null ? -1 : owner.GetHandlers().I() + 1;
            if (sequence == -1)
            {
                sequence = 0;
            }

            DateTime startTime = CloudTypeMatcher.F(DateTime.UtcNow);
            string signatureFileName = null;
            int restoredCount = 0;
            ArchiveContext restorePoint = null;
            if (resume)
            {
                restorePoint = FindBaseRestorePoint(startTime, sequence, out restoredCount);
            }
            else
            {
                SaveArchiveBlocks(encryption, compression, parametersHash);
            }
            // When no base restore point is found, the resume request is dropped: resume becomes
            // false, a new generation is saved and a fresh restore point is created.
            if (restorePoint == null)
            {
                if (resume)
                {
                    resume = false;
                    SaveArchiveBlocks(encryption, compression, parametersHash);
                }
                restorePoint = CreateRestorePoint(startTime, sequence);
            }

            aUi itemSource = new aUi(owner.CurrentDbGeneration.ArchiveFormat.InternalVersion, (arZ)new FilteredItemProvider(restorePoint, false));
            ((aUg)itemSource).A().IsSynthetic = false;

            // A resumed run reuses the generation handle (reason 9 if it cannot be opened); a
            // fresh run opens a new one for the new generation.
            owner.ToWebActionInfo((ArchiveReader)(resume ? ResolveGenerationHandle() : afd.A(owner.GetPendingBytes())));
            ArchiveMetadata metadata = aiB.A(owner.GetBackupSettings2());
            ((BackupPlanRunner<ErrorReporter>)owner).GetPendingBytes().A(owner.Connection2, (IBackupFileSettings)options, metadata, (aUU)owner.SendAfterStart(), itemSource,
                owner.GetBackupSettings2(), toc, IsSynthetic(), false, owner.sessionCache, signatureFileName, owner.UsesPreviousGeneration(), restoredCount, resume,
                owner.RemainingSpace, ((BackupEngine)owner).GetPendingBytes(), retryHandler, owner.IsPaused(), (ICancelable)owner.cancelState);
            owner.ChangeTocSubscription(TocAndPartEvents.Subscribe);

            owner.planStatus.ProgressLines.A<CopyProgressLine>(ProgressLineIds.Cwd, line => line.CyU = (BackupLogicType)2);

            string marker = StringTable.W();
            if (owner.planStatus.ReasonFullArchivingMode.HasValue)
            {
                marker = Wz.A(owner.planStatus.ReasonFullArchivingMode.Value);
                owner.planStatus.ProgressLines.A<CopyProgressLine>(ProgressLineIds.Cwd, line => line.Cyu = marker);
            }
            owner.planStatus.ProgressLines.A(new Action<ProgressLine3>(line => line.A((BackupLogicType)2, marker)));
        }
    }

    protected class SyntheticFullPhase : ArchivePhase
    {
        public SyntheticFullPhase(ArchiveBackupEngine engine)
            : base(engine)
        {
        }

        public override bool IsSynthetic()
        {
            return true;
        }

        /// <summary>
        /// Builds the synthetic restore point on a new generation. Items come from the previous
        /// restore point with the filter flag set, and the start date is copied from that restore
        /// point.
        /// </summary>
        public override void ExecuteArchive(TOCMetadata toc, bool resume, IRetryHandler retryHandler)
        {
            owner.ChangeTocSubscription(TocAndPartEvents.Unsubscribe);
            BackupOptions options = ((BackupPlanRunner<ErrorReporter>)owner).GetBackupSettings2();
            PrepareGeneration(false);

            // A previous restore point whose generation has no database record stops the phase
            // with an ArgumentNullException.
            if (owner.GetHandlers() != null && owner.GetHandlers().G().a() == null)
            {
                throw new ArgumentNullException(StringTable.LookupString1104());
            }

            Logger.b(StringTable.LookupString1105(), new object[0]);
            owner.planStatus.ReasonFullArchivingMode = (FullReason)1;

            BaseBackupPlan plan = (BaseBackupPlan)(object)owner.Plan2;
            EncryptionSettings encryption = options.GetEncryptionSettings();
            CompressionAlgorithm compression = options.UseCompression ? BestCompression : default(CompressionAlgorithm);
            byte[] parametersHash = aUP.A(compression, encryption, plan.ArchiveBlockSize, plan.ClientSideDeduplication);

            owner.planStatus.IsFull = true;
            Logger.A(StringTable.LookupString1106());

            // The previous restore point's date is reused, so the synthetic point gets the same
            // date as the point it replaces.
            DateTime startTime = owner.GetHandlers().H();
            int restoredCount = 0;
            SaveArchiveBlocks(encryption, compression, parametersHash);

            // The sequence number follows the previous restore point's I() by one.
            int sequence = owner.GetHandlers().I() + 1;
            Logger.a(StringTable.LookupString1107(), (object)sequence);
            CreateRestorePoint(startTime, sequence);

            aUi itemSource = new aUi(owner.CurrentDbGeneration.ArchiveFormat.InternalVersion, (arZ)new FilteredItemProvider(owner.GetHandlers(), true));
            ((aUg)itemSource).A().IsSynthetic = IsSynthetic();
            ((aUg)itemSource).A().FullBackupReason = owner.planStatus.ReasonFullArchivingMode;

            // No signature file name is passed to this run, unlike the other two phases.
            owner.ToWebActionInfo((ArchiveReader)afd.A(owner.GetPendingBytes()));
            ArchiveMetadata metadata = aiB.A(owner.GetBackupSettings2());
            ((BackupPlanRunner<ErrorReporter>)owner).GetPendingBytes().A(owner.Connection2, (IBackupFileSettings)options, metadata, (aUU)owner.SendAfterStart(), itemSource,
                owner.GetBackupSettings2(), toc, IsSynthetic(), false, owner.sessionCache, (string)null, owner.UsesPreviousGeneration(), restoredCount, resume,
                owner.RemainingSpace, ((BackupEngine)owner).GetPendingBytes(), retryHandler, owner.IsPaused(), (ICancelable)owner.cancelState);
            owner.ChangeTocSubscription(TocAndPartEvents.Subscribe);
        }
    }

    /// <summary>
    /// Shared steps of the phases, all working on the owner's state. PrepareGeneration sets
    /// currentArchive, and SaveArchiveBlocks and CreateRestorePoint need it to be non-null.
    /// </summary>
    internal abstract class ArchivePhase
    {
        protected ArchiveBackupEngine owner;
        protected ArchiveContainer currentArchive;

        public abstract bool IsSynthetic();

        public abstract void ExecuteArchive(TOCMetadata toc, bool resume, IRetryHandler retryHandler);

        protected ArchivePhase(ArchiveBackupEngine engine)
        {
            owner = engine;
        }

        protected afd ResolveGenerationHandle()
        {
            // An unopenable generation handle becomes reason 9.
            afd reader = afd.A(owner.GetPendingBytes(), false);
            if (reader == null)
            {
                Logger.B((object)StringTable.LookupString1108());
                throw new FullReasonException((FullReason)9);
            }
            return reader;
        }

        protected void RunConsistencyCheck(ArchiveContainer container, BaseBackupPlan plan)
        {
            // Runs only when there is a container, a plan, and UseFullConsistencyCheck is on.
            // Unlike IncrementalPhase's check, errors here are only recorded: fatal ones mark the
            // line failed, but nothing is thrown apart from cancellation.
            if (container != null && plan != null && plan.UseFullConsistencyCheck)
            {
                try
                {
                    owner.planStatus.ProgressLines.A((IProgressLine)new aIe(ProgressLineKeys.CxA));

                    // The marker comes from the current generation's record on non-incremental
                    // runs. When it is empty and the recorded reason is still 8 without error
                    // 2507, the container's last generation g() is used instead.
                    string marker = !owner.IsIncremental() && owner.GetPendingBytes() != null ? owner.CurrentDbGeneration.Marker : string.Empty;
                    if (string.IsNullOrEmpty(marker))
                    {
                        if (owner.planStatus.ReasonFullArchivingMode == (FullReason)8
                            && !((BackupEngine)owner).GetErrorCollector().Contains((CodeError)2507))
                        {
                            BackupGeneration lastGeneration = owner.GetRestoreBudget().M();
                            if (lastGeneration != null)
                            {
                                marker = lastGeneration.g();
                            }
                        }
                    }

                    aAz checkResult = aaB.A(container, ((BackupEngine)owner).GetErrorCollector(), new string[] { marker }, (ICancelable)owner.cancelState);
                    Logger.A(checkResult.ToString());

                    if (checkResult.C().Any())
                    {
                        Logger.B((object)checkResult.C().Aggregate(StringTable.LookupString1109(),
                            (text, error) => text + error.GetLogMessage() + StringTable.GetString703(),
                            text => text.TrimEnd(' ', ',') + StringTable.ch()));

                        bool hasFatalErrors = checkResult.C().Any(error => error.IsFatalError);
                        owner.planStatus.ProgressLines.A<aIe>(ProgressLineIds.CwE, line =>
                        {
                            foreach (ConsistencyCheckError error in checkResult.C())
                            {
                                ((IProgressLine)line).CYS.Add(error.Code);
                            }
                            ((IProgressLine)line).A(100);
                            ((IProgressLine)line).CYr = LineFinished;
                            ((IProgressLine)line).A(hasFatalErrors ? LineFailed : LineWarning);
                            line.CWl = true;
                        });
                    }
                    else
                    {
                        owner.planStatus.ProgressLines.A<aIe>(ProgressLineIds.CwE, line =>
                        {
                            ((IProgressLine)line).A(100);
                            ((IProgressLine)line).CYr = LineFinished;
                            ((IProgressLine)line).A(LineSucceeded);
                            line.CWl = true;
                        });
                    }
                }
                catch (OperationCanceledException)
                {
                    throw;
                }
                catch (Exception ex)
                {
                    Logger.b((object)StringTable.LookupString1110(), ex);
                    if (ex is UnauthorizedAccessException)
                    {
                        ex = new aMY(ex);
                    }
                    BaseError checkError = ((BackupEngine)owner).GetErrorCreator().CreateError(ex, plan);
                    owner.planStatus.ProgressLines.A<aIe>(ProgressLineIds.CwE, line =>
                    {
                        ((IProgressLine)line).CYS.Add(checkError.Code);
                        ((IProgressLine)line).A(100);
                        ((IProgressLine)line).CYr = LineFinished;
                        ((IProgressLine)line).A(LineFailed);
                        line.CWl = true;
                    });
                    ((BackupEngine)owner).GetErrorCollector().AddError(checkError);
                }
            }
        }

        protected internal void PrepareGeneration(bool reset = false)
        {
            // The container is loaded by the plan and stored through WithArchiveHandle. Without
            // reset, the generation and the true-full flag are taken from the container's M()
            // generation; a null container leaves both unchanged.
            currentArchive = owner.WithArchiveHandle(owner.GetInstanceMutex().A(((BackupPlanRunner<ErrorReporter>)owner).GetRestoreBudget())).GetRestoreBudget();
            if (!reset)
            {
                if (currentArchive != null)
                {
                    owner.SetGeneration(currentArchive.M());
                    if (owner.GetPendingBytes() != null)
                    {
                        owner.SetLicenseBypassed(owner.GetPendingBytes().p());
                    }
                }
            }
            else
            {
                // A reset clears both the generation and the previous restore point, so later code
                // treats the run as having no chain.
                owner.WithGeneration(null).WithRestorePoint(null);
            }
        }

        protected internal ArchiveContext FindBaseRestorePoint(DateTime startTime, int sequence, out int restoredCount)
        {
            ArchiveContext restorePoint = null;
            restoredCount = 0;
            // The previous restore point is reused only when its B() is true, and restoredCount is
            // then its K() count; otherwise null and 0 are returned.
            if (owner.GetHandlers() != null && owner.GetHandlers().B())
            {
                restorePoint = owner.GetHandlers();
                restoredCount = owner.GetHandlers().K().Count;
            }
            return restorePoint;
        }

        protected void ApplyArchiveMetadata()
        {
            if (currentArchive == null)
            {
                return;
            }
            currentArchive.A(owner.planStatus);
        }

        protected void SaveArchiveBlocks(EncryptionSettings encryption, CompressionAlgorithm compression, byte[] parametersHash)
        {
            ApplyArchiveMetadata();
            // Synthetic runs create the generation with GenerationTypes 1 and ArchiveBrokenTypes
            // 3; the other phases use defaults.
            owner.WithGeneration(currentArchive.A(encryption, compression, parametersHash, owner.planStatus.ReasonFullArchivingMode,
                IsSynthetic() ? (GenerationTypes)1 : default(GenerationTypes),
                IsSynthetic() ? (ArchiveBrokenTypes)3 : default(ArchiveBrokenTypes)));
        }

        protected ArchiveContext CreateRestorePoint(DateTime startTime, int sequence)
        {
            ApplyArchiveMetadata();
            BackupSessionInfo sessionInfo = ((LogContext)owner.Catalog).A(owner.Plan().ID);
            bool notIncremental = IsNotIncremental(owner.SendPlanStarted());
            // File totals are carried over only for the Incremental phase with a previous restore
            // point; other runs start at 0 files and 0 bytes.
            bool continuesChain = !notIncremental && owner.GetHandlers() != null;
            int totalFilesCount = continuesChain ? owner.GetHandlers().a().TotalFilesCount : 0;
            long totalFilesSize = continuesChain ? owner.GetHandlers().a().TotalFilesSize : 0L;
            // The new restore point is stored as the engine's current one, not its previous one,
            // and then returned.
            owner.WithPreviousRestorePoint(owner.GetPendingBytes().A(startTime, sequence, notIncremental,
                sessionInfo == null ? (int?)null : sessionInfo.A(), totalFilesCount, totalFilesSize));
            return owner.GetBackupSettings2();
        }
    }

    private class RetryPolicy : IRetryHandler
    {
        private int retriesLeft;

        public RetryPolicy(int retries)
        {
            retriesLeft = retries;
        }

        /// <summary>
        /// Non-retriable errors are refused without using up a retry. A budget of 3 accepts three
        /// retriable failures and refuses the fourth.
        /// </summary>
        public bool ShouldRetry(Exception ex)
        {
            if (retriesLeft <= 0)
            {
                return false;
            }
            if (!ArchiveErrorContext.B(ex))
            {
                return false;
            }
            retriesLeft--;
            return true;
        }
    }

    /// <summary>
    /// ChangeTocSubscription acts only on these two values; any other value does nothing.
    /// </summary>
    [System.Reflection.Obfuscation]
    private enum TocAndPartEvents
    {
        Subscribe = 0,
        Unsubscribe = 1,
    }
}
