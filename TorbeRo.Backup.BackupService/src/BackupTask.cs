/*
 * Runs one file backup plan and reports on it. The constructor stores the plan and marks the
 * status as Searching. RunPhase creates the reporter and the engine returned by the abstract
 * CreateEngine, attaches their events to the progress-line and status handlers here, runs the
 * engine over the plan's items, and closes the session in finally blocks. WriteArchiveBlocks
 * builds retention settings and feeds deletion items from a lazy iterator into a DataWriter,
 * pausing while the writer's value is high; the same iterator fills daysLeftToDelete and
 * retentionEntries. BeforeNotify uploads a detailed report and keeps its URL, and the three
 * notification methods read the status counters, those fields and the URL.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using App.Strings;
using TorbeRo.Backup.Engine;
using TorbeRo.Backup.Engine.BackupBrowser.ProgressLines;
using TorbeRo.Backup.Engine.Status;
using TorbeRo.Backup.Engine.Status.Error;
using TorbeRo.Backup.Engine.Status.Error.FileBackup;
using TorbeRo.Backup.Engine.Utils;
using TorbeRo.Base.StreamImpl;
using TorbeRo.Client.Archiving.JsonSyntax;
using TorbeRo.Client.Options;

#pragma warning disable 67, 169, 108, 114

/// <summary>
/// Subclasses must supply CreateEngine and may override CreateItemTransfer and OnBackupFailed.
/// Several members hide base members with `new`, so unqualified calls and calls through a cast to a
/// base type reach different objects.
/// </summary>
internal abstract class BackupTask : ErrorAwareBackupTask
{
    #region Private fields

    /// <summary>
    /// URL returned by ReportWriter.UploadDetailedReport in BeforeNotify; it stays empty until then
    /// and is copied into all three notification kinds.
    /// </summary>
    private string detailedReportUrl = string.Empty;

    /// <summary>
    /// Set by EnumerateDeleteItems: int.MaxValue when the destination does not support deletion,
    /// otherwise transfer.D() once enumeration completes. It remains 0 if enumeration never ran or
    /// stopped early.
    /// </summary>
    private int daysLeftToDelete;

    /// <summary>
    /// Filled alongside daysLeftToDelete and null until then; empty for destinations without delete
    /// support. Its count and its smallest per-entry value feed DelayPurgeFiles and
    /// DaysLeftToPurge.
    /// </summary>
    private List<RetentionEntry> retentionEntries;

    /// <summary>
    /// Local folder paths already sent to OnDemandUploadFolderAutoCreate. OnDemandUploadCompleted
    /// creates the list on first use, and CreateFolderPathInDestination, which is only called from
    /// there, relies on that.
    /// </summary>
    private List<string> createdFolders;

    /// <summary>
    /// Engine from CreateEngine in RunPhase, read through GetRestoreBudget and set through
    /// ToWebActionInfo(BackupHistory); Interrupt and ResolveErrors check it for null.
    /// </summary>
    private BackupHistory backupHistory;

    /// <summary>
    /// Plan given to the constructor and read through GetPendingBytes.
    /// </summary>
    private TorbeRo.Backup.Engine.Plan.Plan plan;

    #endregion

    #region Constructors

    /// <summary>
    /// Leaves plan null; methods here that read GetPendingBytes() expect a plan.
    /// </summary>
    protected BackupTask()
    {
    }

    /// <summary>
    /// The plan is cast to BaseBackupPlan for the base constructor and then stored. SearchFinished
    /// is cleared and the status saved as Searching; RunPhase sets SearchFinished to true once the
    /// engine's run returns.
    /// </summary>
    protected BackupTask(TorbeRo.Backup.Engine.Plan.Plan plan)
        : base((TorbeRo.Backup.Engine.Plan.BaseBackupPlan)plan)
    {
        SetPlan(plan);
        GetPlanStatus().SearchFinished = false;
        ((CopyStatus)GetPlanStatus()).Save(ExecutionStatus.Searching);
    }

    #endregion

    #region Properties

    /// <summary>
    /// Hides the base member of the same name. Unqualified calls get backupHistory, while casts of
    /// this to a base type reach the hidden member.
    /// </summary>
    protected new BackupHistory GetRestoreBudget()
    {
        return backupHistory;
    }

    /// <summary>
    /// Setter for backupHistory; calls with other argument types resolve to inherited overloads.
    /// </summary>
    protected new void ToWebActionInfo(BackupHistory value)
    {
        backupHistory = value;
    }

    /// <summary>
    /// Returns the stored plan. ((BackupPlanRunner&lt;ErrorReporter&gt;)this).GetPendingBytes()
    /// reaches the hidden base member instead, which this class casts to ArchiveErrorContext or si.
    /// </summary>
    protected new TorbeRo.Backup.Engine.Plan.Plan GetPendingBytes()
    {
        return plan;
    }

    private void SetPlan(TorbeRo.Backup.Engine.Plan.Plan value)
    {
        plan = value;
    }

    /// <summary>
    /// Follows the plan's SkipInUseFiles flag. ResolveErrors uses it to decide whether locked-file
    /// errors are folded into the skip-file entry.
    /// </summary>
    protected override bool Resume()
    {
        return GetPendingBytes().SkipInUseFiles;
    }

    protected override bool IsCloudAccount()
    {
        return true;
    }

    #endregion

    #region Methods

    /// <summary>
    /// Supplied by subclasses and receives RunPhase's isReadonly flag unchanged. RunPhase stores
    /// the result and at once calls methods on it, so a null result makes RunPhase throw there.
    /// </summary>
    protected abstract BackupHistory CreateEngine(bool isReadonly);

    protected override void ConfigureAndSubscribe()
    {
        // Base configuration runs first. The plan's encryption password is passed to
        // EncryptionSession.A only when UseFileNameEncryption is set.
        base.ConfigureAndSubscribe();

        if (GetPendingBytes().UseFileNameEncryption)
        {
            EncryptionSession.A(((TorbeRo.Backup.Engine.Plan.BasePlan)GetPendingBytes()).EncryptionPassword);
        }
    }

    protected override void ConfigureBackupOperator()
    {
        base.ConfigureBackupOperator();

        // Stays false unless the plan asks for the backup operator and the out call below sets it.
        // Both option singletons are written at the end either way, so with UseBackupOperator off
        // they are turned off too.
        var hasBackupPrivilage = false;

        if (GetPendingBytes().UseBackupOperator)
        {
            // Collects the string-table text appended before each driver command; it is logged
            // only when the out call reports true.
            var sb = new System.Text.StringBuilder();
            try
            {
                sb.Append(StringTable.ac());
                EldosDriverApi.A((DriverCommand)16);
                sb.Append(StringTable.aD());
                EldosDriverApi.A((DriverCommand)17);

                // Only this out overload writes hasBackupPrivilage.
                EldosDriverApi.A((DriverCommand)16, out hasBackupPrivilage);
                if (hasBackupPrivilage)
                {
                    Logger.a(StringTable.ad(), (object)sb);
                }
            }
            catch (Exception)
            {
                // Exceptions from the driver calls or the logging are logged and swallowed, and
                // the method goes on with whatever hasBackupPrivilage holds at that point.
                Logger.b(StringTable.aE(), new object[0]);
            }
        }

        PhysicalFileOptions.Instance.UseBackupSemantics = hasBackupPrivilage;
        GlobalOptions.Instance.GeneralOptions.UseBackupOperator = hasBackupPrivilage;
    }

    protected override void LogConnectionDetails()
    {
        base.LogConnectionDetails();
        // Adds the plan's UseCompression flag after the base connection details.
        Logger.a(StringTable.ae(), (object)((TorbeRo.Backup.Engine.Plan.BaseBackupPlan)GetPendingBytes()).UseCompression);
    }

    protected override void LogProgressLines()
    {
        // Best-effort logging: any exception from the base lines, the counters or the reporter is
        // logged and not passed to the caller.
        try
        {
            base.LogProgressLines();

            // Logs scanned count and size, uploaded count and size, deleted count and failed
            // count, with each size passed through SizeFormatter.A.
            Logger.a(StringTable.aF(),
                new object[]
                {
                    GetPlanStatus().TotalScannedFileCount, SizeFormatter.A(GetPlanStatus().TotalScannedFileSize),
                    GetPlanStatus().TotalUploadedFileCount, SizeFormatter.A(GetPlanStatus().TotalUploadedFileSize), GetPlanStatus().TotalDeletedFileCount,
                    GetPlanStatus().TotalFailedFileCount
                });

            // The reporter line is written only when the base member returns an object. H() is
            // logged raw, and I() both raw and formatted.
            if (((BackupPlanRunner<ErrorReporter>)this).GetPendingBytes() != null)
            {
                Logger.a(StringTable.kv(), new object[]
                {
                    ((ArchiveErrorContext)((BackupPlanRunner<ErrorReporter>)this).GetPendingBytes()).H(),
                    ((ArchiveErrorContext)((BackupPlanRunner<ErrorReporter>)this).GetPendingBytes()).I(),
                    SizeFormatter.A(((ArchiveErrorContext)((BackupPlanRunner<ErrorReporter>)this).GetPendingBytes()).I())
                });
            }
        }
        catch (Exception ex)
        {
            Logger.b((object)StringTable.aG(), ex);
        }
    }

    /// <summary>
    /// Local paths whose cloud copies are enumerated when SavePlanInCloud is set: the PlanCleaner.A
    /// result for the current plan and the engine and UI settings files.
    /// </summary>
    private IEnumerable<string> GetPlanFiles()
    {
        return new List<string>()
        {
            PlanCleaner.A(Plan()), EngineSettings.FileName,
            EngineSettings.UISettings,
        };
    }

    /// <summary>
    /// Lazy iterator: nothing runs until QueueItemsForDeletion enumerates it. The two retention
    /// fields are written only in the unsupported-delete branch or after the last item. If
    /// enumeration ends through IsInterrupted, a null transfer or an exception, they keep their
    /// earlier values.
    /// </summary>
    private IEnumerable<DeleteItem> EnumerateDeleteItems(BackupJob2 actualRead, BackupRequest writer)
    {
        // Destinations without delete support yield nothing. The int.MaxValue and empty list set
        // here reach the notifications as DaysLeftToDelete, and the purge block is skipped.
        if (!((BackupSession)actualRead).a().IsSupportDelete)
        {
            daysLeftToDelete = int.MaxValue;
            retentionEntries = new List<RetentionEntry>();
            yield break;
        }

        // Derived classes can supply another transfer; a null one ends the enumeration without
        // touching the retention fields.
        var transfer = CreateItemTransfer(writer, actualRead);
        if (transfer == null)
        {
            yield break;
        }

        // Gives the transfer the shared cancelState and routes each transfer step to
        // OnTransferStep.
        transfer.A((ICancelable)cancelState);
        transfer.CGA += OnTransferStep;

        foreach (var fileSystemInfo in transfer.E())
        {
            // Checked before each yield so that an interrupt stops the feed between items; the
            // consumer also calls ThrowIfInterrupted for each item.
            if (IsInterrupted())
            {
                yield break;
            }

            yield return fileSystemInfo;
        }

        // Plan files kept under the history configuration folder are enumerated through the same
        // transfer, after the regular items.
        if (((TorbeRo.Backup.Engine.Plan.BasePlan)GetPendingBytes()).SavePlanInCloud)
        {
            foreach (var planFilePath in GetPlanFiles())
            {
                ToWebActionInfo(StringTable.Bh());

                // The folder name comes from a string-table format with ConfigurationFolderName
                // and PathHelper.c of the local path. A null lookup result is skipped, not treated
                // as an error.
                var historyPathFolderName = string.Format(StringTable.BI(), TorbeRo.Backup.Engine.PlanHistory.HistoryPathHelper.ConfigurationFolderName, PathHelper.c(planFilePath));
                var planFile = ((BackupSession)actualRead).b().B(historyPathFolderName);
                if (planFile == null)
                {
                    continue;
                }

                foreach (var file in transfer.A(planFile))
                {
                    yield return file;
                }
            }
        }

        // Reached only when all items and plan files were enumerated without interruption.
        daysLeftToDelete = transfer.D();
        retentionEntries = transfer.c();
    }

    /// <summary>
    /// Default transfer. It receives the base GetInstanceMutex() value through the BackupEngine
    /// cast, not the failed-file count from this class's hiding GetInstanceMutex().
    /// </summary>
    protected virtual BackupItemResult CreateItemTransfer(BackupRequest writer, BackupJob2 actualRead)
    {
        return new afw(writer, actualRead, ((BackupEngine)this).GetInstanceMutex());
    }

    /// <summary>
    /// Serialized on stopLock and skipped once isStopped is set. After base.Interrupt, the engine
    /// and planHost each get l() in their own try block, so a failure on the engine still lets
    /// planHost be handled. Both failures are logged, not thrown.
    /// </summary>
    internal override void Interrupt(TorbeRo.Backup.BackupService.EngineInterruptedReason engineInterruptedReason)
    {
        lock (stopLock)
        {
            if (isStopped)
            {
                return;
            }

            base.Interrupt(engineInterruptedReason);

            if (GetRestoreBudget() != null)
            {
                try
                {
                    GetRestoreBudget().l();
                    Logger.B((object)StringTable.ag());
                }
                catch (Exception ex)
                {
                    Logger.b((object)StringTable.aH(), ex);
                }
            }

            if (planHost != null)
            {
                try
                {
                    planHost.l();
                    Logger.B((object)StringTable.ah());
                }
                catch (Exception ex)
                {
                    Logger.b((object)StringTable.aI(), ex);
                }
            }
        }
    }

    protected override void ResolveErrors()
    {
        // Copies the engine's current errors into a local list so entries can be replaced before
        // they reach the collector. With no engine the list stays empty and only
        // base.ResolveErrors runs.
        var errors = new List<BaseError>();
        if (GetRestoreBudget() != null)
        {
            foreach (BaseError error in GetRestoreBudget().i().GetListCurrentErrors())
            {
                errors.Add(error);
            }

            // When H() is true, a size-limit error is built and added to the collector directly,
            // ahead of the copied errors; a null result adds nothing.
            if (GetRestoreBudget().H())
            {
                var diff = CreateSizeLimitError(false, Plan2.GetActualConnection(), localSpaceLimited, ((BackupEngine)this).GetPendingBytes());
                if (diff != null)
                {
                    GetErrorCollector().AddError(diff);
                }
            }
        }

        for (int i = 0; i < errors.Count; i++)
        {
            // Each locked-file error gets the current Windows account name. With SkipInUseFiles
            // on, the first one is replaced by the SkipFileInformation instance as long as no
            // entry already has its Code; later ones stay. CountLockedFiles ends with the Count of
            // the last one processed. Example: counts 3 then 5 give one replaced entry, one kept
            // entry and CountLockedFiles 5.
            var locked = errors[i] as FileUseAnotherProcessError;
            if (locked != null)
            {
                locked.UserName = System.Security.Principal.WindowsIdentity.GetCurrent().Name;
                if (Resume())
                {
                    var skipFileError = SkipFileInformation.GetInstance();
                    if (errors.All((current) => current.Code != ((BaseError)skipFileError).Code))
                    {
                        errors[i] = skipFileError;
                    }
                    skipFileError.CountLockedFiles = ((BaseError)locked).Count;
                }
            }
        }

        // Adds the errors in list order, then lets the base class process what was collected.
        errors.ForEach((error) => GetErrorCollector().AddError(error));

        base.ResolveErrors();
    }

    /// <summary>
    /// Real-time plans are rescheduled at the current UTC time plus
    /// InstantBackupNotificationInterval; other plans use the base schedule.
    /// </summary>
    protected override DateTime GetNextRunTime2()
    {
        return IsRealTimePlan()
            ? DateTime.UtcNow.Add(EngineSettings.Instance.InstantBackupNotificationInterval)
            : base.GetNextRunTime2();
    }

    /// <summary>
    /// Returns the base reporter cast to si, the type RunPhase creates. A null reporter casts to
    /// null, which Dispose checks.
    /// </summary>
    public new si GetBackupSettings2()
    {
        return (si)((BackupPlanRunner<ErrorReporter>)this).GetPendingBytes();
    }

    /// <summary>
    /// Order matters: reporter first, then base phase and database session, then engine creation
    /// and subscriptions, then the run. The inner finally closes the session whether or not the run
    /// failed, and the outer finally detaches the two handlers attached to the reporter's d()
    /// object.
    /// </summary>
    protected override void RunPhase(bool isReadonly, IRetryHandler cancelable)
    {
        // The status is reset to Searching unless CloudTypeMatcher.A returns true for the current
        // Mode with the listed values, which are kept as the numeric casts shown.
        if (!CloudTypeMatcher.A((object)((CopyStatus)GetPlanStatus()).Mode, new object[]
        {
                (ExecutionStatus)2,
                (ExecutionStatus)8,
                (ExecutionStatus)4,
                (ExecutionStatus)5,
                (ExecutionStatus)10,
                (ExecutionStatus)9,
                (ExecutionStatus)29,
                (ExecutionStatus)30,
        }))
        {
            ((CopyStatus)GetPlanStatus()).Save(ExecutionStatus.Searching);
        }

        // OnAfterStart runs only when FeatureFlags.aC() is true, before the reporter is created.
        if (FeatureFlags.aC())
        {
            OnAfterStart();
        }

        // A new si reporter is built from the plan, status and error tracker and stored through
        // the inherited ErrorReporter overload. The next lines give it the negated SkipInUseFiles
        // flag and OnOperationStatus, and attach OnPurgeProgress and VS_LockChanged to its d()
        // object.
        ToWebActionInfo((ErrorReporter)new si(GetPendingBytes(), GetPlanStatus(), GetErrorTracker()));
        ((ArchiveErrorContext)((BackupPlanRunner<ErrorReporter>)this).GetPendingBytes()).a(!GetPendingBytes().SkipInUseFiles);
        ((ArchiveErrorContext)((BackupPlanRunner<ErrorReporter>)this).GetPendingBytes()).A(new WM(OnOperationStatus));
        ((ArchiveErrorContext)GetBackupSettings2()).d().A(new EventHandler<StatusEventArgs>(OnPurgeProgress));
        ((ArchiveErrorContext)GetBackupSettings2()).d().B(new EventHandler<StatusEventArgs>(VS_LockChanged));

        try
        {
            base.CreatePhase(isReadonly, cancelable, null);
            try
            {
                base.GetInstanceMutex().D().CreateBlindTrustSession(base.GetPendingBytes().a(), false);

                // The first argument is true only for non-simple plans; WriteArchiveBlocks calls
                // the same method with true regardless of mode.
                Connection2.SetBackupOptions(!GetPendingBytes().IsSimple, (TorbeRo.Backup.Engine.Plan.IBackupFileSettings)GetPendingBytes());

                // The engine is created only here. RemainingSpace, the purge-finished handler and
                // the warning handler are attached before the run; ransomware recording is
                // attached only when the plan enables detection.
                this.ToWebActionInfo(CreateEngine(isReadonly));
                GetRestoreBudget().b(RemainingSpace);
                GetRestoreBudget().A(new EventHandler<EventArgs<BackupOperation>>(VS_PurgeFinished));
                GetRestoreBudget().A(new EventHandler<aGe>(OnWarning));

                if (((TorbeRo.Backup.Engine.Plan.BaseBackupPlan)GetPendingBytes()).UseRansomwareDetection)
                {
                    GetRestoreBudget().A(new EventHandler<RansomwareEventArgs>(RecordRansomware));
                }

                CloudTypeMatcher.A((ICancelable)cancelState);
                ProgressLines2.ProgressLines.A((IProgressLine)new aIY(ProgressLineKeys.Cxa));
                ((BackupPlanRunner<ErrorReporter>)this).GetPendingBytes().A(new EventHandler(OnOperationStarted));

                // Writer start, stop and progress handlers are attached only when the engine is an
                // ArchiveWriter.
                var archiveWriter = GetRestoreBudget() as ArchiveWriter;
                if (archiveWriter != null)
                {
                    archiveWriter.A(new EventHandler<System.EventArgs>(OnWriterStarted));
                    archiveWriter.B(new EventHandler<System.EventArgs>(OnWriterStopped));
                    archiveWriter.A(new EventHandler<Bwt>(OnWriterProgress));
                }

                // Runs the engine over the plan's items and exclusions under the plan ID.
                // SearchFinished is set only after this call returns, which lets the catch block
                // tell failures in this call apart from later ones.
                GetRestoreBudget().A(GetPendingBytes().Items, GetPendingBytes().ExcludedItems, ((TorbeRo.Backup.Engine.Plan.BasePlan)GetPendingBytes()).ID);

                GetPlanStatus().SearchFinished = true;
                // On the normal path OnBackupFailed gets the engine's K() result. The catch calls
                // it only while SearchFinished is still false, so one run does not reach it twice.
                OnBackupFailed(GetRestoreBudget().K());

                ((ArchiveErrorContext)((BackupPlanRunner<ErrorReporter>)this).GetPendingBytes()).fp();

                CloudTypeMatcher.A((ICancelable)cancelState);
                // Both progress lines are finalized only on the normal path; after an exception
                // they keep their last values.
                ProgressLines2.ProgressLines.A<aIY>(ProgressLineIds.CwJ, (line) =>
                {
                    ((IProgressLine)line).A((ProgressLineStatus)5);
                    ((IProgressLine)line).CYr = (ProgressLineType)2;
                    ((IProgressLine)line).A(100);
                });
                ProgressLines2.ProgressLines.A<aIX>(ProgressLineIds.Cwj, (line) =>
                {
                    ((IProgressLine)line).CYr = (ProgressLineType)2;
                });
                Logger.a((object)StringTable.ai());
                ((ArchiveErrorContext)((BackupPlanRunner<ErrorReporter>)this).GetPendingBytes()).o();

                CloudTypeMatcher.A((ICancelable)cancelState);
                CloudTypeMatcher.A(1000, (ICancelable)cancelState);
                // An exception held by the reporter's B() is thrown inside the try, so it takes
                // the same catch path as a run failure. SearchFinished is already true by then, so
                // OnBackupFailed is not called again.
                if (((ArchiveErrorContext)((BackupPlanRunner<ErrorReporter>)this).GetPendingBytes()).B() != null)
                {
                    throw ((ArchiveErrorContext)((BackupPlanRunner<ErrorReporter>)this).GetPendingBytes()).B();
                }
            }
            catch (Exception ex)
            {
                // Covers failures before SearchFinished was set; nothing is reported if the engine
                // was never created.
                if (GetRestoreBudget() != null && !GetPlanStatus().SearchFinished)
                {
                    OnBackupFailed(ex);
                }

                // UnauthorizedAccessException is wrapped in aMY. Any other exception is rethrown
                // unchanged, and the bare throw keeps its stack trace.
                if (ex is UnauthorizedAccessException)
                {
                    throw new aMY(ex);
                }
                throw;
            }
            finally
            {
                // Runs on success and failure alike: the session opened above is closed and the
                // stored generation cleared, before the outer finally detaches the reporter
                // handlers.
                base.GetInstanceMutex().D().CloseSessions(new TorbeRo.Backup.Engine.DBUtils.Archive.DBGeneration[] { base.GetPendingBytes().a() });
                ((ArchiveBackupEngine)this).ToWebActionInfo((TorbeRo.Backup.Engine.DBUtils.Archive.DBGeneration)null);
            }

            // Reached only when the run succeeded; the status description is then cleared.
            Logger.a((object)StringTable.aK());
            ((CopyStatus)GetPlanStatus()).Description = string.Empty;
        }
        finally
        {
            ((ArchiveErrorContext)GetBackupSettings2()).d().a(new EventHandler<StatusEventArgs>(OnPurgeProgress));
            ((ArchiveErrorContext)GetBackupSettings2()).d().b(new EventHandler<StatusEventArgs>(VS_LockChanged));
        }
    }

    /// <summary>
    /// A synthetic full here only clears the base TOCMetadata.
    /// </summary>
    protected override void StartSyntheticFull()
    {
        ((ArchiveBackupEngine)this).ToWebActionInfo((TOCMetadata)null);
    }

    /// <summary>
    /// Raised through the reporter's d() object. Marks the Cwf line added by OnPurgeProgress as
    /// finished at 100, takes the text from currentSource.A() into Description and returns the
    /// status to Searching.
    /// </summary>
    private void VS_LockChanged(object sender, StatusEventArgs currentSource)
    {
        ProgressLines2.ProgressLines.A<aIv>(ProgressLineIds.Cwf,
            (line) =>
            {
                ((IProgressLine)line).A(100);
                ((IProgressLine)line).CYr = (ProgressLineType)2;
                ((IProgressLine)line).A((ProgressLineStatus)5);
            });
        ((CopyStatus)GetPlanStatus()).Description = currentSource.A();
        ((CopyStatus)GetPlanStatus()).Save(ExecutionStatus.Searching);
    }

    /// <summary>
    /// Adds the Cwf progress line and saves the status with the numeric value 13, carrying the
    /// event text into Description.
    /// </summary>
    private void OnPurgeProgress(object obj, StatusEventArgs currentSource)
    {
        ProgressLines2.ProgressLines.A((IProgressLine)new aIv(ProgressLineIds.Cwf, ProgressLineFormat.CXE, ProgressLineKeys.CxA));
        ((CopyStatus)GetPlanStatus()).Description = currentSource.A();
        ((CopyStatus)GetPlanStatus()).Save((ExecutionStatus)13);
    }

    /// <summary>
    /// Engine warnings carry an aGe that is handled the same way as a folder auto-create request.
    /// </summary>
    private void OnWarning(object sender, aGe e)
    {
        OnDemandUploadFolderAutoCreate(e);
    }

    /// <summary>
    /// Empty hook called by RunPhase with the run's result or failure; subclasses override it.
    /// </summary>
    protected virtual void OnBackupFailed(Exception ex)
    {
    }

    /// <summary>
    /// Base disposal runs first. The reporter's d() object then gets d() only when both exist, so
    /// disposing without a reporter does nothing extra.
    /// </summary>
    public override void Dispose()
    {
        base.Dispose();
        if (GetBackupSettings2() != null && ((ArchiveErrorContext)GetBackupSettings2()).d() != null)
        {
            ((ArchiveErrorContext)GetBackupSettings2()).d().d();
        }
    }

    /// <summary>
    /// Hands the engine to the inherited overload that takes it. Called after each non-fatal status
    /// update and after each finished purge.
    /// </summary>
    private void OperationWarnings()
    {
        ((BackupPlanRunner<ErrorReporter>)this).ToWebActionInfo(GetRestoreBudget());
    }

    /// <summary>
    /// A true e.a() leads to status value 8, l() on the engine and InterruptReason FatalError;
    /// otherwise warnings are refreshed.
    /// </summary>
    private void OnOperationStatus(object sender, StatusEventArgs2 e)
    {
        if (e.a())
        {
            ((CopyStatus)GetPlanStatus()).Save((ExecutionStatus)8);
            GetRestoreBudget().l();
            InterruptReason = TorbeRo.Backup.BackupService.EngineInterruptedReason.FatalError;
        }
        else
        {
            OperationWarnings();
        }
    }

    /// <summary>
    /// Builds retention settings from the plan's retention policy, items, exclusions, excluded
    /// folders and filter, and feeds deletion items into deleter. Hybrid plans throw
    /// NotSupportedException only after queueing, so their items are already queued.
    /// FilesToDeleteCount is set only when nothing throws.
    /// </summary>
    protected override void WriteArchiveBlocks(DataWriter deleter)
    {
        Connection2.SetBackupOptions(true, (TorbeRo.Backup.Engine.Plan.IBackupFileSettings)GetPendingBytes());
        var retention = new YX(((TorbeRo.Backup.Engine.Plan.BaseBackupPlan)GetPendingBytes()).GetRetentionPolicy(), true)
        {
            bmO = GetPendingBytes().Items,
            bmo = GetPendingBytes().ExcludedItems
        };
        retention.A(GetPendingBytes().ExcludeFodlerList);
        retention.A(GetPendingBytes().BackupFilter);
        this.retentionSettings = retention;

        // The as-cast passes null when the YX object is not a BackupRequest.
        QueueItemsForDeletion(deleter, BackupJob, (object)retentionSettings as BackupRequest);

        if (Plan().IsHybrid())
        {
            throw new NotSupportedException();
        }

        GetPlanStatus().FilesToDeleteCount = deleter.C();
    }

    /// <summary>
    /// Consumes the lazy iterator, so the retention fields are set only when this loop finishes.
    /// ThrowIfInterrupted on each item turns an interrupt into an exception here.
    /// </summary>
    private void QueueItemsForDeletion(DataWriter deleter, BackupJob2 actualRead, BackupRequest writer)
    {
        foreach (var file in EnumerateDeleteItems(actualRead, writer))
        {
            ThrowIfInterrupted();

            // Two thresholds: once deleter.c() reaches UploadQueueMaximumItemsIn, the loop sleeps
            // in one-second steps until it is below UploadQueueItemsOnContinue. Example: with 1000
            // and 800, a reading of 1000 waits until 799 or less, checking for interrupts after
            // each sleep.
            if (deleter.c() >= EngineSettings.Instance.UploadQueueMaximumItemsIn)
            {
                while (deleter.c() >= EngineSettings.Instance.UploadQueueItemsOnContinue)
                {
                    if (Logger.A())
                    {
                        Logger.A(StringTable.ak(), (object)deleter.c());
                    }

                    Thread.Sleep(1000);

                    ThrowIfInterrupted();

                    ToWebActionInfo(StringTable.aL());
                }
            }

            // Passed on only when the base GetInstanceMutex() returns null and the item's B()
            // reports IsSupportMultiDelete.
            if (((BackupPlanRunner<ErrorReporter>)this).GetInstanceMutex() == null && ((BackupOperation)file).B().IsSupportMultiDelete)
            {
                ToWebActionInfo(((BackupOperation)file).B());
            }
            QueueDelete(deleter, (BackupOperation)file);
            ToWebActionInfo(StringTable.al());
        }
        // One more QueueDelete with null follows the last item, also when nothing was enumerated.
        QueueDelete(deleter, (BackupOperation)null);
        ToWebActionInfo(StringTable.al());
    }

    /// <summary>
    /// Forwards the finished operation to the reporter and refreshes warnings; exceptions propagate
    /// unchanged.
    /// </summary>
    private void VS_PurgeFinished(object sender, EventArgs<BackupOperation> params1)
    {
        try
        {
            ((ArchiveErrorContext)((BackupPlanRunner<ErrorReporter>)this).GetPendingBytes()).kE(params1.Params);
            OperationWarnings();
        }
        catch (Exception)
        {
            throw;
        }
    }

    /// <summary>
    /// Failed-file total for reports: the status count plus the collector's count when a collector
    /// exists. Example: TotalFailedFileCount 3 and GetFailedCount 2 give 5. Hides the base
    /// GetInstanceMutex, which this class reaches through base or a cast.
    /// </summary>
    protected new int GetInstanceMutex()
    {
        var retVal = GetPlanStatus().TotalFailedFileCount;

        if (GetErrorCollector() != null)
        {
            retVal += GetErrorCollector().GetFailedCount();
        }

        return retVal;
    }

    /// <summary>
    /// File count for notifications, or -1 when there is no status.
    /// </summary>
    protected new int RaisePlanFlag()
    {
        if (GetPlanStatus() == null)
        {
            return -1;
        }

        return ((CopyStatus)GetPlanStatus()).FileCount;
    }

    /// <summary>
    /// The two lambdas let ReportWriter read the failed and file counts when it needs them rather
    /// than at construction. The URL is stored for the notification methods, which carry an empty
    /// one if they run first. The reporter's b() collection is then cleared and FatalException
    /// reset before the base runs.
    /// </summary>
    protected override void BeforeNotify()
    {
        var analizer = new ReportWriter(
                retentionEntries,
                cancelState,
                Plan() as TorbeRo.Backup.Engine.Plan.Plan,
                GetPlanStatus(),
                BackupJob,
                GetRunContext(),
                GetLastStatusTime(),
                ((BackupPlanRunner<ErrorReporter>)this).GetPendingBytes(),
                () => GetInstanceMutex(),
                () => RaisePlanFlag(),
                base.GetBackupSettings2()
            );

        detailedReportUrl = analizer.UploadDetailedReport();
        if (((BackupPlanRunner<ErrorReporter>)this).GetPendingBytes() != null)
        {
            ((ArchiveErrorContext)((BackupPlanRunner<ErrorReporter>)this).GetPendingBytes()).b().Clear();
        }
        FatalException = null;
        base.BeforeNotify();
    }

    /// <summary>
    /// Returns without sending when plan, status or Connection2 is missing.
    /// </summary>
    protected override void SendFinishedMbsNotification()
    {
        if (Plan() == null || GetPlanStatus() == null)
        {
            return;
        }
        if (Connection2 == null)
        {
            return;
        }
        // -1 unless differential upload is on and the connection supports it for the plan's mode:
        // simple plans need IsSupportSimpleDifferential and advanced plans
        // IsSupportAdvancedDifferential. Example: an advanced plan on a connection with only
        // simple support gives -1.
        long diffBytes = -1;
        if (GetPendingBytes().UseDifferentialUpload && ((GetPendingBytes().IsSimple && Connection2.IsSupportSimpleDifferential) || (!GetPendingBytes().IsSimple && Connection2.IsSupportAdvancedDifferential)))
        {
            diffBytes = GetPlanStatus().TotalUploadedFileSize;
        }

        int failedFiles = GetInstanceMutex();

        // The notification passes through both inherited ToWebActionInfo overloads before the file
        // counters are filled in.
        TorbeRo.Client.SG.MBS.BackupNotificationFiles notification = new TorbeRo.Client.SG.MBS.BackupNotificationFiles();
        ((BackupEngine)this).ToWebActionInfo((TorbeRo.Client.SG.MBS.BackupNotificationBase)notification);
        ((ArchiveBackupEngine)this).ToWebActionInfo((TorbeRo.Client.SG.MBS.BackupNotificationBase)notification);
        notification.FilesCopied = GetPlanStatus().TotalUploadedFileCount;
        notification.FilesFailed = failedFiles;
        notification.FilesScanned = GetPlanStatus().TotalScannedFileCount;
        notification.FilesToBackup = RaisePlanFlag();
        notification.DataCopied = GetPlanStatus().TotalUploadedFileSize;
        notification.DataToBackup = GetPlanStatus().TotalDataSize;
        notification.DataScanned = GetPlanStatus().TotalScannedFileSize;
        notification.DiffDataToBackup = diffBytes;
        notification.DetailedReportUrl = detailedReportUrl;
        ((TorbeRo.Client.SG.MBS.BackupNotificationBase)notification).DaysLeftToDelete = daysLeftToDelete;
        // Import information is left null here, while the email and SMTP paths pass importInfo.
        notification.ImportBackupPlanInfo = null;
        ((TorbeRo.Client.SG.MBS.BackupNotificationBase)notification).IsRealTime = IsRealTimePlan();

        // DaysLeftToPurge is the smallest entry.A value under ActualRetentionDelay, raised to at
        // least 1. Example: values 0 and 4 give 1; values 3 and 7 give 3. A null or empty list
        // leaves both purge fields at their defaults.
        if (retentionEntries != null && retentionEntries.Count > 0)
        {
            notification.DelayPurgeFiles = retentionEntries.Count;
            notification.DaysLeftToPurge = retentionEntries.Min((RetentionEntry entry) => entry.A(((TorbeRo.Backup.Engine.Plan.BaseBackupPlan)GetPendingBytes()).ActualRetentionDelay));
            if (notification.DaysLeftToPurge < 1)
                notification.DaysLeftToPurge = 1;
        }

        // Sent with cancelState. A false result is logged only when the notification is set to
        // reach the end user.
        bool isDone = TorbeRo.Backup.Engine.WebService.MBS.BackupNotification2Proxy.BackupFilesNotification(notification, (ICancelable)cancelState);

        if (!isDone && ((TorbeRo.Client.SG.MBS.BackupNotificationBase)notification).SendNotificationToEndUser)
        {
            Logger.b(StringTable.km(), new object[0]);
        }
    }

    /// <summary>
    /// Same counters as the MBS path, but with importInfo and the FileBackup object type, delivered
    /// through the notification field.
    /// </summary>
    protected override void SendEmailNotification()
    {
        if (Plan() == null || GetPlanStatus() == null)
        {
            return;
        }
        if (Connection2 == null)
        {
            return;
        }
        long diffBytes = -1;
        if (GetPendingBytes().UseDifferentialUpload && ((GetPendingBytes().IsSimple && Connection2.IsSupportSimpleDifferential) || (!GetPendingBytes().IsSimple && Connection2.IsSupportAdvancedDifferential)))
        {
            diffBytes = GetPlanStatus().TotalUploadedFileSize;
        }

        int failedFiles = GetInstanceMutex();

        TorbeRo.Backup.Engine.WebService.BackupNotificationFiles notification = new TorbeRo.Backup.Engine.WebService.BackupNotificationFiles();
        ((BackupEngine)this).ToWebActionInfo((TorbeRo.Backup.Engine.WebService.BackupNotificationBase)notification);
        notification.FilesCopied = GetPlanStatus().TotalUploadedFileCount;
        notification.FilesFailed = failedFiles;
        notification.FilesScanned = GetPlanStatus().TotalScannedFileCount;
        notification.FilesToBackup = RaisePlanFlag();
        notification.DataCopied = GetPlanStatus().TotalUploadedFileSize;
        notification.DataToBackup = GetPlanStatus().TotalDataSize;
        notification.DataScanned = GetPlanStatus().TotalScannedFileSize;
        notification.DiffDataToBackup = diffBytes;
        notification.DetailedReportUrl = detailedReportUrl;
        notification.DaysLeftToDelete = daysLeftToDelete;
        notification.ImportBackupPlanInfo = importInfo;

        ((TorbeRo.Backup.Engine.WebService.BackupNotificationBase)notification).BackupObjectType = TorbeRo.Backup.Engine.WebService.BackupObjectTypes.FileBackup;

        // Same minimum and floor of 1 as in the MBS path.
        if (retentionEntries != null && retentionEntries.Count > 0)
        {
            notification.DelayPurgeFiles = retentionEntries.Count;
            notification.DaysLeftToPurge = retentionEntries.Min((RetentionEntry entry) => entry.A(((TorbeRo.Backup.Engine.Plan.BaseBackupPlan)GetPendingBytes()).ActualRetentionDelay));
            if (notification.DaysLeftToPurge < 1)
                notification.DaysLeftToPurge = 1;
        }

        this.notification.BackupFilesNotification(notification);
    }

    /// <summary>
    /// Fills the same notification object, then passes its purge values and the counters to the
    /// report from BuildReport.
    /// </summary>
    protected override void SendSmtpNotification()
    {
        if (Plan() == null || GetPlanStatus() == null)
        {
            return;
        }
        if (Connection2 == null)
        {
            return;
        }
        long diffBytes = -1;
        if (GetPendingBytes().UseDifferentialUpload && ((GetPendingBytes().IsSimple && Connection2.IsSupportSimpleDifferential) || (!GetPendingBytes().IsSimple && Connection2.IsSupportAdvancedDifferential)))
        {
            diffBytes = GetPlanStatus().TotalUploadedFileSize;
        }

        int failedFiles = GetInstanceMutex();

        TorbeRo.Backup.Engine.WebService.BackupNotificationFiles notification = new TorbeRo.Backup.Engine.WebService.BackupNotificationFiles();
        ((BackupEngine)this).ToWebActionInfo((TorbeRo.Backup.Engine.WebService.BackupNotificationBase)notification);
        notification.FilesCopied = GetPlanStatus().TotalUploadedFileCount;
        notification.FilesFailed = failedFiles;
        notification.FilesScanned = GetPlanStatus().TotalScannedFileCount;
        notification.FilesToBackup = RaisePlanFlag();
        notification.DataCopied = GetPlanStatus().TotalUploadedFileSize;
        notification.DataToBackup = GetPlanStatus().TotalDataSize;
        notification.DataScanned = GetPlanStatus().TotalScannedFileSize;
        notification.DiffDataToBackup = diffBytes;
        notification.DetailedReportUrl = detailedReportUrl;
        notification.DaysLeftToDelete = daysLeftToDelete;
        notification.ImportBackupPlanInfo = importInfo;

        if (retentionEntries != null && retentionEntries.Count > 0)
        {
            notification.DelayPurgeFiles = retentionEntries.Count;
            notification.DaysLeftToPurge = retentionEntries.Min((RetentionEntry entry) => entry.A(((TorbeRo.Backup.Engine.Plan.BaseBackupPlan)GetPendingBytes()).ActualRetentionDelay));
            if (notification.DaysLeftToPurge < 1)
                notification.DaysLeftToPurge = 1;
        }

        // When importInfo is null the import values are false and empty strings; otherwise their
        // ToString forms are used, and IsAWSUsed sets the completion flag.
        bool importJobComplete = false;
        string importBackupPlanStatus = string.Empty;
        string importJobId = string.Empty;
        string importJobCreationDate = string.Empty;
        string importDeviceLocationStatus = string.Empty;
        string importJobProgressStatus = string.Empty;
        if (importInfo != null)
        {
            importJobComplete = importInfo.IsAWSUsed;
            importBackupPlanStatus = importInfo.ImportBackupPlanStatus.ToString();
            importJobId = importInfo.JobID;
            importJobCreationDate = importInfo.JobCreationDate.ToString();
            importDeviceLocationStatus = importInfo.ImportDeviceLocationStatus.ToString();
            importJobProgressStatus = importInfo.ImportJobProgressStatus.ToString();
        }

        // Values are positional: the fourth is TotalFileCount and the eighth is the literal -1.
        BackupNotificationBase2 proxy = BuildReport();
        proxy.A(notification.DelayPurgeFiles);
        proxy.a(notification.DaysLeftToPurge);
        proxy.A(GetPlanStatus().TotalUploadedFileCount, failedFiles,
                GetPlanStatus().TotalScannedFileCount, GetPlanStatus().TotalFileCount,
                GetPlanStatus().TotalUploadedFileSize, GetPlanStatus().TotalDataSize,
                GetPlanStatus().TotalScannedFileSize, -1, daysLeftToDelete,
                diffBytes, importJobComplete, false, importBackupPlanStatus,
                importJobId, importJobCreationDate, importDeviceLocationStatus,
                importJobProgressStatus, detailedReportUrl);
    }

    /// <summary>
    /// Event-log text built from the plan, connection, status, file count, failed total, days left
    /// to delete and task name.
    /// </summary>
    protected override string GetEventLogMessage()
    {
        return FileBackupReportBuilder.BuildReport(GetPendingBytes(), Connection2, GetPlanStatus(), RaisePlanFlag(), GetInstanceMutex(), daysLeftToDelete, Name());
    }

    protected override OperationErrorHandler GetAvailableRestore()
    {
        return base.GetAvailableRestore();
    }

    /// <summary>
    /// Requests each folder level between the file's base folder and its own folder once. firstPath
    /// is checked with case-sensitive Equals, while later checks ignore case.
    /// </summary>
    private void OnDemandUploadCompleted(FileEntry2 fileInfo)
    {
        if (createdFolders == null)
        {
            createdFolders = new List<string>();
        }

        var firstPath = fileInfo.A().RC().BK();
        if (createdFolders.Exists((current) => current.Equals(firstPath)))
        {
            return;
        }

        // A separator is appended when missing; the TrimEnd below removes all trailing separators,
        // so fullLocalPath ends without one.
        var folder = PathHelper.f(firstPath);
        if (!folder.EndsWith(PathHelper.Dbi.ToString()))
        {
            folder += PathHelper.Dbi;
        }

        var fileName = PathHelper.b(fileInfo.a());
        var rootInfo = new Tuple<string, string>(folder, PathHelper.f(fileName));

        {
            var fullLocalPath = rootInfo.Item1.TrimEnd(PathHelper.Dbi);
            var szRemoteName = rootInfo.Item2.TrimEnd(PathHelper.Dbi);

            // Replace removes every occurrence of fullLocalPath, not only a leading one, and the
            // rest is split into folder names. Example with separator S: fullLocalPath X and
            // firstPath XSaSb leave SaSb, which is trimmed to aSb and split into a and b.
            var relativePath = firstPath.Replace(fullLocalPath, null);
            string[] szRelFolderPath = null;

            if (!string.IsNullOrEmpty(relativePath))
            {
                relativePath = relativePath.TrimStart(PathHelper.Dbi);
                szRelFolderPath = relativePath.Split(PathHelper.Dbi);
            }
            int remotePathIndex = 0;
            string remotePath = string.Empty;

            // The base folder is requested first, and its result starts the flag that records
            // whether any folder was requested in this call.
            bool isZipFile = CreateFolderPathInDestination(fullLocalPath, szRemoteName);

            if (szRelFolderPath != null)
            {
                // Each step extends remotePath. In the example, remotePath becomes Sa, then SaSb,
                // requesting XSa and XSaSb with matching remote names, and remotePathIndex ends at
                // the length of XSaSb.
                foreach (var folderPath in szRelFolderPath)
                {
                    remotePath += PathHelper.Dbi + folderPath;
                    remotePathIndex = (fullLocalPath + remotePath).Length;
                    if (createdFolders.Exists((current) => current.Equals(remotePath, StringComparison.InvariantCultureIgnoreCase)))
                    {
                        continue;
                    }

                    if (CreateFolderPathInDestination(fullLocalPath + remotePath, szRemoteName + remotePath))
                    {
                        isZipFile = true;
                    }
                }
            }

            // After a request, entries longer than remotePathIndex are dropped unless equal to
            // remotePath, so deeper paths recorded earlier are requested again next time.
            if (isZipFile)
            {
                createdFolders.RemoveAll((current) => current.Length > remotePathIndex && !current.Equals(remotePath));
            }
        }
    }

    /// <summary>
    /// Records the local path and returns true when it was not yet in createdFolders, ignoring
    /// case. The request carries CSn true, so it takes the provider branch and does not come back
    /// into OnDemandUploadCompleted.
    /// </summary>
    private bool CreateFolderPathInDestination(string srcFullLocalPath, string destFullPathToFolder)
    {
        if (!createdFolders.Exists((current) => current.Equals(srcFullLocalPath, StringComparison.InvariantCultureIgnoreCase)))
        {
            OnDemandUploadFolderAutoCreate(new aGe()
            {
                CSn = true,
                CSQ = destFullPathToFolder,
                CSq = srcFullLocalPath,
                CSO = false
            });

            createdFolders.Add(srcFullLocalPath);
            return true;
        }

        return false;
    }

    /// <summary>
    /// Builds a FileEntry2 for the request and hands it to the base reporter. With CSn true the
    /// entry comes from the local physical file provider for CSq; otherwise CreateFileEntry builds
    /// it from CSo.
    /// </summary>
    private void OnDemandUploadFolderAutoCreate(aGe createAction)
    {
        FileEntry2 destination;
        if (createAction.CSn)
        {
            destination = new FileEntry2((ArchiveItem)((LocalFileProvider)TorbeRo.Backup.Engine.Cloud.Connection.BaseConnection.GetLocalPhysicalFileInstance()).A(createAction.CSq, true));
        }
        else
        {
            destination = CreateFileEntry(createAction.CSo);
        }

        // Compares the second character of CSQ with a string-table value; CSQ needs at least two
        // characters or Substring throws.
        if (createAction.CSQ.Substring(1, 1) == StringTable.GetString574())
        {
            destination.A(createAction.CSQ);
        }

        destination.A(createAction.CSO);

        // Permissions are read only for a Plan with BackupNTFSPermissions and only when CSO is
        // false. The plan comes through the base GetRestoreBudget cast, not backupHistory.
        var actualPlan = ((BackupPlanRunner<ErrorReporter>)this).GetRestoreBudget() as TorbeRo.Backup.Engine.Plan.Plan;
        if (actualPlan != null && actualPlan.BackupNTFSPermissions && !createAction.CSO)
        {
            aTn driveItem;
            try
            {
                if (createAction.CSn)
                {
                    string remotePath = destination.A().BK().TrimEnd(PathHelper.Dbi) + PathHelper.Dbi;
                    driveItem = new aTO(remotePath);
                }
                else
                {
                    // Parent folders are requested first, which may raise nested CSn requests
                    // through the other branch.
                    OnDemandUploadCompleted(destination);
                    driveItem = new aTo(destination.A().BK());
                }
            }
            catch (OperationCanceledException)
            {
                // Cancellation propagates unchanged.
                throw;
            }
            catch (Exception ex)
            {
                // Other failures are logged and recorded as a failed-to-get-permissions error. The
                // entry is still handed on, without ACL metadata.
                Logger.b((object)string.Format(StringTable.kw(), (object)destination.A().BK()), ex);
                GetErrorCreator().CreateFailedToGetPermissionsForFileError(ex, destination.A().BJ());
                driveItem = null;
            }

            // ACL metadata is attached only when driveItem.E() is true: c() sets
            // IsInheritanceDisabled to 1 or 0, and b() supplies Sddl.
            if (driveItem != null && driveItem.E())
            {
                var m = new ItemMetadata()
                {
                    ACL = new ACL()
                    {
                        IsInheritanceDisabled = driveItem.c() ? 1 : 0,
                        Sddl = driveItem.b()
                    }
                };
                destination.A(m);
            }
        }

        ((BackupPlanRunner<ErrorReporter>)this).GetPendingBytes().A((are)destination);
    }

    private void OnTransferStep(object sender, System.EventArgs er)
    {
        // Each transfer step passes a string-table message to the inherited string overload.
        ToWebActionInfo(StringTable.BG());
    }

    private void OnOperationStarted(object sender, System.EventArgs er)
    {
        // The first line records SearchFinished as it is when the reporter starts an operation.
        ProgressLines2.ProgressLines.A((IProgressLine)new aIX(GetPlanStatus().SearchFinished, ProgressLineKeys.Cxa));
        ProgressLines2.ProgressLines.A((IProgressLine)new aIx(ProgressLineKeys.Cxa));
    }

    private void OnWriterStarted(object sender, System.EventArgs er)
    {
        // Writer start and stop toggle CyD on the CwJ line and switch its type between 2 and 1.
        ProgressLines2.ProgressLines.A<aIY>(ProgressLineIds.CwJ, (linert) =>
        {
            linert.CyD = true;
            ((IProgressLine)linert).CYr = (ProgressLineType)2;
        });
    }

    private void OnWriterStopped(object sender, System.EventArgs er)
    {
        ProgressLines2.ProgressLines.A<aIY>(ProgressLineIds.CwJ, (linert) =>
        {
            linert.CyD = false;
            ((IProgressLine)linert).CYr = (ProgressLineType)1;
        });
    }

    private void OnWriterProgress(object sender, Bwt e)
    {
        // The percentage is e.A() divided by e.a(), times 100, truncated by the int cast: 25 and
        // 200 give 12.
        ProgressLines2.ProgressLines.A<aIY>(ProgressLineIds.CwJ, (line) =>
        {
            line.CyC = e.A();
            line.Cyc = e.a();
            ((IProgressLine)line).A((int)((double)e.A() / e.a() * 100));
        });
        // The same e.A() value is also written to CyH through the ProgressLine3 overload.
        ProgressLines2.ProgressLines.A((Action<ProgressLine3>)((line) => { line.CyH = e.A(); }));
    }
    #endregion Methods
}
