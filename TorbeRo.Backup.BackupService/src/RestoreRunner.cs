/*
 * Runs a restore plan on top of the backup engine. It applies driver, encryption and connection
 * options, builds a restore queue on first use, and turns per-account transfer statistics into
 * plan status. It also maps restore outcomes and exceptions into plan errors. The constructor sets
 * archive-only options; ConfigureAndSubscribe then pushes plan settings to the connection and
 * checks the restore quota. GetPlanStatus creates the queue in the Restorer field, which
 * SaveStatus, ReportProgress, SendPlanStarted, Interrupt, Dispose and ResolveErrors all read after
 * first checking it for null.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using App.Strings;
using TorbeRo.Backup.Engine;
using TorbeRo.Backup.Engine.BackupBrowser.ProgressLines;
using TorbeRo.Backup.Engine.Cloud.Connection;
using TorbeRo.Backup.Engine.Exceptions;
using TorbeRo.Backup.Engine.Plan;
using TorbeRo.Backup.Engine.Status;
using TorbeRo.Backup.Engine.Status.Error;
using TorbeRo.Backup.Engine.Status.Error.Restore;
using TorbeRo.Backup.Engine.WebService.MBS;
using TorbeRo.Base.Encryption;
using TorbeRo.Base.Options;
using TorbeRo.Base.SG.MBS;
using TorbeRo.Base.StreamImpl;
using TorbeRo.Client.SG.MBS;

/// <summary>
/// Abstract, so only derived runners are created; it holds the plan, queue, cancellation, handler
/// and statistics state they share.
/// </summary>
internal abstract class RestoreRunner : BackupEngine
{
	/// <summary>
	/// The same object handed to the base constructor as a BasePlan, kept here with its
	/// restore-specific type.
	/// </summary>
	protected readonly BaseRestorePlan RestorePlan;

	/// <summary>
	/// Null until GetPlanStatus creates it, so every member here that uses it tests for null first.
	/// </summary>
	protected IRestoreQueue Restorer;

	/// <summary>
	/// Cancelled by Interrupt before the queue is told to stop.
	/// </summary>
	protected readonly CancelableOperation CancelHandle = new CancellationSource();

	/// <summary>
	/// Set to an empty list in the constructor, so CancelHandlers can iterate it without a null
	/// check.
	/// </summary>
	private List<BlockLevelFile> handlers;

	/// <summary>
	/// Downloaded byte count already passed to ReportUsage, so OnAfterStart reports only the growth
	/// since the last call.
	/// </summary>
	protected long LastReportedBytes;

	/// <summary>
	/// One entry per account Guid; SetAccountStatistics replaces an existing entry, and
	/// GetPlanStatus clears the whole dictionary on every call.
	/// </summary>
	public Dictionary<Guid, TransferStatistics> StatisticsByAccount = new Dictionary<Guid, TransferStatistics>();

	/// <summary>
	/// Serializes collecting and summing statistics in SendPlanStarted.
	/// </summary>
	private object sendLock = new object();

	/// <summary>
	/// Static, so OnAfterStart is serialized across all runner instances, not only within one.
	/// </summary>
	private static object usageLock = new object();

	/// <summary>
	/// True only when the plan simulates a restore and ClusterChecker.a returns false for the
	/// connection. SaveStatus calls the base version, not this one.
	/// </summary>
	public new bool GetRestoreBudget()
	{
		if (RestorePlan.PerformRestoreSimulation)
		{
			return !ClusterChecker.a(Connection2);
		}
		return false;
	}

	protected RestoreRunner(BaseRestorePlan plan)
		: base((BasePlan)plan, new BackupTaskContext())
	{
		RestorePlan = plan;
		// Archive plans only: driver commands, container support, long retries and the encryption
		// session flag are set here.
		if (Plan2.IsArchive)
		{
			if (RestorePlan.RestorePlanType == RestorePlanType.Standard)
			{
				// A failed driver command is logged and construction continues.
				try
				{
					EldosDriverApi.A((DriverCommand)17);
					EldosDriverApi.A((DriverCommand)17, out var needRestart);
					// A needed restart is only logged here; nothing else depends on it.
					if (needRestart)
					{
						global::Logger.a(StringTable.ad(), (object)EldosDriverApi.a((DriverCommand)17));
					}
				}
				catch (Exception)
				{
					global::Logger.b(StringTable.aE());
				}
			}
			Plan().GetActualConnection().GetServer().A().SupportsCbFileContainers = false;
			// GeneralOptions.Instance is a shared instance, so this reaches every reader of the
			// option, not just this run.
			GeneralOptions.Instance.UseLongRetries = true;
			if (FeatureFlags.aY())
			{
				EncryptionSession.A(true);
			}
		}
		((CopyStatus)base.GetPlanStatus()).Save((ExecutionStatus)19);
		// The status is saved with a fixed execution status before the handler list exists.
		SetHandlers(new List<BlockLevelFile>());
	}

	protected override void ConfigureAndSubscribe()
	{
		base.ConfigureAndSubscribe();
		// The password goes to the encryption session only when encryption and SyncBeforeRun are
		// both set.
		if (((BasePlan)RestorePlan).UseEncryption && ((BasePlan)RestorePlan).SyncBeforeRun)
		{
			EncryptionSession.A(((BasePlan)RestorePlan).EncryptionPassword);
		}
		Connection2.SetRestoreOptions(RestorePlan.LimitRestore, RestorePlan.GlacierRestoreTier);
		TorbeRo.AzureClient.Options.AzureOptions.Instance.RehydratePriority = RestorePlan.RehydratePriority;
		// Throws only for MBS licences on an SGConnection once usage exceeds 110% of the limit;
		// with a limit of 100 GB, 111 GB used throws and 105 GB does not.
		if (LicenseInfo.A().IsMbs && (object)Connection2 is SGConnection && StorageLimits.RestoreLimit * 1.1 < StorageLimits.RestoreUsed)
		{
			// Calls the base class's SendPlanStarted, not the one declared here, before the
			// exception leaves.
			base.SendPlanStarted();
			throw new TorbeRo.Client.Exceptions.RestoreQuotaExceededException(string.Format(TorbeRo.Backup.Engine.Properties.Resources.strRestoreQuotaLimitExceeded, SizeFormatter.A(StorageLimits.RestoreLimit)))
			{
				RestoreLimit = StorageLimits.RestoreLimit
			};
		}
	}

	/// <summary>
	/// Reports progress on one driver line, trusts the publisher certificate, then installs only
	/// when the reported status is zero. A needed reboot sets needReboot to true and also throws,
	/// so callers see the exception.
	/// </summary>
	protected void InstallEldosDriver(out bool needReboot)
	{
		needReboot = false;
		planStatus.ProgressLines.A(ProgressLineIds.CwS, delegate(DriverProgressLine line)
		{
			line.CxR = TorbeRo.Backup.Engine.Properties.Resources.CheckingDriverStatus;
		});
		// Despite its name, this adds the embedded publisher certificate to the machine's trusted
		// publishers before the install.
		GetPendingBytes();
		Version version;
		TorbeRo.CbfsInterface.Cbfs.DriverStatus driverStatus = EldosDriverInstaller.A(out version);
		if (driverStatus == (TorbeRo.CbfsInterface.Cbfs.DriverStatus)0)
		{
			planStatus.ProgressLines.A(ProgressLineIds.CwS, delegate(DriverProgressLine line)
			{
				line.CxR = string.Format(StringTable.Cw(), TorbeRo.Backup.Engine.Properties.Resources.CheckingDriverStatus, TorbeRo.Backup.Engine.Properties.Resources.strProgLinesRvResultOK);
				line.Cxr = TorbeRo.Backup.Engine.Properties.Resources.InstallingDriver;
			});
			try
			{
				EldosDriverInstaller.A(out needReboot);
			}
			catch (Win32Exception ex)
			{
				planStatus.ProgressLines.A(ProgressLineIds.CwS, delegate(DriverProgressLine line)
				{
					line.Cxr = string.Format(StringTable.Cw(), TorbeRo.Backup.Engine.Properties.Resources.InstallingDriver, TorbeRo.Backup.Engine.Properties.Resources.strProgLinesRvResultFailed);
					((IProgressLine)line).CYr = (ProgressLineType)2;
					((IProgressLine)line).A(100);
					((IProgressLine)line).A((ProgressLineStatus)7);
				});
				// These two codes are logged through a different logger call; both paths wrap the
				// error in DriverInstallException.
				if (ex.ErrorCode == -536870333 || ex.ErrorCode == -536870329)
				{
					global::Logger.B(StringTable.Cr(), (Exception)ex);
					throw new DriverInstallException(ex);
				}
				global::Logger.b(StringTable.CS(), (Exception)ex);
				throw new DriverInstallException(ex);
			}
			catch (Exception exception)
			{
				planStatus.ProgressLines.A(ProgressLineIds.CwS, delegate(DriverProgressLine line)
				{
					line.Cxr = string.Format(StringTable.Cw(), TorbeRo.Backup.Engine.Properties.Resources.InstallingDriver, TorbeRo.Backup.Engine.Properties.Resources.strProgLinesRvResultFailed);
					((IProgressLine)line).CYr = (ProgressLineType)2;
					((IProgressLine)line).A(100);
					((IProgressLine)line).A((ProgressLineStatus)7);
				});
				global::Logger.B(StringTable.CS(), exception);
				throw new DriverInstallException(exception);
			}
			// Copied to a local because C# does not let an anonymous method capture an out
			// parameter.
			bool rebootRequired = needReboot;
			planStatus.ProgressLines.A(ProgressLineIds.CwS, delegate(DriverProgressLine line)
			{
				line.Cxr = string.Format(StringTable.Cw(), TorbeRo.Backup.Engine.Properties.Resources.InstallingDriver, TorbeRo.Backup.Engine.Properties.Resources.strProgLinesRvResultOK);
				line.CxS = rebootRequired;
				if (rebootRequired)
				{
					((IProgressLine)line).A((ProgressLineStatus)6);
					((IProgressLine)line).CYr = (ProgressLineType)2;
					((IProgressLine)line).A(100);
				}
			});
			// The progress line is updated before the throw, so the reboot state is visible in
			// status.
			if (rebootRequired)
			{
				throw new NeedRebootAfterInstalEldosException();
			}
		}
		else
		{
			// Status other than zero skips the install and only marks the check as done.
			planStatus.ProgressLines.A(ProgressLineIds.CwS, delegate(DriverProgressLine line)
			{
				line.CxR = string.Format(StringTable.Cw(), TorbeRo.Backup.Engine.Properties.Resources.CheckingDriverStatus, TorbeRo.Backup.Engine.Properties.Resources.strProgLinesRvResultOK);
			});
		}
	}

	protected new void GetPendingBytes()
	{
		try
		{
			X509Certificate2 certificate = new X509Certificate2(TorbeRo.Backup.BackupService.Properties.Resource.EldosDriverPublisher);
			X509Store x509Store = new X509Store(StoreName.TrustedPublisher, StoreLocation.LocalMachine);
			// ReadWrite is needed for Add; the Contains check keeps the certificate from being
			// added twice.
			x509Store.Open(OpenFlags.ReadWrite);
			if (!x509Store.Certificates.Contains(certificate))
			{
				x509Store.Add(certificate);
			}
			x509Store.Close();
		}
		catch (Exception exception)
		{
			// Failures are only logged, so the driver check continues without the certificate.
			global::Logger.b(StringTable.Cs(), exception);
		}
	}

	/// <summary>
	/// The stopLock and isStopped check make repeated interrupts do nothing after the first. The
	/// order is base interrupt, then cancel handle, then queue.
	/// </summary>
	internal override void Interrupt(TorbeRo.Backup.BackupService.EngineInterruptedReason reason)
	{
		lock (stopLock)
		{
			if (isStopped)
			{
				return;
			}
			base.Interrupt(reason);
			((CancelState)CancelHandle).Cancel();
			if (Restorer != null)
			{
				Restorer.R();
			}
		}
	}

	/// <summary>
	/// Disposes the queue before the base, then decides plan removal from DeletePlan.
	/// </summary>
	public override void Dispose()
	{
		if (Restorer != null)
		{
			Restorer.Dispose();
		}
		base.Dispose();
		bool flag = false;
		// Value 1 removes the plan unconditionally. Value 2 removes it only when the status mode
		// is 6, and value 3 only when it is not. Any other value keeps the plan.
		switch (RestorePlan.DeletePlan)
		{
		case (DeletePlan)1:
			global::Logger.A(StringTable.CT());
			flag = true;
			break;
		case (DeletePlan)2:
			if (((CopyStatus)base.GetPlanStatus()).Mode == (ExecutionStatus)6)
			{
				global::Logger.A(StringTable.Ct());
				flag = true;
			}
			break;
		case (DeletePlan)3:
			if (((CopyStatus)base.GetPlanStatus()).Mode != (ExecutionStatus)6)
			{
				global::Logger.A(StringTable.CU());
				flag = true;
			}
			break;
		}
		if (flag)
		{
			PlanCleaner.E((BasePlan)RestorePlan);
		}
	}

	/// <summary>
	/// Creates and wires the queue on the first call and returns the same instance afterwards. The
	/// password is copied into the queue and into the engine's advanced options.
	/// </summary>
	protected new IRestoreQueue GetPlanStatus()
	{
		if (Restorer == null)
		{
			Restorer = new IRestoreQueue(Plan().ID, Plan().GetActualConnection());
			Restorer.f(((BasePlan)RestorePlan).IsArchive);
			// Restoring NTFS permissions applies only to the concrete RestorePlan type.
			if ((object)RestorePlan is TorbeRo.Backup.Engine.Plan.RestorePlan)
			{
				Restorer.A(((TorbeRo.Backup.Engine.Plan.RestorePlan)(object)RestorePlan).RestoreNTFSPermissions);
			}
			Restorer.A(base.GetPlanStatus());
			Restorer.B(((BasePlan)RestorePlan).EncryptionPassword);
			EngineConfiguration.A().a().AdvancedOptions.DecryptionPassword = ((BasePlan)RestorePlan).EncryptionPassword;
		}
		// Runs on every call, so per-account statistics collected earlier are dropped.
		StatisticsByAccount.Clear();
		return Restorer;
	}

	/// <summary>
	/// Logs scanned, restored and failed totals. Any exception is logged, not rethrown.
	/// </summary>
	protected override void LogProgressLines()
	{
		try
		{
			base.LogProgressLines();
			global::Logger.a(StringTable.Cu(), base.GetPlanStatus().TotalScannedFileCount, SizeFormatter.A(base.GetPlanStatus().TotalScannedFileSize), base.GetPlanStatus().TotalUploadedFileCount, SizeFormatter.A(base.GetPlanStatus().TotalUploadedFileSize), base.GetPlanStatus().TotalFailedFileCount);
			// The value is logged only when it is a number.
			if (!double.IsNaN(CorruptionChecker.C()))
			{
				global::Logger.a(CorruptionChecker.c());
			}
			global::Logger.A(CorruptionChecker.D());
		}
		catch (Exception ex)
		{
			global::Logger.b(StringTable.CV(), ex);
		}
	}

	/// <summary>
	/// Copies queue errors into the collector, replaces or adds nothing-to-restore errors, fills in
	/// missing details, and leaves base.ResolveErrors to run last on the updated collector.
	/// </summary>
	protected override void ResolveErrors()
	{
		if (Restorer != null)
		{
			foreach (BaseError item in (IEnumerable<BaseError>)Restorer.B().GetListCurrentErrors())
			{
				GetErrorCollector().AddError(item);
			}
			TorbeRo.Backup.Engine.Plan.RestorePlan cbRestorePlan = (object)Plan() as TorbeRo.Backup.Engine.Plan.RestorePlan;
			if (cbRestorePlan != null)
			{
				// Example: 3 skipped and 0 restored gives kind 1; 3 skipped, 5 restored and
				// SkipExistingFiles gives a skipped error with count 3. With no skips,
				// RestoreDeletedFiles off and 0 restored, kind 0 is added.
				if (((CopyStatus)base.GetPlanStatus()).ExistingFilesSkipCount > 0)
				{
					if (((CopyStatus)base.GetPlanStatus()).UploadedFileCount == 0)
					{
						// Error 2002 is removed first so only the nothing-to-restore error
						// describes this case.
						GetErrorCollector().Remove(2002);
						GetErrorCollector().AddError(NothingToRestoreError.GetInstance((NothingToRestoreKind)1, cbRestorePlan.OnlyNewFiles, cbRestorePlan.RestoreDeletedFiles));
					}
					else if (cbRestorePlan.SkipExistingFiles)
					{
						RestoreErrorExistingFilesSkipped instance = RestoreErrorExistingFilesSkipped.GetInstance(true);
						instance.SkippedCount = ((CopyStatus)base.GetPlanStatus()).ExistingFilesSkipCount;
						GetErrorCollector().AddError(instance);
					}
				}
				else if (!cbRestorePlan.RestoreDeletedFiles && ((CopyStatus)base.GetPlanStatus()).UploadedFileCount == 0)
				{
					GetErrorCollector().AddError(NothingToRestoreError.GetInstance((NothingToRestoreKind)0, cbRestorePlan.OnlyNewFiles, cbRestorePlan.RestoreDeletedFiles));
				}
			}
			// Adds destination and storage details to errors that are already collected.
			if (GetErrorCollector().GetErrorByCode((CodeError)2004) is NotEnoughSpace notEnoughSpace && cbRestorePlan != null)
			{
				notEnoughSpace.Destination = cbRestorePlan.Destination;
			}
			if (GetErrorCollector().GetErrorByCode((CodeError)2003) is FileDoesNotExistOnStorage fileDoesNotExistOnStorage)
			{
				fileDoesNotExistOnStorage.StorageID = Plan().ConnectionID;
			}
			// Adds the point-in-time error only when nothing failed, the queue's i() array is
			// empty, nothing was restored or scanned, and the plan is neither a test plan nor an
			// archive.
			if (GetErrorCollector().GetListCurrentErrors().Count == 0 && Restorer.i().Length == 0 && ((CopyStatus)base.GetPlanStatus()).UploadedFileCount == 0 && base.GetPlanStatus().TotalScannedFileCount == 0 && !((object)Plan() is RestoreTestPlan) && !Plan().IsArchive)
			{
				GetErrorCollector().AddError(InvalidPointInTimeError.GetInstance());
			}
		}
		base.ResolveErrors();
	}

	private bool IsInvalidKeyException(Exception exception)
	{
		if (exception is InvalidKeyException || exception is DecryptionFailedException)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Invalid key and decryption failures become a password error that keeps the exception text.
	/// NTFS resize failures carry the exception's two values; all others go to the base mapping.
	/// </summary>
	protected override BaseError CreateRunError(Exception exception)
	{
		if (IsInvalidKeyException(exception))
		{
			RestoreErrorInvalidPassword restoreErrorInvalidPassword = RestoreErrorInvalidPassword.GetInstance();
			((BaseError)restoreErrorInvalidPassword).Message = exception.Message;
			return restoreErrorInvalidPassword;
		}
		if (exception is NtfsResizeException)
		{
			NtfsResizeException resizeException = (NtfsResizeException)exception;
			return RestoreErrorNTFSResize.GetInstance(resizeException.A(), resizeException.a());
		}
		return base.CreateRunError(exception);
	}

	/// <summary>
	/// Restore runners report as disabled, as the Restore plan type, and without dedup.
	/// </summary>
	public override bool IsEnabled()
	{
		return false;
	}

	public override PlanTypes PlanType()
	{
		return PlanTypes.Restore;
	}

	protected override bool UseDedup()
	{
		return false;
	}

	/// <summary>
	/// With history the base job is used. Otherwise a BackupJob2 is built on the actual connection
	/// with every listed flag true except C.
	/// </summary>
	protected override void PrepareBackup()
	{
		if (RestorePlan.UseHistory)
		{
			base.PrepareBackup();
			return;
		}
		BaseConnection actualConnection = ((BasePlan)RestorePlan).GetActualConnection();
		BackupJob = new BackupJob2(actualConnection, true);
		BackupJob.b(true);
		BackupJob.d(true);
		BackupJob.E(true);
		BackupJob.e(true);
		BackupJob.D(true);
		BackupJob.C(false);
		BackupJob.B(true);
		BackupJob.F(true);
		BackupJob.g(true);
	}

	/// <summary>
	/// The base result is returned unchanged. Under the feature flag the plan's limit and Glacier
	/// tier are overwritten from storage limits; a type not listed keeps the current tier.
	/// </summary>
	protected override bool CheckLicense()
	{
		bool result = base.CheckLicense();
		if (FeatureFlags.aC())
		{
			RestorePlan.LimitRestore = StorageLimits.GlacierRestoreType == GlacierRestoreType.OnlyMailbox;
			switch (StorageLimits.GlacierRestoreType)
			{
			case GlacierRestoreType.Standard:
				RestorePlan.GlacierRestoreTier = TorbeRo.S3Client.Data.GlacierRestoreTiers.GlacierRestoreStandard;
				break;
			case GlacierRestoreType.Bulk:
				RestorePlan.GlacierRestoreTier = TorbeRo.S3Client.Data.GlacierRestoreTiers.GlacierRestoreBulk;
				break;
			case GlacierRestoreType.Expedited:
				RestorePlan.GlacierRestoreTier = TorbeRo.S3Client.Data.GlacierRestoreTiers.GlacierRestoreExpedited;
				break;
			}
			// Usage is tracked only for a known account that is not restore-only and whose backup
			// path differs, ignoring case, from the restore source prefix.
			BaseConnection baseConnection = EngineSettings.Instance.Accounts.FirstOrDefault(IsCurrentAccount);
			if (baseConnection != null && !Connection().IsRestoreOnly && !string.Equals(baseConnection.BackupPath, ((BaseRestorePlan)(object)Plan()).RestoreSourcePrefix, StringComparison.OrdinalIgnoreCase))
			{
				FeatureUsageTracker.A(StatisticsFeature.RestoreExchange);
			}
		}
		return result;
	}

	/// <summary>
	/// Parses the given restore point, or the plan's when null. The destination is looked up by
	/// Guid if it parses as one, otherwise by name. Either the latest version or the one for the
	/// parsed date is taken, and a missing container or version throws.
	/// </summary>
	protected ArchiveContext ToWebActionInfo(string restorePoint = null)
	{
		ArchiveNameHelper.A(restorePoint ?? RestorePlan.RestorePoint, out var destination, out var restoreDate, out var fromTable, out var tableId);
		ArchiveDatabaseReader reader = new ArchiveDatabaseReader(BackupJob, false);
		Guid result = Guid.Empty;
		ArchiveContainer container = (Guid.TryParse(destination, out result) ? reader.A(result) : reader.A(destination));
		if (container == null)
		{
			throw new NoRestoreNodeException();
		}
		ArchiveContext context = (RestorePlan.IsRestoreLatestVersion ? container.N() : container.A(restoreDate));
		if (context == null)
		{
			throw new NoRestoreVersionException();
		}
		return context;
	}

	/// <summary>
	/// Flushes statistics or progress depending on the queue's o() state, then saves through the
	/// base. For non-archive, uninterrupted runs it throws once downloaded bytes exceed
	/// base.GetRestoreBudget.
	/// </summary>
	protected override void SaveStatus()
	{
		if (Restorer != null)
		{
			if (Restorer.o())
			{
				SendPlanStarted();
			}
			else
			{
				ReportProgress(false);
			}
		}
		base.SaveStatus();
		if (!Plan().IsArchive && !IsInterrupted() && base.GetPlanStatus().GetDownloadedSize() > base.GetRestoreBudget())
		{
			throw new TorbeRo.Client.Exceptions.RestoreQuotaExceededException(string.Format(TorbeRo.Backup.Engine.Properties.Resources.strRestoreQuotaLimitExceeded, SizeFormatter.A(StorageLimits.RestoreLimit)))
			{
				RestoreLimit = StorageLimits.RestoreLimit
			};
		}
	}

	protected void OnRestoreStopped(object sender, EventArgs e)
	{
		SendPlanStarted();
	}

	/// <summary>
	/// Does nothing without a queue or while o() is true; that state is handled by SendPlanStarted.
	/// With sync set, the status is saved at once.
	/// </summary>
	public virtual void ReportProgress(bool sync = false)
	{
		if (Restorer == null)
		{
			return;
		}
		if (Restorer.o())
		{
			return;
		}
		planStatus.ProgressLines.A(new Action<ProgressLine3>(UpdateProgressLine));
		if (sync)
		{
			((CopyStatus)planStatus).SaveAlways(false);
		}
	}

	public void SetAccountStatistics(Guid id, TransferStatistics statistics)
	{
		if (!StatisticsByAccount.ContainsKey(id))
		{
			StatisticsByAccount.Add(id, statistics);
		}
		else
		{
			StatisticsByAccount[id] = statistics;
		}
	}

	/// <summary>
	/// Long totals use checked addition and throw OverflowException on overflow. The duration total
	/// is clamped to TimeSpan.MaxValue instead, and each later addition overflows and clamps again.
	/// </summary>
	public TransferStatistics SumStatistics()
	{
		long num = 0L;
		long num2 = 0L;
		long num3 = 0L;
		long num4 = 0L;
		long num5 = 0L;
		long num6 = 0L;
		long num7 = 0L;
		TimeSpan zero = TimeSpan.Zero;
		foreach (KeyValuePair<Guid, TransferStatistics> item in StatisticsByAccount)
		{
			num = checked(num + item.Value.CWs);
			num2 = checked(num2 + item.Value.CWT);
			num3 = checked(num3 + item.Value.CWt);
			num4 = checked(num4 + item.Value.CWU);
			try
			{
				zero = checked(zero + item.Value.CWu);
			}
			catch (OverflowException)
			{
				zero = TimeSpan.MaxValue;
			}
			num5 = checked(num5 + item.Value.CWV);
			num6 = checked(num6 + item.Value.CWv);
			num7 = checked(num7 + item.Value.CWW);
		}
		return new TransferStatistics(num, num2, num3, num4, zero, num5, num6, num7);
	}

	/// <summary>
	/// Runs only with a queue whose o() is true. If p() is an executing transfer that is not
	/// completed, only its fw() is called and nothing is saved.
	/// </summary>
	public new virtual void SendPlanStarted()
	{
		if (Restorer == null || !Restorer.o())
		{
			return;
		}
		ExecutingTransfer transfer = (object)Restorer.p() as ExecutingTransfer;
		if (transfer != null && !((object)Restorer.p() is CompletedTransfer))
		{
			((IRestoreTask)transfer).fw();
			return;
		}
		lock (sendLock)
		{
			// Each IRestoreTask's non-null statistics replace that account's entry before the
			// totals are summed.
			foreach (BackupOperation item in Restorer.P())
			{
				if ((object)item is IRestoreTask task)
				{
					TransferStatistics statistics = task.fw();
					if (statistics != null)
					{
						SetAccountStatistics(item.b(), statistics);
					}
				}
			}
			TransferStatistics obj = SumStatistics();
			((CopyStatus)planStatus).DataSize = obj.CWW;
			((CopyStatus)planStatus).UploadedFileCount = StatisticsByAccount.Count;
			((CopyStatus)planStatus).BytesSent = CorruptionChecker.a();
			((CopyStatus)planStatus).UploadedFileSize = obj.CWT;
			((CopyStatus)planStatus).Progress = ((obj.CWU > 0 && obj.CWu.TotalMilliseconds > 0.0) ? checked((int)((double)obj.CWs / (double)obj.CWU * 100.0)) : (-1));
			planStatus.ProgressLines.A(new Action<ProgressLine3>(UpdateTotalProgressLine));
		}
		((CopyStatus)planStatus).SaveAlways(false);
	}

	protected new List<BlockLevelFile> GetHandlers()
	{
		return handlers;
	}

	protected void SetHandlers(List<BlockLevelFile> list)
	{
		handlers = list;
	}

	/// <summary>
	/// Each handler is cancelled separately; a failure is logged and the loop continues with the
	/// next one.
	/// </summary>
	protected void CancelHandlers(ICancelable cancelable)
	{
		foreach (BlockLevelFile item in GetHandlers())
		{
			try
			{
				((ColdStorageObject)(object)item).OG(cancelable, null);
			}
			catch (Exception ex)
			{
				global::Logger.a(StringTable.CW(), (object)ex.Message);
			}
		}
	}

	/// <summary>
	/// Overrides the base check with no validation.
	/// </summary>
	protected override void ValidateConnection(BaseConnection connection)
	{
	}

	/// <summary>
	/// Example: downloaded size 500 with 200 already reported sends 300 and stores 500.
	/// </summary>
	protected override void OnAfterStart()
	{
		long num;
		lock (usageLock)
		{
			long downloadedSize = base.GetPlanStatus().GetDownloadedSize();
			num = checked(downloadedSize - LastReportedBytes);
			LastReportedBytes = downloadedSize;
		}
		MBSWebHelper.ReportUsage(Connection(), num, (ICancelable)cancelState, (ReportType)1);
	}

	private bool IsCurrentAccount(BaseConnection connection)
	{
		return connection.ID == Connection().ID;
	}

	/// <summary>
	/// Both progress-line updaters copy the same two status values.
	/// </summary>
	private void UpdateProgressLine(ProgressLine3 line)
	{
		line.CyL = ((CopyStatus)planStatus).BytesSent;
		line.Cym = ((CopyStatus)planStatus).UploadedFileSize;
	}

	private void UpdateTotalProgressLine(ProgressLine3 line)
	{
		line.CyL = ((CopyStatus)planStatus).BytesSent;
		line.Cym = ((CopyStatus)planStatus).UploadedFileSize;
	}
}
