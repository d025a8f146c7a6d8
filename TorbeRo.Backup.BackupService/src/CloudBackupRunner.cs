/*
 * Runs a plan backup whose source data lives in a cloud account, looked up by the plan's
 * SourceConnectionID. For S3 and Glacier sources, a timer polls every ten seconds for data still
 * awaiting restore and shows a notice in the plan status. CloudErrorHandler counts failed
 * operations caused by a wrong encryption key or by Glacier retrieval instead of passing them on.
 * ResolveErrors then turns each non-zero count into one summary error before the base error
 * handling runs.
 */
using System;
using System.Threading;
using App.Strings;
using TorbeRo.Backup.Engine.Cloud;
using TorbeRo.Backup.Engine.Cloud.Connection;
using TorbeRo.Backup.Engine.Plan;
using TorbeRo.Backup.Engine.Status;
using TorbeRo.Base.Encryption;
using TorbeRo.S3Client.Exceptions;


class CloudBackupRunner : PlanBackupEngine
{
	#region Constructor

	public CloudBackupRunner(BaseCloudBackupPlan plan) : base(plan, new BackupTaskContext())
	{
		cloudPlan = plan;
		sourceConnection = TorbeRo.Backup.Engine.EngineSettings.Instance.GetAccountByID(cloudPlan.SourceConnectionID);

		if(sourceConnection is S3Connection || sourceConnection is GlacierConnection)
		{
			// First callback after 10 000 ms, then every 10 000 ms; other connection types get no
			// timer, so statusTimer stays null.
			statusTimer = new Timer(CheckRestoreStatus, null, 10*1000, 10*1000);
		}
	}
	
	#endregion

	#region Private methods

	/// <summary>
	/// MaxValue means no check is scheduled; the pending-bytes query writes the next check time
	/// here through its out argument.
	/// </summary>
	DateTime nextStatusCheck = DateTime.MaxValue;
	void CheckRestoreStatus(object state)
	{
		try
		{
			// Once the scheduled time has passed, the notice is cleared and the schedule reset, so
			// the query below then runs only if the speed is zero.
			if (DateTime.UtcNow > nextStatusCheck)
			{
				this.GetPlanStatus().Description = string.Empty;
				nextStatusCheck = DateTime.MaxValue;
			}

			if (nextStatusCheck < DateTime.MaxValue || this.GetPlanStatus().Speed == 0)
			{
				// While a check is scheduled, the query runs again on every tick, which also
				// refreshes nextStatusCheck.
				if (GetPendingBytes().A(out nextStatusCheck))
				{
					this.GetPlanStatus().Description = string.Format(TorbeRo.Backup.Engine.Properties.Resources.strNextRestoreStatusCheck);
					this.GetPlanStatus().Save();
				}
			}
		}
		catch (Exception e)
		{
			// Any failure stops polling for good: the timer is disposed and nulled and the notice
			// is cleared.
			Logger.b(StringTable.GetString392(), e);
			if(statusTimer != null)
			{
				statusTimer.Dispose();
				statusTimer = null;
			}

			this.GetPlanStatus().Description = string.Empty;
		}
	}
	
	#endregion

	#region Override methods

	protected override void RunBackup()
	{
		// Only a non-empty plan password replaces the engine configuration's decryption password;
		// otherwise the configured one is left as is.
		if (!string.IsNullOrEmpty(cloudPlan.DecryptionPassword))
		{
			EngineConfiguration.A().a().AdvancedOptions.DecryptionPassword = cloudPlan.DecryptionPassword;
		}

		if (sourceConnection == null)
		{
			throw new Exception(TorbeRo.Backup.Engine.Properties.Resources.errorCloud2LocalPlanEngine_SourceConnectionDoesNotExist);
		}
		base.RunBackup();
	}

	protected override BackupHistory IsPaused()
	{
		BackupFileProcessor fileProcessor = new BackupFileProcessor(cloudPlan, BackupJob, Plan().ID, cancelState);

		BackupHistory history = new aGk(TorbeRo.Backup.Engine.EngineSettings.Instance.GetAccountByID(cloudPlan.SourceConnectionID), cloudPlan,
			BackupJob, fileProcessor, Plan().ID, cancelState, this.GetPlanStatus(), this.GetErrorTracker());
		// Each progress change on the history object calls ToWebActionInfo with a fixed string
		// through OnProgressChanged.
		history.Csz += OnProgressChanged;

		return history;
	}

	protected override void ResolveErrors()
	{
		// The cast throws InvalidCastException unless the handler is a CloudErrorHandler.
		CloudErrorHandler handler = (CloudErrorHandler)RaisePlanFlag();

		if (handler.GetEngine() > 0)
		{
			GetErrorCollector().AddError(TorbeRo.Backup.Engine.Status.Error.Cloud.FilesAreEncryptedInCloudStorage.GetInstance(handler.GetEngine()));
		}

		if (handler.GetErrorTallies() > 0)
		{
			GetErrorCollector().AddError(TorbeRo.Backup.Engine.Status.Error.Cloud.FilesInGlacier.GetInstance(handler.GetErrorTallies()));
		}

		base.ResolveErrors();
	}

	protected override OperationErrorHandler GetAvailableRestore()
	{
		return new CloudErrorHandler(this.GetErrorTracker());
	}

	#endregion

	#region Private methods

	void OnProgressChanged(object sender, EventArgs e)
	{
		ToWebActionInfo(StringTable.GetString393());
	}

	#endregion

	#region Override methods

	protected override bool IsCloudAccount()
	{
		return true;
	}

	protected override void ConfigureAndSubscribe()
	{
		if (cloudPlan.UseCompression || cloudPlan.UseEncryption)
		{
			// Parallel download is turned off whenever compression or encryption is used, before
			// the base configuration runs.
			Connection2.UseParallelDownload = false;
		}

		base.ConfigureAndSubscribe();
	}

	#endregion

	#region Members

	readonly BaseCloudBackupPlan cloudPlan;
	readonly BaseConnection sourceConnection;
	Timer statusTimer;
	
	#endregion

	class CloudErrorHandler : OperationErrorHandler
	{
		#region Constructor

		public CloudErrorHandler(BackupTaskContext context) : base(context)
		{
		}
		
		#endregion

		#region Public methods

		public int GetEngine()
		{
			return encryptedFileCount;
		}
		
		#endregion

		#region Private methods

		void SetEncryptedFileCount(int value)
		{
			encryptedFileCount = value;
		}
		
		#endregion

		#region Public methods

		public int GetErrorTallies()
		{
			return glacierFileCount;
		}
		
		#endregion

		#region Private methods

		void SetGlacierFileCount(int value)
		{
			glacierFileCount = value;
		}
		
		#endregion

		#region Override methods

		public override void HandleOperationStatus(BackupOperation operation, global::TorbeRo.Backup.BackupService.EngineInterruptedReason reason)
		{
			// Only failed operations that carry an exception are classified; everything else goes
			// to the base handler unchanged.
			if (operation.e() != TorbeRo.Backup.Engine.Cloud.Operation.OperationStatus.Fail || operation.F() == null)
			{
				base.HandleOperationStatus(operation, reason);
				return;
			}

			// A key error is counted and not passed to the base handler; checked arithmetic throws
			// OverflowException past int.MaxValue.
			if (operation.F() is InvalidKeyException)
			{
				int count = GetEngine();
				SetEncryptedFileCount(checked(count + 1));
				return;
			}

			// Both Glacier conditions share one counter, which ResolveErrors reports as
			// FilesInGlacier.
			if (operation.F() is TorbeRo.Client.Exceptions.PreparingRequiredException || operation.F() is RetrievalRateLimitExceededException)
			{
				int count = GetErrorTallies();
				SetGlacierFileCount(checked(count + 1));
				return;
			}

			base.HandleOperationStatus(operation, reason);
		}
		
		#endregion

		#region Members

		int encryptedFileCount;
		int glacierFileCount;
		#endregion
	}
}
