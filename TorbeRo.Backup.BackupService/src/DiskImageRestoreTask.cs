/*
 * Runs a restore-verification test against a disk-image backup and reports the outcome. The
 * constructor builds one-to-one restore disks from the test plan, and each RestoreDisk handed to
 * PrepareRestoreDisk is collected as a DiskEntry. WaitForPrepareCompletion then starts a listed
 * run (archive plans) or a scheduled run over those entries and merges its errors into the task's
 * collector. For archive plans, OnRunCompleted imports the run's result, or an Interrupted result
 * when only errors exist, into the archive record and updates the statistic progress lines. The
 * email, SMTP and MBS overrides build notifications from the restore point's session info plus the
 * run's current result; runRestoreVerification and archiveVerification are shared fields that may
 * still be null when they run.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using App.Strings;
using TorbeRo.Backup.BackupService.RestoreVerification;
using TorbeRo.Backup.DiskImage.data;
using TorbeRo.Backup.Engine;
using TorbeRo.Backup.Engine.BackupBrowser.ProgressLines;
using TorbeRo.Backup.Engine.DBUtils.Archive;
using TorbeRo.Backup.Engine.DiskImage;
using TorbeRo.Backup.Engine.Plan;
using TorbeRo.Backup.Engine.Status;
using TorbeRo.Backup.Engine.Status.Error;
using TorbeRo.Backup.Engine.Status.Error.Restore;
using TorbeRo.Backup.Engine.Status.Error.VirtualMachine;
using TorbeRo.Backup.Engine.WebService;
using TorbeRo.Backup.Engine.WebService.MBS;
using TorbeRo.Base;
using TorbeRo.Client.Cache;
using Mbs = TorbeRo.Client.SG.MBS;

internal class DiskImageRestoreTask : DiskImageRestoreOperation {
	/// <summary>
	/// The same object passed to the base constructor, kept typed so the parent session id, parent
	/// plan id and start time can be read by the web-service overrides.
	/// </summary>
	readonly RestoreDiskImageTestPlan testPlan;
	/// <summary>
	/// Assigned only in WaitForPrepareCompletion; until then it is null, which is why
	/// OnRunCompleted and every notification builder check it before reading CurrentResult().
	/// </summary>
	CopyOperation runRestoreVerification;
	/// <summary>
	/// Set only on the archive branch of WaitForPrepareCompletion; other paths fetch a restore
	/// point on demand through ToWebActionInfo(null) when this is null.
	/// </summary>
	ArchiveRestoreSession archiveVerification;
	/// <summary>
	/// Filled by PrepareRestoreDisk and passed to the verification run, so every disk must be
	/// prepared before WaitForPrepareCompletion creates the run.
	/// </summary>
	readonly private List<DiskEntry> restoreDisks = new List<DiskEntry>();
	private static readonly TordaFenLogger log = TordaFenLogger.GetLogger(StringTable.GetBackupLoggerName());

	/// <summary>
	/// PrepareVMDisks runs after the base constructor, so it replaces whatever restore disk
	/// configuration the plan carried with one derived from DiskInfo.
	/// </summary>
	public DiskImageRestoreTask(RestoreDiskImageTestPlan Params) : base(Params) {
		testPlan = Params;
		PrepareVMDisks();
		if (testPlan.DeletePlan == DeletePlan.WhenExecutionFinished) {
			FeatureUsageTracker.Track(StatisticsFeature.RestoreVerDiskImageRuleIntervalDeleteKeepRuns);
		}
	}

	void PrepareVMDisks() {
		// Overwrites RestoreDiskConfiguration outright; any disk mapping set earlier on the test
		// plan is discarded.
		testPlan.RestoreDiskConfiguration =  RestoreDiskImagePlan.CreateOneToOneRestoreDisks(testPlan.DiskInfo);
	}

	protected override CacheType GetCacheType() {
		return CacheType.ReadOnly;
	}

	/// <summary>
	/// Nothing is restored here: the disk is only wrapped in a DiskImageSource, keyed by its source
	/// disk id as a string, and queued for the verification run.
	/// </summary>
	protected override void PrepareRestoreDisk(RestoreDisk virtualBackupDisk) {
		log.Info(StringTable.LookupString978());
		DiskEntry restoreDisk = new DiskEntry(virtualBackupDisk.SourceDiskId.ToString(), new DiskImageSource(virtualBackupDisk));
		restoreDisks.Add(restoreDisk);
	}

	protected override void WaitForPrepareCompletion() {
		// Archive plans need the archive record first, because PrepareArchiveVerification links it
		// to the session history before the listed run receives it.
		if (DiskImagePlan.IsArchive) {
			archiveVerification = (ArchiveRestoreSession)((RestoreRunner)this).ToWebActionInfo((string)null);
			PrepareArchiveVerification(archiveVerification);
			runRestoreVerification = new ListedVerificationRun(archiveVerification, planStatus, restoreDisks, testPlan, Connection(), cancelState);
		} else {
			runRestoreVerification = new ScheduledVerificationRun(planStatus, restoreDisks, testPlan, testPlan.PointInTimeUTC, Connection(), cancelState);
		}
		// The run is synchronous from this method's view; its error list is merged afterwards so
		// ResolveErrors and GetErrorList see verification errors alongside restore errors.
		runRestoreVerification.Run(DiskImagePlan.IsArchive);
		ErrorList verificationErrors = runRestoreVerification.GetErrorList();
		GetErrorCollector().AddErrors(verificationErrors);
	}

	void PrepareArchiveVerification(ArchiveContext archiveVerification) {
		// Without a session log the archive record is left untouched and no restore point update
		// is written.
		if (((BackupSession)BackupJob).HasSessionLog()) {
			BackupSessionInfo sessionInfo = ((BackupSession)BackupJob).GetLogContext().FindSession(Plan().ID);
			// Links the record to the backup session found for this plan's ID, then persists the
			// record under its own generation so the link is stored.
			archiveVerification.GetArchiveRecord().RestoreVerificationSessionHistoryId = new Nullable<int>(sessionInfo.GetId());
			
			ArchiveAccessor archiveAccessor = new ArchiveAccessor();
			archiveAccessor.CompleteUpdateRestorePoint(archiveVerification.GetArchiveRecord().Generation, archiveVerification.GetArchiveRecord());
		}
	}

	/// <summary>
	/// A Hyper-V-not-enabled failure is reported as the shared HyperVFeatureNotEnabled error; every
	/// other exception gets the base error.
	/// </summary>
	protected override  BaseError CreateRunError(Exception ex) {
		if (ex is HyperVNotEnabledException) {
			return HyperVFeatureNotEnabled.GetInstance();
		}
		return base.CreateRunError(ex);
	}

	protected override void OnRunCompleted() {
		// Only archive plans do anything after the run; for other plans this override has no
		// effect.
		if (DiskImagePlan.IsArchive) {
			// AddUnique keeps repeated completions from adding a second restore-verification line.
			FinalizeArchiveImport();
			// The full import needs all three objects, which holds only when
			// WaitForPrepareCompletion reached its archive branch and created the run.
			if (new List<Object> {runRestoreVerification, GetErrorCreator(), archiveVerification}.All(delegate(object o) { return o != null; })) {
				// Only a run status of Success imports as Success; Failed, Timeout, Interrupt or
				// anything else imports as Failed, together with the picture, error text and the
				// error creator's errors.
				RestoreVerificationImporter.Complete(Connection(), archiveVerification.GetArchiveRecord(), runRestoreVerification.CurrentResult().GetPictureData(),
				                                     runRestoreVerification.CurrentResult().GetStatus() == RunStatusEnum.Success
				                                     	? RestoreVerificationResults.Success
				                                     	: RestoreVerificationResults.Failed, runRestoreVerification.CurrentResult().GetErrorText(),
				                                     GetErrorCreator().GetErrors(), cancelState);
				IsRestoreVerificationCompleted(true);
				return;
			}
			// Fallback when no run result is available but errors were recorded: the attempt is
			// imported as Interrupted with no error text.
			if (GetErrorCreator() != null) {
				ErrorList linkedExceptionErrors = GetErrorCreator().GetErrors();
				if (linkedExceptionErrors.Any()) {
					ArchiveRestoreSession tempArchiveRestorePoint = null;
					try {
						// archiveVerification is null when the failure happened before
						// WaitForPrepareCompletion, so the restore point is fetched here instead.
						tempArchiveRestorePoint = archiveVerification ?? (ArchiveRestoreSession)((RestoreRunner)this).ToWebActionInfo((string)null);
						PrepareArchiveVerification(tempArchiveRestorePoint);
						RestoreVerificationImporter.Complete(Connection(), tempArchiveRestorePoint.GetArchiveRecord(), tempArchiveRestorePoint.GetVerificationInfo().GetPicture(),
						                                     RestoreVerificationResults.Interrupted, null,
						                                     linkedExceptionErrors, cancelState);
						IsRestoreVerificationCompleted(true);
						return;
					} catch (Exception ex) {
						if (tempArchiveRestorePoint == null) {
							Logger.Error(StringTable.GetInvalidArchiveRestorePointText(), ex);
						} else {
							Logger.Error(ex);
						}
					}
				}
			}
			// Reached when nothing was imported: no error creator, an empty error list, or a
			// failed fallback import.
			IsRestoreVerificationCompleted(false);
		}
	}

	void FinalizeArchiveImport() {
		ProgressLine2 progressLine = new ProgressLine2(ProgressLineKeys.RestoreVerification);
		planStatus.ProgressLines.AddUnique(progressLine); //Add restore verification line 
	}

	/// <summary>
	/// Sets rather than queries: every ProgressLine2 with the Statistic id gets true → progress 100
	/// and Success, false → progress 0 and Failed, and its type switched to RestoreVerification.
	/// </summary>
	void IsRestoreVerificationCompleted(bool value) {
		planStatus.ProgressLines.ApplyForValues<ProgressLine2>(ProgressLineIds.Statistic, delegate(ProgressLine2 backupLine) {
			backupLine.IsRestoreVerificationCompleted = value ? StringTable.GetString468() : StringTable.GetString434();
			((IProgressLine)backupLine).SetProgress(value ? 100 : 0);
			((IProgressLine)backupLine).CurrentType = ProgressLineType.RestoreVerification;
			((IProgressLine)backupLine).SetStatus(value ? ProgressLineStatus.Success : ProgressLineStatus.Failed);
		});
	}

	public override void SendPlanStarted() {
		// BytesSent is assigned before the lines are updated, so each ProgressLine3 receives the
		// new value; Progress is set to -1.
		planStatus.BytesSent = CorruptionChecker.GetBytesSent();
		planStatus.Progress = -1;
		planStatus.ProgressLines.ApplyForValues<ProgressLine3>(UpdateBackupProgressLine);
	}

	void UpdateBackupProgressLine(ProgressLine3 backupLine) {
		backupLine.BytesSent = planStatus.BytesSent;
		backupLine.UploadedFileSize = planStatus.UploadedFileSize;
	}

	protected override void ResolveErrors() {
		// Only the time-limit error is enriched; for archive plans it gains the restore point and,
		// when the sync task has one, the backup plan id before the base resolution runs.
		if (GetErrorCollector().Contains(CodeError.CannotCompleteRestoreVerificationByTime)) {
			CannotCompleteRestoreVerificationByTime cannotCompleteRestoreVerificationError = GetErrorCollector().GetErrorByCode(CodeError.CannotCompleteRestoreVerificationByTime) as CannotCompleteRestoreVerificationByTime;
			if (RestorePlan.IsArchive) {
				ArchiveContext archiveRestorePoint = ((RestoreRunner)this).ToWebActionInfo((string)null);
				cannotCompleteRestoreVerificationError.RestorePoint = archiveRestorePoint.GetRestorePoint();
				if (archiveRestorePoint.GetSyncTask().GetBackupPlanId().HasValue) {
					cannotCompleteRestoreVerificationError.BackupPlanId = archiveRestorePoint.GetSyncTask().GetBackupPlanId().Value;
				}
			}

		}
		base.ResolveErrors();
	}

	#region WebService

	/// <summary>
	/// Notifications are always allowed for this task; whether anything is sent is decided inside
	/// each builder.
	/// </summary>
	public override bool ShouldSendNotification() {
		return true;
	}

	/// <summary>
	/// These three use new, not override, so callers holding a base-class reference reach the base
	/// versions; base.GetPlanStatus() elsewhere in this class still returns the CopyStatus.
	/// </summary>
	public new Guid GetPlanStatus() {
		return testPlan.ParentSessionId;
	}

	/// <summary>
	/// Returns the parent plan id; Guid.Empty makes all three notification builders return early
	/// and makes ShouldNotifyStart return true.
	/// </summary>
	public new Guid SumStatistics() {
		return testPlan.ParentPlanId;
	}

	public new DateTime GetHandlers() {
		return testPlan.ParentTimeStart;
	}

	/// <summary>
	/// Sent only when a parent plan exists and CheckSendNotification allows it for the stored
	/// session status.
	/// </summary>
	protected override void SendEmailNotification() {
		if (SumStatistics() == Guid.Empty) {
			return;
		}
		ArchiveRestoreSession archiveRestorePoint = archiveVerification ?? (ArchiveRestoreSession)((RestoreRunner)this).ToWebActionInfo((string)null);
		BaseBackupPlan backupPlan = archiveRestorePoint.GetSyncTask().GetBackupPlan();
		BackupSessionInfo s3RestorePoint = archiveRestorePoint.GetSessionInfo();

		if (!CheckSendNotification(backupPlan, s3RestorePoint.GetStatus()))
			return;
		ProgressLinesData progressLinesData = ProgressLinesParser.Parse(s3RestorePoint.GetProgressLines());
		BackupNotificationSystemImage notification = new BackupNotificationSystemImage();
		String strMachineName = Environment.MachineName;
		// The backup path is appended only when it differs ordinally from the machine name:
		// machine PC1 with path PC1 stays PC1, with path Office the format string combines both.
		if (Connection2 != null && string.CompareOrdinal(strMachineName, Connection2.BackupPath) != 0)
			strMachineName = string.Format(StringTable.GetMachineNameFormat(), strMachineName, Connection2.BackupPath);
		
		notification.ComputerName = strMachineName;
		notification.PlanName = backupPlan.Name;
		notification.RunOn = s3RestorePoint.GetRunOn().ToString(CultureInfo.CurrentCulture);
		notification.Duration = TordaFenLogger.TimeSpanToString(s3RestorePoint.GetRunningTime());
		notification.BuildNumber = Assembly.GetExecutingAssembly().GetName().Version.ToString();
		notification.UserEmail = EngineSettings.Instance.NotificationSettings.Email;
		notification.Serial = FeatureGate<SerialKey>.GetValue();
		// While the stored session is still Running or RunningRestoreVerification, the live
		// CopyStatus mode is reported instead of the stored status.
		notification.BackupStatus = new[] {ExecutionStatus.Running, ExecutionStatus.RunningRestoreVerification}.Contains(s3RestorePoint.GetStatus()) ? ToWebActionInfo(((CopyStatus)base.GetPlanStatus()).Mode) : ToWebActionInfo(s3RestorePoint.GetStatus());
		notification.Message = GetErrorList(s3RestorePoint.Errors, s3RestorePoint.GetMessage());
		if (Connection2 != null) {
			notification.StorageProvider = BackupEngine.ToWebActionInfo(Connection2);
			notification.BucketName = Connection2.Bucket;
			notification.CostEstimatesInfo = GetCostEstimates();
		}
		notification.PreBackupCommand = ToBackupActionCommandInfo(progressLinesData.PreAction);
		notification.PostBackupCommand = ToBackupActionCommandInfo(progressLinesData.PostAction);
		notification.PlanType = PlanTypes.Undefined;
		notification.Alias = EngineSettings.ProductAlias;
		notification.UserName = EngineSettings.Instance.NotificationSettings.UserName;
		notification.Subject = backupPlan.Notification.Subject;
		notification.ProductID = EngineSettings.ProductID;
		// System Image Notifications data
		notification.BackupType = SystemImageBackupType.Disk;
		notification.Compressed = backupPlan.UseCompression;
		notification.Encrypted = backupPlan.UseEncryption;
		notification.CreateDateUTC = s3RestorePoint.GetRunOn().ToUniversalTime().ToString();
		notification.CompressedSize = archiveRestorePoint.GetRestorePointSize() ?? 0;
		notification.FilesCount = s3RestorePoint.GetFileCount();
		notification.OriginalSize = s3RestorePoint.GetOriginalSize();
		notification.SyntheticSize = progressLinesData.Copied;
		// Marked synthetic only when the parsed progress lines report more than zero copied bytes.
		notification.Synthetic = notification.SyntheticSize > 0;
		// Restore Verification
		BackupRestoreVerification backupRestoreVerification = new BackupRestoreVerification {
			RestoreVerificationEnabled = true,
			Duration = ((CopyStatus)base.GetPlanStatus()).ElapsedTime.Ticks,
			Message = runRestoreVerification != null ? runRestoreVerification.CurrentResult().GetMessage() : null,
			Picture = runRestoreVerification != null ? runRestoreVerification.CurrentResult().GetPicture() : null,
			VerificationStatus = GetRestoreVerificationStatus(runRestoreVerification != null ? runRestoreVerification.CurrentResult().GetStatus() : default(RunStatusEnum))
		};
		notification.RestoreVerification = backupRestoreVerification;
		this.notification.BackupSystemImageNotification(notification);
	}

	/// <summary>
	/// Failed, Interrupt, Timeout and the default value map to Failed and Success to Success; any
	/// other status stays Undefined.
	/// </summary>
	RestoreVerificationStatus GetRestoreVerificationStatus(RunStatusEnum restorePointStatus) {
		RestoreVerificationStatus status = RestoreVerificationStatus.Undefined;
		switch (restorePointStatus) {
			case RunStatusEnum.Failed:
			case RunStatusEnum.Interrupt:
			case RunStatusEnum.Timeout:
			case default(RunStatusEnum):
				status = RestoreVerificationStatus.Failed;
				break;
			case RunStatusEnum.Success:
				status = RestoreVerificationStatus.Success;
				break;
		}
		return status;
	}

	/// <summary>
	/// A missing pre or post action yields null rather than an empty command.
	/// </summary>
	protected ActionCommandInfo ToBackupActionCommandInfo(PrePostAction prepostCommand) {
		if (prepostCommand == null)
			return null;
		return new ActionCommandInfo {
			Command = prepostCommand.Command,
			ErrorMessage = prepostCommand.ErrorMessage,
			Result = prepostCommand.Result
		};
	}

	/// <summary>
	/// SMTP variant of the email builder; it gates the same way but writes empty strings for
	/// missing pre/post actions.
	/// </summary>
	protected override void SendSmtpNotification() {
		if (SumStatistics() == Guid.Empty) {
			return;
		}
		ArchiveRestoreSession archiveRestorePoint = archiveVerification ?? (ArchiveRestoreSession)((RestoreRunner)this).ToWebActionInfo((string)null);
		BaseBackupPlan backupPlan = archiveRestorePoint.GetSyncTask().GetBackupPlan();
		BackupSessionInfo s3RestorePoint = archiveRestorePoint.GetSessionInfo();

		if (!CheckSendNotification(backupPlan, s3RestorePoint.GetStatus()))
			return;

		ProgressLinesData progressLinesData = ProgressLinesParser.Parse(s3RestorePoint.GetProgressLines());
		string strMachineName = Environment.MachineName;
		// Compares against the plan's actual connection rather than Connection2, so this branch
		// does not depend on Connection2 being set.
		if (string.CompareOrdinal(strMachineName, Plan().GetActualConnection().BackupPath) != 0)
			strMachineName = string.Format(StringTable.GetMachineNameFormat(), strMachineName, Plan().GetActualConnection().BackupPath);
		BackupNotification2 restoreNotification = new BackupNotification2();
		restoreNotification.SetErrorList(GetErrorList(s3RestorePoint.Errors, s3RestorePoint.GetMessage()));
		restoreNotification.SetPlanName(backupPlan.Name);
		restoreNotification.SetComputer(strMachineName);
		if (Connection2 != null) {
			restoreNotification.SetBucketName(Connection2.Bucket);
			restoreNotification.SetCostThreshold(GetCostThresholdText());
			restoreNotification.SetCostWarning(GetCostWarningText());
		}
		restoreNotification.SetTotal(TordaFenLogger.TimeSpanToString(s3RestorePoint.GetRunningTime()));
		restoreNotification.SetBuildNumber(Assembly.GetExecutingAssembly().GetName().Version.ToString());
		restoreNotification.SetProductAlias(EngineSettings.ProductAlias);
		restoreNotification.SetProductId(EngineSettings.ProductID);
		// Pre-post Action
		PrePostAction preAction = progressLinesData.PreAction;
		PrePostAction postAction = progressLinesData.PostAction;
		restoreNotification.SetPreCommand(preAction == null ? string.Empty : preAction.Command);
		restoreNotification.SetPreCommandResult(preAction == null ? string.Empty : preAction.Result.ToString());
		restoreNotification.SetPreCommandErrorMessage(preAction == null ? string.Empty : preAction.ErrorMessage);
		restoreNotification.SetPostCommand(postAction == null ? string.Empty : postAction.Command);
		restoreNotification.SetPostCommandResult(postAction == null ? string.Empty : postAction.Result.ToString());
		restoreNotification.SetPostCommandErrorMessage(postAction == null ? string.Empty : postAction.ErrorMessage);
		restoreNotification.SetDateOn(s3RestorePoint.GetRunOn().ToString(CultureInfo.CurrentCulture));
		// Reduced to a boolean: true only when the mapped status, live or stored under the same
		// Running rule as above, equals Success.
		restoreNotification.SetStatus(new[] {ExecutionStatus.Running, ExecutionStatus.RunningRestoreVerification}.Contains(s3RestorePoint.GetStatus()) ? ToWebActionInfo(((CopyStatus)base.GetPlanStatus()).Mode) == BackupStatuses.Success : ToWebActionInfo(s3RestorePoint.GetStatus()) == BackupStatuses.Success);
		restoreNotification.SetSubject(backupPlan.Notification.Subject);
		restoreNotification.SetUserEmail(IsEnabled());
		//Restore Verification
		restoreNotification.SetRestoreVerificationError(runRestoreVerification != null ? runRestoreVerification.CurrentResult().GetMessage() : null);
		restoreNotification.SetRestoreVerificationDuration(TordaFenLogger.TimeSpanToString(((CopyStatus)base.GetPlanStatus()).ElapsedTime));
		restoreNotification.SetRestoreVerificationPicture(runRestoreVerification != null ? runRestoreVerification.CurrentResult().GetPicture() : null);
		restoreNotification.SetRestoreVerificationStatus(GetRestoreVerificationStatus(runRestoreVerification != null ? runRestoreVerification.CurrentResult().GetStatus() : default(RunStatusEnum)));
		restoreNotification.SetRestoreVerificationEnabled(true);
		// System Image Data
		restoreNotification.SetSystemImageData(s3RestorePoint.GetRunOn().ToUniversalTime().ToString(), SystemImageBackupType.Disk, s3RestorePoint.GetOriginalSize(),
		                                       archiveRestorePoint.GetRestorePointSize() ?? 0, backupPlan.UseCompression, backupPlan.UseEncryption, s3RestorePoint.GetFileCount());
		// The finished notification is handed to BackupNotificationLogger.SaveNotification rather
		// than sent from this method.
		BackupNotificationLogger.SaveNotification(restoreNotification);
	}

	/// <summary>
	/// A start notification is sent only for a standalone run with no parent plan.
	/// </summary>
	protected override bool ShouldNotifyStart() {
		return SumStatistics() == Guid.Empty;
	}

	/// <summary>
	/// Collector errors come first, then archived session errors; an empty combined list returns
	/// originalMessage unchanged, which may be null.
	/// </summary>
	string GetErrorList(ErrorList archivedErrors, string originalMessage) {
		ErrorList errors = new ErrorList();
		if (GetErrorCollector().GetListCurrentErrors().Count>0)
			errors.AddRange(GetErrorCollector().GetListCurrentErrors());
		if (archivedErrors != null && archivedErrors.Count > 0)
			errors.AddRange(archivedErrors);
		string strError = errors.Count != 0 ? BaseErrorExt.ToMBSJson(errors, false) : string.Empty;
		if (strError == string.Empty)
			strError = originalMessage;
		return strError;
	}

	/// <summary>
	/// OnlyOnFailure suppresses every status except Failed, Cancelled and Error: SendNotification
	/// true, OnlyOnFailure true, status Success gives false.
	/// </summary>
	bool CheckSendNotification(BasePlan backupPlan, ExecutionStatus sessionStatus) {
		bool sendNotification = backupPlan.Notification.SendNotification;
		if (backupPlan.Notification.OnlyOnFailure && (sessionStatus != ExecutionStatus.Failed && sessionStatus != ExecutionStatus.Cancelled && sessionStatus != ExecutionStatus.Error))
			sendNotification = false;
		return sendNotification;
	}

	/// <summary>
	/// MBS variant: not gated by CheckSendNotification; that result only sets
	/// SendNotificationToEndUser.
	/// </summary>
	protected override void SendFinishedMbsNotification() {
		if (SumStatistics() == Guid.Empty) {
			return;
		}
		ArchiveRestoreSession archiveRestorePoint = archiveVerification ?? (ArchiveRestoreSession)((RestoreRunner)this).ToWebActionInfo((string)null);
		BaseBackupPlan backupPlan = archiveRestorePoint.GetSyncTask().GetBackupPlan();
		BackupSessionInfo s3RestorePoint = archiveRestorePoint.GetSessionInfo();
		ProgressLinesData progressLinesData = ProgressLinesParser.Parse(s3RestorePoint.GetProgressLines());
		Mbs.BackupNotificationSystemImage notification = new Mbs.BackupNotificationSystemImage();
		string strMachineName = Environment.MachineName;
		if (Connection2 != null && string.CompareOrdinal(strMachineName, Connection2.BackupPath) != 0)
			strMachineName = string.Format(StringTable.GetMachineNameFormat(), strMachineName, Connection2.BackupPath);

		notification.PlanID = backupPlan.ID;
		notification.ComputerName = strMachineName;
		notification.PlanName = backupPlan.Name;
		notification.RunOn = s3RestorePoint.GetRunOn().ToString(CultureInfo.CurrentCulture);
		notification.Duration = TordaFenLogger.TimeSpanToString(s3RestorePoint.GetRunningTime());
		notification.BuildNumber = Assembly.GetExecutingAssembly().GetName().Version.ToString();
		if (Connection2 != null)
			notification.DestinationID = Connection2.ID;
		notification.Serial = FeatureGate<SerialKey>.GetValue();
		// Same Running/RunningRestoreVerification rule as the email builder, mapped through
		// MapMbsStatus.
		notification.BackupStatus = new[] {ExecutionStatus.Running, ExecutionStatus.RunningRestoreVerification}.Contains(s3RestorePoint.GetStatus()) ? MapMbsStatus(((CopyStatus)base.GetPlanStatus()).Mode) : MapMbsStatus(s3RestorePoint.GetStatus());
		notification.Message = GetErrorList(s3RestorePoint.Errors, s3RestorePoint.GetMessage());
		notification.StorageProvider = BackupEngine.ToMbsStorageProvider(Connection2);
		notification.PreBackupCommand = ToMbsActionCommandInfo(progressLinesData.PreAction);
		notification.PostBackupCommand = ToMbsActionCommandInfo(progressLinesData.PostAction);
		notification.PlanType = Mbs.PlanTypes.Undefined;
		notification.ProductID = new Guid(EngineSettings.ProductID);
		notification.AccountID = MBSWebHelper.GetAccountIDForNotification(Connection2);
		notification.OwnerID = EngineSettings.SGOwnerID;
		notification.SendNotificationToEndUser = CheckSendNotification(backupPlan, s3RestorePoint.GetStatus());
		notification.FinishDateUTC = DateTime.UtcNow;
		notification.NextRunDateUTC = backupPlan.GetNextRunTime().ToUniversalTime();
		notification.PrefixName = Connection2 != null ? Connection2.BackupPath : null;
		notification.SessionID = GetPlanStatus();
		notification.StartDateUTC = GetHandlers();
		// This later assignment replaces the provider set from Connection2 above.
		notification.StorageProvider = GetBaseCloudProvider();
		// The user email comes from cached license data when available, otherwise from the license
		// service.
		notification.UserEmail = LicenseStatusChecker.IsLicenseDataAvailable() ? LicenseData.Instance.UserEmail : LicenseService.GetInstance().GetUserEmail(null);
		notification.BackupObjectType = Mbs.BackupObjectTypes.DiskImage;
		notification.DiskInfo = GetDiskInfos().ToArray();
		// System Image Notifications data
		notification.BackupType = Mbs.SystemImageBackupType.Disk;
		notification.Compressed = backupPlan.UseCompression;
		notification.Encrypted = backupPlan.UseEncryption;
		notification.CreateDateUTC = s3RestorePoint.GetRunOn().ToUniversalTime().ToString();
		notification.CompressedSize = archiveRestorePoint.GetRestorePointSize() ?? 0;
		notification.FilesCount = s3RestorePoint.GetFileCount();
		notification.OriginalSize = s3RestorePoint.GetOriginalSize();
		// The verification result is already embedded below, so the receiver is told not to wait
		// for one.
		notification.WaitForRestoreVerificationResult = false;
		// Restore Verification
		Mbs.BackupNotificationRestoreVerification backupRestoreVerification = new Mbs.BackupNotificationRestoreVerification {
			Duration = ((CopyStatus)base.GetPlanStatus()).ElapsedTime.Ticks,
			Message = runRestoreVerification != null ? runRestoreVerification.CurrentResult().GetMessage() : null,
			Picture = runRestoreVerification != null ? runRestoreVerification.CurrentResult().GetPicture() : null,
			VerificationStatus = GetMbsRestoreVerificationStatus(runRestoreVerification != null ? runRestoreVerification.CurrentResult().GetStatus() : default(RunStatusEnum))
		};
		notification.RestoreVerification = backupRestoreVerification;
		// Collector errors are also sent separately as JSON, apart from the merged Message text.
		notification.RestoreVerificationErrorList = GetErrorCollector().GetListCurrentErrors().SerializeToString(SerializeType.Json);
		BackupNotification2Proxy.BackupSystemImageNotification(notification, cancelState);
	}

	/// <summary>
	/// Same mapping as GetRestoreVerificationStatus, producing the MBS enum.
	/// </summary>
	Mbs.RestoreVerificationStatus GetMbsRestoreVerificationStatus(RunStatusEnum restorePointStatus) {
		Mbs.RestoreVerificationStatus status = Mbs.RestoreVerificationStatus.Undefined;
		switch (restorePointStatus) {
			case RunStatusEnum.Failed:
			case RunStatusEnum.Interrupt:
			case RunStatusEnum.Timeout:
			case default(RunStatusEnum):
				status = Mbs.RestoreVerificationStatus.Failed;
				break;
			case RunStatusEnum.Success:
				status = Mbs.RestoreVerificationStatus.Success;
				break;
		}
		return status;
	}

	/// <summary>
	/// Only NotRun, Failed and Success are mapped; any other result leaves Result at its default.
	/// </summary>
	Mbs.ActionCommandInfo ToMbsActionCommandInfo(PrePostAction prepostCommand) {
		if (prepostCommand == null)
			return null;
		Mbs.ActionCommandInfo commandInfo = new Mbs.ActionCommandInfo();
		commandInfo.Command = prepostCommand.Command;
		commandInfo.ErrorMessage = prepostCommand.ErrorMessage;
		if (prepostCommand.Result == ActionCommandResult.NotRun) {
			commandInfo.Result = Mbs.ActionCommandResult.NotRun;
		} else if (prepostCommand.Result == ActionCommandResult.Failed) {
			commandInfo.Result = Mbs.ActionCommandResult.Failed;
		} else if (prepostCommand.Result == ActionCommandResult.Success) {
			commandInfo.Result = Mbs.ActionCommandResult.Success;
		}
		return commandInfo;
	}
	#endregion
}
