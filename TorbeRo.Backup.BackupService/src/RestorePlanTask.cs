/*
 * Runs one restore plan. RunBackup first copies the plan's options into the shared Restorer. It
 * then picks a branch by restore plan type, turns plan items, report records or restore points
 * into queued restore work, and lets Restorer.Q process that work before the progress lines are
 * completed. Archive restores walk the archive tree for each plan item and group file entries by
 * restore point: formats below 3 get one task per group, and format 3 and above get a single task
 * for all items. Missing items are written to the report, and the loops go on with the next item.
 * Before notifications, SumStatistics writes a JSON report and derives a link from it, and the
 * dedup execution history opened in ConfigureAndSubscribe is updated in FinalizeRun when
 * FeatureFlags.P() holds.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using App.Strings;
using TorbeRo.Backup.Engine;
using TorbeRo.Base.StreamImpl;

internal class RestorePlanTask : RestoreRunner
{
	/// <summary>
	/// Set in ConfigureAndSubscribe only when FeatureFlags.P() holds, so it can be null.
	/// FinalizeRun reads it under the same flag, and ResolveDatabaseDestination checks it for null
	/// before writing the database name.
	/// </summary>
	private TorbeRo.Backup.Engine.Deduplication.ExecutionHistory executionHistory;
	/// <summary>
	/// Cache for the PostgreSQL target folder. ResolveDatabaseDestination fills it once and
	/// GetDatabaseDestination reuses it, so the plan destination is read only on the first
	/// resolution within a task.
	/// </summary>
	private string databaseDestination;

	/// <summary>
	/// Typed view of the base RestorePlan; the cast throws InvalidCastException if the base holds a
	/// plan of another type.
	/// </summary>
	private TorbeRo.Backup.Engine.Plan.RestorePlan CurrentRestorePlan
	{
		get { return (TorbeRo.Backup.Engine.Plan.RestorePlan)RestorePlan; }
	}

	/// <summary>
	/// Report link used by SendFinishedMbsNotification. SumStatistics resets it and refills it, and
	/// it stays empty when the feature flag is off, no item is produced or the work throws.
	/// </summary>
	private string detailedReportUrl = string.Empty;

	public RestorePlanTask(TorbeRo.Backup.Engine.Plan.RestorePlan restorePlan): base(restorePlan) {
		// For dedup restores, a new ArchiveProgressData replaces the current one and the
		// in-progress DAT and SQL collections are set to null. Other plan types keep their status
		// as it is.
		var r = Plan2 as TorbeRo.Backup.Engine.Plan.RestorePlan;

		if (r != null) {

			if (r.RestorePlanType == 
				TorbeRo.Backup.Engine.Plan.RestorePlanType.RestoreFromDedup) {
				GetPlanStatus().ArchiveProgressData = new TorbeRo.Backup.Engine.Status.ArchiveProgressData();
				GetPlanStatus().DatFileInProgressCollection = null;
				GetPlanStatus().SqlFileInProgressCollection = null;
			}
		}
	}

	/// <summary>
	/// Closes the line under ProgressLineIds.Cwd as a completed text line at 100 that carries the
	/// given message, then appends a new DriverProgressLine keyed by ProgressLineKeys.CxA. The
	/// system image, VM, PostgreSQL and archive branches of RunBackup each call it once before
	/// adding work.
	/// </summary>
	private void SetProgressMessage(string message)
	{
		planStatus.ProgressLines.A<CopyProgressLine>(ProgressLineIds.Cwd, line =>
		{
			((IProgressLine)line).A(100);
			((IProgressLine)line).CYr = TorbeRo.Backup.Engine.BackupBrowser.ProgressLines.ProgressLineType.Text;
			((IProgressLine)line).A(TorbeRo.Backup.Engine.BackupBrowser.ProgressLines.ProgressLineStatus.Completed);
			((IProgressLine)line).CYq = message;
		});
		planStatus.ProgressLines.A((IProgressLine)new DriverProgressLine(ProgressLineKeys.CxA));
	}

	/// <summary>
	/// Marks the line under ProgressLineIds.CwS as completed text at 100 and appends an aIf line
	/// keyed by ProgressLineKeys.Cxa. RunBackup calls it after all work is queued and before
	/// Restorer.Q.
	/// </summary>
	private void FinishCopyProgress()
	{
		planStatus.ProgressLines.A<DriverProgressLine>(ProgressLineIds.CwS, line =>
		{
			((IProgressLine)line).A(100);
			((IProgressLine)line).CYr = TorbeRo.Backup.Engine.BackupBrowser.ProgressLines.ProgressLineType.Text;
			((IProgressLine)line).A(TorbeRo.Backup.Engine.BackupBrowser.ProgressLines.ProgressLineStatus.Completed);
		});
		planStatus.ProgressLines.A((IProgressLine)new aIf(ProgressLineKeys.Cxa));
	}

	/// <summary>
	/// Interrupt state is checked twice. The first check saves a Collecting status with an empty
	/// description, and the second guards all restore work. The finally block then reports
	/// progress, disposes the Restorer and calls ReportWriter2.B(), whether the work succeeded,
	/// returned early or threw.
	/// </summary>
	protected override void RunBackup()
	{
		StartTimers();
		if (InterruptReason == EngineInterruptedReason.None)
		{
			GetPlanStatus().Description = string.Empty;
			GetPlanStatus().Save(TorbeRo.Backup.Engine.Status.ExecutionStatus.Collecting);
		}

		if (InterruptReason == EngineInterruptedReason.None)
		{
			try
			{
				base.GetPlanStatus();
				// All plan options are handed to the Restorer before any branch below adds work to
				// it.
				Restorer.a(CurrentRestorePlan.Destination);
				Restorer.b(CurrentRestorePlan.RenameExistingFilesBeforeOverride);
				Restorer.D(CurrentRestorePlan.OnlyNewFiles);
				Restorer.C(CurrentRestorePlan.RestoreToOriginalLocation);
				// The restore budget and the storage restore limit are passed only when
				// FeatureFlags.aC() holds. The same flag later decides whether Restorer.H() ends
				// the run with RestoreQuotaExceededException.
				if (FeatureFlags.aC())
				{
					Restorer.A(GetRestoreBudget());
					Restorer.a(StorageLimits.RestoreLimit);
					Restorer.c(false);
				}
				Restorer.a(CurrentRestorePlan.PointInTime);
				Restorer.d(CurrentRestorePlan.UseBackupDate);
				Restorer.A(CurrentRestorePlan.RestoreFromPointInTime);
				Restorer.E(CurrentRestorePlan.RestoreDeletedFiles);
				Restorer.B(CurrentRestorePlan.SkipExistingFiles);

				// When ClusterChecker.a accepts the session's value, EngineSettings connects to
				// the share that ClusterChecker.B gives for it, before any index lookups.
				if (ClusterChecker.a(((BackupSession)BackupJob).a()))
				{
					TorbeRo.Backup.Engine.EngineSettings.Instance.FindShareAndConnect(ClusterChecker.B(((BackupSession)BackupJob).a()));
				}

				// Rebuilds the restore set from the plan's restore records in ReportWriter2. Each
				// record's path is looked up in the backup index, and a generation is chosen by
				// the recorded UTC modification date. A path with no index is reported and flagged
				// through ReportMissingItem; a record whose date matches no generation is dropped
				// without a report.
				if (IsReady())
				{
					aBw<TorbeRo.Backup.Engine.Utils.Report.Record> records = ReportWriter2.A(Plan().ID, TorbeRo.Backup.Engine.Utils.Report.OperationTypes.Restore, true, false, true, DateTime.MinValue, (FieldSelector<TorbeRo.Backup.Engine.DBUtils.HistoryFields>)null);
					List<ArchiveSizeInfo> generations = new List<ArchiveSizeInfo>();
					foreach (TorbeRo.Backup.Engine.Utils.Report.Record record in records)
					{
						BackupMetadataIndex index = BackupJob.C(record.FilePath);

						if (index == null)
						{
							ReportMissingItem(record.FilePath);
							continue;
						}

						ArchiveFileInfo archivedObject = index.A(record.ModificationDateUTC);

						if (archivedObject != null) generations.Add(archivedObject);
					}
					Restorer.A(generations);
				}
				else if (CurrentRestorePlan.RestorePlanType == TorbeRo.Backup.Engine.Plan.RestorePlanType.RestoreSystem || CurrentRestorePlan.RestorePlanType == TorbeRo.Backup.Engine.Plan.RestorePlanType.RestoreSelectSystem)
				{
					// System image branch. RestoreSystem reads the adjacent catalog and
					// RestoreSelectSystem reads the local catalog, both at the plan's point in
					// time converted to UTC. A null catalog is reported once as a missing item and
					// nothing is queued.
					SetProgressMessage(ProgressLineFormat.CXC);
					new adU(BackupJob).a().Add(TorbeRo.Backup.Engine.PlanHistory.HistoryPathHelper.SystemImageFolderName);
					adk systemImageHistoryStorageInfoCollectionAccessor = adk.A(((BackupSession)BackupJob).a(), ((BackupSession)BackupJob).A());
					ady systemImageHistoryStorageInfoCollection = systemImageHistoryStorageInfoCollectionAccessor.A((CurrentRestorePlan.RestorePlanType == TorbeRo.Backup.Engine.Plan.RestorePlanType.RestoreSystem ? TorbeRo.Backup.Engine.WindowsServer.SystemImageBackupKinds.AdjacentCatalog : TorbeRo.Backup.Engine.WindowsServer.SystemImageBackupKinds.LocalCatalog), CurrentRestorePlan.PointInTime.ToUniversalTime());
					if (systemImageHistoryStorageInfoCollection == null)
					{
						ReportMissingItem(StringTable.LookupString889());
					}
					else {
						// Each image file must resolve to an index and to a generation at its own
						// UTC modification date; otherwise it is reported missing with that date
						// and skipped.
						foreach (TorbeRo.Backup.Engine.WindowsServer.SystemImageFile systemImageFile in systemImageHistoryStorageInfoCollection.d())
						{
							BackupMetadataIndex index = BackupJob.C(systemImageFile.HistoryPath);
							if (index == null)
							{
								ReportMissingFile(systemImageFile.HistoryPath, systemImageFile.DateModifiedUTC);
								continue;
							}

							ArchiveFileInfo remoteInfo = index.A(systemImageFile.DateModifiedUTC);
							if (remoteInfo == null)
							{
								ReportMissingFile(systemImageFile.HistoryPath, systemImageFile.DateModifiedUTC);
								continue;
							}

							string empty;
							// UploadFlags.A returns the local path and a sub-path through its out
							// parameter. A file whose local path equals UploadFlags.A() (compared
							// case-insensitively) is skipped, and a non-empty sub-path is appended
							// to the plan destination.
							string localPath = UploadFlags.A(systemImageFile.HistoryPath, systemImageHistoryStorageInfoCollection.B(), out empty);
							if (string.Compare(localPath, UploadFlags.A(), StringComparison.OrdinalIgnoreCase) == 0)
							{
								continue;
							}

							string str = CurrentRestorePlan.Destination;
							if (!string.IsNullOrEmpty(empty))
							{
								str = PathHelper.a(str, empty);
							}
							Restorer.A(remoteInfo, str, localPath);
						}
					}

				}
				else if (!CurrentRestorePlan.IsArchive && CurrentRestorePlan.RestorePlanType == TorbeRo.Backup.Engine.Plan.RestorePlanType.RestoreVmWareVMs && CurrentRestorePlan.RestoreType != TorbeRo.Backup.Engine.Plan.RestoreType.RestoreList)
				{
					// VM branch, used only for non-archive VMware plans that are not list
					// restores. The catalog is loaded once and shared by all plan items.
					SetProgressMessage(ProgressLineFormat.Cwy);

					aDv vmInfo = aDv.A(((BackupSession)BackupJob).a(), ((BackupSession)BackupJob).A(), false);

					foreach (TorbeRo.Backup.Engine.Plan.PlanItem planItem in CurrentRestorePlan.Items)
					{
						string fileName;
						StorageType storageType;
						// Each plan item is turned into a history path and then parsed into a
						// history path, a file name and a storage type. The history path then
						// selects the host entry and the file name selects the VM entry.
						string historyPath = BackupPathParser.A(TorbeRo.Backup.Engine.PlanHistory.HistoryPathHelper.GetHistoryPathFromLocal(planItem.Path, null, null), out fileName, out storageType);

						// Matching is case-insensitive. SingleOrDefault throws
						// InvalidOperationException when more than one entry matches, and returns
						// null, reported as a missing item, when none does.
						BackupHostEntry hostEntry = ((BackupCatalog2)vmInfo).a().SingleOrDefault(entry => string.Compare(((ArchiveSizeInfo)entry).HistoryPath, historyPath, StringComparison.OrdinalIgnoreCase) == 0);
						if (hostEntry == null)
						{
							ReportMissingItem(planItem.Path);
							continue;
						}

						BackupVMEntry vmEntry = hostEntry.b().SingleOrDefault(entry => string.Compare(entry.a(), fileName, StringComparison.OrdinalIgnoreCase) == 0);

						if (vmEntry == null)
						{
							ReportMissingItem(planItem.Path);
							continue;
						}

						// The backup point is chosen at the plan's point in time. Without one, the
						// item is reported missing with that point in time rather than with a file
						// date.
						VMBackupPoint vmInfo1 = vmEntry.A(CurrentRestorePlan.PointInTime);

						if (vmInfo1 == null)
						{
							ReportMissingFile(planItem.Path, CurrentRestorePlan.PointInTime);
							continue;
						}

						foreach (TorbeRo.Backup.Engine.BackupBrowser.VM.VMFile vmFile in vmInfo1.e())
						{
							BackupMetadataIndex index = BackupJob.C(vmFile.HistoryPath);
							if (index == null)
							{
								ReportMissingFile(vmFile.HistoryPath, vmFile.DateModifiedUTC);
								continue;
							}
							ArchiveFileInfo archivedObject = index.A(vmFile.DateModifiedUTC);
							if (archivedObject == null)
							{
								ReportMissingFile(vmFile.HistoryPath, vmFile.DateModifiedUTC);
								continue;
							}
							string empty1;
							// Same path handling as the system image branch, but through
							// BackupPathParser: a match with BackupPathParser.A() skips the file,
							// and a non-empty sub-path extends the destination.
							string vmLocalPath = BackupPathParser.A(vmFile.HistoryPath, out empty1);
							if (string.Compare(vmLocalPath, BackupPathParser.A(), StringComparison.OrdinalIgnoreCase) == 0)
							{
								continue;
							}
							string destPath = CurrentRestorePlan.Destination;
							if (!string.IsNullOrEmpty(empty1))
							{
								destPath = PathHelper.a(destPath, empty1);
							}
							Restorer.A(archivedObject, destPath, vmLocalPath);
						}
					}
				}
				else if (CurrentRestorePlan.RestorePlanType == TorbeRo.Backup.Engine.Plan.RestorePlanType.RestorePostgreSql && CurrentRestorePlan.RestoreType != TorbeRo.Backup.Engine.Plan.RestoreType.RestoreList)
				{
					// PostgreSQL branch for restores that are not list restores.
					SetProgressMessage(ProgressLineFormat.CXb);

					ArchiveRestorePoint f = aDn.A(((BackupSession)BackupJob).a(), ((BackupSession)BackupJob).A()).A(CurrentRestorePlan.PointInTime);

					// When no restore point exists at the point in time, the plan's SyncBeforeRun
					// is set and RunBackup is entered again once. If SyncBeforeRun was already
					// set, aAE is thrown instead, so the retry cannot repeat.
					if (f == null) {
						if (Plan().SyncBeforeRun)
						{
							throw new aAE();
						}
						Plan().SyncBeforeRun = true;
						RunBackup();
						return ;
					}

					// The database destination is derived once from this restore point and cached;
					// every file of the point is restored under it or under a sub-path of it.
					string base1 = ResolveDatabaseDestination(f);

					foreach (TorbeRo.Backup.Engine.PostgreSQL.PostgreSQLFile fileStorageInfo in f.E())
					{
						BackupMetadataIndex index = BackupJob.C(fileStorageInfo.HistoryPath);
						if (index == null)
						{
							ReportMissingFile(fileStorageInfo.HistoryPath, fileStorageInfo.DateModifiedUTC);
							continue;
						}
						ArchiveFileInfo remoteInfo = index.A(fileStorageInfo.DateModifiedUTC);
						if (remoteInfo == null)
						{
							ReportMissingFile(fileStorageInfo.HistoryPath, fileStorageInfo.DateModifiedUTC);
							continue;
						}
						string empty2;
						// aeG.A gives the local path and an optional sub-path. An entry equal to
						// aeG.A() is skipped, as in the other branches.
						string localPath = aeG.A(fileStorageInfo.HistoryPath, out empty2);
						if (string.Compare(localPath, aeG.A(), StringComparison.OrdinalIgnoreCase) == 0)
						{
							continue;
						}
						string str = base1;
						if (!string.IsNullOrEmpty(empty2))
						{
							str = PathHelper.a(str, empty2);
						}
						Restorer.A(remoteInfo, str, localPath);
					}
				}
				else if (CurrentRestorePlan.RestorePlanType == TorbeRo.Backup.Engine.Plan.RestorePlanType.RestoreFromDedup || (CurrentRestorePlan.IsArchive && new TorbeRo.Backup.Engine.Plan.RestorePlanType[] { TorbeRo.Backup.Engine.Plan.RestorePlanType.RestoreFile, TorbeRo.Backup.Engine.Plan.RestorePlanType.RestoreVmWareVMs }.Contains(CurrentRestorePlan.RestorePlanType)))
				{
					// Archive branch, taken for dedup plans and for archive plans of the file or
					// VMware type. It needs at least one plan item; otherwise aAE is thrown at the
					// end of the branch.
					SetProgressMessage(ProgressLineFormat.CXB);
					if (CurrentRestorePlan.Items.Count > 0)
					{
						string sourceRoot = null;
						string folderPath = null;
						// num and num2 count the files and bytes queued across all plan items, and
						// they become the plan status FileCount and DataSize at the end.
						int num = 0;
						long num2 = 0;
						// Collects restore targets for every plan item. queuedCount marks how many
						// of them were already handed to a per-group task for formats below 3.
						List<Tuple<ArchiveFileEntry, string>> fileInfosForRestore = new List<Tuple<ArchiveFileEntry, string>>();
						int queuedCount = 0;
						// Stays null for formats below 3. For format 3 and above it is created on
						// the first plan item and gathers folders that have no entries and no
						// subfolders.
						List<Tuple<ArchiveFile, string>> folders = null;
						ArchiveDatabaseReader archiveReader = new ArchiveDatabaseReader(BackupJob, false);
						// The restore point comes from the plan when set, otherwise from the first
						// item's path. Items is non-empty here because of the count check above.
						string restorePoint = !string.IsNullOrWhiteSpace(CurrentRestorePlan.RestorePoint) ? CurrentRestorePlan.RestorePoint : CurrentRestorePlan.Items[0].Path;
						ArchiveContext archiveFile = base.ToWebActionInfo(restorePoint);
						// This generation is handed to the format 3 task. str, built from the
						// archive name by ArchiveNameHelper.A, goes to both kinds of task.
						TorbeRo.Backup.Engine.DBUtils.Archive.DBGeneration generation = archiveFile.G().a();
						string archiveName = archiveFile.G().A().b();
						string str = ArchiveNameHelper.A(archiveName);
						Logger.a(StringTable.LookupString890(), archiveFile.H());
						TorbeRo.Backup.Engine.DBUtils.Archive.ArchiveFormatVersion aRestoreArchiveFormat = archiveFile.t();
						Logger.a(StringTable.LookupString891(), archiveFile.H());
						// When neither B(false) nor b(false) returns anything for the archive
						// root, archiveFile.G().A is called with the plan status, the encryption
						// password and the cancel state, followed by kK, before the tree is
						// walked.
						if (!((ArchiveNode)archiveFile).B(false).Any() && !((ArchiveNode)archiveFile).b(false).Any())
						{
							Logger.a(StringTable.LookupString892(), archiveFile.H());

							archiveFile.G().A(planStatus, ((TorbeRo.Backup.Engine.Plan.BasePlan)RestorePlan).EncryptionPassword, (ICancelable)cancelState);
							((ArchiveSizeInfo)archiveFile).kK();
						}

						DateTime backupDate;
						string localPath;
						TorbeRo.Backup.Engine.DBUtils.Archive.ArchiveAccessor archiveAccessor = archiveReader.D();
						// This session is closed in the finally block below, also when a plan item
						// throws.
						TorbeRo.Backup.Engine.DBUtils.Archive.GenerationsAccessors.GenerationDbSession sessionProvider = archiveAccessor.CreateBlindTrustSession(archiveFile.G().a(), false);

						try {
							foreach (TorbeRo.Backup.Engine.Plan.PlanItem planItem in CurrentRestorePlan.Items)
							{
								CloudTypeMatcher.A((ICancelable)cancelState);
								// When ArchiveNameHelper.A returns false, the raw plan path is
								// used as the local path. sourceRoot holds whatever the call wrote
								// to it.
								if (!ArchiveNameHelper.A(planItem.Path, out archiveName, out backupDate, out sourceRoot, out localPath))
								{
									localPath = planItem.Path;
								}

								// folderPath is the parent of the item path. For C:\Data\Docs\ the
								// trailing backslash is trimmed and everything from the last
								// backslash on is dropped, giving C:\Data; a path with no
								// backslash gives an empty string.
								folderPath = localPath.TrimEnd(new char[] { '\\' });
								folderPath = folderPath.Contains('\\') ? folderPath.Substring(0, folderPath.LastIndexOf('\\')) : string.Empty;

								// Parent folders are restored only with the first restore call of
								// each plan item, and the flag is reset after that call.
								bool withParentFolders = true;
								string[] strArrays = localPath.Split(new char[] { PathHelper.Dbi }, StringSplitOptions.RemoveEmptyEntries);

								List<ArchiveEntry> itemMetadatas = new List<ArchiveEntry>();

								List<ArchiveFile> archiveFiles = new List<ArchiveFile>();

								// The item path is tried first as a folder in the archive tree and
								// then as a single entry. If neither exists, a
								// FileDoesNotExistOnStorage error is written to the report, added
								// to the error collector and logged, and the item is skipped.
								ArchiveNode archiveFolder = ((ArchiveNode)archiveFile).A(strArrays, false);
								if (archiveFolder == null)
								{
									ArchiveEntry file = ((ArchiveNode)archiveFile).a(strArrays, false);

									if (file == null)
									{
										var error = TorbeRo.Backup.Engine.Status.Error.Restore.FileDoesNotExistOnStorage.GetInstance();
										error.ItemsFailed.Add(planItem.Path);
										ReportWriter2.A((TorbeRo.Backup.Engine.Status.Error.BaseError)error, Connection(), TorbeRo.Backup.Engine.Utils.Report.OperationTypes.Restore, planItem.Path, 0, Plan().ID, error.ReportMessage);
										GetErrorCollector().AddError(error);
										Logger.B(StringTable.LookupString893(), planItem.Path);
										continue;
									}

									itemMetadatas.Add(file);

									// Restorer.D() gates the restore call and the parent-folder
									// restore; the entry is collected for grouping either way.
									if (Restorer.D())
									{
										string base2 = ResolveLocalPath(((ArchiveSizeInfo)file).a(), sourceRoot, folderPath);

										Restorer.A(file, base2, withParentFolders);
										if (withParentFolders)
										{
											RestoreParentFolders(((ArchiveSizeInfo)file).a(), archiveFile, new FileTarget(base2, true));
										}
									}
									withParentFolders = false;
								}
								else
								{
									CloudTypeMatcher.A((ICancelable)cancelState);
									// Breadth-first walk of the folder. Each dequeued node
									// contributes its entries, may be kept as an empty folder, and
									// enqueues its subfolders.
									Queue<ArchiveNode> archiveFolders = new Queue<ArchiveNode>();
									archiveFolders.Enqueue(archiveFolder);
									while (archiveFolders.Count > 0)
									{
										CloudTypeMatcher.A((ICancelable)cancelState);
										ArchiveNode archiveFolder1 = archiveFolders.Dequeue();
										// The Select has a side effect. AddRange enumerates it, so
										// Restorer.A runs once per entry with the parent flag
										// false, and the entry is also kept for grouping below.
										itemMetadatas.AddRange(
											archiveFolder1.b(false)
												.Select(entry =>
												{
													Restorer.A(entry, ResolveLocalPath(((ArchiveSizeInfo)entry).a(), sourceRoot, folderPath), false);

													return entry;
												})
										);
										ArchiveFile archiveFolder2 = archiveFolder1 as ArchiveFile;
										if (archiveFolder2 != null)
										{
											// A folder node is restored to its resolved local path
											// only when Restorer.D() holds and its b() value is
											// non-empty. Its parent folders follow only for the
											// first node of the item.
											FileTarget generation1 = new FileTarget(ResolveLocalPath(((ArchiveSizeInfo)archiveFolder2).a(), sourceRoot, folderPath), false);
											if (Restorer.D())
											{
												if (!string.IsNullOrEmpty(((ArchiveNode)archiveFolder2).b()))
												{
													Restorer.A(archiveFolder2, generation1, withParentFolders);
												}
												if (withParentFolders)
												{
													RestoreParentFolders(((ArchiveSizeInfo)archiveFolder2).a(), archiveFile, generation1);
												}
											}

											// A folder is kept as an empty folder when it has no
											// entries and no subfolders, and either its A() check
											// is false or deleted files are requested. Only format
											// 3 and above use this list.
											if (!((ArchiveNode)archiveFolder2).A() || CurrentRestorePlan.RestoreDeletedFiles)
											{
												if (!((ArchiveNode)archiveFolder2).b(false).Any() && !((ArchiveNode)archiveFolder2).B(false).Any())
												{
													archiveFiles.Add(archiveFolder2);
												}
											}
										}
										foreach (ArchiveFile subFolder in archiveFolder1.B(false))
										{
											CloudTypeMatcher.A((ICancelable)cancelState);
											archiveFolders.Enqueue(subFolder);
										}
										withParentFolders = false;
									}
								}

								// An item that yields no entries is only logged; it can still
								// contribute empty folders.
								if (itemMetadatas.Count == 0)
								{
									Logger.B(StringTable.LookupString894(), planItem.Path);
								}

								// Both maps are keyed by restore point id. filesByPoint holds this
								// plan item's entries for each point, and generationsByPoint holds
								// the generation of the first entry seen for that point.
								Dictionary<int, TorbeRo.Backup.Engine.DBUtils.Archive.DBGeneration> generationsByPoint = new Dictionary<int, TorbeRo.Backup.Engine.DBUtils.Archive.DBGeneration>();
								Dictionary<int, List<ArchiveFileEntry>> filesByPoint = new Dictionary<int, List<ArchiveFileEntry>>();
								foreach (ArchiveEntry item in itemMetadatas)
								{
									CloudTypeMatcher.A((ICancelable)cancelState);
									// Entries for which C() holds are skipped unless deleted files
									// are requested. The same C() value is passed to item.A
									// together with archiveFile.H().
									if (item.C() && !CurrentRestorePlan.RestoreDeletedFiles)
									{
										continue;
									}

									ArchiveFileEntry file1 = item.A(archiveFile.H(), item.C());
									if (file1 == null)
									{
										continue;
									}
									if (!filesByPoint.ContainsKey(file1.A().RestorePointId))
									{
										filesByPoint[file1.A().RestorePointId] = new List<ArchiveFileEntry>();
									}
									filesByPoint[file1.A().RestorePointId].Add(file1);

									// For a generation whose archive format compares below
									// FeatureFlags.aL(), the Encrypted flag is cleared from the
									// entry's attributes.
									if ((file1.A().Attributes & System.IO.FileAttributes.Encrypted) != 0 && file1.A().Generation.ArchiveFormat.CompareTo(FeatureFlags.aL()) < 0) file1.A().Attributes = file1.A().Attributes & ~System.IO.FileAttributes.Encrypted;

									if (!generationsByPoint.ContainsKey(file1.A().RestorePointId))
									{
										generationsByPoint[file1.A().RestorePointId] = file1.A().Generation;
									}
								}

								// folderPath is derived again from localPath with the same
								// trim-and-cut rule before targets are built.
								folderPath = localPath.TrimEnd(new char[] { '\\' });
								folderPath = folderPath.Contains('\\') ? folderPath.Substring(0, folderPath.LastIndexOf('\\')) : string.Empty;

								foreach (KeyValuePair<int, List<ArchiveFileEntry>> grouped in filesByPoint)
								{
									CloudTypeMatcher.A((ICancelable)cancelState);
									foreach (ArchiveFileEntry file2 in grouped.Value)
									{
										CloudTypeMatcher.A((ICancelable)cancelState);

										Tuple<ArchiveFileEntry, string> restoreTarget = CreateRestoreTarget(file2, sourceRoot, folderPath);

										// When FileOps.C holds for the target path,
										// SkipExistingFiles skips the file outright; otherwise
										// OnlyNewFiles skips it unless the backup copy is strictly
										// newer. Each skip raises ExistingFilesSkipCount, where
										// checked arithmetic throws OverflowException past
										// int.MaxValue, and adds the original size to CxT on the
										// CwS line.
										if (FileOps.C(restoreTarget.Item2))
										{
											if (CurrentRestorePlan.SkipExistingFiles)
											{
												TorbeRo.Backup.Engine.Status.PlanStatus archiveProgressData = GetPlanStatus();
												int existingFilesSkipCount = archiveProgressData.ExistingFilesSkipCount;
												archiveProgressData.ExistingFilesSkipCount = checked(existingFilesSkipCount + 1);

												planStatus.ProgressLines.A<DriverProgressLine>(ProgressLineIds.CwS, line =>
												{
													line.Cxs = GetPlanStatus().ExistingFilesSkipCount;
													line.CxT = checked(line.CxT + file2.A().OriginalSize);
												});
												Logger.a(StringTable.LookupString895(), restoreTarget.Item2);
												// A skip under SkipExistingFiles is also written to
												// the report through RecordFileError, while a skip
												// under OnlyNewFiles is only logged.
												RecordFileError(restoreTarget.Item1, new adQ(restoreTarget.Item2));
												continue;
											}
											if (CurrentRestorePlan.OnlyNewFiles)
											{
												DateTime localModified = FileDateReader.A(restoreTarget.Item2);
												// Both times pass through CloudTypeMatcher.F before
												// the comparison. With a backup time of 10:00 and a
												// local time of 10:05, or both at 10:00, the file is
												// skipped; only a backup time later than the local
												// time lets it through.
												if (CloudTypeMatcher.F(restoreTarget.Item1.B()) <= CloudTypeMatcher.F(localModified))
												{
													Logger.a(StringTable.LookupString896(), restoreTarget.Item2);
													TorbeRo.Backup.Engine.Status.PlanStatus archiveProgressData = GetPlanStatus();
													int existingFilesSkipCount = archiveProgressData.ExistingFilesSkipCount;
													archiveProgressData.ExistingFilesSkipCount = checked(existingFilesSkipCount + 1);
													planStatus.ProgressLines.A<DriverProgressLine>(ProgressLineIds.CwS, line =>
													{
														line.Cxs = GetPlanStatus().ExistingFilesSkipCount;
														line.CxT = checked(line.CxT + file2.A().OriginalSize);
													});
													continue;
												}
											}
										}

										fileInfosForRestore.Add(restoreTarget);
										num = checked(num + 1);
										num2 = checked(num2 + file2.A().OriginalSize);
										// fileCount and dataSize are new locals on each iteration,
										// so the lambda captures the totals at this file rather
										// than the shared counters.
										int fileCount = num;
										long dataSize = num2;

										planStatus.ProgressLines.A<DriverProgressLine>(ProgressLineIds.CwS, line =>
										{
											line.Cxt = fileCount;
											line.Cxu = dataSize;
										});
									}

									// For archive formats below 3, one restore task is queued for
									// each restore point group. Each task receives only the files
									// added since the previous task was queued.
									if (aRestoreArchiveFormat.InternalVersion.Major < 3)
									{
										// A task is queued only when this group added files or
										// folders is non-empty. Example: groups of 3 and then 2
										// files give GetRange(0, 3), with queuedCount becoming 3,
										// and then GetRange(3, 2). queuedCount keeps counting
										// across plan items, because fileInfosForRestore does too.
										if (fileInfosForRestore.Count > queuedCount || (folders != null && folders.Any()))
										{
											List<Tuple<ArchiveFileEntry, string>> groupFiles = fileInfosForRestore.GetRange(queuedCount, fileInfosForRestore.Count - queuedCount);
											queuedCount = fileInfosForRestore.Count;
											// Encryption settings come from the parameters of the
											// group's generation, read in a blind session, and are
											// resolved with the plan's encryption password.
											TorbeRo.Base.Encryption.EncryptionSettings encryptionSettings = archiveAccessor.ExecuteInBlind<TorbeRo.Backup.Engine.DBUtils.Archive.DBGenerationParameters>(
												generationsByPoint[grouped.Key],
												false,
												session => session.GenerationAccessor.GetGenerationParameters()
											).EncryptionSettings.GetEncryptionSettings(((TorbeRo.Backup.Engine.Plan.BasePlan)RestorePlan).EncryptionPassword);
											// limitForRestore starts as the restore budget and
											// becomes StorageLimits.RestoreLimit only when
											// FeatureFlags.aC() holds and limits exist. yZ also
											// receives the budget as its own argument.
											long limitForRestore = GetRestoreBudget();
											if (FeatureFlags.aC() && StorageLimits != null)
											{
												limitForRestore = StorageLimits.RestoreLimit;
											}
											yZ restoreTask = new yZ(GetPlanStatus(), archiveReader, encryptionSettings, str, grouped.Key, groupFiles, new ArchiveFileInfo((BackupSession)archiveReader), GetRestoreBudget(), limitForRestore);
											Restorer.A((IRestoreTask)restoreTask);
										}
									}
								}

								// For format 3 and above, every restore point of this item must
								// map to one generation id. num3 starts at -1, meaning no id yet,
								// and a second, different id throws with both ids in the message.
								if (archiveFile.t().InternalVersion.Major >= 3)
								{
									int num3 = -1;
									foreach (int index in filesByPoint.Keys)
									{
										CloudTypeMatcher.A((ICancelable)cancelState);
										int id = num3;
										num3 = generationsByPoint[index].Id;
										if (num3 != id && id != -1)
										{
											throw new Exception(string.Format(StringTable.LookupString897(), id, num3));
										}
									}

									if (folders == null)
									{
										folders = new List<Tuple<ArchiveFile, string>>();
									}
									// This item's empty folders get their local target from
									// ResolveLocalPath and are appended to the shared folders
									// list. CxU on the CwS line is set to this item's count, not
									// to a running total.
									int emptyFolderCount = 0;
									foreach (ArchiveFile emptyFolder in archiveFiles)
									{
										CloudTypeMatcher.A((ICancelable)cancelState);
										string folderTarget = ResolveLocalPath(((ArchiveSizeInfo)emptyFolder).a(), sourceRoot, folderPath);
										folders.Add(new Tuple<ArchiveFile, string>(emptyFolder, folderTarget));
										emptyFolderCount = checked(emptyFolderCount + 1);
									}
									planStatus.ProgressLines.A<DriverProgressLine>(ProgressLineIds.CwS, line =>
									{
										line.CxU = emptyFolderCount;
									});
								}
							}
						}
						finally	{
							// Runs even if a plan item threw. When OnlyNewFiles is set and nothing
							// was queued, a NothingToRestore error goes to the Restorer's error
							// list, and then the blind-trust session is closed.
							if (!fileInfosForRestore.Any() && CurrentRestorePlan.OnlyNewFiles)
							{
								Restorer.B().AddError(TorbeRo.Backup.Engine.Status.Error.Restore.NothingToRestoreError.GetInstance(NothingToRestoreKind.All, CurrentRestorePlan.OnlyNewFiles, CurrentRestorePlan.RestoreDeletedFiles));
							}
							archiveAccessor.CloseSession(sessionProvider);
						}
						// Format 3 and above queue a single ArchiveRestoreTask for all items
						// together, carrying every file and every empty folder.
						if (aRestoreArchiveFormat.InternalVersion.Major >= 3)
						{
							if (fileInfosForRestore.Any() || (folders != null && folders.Any()))
							{
								// The budget and the limit fall back to long.MaxValue when
								// StorageLimits is null, and the task receives Restorer.c() before
								// it is queued.
								ArchiveRestoreTask queueRowStream = new ArchiveRestoreTask(GetPlanStatus(), archiveReader, ((TorbeRo.Backup.Engine.Plan.BasePlan)RestorePlan).EncryptionPassword, str, fileInfosForRestore, folders, new ArchiveFileInfo((BackupSession)archiveReader), generation, (StorageLimits != null ? GetRestoreBudget() : long.MaxValue), (StorageLimits != null ? StorageLimits.RestoreLimit : long.MaxValue));
								queueRowStream.A(Restorer.c());
								Restorer.A((IRestoreTask)queueRowStream);
							}
						}

						// Status counts cover queued files only; skipped files are counted
						// separately in ExistingFilesSkipCount.
						GetPlanStatus().FileCount = num;
						GetPlanStatus().DataSize = num2;
						if (aRestoreArchiveFormat >= 3)
						{
							GetPlanStatus().ScannedFileCount = num;
							GetPlanStatus().ScannedFileSize = num2;
						}

						GetPlanStatus().Save();
					}
					else
					{
						// Reached when the archive branch has no plan items.
						throw new aAE();
					}

				}
				else
				{
					// Default branch, which needs plan items or explicit versions or else throws
					// aAE. All items are queued by path into one adU that is handed to the
					// Restorer.
					if (CurrentRestorePlan.Items.Count == 0 && CurrentRestorePlan.Versions.Count == 0)
					{
						throw new aAE();
					}

					if (CurrentRestorePlan.Items.Count > 0)
					{
						adU principalIdQueue = new adU(BackupJob);
						foreach (TorbeRo.Backup.Engine.Plan.PlanItem planItem in CurrentRestorePlan.Items)
						{
							principalIdQueue.a().Add(planItem.Path);
						}
						Restorer.A(principalIdQueue);
					}
					if (CurrentRestorePlan.Versions.Count > 0)
					{
						List<ArchiveFileInfo> ltRemoteInfo = new List<ArchiveFileInfo>();
						// Each version's local path is turned into a history path and resolved by
						// its modify date; an unresolved version is reported missing with that
						// date and skipped.
						foreach (TorbeRo.Backup.Engine.Plan.VersionInfo versionInfo in CurrentRestorePlan.Versions)
						{
							BackupMetadataIndex sourceFile = BackupJob.C(TorbeRo.Backup.Engine.PlanHistory.HistoryPathHelper.GetHistoryPathFromLocal(versionInfo.Path, null, null));

							if (sourceFile == null)
							{
								ReportMissingFile(versionInfo.Path, versionInfo.ModifyDate);
								continue;
							}

							ArchiveFileInfo archivedObject = sourceFile.A(versionInfo.ModifyDate);

							if (archivedObject == null)
							{
								ReportMissingFile(versionInfo.Path, versionInfo.ModifyDate);
								continue;
							}
							ltRemoteInfo.Add(archivedObject);
						}

						Restorer.A(ltRemoteInfo);
					}
				}

				// After every branch the copy progress line is finished. Restorer.Q runs only if
				// nothing interrupted the task, but the status line under Cws is completed with
				// the failed file count in both cases.
				FinishCopyProgress();
				if (InterruptReason == EngineInterruptedReason.None)
				{
					Restorer.Q();
				}
				planStatus.ProgressLines.A<aIf>(ProgressLineIds.Cws, progressInfoTextLine =>
				{
					((IProgressLine)progressInfoTextLine).A(TorbeRo.Backup.Engine.BackupBrowser.ProgressLines.ProgressLineStatus.Completed);
					((IProgressLine)progressInfoTextLine).A(100);
					progressInfoTextLine.CWP = GetPlanStatus().FailedFileCount;
				});
				// For a finished PostgreSQL restore that is not a list restore, each of the
				// fourteen names from StringTable is joined to the database destination and passed
				// to ArchivePathHelper.A with false. GetDatabaseDestination returns the path
				// cached by the branch above.
				if (InterruptReason == EngineInterruptedReason.None && CurrentRestorePlan.RestorePlanType == TorbeRo.Backup.Engine.Plan.RestorePlanType.RestorePostgreSql && CurrentRestorePlan.RestoreType != TorbeRo.Backup.Engine.Plan.RestoreType.RestoreList)
				{
					foreach (string str1 in new string[] { StringTable.LookupString898(), StringTable.LookupString899(), StringTable.LookupString900(), StringTable.LookupString901(), StringTable.LookupString902(), StringTable.LookupString903(), StringTable.LookupString904(), StringTable.LookupString905(), StringTable.LookupString906(), StringTable.LookupString907(), StringTable.LookupString908(), StringTable.LookupString909(), StringTable.LookupString910(), StringTable.LookupString911() })
					{
						ArchivePathHelper.A(PathHelper.a(GetDatabaseDestination(), str1), false);
					}
				}
				// When Restorer.H() holds and FeatureFlags.aC() is on, the run ends with
				// RestoreQuotaExceededException after the queue was processed. The exception
				// carries the restore limit in its property and, formatted by SizeFormatter, in
				// its message.
				if (Restorer.H() && FeatureFlags.aC())
				{
					throw new TorbeRo.Client.Exceptions.RestoreQuotaExceededException(string.Format(TorbeRo.Backup.Engine.Properties.Resources.strRestoreQuotaLimitExceeded, SizeFormatter.A(StorageLimits.RestoreLimit))) { RestoreLimit = StorageLimits.RestoreLimit };
				}
			}
			finally
			{
				// Cleanup runs on success, on exceptions and after the early return of the
				// PostgreSQL retry.
				ReportProgress(true);
				if (Restorer != null)
				{
					Restorer.Dispose();
				}
				ReportWriter2.B();
			}
		}
	}

	/// <summary>
	/// Writes a report record for the entry with the exception message, marked RestoreMissingFile,
	/// and saves the plan status. It then turns the exception into errors through the error creator
	/// and copies all of that creator's errors into the Restorer's error list. RunBackup calls it
	/// for files skipped under SkipExistingFiles.
	/// </summary>
	protected void RecordFileError(ArchiveFileEntry file, Exception ex)
	{
		ReportWriter2.A(new TorbeRo.Backup.Engine.Utils.Report.Record(CurrentRestorePlan.GetActualConnection(), ex.Message, TorbeRo.Backup.Engine.Utils.Report.OperationTypes.Restore, ((ArchiveSizeInfo)file.a()).a(), file.a().D(), CurrentRestorePlan.ID, file.B(), 0) { Result = TorbeRo.Backup.Engine.Utils.Report.EnumResult.RestoreMissingFile });
		GetPlanStatus().Save();
		GetErrorCreator().CreateError(ex, Plan());
		Restorer.B().AddErrors(GetErrorCreator().GetErrors());
	}

	/// <summary>
	/// Walks up from path one PathHelper.b step at a time and restores each folder whose b() value
	/// is non-empty. With Restorer.f(), each folder gets its own target from directory.A(), with
	/// the parent flag set only for a single-segment folder; otherwise every folder uses the given
	/// target with the flag set. The walk stops at an empty path, at a single-segment path, or,
	/// when restoring to the original location, at a folder whose ACL has inheritance disabled.
	/// </summary>
	private void RestoreParentFolders(string path, ArchiveContext archiveContext, FileTarget target)
	{
		// Does nothing unless Restorer.D() holds, the same gate that the callers in RunBackup
		// check.
		if (!Restorer.D()) return;

		while (!string.IsNullOrEmpty(path)) {

			path = PathHelper.b(path);

			if (string.IsNullOrEmpty(path)) break;

			string[] directories = path.Split(new char[] { '\\' }, StringSplitOptions.RemoveEmptyEntries);

			var directory = ((ArchiveNode)archiveContext).A(directories, false) as ArchiveFile;

			if (!string.IsNullOrEmpty(((ArchiveNode)directory).b()))
			{
				if (Restorer.f())
				{
					Restorer.A(directory, new FileTarget(directory.A(), false), (directories.Length == 1));
				}
				else {
					Restorer.A(directory, target, true);
				}

				TorbeRo.Client.Archiving.JsonSyntax.ItemMetadata metadata = ((ArchiveNode)directory).C();
				if (CurrentRestorePlan.RestoreToOriginalLocation && metadata.ACL.IsInheritanceDisabled == 1) break;
			}

			if (directories.Length == 1) break;
		}
	}

	/// <summary>
	/// Maps an archive path to a local target. For the original location, leading backslashes are
	/// trimmed, and a path whose first segment has two characters ending with
	/// StringTable.GetString574() is returned as it is; any other path gets
	/// StringTable.LookupString912() in front. Otherwise the folderPath prefix is cut, a leading
	/// drive-letter form is rewritten, and the result is joined to the plan destination.
	/// </summary>
	public string ResolveLocalPath(string path, string sourceRoot, string folderPath) {
		string str;

		if (CurrentRestorePlan.RestoreToOriginalLocation)
		{
			str = path.TrimStart(new char[] { '\\' });
			int num = str.IndexOf('\\');
			string str1 = str.Substring(0, (num != -1 ? num : str.Length));
			if (str1.Length == 2 && str1.EndsWith(StringTable.GetString574()))
			{
				return str;
			}
			str = StringTable.LookupString912() + str;
		}
		else
		{
			string str2 = path.TrimStart(new char[] { '\\' });
			folderPath = folderPath.TrimStart(new char[] { '\\' });
			if (str2.Length > folderPath.Length)
			{
				str2 = str2.Substring(folderPath.Length).TrimStart(new char[] { '\\' });
			}
			// A second character of ':' marks a drive letter. GetString609() is formatted with
			// that letter and with the rest of the path after the colon.
			if (str2.Length >= 2 && str2[1] == ':')
			{
				str2 = string.Format(StringTable.GetString609(), str2[0], str2.Substring(2));
			}
			str = PathHelper.a(CurrentRestorePlan.Destination, str2);
		}
		return str;
	}

	/// <summary>
	/// Pairs the entry with the local path that ResolveLocalPath gives for the entry's archive
	/// path.
	/// </summary>
	private Tuple<ArchiveFileEntry, string> CreateRestoreTarget(ArchiveFileEntry file, string sourceRoot, string folderPath)
	{
		return new Tuple<ArchiveFileEntry, string>(file, ResolveLocalPath(((ArchiveSizeInfo)file.a()).a(), sourceRoot, folderPath));
	}

	/// <summary>
	/// After the base setup, and only when FeatureFlags.P() holds, the plan is registered with
	/// RestoreDedupRepositoryMarker under its id and current mode. The returned history is kept for
	/// FinalizeRun and ResolveDatabaseDestination.
	/// </summary>
	protected override void ConfigureAndSubscribe() {
		base.ConfigureAndSubscribe();
		if (FeatureFlags.P())
		{
			executionHistory = TorbeRo.Backup.Engine.Deduplication.RestoreDedupRepositoryMarker.AddOrUpdatePlanInfo(Plan().ID, GetPlanStatus().Mode);
		}
	}

	/// <summary>
	/// Under the same flag as ConfigureAndSubscribe, stores the resolved run result and the current
	/// UTC time in the history and writes it back before the base finalization.
	/// </summary>
	protected override void FinalizeRun()
	{
		if (FeatureFlags.P())
		{
			TorbeRo.Backup.Engine.Status.Error.ErrorList errors;
			executionHistory.LastRunResult = ResolveStatus(false, out errors);
			executionHistory.LastUpdateDateUtc = DateTime.UtcNow;
			TorbeRo.Backup.Engine.Deduplication.RestoreDedupRepositoryMarker.AddOrUpdatePlanInfo(executionHistory);
		}
		base.FinalizeRun();
	}

	/// <summary>
	/// Returns the cached destination, or finds the restore point at the plan's point in time and
	/// resolves the destination from it. aAE is thrown when that point is missing.
	/// </summary>
	private string GetDatabaseDestination()
	{
		if (string.IsNullOrEmpty(databaseDestination))
		{
			ArchiveRestorePoint pointInTime = aDn.A(((BackupSession)BackupJob).a(), ((BackupSession)BackupJob).A()).A(CurrentRestorePlan.PointInTime);
			if (pointInTime == null)
			{
				throw new aAE();
			}
			return ResolveDatabaseDestination(pointInTime);
		}
		return databaseDestination;
	}

	/// <summary>
	/// Built once from the plan destination, using the restore point's version, or 9.3 when it
	/// reports none. Version.TryParse needs at least a major and a minor part, so a segment like 10
	/// does not count as a version. With version 9.3 and backslash separators: D:\pg becomes
	/// D:\pg\9.3, D:\pg\9.1\data becomes D:\pg\9.3\data, and D:\pg\9.1 becomes D:\pg\9.3.
	/// </summary>
	private string ResolveDatabaseDestination(ArchiveRestorePoint sqliteDbPointInTime)
	{
		if (string.IsNullOrEmpty(databaseDestination))
		{
			databaseDestination = CurrentRestorePlan.Destination;
			if (executionHistory != null)
			{
				// The restore point's D() value is stored in the history only when a history
				// exists.
				executionHistory.DedupDatabaseName = sqliteDbPointInTime.D();
			}
			Version version = sqliteDbPointInTime.c() ?? new Version(9, 3);
			string[] strArrays = databaseDestination.Split(new char[] { System.IO.Path.DirectorySeparatorChar });
			Version version1;
			if (!Version.TryParse(strArrays[strArrays.Length - 1], out version1))
			{
				if (strArrays.Length <= 1 || !Version.TryParse(strArrays[strArrays.Length - 2], out version1))
				{
					strArrays[strArrays.Length - 1] = System.IO.Path.Combine(strArrays[strArrays.Length - 1], version.ToString());
				}
				else
				{
					strArrays[strArrays.Length - 2] = version.ToString();
				}
			}
			else
			{
				strArrays[strArrays.Length - 1] = version.ToString();
			}
			databaseDestination = string.Join(System.IO.Path.DirectorySeparatorChar.ToString(), strArrays);
		}
		return databaseDestination;
	}

	/// <summary>
	/// Reports the path as missing with the current local time and also sets Restorer.e(true).
	/// </summary>
	private void ReportMissingItem(string message) {

		ReportMissingFile(message, DateTime.Now);
		Restorer.e(true);
	}

	/// <summary>
	/// Adds a report record for the path with the standard file-does-not-exist message, the
	/// session's connection, the plan id and the given date. Callers go on with their loops
	/// afterwards.
	/// </summary>
	void ReportMissingFile(string filePath, DateTime dateTime) {
		ReportWriter2.A(new TorbeRo.Backup.Engine.Utils.Report.Record
						(((BackupSession)BackupJob).a(),
						TorbeRo.Backup.Engine.Properties.Resources.strErrorFileDoesNotExistOnStorage,
						TorbeRo.Backup.Engine.Utils.Report.OperationTypes.Restore,
						filePath,
						0,
						Plan().ID,
						dateTime,
		                0));
	}

	protected override bool IsCloudAccount
	{
		get { return true; }
	}

	/// <summary>
	/// Skipped when FeatureFlags.aY() holds or when the plan or its status is missing. DataToBackup
	/// and DataScanned both take TotalScannedFileSize, and DetailedReportUrl takes the link from
	/// SumStatistics. If sending fails and the notification is meant for the end user, only the
	/// session id is logged; otherwise ToWebActionInfo is called with the session id.
	/// </summary>
	protected override void SendFinishedMbsNotification()
	{
		if (FeatureFlags.aY())
		{
			return;
		}
		if (Plan() == null || GetPlanStatus() == null)
		{
			return;
		}
		var notification = new TorbeRo.Client.SG.MBS.BackupNotificationFiles();
		ToWebActionInfo(notification);
		notification.FilesCopied = GetPlanStatus().TotalUploadedFileCount;
		notification.FilesFailed = GetPlanStatus().TotalFailedFileCount;
		notification.FilesScanned = GetPlanStatus().TotalScannedFileCount;
		notification.FilesToBackup = GetPlanStatus().TotalFileCount;
		notification.DataCopied = GetPlanStatus().TotalUploadedFileSize;
		notification.DataToBackup = GetPlanStatus().TotalScannedFileSize;
		notification.DataScanned = GetPlanStatus().TotalScannedFileSize;
		notification.DiffDataToBackup = -1L;
		notification.DetailedReportUrl = detailedReportUrl;
		notification.DaysLeftToDelete = 0;
		notification.ImportBackupPlanInfo = null;
		if (!TorbeRo.Backup.Engine.WebService.MBS.BackupNotification2Proxy.BackupFilesNotification(notification, (ICancelable)cancelState) && notification.SendNotificationToEndUser)
		{
			LogSessionGuid(notification.SessionID);
			return;
		}
		ToWebActionInfo(notification.SessionID);
	}

	/// <summary>
	/// File and dedup map to the file type, and system, select system and Docker to the system
	/// image type. MSSQL, select and PostgreSQL map to the MSSql type, VMware to VMware, and MySQL,
	/// RestoreMan and KVM to Vss. Any other type is logged and treated as file.
	/// </summary>
	protected override TorbeRo.Client.SG.MBS.BackupObjectTypes GetBackupObjectType() {
		switch (CurrentRestorePlan.RestorePlanType)
		{
			case TorbeRo.Backup.Engine.Plan.RestorePlanType.RestoreFile:
			case TorbeRo.Backup.Engine.Plan.RestorePlanType.RestoreFromDedup:
				return TorbeRo.Client.SG.MBS.BackupObjectTypes.BackupObjectTypeFile;
			case TorbeRo.Backup.Engine.Plan.RestorePlanType.RestoreSystem:
			case TorbeRo.Backup.Engine.Plan.RestorePlanType.RestoreSelectSystem:
			case TorbeRo.Backup.Engine.Plan.RestorePlanType.RestoreDocker:
				return TorbeRo.Client.SG.MBS.BackupObjectTypes.BackupObjectTypeSystemImage;

			case TorbeRo.Backup.Engine.Plan.RestorePlanType.RestoreMssql:
			case TorbeRo.Backup.Engine.Plan.RestorePlanType.RestoreSelect:
			case TorbeRo.Backup.Engine.Plan.RestorePlanType.RestorePostgreSql:
				return TorbeRo.Client.SG.MBS.BackupObjectTypes.BackupObjectTypeMSSql;
			case TorbeRo.Backup.Engine.Plan.RestorePlanType.RestoreVmWareVMs:
				return TorbeRo.Client.SG.MBS.BackupObjectTypes.BackupObjectTypeVMWare;
			case TorbeRo.Backup.Engine.Plan.RestorePlanType.RestoreMysql:
			case TorbeRo.Backup.Engine.Plan.RestorePlanType.RestoreMan:
			case TorbeRo.Backup.Engine.Plan.RestorePlanType.RestoreKvm:
				return TorbeRo.Client.SG.MBS.BackupObjectTypes.Vss;
		}

		Logger.b(StringTable.LookupString913(), CurrentRestorePlan.RestorePlanType);
		return TorbeRo.Client.SG.MBS.BackupObjectTypes.BackupObjectTypeFile;
	}

	/// <summary>
	/// Unlike SendFinishedMbsNotification, this has no feature flag check, sends no report link and
	/// always uses the file object type.
	/// </summary>
	protected override void SendEmailNotification()
	{
		if (Plan() == null || GetPlanStatus() == null)
		{
			return;
		}
		var notification = new TorbeRo.Backup.Engine.WebService.BackupNotificationFiles();
		ToWebActionInfo(notification);
		notification.FilesCopied = GetPlanStatus().TotalUploadedFileCount;
		notification.FilesFailed = GetPlanStatus().TotalFailedFileCount;
		notification.FilesScanned = GetPlanStatus().TotalScannedFileCount;
		notification.FilesToBackup = GetPlanStatus().TotalFileCount;
		notification.DataCopied = GetPlanStatus().TotalUploadedFileSize;
		notification.DataToBackup = GetPlanStatus().TotalScannedFileSize;
		notification.DataScanned = GetPlanStatus().TotalScannedFileSize;
		notification.DiffDataToBackup = -1L;
		notification.DetailedReportUrl = null;

		notification.DaysLeftToDelete = 0;
		notification.ImportBackupPlanInfo = null;
		notification.BackupObjectType = TorbeRo.Backup.Engine.WebService.BackupObjectTypes.BackupObjectTypeFile;
		this.notification.BackupFilesNotification(notification);
	}

	/// <summary>
	/// Passes the status totals to BuildReport().A, with fixed values -1, 0 and -1 and empty
	/// strings for the remaining fields; it returns early when the plan or its status is missing.
	/// </summary>
	protected override void SendSmtpNotification()
	{
		if (Plan() == null || GetPlanStatus() == null)
		{
			return;
		}


		BuildReport().A(GetPlanStatus().TotalUploadedFileCount, GetPlanStatus().TotalFailedFileCount, GetPlanStatus().TotalScannedFileCount, GetPlanStatus().TotalFileCount, GetPlanStatus().TotalUploadedFileSize, GetPlanStatus().TotalDataSize, GetPlanStatus().TotalScannedFileSize, -1, 0, -1L, false, false, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, null);
	}


	/// <summary>
	/// Builds a plain-text summary: product, version, plan, connection and elapsed time, then the
	/// user name and email only when set, followed by the file and byte totals and the task name.
	/// Lines follow for the pre and post actions that are enabled and were executed, and the
	/// closing blank line is added only if one of them was written.
	/// </summary>
	protected override string GetEventLogMessage()
	{
		var stringBuilder = new StringBuilder();
		stringBuilder.Append(StringTable.DG());
		stringBuilder.Append(TorbeRo.Backup.Engine.EngineSettings.ProductName);
		stringBuilder.Append(Environment.NewLine);
		stringBuilder.Append(StringTable.Dg());
		stringBuilder.Append(TorbeRo.Backup.Engine.EngineSettings.GetEngineVersion());
		stringBuilder.Append(Environment.NewLine);
		stringBuilder.Append(StringTable.DH());
		stringBuilder.Append(Plan().Name);
		stringBuilder.Append(Environment.NewLine);
		stringBuilder.Append(StringTable.Dh());
		stringBuilder.Append(Plan().GetActualConnection().DisplayName);
		stringBuilder.Append(Environment.NewLine);
		stringBuilder.Append(Environment.NewLine);
		stringBuilder.Append(StringTable.DI());
		stringBuilder.Append(TorbeRo.Base.TordaFenLogger.TimeSpanToString(GetPlanStatus().ElapsedTime));
		stringBuilder.Append(Environment.NewLine);
		if (!string.IsNullOrEmpty(TorbeRo.Backup.Engine.EngineSettings.Instance.NotificationSettings.UserName))
		{
			stringBuilder.Append(StringTable.Di());
			stringBuilder.Append(TorbeRo.Backup.Engine.EngineSettings.Instance.NotificationSettings.UserName);
			stringBuilder.Append(Environment.NewLine);
		}
		if (!string.IsNullOrEmpty(TorbeRo.Backup.Engine.EngineSettings.Instance.NotificationSettings.Email))
		{
			stringBuilder.Append(StringTable.DJ());
			stringBuilder.Append(TorbeRo.Backup.Engine.EngineSettings.Instance.NotificationSettings.Email);
			stringBuilder.Append(Environment.NewLine);
		}
		stringBuilder.Append(Environment.NewLine);
		stringBuilder.Append(StringTable.GetString541());
		stringBuilder.Append(GetPlanStatus().TotalFileCount);
		stringBuilder.Append(Environment.NewLine);
		stringBuilder.Append(StringTable.GetString542());
		stringBuilder.Append(GetPlanStatus().TotalUploadedFileCount);
		stringBuilder.Append(Environment.NewLine);
		stringBuilder.Append(StringTable.GetString426());
		stringBuilder.Append(GetPlanStatus().TotalFailedFileCount);
		stringBuilder.Append(Environment.NewLine);
		stringBuilder.Append(Environment.NewLine);
		stringBuilder.Append(StringTable.GetString543());
		stringBuilder.Append(GetPlanStatus().TotalDataSize);
		stringBuilder.Append(Environment.NewLine);
		stringBuilder.Append(StringTable.GetString544());
		stringBuilder.Append(GetPlanStatus().TotalUploadedFileSize);
		stringBuilder.Append(Environment.NewLine);
		stringBuilder.Append(StringTable.DM());
		stringBuilder.Append(Name());
		stringBuilder.Append(Environment.NewLine);
		stringBuilder.Append(Environment.NewLine);
		if (Plan().Actions != null)
		{
			bool flag = false;
			if (Plan().Actions.Pre != null && Plan().Actions.Pre.Enabled && Plan().Actions.Pre.Executed)
			{
				stringBuilder.AppendFormat(StringTable.GetString431(), Plan().Actions.Pre.CommandLine);
				stringBuilder.Append(Environment.NewLine);
				stringBuilder.AppendFormat(StringTable.GetString432(), Plan().Actions.Pre.Failed ? StringTable.GetString434() : StringTable.GetString433());
				stringBuilder.Append(Environment.NewLine);
				flag = true;
			}
			if (Plan().Actions.Post != null && Plan().Actions.Post.Enabled && Plan().Actions.Post.Executed)
			{
				stringBuilder.AppendFormat(StringTable.GetString435(), Plan().Actions.Post.CommandLine);
				stringBuilder.Append(Environment.NewLine);
				stringBuilder.AppendFormat(StringTable.GetString436(), Plan().Actions.Post.Failed ? StringTable.GetString434() : StringTable.GetString433());
				stringBuilder.Append(Environment.NewLine);
				flag = true;
			}
			if (flag)
			{
				stringBuilder.Append(Environment.NewLine);
			}
		}
		return stringBuilder.ToString();
	}

	/// <summary>
	/// SumStatistics runs first, so detailedReportUrl is refilled before the base step runs.
	/// </summary>
	protected override void BeforeNotify()
	{
		SumStatistics();
		base.BeforeNotify();
	}

	/// <summary>
	/// Works only when FeatureFlags.Bb() holds. The JSON report goes to a temporary file, which is
	/// passed to an ArchiveWriter whose event captures the resulting item; that item is then run
	/// through a DefaultUploadJob. An exception is logged and leaves the link empty, and FileOps.b
	/// is called on the temporary file when FileOps.C holds for it.
	/// </summary>
	protected void SumStatistics()
	{
		detailedReportUrl = string.Empty;
		if (FeatureFlags.Bb())
		{
			string empty = string.Empty;
			try
			{
				BackupItemWithPath uploadedItem = null;
				empty = System.IO.Path.GetTempFileName();
				WriteRestoreReport(empty);
				// flag is false and goes both into BackupOptions.IsSimple and into the
				// CloudPathRequest.
				bool flag = false;
				BackupOptions iA = new BackupOptions();
				iA.IsSimple = flag;
				((BackupSession)BackupJob).a().SetBackupOptions(false, iA);

				BackupJob2 adu1 = BackupJob;
				BackupFileProcessor replyBox = new BackupFileProcessor(iA, adu1, Plan().ID, (ICancelable)cancelState);

				BackupHistory archiveWriter = new ArchiveWriter(iA, adu1, replyBox, Plan().ID, true, (ICancelable)cancelState, GetErrorTracker(), null, null);

				using (archiveWriter)
				{
					// The handler keeps the last item raised by the writer. If the event never
					// fires, uploadedItem stays null and no upload job or link follows.
					archiveWriter.A(new EventHandler<TorbeRo.Backup.Engine.Utils.EventArgs<BackupOperation>>((sender, e) => uploadedItem = (BackupItemWithPath)e.Params));
					archiveWriter.A(empty, Plan().ID);
				}
				if (uploadedItem != null)
				{
					using (ArchiveErrorContext uploadJob = new DefaultUploadJob(Guid.Empty, ((BackupSession)adu1).b(), new TorbeRo.Backup.Engine.Status.PlanStatus(), GetErrorTracker(), false))
					{
						uploadJob.A((ICancelable)cancelState);
						uploadJob.kE((BackupOperation)uploadedItem);
						uploadJob.fp();
						uploadJob.o();
					}
					// A link is set only when the item's e() status is Success.
					if (((BackupOperation)uploadedItem).e() == TorbeRo.Backup.Engine.Cloud.Operation.OperationStatus.Success)
					{
						// With signed URL support, the item's s() value becomes the link and the
						// method returns; otherwise the link is StringTable.am() joined with the
						// cloud path.
						if (Connection2.IsSupportSignedUrl)
						{
							detailedReportUrl = uploadedItem.s();
							return;
						}
						CloudPath cloudPath = Connection2.GetCloudPath(new CloudPathRequest(((BackupOperation)uploadedItem).C(), ((BackupOperation)uploadedItem).JH(), flag));
						detailedReportUrl = StringTable.am() + cloudPath.B();
					}
				}
			}
			catch (Exception ex)
			{
				Logger.b(StringTable.GetString413(), ex);
			}
			finally
			{
				if (FileOps.C(empty))
				{
					FileOps.b(empty);
				}
			}
		}
	}

	/// <summary>
	/// Collects every report record of the plan since the last status time. Restore records with no
	/// message count as copied, and any record with a message, of any operation type, counts as
	/// failed; other records are left out. The result is serialized with JsonSerializer and written
	/// over the file at filePath.
	/// </summary>
	private void WriteRestoreReport(string filePath)
	{
		Logger.B(StringTable.an());
		var restoreReport = new ReportWriter.ReportDownloadJson();
		restoreReport.PlanName = Plan().Name;
		restoreReport.BuildVersion = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString();
		restoreReport.ComputerName = Environment.MachineName;
		restoreReport.DateStart = SizeFormatter.b(GetLastStatusTime());
		// Duration is measured from GetLastStatusTime() to the local clock now.
		restoreReport.Duration = SizeFormatter.a(DateTime.Now.Subtract(GetLastStatusTime()));
		restoreReport.Error = GetPlanStatus().Error == null ? string.Empty : GetPlanStatus().Error.ToString();
		restoreReport.Result = GetPlanStatus().Mode.ToString();
		restoreReport.DataCopied = GetPlanStatus().TotalUploadedFileSize;
		restoreReport.DataToRestore = GetPlanStatus().TotalDataSize;
		restoreReport.FilesCopied = new List<ReportWriter.ReportInfoJson>();
		restoreReport.FilesFailed = new List<ReportWriter.ReportInfoErrorJson>();
		aBw<TorbeRo.Backup.Engine.Utils.Report.Record> records = ReportWriter2.A(Plan().ID, TorbeRo.Backup.Engine.Utils.Report.OperationTypes.All, false, true, false, GetLastStatusTime(), (FieldSelector<TorbeRo.Backup.Engine.DBUtils.HistoryFields>)null);
		string name = ((BackupSession)BackupJob).a().DisplayName;
		restoreReport.AccountName = name;
		foreach (TorbeRo.Backup.Engine.Utils.Report.Record record in records)
		{
			if (record.OperationType == TorbeRo.Backup.Engine.Utils.Report.OperationTypes.Restore && string.IsNullOrEmpty(record.Message))
			{
				restoreReport.FilesCopied.Add(new ReportWriter.ReportInfoJson()
				{
					FileName = record.FilePath,
					Size = record.FileSize
				});
			}
			else if (!string.IsNullOrEmpty(record.Message))
			{

				restoreReport.FilesFailed.Add(new ReportWriter.ReportInfoErrorJson()
                {
                    FileName = record.FilePath,
					Size = record.FileSize,
					Error = record.Message
				});
			}
		}
		Logger.a(StringTable.aP());
		string value = JsonSerializer<ReportWriter.ReportDownloadJson>.A(restoreReport, false);
		System.IO.File.WriteAllText(filePath, value);
	}
}
