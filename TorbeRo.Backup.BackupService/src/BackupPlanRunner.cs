/*
 * Runs a backup plan on top of BackupEngine, with T as the per-run archive context that holds the
 * pending file list, the processor element count and its own errors. The runner holds the plan,
 * that context and a connection for batched deletes. QueueDeleteBatch passes each delete to
 * QueueDelete, which packs multi-delete items into DeleteBatch commands of up to 1000 entries,
 * then calls it once with null to flush. The upload queue is paused and resumed between two
 * EngineSettings thresholds. At the end of a run ResolveErrors merges errors from a lazily built
 * OperationErrorHandler, the archive context and the plan host into the base collector.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;
using TorbeRo.Backup.BackupService;
using TorbeRo.Backup.Engine;
using TorbeRo.Backup.Engine.Cloud.Connection;
using TorbeRo.Backup.Engine.Localization;
using TorbeRo.Backup.Engine.Plan;
using TorbeRo.Backup.Engine.Properties;
using TorbeRo.Backup.Engine.Status;
using TorbeRo.Backup.Engine.Status.Error;
using TorbeRo.Backup.Engine.Status.Error.Backup;
using TorbeRo.Backup.Engine.Status.Error.FileBackup;
using TorbeRo.Backup.Engine.Status.Error.General;
using TorbeRo.Backup.Engine.Status.Error.License;
using TorbeRo.Backup.Engine.Utils.Report;
using TorbeRo.Backup.Engine.WebService;
using TorbeRo.Backup.Engine.WebService.MBS;
using TorbeRo.Base.StreamImpl;
using TorbeRo.Client.Command;
using TorbeRo.Client.SG.MBS;

/// <summary>
/// Subclasses supply the archive context through ToWebActionInfo(T), and most members here read it
/// back through GetPendingBytes.
/// </summary>
internal abstract class BackupPlanRunner<T> : BackupEngine where T : ArchiveErrorContext
{
    protected ImportBackupPlanInfo importInfo;

    /// <summary>
    /// Its errors are merged in ResolveErrors, and its IsMspPlan flag selects the hybrid space
    /// limit in CreateSizeLimitError.
    /// </summary>
    protected BackupHistory planHost;
    protected bool isStarted;

    /// <summary>
    /// Built on first use by RaisePlanFlag and then kept for the life of the runner.
    /// </summary>
    private OperationErrorHandler errorHandler;

    private BaseBackupPlan backupPlan;
    private T backupSet;
    private bool isCopyFiles;
    private bool isPrimary;

    protected abstract void GetErrorCollector();

    internal BaseBackupPlan GetRestoreBudget()
    {
        return backupPlan;
    }

    private void SetBackupPlan(BaseBackupPlan plan)
    {
        backupPlan = plan;
    }

    protected T GetPendingBytes()
    {
        return backupSet;
    }

    protected void ToWebActionInfo(T value)
    {
        backupSet = value;
    }

    public bool GetPlanStatus()
    {
        return isCopyFiles;
    }

    public void ToWebActionInfo(bool value)
    {
        isCopyFiles = value;
    }

    public virtual bool GetRunContext()
    {
        return isPrimary;
    }

    public virtual void SetReady(bool value)
    {
        isPrimary = value;
    }

    /// <summary>
    /// Returns false here, so ResolveErrors only turns locked-file errors into skip information in
    /// subclasses that override this.
    /// </summary>
    protected virtual bool Resume()
    {
        return false;
    }

    public override PlanTypes PlanType => default(PlanTypes);

    public override bool IsEnabled => true;

    protected override bool UseDedup => true;

    protected BackupPlanRunner()
    {
    }

    /// <summary>
    /// The plan goes to the base engine and is also stored here, so GetRestoreBudget and
    /// GetBackupSettings2 can read it.
    /// </summary>
    protected BackupPlanRunner(BaseBackupPlan backupPlan, BackupTaskContext engineSettingsContext)
        : base(backupPlan, engineSettingsContext)
    {
        SetBackupPlan(backupPlan);
    }

    protected BackupOptions GetBackupSettings2()
    {
        return GetRestoreBudget().GetBackupSettings();
    }

    protected bool GetHandlers()
    {
        return true;
    }

    protected void RecordRansomware(object sender, RansomwareEventArgs args)
    {
        // Each ransomware hit increments the plan status counter and writes a warning record. The
        // record uses the sender's connection when the sender is a BackupHistory and falls back to
        // Connection2 otherwise.
        PlanStatus status = base.GetPlanStatus();
        status.RansomwareFileCount++;
        var history = sender as BackupHistory;
        BaseConnection connection = history == null ? Connection2 : history.Connection;
        ReportWriter2.AddRecord(new Record(connection, Resources.strHistoryMessage_RansomwareFound, OperationTypes.RansomwareFound, args.Action, args.FilePath, Plan2.ID, args.DataId, 0, EnumResult.Warning));

        Logger.Debug("Ransomware found " + Plan.ToString());
    }

    /// <summary>
    ///     Gets the backup size limit error.
    /// </summary>
    /// <param name="isMBS">if set to <c>true</c> [is MBS].</param>
    /// <param name="connection">The connection.</param>
    /// <param name="isPaidVersion">if set to <c>true</c> [is paid version].</param>
    /// <param name="limit">The limit.</param>
    protected BaseError CreateSizeLimitError(bool isMBS, BaseConnection connection, bool isPaidVersion,
        long limit)
    {
        // Exactly one of four errors is returned. MSP mode gives a company or user MBS error
        // carrying formatted limit text. Otherwise a paid version gives a product error with the
        // raw limit and a trial flag, and anything else gives a user error whose limit comes from
        // the connection's cost settings.
        BaseError error = null;
        if (isMBS)
        {
            Logger.Warning(Fragment.ot_Msp_exceeded);
        }
        if (FeatureFlags.IsMspMode())
        {
            string sizeLimitStr;
            // An MSP plan with hybrid limits reports the hybrid space limit. A missing
            // StorageLimits logs an error and uses a resource string in place of a size.
            if (planHost != null && planHost.IsMspPlan && hybridStorageLimits != null)
            {
                sizeLimitStr =
                    SizeFormatter.GetSizeAsString(hybridStorageLimits.SpaceLimit);
            }
            else if (StorageLimits == null)
            {
                Logger.Error(Fragment.ot_Strange_error);
                sizeLimitStr = Resources.Error_NELIMIT;
            }
            else
            {
                sizeLimitStr =
                    SizeFormatter.GetSizeAsString(StorageLimits.SpaceLimit);
            }
            if (SpaceLimitType == SpaceLimitType.Company)
            {
                var mbsBackupSizeLimitCompanyError = MbsBackupSizeLimitCompanyError.GetInstance();
                mbsBackupSizeLimitCompanyError.SizeLimit = sizeLimitStr;
                error = mbsBackupSizeLimitCompanyError;
                if (isMBS)
                {
                    Logger.Warning(Fragment.ot_Msp_exceeded_, sizeLimitStr);
                }
            }
            else
            {
                var mbsBackupSizeLimitUserError = MbsBackupSizeLimitUserError.GetInstance();
                mbsBackupSizeLimitUserError.SizeLimit = sizeLimitStr;
                error = mbsBackupSizeLimitUserError;
            }
        }
        else if (isPaidVersion)
        {
            var backupSizeLimitProductError = BackupSizeLimitProductError.GetInstance();
            backupSizeLimitProductError.SizeLimit = limit;
            if (FeatureGate<SerialKey>.IsTrial())
            {
                backupSizeLimitProductError.IsTrial = true;
            }
            error = backupSizeLimitProductError;
        }
        else
        {
            var backupSizeLimitUserError = BackupSizeLimitUserError.GetInstance();
            backupSizeLimitUserError.ConnectionId = connection.ID;
            // Example: CostThreshold 10 and CostPriceGB 0.02 round to 500, and 500 * 1024^3 gives
            // 536870912000 bytes. Any exception from the division, the rounding or the checked
            // cast and multiplication, such as an overflow, makes the limit long.MaxValue.
            try
            {
                backupSizeLimitUserError.SizeLimitGB =
                    checked((long)Math.Round(connection.CostThreshold / connection.CostPriceGB) * 1024L * 1024L * 1024L);
            }
            catch
            {
                backupSizeLimitUserError.SizeLimitGB = long.MaxValue;
            }
            error = backupSizeLimitUserError;
        }

        return error;
    }

    /// <summary>
    /// Serializes QueueDelete, since the batch lists and the flush flag below are shared between
    /// calls.
    /// </summary>
    private readonly object thisLock = new object();

    /// <summary>
    /// Set by QueueDeleteBatch from the first item that supports multi-delete, and passed to every
    /// DeleteBatch.
    /// </summary>
    private BaseConnection connection;

    public BaseConnection GetInstanceMutex()
    {
        return connection;
    }

    public void ToWebActionInfo(BaseConnection value)
    {
        connection = value;
    }

    /// <summary>
    /// The batch being filled; iteratedCommandCollection holds items that would have pushed it past
    /// 1000 and seed the next batch.
    /// </summary>
    List<ArchiveItem> CommandCollection;
    List<ArchiveItem> iteratedCommandCollection;

    List<BackupOperation> fileCollection_list;
    List<BackupOperation> iteratedFileCollection;

    /// <summary>
    /// Set when a command overflowed into the iterated lists, which forces the current batch to be
    /// sent in the same call.
    /// </summary>
    bool startSaveCollection;

    public void QueueDelete(DataWriter processor, BackupOperation command)
    {
        // Commands whose connection lacks multi-delete, and any SingleDeleteRequest, go straight
        // to the processor. A null command fails both tests and reaches the flush logic below.
        if (command != null && !command.Current.IsSupportMultiDelete || command is SingleDeleteRequest)
        {
            processor.Add(command);
            return;
        }

        lock (thisLock)
        {
            if (command != null)
            {
                try
                {
                    DeleteCommandArgs eventArgs = null;
                    if (command is DeleteItem)
                        eventArgs = command.Current.GetDeleteCommandEventArgs((DeleteItem) command);

                    if (command is FolderDeleteRequest)
                        eventArgs = command.Current.GetDeleteCommandEventArgs((FolderDeleteRequest) command);

                    // Only DeleteItem and FolderDeleteRequest yield arguments. Any other type
                    // throws, the exception is logged below, and the command is neither batched
                    // nor queued.
                    if (eventArgs == null)
                        throw new InvalidOperationException();

                    // Deletes of already uploaded items skip batching.
                    if (eventArgs.CommandType == CommandType.DeleteUploadedCommand)
                    {
                        processor.Add(command);
                        return;
                    }

                    var currentFilesCollection = (List<ArchiveItem>)eventArgs.CommandEntity;
                    if (CommandCollection == null)
                        CommandCollection = new List<ArchiveItem>();
                    if (iteratedCommandCollection == null)
                        iteratedCommandCollection = new List<ArchiveItem>();
                    if (fileCollection_list == null)
                        fileCollection_list = new List<BackupOperation>();
                    if(iteratedFileCollection == null)
                        iteratedFileCollection = new List<BackupOperation>();
                    // Items that overflowed on the previous call become the start of the current
                    // batch.
                    if (iteratedCommandCollection.Count > 0)
                    {
                        CommandCollection = new List<ArchiveItem>(iteratedCommandCollection);
                        iteratedCommandCollection.Clear();
                        fileCollection_list = new List<BackupOperation>(iteratedFileCollection);
                        iteratedFileCollection.Clear();
                    }

                    // An empty batch accepts any command, so a single command with more than 1000
                    // items forms its own batch. Example: with 950 items batched, a command adding
                    // 60 would make 1010, so it goes to the iterated lists. The 950 are then sent
                    // and the 60 start the next batch.
                    if (CommandCollection.Count == 0 || CommandCollection.Count + currentFilesCollection.Count <= 1000)
                    {
                        CommandCollection.AddRange(currentFilesCollection);
                        fileCollection_list.Add(command);
                    }
                    else
                    {
                        iteratedCommandCollection.AddRange(currentFilesCollection);
                        iteratedFileCollection.Add(command);
                        startSaveCollection = true;
                    }
                }
                catch (Exception ex)
                {
                    Logger.Error(ex.Message, ex);
                }
            }

            // On the final null call, after a flush has cleared the batch, leftover overflow is
            // promoted so it is still sent.
            if (command == null && CommandCollection == null && iteratedCommandCollection != null && iteratedCommandCollection.Count > 0 && iteratedFileCollection != null)
            {
                CommandCollection = new List<ArchiveItem>(iteratedCommandCollection);
                iteratedCommandCollection.Clear();
                fileCollection_list = new List<BackupOperation>(iteratedFileCollection);
                iteratedFileCollection.Clear();
            }

            if (CommandCollection != null && iteratedCommandCollection != null && fileCollection_list != null && iteratedFileCollection != null)
            {
                // A batch is sent when a command overflowed, when it holds exactly 1000 items, or
                // on the final null call.
                if (startSaveCollection || CommandCollection.Count == 1000 || command == null)
                {
                    startSaveCollection = false;

                    if (CommandCollection.Count == 0 || fileCollection_list.Count == 0)
                        return;

                    var multiDeleteCommand = new DeleteBatch(CommandCollection, fileCollection_list, GetInstanceMutex());
                    // The batch is typed after the runtime type of its first command.
                    multiDeleteCommand.CommandType = fileCollection_list[0].GetType();

                    Logger.Info(Fragment.Deleting__, CommandCollection[0].SourceEntryInfo, CommandCollection[CommandCollection.Count - 1].SourceEntryInfo);
                    Logger.Info(Fragment.Iterated__collection__, iteratedCommandCollection.Count, iteratedFileCollection.Count);

                    processor.Add(multiDeleteCommand);

                    // Cleared so the next call recreates the lists lazily.
                    fileCollection_list = null;
                    CommandCollection = null;
                }
            }
        }
    }

    /// <summary>
    /// Applies back-pressure before each item. Once the processor holds UploadQueueMaximumItemsIn
    /// items, it sleeps in one-second steps until the count falls below UploadQueueItemsOnContinue.
    /// With 1000 and 500, that means waiting until 499. Interruption is checked for every item and
    /// every wait.
    /// </summary>
    public void QueueDeleteBatch(DataWriter processor, List<BackupOperation> items)
    {
        foreach (var item in items)
        {
            ThrowIfInterrupted();

            if (processor.Count >= EngineSettings.Instance.UploadQueueMaximumItemsIn)
            {
                while (processor.Count >= EngineSettings.Instance.UploadQueueItemsOnContinue)
                {
                    if (Logger.IsDebugEnabled)
                        Logger.Debug(Fragment.Wait_while_messageProcessor_items__, processor.Count);
                    Thread.Sleep(1000);

                    ThrowIfInterrupted();
                }
            }

            // Only the first multi-delete-capable item sets the connection, because later items
            // see it is already non-null.
            if (GetInstanceMutex() == null && item.Current.IsSupportMultiDelete)
            {
                ToWebActionInfo(item.Current);
            }
            QueueDelete(processor, item);

            base.ToWebActionInfo(Fragment.___);
        }

        // The null call flushes whatever is left in the current batch or the overflow lists.
        QueueDelete(processor, null);
        base.ToWebActionInfo(Fragment.___);
    }

    protected void ToWebActionInfo(string path)
    {
        // Defragmentation only runs when Catalog.FileExists returns true for the path. The time
        // it took is logged as days, hours, minutes and seconds.
        if (Catalog.FileExists(path))
        {
            var sw = Stopwatch.StartNew();
            Logger.Info("Defragment " + path + " file...", new object[0]);

            Catalog.GetActualFileSize(path);
            Logger.Debug(Fragment.Trim);

            Catalog.DefragmentFile(path);
            sw.Stop();

            // Example: 90061000 ms yields 1 day, 1 hour, 1 minute and 1 second in the message,
            // which is written to both the logger and the catalog's own log.
            var timeSpan = TimeSpan.FromMilliseconds(sw.ElapsedMilliseconds);
            var str = string.Format(Fragment.Defragment_duraton_, path, timeSpan.Days, timeSpan.Hours, timeSpan.Minutes, timeSpan.Seconds);
            Logger.Debug(str);
            ((LogContext)Catalog).Debug(str);
        }
    }

    /// <summary>
    /// Opens the source path for reading through the local physical file provider and marks the
    /// entry busy when the source reports a locked file.
    /// </summary>
    protected virtual FileEntry2 CreateFileEntry(FileInfoSource source)
    {
        var result = new FileEntry2(((LocalFileProvider)BaseConnection.GetLocalPhysicalFileInstance()).OpenRead(source.Path, true));
        result.IsBusy = source.IsLockedFile;
        return result;
    }

    protected virtual void OnQueueReady(DataWriter messageQueue)
    {
    }

    /// <summary>
    /// This method limits size of messageQueue. It is used to decrease speed of producer thread. 
    /// </summary>
    protected void ToWebActionInfo(BackupHistory messageQueue)
    {
        // Nothing is done once the engine has been interrupted.
        if (InterruptReason == EngineInterruptedReason.None)
        {
            // When the thresholds leave no gap, they are reset to 1000 and 500 and no pause check
            // is made on this call.
            if (EngineSettings.Instance.UploadQueueMaximumItemsIn <= EngineSettings.Instance.UploadQueueItemsOnContinue)
            {
                Logger.Error(Fragment.Uploader_search_parameters_are_wrong_and_have_been_changed);
                EngineSettings.Instance.UploadQueueMaximumItemsIn = 1000;
                EngineSettings.Instance.UploadQueueItemsOnContinue = 500;
            }
            else
            {
                var size = GetPendingBytes().ProcessorElementCount;
                // Pausing at or above the maximum and resuming at or below the continue level
                // leaves the queue's state unchanged between the two values. Example: with 1000
                // and 500, a count of 700 neither pauses nor resumes.
                if (size >= EngineSettings.Instance.UploadQueueMaximumItemsIn && !messageQueue.Pause)
                {
                    messageQueue.OnPause();
                    Logger.Info(Fragment.We_shoul_pause_the_uploading + GetPendingBytes().ProcessorElementCount);
                }
                else if (size <= EngineSettings.Instance.UploadQueueItemsOnContinue && messageQueue.Pause)
                {
                    messageQueue.OnContinue();
                    Logger.Info(Fragment.This_mean_that_we_shoul_continue_uploading_ + GetPendingBytes().ProcessorElementCount);
                }
            }
        }
    }

    /// <summary>
    /// Copies the collection into a new list so callers can change it without touching the event
    /// arguments.
    /// </summary>
    protected List<DeleteItem> CollectItems(BackupItemResult args)
    {
        var fileCollection = new List<DeleteItem>();
        fileCollection.AddRange(args.FileCollection);
        return fileCollection;
    }

    protected virtual OperationErrorHandler GetAvailableRestore()
    {
        return new OperationErrorHandler(GetErrorTracker());
    }

    /// <summary>
    /// Runs once, feeding every operation in the archive context's read-only file list to the
    /// handler with the current interrupt reason. The handler is assigned before the loop, so after
    /// a rethrown exception later calls return it as it stands.
    /// </summary>
    protected OperationErrorHandler RaisePlanFlag()
    {
        if(errorHandler == null)
        {
            errorHandler = GetAvailableRestore();
            errorHandler.SetPlanId(((BasePlan)GetRestoreBudget()).ID);
            try
            {
                if(GetPendingBytes() != null)
                {
                    foreach (BackupOperation operation in GetPendingBytes().ReadonlyFileList)
                    {
                        errorHandler.HandleOperationStatus(operation, InterruptReason);
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Error(Fragment.Error_during_generating_checksum_file, ex);
                throw;
            }
        }
        return errorHandler;
    }

    /// <summary>
    /// Steps run in a fixed order. Handler results are gathered first, then archive-context,
    /// plan-host and skip errors, then the locked-file conversion, then base.ResolveErrors. The VSS
    /// and hybrid adjustments come last, so the base pass still sees VssRequired.
    /// </summary>
    protected override void ResolveErrors()
    {
        RaisePlanFlag();
        if (errorHandler != null)
        {
            foreach (BaseError error in errorHandler.GetErrorCollector().GetListCurrentErrors())
                base.GetErrorCollector().AddError(error);

            // Both a positive retry limit and a positive attempt count add the same generic
            // unexpected error, except in test runs.
            if (errorHandler.GetRetryLimit() > 0
                && base.GetRunContext().StartMode != PlanStartMode.TestRun)
            {
                Logger.Info(Fragment.Checksum_not_equal_, errorHandler.GetRetryLimit());
                var error = UnexpectedError.GetInstance(new Exception(Resources.EU004_Message));
                base.GetErrorCollector().AddError(error);
            }

            if (errorHandler.GetAttempts() > 0
                && base.GetRunContext().StartMode != PlanStartMode.TestRun)
            {
                Logger.Info(Fragment.Missed_files_in_checksum_, errorHandler.GetAttempts());
                var error = UnexpectedError.GetInstance(new Exception(Resources.EU004_Message));
                base.GetErrorCollector().AddError(error);
            }
        }

        if (GetPendingBytes() != null)
        {
            foreach (BaseError error in GetPendingBytes().Errors.GetListCurrentErrors())
                base.GetErrorCollector().AddError(error);
        }

        if (planHost != null)
        {
            foreach (BaseError error in planHost.Errors.GetListCurrentErrors())
                base.GetErrorCollector().AddError(error);
        }

        var skipFileInformation = SkipFileInformation.GetInstance();
        if (skipFileInformation.Count != 0)
            base.GetErrorCollector().AddError(skipFileInformation);

        var lockedFilesCode = CodeError.FileUseAnotherProcess;
        // When Resume allows it, the locked-files error is replaced by skip information that
        // carries its file count.
        if (base.GetErrorCollector().Contains(lockedFilesCode) && Resume())
        {
            var lockedFilesError = base.GetErrorCollector().GetErrorByCode(lockedFilesCode) as FileUseAnotherProcessError;
            var lockedSkipInformation = SkipFileInformation.GetInstance();
            lockedSkipInformation.CountLockedFiles = lockedFilesError.Count;
            base.GetErrorCollector().Remove(lockedFilesCode);
            base.GetErrorCollector().AddError(lockedSkipInformation);
        }

        base.ResolveErrors();

        // VssRequired is dropped for plans that do not always use VSS. A hybrid-path error is
        // given the plan's HybridID as its connection.
        var plan = Plan as TorbeRo.Backup.Engine.Plan.Plan;
        if (plan != null)
        {
            if (!plan.AlwaysUseVSS && base.GetErrorCollector().Contains(CodeError.VssRequired))
                base.GetErrorCollector().Remove(CodeError.VssRequired);

            var hybridPathError = base.GetErrorCollector().GetErrorByCode(CodeError.HybridPathNotExists);
            if (hybridPathError != null)
                (hybridPathError as HybridPathNotExistsError).ConnectionId = plan.HybridID;
        }
    }

    /// <summary>
    /// The base license check runs first. A restore-only connection then fails the check and
    /// records a license error on the License progress line.
    /// </summary>
    protected override bool CheckLicense()
    {
        if (!base.CheckLicense())
            return false;

        var actualConnection = Plan.GetActualConnection();
        if (actualConnection != null && actualConnection.IsRestoreOnly)
        {
            Logger.Error(Fragment.Backup_to_restore_only_account);
            base.GetErrorCollector().AddError(BackupWithROAccountLicense.GetInstance(), typeof(CopyProgressLine), ProgressLineIds.License);
            return false;
        }
        return true;
    }

    internal override void Interrupt(EngineInterruptedReason interruptedReason)
    {
        // Under stopLock a call after the engine has stopped does nothing. The base interrupt runs
        // before the archive context is told, and failures from the context are only logged.
        lock (stopLock)
        {
            if (isStopped)
                return;
            base.Interrupt(interruptedReason);
            if (GetPendingBytes() != null)
            {
                try
                {
                    GetPendingBytes().InterruptPlan();
                    Logger.Warning(Fragment.STest_InterruptPlan_successfull);
                }
                catch(Exception ex)
                {
                    Logger.Error(Fragment.Can_t_invoke_STest_InterruptPlan_method, ex);
                }
            }
        }
    }

    /// <summary>
    /// The archive context is disposed before the base engine.
    /// </summary>
    public override void Dispose()
    {
        if (GetPendingBytes() != null)
            GetPendingBytes().Dispose();

        base.Dispose();
    }

    protected override void OnAfterStart()
    {
        // A missing catalog reports a used size of 0.
        long usedCbSize = (Catalog == null) ? 0 : Catalog.GetSize(true);

        MBSWebHelper.ReportUsage(Connection, usedCbSize, (ICancelable)cancelState, default(TorbeRo.Base.SG.MBS.ReportType));
    }
}
