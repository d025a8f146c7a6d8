/*
 * Runs the shared stages that derived backup engines build on: a per-connection save-in-cloud
 * lock, a free-space check on each backup operation, import and export bookkeeping for device
 * transfers, renaming of objects on a Snowball device, restore of logical and hybrid file versions
 * through a HybridUploadTask, retention deletion, and collection and download of block-level
 * signature files. ConfigureAndSubscribe takes the lock, and Dispose releases it after disposing
 * the archive writer, so the two calls bracket a run. ProcessImport sets importToDevice and
 * importInProgress, and GetHandlers reads them to record the final import status. Signature files
 * found through operation Copied events wait in RestoreFileItems and DiskImageRequests until
 * IsTrueFull, RestoreDiskImageFiles and the ICancelable overload of ToWebActionInfo process them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using App.Strings;
using TorbeRo.Backup.BackupService;
using TorbeRo.Backup.Engine;
using TorbeRo.Backup.Engine.BackupBrowser.ProgressLines;
using TorbeRo.Backup.Engine.BackupBrowser.QueueCreator;
using TorbeRo.Backup.Engine.Cloud.Connection;
using TorbeRo.Backup.Engine.Cloud.Operation;
using TorbeRo.Backup.Engine.Plan;
using TorbeRo.Backup.Engine.Plan.Exchange;
using TorbeRo.Backup.Engine.PlanHistory;
using TorbeRo.Backup.Engine.Status;
using TorbeRo.Backup.Engine.Status.Error;
using TorbeRo.Backup.Engine.Status.Monitoring;
using TorbeRo.Backup.Engine.Utils;
using TorbeRo.Backup.Engine.Utils.Report;
using TorbeRo.Backup.Engine.WebService;
using TorbeRo.Backup.Engine.WebService.MBS;
using TorbeRo.Base.HttpUtil;
using TorbeRo.Base.SG.MBS;
using TorbeRo.Base.StreamImpl;
using TorbeRo.Client;
using TorbeRo.Client.Command;
using TorbeRo.Client.Options;
using TorbeRo.S3Client.ImportExport;
using TorbeRo.S3Client.ImportExport.Data;

internal abstract class BackupEngineBase : BackupPlanRunner<ArchiveErrorContext>
{
    private const string SaveInCloudMutex = "SaveInCloudMutex";
    /// <summary>
    /// Set by LockSaveInCloud when the named mutex already exists for this connection. While it is
    /// true, the bool GetRestoreBudget reports false even if the plan asks to save itself in the
    /// cloud.
    /// </summary>
    private bool saveInCloudBusy;
    /// <summary>
    /// True only after this instance created the mutex itself, so ReleaseSaveInCloud never releases
    /// a mutex that another run created. It goes back to false only when the release succeeds.
    /// </summary>
    private bool ownsSaveInCloudMutex;
    /// <summary>
    /// Read through GetPendingBytes and replaced through the ArchiveWriter overload of
    /// ToWebActionInfo. Dispose disposes it and ResolveErrors copies its current errors, and both
    /// skip a null writer.
    /// </summary>
    private ArchiveWriter archiveWriter;

    /// <summary>
    /// Set by ProcessImport when the data is to be written to a device, and never cleared in this
    /// class. GetHandlers uses it in the non-Snowball branch to choose the final import status and
    /// to write the signature file.
    /// </summary>
    protected bool importToDevice;
    /// <summary>
    /// Set by ProcessImport when a non-Snowball import job is still running or must still go to a
    /// device. GetHandlers then replaces the plan status description with the import status
    /// description.
    /// </summary>
    protected bool importInProgress;
    /// <summary>
    /// Created lazily by IsIncremental and reused for the rest of the engine's life. IsTrueFull
    /// enqueues cold-storage signature restores into it.
    /// </summary>
    protected IRestoreQueue restoreQueue;
    /// <summary>
    /// Read by SendPlanStarted, so GetRunMode reports Archive only after the bool overload of
    /// ToWebActionInfo stored true.
    /// </summary>
    private bool isArchiveFlow;

    /// <summary>
    /// Hides the base member. Inside this class, calls written as base.GetRestoreBudget() reach the
    /// base one, which returns the plan object carrying ImportSettings. This one is true only when
    /// the plan saves itself in the cloud and no other run holds the save-in-cloud mutex.
    /// </summary>
    protected new bool GetRestoreBudget()
    {
        return !saveInCloudBusy && Plan2.SavePlanInCloud;
    }

    /// <summary>
    /// Hides the base member of the same name. Calls to base.GetPendingBytes() elsewhere in this
    /// class reach a different object, which holds the operation list and the file version
    /// handlers.
    /// </summary>
    protected new ArchiveWriter GetPendingBytes()
    {
        return archiveWriter;
    }

    /// <summary>
    /// One of several ToWebActionInfo overloads that do unrelated work; the argument type alone
    /// selects this setter for the archive writer.
    /// </summary>
    protected void ToWebActionInfo(ArchiveWriter value)
    {
        archiveWriter = value;
    }

    /// <summary>
    /// Filled by the string overload of ToWebActionInfo with block-level signature files whose
    /// cold-storage object reports itself unavailable. IsTrueFull turns the cold-storage ones into
    /// restore tasks.
    /// </summary>
    public List<RestoreFileItem> RestoreFileItems = new List<RestoreFileItem>();
    /// <summary>
    /// Holds one request for each block-level signature file found by the string overload of
    /// ToWebActionInfo, whether it is available or not. RestoreDiskImageFiles downloads each one
    /// into the catalog.
    /// </summary>
    public List<DiskImageRestoreRequest> DiskImageRequests = new List<DiskImageRestoreRequest>();
    /// <summary>
    /// Holds the cold-storage signature files that IsTrueFull has already queued. The ICancelable
    /// overload of ToWebActionInfo later calls UploadDataXmlFile on each of them.
    /// </summary>
    protected List<BlockLevelFile> DelayedBlockLevelFiles = new List<BlockLevelFile>();

    /// <summary>
    /// For archive plans, turns off file-container support on the actual connection's server
    /// options and gives the status a fresh ArchiveProgressData. It also clears
    /// DatFileInProgressCollection, SqlFileInProgressCollection and IsFull. Other plans keep the
    /// status as the base constructor set it.
    /// </summary>
    protected BackupEngineBase(BaseBackupPlan plan, BackupTaskContext context)
        : base(plan, context)
    {
        if (plan.IsArchive)
        {
            Plan().GetActualConnection().GetServer().GetOptions().SupportsCbFileContainers = false;
            planStatus.ArchiveProgressData = new ArchiveProgressData();
            planStatus.DatFileInProgressCollection = null;
            planStatus.SqlFileInProgressCollection = null;
            planStatus.IsFull = null;
        }
    }

    /// <summary>
    /// Runs the base setup first and then tries to take the save-in-cloud mutex; Dispose does the
    /// matching release.
    /// </summary>
    protected override void ConfigureAndSubscribe()
    {
        base.ConfigureAndSubscribe();

        LockSaveInCloud();
    }

    /// <summary>
    /// Checks each operation against the space left before it is saved. An operation is rejected
    /// when RemainingSpace is less than the data already counted plus its own size. For example,
    /// with 500 bytes left, 450 counted and a 100-byte file, 500 &lt; 550, so the operation is
    /// marked DestinationIsFull, logged and reported. Passing ignoreSizeLimit skips the check.
    /// </summary>
    protected virtual void SetItemPath(BackupOperation operation, bool ignoreSizeLimit = false)
    {
        if (!ignoreSizeLimit && RemainingSpace < ((BackupEngine)this).GetPlanStatus().DataSize + operation.GetFileSize())
        {
            isStarted = true;
            operation.SetStatus(OperationStatus.DestinationIsFull);
            Logger.Error(StringTable.GetString548(), operation.GetHistoryPath(), SizeFormatter.FormatBytes(operation.GetFileSize()), SizeFormatter.FormatBytes(RemainingSpace), SizeFormatter.FormatBytes(((BackupEngine)this).GetPlanStatus().DataSize));
            ReportWriter2.Write(new Record(operation, TorbeRo.Backup.Engine.Properties.Resources.strMessageFileSizeLimitExceeded));
            // The size-limit error is built against the actual connection and can be null; only a
            // non-null error is added to the collector.
            BaseError error = base.CreateSizeLimitError(false, Plan2.GetActualConnection(), localSpaceLimited, ((BackupEngine)this).GetPendingBytes());
            if (error != null)
                ((BackupEngine)this).GetErrorCollector().AddError(error);
        }
        // Only cloud operations get the Copied handler, which sends the copied history path to the
        // string overload of ToWebActionInfo so that block-level signature files are collected.
        CloudOperation cloudOperation = (object)operation as CloudOperation;
        if (cloudOperation != null)
            cloudOperation.Copied += OnOperationCopied;
        // Reached for every operation, including one just marked DestinationIsFull, so the
        // maintain list also holds rejected operations.
        base.GetPendingBytes().SaveOperationForMaintain(operation);
    }

    /// <summary>
    /// The processor and the writer share the same settings, session, plan ID and cancel state. The
    /// writer's update event goes to OnOperationUpdated, so every updated operation passes through
    /// the SetItemPath space check.
    /// </summary>
    protected ArchiveWriter CreateArchiveWriter(IBackupFileSettings settings, bool isClean, PlanStatus status = null)
    {
        BackupFileProcessor processor = new BackupFileProcessor(settings, BackupJob, Plan().ID, (ICancelable)cancelState);
        ArchiveWriter writer = new ArchiveWriter(settings, BackupJob, processor, Plan().ID, isClean, (ICancelable)cancelState, base.GetErrorTracker(), status, null);
        writer.AddUpdatedHandler(OnOperationUpdated);
        return writer;
    }

    /// <summary>
    /// True only when the run was not interrupted, at least one file was uploaded and every pending
    /// operation is Accepted. With three operations of which the second is not Accepted, the loop
    /// stops there and the result is false. When uploads are counted but no operations are listed,
    /// the result is true.
    /// </summary>
    protected new bool GetPlanStatus()
    {
        bool result = false;
        if (InterruptReason == EngineInterruptedReason.None && ((BackupEngine)this).GetPlanStatus().UploadedFileCount > 0)
        {
            result = true;
            foreach (BackupOperation operation in base.GetPendingBytes().GetOperations())
            {
                if (operation.GetStatus() != OperationStatus.Accepted)
                {
                    result = false;
                    break;
                }
            }
        }

        return result;
    }

    /// <summary>
    /// Prepares a run that belongs to an import or export job. It changes nothing and returns true
    /// unless import is not suspended, cloud save is enabled and the plan has ImportSettings. The
    /// only false result is a Snowball export whose stored status is None, which also sets
    /// InterruptReason to ImportSnowballError. waitingForValidation and selectAll are only ever set
    /// to true here.
    /// </summary>
    protected bool ProcessImport(ref bool waitingForValidation, ref bool selectAll)
    {
        if (!FeatureFlags.IsImportSuspended() && FeatureFlags.IsCloudSaveEnabled() && base.GetRestoreBudget().ImportSettings != null)
        {
            Logger.Debug(StringTable.GetString549());
            importInfo = new ImportBackupPlanInfo();
            importInfo.IsAWSUsed = true;
            importInfo.JobID = base.GetRestoreBudget().ImportSettings.JobID;
            Logger.Info(StringTable.GetString550(), base.GetRestoreBudget().ImportSettings.ImportType);

            // ExportToSnowball and ExportToSnowballEdge take this branch; every other import type
            // goes to the else branch.
            if (base.GetRestoreBudget().ImportSettings.ImportType == ImportExportType.ExportToSnowball || base.GetRestoreBudget().ImportSettings.ImportType == ImportExportType.ExportToSnowballEdge)
            {
                ImportJobProgressStatuses importJobProgressStatus = ImportJobProgressStatuses.WaitingForManageInformation;

                ImportStatus importStatus = SqliteDatabaseAccessor.BaseDatabaseUtil.GetImportStatus(base.GetRestoreBudget().ImportSettings.JobID);
                // The plan status stays WaitingForManualImport while the stored status is
                // WaitingForValidation, Transferring or ReadyForTransfer; ToImportPlanStatus maps
                // any other stored status.
                ImportBackupPlanStatuses importPlanStatus = ImportBackupPlanStatuses.WaitingForManualImport;
                if (importStatus != ImportStatus.WaitingForValidation && importStatus != ImportStatus.Transferring && importStatus != ImportStatus.ReadyForTransfer)
                {
                    importPlanStatus = SizeFormatter.ToImportPlanStatus(importStatus);
                }

                importInfo.ImportBackupPlanStatus = importPlanStatus;

                if (importStatus == ImportStatus.None)
                {
                    InterruptReason = EngineInterruptedReason.ImportSnowballError;
                    return false;
                }

                // A transfer starts or resumes here. ExportToSnowball opens a Snowball session on
                // the actual connection. ExportToSnowballEdge instead points Connection2 at the
                // job's service point with SSL off and switches its S3 settings to Snowball mode,
                // path-style requests, encoded multipart upload IDs and signature version 4. Both
                // cases select all files and mark the import as going to the device.
                if (importStatus == ImportStatus.ReadyForTransfer || importStatus == ImportStatus.Transferring || importStatus == ImportStatus.CompleteWithErrors)
                {
                    if (base.GetRestoreBudget().ImportSettings.ImportType == ImportExportType.ExportToSnowball)
                    {
                        Logger.Debug(StringTable.GetString551());
                        ((S3Connection)Plan().GetActualConnection()).SnowballStart(base.GetRestoreBudget().ImportSettings, (ICancelable)cancelState);
                    }
                    else
                    {
                        Logger.Debug(StringTable.GetString552());
                        ((S3CommonConnection)(object)Connection2).ServicePoint = base.GetRestoreBudget().ImportSettings.ServicePoint;
                        ((S3CommonConnection)(object)Connection2).UseSSL = false;

                        S3Settings settings = (object)Connection2.GetSettings() as S3Settings;
                        settings.IsSnowball = true;
                        settings.RequestStyle = RequestStyle.Path;
                        settings.EncodeMultipartUploadIDs = true;
                        settings.SignatureVersion = 4;
                    }

                    selectAll = true;
                    importToDevice = true;
                    importJobProgressStatus = ImportJobProgressStatuses.InProgress;
                }
                else if (importStatus == ImportStatus.WaitingForValidation)
                {
                    // WaitingForValidation only asks the caller to validate. Any other stored
                    // status leaves the job progress at WaitingForManageInformation.
                    Logger.Debug(StringTable.GetString553());
                    waitingForValidation = true;
                    importJobProgressStatus = ImportJobProgressStatuses.InProgress;
                }
                importInfo.ImportJobProgressStatus = importJobProgressStatus;
            }
            else
            {
                ImportStatus importStatus = SqliteDatabaseAccessor.BaseDatabaseUtil.GetImportStatus(base.GetRestoreBudget().ImportSettings.JobID);
                importInfo.ImportBackupPlanStatus = SizeFormatter.ToImportPlanStatus(importStatus);

                // A Complete import queries the service for the job. A Processed or Finished job
                // is closed by deleting its logical zero files and storing Finished; any other
                // progress code marks the import as still in progress.
                if (importStatus == ImportStatus.Complete)
                {
                    GetStatusResult importJobStatusResult = ((S3Connection)Plan().GetActualConnection()).GetImportJobStatus(base.GetRestoreBudget().ImportSettings.JobID);
                    importInfo.JobCreationDate = importJobStatusResult.CreationDate;
                    importInfo.ImportDeviceLocationStatus = SizeFormatter.ToDeviceLocationStatus(importJobStatusResult.LocationCode);
                    importInfo.ImportJobProgressStatus = SizeFormatter.ToJobProgressStatus(importJobStatusResult.ProgressCode);

                    Logger.Info(StringTable.GetString554(), importJobStatusResult.LocationMessage);
                    Logger.Info(StringTable.GetString555(), importJobStatusResult.ProgressMessage);
                    if (!string.IsNullOrEmpty(importJobStatusResult.WarningMessage))
                    {
                        Logger.Debug(StringTable.GetString556(), importJobStatusResult.WarningMessage);
                    }

                    if (importJobStatusResult.ProgressCode == JobProgressStatus.Status_Processed || importJobStatusResult.ProgressCode == JobProgressStatus.Status_Finished)
                    {
                        Logger.Debug(StringTable.GetString557());

                        if (importJobStatusResult.ProgressCode == JobProgressStatus.Status_Finished)
                        {
                            Logger.Warn(StringTable.GetString558());
                        }

                        SqliteDatabaseAccessor.BaseDatabaseUtil.DeleteLogicalZeroFiles(base.GetRestoreBudget().ImportSettings.JobID);
                        SqliteDatabaseAccessor.BaseDatabaseUtil.SetImportStatus(base.GetRestoreBudget().ImportSettings.JobID, ImportStatus.Finished);
                    }
                    else
                    {
                        importInProgress = true;
                    }
                }
                else if (importStatus == ImportStatus.None || importStatus == ImportStatus.CompleteWithErrors)
                {
                    // None or CompleteWithErrors means the data still has to go to a device, so
                    // all files are selected and the import is flagged as in progress. Other
                    // stored statuses change nothing except the mapped plan status.
                    importToDevice = true;
                    importInProgress = true;
                    selectAll = true;
                }
            }
            // The value is read from the field, so a true value set by an earlier call also shows
            // here.
            importInfo.ImportBackupToDisk = importToDevice;
            Logger.Debug(StringTable.GetString559());
        }

        return true;
    }

    /// <summary>
    /// Passes the base plan object to the catalog's ReportProgress. Catalog must be a LogContext,
    /// or the cast throws.
    /// </summary>
    public new void GetBackupSettings2()
    {
        ((LogContext)Catalog).ReportProgress(base.GetRestoreBudget());
    }

    /// <summary>
    /// Records the outcome of an import or export from the plan status counters. It does nothing
    /// beyond logging unless cloud save is enabled and the plan has ImportSettings; unlike
    /// ProcessImport, it does not check whether import is suspended.
    /// </summary>
    public new void GetHandlers()
    {
        Logger.Debug(StringTable.GetString560());
        if (FeatureFlags.IsCloudSaveEnabled() && base.GetRestoreBudget().ImportSettings != null)
        {
            if (base.GetRestoreBudget().ImportSettings.ImportType == ImportExportType.ExportToSnowball || base.GetRestoreBudget().ImportSettings.ImportType == ImportExportType.ExportToSnowballEdge)
            {
                ImportStatus importStatus = SqliteDatabaseAccessor.BaseDatabaseUtil.GetImportStatus(base.GetRestoreBudget().ImportSettings.JobID);
                // For ReadyForTransfer, Transferring or CompleteWithErrors, an ExportToSnowball
                // session is closed first. Without an interrupt, uploads with failures store
                // CompleteWithErrors and set ImportError. Uploads with no plan error store
                // Complete, and every other case sets ImportError. For example, 10 uploaded and 2
                // failed gives CompleteWithErrors, while 10 uploaded with none failed but a plan
                // error present gives ImportError and leaves the stored status unchanged.
                if (importStatus == ImportStatus.ReadyForTransfer || importStatus == ImportStatus.Transferring || importStatus == ImportStatus.CompleteWithErrors)
                {
                    Logger.Debug(StringTable.GetString561(), ((BackupEngine)this).GetPlanStatus().UploadedFileCount, ((BackupEngine)this).GetPlanStatus().FailedFileCount, ((BackupEngine)this).GetPlanStatus().FileCount, importStatus, InterruptReason, ((BackupEngine)this).GetPlanStatus().Error == null ? StringTable.Empty() : ((BackupEngine)this).GetPlanStatus().Error.GetDescription());
                    if (base.GetRestoreBudget().ImportSettings.ImportType == ImportExportType.ExportToSnowball)
                    {
                        ((S3Connection)Plan().GetActualConnection()).SnowballStop((ICancelable)cancelState);
                    }

                    if (InterruptReason == EngineInterruptedReason.None)
                    {
                        if (((BackupEngine)this).GetPlanStatus().UploadedFileCount > 0 && ((BackupEngine)this).GetPlanStatus().FailedFileCount > 0)
                        {
                            SqliteDatabaseAccessor.BaseDatabaseUtil.SetImportStatus(base.GetRestoreBudget().ImportSettings.JobID, ImportStatus.CompleteWithErrors);
                            InterruptReason = EngineInterruptedReason.ImportError;
                        }
                        else if (((BackupEngine)this).GetPlanStatus().UploadedFileCount > 0 && ((BackupEngine)this).GetPlanStatus().Error == null)
                        {
                            SqliteDatabaseAccessor.BaseDatabaseUtil.SetImportStatus(base.GetRestoreBudget().ImportSettings.JobID, ImportStatus.Complete);
                        }
                        else
                        {
                            InterruptReason = EngineInterruptedReason.ImportError;
                        }
                    }
                    else
                    {
                        // Any other interrupt reason is logged and then replaced by ImportError.
                        Logger.Info(StringTable.GetString562(), InterruptReason);
                        InterruptReason = EngineInterruptedReason.ImportError;
                    }
                }
                else if (importStatus == ImportStatus.WaitingForValidation)
                {
                    // During validation, failures are only logged. A run with uploads and no
                    // failures stores Finished, deletes the logical zero files and clears
                    // ImportSettings, so later ImportSettings checks in this class see null.
                    if (((BackupEngine)this).GetPlanStatus().FailedFileCount > 0)
                    {
                        Logger.Info(StringTable.GetString563(), ((BackupEngine)this).GetPlanStatus().FailedFileCount);
                    }
                    else if (((BackupEngine)this).GetPlanStatus().UploadedFileCount > 0)
                    {
                        SqliteDatabaseAccessor.BaseDatabaseUtil.SetImportStatus(base.GetRestoreBudget().ImportSettings.JobID, ImportStatus.Finished);
                        SqliteDatabaseAccessor.BaseDatabaseUtil.DeleteLogicalZeroFiles(base.GetRestoreBudget().ImportSettings.JobID);
                        base.GetRestoreBudget().ImportSettings = null;
                    }
                }
            }
            else if (importToDevice)
            {
                // Non-Snowball imports to a device use the same outcome rules but without the
                // plan-error check, so 5 uploaded and 0 failed stores Complete even when the plan
                // recorded an error.
                if (InterruptReason == EngineInterruptedReason.None)
                {
                    if (((BackupEngine)this).GetPlanStatus().UploadedFileCount > 0 && ((BackupEngine)this).GetPlanStatus().FailedFileCount > 0)
                    {
                        SqliteDatabaseAccessor.BaseDatabaseUtil.SetImportStatus(base.GetRestoreBudget().ImportSettings.JobID, ImportStatus.CompleteWithErrors);
                        InterruptReason = EngineInterruptedReason.ImportError;
                    }
                    else if (((BackupEngine)this).GetPlanStatus().UploadedFileCount > 0)
                    {
                        SqliteDatabaseAccessor.BaseDatabaseUtil.SetImportStatus(base.GetRestoreBudget().ImportSettings.JobID, ImportStatus.Complete);
                    }
                    else
                    {
                        InterruptReason = EngineInterruptedReason.ImportError;
                    }
                }

                // After any upload, the job's signature file contents are fetched through
                // Connection2 and written under the device path. This happens whether or not
                // InterruptReason was set.
                if (((BackupEngine)this).GetPlanStatus().UploadedFileCount > 0)
                {
                    Logger.Debug(StringTable.GetString564());
                    GetStatusResult importJobStatusResult = ((S3Connection)(object)Connection2).GetImportJobStatus(base.GetRestoreBudget().ImportSettings.JobID);
                    FileOps.Write(PathHelper.Combine(base.GetRestoreBudget().ImportSettings.DevicePath, StringTable.GetString565()), importJobStatusResult.SignatureFileContents);
                }
            }

            if (importInProgress)
            {
                Logger.Info((object)StringTable.GetString566());
                ((BackupEngine)this).GetPlanStatus().Description = base.GetRestoreBudget().GetImportStatusDescription();
            }
        }
        Logger.Debug(StringTable.GetString567());
    }

    /// <summary>
    /// Queues renames on a Snowball device between the object names listed there and the cloud
    /// paths computed from the plan's version history. ImportSettings must be set. The method
    /// throws when the job has no plan record (ID 0), lists every object version under BackupPrefix
    /// once, walks the plan's versions and queues one rename for each object it can match, then
    /// polls the rename queue. The status is saved as BUSY first.
    /// </summary>
    public new void GetInstanceMutex()
    {
        ((BackupEngine)this).GetPlanStatus().Save(ExecutionStatus.BUSY);

        int planId = SqliteDatabaseAccessor.BaseDatabaseUtil.GetPlanId(base.GetRestoreBudget().ImportSettings.JobID);
        if (planId == 0)
        {
            throw new Exception(StringTable.GetString568());
        }

        long lastExportId = SqliteDatabaseAccessor.BaseDatabaseUtil.GetLastExportId(planId);

        BaseConnection connection = Plan().GetActualConnection();
        BackupCatalog importHistory = SqliteDatabaseAccessor.GetDatabaseUtil(connection, false);

        S3Connection snowballConnection = (S3Connection)Plan().GetActualConnection();
        string separatorReplacement = StringTable.GetString569();
        string spaceReplacement = StringTable.GetString570();
        snowballConnection.ForceSharing = true;

        S3Client amazonS3 = S3ClientFactory.Create((S3ServerSettings)(object)snowballConnection.GetServer());

        ObjectVersionsResult cloudVersions = null;
        CancelableOperation cancelRequest = null;
        // The listing gets its own cancellation source only when the run has a cancel state. That
        // source's WasCancelled event cancels the run's state through OnCancelRequested.
        if (cancelState != null)
        {
            cancelRequest = new CancellationSource();
            ((CancelState)cancelRequest).WasCancelled += OnCancelRequested;
        }

        // A single recursive listing of the bucket under BackupPrefix. Later lookups use the
        // normalized path as the key and treat a null result as not present.
        cloudVersions = amazonS3.ListObjectVersions(connection.Bucket, connection.BackupPrefix, StringTable.Empty(), null, new ListOptions(null, SearchType.Recursive), (ICancelable)cancelRequest);

        RenameQueue renameQueue = new RenameQueue();
        renameQueue.SetExportId(lastExportId);
        renameQueue.SetProgressHandler(OnRenameProgress);

        foreach (FileVersion version in importHistory.GetVersions(planId))
        {
            // A cancel returns at once, without waiting for queued renames and without clearing
            // the description.
            if (cancelState != null && ((CancelState)cancelState).Cancelled)
            {
                Logger.Info((object)StringTable.GetString571());
                return;
            }

            // A BlockLevel2 version also has a signature file. It is renamed as well when its path
            // contains the bucket and the listing has it, and it is recorded as a new FileVersion
            // with no file, the current time and the listed size.
            if (version.IsBlockLevel2)
            {
                BlockLevelFile blockLevelFile = connection.GetBlockLevel2File((IBackupVersion)version, BaseConnection.BlockLevel2FileType.Signature);
                if (blockLevelFile != null)
                {
                    string signatureFileCloudPath = ((ArchiveItem)blockLevelFile).GetCloudPath();
                    if (RemovePathBeforeBucket(ref signatureFileCloudPath, snowballConnection.Bucket))
                    {
                        string normalizedSignaturePath = NormalizeSnowballPath(signatureFileCloudPath, separatorReplacement, spaceReplacement);
                        ObjectVersions signatureVersions = null;
                        if (cloudVersions != null)
                            signatureVersions = cloudVersions.GetResponses()[normalizedSignaturePath];

                        if (signatureVersions == null)
                        {
                            Logger.Info(StringTable.GetString572(), normalizedSignaturePath, signatureFileCloudPath);
                        }
                        else
                        {
                            FileVersion newVersion = new FileVersion((TorbeRo.Backup.Engine.PlanHistory.File)null, DateTime.Now, ((ObjectVersionsBase)signatureVersions).GetSize());
                            QueueRename(amazonS3, snowballConnection, normalizedSignaturePath, signatureFileCloudPath, newVersion, renameQueue);
                        }
                    }
                }
            }

            // The request mirrors the version. Differential versions carry the parent's modify
            // date; other versions carry their simple flag, type, cloud path and MD5. A
            // block-level revision overrides the file type with BlockLevelRevision.
            CloudPathRequest request = new CloudPathRequest(version.HistoryPath);
            request.SetModifyDate(version.ModifyDateUTC);
            request.SetHasFileNameIV(version.FileNameIV != null);
            request.SetFileNameIV(version.FileNameIV);

            if (version.IsDifferential)
            {
                request.SetParentModifyDate(version.DifferentialParent.ModifyDateUTC);
                request.SetFileType(FileType.DifferentialFile);
            }
            else
            {
                request.SetIsSimple(version.isSimple);
                request.SetFileType(version.FileType);
                request.SetCloudPath(version.CloudPath);
                request.SetMD5(version.MD5);
            }

            if (version.BlockLevelRevision.HasValue)
            {
                request.SetBlockLevelRevision(version.BlockLevelRevision.Value);
                request.SetFileType(FileType.BlockLevelRevision);
            }

            string cloudPath = connection.GetCloudPath(request).GetNormalizedPath();

            if (RemovePathBeforeBucket(ref cloudPath, snowballConnection.Bucket))
            {
                string normalizedCloudPath = NormalizeSnowballPath(cloudPath, separatorReplacement, spaceReplacement);
                // A BlockLevel2 object missing from the listing is logged and skipped. Otherwise
                // its listed size overwrites the version's CompressedSize before the rename is
                // queued.
                if (version.IsBlockLevel2)
                {
                    ObjectVersions s3Versions = cloudVersions.GetResponses()[normalizedCloudPath];
                    if (s3Versions == null)
                    {
                        Logger.Info(StringTable.GetString573(), normalizedCloudPath);
                        continue;
                    }
                    version.CompressedSize = ((ObjectVersionsBase)s3Versions).GetSize();
                }

                QueueRename(amazonS3, snowballConnection, normalizedCloudPath, cloudPath, version, renameQueue);
            }
        }

        // Waits in 500 ms steps until the queue is idle. A cancel ends the wait early, and the
        // description is still cleared below.
        while (renameQueue.IsBusy())
        {
            if (cancelState != null && ((CancelState)cancelState).Cancelled)
            {
                Logger.Info((object)StringTable.GetString571());
                break;
            }
            Thread.Sleep(500);
        }

        ((BackupEngine)this).GetPlanStatus().Description = StringTable.Empty();
    }

    /// <summary>
    /// Drops everything up to and including the bucket name and the character after it. For
    /// "root/bkt/plan/a.txt" with bucket "bkt", IndexOf gives 5, and 5 + 3 + 1 = 9 leaves
    /// "plan/a.txt". The first occurrence is used. It returns false and leaves the path unchanged
    /// when the bucket name does not occur.
    /// </summary>
    private bool RemovePathBeforeBucket(ref string cloudPath, string bucket)
    {
        int bucketIndex = cloudPath.IndexOf(bucket);
        if (bucketIndex == -1)
            return false;
        cloudPath = cloudPath.Substring(bucketIndex + bucket.Length + 1);
        return true;
    }

    /// <summary>
    /// Always replaces one fixed token with separatorReplacement. A second token is replaced with
    /// spaceReplacement only when the engine setting UseSpaceReplacementForSnowball is on.
    /// </summary>
    private string NormalizeSnowballPath(string cloudPath, string separatorReplacement, string spaceReplacement)
    {
        string normalizedCloudPath = cloudPath.Replace(StringTable.GetString574(), separatorReplacement);
        if (EngineSettings.Instance.UseSpaceReplacementForSnowball)
        {
            normalizedCloudPath = normalizedCloudPath.Replace(StringTable.SpaceReplacement(), spaceReplacement);
        }
        return normalizedCloudPath;
    }

    /// <summary>
    /// Each rename goes into the queue as a batch holding one RenameTask with rename command
    /// arguments. The task gets the bucket, both paths, the version and the plan ID, and shares the
    /// run's cancel state.
    /// </summary>
    private void QueueRename(S3Client amazonS3, S3Connection snowballConnection, string targetPath, string sourcePath, FileVersion version, RenameQueue renameQueue)
    {
        Logger.Info(StringTable.GetString575(), targetPath, sourcePath);
        DeleteCommandArgs commandArgs = new DeleteCommandArgs((List<ArchiveItem>)null, CommandType.Rename, (object)null);
        RenameTask renameTask = new RenameTask(amazonS3, snowballConnection, snowballConnection.Bucket, targetPath, sourcePath, version, Plan().ID, cancelState);
        ((QueueTask)renameTask).SetCommandArgs(commandArgs);
        List<QueueTaskBase> taskCollection = new List<QueueTaskBase>();
        taskCollection.Add(renameTask);
        renameQueue.Enqueue(taskCollection);
    }

    /// <summary>
    /// Restores chosen logical file versions from the hybrid destination. It returns at once when
    /// already cancelled, throws when either the hybrid or the actual connection is missing, and
    /// resets the status counters and progress. It turns off file containers and, through the
    /// shared AdvancedOptions instance, decompression and decryption. It then matches the version
    /// IDs in a new history processor, commits and saves the search, calls DeleteExpiredFiles and
    /// starts the restore.
    /// </summary>
    private void RestoreLogicalFiles(List<int> versionIdArray, LogicalRestorePlan restorePlan)
    {
        try
        {
            if (cancelState != null && ((CancelState)cancelState).Cancelled)
            {
                return;
            }

            BaseConnection hybridConnection = Plan().GetActualHybridConnection();
            if (hybridConnection == null)
            {
                throw new Exception(string.Format(StringTable.GetString576(), base.GetRestoreBudget().ConnectionID));
            }
            hybridConnection.SetCloudOptions();

            ((BackupEngine)this).GetPlanStatus().ClearCurrentCounters();
            ((BackupEngine)this).GetPlanStatus().AdditionalClearCurrentCounters();
            ((BackupEngine)this).GetPlanStatus().ClearTotalCounters();
            ((BackupEngine)this).GetPlanStatus().Progress = 0;
            base.GetPendingBytes().ResetResync();
            base.GetPendingBytes().EnableStatusCommit();

            StatusNotifier.SetBandwidthSettings(new BandwidthPlanSettings()
            {
                PlanId = Plan().ID.ToString(),
                PlanConnectionType = PlanConnectionType.Cloud
            });

            BaseConnection connection = Plan().GetActualConnection();
            if (connection == null)
            {
                throw new Exception(string.Format(StringTable.GetString576(), base.GetRestoreBudget().HybridID));
            }

            connection.GetServer().GetOptions().SupportsCbFileContainers = false;
            AdvancedOptions.Instance.DoNotDecompressDecrypt = true;

            BackupCatalog databaseUtil = SqliteDatabaseAccessor.GetDatabaseUtil(connection, false);

            // planHost is a shared field. The update handler, the file-version handler,
            // DeleteExpiredFiles and StartRestore all work on the processor created here.
            planHost = CreateHistoryProcessor(hybridConnection);
            planHost.SetMaxItemSize(HybridRemainingSpace);
            planHost.AddUpdatedHandler(OnHistoryUpdated);
            base.GetPendingBytes().AddFileVersionAddedHandler(OnLogicalFileVersionAdded);

            ((BackupTaskImpl)(object)planHost).MatchList(versionIdArray);

            ((BackupEngine)this).GetPlanStatus().SearchFinished = true;

            base.GetPendingBytes().CommitSearchTaskList();
            Logger.Info((object)StringTable.GetString577());
            base.GetPendingBytes().SaveStatus();
            Thread.Sleep(1000);

            DeleteExpiredFiles(((BackupTaskImpl)(object)planHost).Queue);
            ((HybridUploadTask)(object)planHost).StartRestore(Plan(), 0, null, ((BackupTaskImpl)(object)planHost).FilesToRestore, ((BackupTaskImpl)(object)planHost).FilesToClone, databaseUtil, restorePlan);
        }
        finally
        {
            // Runs on every exit, including the early cancel return. It switches the catalog back
            // to the job connection's destination when the current one differs.
            Logger.Info(StringTable.GetString578(), cancelState != null ? ((CancelState)cancelState).Cancelled : false);
            int destinationId = Catalog.GetDestinationId(((BackupSession)BackupJob).GetConnection());
            Logger.Trace(StringTable.GetString579(), Catalog.GetCurrentDestinationId(), destinationId);
            if (destinationId != Catalog.GetCurrentDestinationId())
            {
                Catalog.SelectDestination(destinationId);
            }
        }
    }

    /// <summary>
    /// Hands planHost to the base member named ToWebActionInfo and then to the OnFileVersionAdded
    /// hook.
    /// </summary>
    private void OnLogicalFileVersionAdded(object sender, ItemEventArgs e)
    {
        base.ToWebActionInfo(planHost);
        OnFileVersionAdded(e);
    }

    /// <summary>
    /// Empty hook that derived engines can override. RestoreLogicalFiles calls it with the history
    /// processor's queue just before StartRestore.
    /// </summary>
    public virtual void DeleteExpiredFiles(List<QueueItem> queue)
    {
    }

    /// <summary>
    /// Empty hook that derived engines can override. It runs on each file version event during a
    /// logical restore, after the base ToWebActionInfo call.
    /// </summary>
    public virtual void OnFileVersionAdded(ItemEventArgs e)
    {
    }

    /// <summary>
    /// Restores the given version IDs with no restore plan, so StartRestore receives null for it.
    /// </summary>
    protected void ToWebActionInfo(List<int> versionIdArray)
    {
        Logger.Info((object)StringTable.GetString580());
        Logger.Trace(StringTable.GetString581(), versionIdArray.Count);
        RestoreLogicalFiles(versionIdArray, null);
    }

    /// <summary>
    /// restorePlan must not be null, because its lists are read for the log line before the restore
    /// starts.
    /// </summary>
    protected void RestoreLogicalFilesFromPlan(List<int> versionIdArray, LogicalRestorePlan restorePlan)
    {
        Logger.Info((object)StringTable.GetString582());
        Logger.Trace(StringTable.GetString583(), versionIdArray.Count, ((RestoreLists)restorePlan.GetLists()).GetFilesToRestore().Count, ((RestoreLists)restorePlan.GetLists()).GetFilesToClone().Count);
        RestoreLogicalFiles(versionIdArray, restorePlan);
    }

    /// <summary>
    /// Restores a hybrid plan's logical zero files from the cloud. After the same connection checks
    /// and counter resets as RestoreLogicalFiles, it throws when the plan has no record (ID 0) and
    /// stores RestoreStarted. Each file version becomes a PlanItemHybrid keyed by its normalized
    /// cloud path, and simple-broken versions are kept apart. Exchange plans also group their items
    /// into database sets. The items then go to a new history processor and to StartRestore.
    /// </summary>
    protected new void RaisePlanFlag()
    {
        try
        {
            BaseConnection hybridConnection = Plan().GetActualHybridConnection();
            if (hybridConnection == null)
            {
                throw new Exception(string.Format(StringTable.GetString576(), base.GetRestoreBudget().ConnectionID));
            }
            hybridConnection.SetCloudOptions();

            ((BackupEngine)this).GetPlanStatus().ClearCurrentCounters();
            ((BackupEngine)this).GetPlanStatus().AdditionalClearCurrentCounters();
            ((BackupEngine)this).GetPlanStatus().ClearTotalCounters();
            ((BackupEngine)this).GetPlanStatus().Progress = 0;
            base.GetPendingBytes().ResetResync();
            base.GetPendingBytes().EnableStatusCommit();

            StatusNotifier.SetBandwidthSettings(new BandwidthPlanSettings()
            {
                PlanId = Plan().ID.ToString(),
                PlanConnectionType = PlanConnectionType.Cloud
            });

            int recordId = SqliteDatabaseAccessor.BaseDatabaseUtil.GetPlanId(base.GetRestoreBudget().ID.ToString());
            if (recordId == 0)
            {
                throw new Exception(string.Format(StringTable.GetString584(), base.GetRestoreBudget().ID));
            }
            // The record is marked RestoreStarted before the actual connection is checked, so a
            // missing connection leaves that status stored.
            SqliteDatabaseAccessor.BaseDatabaseUtil.SetImportStatus(base.GetRestoreBudget().ID.ToString(), ImportStatus.RestoreStarted);

            BaseConnection connection = Plan().GetActualConnection();
            if (connection == null)
            {
                throw new Exception(string.Format(StringTable.GetString576(), base.GetRestoreBudget().HybridID));
            }
            connection.GetServer().GetOptions().SupportsCbFileContainers = false;
            AdvancedOptions.Instance.DoNotDecompressDecrypt = true;

            BackupCatalog databaseUtil = SqliteDatabaseAccessor.GetDatabaseUtil(connection, false);

            PlanItems planItems = new PlanItems();

            Dictionary<string, PlanItemHybrid> filesToBeRestored = new Dictionary<string, PlanItemHybrid>();
            int connectionId = databaseUtil.GetDestinationId(connection);
            int hybridConnectionId = databaseUtil.GetDestinationId(hybridConnection);
            string encryptionPassword = Plan().EncryptionPassword;

            List<FileVersion> brokenVersions = new List<FileVersion>();
            List<Dictionary<string, PlanItemHybrid>> collectionRestored;
            foreach (FileVersion fileVersion in databaseUtil.GetLogicalZeroFiles(recordId, connectionId, hybridConnectionId))
            {
                // A cancel returns without starting the restore; the finally block still resets
                // the destination.
                if (cancelState != null && ((CancelState)cancelState).Cancelled)
                {
                    Logger.Info((object)StringTable.GetString585());
                    return;
                }

                FileVersion differentialParent = null;
                if (fileVersion.IsDifferential)
                {
                    differentialParent = databaseUtil.GetVersionById(fileVersion.DBDifferentialParentID);
                }

                // The cloud path is computed with the encoded path cleared, and then the encoded
                // path is put back, so the item's stored request still carries it.
                CloudPathRequest request = new CloudPathRequest(fileVersion, encryptionPassword, differentialParent);
                string encodedCloudPath = request.GetEncodedCloudPath();
                request.SetEncodedCloudPath(null);

                string cloudPath = connection.GetCloudPath(request).GetNormalizedPath();
                request.SetEncodedCloudPath(encodedCloudPath);

                Logger.Info(StringTable.GetString586(), cloudPath, fileVersion.IsDifferential, fileVersion.IsBlockLevel2);

                // Differential and BlockLevel2 versions are cut back to the folder before their
                // data file name, so all versions stored in one folder share one key. The name
                // must occur in the path, because LastIndexOf would return -1 and Substring would
                // throw.
                if (fileVersion.IsDifferential)
                {
                    cloudPath = cloudPath.Substring(0, cloudPath.LastIndexOf(BaseConnection.DifferentialDataFileName, StringComparison.OrdinalIgnoreCase));
                }
                else if (fileVersion.IsBlockLevel2)
                {
                    string blockLevelFileName = string.Format(StringTable.GetString587(), fileVersion.BlockLevelRevision);
                    cloudPath = cloudPath.Substring(0, cloudPath.LastIndexOf(blockLevelFileName, StringComparison.OrdinalIgnoreCase));
                }

                string bucketPath = StringTable.Empty();
                // A trailing backslash is remembered, and the path separator is appended after
                // PathNormalizer runs.
                if (cloudPath[cloudPath.Length - 1] == '\\')
                {
                    bucketPath = StringTable.PathSeparator();
                }

                cloudPath = PathNormalizer.Normalize(cloudPath) + bucketPath;

                long fileSize = 0L;
                long originalSize = 0L;
                if (fileVersion.OriginalSize.HasValue)
                {
                    originalSize = fileVersion.OriginalSize.Value;
                }
                // CompressedSize becomes the item size. OriginalSize falls back to 0 when it is
                // unknown.
                fileSize = fileVersion.CompressedSize;

                Logger.Debug(StringTable.GetString588(), fileVersion.HistoryPath, cloudPath, request.HasFileNameIV(), fileVersion.IsBroken, fileVersion.Broken);

                // Duplicate keys are resolved by broken state. A simple-broken version goes only
                // to brokenVersions. If the stored item is whole and the new one broken, the
                // stored item takes the new version's fields, and its size is only allowed to
                // grow. If the stored item is broken and the new one whole, the stored one stays.
                // If both are in the same state, the key is removed, so three whole versions on
                // one key give add, remove, add.
                if (fileVersion.Broken == BrokenType.Simple)
                {
                    brokenVersions.Add(fileVersion);
                }
                else if (filesToBeRestored.ContainsKey(cloudPath))
                {
                    PlanItemHybrid item = filesToBeRestored[cloudPath];
                    Logger.Debug(StringTable.GetString589(), cloudPath, fileVersion.HistoryPath, fileVersion.IsBroken, fileVersion.ModifyDateUTC, item.IsBroken, item.ModifiedDateTimeUTC);
                    if (!item.IsBroken && fileVersion.IsBroken)
                    {
                        PlanItemHybrid cfi = filesToBeRestored[cloudPath];
                        cfi.HistoryPath = fileVersion.HistoryPath;
                        cfi.IdFileVersionHybrid = fileVersion.DBId;
                        cfi.IdFileVersion = item.IdFileVersion;
                        if (cfi.FileSize < fileSize)
                        {
                            cfi.FileSize = fileSize;
                        }
                        cfi.OriginalSize = originalSize;
                        cfi.ModifiedDateTimeUTC = fileVersion.ModifyDateUTC;
                        cfi.IsBroken = fileVersion.IsBroken;
                        cfi.Parameters = request;
                        cfi.DifferentialPageSize = fileVersion.DifferentialPageSize;
                        cfi.DBDifferentialParentID = fileVersion.DBDifferentialParentID;
                    }
                    else if (item.IsBroken && !fileVersion.IsBroken)
                    {
                        Logger.Info(StringTable.GetString590(), cloudPath);
                    }
                    else
                    {
                        Logger.Info(StringTable.GetString591(), fileVersion.HistoryPath);
                        filesToBeRestored.Remove(cloudPath);
                    }
                }
                else
                {
                    filesToBeRestored.Add(cloudPath, new PlanItemHybrid(cloudPath)
                    {
                        HistoryPath = fileVersion.HistoryPath,
                        IdFileVersion = fileVersion.DBId,
                        FileSize = fileSize,
                        OriginalSize = originalSize,
                        ModifiedDateTimeUTC = fileVersion.ModifyDateUTC,
                        IsBroken = fileVersion.IsBroken,
                        Parameters = request,
                        DBDifferentialParentID = fileVersion.DBDifferentialParentID,
                        DifferentialPageSize = fileVersion.DifferentialPageSize,
                        Plan = Plan(),
                        Entropy = fileVersion.Entropy,
                        IsRansomwareEncrypted = fileVersion.IsRansomwareEncrypted
                    });
                }
            }

            // With no items and no broken versions, the method returns here and leaves the record
            // at RestoreStarted.
            if (filesToBeRestored.Count == 0 && brokenVersions.Count == 0)
            {
                Logger.Info(StringTable.GetString592(), hybridConnection.BackupPath);
                return;
            }

            collectionRestored = new List<Dictionary<string, PlanItemHybrid>>();

            // For Exchange plans, each BlockLevelRevision item starts a group, oldest first. Its
            // database folder prefix is found from one of two markers before its file name, or
            // from a layout where a folder named after the file without its extension comes first;
            // if none matches, it throws. The group takes every unused item no newer than it whose
            // path holds the prefix, newest first, and keeps one item per history path. Only the
            // kept items are marked IsUse.
            if (Plan() is BackupExchangePlan)
            {
                List<PlanItemHybrid> dbItems = filesToBeRestored.Values.Where(w => w.Parameters.GetFileType() == FileType.BlockLevelRevision).OrderBy(o => o.ModifiedDateTimeUTC).ToList();
                for (int i = 0; i < dbItems.Count; i++)
                {
                    PlanItemHybrid ri = dbItems[i];
                    string fileName = System.IO.Path.GetFileName(ri.HistoryPath);
                    int start = ri.HistoryPath.IndexOf(StringTable.GetString593() + fileName);
                    if (start == -1)
                    {
                        start = ri.HistoryPath.IndexOf(StringTable.GetString594() + fileName);
                    }

                    string fileNameWithoutExtension = System.IO.Path.GetFileNameWithoutExtension(ri.HistoryPath);
                    bool oldFormatPath = false;
                    if (start == -1)
                    {
                        start = ri.HistoryPath.IndexOf(StringTable.PathSeparator() + fileNameWithoutExtension + StringTable.PathSeparator() + fileName);
                        if (start > -1)
                        {
                            oldFormatPath = true;
                        }
                    }
                    if (start == -1)
                    {
                        Logger.Error(StringTable.GetString595(), ri.HistoryPath);
                        throw new Exception(StringTable.GetString596());
                    }
                    string path = ri.HistoryPath.Substring(0, start);
                    Dictionary<string, PlanItemHybrid> pifForListFile = new Dictionary<string, PlanItemHybrid>();
                    List<PlanItemHybrid> pifList = null;
                    if (oldFormatPath)
                    {
                        pifList = filesToBeRestored.Values.Where(p => p.ModifiedDateTimeUTC <= ri.ModifiedDateTimeUTC && (p.HistoryPath.IndexOf(path + StringTable.PathSeparator() + fileNameWithoutExtension + StringTable.PathSeparator()) > -1 || p.HistoryPath.IndexOf(path + StringTable.GetString594()) > -1) && !p.IsUse).OrderByDescending(o => o.ModifiedDateTimeUTC).ToList();
                        Logger.Info(StringTable.GetString597(), pifList.Count, ri.HistoryPath);
                    }
                    else
                    {
                        pifList = filesToBeRestored.Values.Where(p => p.ModifiedDateTimeUTC <= ri.ModifiedDateTimeUTC && p.HistoryPath.IndexOf(path) > -1 && !p.IsUse).OrderByDescending(o => o.ModifiedDateTimeUTC).ToList();
                    }
                    for (int j = 0; j < pifList.Count; j++)
                    {
                        if (!pifForListFile.ContainsKey(pifList[j].HistoryPath))
                        {
                            pifForListFile.Add(pifList[j].HistoryPath, pifList[j]);
                            pifList[j].IsUse = true;
                        }
                    }
                    collectionRestored.Add(pifForListFile);
                    Logger.Info(StringTable.GetString598(), ri.HistoryPath, pifForListFile.Count);
                }

                // After the revision groups, every unused item of any type except FullFile and
                // BlockLevelSignature becomes a group of one, in date order.
                dbItems = filesToBeRestored.Values.Where(w => !w.IsUse && w.Parameters.GetFileType() != FileType.FullFile && w.Parameters.GetFileType() != FileType.BlockLevelSignature).OrderBy(o => o.ModifiedDateTimeUTC).ToList();
                for (int i = 0; i < dbItems.Count; i++)
                {
                    Dictionary<string, PlanItemHybrid> pifForFile = new Dictionary<string, PlanItemHybrid>();
                    pifForFile.Add(dbItems[i].HistoryPath, dbItems[i]);
                    collectionRestored.Add(pifForFile);
                    dbItems[i].IsUse = true;
                }
                Logger.Info(StringTable.GetString599(), collectionRestored.Count);
            }
            // Every item goes into planItems whether grouped or not. Non-Exchange plans pass an
            // empty group list to StartRestore.
            foreach (PlanItemHybrid pifh in filesToBeRestored.Values)
            {
                planItems.Add(pifh);
            }

            // A default upload job is created only when none exists, so an existing one keeps its
            // state.
            if (base.GetPendingBytes() == null)
            {
                base.ToWebActionInfo((ArchiveErrorContext)new DefaultUploadJob(base.GetRestoreBudget().ID, Catalog, ((BackupEngine)this).GetPlanStatus(), base.GetErrorTracker(), false));
            }

            planHost = CreateHistoryProcessor(hybridConnection, planItems);
            planHost.SetMaxItemSize(HybridRemainingSpace);
            planHost.AddUpdatedHandler(OnHistoryUpdated);
            base.GetPendingBytes().AddFileVersionAddedHandler(OnPlanHostFileVersionAdded);
            planHost.SetRestoreItems(planItems, new PlanItems(), Plan().ID);

            ((BackupEngine)this).GetPlanStatus().SearchFinished = true;

            base.GetPendingBytes().CommitSearchTaskList();
            Logger.Info((object)StringTable.GetString577());
            base.GetPendingBytes().SaveStatus();
            Thread.Sleep(1000);

            ((HybridUploadTask)(object)planHost).StartRestore(Plan(), recordId, collectionRestored, ((HybridUploadTask)(object)planHost).RestoreQueue, brokenVersions, databaseUtil, null);
            return;
        }
        catch
        {
            throw;
        }
        finally
        {
            int destinationId = Catalog.GetDestinationId(((BackupSession)BackupJob).GetConnection());
            Logger.Trace(StringTable.GetString579(), Catalog.GetCurrentDestinationId(), destinationId);
            if (destinationId != Catalog.GetCurrentDestinationId())
            {
                Catalog.SelectDestination(destinationId);
            }
        }
    }

    /// <summary>
    /// Each update runs the space check on the operation, then passes the sender to the base
    /// ToWebActionInfo member as a BackupHistory, or as null when the sender is some other type.
    /// </summary>
    private void OnHistoryUpdated(object sender, EventArgs<BackupOperation> e)
    {
        Logger.Trace(StringTable.GetString600(), e.Params.GetFileCount());
        SetItemPath(e.Params, false);
        base.ToWebActionInfo(sender as BackupHistory);
    }

    /// <summary>
    /// A restore-only connection is refused with WrongBaseConnectionException, while a null
    /// connection is passed through to the job. Every Ignore flag set below is turned on.
    /// </summary>
    protected BackupJob2 CreateBackupJob(BaseConnection connection, bool saveErrorStatus = false)
    {
        if (connection != null && connection.IsRestoreOnly)
        {
            throw new TorbeRo.Backup.Engine.Exceptions.WrongBaseConnectionException();
        }

        BackupJob2 backupJob = new BackupJob2(connection, saveErrorStatus);
        backupJob.SetIgnoreUserAbort(true);
        backupJob.SetIgnoreRestore(true);
        backupJob.SetIgnoreWrite(true);
        backupJob.SetIgnoreAppend(true);
        backupJob.SetIgnoreRead(true);
        backupJob.SetIgnoreBackup(true);
        backupJob.SetIgnoreDelete(true);
        backupJob.SetIgnoreList(true);
        return backupJob;
    }

    /// <summary>
    /// Builds the history processor used by RestoreLogicalFiles. The plan's compression and
    /// encryption flags are read before the options turn them off, so the task still receives the
    /// original values as separate arguments. Block-level, differential, VSS and fast NTFS scan are
    /// also turned off. The new job's queue is capped at 100 entries, and completion goes to
    /// OnHistoryCompleted.
    /// </summary>
    private BackupHistory CreateHistoryProcessor(BaseConnection connection)
    {
        BackupJob2 backupJob = CreateBackupJob(connection, BackupJob.IsEnabled());
        backupJob.MaxQueueCount = 100;

        BackupOptions options = base.GetBackupSettings2();
        bool useCompression = options.UseCompression;
        bool useEncryption = options.UseEncryption;
        options.UseBlockLevelUpload = false;
        options.UseDifferentialUpload = false;
        options.AlwaysUseVSS = false;
        options.UseFastNtfsScan = false;
        options.UseCompression = false;
        options.UseEncryption = false;

        // ReBackupModifiedSinceUTC is copied only when the base plan object is a Plan.
        if ((object)base.GetRestoreBudget() is TorbeRo.Backup.Engine.Plan.Plan)
        {
            options.ReBackupModifiedSinceUTC = ((TorbeRo.Backup.Engine.Plan.Plan)(object)base.GetRestoreBudget()).ReBackupModifiedSinceUTC;
        }

        connection.SetBackupOptions(true, options);
        PlanFileSource planSource = new PlanFileSource(options, BackupJob, backupJob, Plan().ID, (ICancelable)cancelState);
        BackupFileProcessor processor = new BackupFileProcessor(options, BackupJob, Plan().ID, (ICancelable)cancelState);

        ((BackupSession)BackupJob).ClearOptions();

        // The plain file processor is passed as the main source and the plan file source as the
        // hybrid one, with an empty base backup path.
        BackupHistory history = CreateFileTask(connection, StringTable.Empty(), options, BackupJob, backupJob, processor, planSource, Plan().ID, (ICancelable)cancelState, ((BackupEngine)this).GetPlanStatus(), null, useCompression, useEncryption, base.GetErrorTracker());
        history.Completed += OnHistoryCompleted;
        history.SetIsHybrid(true);
        history.AddRansomwareHandler(RecordRansomware);
        return history;
    }

    /// <summary>
    /// Makes the same option changes as the other overload, but for RaisePlanFlag's item list.
    /// There is no queue cap, a HybridFileProcessor serves as the hybrid source, the hybrid plan's
    /// record ID is the base backup path, and completion goes to OnHybridHistoryCompleted.
    /// </summary>
    private BackupHistory CreateHistoryProcessor(BaseConnection connection, PlanItems itemCollection)
    {
        BackupJob2 backupJob = CreateBackupJob(connection, BackupJob.IsEnabled());

        BackupOptions options = base.GetBackupSettings2();
        bool useCompression = options.UseCompression;
        bool useEncryption = options.UseEncryption;
        options.UseBlockLevelUpload = false;
        options.UseDifferentialUpload = false;
        options.AlwaysUseVSS = false;
        options.UseFastNtfsScan = false;
        options.UseCompression = false;
        options.UseEncryption = false;

        // For an Exchange plan, ReBackupModifiedSinceUTC comes from Plan(). The check below
        // overwrites it when the base plan object is a Plan.
        if ((object)Plan() is BackupExchangePlan)
        {
            options.ReBackupModifiedSinceUTC = ((BackupExchangePlan)(object)Plan()).ReBackupModifiedSinceUTC;
        }

        if ((object)base.GetRestoreBudget() is TorbeRo.Backup.Engine.Plan.Plan)
        {
            options.ReBackupModifiedSinceUTC = ((TorbeRo.Backup.Engine.Plan.Plan)(object)base.GetRestoreBudget()).ReBackupModifiedSinceUTC;
        }

        connection.SetBackupOptions(true, options);
        BackupFileProcessor processor = new BackupFileProcessor(options, BackupJob, Plan().ID, (ICancelable)cancelState);
        BackupFileProcessor hybridProcessor = new HybridFileProcessor(options, backupJob, Plan().ID, (ICancelable)cancelState);

        ((BackupSession)BackupJob).ClearOptions();

        BackupHistory history = CreateFileTask(connection, ToWebActionInfo((BaseBackupPlan)(object)Plan()), options, BackupJob, backupJob, processor, hybridProcessor, Plan().ID, (ICancelable)cancelState, ((BackupEngine)this).GetPlanStatus(), itemCollection, useCompression, useEncryption, base.GetErrorTracker());
        history.Completed += OnHybridHistoryCompleted;
        history.SetIsHybrid(true);
        history.AddRansomwareHandler(RecordRansomware);
        return history;
    }

    /// <summary>
    /// The default builds a HybridUploadTask from this engine's BackupJob, plan ID, cancel state
    /// and plan status. The backupJob, hybridBackupJob, id, cancelController and status arguments
    /// are not read here, and derived engines can override the method.
    /// </summary>
    public virtual BackupHistory CreateFileTask(BaseConnection connection, string baseBackupPath, IBackupFileSettings options, BackupJob2 backupJob, BackupJob2 hybridBackupJob, BackupFileSource source, BackupFileSource hybridSource, Guid id, ICancelable cancelController, PlanStatus status, PlanItems itemCollection, bool useCompression, bool useEncryption, BackupTaskContext context)
    {
        return new HybridUploadTask(connection, baseBackupPath, options, BackupJob, source, hybridSource, Plan().ID, (ICancelable)cancelState, ((BackupEngine)this).GetPlanStatus(), itemCollection, useCompression, useEncryption, GetRunContext(), context);
    }

    /// <summary>
    /// A non-hybrid plan gives an empty string. A hybrid plan gives its database record ID as text,
    /// where this class treats ID 0 as no record.
    /// </summary>
    public string ToWebActionInfo(BaseBackupPlan plan)
    {
        if (!plan.IsHybrid())
        {
            return StringTable.Empty();
        }
        return SqliteDatabaseAccessor.BaseDatabaseUtil.GetPlanId(plan.ID.ToString()).ToString();
    }

    /// <summary>
    /// Builds the retention delete list against the hybrid destination. The catalog is switched to
    /// the hybrid connection's destination while BuildRetentionItems runs, and the finally block
    /// switches it back even when that call throws.
    /// </summary>
    protected new List<DeleteItem> IsPaused()
    {
        List<DeleteItem> deleteItems = null;
        ((BackupSession)BackupJob).ClearOptions();
        int previousDestinationId = Catalog.GetDestinationId(Connection2);
        try
        {
            BaseConnection hybridConnection = Plan().GetActualHybridConnection();
            BackupJob2 backupJob = CreateBackupJob(hybridConnection, BackupJob.IsEnabled());
            int hybridDestinationId = Catalog.GetDestinationId(hybridConnection);
            Catalog.SelectDestination(hybridDestinationId);
            deleteItems = BuildRetentionItems(backupJob, base.GetRestoreBudget());
            Logger.Trace(StringTable.GetString601(), deleteItems.Count);
        }
        finally
        {
            Catalog.SelectDestination(previousDestinationId);
        }
        return deleteItems;
    }

    /// <summary>
    /// Always throws here, so any engine that reaches IsPaused must override this method.
    /// </summary>
    protected virtual List<DeleteItem> BuildRetentionItems(BackupJob2 backupJob, RetentionPolicy policy)
    {
        throw new Exception(StringTable.GetString602());
    }

    /// <summary>
    /// Runs the delete stage. The delete counters are zeroed first. Without an interrupt, progress
    /// goes to 85, and deletion is skipped when ransomware was detected, when save-in-cloud info
    /// exists or when the base GetHandlers check is false. Otherwise the status becomes DELETING
    /// unless it is in one of the six listed modes, the delete queue is built and awaited, and
    /// positive counts and sizes are reported. The final status call and PlanFileStatistics run in
    /// every case.
    /// </summary>
    protected override void GetErrorCollector()
    {
        ((BackupEngine)this).GetPlanStatus().FilesToDeleteCount = 0;
        ((BackupEngine)this).GetPlanStatus().DeletedFileCount = 0;

        if (InterruptReason == EngineInterruptedReason.None)
        {
            ((BackupEngine)this).GetPlanStatus().Progress = 85;

            if (((BackupEngine)this).GetPlanStatus().IsRansomwareDetected)
            {
                Logger.Warn(StringTable.GetString603());
            }
            else if (base.GetPendingBytes().GetSaveInCloudInfo() == null && base.GetHandlers())
            {
                if (!CloudTypeMatcher.IsAnyOf(((BackupEngine)this).GetPlanStatus().Mode, new object[] { ExecutionStatus.PREVIEW_RESTORE, ExecutionStatus.PREVIEW_RESTORE_FINISHED, ExecutionStatus.PURGING, ExecutionStatus.DELETED, ExecutionStatus.MAINTPLAN_STOPPED, ExecutionStatus.MAINTPLAN_FINISHED }))
                {
                    ((BackupEngine)this).GetPlanStatus().Save(ExecutionStatus.DELETING);
                }

                base.ToWebActionInfo(StringTable.GetString604());
                base.ToWebActionInfo(StringTable.GetString605());

                using (DataWriter dataWriter = ((BackupEngine)this).CreateTransfer(Catalog, true))
                {
                    OnQueueReady(dataWriter);
                    ((BackupEngine)this).GetPlanStatus().FilesToDeleteCount = dataWriter.GetFilesToDeleteCount();
                    WaitForTransfer();

                    if (dataWriter.DeletedCount > 0)
                        ReportWriter2.WriteDeletedCount(dataWriter.DeletedCount, StringTable.GetString606(), Plan().ID, Connection(), DateTime.Now, 0);
                    if (dataWriter.DeletedSize > 0)
                        ReportWriter2.WriteDeletedSize(dataWriter.DeletedSize, StringTable.GetString606(), Plan().ID, Connection(), DateTime.Now, 0);
                }
                Logger.Info(StringTable.GetString607(), ((BackupEngine)this).GetPlanStatus().FilesToDeleteCount);
            }
            ((BackupEngine)this).GetPlanStatus().Progress = 100;
        }

        ((BackupEngine)this).ToWebActionInfo(StringTable.GetString608());

        PlanFileStatistics.Run(base.GetRestoreBudget(), planStatus, (ICancelable)cancelState);
    }

    /// <summary>
    /// After the base start, a plan with a hybrid connection reports that destination's total plan
    /// uploads as usage.
    /// </summary>
    protected override void OnAfterStart()
    {
        base.OnAfterStart();
        BaseConnection hybridConnection = Plan().GetActualHybridConnection();
        if (hybridConnection != null)
        {
            long totalSize = SqliteDatabaseAccessor.GetDatabaseUtil(hybridConnection, false).GetTotalPlanUploads(true);
            MBSWebHelper.ReportUsage(hybridConnection, totalSize, (ICancelable)cancelState, ReportType.Usage);
        }
    }

    /// <summary>
    /// The session must be a BackupJob2 at run time, or the cast throws InvalidCastException.
    /// </summary>
    protected virtual BackupFileSource CreateFileSource(IBackupFileSettings options, BackupSession session, Guid id, ICancelable cancelController)
    {
        return new BackupFileProcessor(options, (BackupJob2)(object)session, id, cancelController);
    }

    /// <summary>
    /// Hides the base member; calls to base.GetErrorTracker() in this class reach the base one
    /// instead.
    /// </summary>
    protected new BackupSession GetErrorTracker()
    {
        return BackupJob;
    }

    /// <summary>
    /// The name carries the connection ID, or an empty ID when there is no connection, so all runs
    /// on one connection share one mutex.
    /// </summary>
    private string GetMutexName()
    {
        return string.Format(StringTable.GetString609(), StringTable.GetString610(), Connection() == null ? string.Empty : Connection().ID.ToString());
    }

    /// <summary>
    /// Does nothing unless the plan saves itself in the cloud. An existing mutex marks this run as
    /// busy and leaves the mutex unowned; otherwise this run creates the mutex and owns it until
    /// ReleaseSaveInCloud.
    /// </summary>
    private void LockSaveInCloud()
    {
        if (Plan2.SavePlanInCloud)
        {
            string mutexName = GetMutexName();
            if (MutexManager.Exists(mutexName))
            {
                Logger.Debug(StringTable.GetString611(), Connection() == null ? string.Empty : Connection().DisplayName);
                saveInCloudBusy = true;
                return;
            }
            MutexManager.Create(mutexName);
            ownsSaveInCloudMutex = true;
        }
    }

    /// <summary>
    /// A failed release is logged and leaves ownsSaveInCloudMutex true.
    /// </summary>
    private void ReleaseSaveInCloud()
    {
        if (ownsSaveInCloudMutex)
        {
            try
            {
                MutexManager.Release(GetMutexName());
                ownsSaveInCloudMutex = false;
            }
            catch (Exception ex)
            {
                Logger.Error((object)StringTable.GetString612(), ex);
            }
        }
    }

    /// <summary>
    /// Adds simple files to the history: the plan file under the backup instance ID, the engine
    /// settings file when a settings instance ID exists, and the UI settings file when it exists on
    /// disk.
    /// </summary>
    protected new void ToWebActionInfo(BackupHistory backupHistory)
    {
        string backupId = BackupInstanceHelper.GetBackupInstanceId(Plan(), false);
        backupHistory.AddSimpleFile(backupId, PlanCleaner.GetPlanFileName(Plan()));
        string settingsId = BackupInstanceHelper.GetSettingsInstanceId(new List<Guid>());
        if (settingsId != null)
        {
            backupHistory.AddSimpleFile(settingsId, EngineSettings.FileName);
        }
        if (FileOps.Exists(EngineSettings.UISettings))
        {
            backupHistory.AddSimpleFile(EngineSettings.UISettings, EngineSettings.UISettings);
        }
    }

    /// <summary>
    /// The archive writer's current errors are copied into the error collector before the base
    /// resolves errors.
    /// </summary>
    protected override void ResolveErrors()
    {
        if (GetPendingBytes() != null)
        {
            foreach (BaseError error in GetPendingBytes().GetErrors().GetListCurrentErrors())
            {
                ((BackupEngine)this).GetErrorCollector().AddError(error);
            }
        }
        base.ResolveErrors();
    }

    /// <summary>
    /// The writer is disposed first, then the mutex is released, then the base cleanup runs.
    /// </summary>
    public override void Dispose()
    {
        if (GetPendingBytes() != null)
        {
            GetPendingBytes().Dispose();
        }
        ReleaseSaveInCloud();
        base.Dispose();
    }

    /// <summary>
    /// Collects the block-level signature of a copied file. It stops with a log entry when the path
    /// has no index entry or no unbroken version. It stops silently when the first unbroken version
    /// is not BlockLevel2, or when that version is already in the catalog. A found signature is
    /// marked to skip download and always becomes a DiskImageRestoreRequest; if a cold-storage
    /// object reports itself unavailable, it also becomes a RestoreFileItem.
    /// </summary>
    public new void ToWebActionInfo(string historyPath)
    {
        BackupMetadataIndex index = BackupJob.FindIndex(historyPath);
        if (index == null || index.GetEntry() == null)
        {
            Logger.Info(StringTable.GetString613(), historyPath);
            return;
        }

        ArchiveFileInfo version = index.GetVersions().FirstOrDefault(v => !v.IsBroken);
        if (version == null)
        {
            Logger.Info(StringTable.GetString614(), historyPath);
            return;
        }

        if (!version.IsBlockLevel2)
        {
            return;
        }

        if (Catalog != null && (object)version is ProgressParams)
        {
            ProgressParams versionParams = (ProgressParams)(object)version;
            if (Catalog.FindVersion(versionParams.GetFileVersion().DBId) == null)
            {
                BlockLevelFile blockLevelFile = Connection().GetBlockLevel2File((IBackupVersion)version, BaseConnection.BlockLevel2FileType.Signature);
                int? revision;
                // A missing signature file is logged with its revision, or with -1 when there is
                // none, and nothing is queued.
                if (blockLevelFile == null)
                {
                    string format = StringTable.GetString615();
                    revision = ((ArchiveFileInfo)versionParams).BlockLevelRevision;
                    Logger.Debug((object)string.Format(format, revision.HasValue ? revision.GetValueOrDefault() : -1, version.HistoryPath));
                    return;
                }

                blockLevelFile.SetSkipDownload(true);
                ColdStorageObject coldStorageObject = (object)blockLevelFile as ColdStorageObject;
                // Objects that are not cold storage count as available.
                bool isAvailable = true;
                if (coldStorageObject != null)
                {
                    isAvailable = coldStorageObject.IsAvailable((ICancelable)cancelState);
                }

                DiskImageRestoreRequest request = new DiskImageRestoreRequest();
                request.BlockFile = blockLevelFile;
                request.Volume = (FileReference)(object)index;
                request.Version = version;
                DiskImageRequests.Add(request);

                if (!isAvailable)
                {
                    revision = ((ArchiveFileInfo)versionParams).BlockLevelRevision;
                    Logger.Info(StringTable.GetString616(), new object[] { ((ArchiveItem)blockLevelFile).GetCloudPath(), revision.HasValue ? revision.GetValueOrDefault() : -1 });

                    RestoreFileItem restoreItem = new RestoreFileItem();
                    restoreItem.BlockFile = blockLevelFile;
                    restoreItem.Version = version;
                    RestoreFileItems.Add(restoreItem);
                }
            }
        }
    }

    /// <summary>
    /// Creates the restore queue once for the plan's actual connection. It gets the NTFS permission
    /// setting only for a RestorePlan, plus the plan status and the encryption password, and the
    /// same password is written as the global decryption password at that time.
    /// </summary>
    protected new IRestoreQueue IsIncremental()
    {
        if (restoreQueue == null)
        {
            restoreQueue = new IRestoreQueue(Plan().ID, Plan().GetActualConnection());
            if ((object)Plan() is RestorePlan)
            {
                restoreQueue.SetApplyNtfsPermissions(((RestorePlan)(object)Plan()).RestoreNTFSPermissions);
            }
            restoreQueue.SetPlanStatus(((BackupEngine)this).GetPlanStatus());
            restoreQueue.SetPassword(Plan().EncryptionPassword);

            EngineConfiguration.GetInstance().GetSettings().AdvancedOptions.DecryptionPassword = Plan().EncryptionPassword;
        }
        return restoreQueue;
    }

    /// <summary>
    /// Does nothing when RestoreFileItems is empty. Only items backed by a cold-storage object are
    /// queued as restore tasks with their version's backup settings and remembered in
    /// DelayedBlockLevelFiles. The queue is started once, and only when at least one task was
    /// added.
    /// </summary>
    protected new void IsTrueFull()
    {
        if (RestoreFileItems.Count == 0)
        {
            return;
        }
        IsIncremental();
        bool addedToList = false;
        foreach (RestoreFileItem item in RestoreFileItems)
        {
            if ((object)item.BlockFile is ColdStorageObject)
            {
                ArchiveFileInfo version = item.Version;
                RestoreFileTask restoreTask = new RestoreFileTask(item.BlockFile, version, version.GetFileVersion().GetBackupSettings());
                restoreQueue.Enqueue(restoreTask);
                addedToList = true;
                DelayedBlockLevelFiles.Add(item.BlockFile);
            }
        }

        if (addedToList)
            restoreQueue.Start();
    }

    /// <summary>
    /// Uploads the data XML of each delayed file in turn. A failure is logged, and the next file is
    /// still tried.
    /// </summary>
    protected void ToWebActionInfo(ICancelable cancelable)
    {
        if (DelayedBlockLevelFiles.Count > 0)
        {
            for (int i = 0; i < DelayedBlockLevelFiles.Count; i++)
            {
                try
                {
                    ((ColdStorageObject)(object)DelayedBlockLevelFiles[i]).UploadDataXmlFile(cancelable, null);
                }
                catch (Exception ex)
                {
                    Logger.Info(StringTable.ExceptionOccurred(), ex.Message);
                }
            }
        }
    }

    /// <summary>
    /// Downloads each request's signature file. A download that throws is logged at debug level and
    /// skipped, and a null stream is logged as an error. A stream for a version carrying
    /// ProgressParams is restored into the catalog as a zero file at the volume path.
    /// </summary>
    protected void RestoreDiskImageFiles()
    {
        foreach (DiskImageRestoreRequest request in DiskImageRequests)
        {
            Logger.Info(StringTable.GetString617(), ((ArchiveItem)request.BlockFile).GetCloudPath());
            System.IO.Stream stream = null;
            try
            {
                stream = request.BlockFile.Download((CancelableOperation)cancelState);
            }
            catch (Exception ex)
            {
                Logger.Debug((object)string.Format(StringTable.GetString618(), request.Version.HistoryPath, request.Version.ModifyDateUTC, request.Version.BlockLevelRevision), ex);
                continue;
            }
            if (stream == null)
            {
                Logger.Error(string.Format(StringTable.GetString618(), request.Version.HistoryPath, request.Version.ModifyDateUTC, request.Version.BlockLevelRevision));
            }
            else
            {
                ProgressParams versionParams = (object)request.Version as ProgressParams;
                if (versionParams != null)
                {
                    FileVersion fileVersion = versionParams.GetFileVersion();
                    Catalog.RestoreZeroFile(fileVersion, request.Volume.GetPath(), stream);
                }
            }
        }
    }

    /// <summary>
    /// Every progress line gets a caption built from the Archive logic type name and the firstRun
    /// resource.
    /// </summary>
    protected void UpdateProgressLines()
    {
        ((BackupEngine)this).GetPlanStatus().ProgressLines.Update(line => line.Caption = BackupLogicType.Archive.ToString() + StringTable.GetString621() + TorbeRo.Backup.Engine.Properties.Resources.firstRun + StringTable.GetString622());
    }

    /// <summary>
    /// Returns Archive only when the archive flow flag was set through the bool overload of
    /// ToWebActionInfo.
    /// </summary>
    public override ArchiveKind GetRunMode()
    {
        if (SendPlanStarted())
        {
            return ArchiveKind.Archive;
        }
        return ArchiveKind.None;
    }

    public new bool SendPlanStarted()
    {
        return isArchiveFlow;
    }

    public new void ToWebActionInfo(bool value)
    {
        isArchiveFlow = value;
    }

    /// <summary>
    /// Sends each copied cloud operation's history path to signature collection.
    /// </summary>
    private void OnOperationCopied(object sender, OperationCopiedEventArgs e)
    {
        ToWebActionInfo(e.GetHistoryPath());
    }

    /// <summary>
    /// Runs the space check on every operation the archive writer updates.
    /// </summary>
    private void OnOperationUpdated(object sender, EventArgs<BackupOperation> e)
    {
        SetItemPath(e.Params, false);
    }

    /// <summary>
    /// Cancels the run when the listing's own cancellation source fires.
    /// </summary>
    private void OnCancelRequested(object sender, EventArgs e)
    {
        ((CancelState)cancelState).Cancel();
    }

    /// <summary>
    /// A null report is ignored. The log line shows the progress from before this report. The
    /// status is then saved as RENAMING, and the progress, counts and last file are copied from the
    /// report, with renamed files counted as uploaded files.
    /// </summary>
    private void OnRenameProgress(RenameProgress progress)
    {
        if (progress != null)
        {
            Logger.Info(StringTable.GetString619(), ((BackupEngine)this).GetPlanStatus().Progress, progress.GetLastFile());
            ((BackupEngine)this).GetPlanStatus().Save(ExecutionStatus.RENAMING);
            ((BackupEngine)this).GetPlanStatus().Progress = (int)progress.GetPercent();
            ((BackupEngine)this).GetPlanStatus().UploadedFileCount = progress.GetRenamedCount();
            ((BackupEngine)this).GetPlanStatus().FileCount = (int)progress.GetTotalCount();
            ((BackupEngine)this).GetPlanStatus().LastFile = progress.GetLastFile();
            ((BackupEngine)this).GetPlanStatus().FailedFileCount = progress.GetFailedCount();
            ((BackupEngine)this).GetPlanStatus().Description = TorbeRo.Backup.Engine.Properties.Resources.strSnowballRenamingFiles;
        }
    }

    /// <summary>
    /// Hands planHost to the base ToWebActionInfo member on each file version event; unlike the
    /// logical restore handler, no hook follows.
    /// </summary>
    private void OnPlanHostFileVersionAdded(object sender, ItemEventArgs e)
    {
        base.ToWebActionInfo(planHost);
    }

    /// <summary>
    /// Both completion handlers make the same status call; this one serves the processor built for
    /// RestoreLogicalFiles.
    /// </summary>
    private void OnHistoryCompleted(object sender, EventArgs e)
    {
        ((BackupEngine)this).ToWebActionInfo(StringTable.GetString620());
    }

    /// <summary>
    /// Serves the processor built for RaisePlanFlag.
    /// </summary>
    private void OnHybridHistoryCompleted(object sender, EventArgs e)
    {
        ((BackupEngine)this).ToWebActionInfo(StringTable.GetString620());
    }
}
