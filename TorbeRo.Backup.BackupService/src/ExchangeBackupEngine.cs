/*
 * Runs an Exchange database backup: it probes the Exchange version, registers each database and
 * storage group with VSS, queues each database file and its transaction logs for copy, and then
 * uploads one XML metadata record per successful database. The m_backupList list ties the phases
 * together: BackupExchange fills it, the VSS copy-completed handler and CreateMetadata read it,
 * and BeforeNotify turns it into copied and failed counts. The notification and event-log methods
 * then report those counts. The field currentOperations acts as a cursor, so operations added
 * during queuing are attributed to the database or storage group being processed at that moment.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Linq;

using App.Strings;
using TorbeRo.Backup.BackupService;
using TorbeRo.Backup.Engine;
using TorbeRo.Backup.Engine.Plan;
using TorbeRo.Backup.Engine.Plan.Exchange;
using TorbeRo.Backup.Engine.Utils;
using TorbeRo.Backup.Engine.Utils.VSS;
using TorbeRo.Backup.Engine.PlanHistory;
using TorbeRo.Backup.Engine.Status;
using TorbeRo.Backup.Engine.BackupBrowser.Exchange;
using TorbeRo.Backup.Engine.Cloud.Connection;
using TorbeRo.Backup.Engine.Cloud.Operation;
using TorbeRo.Backup.Engine.Status.Error;
using TorbeRo.Backup.Engine.Status.Error.Exchange;
using TorbeRo.Backup.Engine.Status.Error.General;
using TorbeRo.Backup.Engine.Status.Error.VSS;
using TorbeRo.Base;
using TorbeRo.Base.StreamImpl;
using MBS = TorbeRo.Client.SG.MBS;
using WebService = TorbeRo.Backup.Engine.WebService;

/// <summary>
/// Backup engine for Exchange plans. RunBackup is the entry point, and BackupExchange does the
/// per-database work.
/// </summary>
internal class ExchangeBackupEngine : BackupEngineBase
{
	/// <summary>
	/// Incremented once for each database the main loop reaches before an interrupt, even if that
	/// database is then skipped.
	/// </summary>
	private int m_exchangeDatabasesScanned = 0;
	/// <summary>
	/// Filled only by BeforeNotify from m_backupList, so a database skipped before being added is
	/// counted in neither this nor the failed count.
	/// </summary>
	private int m_exchangeDatabasesCopied = 0;
	private int m_exchangeDatabasesFailed = 0;
	private readonly BackupExchangePlan m_plan;
	/// <summary>
	/// One entry per database that reached the end of the queuing loop. Entries are read under a
	/// lock by vssManager_OnCopyCompleted.
	/// </summary>
	private readonly List<ExchangeBackupData> m_backupList = new List<ExchangeBackupData>();
	/// <summary>
	/// Temporary XML metadata files, deleted once the catalog has been saved.
	/// </summary>
	private readonly List<string> m_metadataFilesList = new List<string>();
	#region ctor

	public ExchangeBackupEngine(BackupExchangePlan plan)
		: base(plan, new BackupTaskContext())
	{
		// Plan status starts as preparing. BackupExchange later moves it through running and
		// storing.
		this.m_plan = plan;
		((CopyStatus)((BackupEngine)this).GetPlanStatus()).Save(ExecutionStatus.IsPreparing);
	}
	#endregion

	#region Private methods

	/// <summary>
	/// Reports the VSS copy result for every database not yet reported. Locks the list, then each
	/// database's operations, in that order.
	/// </summary>
	private void vssManager_OnCopyCompleted(object sender, EventArgs e)
	{
		lock (m_backupList)
		{
			foreach (ExchangeBackupData exchangeBackuData in m_backupList)
			{
				lock (exchangeBackuData.Operations)
				{
					if (!exchangeBackuData.VSSCompleteCalled)
					{
						// A database with no queued operations counts as unsuccessful even if its
						// Success flag is set.
						Boolean success = exchangeBackuData.Success && exchangeBackuData.Operations.Count > 0;
						Logger.InfoFormat(StringTable.LookupString818(), exchangeBackuData.DatabaseName, success);
						foreach (IBackupItem vssComponent in exchangeBackuData.VSSComponents)
						{
							((BackupEngine)this).GetErrorTracker().NotifyVssCopyCompleted(vssComponent, success);
						}
						// Marks the database as reported, so later firings of the event skip it
						// and only log at debug level.
						exchangeBackuData.VSSCompleteCalled = true;
					}
					else
						Logger.Debug(StringTable.LookupString819());
				}
			}
		}
	}

	protected override void LogConnectionDetails()
	{
		base.LogConnectionDetails();
		Logger.InfoFormat(StringTable.GetString458(), HostInfo.GetInstanceName());
		Logger.Info(StringTable.LookupString820());
		// Database names are traced on separate lines, after the instance name.
		foreach (Database database in m_plan.Databases)
		{
			Logger.TraceFormat(database.Name);
		}
		// The storage-group header is printed only when the plan has at least one storage group.
		if (m_plan.StorageGroups.Count > 0)
		{
			Logger.Info(StringTable.LookupString821());
			foreach (StorageGroup storageGroup in m_plan.StorageGroups)
			{
				Logger.TraceFormat(storageGroup.Name);
			}
		}
	}

	protected override void LogProgressLines()
	{
		// Any failure while building the progress lines is logged as a warning and swallowed, so
		// progress logging cannot end the run.
		try
		{
			base.LogProgressLines();
			Logger.InfoFormat(StringTable.LookupString822(), m_exchangeDatabasesCopied);
			// The failed-database line appears only when at least one database failed.
			if (m_exchangeDatabasesFailed > 0)
			{
				Logger.InfoFormat(StringTable.LookupString823(), m_exchangeDatabasesFailed);
			}
			Logger.InfoFormat(StringTable.GetString459(),
				((BackupEngine)this).GetPlanStatus().TotalUploadedFileCount,
				SizeFormatter.Format(((BackupEngine)this).GetPlanStatus().TotalUploadedFileSize),
				((BackupEngine)this).GetPlanStatus().TotalDeletedFileCount,
				((BackupEngine)this).GetPlanStatus().TotalFailedFileCount);
		}
		catch (Exception ex)
		{
			Logger.Warn(StringTable.ProgressLogFailed(), ex);
		}
	}

	/// <summary>
	/// Queues every log file that matches the Exchange version's mask in localPath. Each file is
	/// copied under historyPath with its own file name. Returns one ExchangeFile record per file,
	/// holding its last-modified time and history path, for the database metadata.
	/// </summary>
	private List<ExchangeFile> GetExchangeFiles(string localPath, string historyPath)
	{
		List<ExchangeFile> exchangeFiles = new List<ExchangeFile>();
		foreach (string file in ExchangeFileFinder.GetFilesFromFolder(localPath, ExchangeFileFinder.GetExchangeFileMask(m_plan.ExchangeVersion)))
		{
			ExchangeFile exchangeFile = new ExchangeFile();
			exchangeFile.DateModifiedUTC = FileDateReader.GetLastModified(file);
			exchangeFile.HistoryPath = String.Format(StringTable.BuildPath(), historyPath, PathHelper.GetFileName(file));
			((BackupHistory)GetPendingBytes()).CopyFile(file, exchangeFile.HistoryPath, false);

			exchangeFiles.Add(exchangeFile);
		}
		return exchangeFiles;
	}

	protected override void RunBackup()
	{
		// When ClusterChecker reports available, the target must support Exchange. The check goes
		// through the connection wrapper or the raw connection depending on the feature flag, and
		// a NotSupportedException ends the run if support is missing.
		if (ClusterChecker.IsAvailable(Connection2))
		if ((FeatureFlags.UseConnectionWrapper() && !((DedupConnection)new SGConnectionWrapper((SGConnection)Connection2)).IsSupportExchange) ||
			(!FeatureFlags.UseConnectionWrapper() && !((DedupConnection)Connection2).IsSupportExchange))
						throw new NotSupportedException(StringTable.GetString679());

		bool wereBackupedFull = false;
		bool wereBackupedDiff = false;

		// Both flags are set by reference. A false result ends the run before any timers start.
		if (!this.CheckAndHandleNoFullBackups(ref wereBackupedFull, ref wereBackupedDiff))
			return;

		this.StartTimers();

		if (wereBackupedDiff)
			this.GetBackupSettings2();

		// The full-backup case takes GetInstanceMutex instead of the Exchange copy path.
		if (wereBackupedFull)
			this.GetInstanceMutex();
		else
			this.BackupExchange();

		GetHandlers();

		if (Plan().IsHybrid())
			this.RaisePlanFlag();

		// Runs only after an uninterrupted, non-full run. All() is true on an empty list, so a run
		// that queued no databases also reaches GetErrorCollector.
		if (InterruptReason == EngineInterruptedReason.None && !wereBackupedFull)
		{
			if (m_backupList.All(item => item.Success))
				this.GetErrorCollector();
		}
	}

	protected override void OnQueueReady(DataWriter writer)
	{
		// Retention deletions, plus local deletions for hybrid plans, are merged into one batch.
		// The total is recorded in the plan status before queuing.
		int versionsToRemove = 0;
		List<BackupOperation> deleteItems = new List<BackupOperation>(BuildRetentionItems(BackupJob, m_plan.GetRetentionPolicy()));
		if (this.Plan().IsHybrid())
		{
			List<BackupOperation> deleteLocalItems = null;
			deleteLocalItems = new List<BackupOperation>((IEnumerable<BackupOperation>)IsPaused());
			// The list was just constructed, so this branch always adds the local items.
			if (deleteLocalItems != null)
				deleteItems.AddRange(deleteLocalItems);
		}
		versionsToRemove = deleteItems.Count;
		((BackupEngine)this).GetPlanStatus().FilesToDeleteCount = versionsToRemove;
		Logger.InfoFormat(StringTable.LookupString824(), versionsToRemove);

		QueueDeleteBatch(writer, deleteItems);
	}

	protected override List<DeleteItem> BuildRetentionItems(BackupJob2 job, RetentionPolicy policy)
	{
		// Builds Exchange retention candidates from the instance name, the plan's databases, the
		// policy and the catalog. The cancel state is attached before CollectItems, so a cancel
		// can stop the scan.
		ExchangeDeleteBuilder builder = new ExchangeDeleteBuilder(HostInfo.GetInstanceName(), m_plan.Databases, policy, Catalog, (BackupSession)job, ((BackupEngine)this).GetInstanceMutex());
		((BackupItemResult)builder).SetCancelable(cancelState);
		return ((BackupPlanRunner<ArchiveErrorContext>)this).CollectItems(builder);
	}

	/// <summary>
	/// Queues one database after another: data file, then log files, per database. It then finishes
	/// and processes the file set, uploads metadata for successful databases with encryption turned
	/// off, saves the catalog entries, and deletes the temporary metadata files.
	/// </summary>
	private void BackupExchange()
	{
		// Captured by the operation-added handler below. It points at the operation list of the
		// database or storage group currently being queued, and null means "attribute to nobody".
		List<BackupItemWithPath> currentOperations = null;

		// Settings are forced for Exchange: VSS full mode, differential and block-level upload on,
		// no empty folders, and no fast NTFS scan. They are pushed to the connection before any
		// copying.
		BackupOptions backupSettings = ((BackupPlanRunner<ArchiveErrorContext>)this).GetBackupSettings2();
		backupSettings.BackupEmptyFolders = false;
		backupSettings.BackupFilter.FilterType = FilterTypes.ALL;
		backupSettings.IsSimple = false;
		backupSettings.UseVSSFullMode = true;
		backupSettings.AlwaysUseVSS = false;
		backupSettings.UseFastNtfsScan = false;
		backupSettings.UseVSSForDifferentialUpload = false;
		backupSettings.UseDifferentialUpload = true;
		backupSettings.VSSProviderID = this.m_plan.VSSProviderID;
		backupSettings.UseBlockLevelUpload = true;
		backupSettings.ReBackupModifiedSinceUTC = m_plan.ReBackupModifiedSinceUTC;
		this.Connection2.SetBackupOptions(true, backupSettings);

		string exchangeVersion = null;
		try
		{
			ExchangeVersionProbe provider = new ExchangeVersionProbe();
			// If probing the version fails for any reason, the plan's stored version is used
			// instead and the error is only traced.
			exchangeVersion = ExchangeVersionResolver.Resolve(Environment.MachineName, (VersionProbeRequest)provider.Probe(cancelState), cancelState).GetValue().GetVersion().ToString();
		}
		catch (Exception e)
		{
			exchangeVersion = m_plan.ExchangeVersion;
			Logger.Trace(StringTable.LookupString825(), e);
		}

		((BackupPlanRunner<ArchiveErrorContext>)this).ToWebActionInfo(new ExchangeSession(m_plan.ID, Catalog, ((BackupEngine)this).GetPlanStatus(), ((BackupEngine)this).GetErrorTracker()));
		((ExchangeSession)((BackupPlanRunner<ArchiveErrorContext>)this).GetPendingBytes()).AddCopyCompleted(new EventHandler(vssManager_OnCopyCompleted));

		// Reset so nothing queued before the loop is attributed to a database.
		currentOperations = null;
		if (InterruptReason == EngineInterruptedReason.None)
		{
			BackupFileProcessor processor = new BackupFileProcessor(backupSettings, BackupJob, Plan().ID, cancelState);
			// The Exchange-specific block size from engine settings is passed to the writer.
			base.ToWebActionInfo(new ArchiveWriter(backupSettings, BackupJob, processor, Plan().ID, GetRunContext(), cancelState, ((BackupEngine)this).GetErrorTracker(), ((BackupEngine)this).GetPlanStatus(), new int?(EngineSettings.Instance.ExchangeBlockSize)));

			((BackupEngine)this).GetErrorTracker().AddProgressHandler(new EventHandler<StatusEventArgs>((sender, e) =>
				{
					((CopyStatus)((BackupEngine)this).GetPlanStatus()).Description = e.GetMessage();
					((CopyStatus)((BackupEngine)this).GetPlanStatus()).Save(ExecutionStatus.IsRunning);
				}));
			((BackupEngine)this).GetErrorTracker().AddPreparingHandler(new EventHandler<StatusEventArgs>((sender, e) =>
				{
					((CopyStatus)((BackupEngine)this).GetPlanStatus()).Description = e.GetMessage();
					((CopyStatus)((BackupEngine)this).GetPlanStatus()).Save(ExecutionStatus.IsPreparing);
				}));
			((BackupEngine)this).GetErrorTracker().ProgressWarning += (sender, e) =>
				{
					((CopyStatus)((BackupEngine)this).GetPlanStatus()).Description = e.GetMessage();
					((CopyStatus)((BackupEngine)this).GetPlanStatus()).Save(ExecutionStatus.IsRunning);
				};
			((BackupHistory)GetPendingBytes()).AddOperationAddedHandler(new EventHandler<EventArgs<BackupOperation>>((sender, e) =>
				{
					// Only BackupItemWithPath operations are collected, and only while a database
					// or storage group is active. Every operation still has its path adjusted.
					if (e.Params is BackupItemWithPath && currentOperations != null)
						currentOperations.Add((BackupItemWithPath)e.Params);
					SetItemPath(e.Params, false);
				}));

			// A HashSet, so a log path shared by several databases of one storage group is
			// registered only once for the snapshot.
			HashSet<string> paths = new HashSet<string>();
			// May force a full backup when the history index lacks this host's database folders.
			CheckDatabaseFolders(m_plan.Databases, HasHostFolder(HostInfo.GetInstanceName()));
			Dictionary<Database, ExchangeBackupData> operationsByDb = new Dictionary<Database, ExchangeBackupData>();

			List<IBackupItem> vssComponents = new List<IBackupItem>();
			Dictionary<string, StorageGroupBackupState> metadataForStorageGroups;

			// First pass: prepares each database's backup record, snapshot paths and VSS
			// components before any snapshot exists. Nothing is copied yet.
			foreach (var db in m_plan.Databases)
			{
				ExchangeBackupData exchangeBackupData = new ExchangeBackupData
				{
					DatabaseName = db.Name,
					StorageGroupName = db.StorageGroupName
				};
				exchangeBackupData.ExchangeVersion = exchangeVersion;
				exchangeBackupData.HostName = HostInfo.GetInstanceName();
				exchangeBackupData.Compressed = m_plan.UseCompression;
				exchangeBackupData.Encrypted = m_plan.UseEncryption;

				operationsByDb[db] = exchangeBackupData;

				paths.Add(BackupTaskContext.GetShortPath(db.DataFilePath));
				if (!String.IsNullOrEmpty(db.LogFolderPath))
				{
					paths.Add(BackupTaskContext.GetShortPath(db.LogFolderPath));
				}

				if (!String.IsNullOrEmpty(db.StorageGroupName))
				{
					// For a storage-group database, the group's log path is added.
					paths.Add(BackupTaskContext.GetShortPath(m_plan.GetStorageGroupByName(db.StorageGroupName).LogPath));
				}

				// Each database gets its own database component, plus a storage-group component
				// when it belongs to a group.
				IBackupItem component = new VssDatabaseComponent(db.StorageGroupName, db.Name);
				exchangeBackupData.VSSComponents.Add(component);

				if (!String.IsNullOrEmpty(db.StorageGroupName))
				{
					component = new VssStorageGroupComponent(db.StorageGroupName);
					exchangeBackupData.VSSComponents.Add(component);
				}

				vssComponents.AddRange(exchangeBackupData.VSSComponents);
			}

			// Storage groups listed in the plan add their log paths even if no selected database
			// uses them.
			foreach (StorageGroup sg in m_plan.StorageGroups)
			{
				paths.Add(BackupTaskContext.GetShortPath(sg.LogPath));
			}

			((BackupEngine)this).GetErrorTracker().InitVssBackups(paths, vssComponents, BackupPriority.Backup, cancelState);

			// Keyed by storage group name, so each group's log folder is scanned and queued only
			// once, however many databases share it.
			metadataForStorageGroups = new Dictionary<string, StorageGroupBackupState>();
			// Second pass: queues the files for each database. A database that hits a missing
			// path, or a BackupAbortException, is never added to m_backupList.
			foreach (Database db in m_plan.Databases)
			{
				try
				{
					// An interrupt stops the loop before the scanned count is incremented.
					if (InterruptReason != EngineInterruptedReason.None)
						break;

					m_exchangeDatabasesScanned++;
					ExchangeBackupData exchangeBackupData = operationsByDb[db];
					// Normalized creation time. It is reused as the metadata date and as the
					// database entry's modified time.
					exchangeBackupData.CreateDateUTC = SizeFormatter.NormalizeDate(DateTime.UtcNow);
					// From here on, newly added operations are recorded against this database.
					currentOperations = exchangeBackupData.Operations;
					var dataFileName = PathHelper.GetFileName(db.DataFilePath);

					string localFile = ((BackupEngine)this).GetErrorTracker().GetShortPath(db.DataFilePath, cancelState);

					// Missing data file: the database is flagged, an error is recorded, and it is
					// skipped without being added to m_backupList.
					if (!FileOps.FileExists(localFile))
					{
						exchangeBackupData.PathNotFoundError = true;
						Logger.WarnFormat(StringTable.LookupString826(), localFile);
						((BackupEngine)this).GetErrorCollector().AddError(ExchangeBaseNotFound.GetInstance());
						continue;
					}

					exchangeBackupData.DataFileHistoryPath = HistoryPaths.GetDataFilePath(true, HostInfo.GetInstanceName(), db.StorageGroupName, db.Name, dataFileName);

					// The returned operation is kept so CreateMetadata can read the uploaded
					// file's modify date.
					var dataUploadOperation = GetPendingBytes().AddFileToCopy(localFile, exchangeBackupData.DataFileHistoryPath, exchangeBackupData.CreateDateUTC);

					exchangeBackupData.DataUploadOperation = dataUploadOperation;

					if (String.IsNullOrEmpty(db.StorageGroupName))
					{
						if (!String.IsNullOrEmpty(db.LogFolderPath))
						{
							string localLogFolder = ((BackupEngine)this).GetErrorTracker().GetShortPath(db.LogFolderPath, cancelState);
							string historyLogFolder = HistoryPaths.GetLogFolderPath(true, HostInfo.GetInstanceName(), db.Name, false, (string)null);

							// A missing log folder skips the database after its data file has
							// already been queued.
							if (!ArchivePathHelper.FolderExists(localLogFolder))
							{
								exchangeBackupData.PathNotFoundError = true;
								Logger.WarnFormat(StringTable.LookupString827(), localLogFolder);
								((BackupEngine)this).GetErrorCollector().AddError(ExchangeLogFolderNotFound.GetInstance());
								continue;
							}

							List<ExchangeFile> exchangeFiles = GetExchangeFiles(localLogFolder, historyLogFolder);
							exchangeBackupData.Files.AddRange(exchangeFiles);
						}
					}
					else
					{
						// The first database of a storage group scans the group's logs.
						// currentOperations is redirected to the shared state so the log copy
						// operations land there rather than in this database.
						if (!metadataForStorageGroups.ContainsKey(db.StorageGroupName))
						{
							StorageGroupBackupState filesOperations = new StorageGroupBackupState();
							currentOperations = filesOperations.GetOperations();
							string localLogFolder = ((BackupEngine)this).GetErrorTracker().GetShortPath(m_plan.GetStorageGroupByName(db.StorageGroupName).LogPath, cancelState);
							string historyLogFolder = HistoryPaths.GetLogFolderPath(true, HostInfo.GetInstanceName(), db.StorageGroupName, false);

							if (!ArchivePathHelper.FolderExists(localLogFolder))
							{
								Logger.WarnFormat(StringTable.LookupString828(), localLogFolder);
								// The complete flag here records a missing log folder. Every
								// database of this group is then marked PathNotFoundError below.
								filesOperations.SetComplete(true);
								((BackupEngine)this).GetErrorCollector().AddError(ExchangeLogFolderNotFound.GetInstance());
							}
							else
								filesOperations.SetFiles(GetExchangeFiles(localLogFolder, historyLogFolder));
							metadataForStorageGroups[db.StorageGroupName] = filesOperations;
						}
						// The group's operations and files are copied element by element into each
						// member database's lists.
						exchangeBackupData.Operations.AddRange(metadataForStorageGroups[db.StorageGroupName].GetOperations());
						exchangeBackupData.Files.AddRange(metadataForStorageGroups[db.StorageGroupName].GetFiles());
						if (metadataForStorageGroups[db.StorageGroupName].IsComplete())
							exchangeBackupData.PathNotFoundError = true;
					}

					Logger.InfoFormat(StringTable.LookupString829(), db.Name, exchangeBackupData.Operations.Count);
					m_backupList.Add(exchangeBackupData);
				}
				catch (BackupAbortException)
				{
					((BackupEngine)this).GetErrorCollector().AddError(FilesAreMissingInStorage.GetInstance());
				}
			}
		}

		// Runs only when uninterrupted and GetRestoreBudget returns true.
		if (InterruptReason == EngineInterruptedReason.None && base.GetRestoreBudget())
			base.ToWebActionInfo((BackupHistory)GetPendingBytes());

		((CopyStatus)((BackupEngine)this).GetPlanStatus()).Description = String.Empty;
		((CopyStatus)((BackupEngine)this).GetPlanStatus()).Save(ExecutionStatus.IsStoring);

		// Cleared so operations queued from here on, including the metadata uploads, are not
		// attributed to any database.
		currentOperations = null;
		((BackupPlanRunner<ArchiveErrorContext>)this).GetPendingBytes().Finish();

		// The queued file set is processed only if the run was not interrupted.
		if (InterruptReason == EngineInterruptedReason.None)
		{
			((BackupPlanRunner<ArchiveErrorContext>)this).GetPendingBytes().ProcessFileSet();
		}

		((ExchangeSession)((BackupPlanRunner<ArchiveErrorContext>)this).GetPendingBytes()).RemoveCopyCompleted(new EventHandler(vssManager_OnCopyCompleted));

		if (InterruptReason == EngineInterruptedReason.None)
		{
			// The original encryption setting is saved so the finally block can restore it.
			bool bEncrypted = backupSettings.UseEncryption;
			try
			{
				backupSettings.UseEncryption = false;//to change extension of metadata
				this.Connection2.SetBackupOptions(true, backupSettings);
				// The metadata file set is finished and processed only when at least one metadata
				// upload was queued.
				bool addUploadFileSet = false;
				((BackupPlanRunner<ArchiveErrorContext>)this).GetPendingBytes().DisableSizeEstimate();
				foreach (ExchangeBackupData exchangeBackupData in m_backupList)
				{
					// The non-short-circuit |= runs CreateMetadata for every database, not only up
					// to the first that returns true.
					addUploadFileSet |= CreateMetadata(exchangeBackupData);
				}
				if (addUploadFileSet)
				{
					((BackupPlanRunner<ArchiveErrorContext>)this).GetPendingBytes().Finish();
					((BackupPlanRunner<ArchiveErrorContext>)this).GetPendingBytes().ProcessFileSet();
				}
			}
			finally
			{
				// Encryption is turned back on only if it was on before. The settings are pushed
				// again even if metadata creation threw.
				if (bEncrypted)
				{
					backupSettings.UseEncryption = true;
					this.Connection2.SetBackupOptions(true, backupSettings);
				}
			}
			// Each successful database gets a catalog entry for its database path dated at its
			// creation time. It is saved again, along with its changed files, after the entry
			// added by CreateMetadata.
			foreach (ExchangeBackupData exchangeBackupData in m_backupList)
			{
				if (exchangeBackupData.Success)
				{
					ExchangeFile file = new ExchangeFile();
					file.DateModifiedUTC = exchangeBackupData.CreateDateUTC;
					file.HistoryPath = HistoryPaths.GetDatabasePath(true, HostInfo.GetInstanceName(), exchangeBackupData.StorageGroupName, exchangeBackupData.DatabaseName);
					exchangeBackupData.Files.Add(file);

					//Save changes
					Catalog.Save(exchangeBackupData, true);
					Catalog.SaveChangedFiles(exchangeBackupData);
				}
			}
			// A delete failure is only logged, so one stuck temp file does not stop the cleanup.
			foreach (var file in m_metadataFilesList)
			{
				try
				{
					FileOps.Delete(file);
				}
				catch (Exception e)
				{
					Logger.Warn(StringTable.UnableToDeleteLocalFile(), e);
				}
			}
		}
	}

	/// <summary>
	/// Returns true only when it queues a new metadata upload. Returns false for failed databases
	/// or ones already uploaded, so repeated calls are no-ops.
	/// </summary>
	private bool CreateMetadata(ExchangeBackupData exchangeBackupData)
	{
		lock (exchangeBackupData)
		{
			if (exchangeBackupData.MetadataIsBackedUp || !exchangeBackupData.Success)
				return false;
			DateTime uploadDate;
			// Upload date comes from this run's data upload if there was one. Otherwise it comes
			// from the catalog's last version of the data file, and it throws if neither exists.
			if (exchangeBackupData.DataUploadOperation != null)
				uploadDate = exchangeBackupData.DataUploadOperation.GetUploadFile().ModifyDateUTC;
			else
			{
				File file = Catalog.FindByHistoryPath(exchangeBackupData.DataFileHistoryPath);

				if (file != null && file.LastVersion != null)
					uploadDate = file.LastVersion.ModifyDateUTC;
				else
					throw new Exception(String.Format(StringTable.LookupString830(), exchangeBackupData.DataFileHistoryPath));
			}

			// The data file entry is added before serialization, so the XML lists it together with
			// the log files.
			exchangeBackupData.Files.Add(new ExchangeFile()
			{
				DateModifiedUTC = uploadDate,
				HistoryPath = exchangeBackupData.DataFileHistoryPath,
				IsDatabaseFile = true
			});

			Catalog.Save(exchangeBackupData, true);
			// A temporary XML file holds the serialized record. It is uploaded to the database
			// history path and deleted later by BackupExchange.
			string exchangeDataFile = PathHelper.GetTempFileName();
			SerializeHelper<ExchangeBackupData>.ToXml(exchangeDataFile, exchangeBackupData);
			((IMetadataFile)new MetadataFile(exchangeDataFile)).Backup(exchangeBackupData.CreateDateUTC);
			IFileTask fileToCopy = new FileUploadTask(exchangeDataFile, HistoryPaths.GetDatabasePath(true, HostInfo.GetInstanceName(), exchangeBackupData.StorageGroupName, exchangeBackupData.DatabaseName), cancelState);
			((BackupHistory)GetPendingBytes()).AddFileToCopy(fileToCopy, false, true);
			m_metadataFilesList.Add(exchangeDataFile);

			// Set last, so a failure before this point leaves the database eligible for another
			// attempt.
			exchangeBackupData.MetadataIsBackedUp = true;
			return true;
		}

	}

	protected override void ResolveErrors()
	{
		// A failed-database count takes precedence. A logged tracker exception is reported only
		// when no database failed.
		if (m_exchangeDatabasesFailed > 0)
		{
			UnexpectedError error = UnexpectedError.GetInstance(new Exception(String.Format(StringTable.LookupString831(), m_exchangeDatabasesFailed)));
			((BackupEngine)this).GetErrorCollector().AddError(error);
		}
		else if (((BackupEngine)this).GetErrorTracker().LogException != null)
		{
			GeneralError error = new GeneralError(((BackupEngine)this).GetErrorTracker().LogException.Message);
			((BackupEngine)this).GetErrorCollector().AddError(error);
		}
		base.ResolveErrors();
	}

	#endregion

	#region Public methods

	public override void Dispose()
	{
		// Base resources are released first, then the error tracker.
		base.Dispose();
		((BackupEngine)this).GetErrorTracker().Dispose();
	}

	#endregion

	#region Overrided methods
	internal override void Interrupt(EngineInterruptedReason reason)
	{
		// Under the stop lock, an engine that is already stopped ignores further interrupts.
		lock (this.stopLock())
		{
			if (this.isStopped)
				return;
			base.Interrupt(reason);
		}
	}

	protected override bool IsCloudAccount()
	{
		return true;
	}

	/// <summary>
	/// Tallies results from m_backupList just before notifications are sent. Databases skipped
	/// during queuing appear in neither count.
	/// </summary>
	protected override void BeforeNotify()
	{
		foreach (var data in m_backupList)
		{
			if (!data.Success)
				m_exchangeDatabasesFailed++;
			else
				m_exchangeDatabasesCopied++;
		}
		base.BeforeNotify();
	}

	/// <summary>
	/// Sends the Exchange summary with one entry per database. The per-database entries are built
	/// only when the pending-bytes object exists.
	/// </summary>
	protected override void SendFinishedMbsNotification()
	{
		List<MBS.ExchangeDatabaseBackupInfo> dbInfos = new List<MBS.ExchangeDatabaseBackupInfo>();

		if (((BackupPlanRunner<ArchiveErrorContext>)this).GetPendingBytes() != null)
		{
			foreach (var exchangeData in m_backupList)
			{
				dbInfos.Add(LogDbBackupResult(exchangeData));
			}
		}

		MBS.BackupNotificationExchangeServer serverRemoteNotification = new MBS.BackupNotificationExchangeServer();

		((BackupEngine)this).ToWebActionInfo(serverRemoteNotification);

		serverRemoteNotification.Databases = dbInfos.ToArray();

		serverRemoteNotification.DatabasesCopied = this.m_exchangeDatabasesCopied;
		serverRemoteNotification.DatabasesFailed = this.m_exchangeDatabasesFailed;
		serverRemoteNotification.DatabasesScanned = this.m_exchangeDatabasesScanned;
		serverRemoteNotification.ExchangeVersion = this.m_plan.ExchangeVersion;
		serverRemoteNotification.InstanceName = HostInfo.GetInstanceName();

		// The session GUID is logged only when the call returns false and the notification is
		// meant for the end user. Otherwise the session ID is passed on.
		if (!WebService.MBS.BackupNotification2Proxy.BackupExchangeNotification(serverRemoteNotification, cancelState) && serverRemoteNotification.SendNotificationToEndUser)
			((BackupEngine)this).LogSessionGuid(serverRemoteNotification.SessionID);
		else
			((BackupEngine)this).ToWebActionInfo(serverRemoteNotification.SessionID);
	}
	protected override MBS.BackupObjectTypes GetBackupObjectType()
	{
		return MBS.BackupObjectTypes.BUT_Exchange;
	}
	/// <summary>
	/// Same summary as the MBS notification, but built with the WebService types and sent through
	/// the notification object.
	/// </summary>
	protected override void SendEmailNotification()
	{
		List<WebService.ExchangeDatabaseBackupInfo> dbInfos = new List<WebService.ExchangeDatabaseBackupInfo>();

		if (((BackupPlanRunner<ArchiveErrorContext>)this).GetPendingBytes() != null)
		{
			foreach (var exchangeData in m_backupList)
			{
				dbInfos.Add(LogDbBackupResult2(exchangeData));
			}
		}

		var n = new WebService.BackupNotificationExchangeServer();
		((BackupEngine)this).ToWebActionInfo(n);
		n.Databases = dbInfos.ToArray();
		n.DatabasesCopied = m_exchangeDatabasesCopied;
		n.DatabasesFailed = m_exchangeDatabasesFailed;
		n.DatabasesScanned = m_exchangeDatabasesScanned;
		n.ExchangeVersion = m_plan.ExchangeVersion;
		n.InstanceName = HostInfo.GetInstanceName();
		n.BackupObjectType = WebService.BackupObjectTypes.BUT_Exchange;
		this.notification.BackupExchangeNotification(n);
	}

	/// <summary>
	/// Saves the same Exchange summary into the report rather than sending it directly.
	/// </summary>
	protected override void SendSmtpNotification()
	{
		List<WebService.ExchangeDatabaseBackupInfo> dbInfos = new List<WebService.ExchangeDatabaseBackupInfo>();

		if (((BackupPlanRunner<ArchiveErrorContext>)this).GetPendingBytes() != null)
		{
			foreach (var exchangeData in m_backupList)
			{
				dbInfos.Add(LogDbBackupResult2(exchangeData));
			}
		}

		this.BuildReport().SaveExchangeAmsInfo(
										  HostInfo.GetInstanceName(),
										  m_plan.ExchangeVersion,
										  this.m_exchangeDatabasesScanned,
										  this.m_exchangeDatabasesCopied,
										  this.m_exchangeDatabasesFailed,
										  dbInfos);
	}
	/// <summary>
	/// Derives one database's status. It starts as Warning; PathNotFoundError makes it Failed. Each
	/// Success or Skipped operation sets Success, and the first Failed or Cancelled makes it Failed
	/// for good. For example, [Success, Failed, Success] gives Failed, and no operations leaves
	/// Warning.
	/// </summary>
	MBS.ExchangeDatabaseBackupInfo LogDbBackupResult(ExchangeBackupData excheData)
	{
		string lastError = null;
		MBS.ActionCommandResult dbResult = MBS.ActionCommandResult.Warning;

		if (excheData.PathNotFoundError)
		{
			dbResult = MBS.ActionCommandResult.Failed;
			// An empty string rather than null, but the loop below still replaces it with the
			// first non-empty operation message.
			lastError = String.Empty;
		}
		long totalSize = 0;
		long totalCompressedSize = 0;
		foreach (BackupItemWithPath operation in excheData.Operations)
		{
			// Keeps the first non-empty message, since the check repeats until one is found.
			if (String.IsNullOrEmpty(lastError)) lastError = operation.GetMessage();
			if (dbResult != MBS.ActionCommandResult.Failed)
			{
				if (operation.GetStatus() == OperationStatus.Failed || operation.GetStatus() == OperationStatus.Cancelled)
					dbResult = MBS.ActionCommandResult.Failed;
				else if (operation.GetStatus() == OperationStatus.Success || operation.GetStatus() == OperationStatus.Skipped)
					dbResult = MBS.ActionCommandResult.Success;
			}
			// Size is the sum of input bytes and CompressedSize the sum of output bytes, across
			// all the database's operations.
			totalSize += operation.GetInBytes();
			totalCompressedSize += operation.GetOutBytes();
		}

		return new MBS.ExchangeDatabaseBackupInfo()
		{
			DatabaseName = excheData.DatabaseName,
			Message = lastError,
			Result = dbResult,
			Size = totalSize,
			CompressedSize = totalCompressedSize,
			Encrypted = excheData.Encrypted.GetValueOrDefault(),
			FileCount = excheData.FileCount,
		};
	}
	/// <summary>
	/// Same result rules as LogDbBackupResult, applied to the WebService types; the two should be
	/// changed together.
	/// </summary>
	WebService.ExchangeDatabaseBackupInfo LogDbBackupResult2(ExchangeBackupData exchangeData)
	{
		string lastError = null;
		WebService.ActionCommandResult dbResult = WebService.ActionCommandResult.Warning;

		if (exchangeData.PathNotFoundError)
		{
			dbResult = WebService.ActionCommandResult.Failed;
			lastError = String.Empty;
		}
		long totalSize = 0;
		long totalCompressedSize = 0;
		foreach (BackupItemWithPath operation in exchangeData.Operations)
		{
			if (String.IsNullOrEmpty(lastError)) lastError = operation.GetMessage();
			if (dbResult != WebService.ActionCommandResult.Failed)
			{
				if (operation.GetStatus() == OperationStatus.Failed || operation.GetStatus() == OperationStatus.Cancelled)
					dbResult = WebService.ActionCommandResult.Failed;
				else if (operation.GetStatus() == OperationStatus.Success || operation.GetStatus() == OperationStatus.Skipped)
					dbResult = WebService.ActionCommandResult.Success;
			}
			totalSize += operation.GetInBytes();
			totalCompressedSize += operation.GetOutBytes();
		}
		return new WebService.ExchangeDatabaseBackupInfo()
		{
			DatabaseName = exchangeData.DatabaseName,
			Message = lastError,
			Result = dbResult,
			Size = totalSize,
			CompressedSize = totalCompressedSize,
			Encrypted = exchangeData.Encrypted.GetValueOrDefault(),
			FileCount = exchangeData.FileCount,
		};
	}

	/// <summary>
	/// Builds the event-log text: product, version, plan, destination, elapsed time, database and
	/// file counts, and size.
	/// </summary>
	protected override string GetEventLogMessage()
	{
		StringBuilder sb = new StringBuilder();

		sb.Append(StringTable.Product());
		sb.Append(EngineSettings.ProductName);
		sb.Append(Environment.NewLine);

		sb.Append(StringTable.Version());
		sb.Append(System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString());
		sb.Append(Environment.NewLine);

		sb.Append(StringTable.PlanName());
		sb.Append(Plan().Name);
		sb.Append(Environment.NewLine);

		sb.Append(StringTable.DestinationTitle());
		sb.Append(Plan().GetActualConnection().DisplayName);
		sb.Append(Environment.NewLine);
		sb.Append(Environment.NewLine);

		sb.Append(StringTable.TimeElapsed());
		sb.Append(TordaFenLogger.TimeSpanToString(((CopyStatus)((BackupEngine)this).GetPlanStatus()).ElapsedTime));
		sb.Append(Environment.NewLine);

		// User name and email lines appear only when set.
		if (!String.IsNullOrEmpty(EngineSettings.Instance.NotificationSettings.UserName))
		{
			sb.Append(StringTable.UserName());
			sb.Append(EngineSettings.Instance.NotificationSettings.UserName);
			sb.Append(Environment.NewLine);
		}

		if (!String.IsNullOrEmpty(EngineSettings.Instance.NotificationSettings.Email))
		{
			sb.Append(StringTable.Email());
			sb.Append(EngineSettings.Instance.NotificationSettings.Email);
			sb.Append(Environment.NewLine);
		}

		sb.Append(Environment.NewLine);
		sb.Append(StringTable.LookupString832());
		sb.Append(m_exchangeDatabasesCopied);
		sb.Append(Environment.NewLine);

		sb.Append(StringTable.FilesUploaded());
		sb.Append(((BackupEngine)this).GetPlanStatus().TotalUploadedFileCount);
		sb.Append(Environment.NewLine);

		sb.Append(StringTable.LookupString833());
		sb.Append(m_exchangeDatabasesFailed);
		sb.Append(Environment.NewLine);

		sb.Append(StringTable.FilesDeleted());
		sb.Append(((BackupEngine)this).GetPlanStatus().TotalDeletedFileCount);
		sb.Append(Environment.NewLine);
		sb.Append(Environment.NewLine);

		sb.Append(StringTable.SizeUploaded());
		sb.Append(((BackupEngine)this).GetPlanStatus().TotalUploadedFileSize);
		sb.Append(Environment.NewLine);

		sb.Append(StringTable.WhenTheBackupProcessFinished());
		sb.Append(Name());
		sb.Append(Environment.NewLine);
		sb.Append(Environment.NewLine);

		// Add pre and post actions log
		if (Plan().Actions != null)
		{
			bool hasBatchAction = false;
			// Pre and post action lines appear only for actions that are enabled and actually
			// executed. A blank line follows if either appeared.
			if (Plan().Actions.Pre != null && Plan().Actions.Pre.Enabled && Plan().Actions.Pre.Executed)
			{
				sb.AppendFormat(StringTable.GetString431(), Plan().Actions.Pre.CommandLine);
				sb.Append(Environment.NewLine);
				sb.AppendFormat(StringTable.GetString432(), Plan().Actions.Pre.Failed ? StringTable.GetString434() : StringTable.GetString433());
				sb.Append(Environment.NewLine);
				hasBatchAction = true;
			}

			if (Plan().Actions.Post != null && Plan().Actions.Post.Enabled && Plan().Actions.Post.Executed)
			{
				sb.AppendFormat(StringTable.GetString435(), Plan().Actions.Post.CommandLine);
				sb.Append(Environment.NewLine);
				sb.AppendFormat(StringTable.GetString436(), Plan().Actions.Post.Failed ? StringTable.GetString434() : StringTable.GetString433());
				sb.Append(Environment.NewLine);
				hasBatchAction = true;
			}

			if (hasBatchAction)
			{
				sb.Append(Environment.NewLine);
			}
		}
		return sb.ToString();
	}

	protected override void SetItemPath(BackupOperation operation, bool replace = false)
	{
		// When a cloud prefix applies, it is stripped from the operation's path before the base
		// class records it.
		string cloudPrefixToRemove = base.ToWebActionInfo(((BackupPlanRunner<ArchiveErrorContext>)this).GetRestoreBudget());
		if (operation is BackupItemWithPath && !string.IsNullOrEmpty(cloudPrefixToRemove))
			((BackupItemWithPath)operation).RemoveCloudPrefixFromPath(cloudPrefixToRemove);
		base.SetItemPath(operation, replace);
	}

	#endregion

	protected override BaseError CreateRunError(Exception ex)
	{
		// VSS writer status failures are reported as a VSS COM security error; everything else
		// goes to the base class.
		if (ex is WriterStatusException)
			return VssCOMSecurityError.GetInstance(ex);
		return base.CreateRunError(ex);
	}

	/// <summary>
	/// Forces a full backup unless the host folder exists and the history index holds a folder for
	/// every database. A lookup failure is only logged and forces nothing.
	/// </summary>
	protected void CheckDatabaseFolders(List<Database> databases, bool hostFolderExists)
	{
		try
		{
			bool foldersExist = false;
			if (hostFolderExists)
			{
				List<string> folders = new List<string>();
				foreach (Database database in databases)
				{
					string folder = String.Format(StringTable.LookupString834(), HistoryPathHelper.ExchangeFolderName, HostInfo.GetInstanceName(), database.Name);
					// Duplicate database names map to one folder, so each folder is checked once.
					if (folders.IndexOf(folder) == -1)
						folders.Add(folder);
				}
				foldersExist = ((BackupSession)BackupJob).GetHistoryIndex().ContainsAll(folders);
			}
			if (!foldersExist)
				ForceFullBackup();
		}
		catch (Exception ex)
		{
			Logger.WarnFormat(StringTable.LookupString835(), ex);
		}
	}

	/// <summary>
	/// Returns true when the lookup itself fails, so a failed lookup does not by itself force a
	/// full backup.
	/// </summary>
	private bool HasHostFolder(string hostName)
	{
		bool exists = false;
		try
		{
			exists = ((BackupSession)BackupJob).GetHistoryIndex().Contains(hostName);
		}
		catch (Exception ex)
		{
			Logger.WarnFormat(StringTable.LookupString836(), ex);
			exists = true;
		}
		return exists;
	}

	/// <summary>
	/// A differential from the base class wins. Otherwise: no databases gives None, any non-full
	/// database gives Incremental, and all full gives Full. For example, two databases with one not
	/// full gives Incremental.
	/// </summary>
	public override ArchiveKind GetRunMode()
	{
		if (base.GetRunMode() == ArchiveKind.Differential)
			return ArchiveKind.Differential;
		if (m_backupList == null || m_backupList.Count == 0)
			return ArchiveKind.None;
		if (m_backupList.Count(item => !item.IsFull) > 0)
			return ArchiveKind.Incremental;
		return ArchiveKind.Full;
	}

	/// <summary>
	/// Per-storage-group record shared by the databases of that group: its log copy operations, its
	/// log files, and a flag for a missing log folder.
	/// </summary>
	private class StorageGroupBackupState
	{
		private List<BackupItemWithPath> operations;
		private List<ExchangeFile> files;
		private bool complete;

		public List<BackupItemWithPath> GetOperations()
		{
			return operations;
		}

		private void SetOperations(List<BackupItemWithPath> value)
		{
			operations = value;
		}

		public List<ExchangeFile> GetFiles()
		{
			return files;
		}

		public void SetFiles(List<ExchangeFile> value)
		{
			files = value;
		}

		public bool IsComplete()
		{
			return complete;
		}

		public void SetComplete(bool value)
		{
			complete = value;
		}

		/// <summary>
		/// Both lists are created here, so the getters never return null unless SetFiles is given
		/// null.
		/// </summary>
		public StorageGroupBackupState()
		{
			this.SetOperations(new List<BackupItemWithPath>());
			this.SetFiles(new List<ExchangeFile>());
		}
	}
}
