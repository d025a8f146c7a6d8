/*
 * Runs a system-image backup plan: it takes a named mutex so a second image run cannot overlap,
 * lets an external upload process write an image under the plan's target path, then walks the host
 * folder there and feeds its folders and files to an archive writer. Item and upload handlers pass
 * each finished file version into one SystemImageBackupData record, which collects the file list
 * and the summed sizes. Once uploads complete, that record is written to a temporary XML file,
 * uploaded without encryption and added to the catalog. Notifications, the report line and
 * GetRunMode later read the same record. Dispose releases the mutex only when this run acquired
 * it, then disposes the archive writer.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using System.Reflection;
using System.Text;
using System.Threading;
using App.Strings;
using TorbeRo.Backup.BackupService;
using TorbeRo.Backup.Engine;
using TorbeRo.Backup.Engine.Configuration.Constants;
using TorbeRo.Backup.Engine.PlanHistory;
using TorbeRo.Backup.Engine.Properties;
using TorbeRo.Backup.Engine.Status;
using TorbeRo.Backup.Engine.Status.Error;
using TorbeRo.Backup.Engine.Utils;
using TorbeRo.Backup.Engine.WebService;
using TorbeRo.Backup.Engine.WindowsServer;
using TorbeRo.Backup.Engine.WindowsServer.BackupSubjects;
using TorbeRo.Backup.ErrorsManager;
using TorbeRo.Base;
using TorbeRo.Base.Helpers;
using TorbeRo.Base.StreamImpl;
using TorbeRo.Client;
using TorbeRo.Client.Options;
using TorbeRo.Backup.Engine.Plan;

internal class SystemImageBackupTask : BackupEngineBase {
    /// <summary>
    /// Typed plan reference; its target path, image kind, compression, encryption, differential
    /// flag and retention policy drive the whole run.
    /// </summary>
    private readonly BackupSystemImagePlan plan;

    /// <summary>
    /// Cancelled by Interrupt while the stop lock is held.
    /// </summary>
    private readonly CancelableOperation cancellation = new CancellationSource();
    private ArchiveWriter archiveWriter;
    /// <summary>
    /// Set in the shown code only when deleting the host folder after a completed upload throws.
    /// </summary>
    private System.Exception lastError;
    private Mutex mutex;
    /// <summary>
    /// Becomes true only after TryAcquire succeeds, so Dispose never releases a mutex this run did
    /// not take.
    /// </summary>
    private bool mutexOwned;
    /// <summary>
    /// Starts non-null and is filled during BackupImage; hybrid plans swap it for a fresh instance
    /// after the image phase.
    /// </summary>
    private SystemImageBackupData backupData = new SystemImageBackupData();
    /// <summary>
    /// Starts empty, so the first non-empty progress message always differs and is logged; repeats
    /// of the same text are suppressed.
    /// </summary>
    private string lastProgressMessage = string.Empty;

    public SystemImageBackupTask(BackupSystemImagePlan plan)
        : base(plan, new BackupTaskContext()) {
        // Saves the ImageBackup execution status at construction, before any run method is called.
        this.plan = plan;
        ((CopyStatus)((BackupEngine)this).GetPlanStatus()).Save(ExecutionStatus.ImageBackup);
    }

    protected override void LogConnectionDetails() {
        base.LogConnectionDetails();
        // Adds the plan's instance name after the connection details the base class logs.
        Logger.Info(StringTable.GetString458(), this.plan.InstanceName);
    }

    protected override void LogProgressLines() {
        try {
            base.LogProgressLines();
            // Logs uploaded count, formatted uploaded size, deleted count and failed count from
            // the plan status; any exception is caught below and only logged, so it never reaches
            // the caller.
            Logger.Info(StringTable.GetString459(), new object[] {
                ((BackupEngine)this).GetPlanStatus().TotalUploadedFileCount,
                SizeFormatter.Format(((BackupEngine)this).GetPlanStatus().TotalUploadedFileSize),
                ((BackupEngine)this).GetPlanStatus().TotalDeletedFileCount,
                ((BackupEngine)this).GetPlanStatus().TotalFailedFileCount
            });
        } catch (System.Exception ex) {
            Logger.Error((object)StringTable.GetProgressLogError(), ex);
        }
    }

    /// <summary>
    /// Adds one finished file version to backupData, skipping any whose history path starts with
    /// the configuration or report folder name. Sizes are summed with checked arithmetic, so an
    /// overflow throws OverflowException. For example, versions with compressed sizes 100 and 250,
    /// where only the first has an original size of 400, leave two files, CompressedSize 350 and
    /// OriginalSize 400.
    /// </summary>
    public void ToWebActionInfo(FileVersion version) {
        if (version.HistoryPath.StartsWith(HistoryPathHelper.ConfigurationFolderName)) {
            return;
        }
        if (version.HistoryPath.StartsWith(HistoryPathHelper.ReportFolderName)) {
            return;
        }
        SystemImageFile file = new SystemImageFile();
        file.DatabaseID = version.DBId;
        file.DateModifiedUTC = version.ModifyDateUTC;
        file.HistoryPath = version.HistoryPath;
        backupData.Files.Add(file);
        backupData.CompressedSize = checked(backupData.CompressedSize + version.CompressedSize);
        if (version.OriginalSize.HasValue) {
            backupData.OriginalSize = checked(backupData.OriginalSize + version.OriginalSize.Value);
        }
    }

    /// <summary>
    /// PrepareRun fills both flags by reference; when it returns false the run ends early, and the
    /// mutex stays held until Dispose. An OperationCanceledException from any step is swallowed, so
    /// cancellation ends the run quietly, while other exceptions still propagate.
    /// </summary>
    protected override void RunBackup() {
        try {
            // The mutex is tried with a zero timeout, so a second system-image run fails at once
            // with PlanAlreadyRunningException rather than waiting. Dispose releases the mutex
            // when this run acquired it.
            this.mutex = MutexManager.CreateMutex(StringTable.LookupString804());
            if (!MutexManager.TryAcquire(this.mutex, 0)) {
                throw new PlanAlreadyRunningException(Resources.errorAnotherSystemImageBackupPlanIsRunning, Plan().ID);
            }
            this.mutexOwned = true;
            var cleanupOnly = false;
            var settingsChanged = false;
            if (!this.PrepareRun(ref cleanupOnly, ref settingsChanged)) {
                return;
            }
            StartTimers();
            if (settingsChanged) {
                GetBackupSettings2();
            }
            // A cleanup-only run never calls BackupImage, so backupData keeps its default
            // contents.
            if (cleanupOnly) {
                GetInstanceMutex();
            } else {
                BackupImage();
            }
            GetHandlers();
            if (Plan().IsHybrid()) {
                // For hybrid plans the file list and size totals restart from a new record, while
                // the encryption flag, compression flag and creation time are copied from the
                // previous one.
                SystemImageBackupData previous = backupData;
                backupData = new SystemImageBackupData();
                this.RaisePlanFlag();
                this.backupData.Encrypted = previous.Encrypted;
                this.backupData.Compressed = previous.Compressed;
                this.backupData.CreateDateUTC = previous.CreateDateUTC;
            }
            // Skipped when the run was interrupted or only cleaned up.
            if (InterruptReason == EngineInterruptedReason.None && !cleanupOnly) {
                this.GetErrorCollector();
            }
        } catch (OperationCanceledException) {
        }
    }

    /// <summary>
    /// Produces the image, uploads the host folder and records the result; when anything has
    /// interrupted the engine, most upload steps are skipped but the folder paths and flush still
    /// run.
    /// </summary>
    private void BackupImage() {
        string login = null;
        string password = null;
        // When the target path matches a configured share, the share is connected and its
        // credentials go to the upload process; otherwise login and password stay null.
        var networkSettigns = EngineSettings.Instance.FindShare(plan.TargetPath);
        if (networkSettigns != null) {
            networkSettigns.Connect();
            login = networkSettigns.Login;
            password = networkSettigns.Password;
        }
        // With the DeleteAllBackups test flag set, no new image is created, but the rest of the
        // method still works over whatever already sits in the host folder.
        if ((EngineSettings.Instance.TestMode & EngineTestModeFlags.DeleteAllBackups) != EngineTestModeFlags.DeleteAllBackups) {
            // The using block disposes the upload process once Run returns or throws.
            using (UploadProcess process = UploadProcess.Create()) {
                process.AddProgressHandler(OnImageProgress);
                List<BackupSubjectBase> subjects = this.plan.GetBackupSubjects();
                string sources = process.BuildSourceList(subjects);
                process.Run(sources, this.plan.BackupTarget, this.plan.TargetPath, login, password, cancelState);
            }
        }
        ((CopyStatus)((BackupEngine)this).GetPlanStatus()).Description = string.Empty;
        ((CopyStatus)((BackupEngine)this).GetPlanStatus()).Save();
        // Forces synchronous file transfer on the shared engine options for this upload.
        var blockOptions = EngineConfiguration.GetInstance().GetOptions();
        blockOptions.AdvancedOptions.UseSynchronousTransferForFiles = true;


        // The record's flags and a UTC creation time are fixed here, before any file is uploaded,
        // so the metadata file and notifications show this moment.
        backupData.Kind = plan.SystemImageBackupKind;
        backupData.Compressed = plan.UseCompression;
        backupData.Encrypted = plan.UseEncryption;
        backupData.CreateDateUTC = DateTime.UtcNow;
        BackupOptions settings = ((BackupPlanRunner<ArchiveErrorContext>)this).GetBackupSettings2();
        // The settings turn off empty folders, filtering, the simple mode and all VSS and
        // fast-scan options, keeping only the plan's differential-upload choice. Then the item
        // handler and the writer's progress handler are attached; both route each file version
        // into ToWebActionInfo(FileVersion).
        if (InterruptReason == EngineInterruptedReason.None) {
            settings.BackupEmptyFolders = false;
            settings.BackupFilter.FilterType = FilterTypes.None;
            settings.IsSimple = false;
            settings.UseVSSFullMode = false;
            settings.AlwaysUseVSS = false;
            settings.UseFastNtfsScan = false;
            settings.UseVSSForDifferentialUpload = false;
            settings.UseDifferentialUpload = this.plan.UseDifferentialUpload;
            BackupOptionsHelper.SetBackupOptions(true, settings);
            ((BackupPlanRunner<ArchiveErrorContext>)this).ToWebActionInfo(new ArchiveErrorContext(this.Plan().ID, this.Catalog, ((BackupEngine)this).GetPlanStatus(), ((BackupEngine)this).GetErrorTracker()));
            ((BackupPlanRunner<ArchiveErrorContext>)this).GetPendingBytes().SetEnabled(false);
            ((BackupPlanRunner<ArchiveErrorContext>)this).GetPendingBytes().AddItemHandler(this.OnItemProcessed);
            this.archiveWriter = this.CreateArchiveWriter(settings, GetRunContext(), null);
            ((BackupHistory)this.archiveWriter).AddProgressHandler(this.OnFileUploaded);
        }

        // For a target "D:\Images\", the trailing backslash is trimmed, the suffix appended and
        // the hosts folder name combined onto it; hostFolder then adds this machine's DNS host
        // name, for example "PC01".
        string hostsFolder = PathHelper.Combine(this.plan.TargetPath.TrimEnd('\\') + StringTable.GetTargetFolderSuffix(), StringTable.LookupString805());
        string hostFolder = PathHelper.Combine(hostsFolder, Dns.GetHostName());
        string backupFolder = string.Empty;
        if (InterruptReason == EngineInterruptedReason.None) {
            // A missing host folder is an error: the hosts folder's subfolders, or the fact that
            // it is absent, are logged for diagnosis before the exception.
            if (!ArchivePathHelper.DirectoryExists(hostFolder)) {
                Logger.Error(StringTable.LookupString806(), hostFolder);
                if (ArchivePathHelper.DirectoryExists(hostsFolder)) {
                    Logger.Error(StringTable.LookupString807(), hostsFolder);
                    foreach (string folder in ArchivePathHelper.GetDirectories(hostsFolder)) {
                        Logger.Error(StringTable.LookupString808(), folder);
                    }
                } else {
                    Logger.Error((object)StringTable.LookupString809());
                }
                throw new System.Exception(StringTable.LookupString810());
            }
            // Exactly one subfolder must match the pattern; zero or several matches are logged and
            // abort the run. The single match's name is stored in the record.
            string[] candidates = ArchivePathHelper.FindDirectories(hostFolder, StringTable.LookupString811());
            if (candidates.Length != 1) {
                Logger.Error((object)StringTable.LookupString812());
                foreach (string candidate in candidates) {
                    Logger.Error(StringTable.LookupString808(), candidate);
                }
                throw new System.Exception(StringTable.LookupString813());
            }
            backupFolder = candidates[0];
            backupData.BackupFolderName = PathHelper.GetName(backupFolder);
        }
        

        if (InterruptReason == EngineInterruptedReason.None) {
            // Every subfolder of the host folder is uploaded; the matched backup folder goes under
            // a fixed name, the others under their own names, comparing paths case-insensitively.
            foreach (string folder in ArchivePathHelper.GetDirectories(hostFolder)) {
                if (string.Compare(folder, backupFolder, StringComparison.OrdinalIgnoreCase) == 0) {
                    this.archiveWriter.AddFolder(new FileUploadItem(backupFolder, UploadFlags.Create(true, StringTable.LookupString814()), this.cancelState), false);
                } else {
                    this.archiveWriter.AddFolder(new FileUploadItem(folder, UploadFlags.Create(true, PathHelper.GetName(folder)), this.cancelState), false);
                }
            }
            // Loose files directly in the host folder are uploaded under their own names.
            foreach (string file in ArchivePathHelper.GetFiles(hostFolder)) {
                ((BackupHistory)this.archiveWriter).AddFile(new FileUploadTask(file, UploadFlags.Create(true, PathHelper.GetName(file)), this.cancelState), false);
            }
            // The base class handling of the writer runs only when GetRestoreBudget returns true.
            if (InterruptReason == EngineInterruptedReason.None && base.GetRestoreBudget()) {
                base.ToWebActionInfo((BackupHistory)this.archiveWriter);
            }
        }
        ((BackupPlanRunner<ArchiveErrorContext>)this).GetPendingBytes().Flush();
        // Flush always runs, but waiting for pending uploads is skipped after an interruption.
        if (InterruptReason == EngineInterruptedReason.None) {
            ((BackupPlanRunner<ArchiveErrorContext>)this).GetPendingBytes().WaitForCompletion();
        }
        // Gates the metadata upload, folder removal and catalog entry below.
        var completed = GetPlanStatus();
        if (InterruptReason == EngineInterruptedReason.None && completed) {
            // The record is serialized only after every upload finished, so it holds the complete
            // file list and totals; the temp file's creation time is set to the record's creation
            // date.
            string metadataFile = PathHelper.GetTempFileName();
            SerializeHelper<SystemImageBackupData>.ToXml(metadataFile, backupData);
            ((IMetadataFile)new MetadataFile(metadataFile)).SetCreationTime(this.backupData.CreateDateUTC);

            // Encryption is switched off just for the metadata upload and waited on; the finally
            // block restores it only when it had been on, even if the upload throws.
            bool encrypted = settings.UseEncryption;
            try {
                settings.UseEncryption = false;
                BackupOptionsHelper.SetBackupOptions(true, settings);
                ((BackupHistory)this.archiveWriter).AddFile(new FileUploadTask(metadataFile, UploadFlags.Create(true, UploadFlags.GetDefaultName()), this.cancelState), false);
                ((BackupPlanRunner<ArchiveErrorContext>)this).GetPendingBytes().WaitForCompletion();
            } finally {
                if (encrypted) {
                    settings.UseEncryption = true;
                    BackupOptionsHelper.SetBackupOptions(true, settings);
                }
            }
            // Failing to delete the temp metadata file is logged and does not fail the run.
            try {
                FileOps.DeleteFile(metadataFile);
            } catch (System.Exception ex) {
                Logger.Error((object)StringTable.LookupString815(), ex);
            }
        }

        // Source files are removed only after a completed, uninterrupted upload and only when the
        // plan asks; a failure is logged and kept in lastError instead of thrown.
        if (InterruptReason == EngineInterruptedReason.None && completed && this.plan.RemoveFilesFromTarget) {
            Logger.Info(StringTable.LookupString816(), hostFolder);
            try {
                ArchivePathHelper.DeleteDirectory(hostFolder, true);
            } catch (System.Exception ex) {
                Logger.Error((object)string.Format(StringTable.LookupString817(), hostFolder), ex);
                this.lastError = ex;
            }
        }

        // The catalog entry comes last, after the metadata upload and optional cleanup.
        if (InterruptReason == EngineInterruptedReason.None && completed) {
            this.Catalog.AddBackup(this.backupData);
        }
    }

    /// <summary>
    /// Prepares the session, builds retention deletions for this plan, adds the items IsPaused
    /// returns for hybrid plans when they are not null, logs the total and queues them as one
    /// delete batch.
    /// </summary>
    protected override void OnQueueReady(DataWriter writer) {
        ((BackupSession)BackupJob).Prepare();
        int count = 0;
        var items = BuildRetentionItems(BackupJob, plan.GetRetentionPolicy());
        if (Plan().IsHybrid()) {
            List<DeleteItem> extraItems = null;
            extraItems = this.IsPaused();
            if (extraItems != null) {
                items.AddRange(extraItems);
            }
        }
        count = items.Count;
        Logger.Info(StringTable.GetString482(), count);
        ((BackupPlanRunner<ArchiveErrorContext>)this).QueueDeleteBatch(writer, new List<BackupOperation>(items));
    }

    protected override List<DeleteItem> BuildRetentionItems(BackupJob2 job, RetentionPolicy policy) {
        // The retention task works per image kind against the catalog and uses the run's cancel
        // state, so an interrupt can stop collection.
        RetentionPolicyTask task = new RetentionPolicyTask(policy, this.Catalog, (BackupSession)job, plan.SystemImageBackupKind, ((BackupEngine)this).GetInstanceMutex());
        task.SetCancelable(cancelState);
        return ((BackupPlanRunner<ArchiveErrorContext>)this).CollectItems(task);
    }

    private void OnImageProgress(object sender, ProgressEventArgs e) {
        // Only a change of text is logged and saved as the status description; events "A", "A",
        // "B" give two log lines and two saves.
        if (this.lastProgressMessage.CompareTo(e.GetMessage()) != 0) {
            Logger.Info((object)e.GetMessage());
            ((CopyStatus)((BackupEngine)this).GetPlanStatus()).Description = e.GetMessage();
            ((CopyStatus)((BackupEngine)this).GetPlanStatus()).Save();
            this.lastProgressMessage = e.GetMessage();
        }
    }

    protected override void SetItemPath(BackupOperation operation, bool force = false) {
        // When the base returns a non-empty path for this plan, it becomes the target of
        // path-bearing items before the base logic runs.
        var path = base.ToWebActionInfo((BaseBackupPlan)this.plan);
        if (operation is BackupItemWithPath && !string.IsNullOrEmpty(path)) {
            ((BackupItemWithPath)operation).SetTargetPath(path);
        }
        base.SetItemPath(operation, force);
    }

    protected override void ResolveErrors() {
        // Copies the writer's current errors into the engine's collector before base resolution;
        // nothing is copied when no writer was created, as on a cleanup-only or interrupted run.
        if (this.archiveWriter != null) {
            foreach (BaseError error in ((BackupHistory)this.archiveWriter).GetErrorTracker().GetListCurrentErrors()) {
                ((BackupEngine)this).GetErrorCollector().AddError(error);
            }
        }
        base.ResolveErrors();
    }

    public override void Dispose() {
        // Base cleanup and closing the error tracker come first. The finally block closes and
        // clears the mutex even if ReleaseMutex throws, and mutexOwned is cleared before the
        // release is attempted.
        base.Dispose();
        ((BackupEngine)this).GetErrorTracker().Close();
        if (this.mutex != null) {
            try {
                if (this.mutexOwned) {
                    this.mutexOwned = false;
                    this.mutex.ReleaseMutex();
                }
            } finally {
                this.mutex.Close();
                this.mutex = null;
            }
        }
        if (this.archiveWriter != null) {
            this.archiveWriter.Dispose();
        }
    }

    internal override void Interrupt(EngineInterruptedReason reason) {
        // The stop lock makes the stopped check and the cancel one step, so an engine already
        // stopped is not interrupted again.
        lock (this.stopLock()) {
            if (this.isStopped) {
                return;
            }
            base.Interrupt(reason);
            ((CancelState)cancellation).Cancel();
        }
    }

    protected override bool IsCloudAccount() {
        // Always reports a cloud account for this task.
        return true;
    }

    protected override void SendFinishedMbsNotification() {
        TorbeRo.Client.SG.MBS.BackupNotificationSystemImage message = new TorbeRo.Client.SG.MBS.BackupNotificationSystemImage();
        ((BackupEngine)this).ToWebActionInfo(message);
        // Only File and Disk kinds map; any other value throws ArgumentOutOfRangeException before
        // sending.
        switch (plan.SystemImageBackupKind) {
        case SystemImageBackupKinds.File:
            message.BackupType = TorbeRo.Client.SG.MBS.SystemImageBackupType.File;
            break;
        case SystemImageBackupKinds.Disk:
            message.BackupType = TorbeRo.Client.SG.MBS.SystemImageBackupType.Disk;
            break;
        default:
            throw new ArgumentOutOfRangeException();
        }
        message.Compressed = this.backupData.Compressed;
        message.Encrypted = this.backupData.Encrypted;
        message.CompressedSize = this.backupData.CompressedSize;
        // The creation date is formatted with the current culture, so the text depends on the
        // service's locale.
        message.CreateDateUTC = this.backupData.CreateDateUTC.ToString(CultureInfo.CurrentCulture);
        message.FilesCount = this.backupData.Files.Count;
        message.OriginalSize = this.backupData.OriginalSize;
        // When sending fails and the message is marked for the end user, the session GUID is
        // logged; otherwise the session ID goes to the other handler.
        if (!TorbeRo.Backup.Engine.WebService.MBS.BackupNotification2Proxy.BackupSystemImageNotification(message, this.cancelState) && message.SendNotificationToEndUser) {
            ((BackupEngine)this).LogSessionGuid(message.SessionID);
        } else {
            ((BackupEngine)this).ToWebActionInfo(message.SessionID);
        }
    }

    protected override TorbeRo.Client.SG.MBS.BackupObjectTypes GetBackupObjectType() {
        return TorbeRo.Client.SG.MBS.BackupObjectTypes.ImageBackup;
    }

    protected override void SendEmailNotification() {
        // Carries the same kind mapping and record fields as the notification above, sent through
        // the notification object.
        BackupNotificationSystemImage message = new BackupNotificationSystemImage();
        ((BackupEngine)this).ToWebActionInfo(message);
        switch (plan.SystemImageBackupKind) {
        case SystemImageBackupKinds.File:
            message.BackupType = SystemImageBackupType.File;
            break;
        case SystemImageBackupKinds.Disk:
            message.BackupType = SystemImageBackupType.Disk;
            break;
        default:
            throw new ArgumentOutOfRangeException();
        }
        message.Compressed = this.backupData.Compressed;
        message.Encrypted = this.backupData.Encrypted;
        message.CompressedSize = this.backupData.CompressedSize;
        message.CreateDateUTC = this.backupData.CreateDateUTC.ToString(CultureInfo.CurrentCulture);
        message.FilesCount = this.backupData.Files.Count;
        message.OriginalSize = this.backupData.OriginalSize;
        this.notification.BackupSystemImageNotification(message);
    }

    protected override void SendSmtpNotification() {
        // Unlike the two notifications, any kind other than Disk is reported as File here instead
        // of throwing.
        this.BuildReport().AppendSystemImage(this.backupData.CreateDateUTC.ToString(), this.plan.SystemImageBackupKind == SystemImageBackupKinds.Disk ? SystemImageBackupType.Disk : SystemImageBackupType.File, this.backupData.OriginalSize, this.backupData.CompressedSize, this.backupData.Compressed, this.backupData.Encrypted, this.backupData.Files.Count);
    }

    /// <summary>
    /// Builds the event-log text: product, version, plan, connection and duration, then user name
    /// and email only when set, then counts, the raw uploaded byte size and the result. Pre and
    /// post actions appear only when enabled and executed, and a blank line follows only when at
    /// least one was written.
    /// </summary>
    protected override string GetEventLogMessage() {
        StringBuilder text = new StringBuilder();
        text.Append(StringTable.GetProductNameCaption());
        text.Append(EngineSettings.ProductName);
        text.Append(Environment.NewLine);
        text.Append(StringTable.GetVersionCaption());
        text.Append(Assembly.GetExecutingAssembly().GetName().Version.ToString());
        text.Append(Environment.NewLine);
        text.Append(StringTable.GetPlanNameCaption());
        text.Append(Plan().Name);
        text.Append(Environment.NewLine);
        text.Append(StringTable.GetConnectionCaption());
        text.Append(Plan().GetActualConnection().DisplayName);
        text.Append(Environment.NewLine);
        text.Append(Environment.NewLine);
        text.Append(StringTable.GetDurationCaption());
        text.Append(TordaFenLogger.TimeSpanToString(((CopyStatus)((BackupEngine)this).GetPlanStatus()).ElapsedTime));
        text.Append(Environment.NewLine);
        if (!string.IsNullOrEmpty(EngineSettings.Instance.NotificationSettings.UserName)) {
            text.Append(StringTable.GetUserNameCaption());
            text.Append(EngineSettings.Instance.NotificationSettings.UserName);
            text.Append(Environment.NewLine);
        }
        if (!string.IsNullOrEmpty(EngineSettings.Instance.NotificationSettings.Email)) {
            text.Append(StringTable.GetEmailCaption());
            text.Append(EngineSettings.Instance.NotificationSettings.Email);
            text.Append(Environment.NewLine);
        }
        text.Append(Environment.NewLine);
        text.Append(StringTable.GetUploadedCountCaption());
        text.Append(((BackupEngine)this).GetPlanStatus().TotalUploadedFileCount);
        text.Append(Environment.NewLine);
        text.Append(StringTable.GetDeletedCountCaption());
        text.Append(((BackupEngine)this).GetPlanStatus().TotalDeletedFileCount);
        text.Append(Environment.NewLine);
        text.Append(Environment.NewLine);
        text.Append(StringTable.GetUploadedSizeCaption());
        text.Append(((BackupEngine)this).GetPlanStatus().TotalUploadedFileSize);
        text.Append(Environment.NewLine);
        text.Append(StringTable.GetResultCaption());
        text.Append(this.Name());
        text.Append(Environment.NewLine);
        text.Append(Environment.NewLine);
        if (Plan().Actions != null) {
            bool hasActions = false;
            if (Plan().Actions.Pre != null && Plan().Actions.Pre.Enabled && Plan().Actions.Pre.Executed) {
                text.AppendFormat(StringTable.GetString431(), Plan().Actions.Pre.CommandLine);
                text.Append(Environment.NewLine);
                text.AppendFormat(StringTable.GetString432(), Plan().Actions.Pre.Failed ? StringTable.GetString434() : StringTable.GetString433());
                text.Append(Environment.NewLine);
                hasActions = true;
            }
            if (Plan().Actions.Post != null && Plan().Actions.Post.Enabled && Plan().Actions.Post.Executed) {
                text.AppendFormat(StringTable.GetString435(), Plan().Actions.Post.CommandLine);
                text.Append(Environment.NewLine);
                text.AppendFormat(StringTable.GetString436(), Plan().Actions.Post.Failed ? StringTable.GetString434() : StringTable.GetString433());
                text.Append(Environment.NewLine);
                hasActions = true;
            }
            if (hasActions) {
                text.Append(Environment.NewLine);
            }
        }
        return text.ToString();
    }

    public override ArchiveKind GetRunMode() {
        // A Removing mode from the base always wins; otherwise the record decides: null gives not
        // enough backups, IsFull gives last full, anything else last incremental.
        if (base.GetRunMode() == ArchiveKind.Removing) {
            return ArchiveKind.Removing;
        }
        if (this.backupData == null) {
            return ArchiveKind.NoNeedDeleteNotEnoughBackups;
        }
        if (this.backupData.IsFull) {
            return ArchiveKind.NoNeedDeleteLastFull;
        }
        return ArchiveKind.NoNeedDeleteLastIncremental;
    }

    private void OnItemProcessed(object sender, ItemEventArgs e) {
        // Casts the item to BackupItemWithPath, so any other item type raises InvalidCastException
        // here.
        this.ToWebActionInfo(((BackupItemWithPath)e.GetItem()).GetFileVersion());
    }

    private void OnFileUploaded(object sender, EventArgs<ProgressParams> e) {
        // Records the file version reported by the archive writer's progress event.
        this.ToWebActionInfo(e.Params.GetFileVersion());
    }
}
