/*
 * Compares a storage's current backup catalog against the catalog built from its older history
 * data, and writes a FileVerification record for every difference. RunBackup first skips the run
 * when another plan on the same connection or hybrid ID is flagged as running. Otherwise it lets
 * the aBL checker call CheckCatalogSafe for each catalog. CompareCatalog loads both trees, and
 * CompareFolders walks them, using CompareFolderFiles to split each folder's files into one-sided
 * and matched sets. Missing files and size mismatches raise FailedFileCount in the plan status,
 * which ResolveErrors turns into a diff error; extra files are recorded with a Success result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using App.Strings;
using TorbeRo.Backup.Engine.BackupBrowser;
using TorbeRo.Backup.Engine.Plan;
using TorbeRo.Backup.Engine.PlanHistory;
using TorbeRo.Backup.Engine.Properties;
using TorbeRo.Backup.Engine.Status;
using TorbeRo.Backup.Engine.Status.Error;
using TorbeRo.Backup.Engine.Status.Error.General;
using TorbeRo.Backup.Engine.Utils.Report;
using TorbeRo.Client.SG.MBS;

class ConsistencyCheckRunner : BackupEngine
{
	
	#region Members
	/// <summary>
	/// Null until RunBackup creates it, and stays null when the run is interrupted before that; the
	/// later null checks cover this case.
	/// </summary>
	aBL checker;
	string historyMessage;
	bool skipped;
	/// <summary>
	/// Counts matched pairs with missing metadata, a date difference or a size difference; it is
	/// only shown in the status description.
	/// </summary>
	int inconsistencyCount;

	#endregion

	/// <summary>
	/// Chooses which one-sided list of a ComparisonResult CollectFolderFiles fills: Left selects
	/// LeftOnly and Rigth selects RightOnly.
	/// </summary>
	[System.Reflection.Obfuscation]
	private enum ComparisonTarget
	{
		Left,
		Rigth
	}

	#region Constructor

	public ConsistencyCheckRunner(ConsistencyCheckPlan plan) : base(plan, new BackupTaskContext())
	{
		EncryptionSession.A(true);
		if (!string.IsNullOrEmpty(plan.EncryptionPassword))
		{
			EncryptionSession.A(plan.EncryptionPassword);
		}
	}

	#endregion

	#region Private methods

	void OnCheckProgress(object sender, aBq e)
	{
		// The mode is switched to Compare and saved only when the status is not already in that
		// mode.
		if (GetPlanStatus().Mode != TorbeRo.Backup.Engine.Status.ExecutionStatus.Compare)
		{
			Logger.a(StringTable.bp());
			GetPlanStatus().Save(TorbeRo.Backup.Engine.Status.ExecutionStatus.Compare);
		}

		var scannedStatus = GetPlanStatus();
		var uploadedStatus = GetPlanStatus();
		// The checker's file count feeds the total, current, uploaded and scanned counts alike,
		// and its size feeds the four size fields below, so all show the same figure; the checked
		// cast throws OverflowException above int.MaxValue.
		GetPlanStatus().TotalFileCount =
			GetPlanStatus().FileCount = checked((int) checker.F());
		uploadedStatus.UploadedFileCount =
			scannedStatus.ScannedFileCount = GetPlanStatus().FileCount;

		var dataStatus = GetPlanStatus();
		var sizeStatus = GetPlanStatus();
		long dataSize;
		GetPlanStatus().TotalDataSize =
			sizeStatus.UploadedFileSize =
			dataStatus.DataSize =
			dataSize = checker.f();
		sizeStatus.ScannedFileSize = dataSize;

		GetPlanStatus().Description = e.C();
		GetPlanStatus().Progress = e.B();
		GetPlanStatus().Save();

		if (InterruptReason != 0)
		{
			e.A(true);
		}
	}

	void OnFilesFailed(object sender, aBL.aBM e)
	{
		var status = GetPlanStatus();
		// Adds the event's count to the running total rather than replacing it.
		status.FailedFileCount = checked(status.FailedFileCount + e.A());
		GetPlanStatus().Save();
	}


	void CheckCatalogSafe(BackupCatalog catalog)
	{
		try
		{
			CompareCatalog(catalog);
		}
		catch (Exception e)
		{
			// The error is logged and written as a Failed record with an empty path, then rethrown
			// so the caller still sees it.
			Logger.b(StringTable.GetString411(), e);

			AddRecord(e.Message, string.Empty, 0, DateTime.UtcNow, 0L, EnumResult.Failed);
			throw;
		}
	}
	
	#endregion

	#region Override methods

	protected override bool IsCloudAccount()
	{
		return false;
	}

	protected override void RunBackup()
	{
		foreach (BasePlan plan in PlanCleaner.F())
		{
			// Another plan counts as sharing the storage when its ConnectionID matches, or, for
			// backup plans, when its HybridID equals this plan's ConnectionID.
			var isItSamePlan = Plan().ConnectionID == plan.ConnectionID;

			if (isItSamePlan == false)
			{
				var backupPlan = plan as BaseBackupPlan;
				if (backupPlan != null)
				{
					isItSamePlan = backupPlan.HybridID == Plan().ConnectionID;
				}
			}

			// MutexManager.c on the other plan's running-mutex path decides the skip; a skip ends
			// the run with no records and sets skipped for ResolveErrors.
			if (Plan().ID != plan.ID && isItSamePlan && MutexManager.c(plan.GetPlanIsRunningMutexPath()))
			{
				Logger.b(StringTable.GetString394(), plan.Name);
				skipped = true;
				return;
			}
		}

		Logger.a(StringTable.GetString395());

		aBL.A(new EventHandler<aBq>(OnCheckProgress));

		var startTime = DateTime.Now;
		historyMessage = string.Empty;

		if (InterruptReason == 0)
		{
			Logger.a(StringTable.bq());
			SqliteDatabaseAccessor.GetDatabaseUtil(Connection2, null, false);

			var newChecker = new aBL(Connection2, null);
			newChecker.A((Plan2 as ConsistencyCheckPlan).SkipOldFormatFilesProcessing);
			checker = newChecker;
			checker.A(new EventHandler<aBL.aBM>(OnFilesFailed));
			try
			{
				checker.A(new Action<BackupCatalog>(CheckCatalogSafe), null, false);
			}
			catch (Exception e)
			{
				Logger.b(StringTable.GetString396(), e);

				AddRecord(e.Message, string.Empty, 0, DateTime.UtcNow, 0L, EnumResult.Failed);
				throw;
			}
		}

		if (checker != null && checker.G().Count > 0)
		{
			DateTime finishTime = DateTime.Now;
			foreach (var iter in checker.G())
			{
				// Each file the checker reports through G() becomes a Warning record. Finish times
				// start at now and advance one second per record; for example, three items get t,
				// t+1s and t+2s.
				AddRecord(iter.A(), iter.a(), 0, iter.B(), 0, EnumResult.Warning, finishTime);
				finishTime = finishTime.AddSeconds(1);
			}

			historyMessage += TorbeRo.Backup.Engine.Properties.Resources.str_ConsistencyCheckPlanNotFoundFiles;
		}

		int duration = checked((int)(DateTime.Now - startTime).TotalSeconds);
		ErrorList errors;

		// The summary Success record is written only if the resolved status is Success; its
		// message is empty unless not-found files were appended above.
		if (ResolveStatus(false, out errors) == TorbeRo.Backup.Engine.Status.ExecutionStatus.Success)
		{
			long dataSize = 0;
			if (checker != null)
			{
				checker.F();
				dataSize = checker.f();
			}

			AddRecord(historyMessage, string.Format(TorbeRo.Backup.Engine.Properties.Resources.ConsistencyCheck_HistoryRecordFileName, Connection2.DisplayName), duration,
				DateTime.UtcNow,
				dataSize, EnumResult.Success);
		}

		Logger.a(StringTable.GetString397());
	}

	protected override void ResolveErrors()
	{
		// Found differences take priority: the skipped error is added only when FailedFileCount is
		// zero.
		if (GetPlanStatus().FailedFileCount > 0)
		{
			GetErrorCollector().AddError(ConsistencyCheckFoundDiffError.GetInstance());
		}
		else if (skipped)
		{
			GetErrorCollector().AddError(ConsistencyCheckWasSkipped.GetInstance());
		}

		base.ResolveErrors();
	}

	#endregion

	#region Private methods
	private void CompareCatalog(BackupCatalog catalog)
	{
		if (InterruptReason == 0)
		{
			// Both jobs get the same seven flag calls before j() reads their trees; the current
			// catalog becomes the left tree and the one built from old history data the right
			// tree.
			var currentJob = new BackupJob2(Connection2, catalog);
			currentJob.b(true);
			currentJob.d(true);
			currentJob.D(true);
			currentJob.E(true);
			currentJob.e(true);
			currentJob.C(true);
			currentJob.F(true);

			BackupCatalog historyCatalog = TorbeRo.Backup.Engine.PlanHistory.SqliteDatabaseAccessor.GetDataBaseUtilWithOldHistoryData(Connection2);
			var historyJob = new BackupJob2(Connection2, historyCatalog);
			historyJob.b(true);
			historyJob.d(true);
			historyJob.D(true);
			historyJob.E(true);
			historyJob.e(true);
			historyJob.C(true);
			historyJob.F(true);

			aeT currentTree = currentJob.j();
			aeT historyTree = historyJob.j();

			Logger.a(StringTable.GetString398());
			CompareFolders(currentTree, historyTree);
		}
		else
		{
			Logger.a(StringTable.GetString399());
			// Thrown to CheckCatalogSafe, which records it as a failure and rethrows.
			throw new OperationCanceledException();
		}
	}

	void CompareFolders(aeT left, aeT right)
	{
		// Checked at each folder level, so an interruption stops the recursive walk.
		if (InterruptReason != 0)
		{
			throw new OperationCanceledException();
		}

		foreach (var iter in left.ko())
		{
			// Subfolders are paired by their jU() key; only pairs present on both sides are
			// compared file by file and descended into.
			var rightSubfolder = right.a(iter.jU());
			if (rightSubfolder != null)
			{
				var value = CompareFolderFiles(iter, rightSubfolder);
				ReportUnmatchedFiles(value.LeftOnly, true);
				ReportUnmatchedFiles(value.RightOnly, false);
				CompareMatchedFiles(value.Matched);
				CompareFolders(iter, rightSubfolder);
			}
			else
			{
				// A subfolder found only on the left has its whole subtree recorded as extra files
				// with a Success result, without touching the failure counts.
				Logger.B(StringTable.GetString400() + iter.Lk());

				var files = CollectFiles(iter);
				foreach (var file in files)
				{
					var error = Resources.error_Extra_file_was_found_in_backup_storage_;
					var fileInfo = file.B();
					Logger.B(error + StringTable.GetString401() + file.HistoryPath);
					AddRecord(error, file.HistoryPath, 0, fileInfo.ModifyDateUTC, fileInfo.CompressedSize,
						EnumResult.Success);
				}
			}
		}

		foreach (var iter in right.ko())
		{
			// The right-side folder whose Lk() equals ReportFolderName by ordinal comparison is
			// never reported as missing.
			var isSystemFolder = string.CompareOrdinal(iter.Lk(), HistoryPathHelper.ReportFolderName) == 0;

			// Every file in a right-only subtree is recorded as missing with a Failed result and
			// counted in both FailedFileCount and TotalFileCount.
			if (!isSystemFolder && left.a(iter.jU()) == null)
			{
				Logger.B(StringTable.GetString402() + iter.HistoryPath);
				var files = CollectFiles(iter);
				foreach (var file in files)
				{
					var fileInfo = file.B();
					AddRecord(Resources.error_Missing_file_in_backup_storage, file.HistoryPath, 0, fileInfo.ModifyDateUTC,
						fileInfo.CompressedSize, EnumResult.Failed);
					IncrementFailedFiles();
				}
			}
		}
	}

	/// <summary>
	/// Depth-first: a folder's own files are added before those of its subfolders, all into the one
	/// list passed down the recursion.
	/// </summary>
	IEnumerable<BackupMetadataIndex> CollectFiles(aeT folder, List<BackupMetadataIndex> files = null)
	{
		var result = files ?? new List<BackupMetadataIndex>();

		foreach (var iter in folder.kn())
		{
			result.Add(iter);
		}

		foreach (var iter in folder.ko())
		{
			CollectFiles(iter, result);
		}

		return result;
	}

	void IncrementFailedFiles()
	{
		// Raises the failed and total counts together; the status is not saved here.
		var failedStatus = GetPlanStatus();
		failedStatus.FailedFileCount = checked(failedStatus.FailedFileCount + 1);

		var totalStatus = GetPlanStatus();
		totalStatus.TotalFileCount = checked(totalStatus.TotalFileCount + 1);
	}

	void ReportUnmatchedFiles(IList<BackupMetadataIndex> files, bool isExtra)
	{
		if (files.Count > 0)
		{
			foreach (var iter in files)
			{
				var fileInfo = iter.B();

				// Extra files get a Success record and leave the counts alone; missing ones get a
				// Failed record and are counted.
				if (isExtra)
				{
					AddRecord(Resources.error_Extra_file_was_found_in_backup_storage_, iter.HistoryPath, 0,
						fileInfo.ModifyDateUTC, fileInfo.CompressedSize,
						EnumResult.Success);

					Logger.B(StringTable.GetString403() + iter.Lk());
				}
				else
				{
					AddRecord(Resources.error_Missing_file_in_backup_storage, iter.HistoryPath, 0, fileInfo.ModifyDateUTC,
						fileInfo.CompressedSize, EnumResult.Failed);

					Logger.B(StringTable.GetString404() + iter.Lk());
					IncrementFailedFiles();
				}
			}
		}
	}

	void CompareMatchedFiles(IEnumerable<Tuple<BackupMetadataIndex, BackupMetadataIndex>> pairs)
	{
		// Holds the last pair with a date or size difference, so its version count is logged when
		// the next pair starts, and once more after the loop.
		BackupMetadataIndex lastInconsistent = null;

		foreach (var iter in pairs)
		{
			// Updated before the pair is checked, so the shown count lags by one pair.
			UpdateInconsistencyDescription();

			bool missingInfo = false;

			if (lastInconsistent != null)
			{
				var versions = lastInconsistent.ky();
				if(versions.Count > 1)
					Logger.B(string.Format(StringTable.GetString405(), lastInconsistent.HistoryPath, versions.Count));
				lastInconsistent = null;
			}

			if (InterruptReason != 0)
			{
				throw new OperationCanceledException();
			}

			// Item1 comes from the right tree and Item2 from the left (see CompareFolderFiles), so
			// here left is the history side, and the records use the current side's path, date and
			// size.
			var left = iter.Item1;
			var leftInfo = left.B();
			if (leftInfo == null)
			{
				Logger.B(string.Format(StringTable.GetString406(), left.HistoryPath));
				missingInfo = true;
			}

			var right = iter.Item2;
			var rightInfo = right.B();
			if (rightInfo == null)
			{
				Logger.B(string.Format(StringTable.GetString406(), right.HistoryPath));
				missingInfo = true;
			}

			// Missing metadata on either side counts as an inconsistency with no record; the date
			// is compared before the size, so a pair differing in both is reported only for its
			// date.
			if (missingInfo)
			{
				inconsistencyCount = checked(inconsistencyCount + 1);
			}
			else if (rightInfo.ModifyDateUTC != leftInfo.ModifyDateUTC)
			{
				lastInconsistent = left;
				Logger.B(string.Format(StringTable.GetString407(), left.HistoryPath, rightInfo.A(), leftInfo.ModifyDateUTC));
				// A date difference gives a Failed record but does not raise FailedFileCount, so
				// on its own it does not lead to ConsistencyCheckFoundDiffError.
				AddRecord(Resources.error_InconsistencyFound__Details_Date, right.HistoryPath, 0,
					rightInfo.ModifyDateUTC, rightInfo.CompressedSize,
					EnumResult.Failed);
				inconsistencyCount = checked(inconsistencyCount + 1);
			}
			else if (rightInfo.CompressedSize != leftInfo.CompressedSize)
			{
				lastInconsistent = left;
				Logger.B(string.Format(StringTable.GetString408(), left.HistoryPath, rightInfo.CompressedSize, leftInfo.CompressedSize));
				AddRecord(Resources.error_InconsistencyFound__Details_Size, right.HistoryPath, 0,
					rightInfo.ModifyDateUTC, rightInfo.CompressedSize,
					EnumResult.Failed);
				IncrementFailedFiles();
				inconsistencyCount = checked(inconsistencyCount + 1);
			}
		}

		if (lastInconsistent != null)
		{
			var versions = lastInconsistent.ky();
			if (versions.Count > 1)
				Logger.B(string.Format(StringTable.GetString405(), lastInconsistent.HistoryPath, versions.Count));
		}
	}

	void UpdateInconsistencyDescription()
	{
		GetPlanStatus().Description = string.Format(StringTable.GetString409(), inconsistencyCount.ToString(StringTable.Be()));
		GetPlanStatus().Progress = 99;
		GetPlanStatus().Save();
	}

	private static ComparisonResult<BackupMetadataIndex> CompareFolderFiles(aeT left, aeT right)
	{
		ComparisonResult<BackupMetadataIndex> result = new ComparisonResult<BackupMetadataIndex>();

		// The first pass only collects left-only files; the second collects right-only files and
		// the matched pairs, as (right, left) tuples.
		CollectFolderFiles(left, right, result, ComparisonTarget.Left, false);
		CollectFolderFiles(right, left, result, ComparisonTarget.Rigth, true);

		return result;
	}

	private static void CollectFolderFiles(aeT source, aeT other, ComparisonResult<BackupMetadataIndex> result, ComparisonTarget target, bool collectMatches)
	{
		IList<BackupMetadataIndex> unmatched;
		switch (target)
		{
			case ComparisonTarget.Left:
				unmatched = result.LeftOnly;
				break;
			case ComparisonTarget.Rigth:
				unmatched = result.RightOnly;
				break;
			default:
				throw new ArgumentOutOfRangeException(StringTable.GetString410());
		}

		foreach (var iter in source.kn())
		{
			var match = other.A(iter.jU());
			if (match == null)
			{
				unmatched.Add(iter);
			}
			else if (collectMatches)
			{
				result.Matched.Add(new Tuple<BackupMetadataIndex, BackupMetadataIndex>(iter, match));
			}
		}
	}

	private class ComparisonResult<T> where T : ArchiveSizeInfo
	{
		public readonly IList<T> LeftOnly;
		public readonly IList<T> RightOnly;
		public readonly IList<Tuple<T, T>> Matched;

		public ComparisonResult()
		{
			LeftOnly = new List<T>();
			RightOnly = new List<T>();
			Matched = new List<Tuple<T, T>>();
		}
	}

	void AddRecord(string message, string path, int duration, DateTime modifyDate, long size, EnumResult result)
	{
		AddRecord(message, path, duration, modifyDate, size, result, DateTime.MinValue);
	}

	void AddRecord(string message, string path, int duration, DateTime modifyDate, long size, EnumResult result, DateTime finishTime)
	{
		// Custom paths lose the CustomPathFolderName prefix plus one separator character; for a
		// prefix of 6 characters, the first 7 are cut.
		if (HistoryPathHelper.IsCustomPath(path))
		{
			path = path.Substring(TorbeRo.Backup.Engine.PlanHistory.HistoryPathHelper.CustomPathFolderName.Length + 1);
		}

		var record = new Record(this.Connection2, message, OperationTypes.FileVerification, path,
			size,
			this.Plan().ID, modifyDate, duration) {Result = result};

		// MinValue, passed by the shorter overload, leaves the record's own FinishTime in place.
		if (finishTime > DateTime.MinValue)
		{
			record.FinishTime = finishTime;
		}

		ReportWriter2.A(record);
	}

	#endregion
	#region Public methods

	public override PlanTypes PlanType()
	{
		return PlanTypes.ConsistencyCheck;
	}
	
	#endregion

	#region Public methods

	public override bool IsEnabled()
	{
		return false;
	}
	
	#endregion

	#region Public methods

	protected override bool UseDedup()
	{
		return true;
	}
	
	#endregion

	#region Override methods

	/// <summary>
	/// Ends the run with no further steps in place of the base finalization.
	/// </summary>
	protected override void FinalizeRun()
	{
	}

	#endregion
}
