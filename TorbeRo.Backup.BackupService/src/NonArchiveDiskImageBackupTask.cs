/*
 * Backs up whole disks as block-level images: GetTargetDisks picks the disks for the plan's target
 * mode, and GetPlanStatus snapshots each one and queues one DiskImageUpload per MBR stream, per
 * enabled volume and per physical disk. After the queue drains, the collected DiskImageBackupData
 * is written to a temporary XML file, uploaded without compression or encryption, and saved to the
 * catalog. Queue and upload events feed the shared backupData, the synthetic and non-synthetic
 * size totals, and two flags that ResolveErrors turns into errors and FinalizeRun turns into a
 * plan change. Retention builds delete batches in OnQueueReady, while DeleteExpiredFiles groups
 * removed versions by creation date and writes them back to the store. Initialize must take the
 * named mutex before any work starts, and RunBackup releases it on exit.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using App.Strings;
using TorbeRo.Backup.DiskImage.data;
using TorbeRo.Backup.Engine;
using TorbeRo.Backup.Engine.Cloud.Connection;
using TorbeRo.Backup.Engine.DiskImage;
using TorbeRo.Backup.Engine.Exceptions;
using TorbeRo.Backup.Engine.Plan;
using TorbeRo.Backup.Engine.PlanHistory;
using TorbeRo.Backup.Engine.Status;
using TorbeRo.Backup.Engine.Status.Error;
using TorbeRo.Backup.Engine.Utils;
using TorbeRo.Backup.Engine.WebService.MBS;
using TorbeRo.Base;
using TorbeRo.Base.StreamImpl;
using DiscUtils;

internal class NonArchiveDiskImageBackupTask : BackupEngineBase
{
	/// <summary>
	/// The disk image plan this task runs; it supplies the target mode, the disk and volume
	/// selections, and the snapshot and stream options.
	/// </summary>
	private readonly BackupDiskImagePlan plan;

	/// <summary>
	/// Upload options built in Initialize and handed to the connection, the file processor, the
	/// archive writer and every DiskImageUpload; UploadMetadata changes them for a while and then
	/// puts them back.
	/// </summary>
	protected BackupOptions fileSettings;

	/// <summary>
	/// Looked up by history path to find the previous FileNode, whose block map is passed to each
	/// new upload.
	/// </summary>
	private BackupFileProcessor fileProcessor;

	/// <summary>
	/// Held from Initialize until RunBackup's finally block; it is null whenever no run holds it.
	/// </summary>
	private Mutex instanceMutex;

	/// <summary>
	/// Set by OnGlacierNotSupported and read by FinalizeRun and ResolveErrors.
	/// </summary>
	private bool glacierUnsupported;

	private const string GlacierNotSupportedMessage = "Synthetic algorithm does not support working with data in Glacier";

	/// <summary>
	/// Set by OnRevisionNotFound; ResolveErrors turns it into a synthetic error.
	/// </summary>
	private bool revisionsMissing;

	private const string MissedDataUploadedMessage = "Some backups were missing in the cloud storage. Missed data was uploaded from the local source";

	private string summaryMessage = string.Empty;

	/// <summary>
	/// Holds only the first missing-volume message; MatchDiskInfo writes it only while it is still
	/// empty, so later disks never replace it.
	/// </summary>
	private string missingVolumeMessage = string.Empty;

	/// <summary>
	/// Collects file entries and sizes through AddFileVersion; it becomes the metadata document and
	/// the source for every notification.
	/// </summary>
	private DiskImageBackupData backupData = new DiskImageBackupData();

	/// <summary>
	/// Assigned only here in the shown class; in hybrid plans it chooses between element removal
	/// and RaisePlanFlag, and whether SetItemPath sets a destination path.
	/// </summary>
	private bool useElementRemoval = true;

	/// <summary>
	/// Serializes CollectDeletedVersion, which runs from file-version events.
	/// </summary>
	protected object syncLock = new object();

	/// <summary>
	/// One record per creation date of a deleted version, so rows sharing a date fall into one
	/// entry that DeleteExpiredFiles later writes back.
	/// </summary>
	private Dictionary<DateTime, SmartImageBackupData> deletedBackups = new Dictionary<DateTime, SmartImageBackupData>();

	public NonArchiveDiskImageBackupTask(BackupDiskImagePlan plan)
		: base(plan, new BackupTaskContext())
	{
		// The status is saved as Running as soon as the task is built, before any run step.
		this.plan = plan;
		((CopyStatus)((BackupEngine)this).GetPlanStatus()).Save(ExecutionStatus.Running);
	}

	protected override void LogConnectionDetails()
	{
		base.LogConnectionDetails();
		// Adds the instance name to the base connection details.
		Logger.Info(StringTable.GetString458(), (object)plan.InstanceName);
	}

	protected override void LogProgressLines()
	{
		// A failure here is only logged, so a broken progress line cannot stop the backup.
		try
		{
			base.LogProgressLines();
			Logger.Info(StringTable.GetString459(), new object[] { ((BackupEngine)this).GetPlanStatus().TotalUploadedFileCount, SizeFormatter.Format(((BackupEngine)this).GetPlanStatus().TotalUploadedFileSize), ((BackupEngine)this).GetPlanStatus().TotalDeletedFileCount, ((BackupEngine)this).GetPlanStatus().TotalFailedFileCount });
		}
		catch (Exception ex)
		{
			Logger.Error((object)StringTable.GetString64(), ex);
		}
	}

	protected override void SetItemPath(BackupOperation copyResult, bool ignoreError = false)
	{
		// Only disk image uploads get the size, Glacier, missing-revision and stage handlers;
		// other operations go straight to the path logic.
		DiskImageUpload upload = copyResult as DiskImageUpload;
		if (upload != null)
		{
			upload.AddSizeHandler(new EventHandler<SizeProgressEventArgs>(OnSizeProgress));
			upload.AddGlacierHandler(new EventHandler<EventArgs>(OnGlacierNotSupported));
			upload.AddRevisionNotFoundHandler(new EventHandler<EventArgs>(OnRevisionNotFound));
			upload.StageChanged += OnStageChanged;
		}
		// A destination path is set unless the plan is hybrid and element removal is on, and only
		// when a non-empty path comes back.
		if (!((BasePlan)plan).IsHybrid() || !useElementRemoval)
		{
			string text = base.ToWebActionInfo((BaseBackupPlan)plan);
			if (copyResult is BackupItemWithPath && !string.IsNullOrEmpty(text))
			{
				((BackupItemWithPath)copyResult).SetDestinationPath(text);
			}
		}
		// The base step always runs, whatever the type of the operation.
		base.SetItemPath(copyResult, ignoreError);
	}

	/// <summary>
	/// Adds each size report to the synthetic or non-synthetic total, then refreshes every progress
	/// line; checked addition throws on overflow instead of wrapping.
	/// </summary>
	private void OnSizeProgress(object sender, SizeProgressEventArgs e)
	{
		if (e.IsSynthetic)
		{
			PlanStatus planStatus = ((BackupEngine)this).GetPlanStatus();
			((CopyStatus)planStatus).SyntheticSize = checked(((CopyStatus)planStatus).SyntheticSize + e.Size);
		}
		else
		{
			PlanStatus planStatus2 = ((BackupEngine)this).GetPlanStatus();
			((CopyStatus)planStatus2).NonSyntheticSize = checked(((CopyStatus)planStatus2).NonSyntheticSize + e.Size);
		}
		((BackupEngine)this).GetPlanStatus().ProgressLines.ForEach(UpdateProcessedSize);
	}

	/// <summary>
	/// Marks the run as Glacier-blocked, ends it through FinishRun, and reports a
	/// GlacierStorageNotSupportedForSyntheticException.
	/// </summary>
	private void OnGlacierNotSupported(object sender, EventArgs e)
	{
		glacierUnsupported = true;
		FinishRun();
		((BackupEngine)this).ToWebActionInfo(new GlacierStorageNotSupportedForSyntheticException(StringTable.GetString460()));
	}

	private void OnRevisionNotFound(object sender, EventArgs e)
	{
		revisionsMissing = true;
	}

	/// <summary>
	/// When Glacier blocked the synthetic run, the plan is saved with SyntheticFull off and
	/// ToBeRestarted on, so the next run uses the non-synthetic path; the plan-flag handler is
	/// removed first.
	/// </summary>
	protected override void FinalizeRun()
	{
		base.FinalizeRun();
		if (glacierUnsupported)
		{
			StatusNotifier.RemovePlanFlagHandler(new EventHandler<PlanFlagEventArgs>(((BackupEngine)this).OnPlanFlag));
			((BaseBackupPlan)plan).SyntheticFull = false;
			((BasePlan)plan).ToBeRestarted = true;
			PlanCleaner.SavePlan(plan);
		}
	}

	/// <summary>
	/// Cancellation is logged at info level and not rethrown; any other exception logs the elapsed
	/// time and rethrows.
	/// </summary>
	protected override void RunBackup()
	{
		// Local time is captured here and passed to ElapsedTimeHelper.LogElapsed.
		DateTime utcNow = DateTime.Now;
		try
		{
			RunDiskBackup();
		}
		catch (OperationCanceledException ex)
		{
			Logger.Info((object)ex);
		}
		catch
		{
			ElapsedTimeHelper.LogElapsed(utcNow, (ICancelable)cancelState);
			throw;
		}
		finally
		{
			// The mutex is released on every way out, so a later image run is not refused.
			if (instanceMutex != null)
			{
				instanceMutex.ReleaseMutex();
				instanceMutex.Close();
				instanceMutex = null;
			}
		}
	}

	/// <summary>
	/// Runs the steps in order: start check, Initialize (mutex and settings), then either
	/// GetInstanceMutex for BMR plans or the disk upload in GetPlanStatus, then handlers and hybrid
	/// cleanup.
	/// </summary>
	private void RunDiskBackup()
	{
		bool isBmrPlan = false;
		bool isFullBackup = false;
		// When TryStartRun refuses, nothing is initialized and no mutex is taken.
		if (!TryStartRun(ref isBmrPlan, ref isFullBackup))
		{
			return;
		}
		Initialize();
		if (isFullBackup)
		{
			base.GetBackupSettings2();
		}
		if (isBmrPlan)
		{
			base.GetInstanceMutex();
		}
		else
		{
			GetPlanStatus();
		}
		base.GetHandlers();
		if (Plan().IsHybrid())
		{
			// Hybrid runs start a new DiskImageBackupData and copy over only the encryption and
			// compression flags and the creation date; the files and sizes gathered so far are not
			// carried over.
			DiskImageBackupData diskImageData = backupData;
			backupData = new DiskImageBackupData();
			if (useElementRemoval)
			{
				// The list starts empty; it is filled by RemoveElements, sorted, and then passed
				// on.
				List<int> list = new List<int>();
				RemoveElements(list);
				list.Sort();
				base.ToWebActionInfo(list);
			}
			else
			{
				base.RaisePlanFlag();
			}
			backupData.Encrypted = diskImageData.Encrypted;
			backupData.Compressed = diskImageData.Compressed;
			backupData.CreateDateUTC = diskImageData.CreateDateUTC;
		}
		// The error collector step is skipped for BMR plans and for interrupted runs.
		if (InterruptReason == EngineInterruptedReason.None && !isBmrPlan)
		{
			GetErrorCollector();
		}
	}

	/// <summary>
	/// Before the metadata is written, clears IsBitLocker on every volume whose options do not ask
	/// to keep it; volumes already marked false are left as they are.
	/// </summary>
	private void ResetBitLockerFlags()
	{
		foreach (DiskInfoCommunication item in backupData.DiskInfo)
		{
			foreach (VolumeInfoCommunication item2 in item.Volumes)
			{
				if (!item2.BackupOptions.KeepBitLocker && item2.IsBitLocker)
				{
					item2.IsBitLocker = false;
				}
			}
		}
	}

	/// <summary>
	/// Performs the disk backup itself: snapshot each target disk, queue uploads for its MBR,
	/// enabled volumes and physical disks, drain the queue, then write the metadata and run an
	/// optional second pass.
	/// </summary>
	protected void GetPlanStatus()
	{
		// Sets the compression and encryption flags and the creation date first, so they are in
		// place even if a later step throws.
		InitBackupData();
		if (SnapshotCatalog.AllowReactivationOfVss())
		{
			Logger.Warning(StringTable.GetString461());
			plan.DisableVSS = true;
		}
		List<DiskSource> targetDisks = GetTargetDisks();
		// Synthetic uploads need the plan's synthetic full setting and a false result from the
		// runner's GetPlanStatus.
		bool useSynthetic = ((BaseBackupPlan)plan).IsSyntheticFullEnabled() && !((BackupPlanRunner<ArchiveErrorContext>)this).GetPlanStatus();
		try
		{
			// When this is false (differential upload is on and GetRunContext is false), stale
			// history paths are cleaned before uploading; the same value is passed to every
			// upload.
			bool flag = GetRunContext() || !plan.UseDifferentialUpload;
			if (!flag)
			{
				RemoveEmptyFolders(targetDisks);
			}
			// The merged-chain result decides whether ValidateFolders checks for existing paths
			// before deleting outdated backups.
			ValidateFolders(targetDisks, IsMergedChain());
			foreach (DiskSource item in targetDisks)
			{
				Logger.Info(StringTable.GetString259(), (object)item.GetDiskId());
				((CopyStatus)((BackupEngine)this).GetPlanStatus()).Save(ExecutionStatus.CreatingSnapshot);
				item.CreateSnapshot(!plan.DisableVSS, plan.DisableDASDIO, plan.VSSProviderID, plan.UsePersistentVss);
				((CopyStatus)((BackupEngine)this).GetPlanStatus()).Save(ExecutionStatus.Running);
				// One UTC timestamp per disk, shared by its MBR, volume and physical-disk uploads.
				DateTime dateTime = DateTime.Now.ToUniversalTime();
				SparseStream sparseStream = item.OpenMbrStream(plan.StreamReadOption);
				// A disk without an MBR stream gets no MBR upload.
				if (sparseStream != null)
				{
					Logger.Info(StringTable.GetString462(), (object)item.GetDiskId(), (object)item.GetDescription());
					string text = item.GetMbrHistoryPath(HistoryPathHelper.DiskImageFolderName);
					FileNode fileNode = ((BackupFileSource)fileProcessor).FindNode(text);
					// The previous block map is passed when the history path already has a node;
					// otherwise null is passed.
					SetItemPath(new DiskImageUpload(Catalog, text, sparseStream, dateTime, Connection2, fileSettings, (fileNode != null) ? fileNode.GetBlockMap() : null, flag, useSynthetic, Connection2.IsSyntheticSupported, ((BackupEngine)this).GetErrorTracker(), ((BackupHistory)base.GetPendingBytes()).GetUploadLimit(), plan.BlockSize, null), false);
				}
				// Only volumes still enabled after GetTargetDisks's selection are read and
				// uploaded.
				foreach (VolumeInfo volumeInfo in item.GetVolumes().Where(volume => volume.Enabled))
				{
					Logger.Info(StringTable.GetString463(), (object)item.GetDiskId(), (object)item.GetVolumeHistoryPath(volumeInfo, HistoryPathHelper.DiskImageFolderName));
					string text2 = item.GetVolumeHistoryPath(volumeInfo, HistoryPathHelper.DiskImageFolderName);
					FileNode fileNode2 = ((BackupFileSource)fileProcessor).FindNode(text2);
					Logger.Info(StringTable.GetString464(), (object)item.GetDiskId(), (object)item.GetVolumeHistoryPath(volumeInfo, HistoryPathHelper.DiskImageFolderName));
					EventHandler<SparseNtfsStreamBuilderProgress> progressHandler = OnNtfsProgress;
					// Exclusion rules are copied into a list; OnNtfsProgress gets exclusion
					// progress and NTFS error reports while the stream is built.
					SparseStream sparseStream2 = item.OpenVolumeStream(volumeInfo, volumeInfo.BackupOptions.ExcludeRules.ToList(), plan.StreamReadOption, progressHandler, null, (ICancelable)cancelState);
					((CopyStatus)((BackupEngine)this).GetPlanStatus()).Description = StringTable.GetCountingFilesText();
					((CopyStatus)((BackupEngine)this).GetPlanStatus()).SaveAlways(false);
					SetItemPath(new DiskImageUpload(Catalog, text2, sparseStream2, dateTime, Connection2, fileSettings, (fileNode2 != null) ? fileNode2.GetBlockMap() : null, flag, useSynthetic, Connection2.IsSyntheticSupported, ((BackupEngine)this).GetErrorTracker(), ((BackupHistory)base.GetPendingBytes()).GetUploadLimit(), plan.BlockSize, null), false);
				}
				// Every physical disk of the source is uploaded, with no enabled filter.
				foreach (PhysycalDiscInfo physycalDiscInfo in item.GetPhysicalDisks())
				{
					string historyPath = item.GetPhysicalDiskHistoryPath(physycalDiscInfo, HistoryPathHelper.DiskImageFolderName);
					Logger.Info(StringTable.GetString465(), (object)physycalDiscInfo.DiskGuid, (object)physycalDiscInfo.DiskId, (object)historyPath);
					FileNode fileNode3 = ((BackupFileSource)fileProcessor).FindNode(historyPath);
					SetItemPath(new DiskImageUpload(Catalog, historyPath, item.OpenPhysicalDiskStream(physycalDiscInfo, plan.StreamReadOption), dateTime, Connection2, fileSettings, (fileNode3 != null) ? fileNode3.GetBlockMap() : null, flag, useSynthetic, Connection2.IsSyntheticSupported, ((BackupEngine)this).GetErrorTracker(), ((BackupHistory)base.GetPendingBytes()).GetUploadLimit(), plan.BlockSize, null), false);
				}
				Logger.Info(StringTable.GetString466(), (object)item.GetDiskId());
			}
			((BackupPlanRunner<ArchiveErrorContext>)this).GetPendingBytes().WaitAll();
			((BackupPlanRunner<ArchiveErrorContext>)this).GetPendingBytes().Complete();
			// After the queue is drained, a queue error is rethrown before any metadata is
			// written.
			if (((BackupPlanRunner<ArchiveErrorContext>)this).GetPendingBytes().GetError() != null)
			{
				throw ((BackupPlanRunner<ArchiveErrorContext>)this).GetPendingBytes().GetError();
			}
			// On success the disk descriptions are captured after the uploads, BitLocker flags are
			// normalized, and the metadata is uploaded.
			if (base.GetPlanStatus())
			{
				backupData.DiskInfo = (from disk in targetDisks
					select disk.GetDiskInfo()).ToArray();
				backupData.BlockLevelBackup = true;
				backupData.PlanId = ((BasePlan)plan).ID.ToString();
				ResetBitLockerFlags();
				UploadMetadata();
			}
			else
			{
				// Otherwise the first failed operation's error is rethrown; if none failed and the
				// run never started, the method returns and the finally block still releases the
				// snapshots.
				BackupOperation failedOperation = ((BackupPlanRunner<ArchiveErrorContext>)this).GetPendingBytes().GetItems().FirstOrDefault(operation => operation.GetError() != null);
				if (failedOperation != null)
				{
					throw failedOperation.GetError();
				}
				if (!isStarted)
				{
					return;
				}
			}
			// The optional second pass resets the queue, hands it to ToWebActionInfo, stops on
			// interruption, and drains the queue again.
			if (base.GetRestoreBudget())
			{
				Logger.Info((object)StringTable.GetString467());
				((BackupPlanRunner<ArchiveErrorContext>)this).GetPendingBytes().Reset();
				base.ToWebActionInfo((BackupHistory)base.GetPendingBytes());
				ThrowIfInterrupted();
				((BackupPlanRunner<ArchiveErrorContext>)this).GetPendingBytes().WaitAll();
				((BackupPlanRunner<ArchiveErrorContext>)this).GetPendingBytes().Complete();
				Logger.Info((object)StringTable.GetString468());
			}
		}
		catch (Exception e)
		{
			// Any failure aborts the pending queue before it is rethrown.
			Logger.Error((object)StringTable.GetString469());
			Logger.Error((object)string.Format(StringTable.GetString470(), e.Message));
			((BackupPlanRunner<ArchiveErrorContext>)this).GetPendingBytes().Abort();
			throw;
		}
		finally
		{
			// Snapshots are released for every target disk, whether the upload succeeded, failed
			// or returned early.
			base.ToWebActionInfo((ICancelable)cancelState);
			foreach (DiskSource item2 in targetDisks)
			{
				item2.ReleaseSnapshot();
			}
		}
	}

	/// <summary>
	/// Chooses the disks by plan mode: AllVolumes keeps every disk; SystemVolume keeps only the
	/// first disk that has a system volume and disables its other volumes; any other mode matches
	/// the plan's enabled disks by id.
	/// </summary>
	private List<DiskSource> GetTargetDisks()
	{
		Logger.Info(StringTable.GetString471(), (object)plan.BackupVolumes);
		Logger.Notice(StringTable.GetString472(), new object[0]);
		List<DiskSource> diskSources = SnapshotCatalog.GetDisks();
		LogDiskInfo(diskSources);
		Logger.Info(StringTable.GetString473(), (object)diskSources.Count());
		if (plan.BackupVolumes == BackupDiskImagePlan.BackupTargetVolumes.AllVolumes)
		{
			Logger.Notice(StringTable.GetString474(), new object[0]);
			// Volume options are applied with the mount-point fallback on, since the plan entries
			// may not match these disks by id.
			ApplyVolumeOptions(plan.DiskInfo, diskSources, true);
			return diskSources;
		}
		if (plan.BackupVolumes == BackupDiskImagePlan.BackupTargetVolumes.SystemVolume)
		{
			DiskSource systemDisk = diskSources.FirstOrDefault(disk => disk.GetSystemVolume() != null);
			if (systemDisk == null)
			{
				// A system-volume plan with no disk holding the system volume stops the run with a
				// fatal exception.
				throw new DiskImageFatalException(StringTable.GetString475());
			}
			Logger.Info(StringTable.GetString476(), (object)systemDisk.GetDiskInfo().ToString());
			// This only disables volumes; volumes required by the system keep their current
			// Enabled value.
			foreach (VolumeInfo item in systemDisk.GetVolumes().Where(volume => !volume.RequiredBySystem))
			{
				item.Enabled = false;
			}
			List<DiskSource> list = new List<DiskSource>
			{
				systemDisk
			};
			Logger.Notice(StringTable.GetString477(), new object[0]);
			ApplyVolumeOptions(plan.DiskInfo, list, true);
			return list;
		}
		// Disks the plan lists but that are not present are left out here; MatchDiskInfo has
		// already recorded the error.
		return (from diskInfo in plan.DiskInfo
			where diskInfo.Enabled
			select MatchDiskInfo(diskInfo, diskSources) into disk
			where disk != null
			select disk).ToList();
	}

	/// <summary>
	/// Finds the source disk with the plan's disk id, then rewrites each volume's Enabled flag and
	/// options from the plan's entry for that volume.
	/// </summary>
	private DiskSource MatchDiskInfo(DiskInfoCommunication diskInfo, List<DiskSource> diskSources)
	{
		Logger.Info(StringTable.GetString512(), (object)diskInfo.DiskNumber);
		DiskSource disk = diskSources.FirstOrDefault(source => source.GetDiskId() == diskInfo.DiskId);
		if (disk == null)
		{
			((BackupEngine)this).GetErrorCreator().CreateError(new DiskNotFoundException(diskInfo.DiskId), Plan());
			// A missing disk is reported as a DiskNotFoundException and returns null so the caller
			// drops it.
			return null;
		}
		foreach (VolumeInfo volume in disk.GetVolumes())
		{
			VolumeInfoCommunication volumeInfoCommunication = diskInfo.Volumes.FirstOrDefault(communication => communication.Identity == volume.Identity);
			// A volume that is enabled on the disk but absent from the plan is reported as not
			// found.
			if (volumeInfoCommunication == null && volume.Enabled)
			{
				((BackupEngine)this).GetErrorCollector().AddError(IBB.VolumeNotFoundError.GetInstance());
			}
			// A volume stays enabled only when the plan has an entry for it, the entry is enabled
			// and the volume is supported.
			volume.Enabled = volumeInfoCommunication != null && volume.Supported && volumeInfoCommunication.Enabled;
			volume.BackupOptions = ((volumeInfoCommunication == null || volumeInfoCommunication.BackupOptions == null) ? new VolumeInfoBackupOptions() : volumeInfoCommunication.BackupOptions);
			if (!plan.ExcludeEnabled)
			{
				// With exclusion off in the plan, all exclude rules are cleared even when the plan
				// entry carried some.
				volume.BackupOptions.ExcludeRules = new FileExcludeRule[0];
			}
		}
		// Example: if the plan enables volumes X and Y and the disk only has X, the message names
		// Y; once set, no later volume or disk replaces it.
		if (string.IsNullOrEmpty(missingVolumeMessage))
		{
			foreach (VolumeInfoCommunication communication in diskInfo.Volumes.Where(item => item.Enabled))
			{
				if (disk.GetVolumes().FirstOrDefault(volume => volume.Identity == communication.Identity) == null && string.IsNullOrEmpty(missingVolumeMessage))
				{
					missingVolumeMessage = string.Format(StringTable.GetString513(), communication.Identity);
				}
			}
		}
		return disk;
	}

	/// <summary>
	/// Serializes each disk's description to the log only when info logging is on; a failing disk
	/// is logged with its zero-based index and the loop moves on.
	/// </summary>
	private static void LogDiskInfo(List<DiskSource> data)
	{
		if (Logger.IsInfoEnabled())
		{
			int num = 0;
			foreach (DiskSource disk in data)
			{
				try
				{
					Logger.Info((object)(StringTable.GetString478() + SerializeHelper<DiskInfoCommunication>.ToXmlString(disk.GetDiskInfo())));
				}
				catch (Exception ex)
				{
					Logger.Error((object)string.Format(StringTable.GetString479(), num), ex);
				}
				num = checked(num + 1);
			}
		}
	}

	/// <summary>
	/// Gives each enabled source volume the options of the enabled plan volume with the same disk
	/// id and identity, or a default set; Enabled is not changed here. Both calls in this class
	/// pass true for the fallback.
	/// </summary>
	private void ApplyVolumeOptions(DiskInfoCommunication[] blockData, List<DiskSource> copyData, bool isVolumeExcludeForced = false)
	{
		List<VolumeInfoCommunication> backupVolumes = (from communication in blockData.SelectMany(diskInfo => diskInfo.Volumes)
			where communication.Enabled
			select communication).ToList();
		// The enabled volumes are collected into a list before the loop, which then assigns their
		// options.
		foreach (VolumeInfo volume in copyData.SelectMany(disk => disk.GetVolumes()).Where(volumeInfo => volumeInfo.Enabled).ToList())
		{
			VolumeInfoCommunication volumeInfoCommunication = backupVolumes.FirstOrDefault(communication => communication.DiskId == volume.DiskId && communication.Identity == volume.Identity);
			if (volumeInfoCommunication == null && isVolumeExcludeForced)
			{
				// The fallback takes a plan volume whose every mount point this volume is mounted
				// to; a plan volume with no mount points is not used here.
				volumeInfoCommunication = backupVolumes.FirstOrDefault(communication => communication.MountPoints.Any() && communication.MountPoints.All(mountPoint => volume.MoutedTo(mountPoint)));
			}
			volume.BackupOptions = ((volumeInfoCommunication == null || volumeInfoCommunication.BackupOptions == null) ? new VolumeInfoBackupOptions() : volumeInfoCommunication.BackupOptions);
			// Clears exclude rules when the plan has exclusion off, as MatchDiskInfo does.
			if (!plan.ExcludeEnabled)
			{
				volume.BackupOptions.ExcludeRules = new FileExcludeRule[0];
			}
		}
	}

	/// <summary>
	/// Visits the same MBR, enabled-volume and physical-disk history paths that GetPlanStatus
	/// uploads to, passing each to ToWebActionInfo, then runs IsTrueFull and
	/// DeleteOutdatedSystemImageUpdates.
	/// </summary>
	private void RemoveEmptyFolders(List<DiskSource> data)
	{
		Logger.Info((object)StringTable.GetString480());
		foreach (DiskSource item in data)
		{
			string text = item.GetMbrHistoryPath(HistoryPathHelper.DiskImageFolderName);
			base.ToWebActionInfo(text);
			foreach (VolumeInfo item2 in item.GetVolumes().Where(volume => volume.Enabled))
			{
				string historyPath = item.GetVolumeHistoryPath(item2, HistoryPathHelper.DiskImageFolderName);
				base.ToWebActionInfo(historyPath);
			}
			foreach (PhysycalDiscInfo item3 in item.GetPhysicalDisks())
			{
				string historyPath2 = item.GetPhysicalDiskHistoryPath(item3, HistoryPathHelper.DiskImageFolderName);
				base.ToWebActionInfo(historyPath2);
			}
		}
		IsTrueFull();
		DeleteOutdatedSystemImageUpdates();
		Logger.Info((object)StringTable.GetString481());
	}

	/// <summary>
	/// Counts retention deletes plus, for hybrid plans, the list from IsPaused (which may be null),
	/// stores the total before queueing, and queues the retention batch first. Example: 3 retention
	/// items and 2 hybrid items give a count of 5.
	/// </summary>
	protected override void OnQueueReady(DataWriter writer)
	{
		((BackupSession)BackupJob).Refresh();
		int num = 0;
		List<DeleteItem> list = BuildRetentionItems(BackupJob, ((BaseBackupPlan)plan).GetRetentionPolicy());
		num = list.Count;
		List<DeleteItem> list2 = null;
		if (Plan().IsHybrid())
		{
			list2 = base.IsPaused();
			if (list2 != null)
			{
				num = checked(num + list2.Count);
			}
		}
		Logger.Info(StringTable.GetString482(), (object)num);
		((BackupEngine)this).GetPlanStatus().FilesToDeleteCount = num;
		((BackupPlanRunner<ArchiveErrorContext>)this).QueueDeleteBatch(writer, new List<BackupOperation>(list));
		if (list2 != null)
		{
			((BackupPlanRunner<ArchiveErrorContext>)this).QueueDeleteBatch(writer, new List<BackupOperation>(list2));
		}
	}

	/// <summary>
	/// Builds retention delete items by walking the history index for this plan's storage identity;
	/// the iterator gets the cancel state, so a cancel stops collection.
	/// </summary>
	protected override List<DeleteItem> BuildRetentionItems(BackupJob2 backupJob, RetentionPolicy retentionPolicy)
	{
		string calculatedStorageIdentity = VolumeLocator.GetStorageIdentity(plan.DiskInfo);
		HistoryIndexDeleteIterator historyIndexDeleteIterator = new HistoryIndexDeleteIterator(retentionPolicy, Catalog, (BackupSession)backupJob, ((BackupEngine)this).GetInstanceMutex(), calculatedStorageIdentity, ((BasePlan)plan).ID.ToString());
		((BackupItemResult)historyIndexDeleteIterator).SetCancelable((ICancelable)cancelState);
		return ((BackupPlanRunner<ArchiveErrorContext>)this).CollectItems(historyIndexDeleteIterator);
	}

	/// <summary>
	/// Takes the system-image mutex with a zero timeout; if another run holds it, the handle is
	/// closed and PlanAlreadyRunningException is thrown before any setting changes.
	/// </summary>
	private void Initialize()
	{
		instanceMutex = MutexManager.CreateMutex(StringTable.GetString254());
		if (!MutexManager.TryAcquire(instanceMutex, 0))
		{
			instanceMutex.Close();
			instanceMutex = null;
			throw new PlanAlreadyRunningException(TorbeRo.Backup.Engine.Properties.Resources.errorAnotherSystemImageBackupPlanIsRunning, Plan().ID);
		}
		StartTimers();
		// Global settings are changed here: S3 file transfers are made asynchronous and the
		// prefetch block count comes from the plan.
		EngineConfiguration.GetInstance().GetS3Settings().AdvancedOptions.UseSynchronousTransferForFiles = false;
		BlockReader.PrefetchBlockCount = plan.PrefetchBlockCount;
		fileSettings = ((BackupPlanRunner<ArchiveErrorContext>)this).GetBackupSettings2();
		// Simple and differential file options are turned off, and compression, storage class,
		// encryption and Azure tier settings come from the plan, then the result is applied to the
		// connection.
		fileSettings.IsSimple = false;
		fileSettings.UseVSSForDifferentialUpload = false;
		fileSettings.UseDifferentialUpload = false;
		fileSettings.UseCompression = ((BaseBackupPlan)plan).UseCompression;
		fileSettings.StorageClass = ((BaseBackupPlan)plan).GetStorageClass();
		fileSettings.UseServerSideEncryption = ((BaseBackupPlan)plan).UseServerSideEncryption;
		fileSettings.SSEKMSKeyID = ((BaseBackupPlan)plan).SSEKMSKeyID;
		fileSettings.UseAzureArchive = ((BaseBackupPlan)plan).UseAzureArchive;
		fileSettings.UseAzureCool = ((BaseBackupPlan)plan).UseAzureCool;
		Connection2.SetBackupOptions(true, fileSettings);
		((BackupPlanRunner<ArchiveErrorContext>)this).ToWebActionInfo(new ArchiveErrorContext(Plan().ID, Catalog, ((BackupEngine)this).GetPlanStatus(), ((BackupEngine)this).GetErrorTracker()));
		((BackupPlanRunner<ArchiveErrorContext>)this).GetPendingBytes().SetConcurrent(false);
		((BackupPlanRunner<ArchiveErrorContext>)this).GetPendingBytes().AddStartedHandler(new EventHandler(OnNotifyEvent));
		((BackupEngine)this).ToWebActionInfo(new EventHandler(OnInterrupted));
		AddResumedHandler(new EventHandler(OnResumed));
		((CopyStatus)((BackupEngine)this).GetPlanStatus()).Save(ExecutionStatus.Preparing);
		// fileSettings must be built before these two objects are created, because both receive
		// it; the archive writer also receives the file processor.
		fileProcessor = new BackupFileProcessor(fileSettings, BackupJob, Plan().ID, (ICancelable)cancelState);
		base.ToWebActionInfo(new ArchiveWriter(fileSettings, BackupJob, (BackupFileSource)fileProcessor, Plan().ID, GetRunContext() || !plan.UseDifferentialUpload, (ICancelable)cancelState, ((BackupEngine)this).GetErrorTracker(), ((BackupEngine)this).GetPlanStatus(), null));
		((BackupHistory)base.GetPendingBytes()).AddItemProcessedHandler(new EventHandler<EventArgs<BackupOperation>>(OnItemProcessed));
		((BackupPlanRunner<ArchiveErrorContext>)this).GetPendingBytes().AddItemAddedHandler(new EventHandler<ItemEventArgs>(OnItemCompleted));
		((BackupPlanRunner<ArchiveErrorContext>)this).GetPendingBytes().AddSyntheticHandler(new EventHandler<EventArgs>(OnSyntheticStarted));
		((BackupHistory)base.GetPendingBytes()).AddProgressHandler(new EventHandler<EventArgs<ProgressParams>>(OnProgress));
	}

	/// <summary>
	/// Sets the status text of every progress line when the synthetic phase starts.
	/// </summary>
	private void OnSyntheticStarted(object sender, EventArgs e)
	{
		planStatus.ProgressLines.ForEach(line => line.StatusText = StringTable.GetString511());
	}

	/// <summary>
	/// Each completed queue item adds its file version to backupData.
	/// </summary>
	private void OnItemCompleted(object sender, ItemEventArgs e)
	{
		AddFileVersion(((BackupItemWithPath)e.GetItem()).GetFileVersion(), (BackupOperation)e.GetItem());
	}

	/// <summary>
	/// An engine interrupt stops the pending queue; OnResumed sets the status back to Preparing and
	/// resumes it.
	/// </summary>
	private void OnInterrupted(object sender, EventArgs e)
	{
		((BackupPlanRunner<ArchiveErrorContext>)this).GetPendingBytes().Stop();
	}

	private void OnResumed(object sender, EventArgs e)
	{
		((CopyStatus)((BackupEngine)this).GetPlanStatus()).Save(ExecutionStatus.Preparing);
		((BackupPlanRunner<ArchiveErrorContext>)this).GetPendingBytes().Resume();
	}

	/// <summary>
	/// Adds a version to backupData unless it is null or lies under the configuration or report
	/// folder. Compressed size is always added; original size only when known; checked sums throw
	/// on overflow.
	/// </summary>
	public void AddFileVersion(FileVersion fileVersion, BackupOperation operation)
	{
		if (fileVersion == null)
		{
			Logger.Notice((object)StringTable.GetString483());
			return;
		}
		if (fileVersion.HistoryPath.StartsWith(HistoryPathHelper.ConfigurationFolderName))
		{
			return;
		}
		if (fileVersion.HistoryPath.StartsWith(HistoryPathHelper.ReportFolderName))
		{
			return;
		}
		DiskImageFile item = new DiskImageFile
		{
			DatabaseID = fileVersion.DBId,
			DateModifiedUTC = fileVersion.ModifyDateUTC,
			HistoryPath = fileVersion.HistoryPath
		};
		backupData.Files.Add(item);
		backupData.CompressedSize = checked(backupData.CompressedSize + fileVersion.CompressedSize);
		if (fileVersion.OriginalSize.HasValue)
		{
			backupData.OriginalSize = checked(backupData.OriginalSize + fileVersion.OriginalSize.Value);
		}
	}

	private void InitBackupData()
	{
		// Creation time is UTC, unlike the local time RunBackup logs with.
		backupData.Compressed = ((BaseBackupPlan)plan).UseCompression;
		backupData.Encrypted = ((BasePlan)plan).UseEncryption;
		backupData.CreateDateUTC = DateTime.UtcNow;
	}

	/// <summary>
	/// Writes backupData to a temporary XML file and uploads it to the fixed metadata path with
	/// compression, encryption and differential upload turned off, then saves backupData to the
	/// catalog; nothing happens if the run was interrupted.
	/// </summary>
	private void UploadMetadata()
	{
		if (InterruptReason == EngineInterruptedReason.None)
		{
			((BackupPlanRunner<ArchiveErrorContext>)this).GetPendingBytes().Reset();
			string localFilePath = PathHelper.GetTempFileName();
			SerializeHelper<DiskImageBackupData>.ToXml(localFilePath, backupData);
			((IMetadataFile)new MetadataFile(localFilePath)).SetCreationDate(backupData.CreateDateUTC);
			bool useCompression = fileSettings.UseCompression;
			bool useEncryption = fileSettings.UseEncryption;
			bool useDifferentialUpload = fileSettings.UseDifferentialUpload;
			try
			{
				fileSettings.UseCompression = false;
				fileSettings.UseEncryption = false;
				fileSettings.UseDifferentialUpload = false;
				Connection2.SetBackupOptions(true, fileSettings);
				((BackupHistory)base.GetPendingBytes()).Enqueue(new FileUploadTask(localFilePath, DiskImageBackupData.GetDiskImageMetadataPath(), (ICancelable)cancelState), false);
				((BackupPlanRunner<ArchiveErrorContext>)this).GetPendingBytes().WaitAll();
				((BackupPlanRunner<ArchiveErrorContext>)this).GetPendingBytes().Complete();
			}
			finally
			{
				// The settings are restored only when one of them was on; when all three were off,
				// the values set above already match.
				if (useCompression || useEncryption || useDifferentialUpload)
				{
					fileSettings.UseCompression = useCompression;
					fileSettings.UseEncryption = useEncryption;
					fileSettings.UseDifferentialUpload = useDifferentialUpload;
					Connection2.SetBackupOptions(true, fileSettings);
				}
			}
			// A failure to delete the temporary file is only logged, so the catalog save still
			// happens.
			try
			{
				FileOps.DeleteFile(localFilePath);
			}
			catch (Exception exception)
			{
				Logger.Error((object)StringTable.GetString293(), exception);
			}
			// If the upload throws, this line is not reached, so the catalog only records metadata
			// that was uploaded.
			Catalog.SaveBackupData(backupData);
		}
	}

	protected override bool IsCloudAccount()
	{
		// Always reports a cloud account for this task.
		return true;
	}

	/// <summary>
	/// Sends the system image notification built from backupData; when the send returns false and
	/// the notification is marked for the end user, only the session id is logged; otherwise the
	/// session id goes to ToWebActionInfo.
	/// </summary>
	protected override void SendFinishedMbsNotification()
	{
		TorbeRo.Client.SG.MBS.BackupNotificationSystemImage notification = new TorbeRo.Client.SG.MBS.BackupNotificationSystemImage();
		((BackupEngine)this).ToWebActionInfo((TorbeRo.Client.SG.MBS.BackupNotificationBase)notification);
		notification.BackupType = TorbeRo.Client.SG.MBS.SystemImageBackupType.DiskImage;
		notification.Compressed = backupData.Compressed;
		notification.Encrypted = backupData.Encrypted;
		notification.CompressedSize = backupData.CompressedSize;
		// The creation date is formatted with the current culture, so its text depends on the
		// machine's locale.
		notification.CreateDateUTC = backupData.CreateDateUTC.ToString(CultureInfo.CurrentCulture);
		notification.FilesCount = backupData.Files.Count;
		notification.OriginalSize = backupData.OriginalSize;
		if (!BackupNotification2Proxy.BackupSystemImageNotification(notification, (ICancelable)cancelState) && notification.SendNotificationToEndUser)
		{
			((BackupEngine)this).LogSessionGuid(notification.SessionID);
			return;
		}
		((BackupEngine)this).ToWebActionInfo(notification.SessionID);
	}

	protected override TorbeRo.Client.SG.MBS.BackupObjectTypes GetBackupObjectType()
	{
		return TorbeRo.Client.SG.MBS.BackupObjectTypes.SystemImage;
	}

	/// <summary>
	/// Builds the email notification from backupData; a run counts as synthetic when any synthetic
	/// bytes were recorded, for example 0 gives false and 1 gives true.
	/// </summary>
	protected override void SendEmailNotification()
	{
		TorbeRo.Backup.Engine.WebService.BackupNotificationSystemImage backupNotificationSystemImage = new TorbeRo.Backup.Engine.WebService.BackupNotificationSystemImage();
		((BackupEngine)this).ToWebActionInfo((TorbeRo.Backup.Engine.WebService.BackupNotificationBase)backupNotificationSystemImage);
		backupNotificationSystemImage.BackupType = TorbeRo.Backup.Engine.WebService.SystemImageBackupType.DiskImage;
		backupNotificationSystemImage.Compressed = backupData.Compressed;
		backupNotificationSystemImage.Encrypted = backupData.Encrypted;
		backupNotificationSystemImage.CompressedSize = backupData.CompressedSize;
		backupNotificationSystemImage.CreateDateUTC = backupData.CreateDateUTC.ToString(CultureInfo.CurrentCulture);
		backupNotificationSystemImage.FilesCount = backupData.Files.Count;
		backupNotificationSystemImage.OriginalSize = backupData.OriginalSize;
		backupNotificationSystemImage.SyntheticSize = ((CopyStatus)((BackupEngine)this).GetPlanStatus()).SyntheticSize;
		backupNotificationSystemImage.Synthetic = backupNotificationSystemImage.SyntheticSize > 0;
		notification.BackupSystemImageNotification(backupNotificationSystemImage);
	}

	protected override void SendSmtpNotification()
	{
		// Adds a system image entry built from backupData to the report.
		BuildReport().AddSystemImage(backupData.CreateDateUTC.ToString(CultureInfo.CurrentCulture), TorbeRo.Backup.Engine.WebService.SystemImageBackupType.DiskImage, backupData.OriginalSize, backupData.CompressedSize, backupData.Compressed, backupData.Encrypted, backupData.Files.Count);
	}

	/// <summary>
	/// Builds the event log text: product, version, plan, connection, elapsed time, optional user
	/// and email lines, counts and size, then pre and post action results.
	/// </summary>
	protected override string GetEventLogMessage()
	{
		StringBuilder stringBuilder = new StringBuilder();
		stringBuilder.Append(StringTable.GetString324() + EngineSettings.ProductName);
		stringBuilder.Append(Environment.NewLine);
		stringBuilder.Append(StringTable.GetString325() + Assembly.GetExecutingAssembly().GetName().Version.ToString());
		stringBuilder.Append(Environment.NewLine);
		stringBuilder.Append(StringTable.GetString326() + Plan().Name);
		stringBuilder.Append(Environment.NewLine);
		stringBuilder.Append(StringTable.GetString327() + Plan().GetActualConnection().DisplayName);
		stringBuilder.Append(Environment.NewLine);
		stringBuilder.Append(Environment.NewLine);
		stringBuilder.Append(StringTable.GetString328() + TordaFenLogger.TimeSpanToString(((CopyStatus)((BackupEngine)this).GetPlanStatus()).ElapsedTime));
		stringBuilder.Append(Environment.NewLine);
		// The user name and email lines are added only when those settings are not empty.
		if (!string.IsNullOrEmpty(EngineSettings.Instance.NotificationSettings.UserName))
		{
			stringBuilder.Append(StringTable.GetString329() + EngineSettings.Instance.NotificationSettings.UserName);
			stringBuilder.Append(Environment.NewLine);
		}
		if (!string.IsNullOrEmpty(EngineSettings.Instance.NotificationSettings.Email))
		{
			stringBuilder.Append(StringTable.GetString330() + EngineSettings.Instance.NotificationSettings.Email);
			stringBuilder.Append(Environment.NewLine);
		}
		stringBuilder.Append(Environment.NewLine);
		stringBuilder.Append(StringTable.GetString333() + ((BackupEngine)this).GetPlanStatus().TotalUploadedFileCount);
		stringBuilder.Append(Environment.NewLine);
		stringBuilder.Append(StringTable.GetString334() + ((BackupEngine)this).GetPlanStatus().TotalDeletedFileCount);
		stringBuilder.Append(Environment.NewLine);
		stringBuilder.Append(Environment.NewLine);
		stringBuilder.Append(StringTable.GetString335() + ((BackupEngine)this).GetPlanStatus().TotalUploadedFileSize);
		stringBuilder.Append(Environment.NewLine);
		stringBuilder.Append(StringTable.GetString336() + Name());
		stringBuilder.Append(Environment.NewLine);
		stringBuilder.Append(Environment.NewLine);
		if (Plan().Actions != null)
		{
			bool flag = false;
			// An action is listed only when it exists, is enabled and has run; its result shows
			// one of two strings depending on Failed.
			if (Plan().Actions.Pre != null && ((BackupAction)Plan().Actions.Pre).Enabled && ((BackupAction)Plan().Actions.Pre).Executed)
			{
				stringBuilder.AppendFormat(StringTable.GetString431(), ((BackupAction)Plan().Actions.Pre).CommandLine);
				stringBuilder.Append(Environment.NewLine);
				stringBuilder.AppendFormat(StringTable.GetString432(), ((BackupAction)Plan().Actions.Pre).Failed ? StringTable.GetString434() : StringTable.GetString433());
				stringBuilder.Append(Environment.NewLine);
				flag = true;
			}
			if (Plan().Actions.Post != null && ((BackupAction)Plan().Actions.Post).Enabled && ((BackupAction)Plan().Actions.Post).Executed)
			{
				stringBuilder.AppendFormat(StringTable.GetString435(), ((BackupAction)Plan().Actions.Post).CommandLine);
				stringBuilder.Append(Environment.NewLine);
				stringBuilder.AppendFormat(StringTable.GetString436(), ((BackupAction)Plan().Actions.Post).Failed ? StringTable.GetString434() : StringTable.GetString433());
				stringBuilder.Append(Environment.NewLine);
				flag = true;
			}
			// A closing blank line is added only when at least one action was written.
			if (flag)
			{
				stringBuilder.Append(Environment.NewLine);
			}
		}
		return stringBuilder.ToString();
	}

	/// <summary>
	/// Adds the synthetic errors first, so the base step sees them when it resolves the run's
	/// errors.
	/// </summary>
	protected override void ResolveErrors()
	{
		if (revisionsMissing)
		{
			((BackupEngine)this).GetErrorCollector().AddError(IBB.SyntheticErrorByRevisionNotFound.GetInstance());
		}
		if (glacierUnsupported)
		{
			((BackupEngine)this).GetErrorCollector().AddError(IBB.SyntheticErrorByGlacier.GetInstance());
		}
		base.ResolveErrors();
	}

	/// <summary>
	/// Ignores the given remoteSource and builds a SyntheticFileSource over this task's job; the
	/// cleanup task reports the end of its search through OnCleanupCompleted.
	/// </summary>
	public override BackupHistory CreateFileTask(BaseConnection connection, string name, IBackupFileSettings settings, BackupJob2 job, BackupJob2 remoteJob, BackupFileSource source, BackupFileSource remoteSource, Guid planId, ICancelable cancelable, PlanStatus status, PlanItems items, bool firstFlag, bool secondFlag, BackupTaskContext context)
	{
		remoteSource = new SyntheticFileSource(settings, BackupJob, remoteJob, Plan().ID, (ICancelable)cancelState);
		CleanupFileTask cleanupFileTask = new CleanupFileTask(connection, name, settings, job, source, remoteSource, planId, cancelable, status, items, firstFlag, secondFlag, GetRunContext(), new string[1]
		{
			StringTable.GetString484()
		}, Plan(), context);
		cleanupFileTask.AddSearchFinishedHandler(new EventHandler<EventArgs>(OnCleanupCompleted));
		return cleanupFileTask;
	}

	/// <summary>
	/// Passes the given element numbers to the job store's RemoveElements, logging before and
	/// after.
	/// </summary>
	private void RemoveElements(List<int> elementNumbers)
	{
		Logger.Info((object)StringTable.GetString485());
		((BackupSession)BackupJob).GetStore().RemoveElements(elementNumbers);
		Logger.Info((object)StringTable.GetString486());
	}

	/// <summary>
	/// For replaced items only, records the replaced version (the previous DB id) as deleted under
	/// the new version's DB id; null versions and configuration or report paths are skipped, as in
	/// AddFileVersion.
	/// </summary>
	public override void OnFileVersionAdded(ItemEventArgs e)
	{
		FileVersion fileVersion = ((BackupItemWithPath)e.GetItem()).GetFileVersion();
		if (fileVersion == null)
		{
			Logger.Notice((object)StringTable.GetString483());
			return;
		}
		if (fileVersion.HistoryPath.StartsWith(HistoryPathHelper.ConfigurationFolderName))
		{
			return;
		}
		if (fileVersion.HistoryPath.StartsWith(HistoryPathHelper.ReportFolderName))
		{
			return;
		}
		ReplacedFileItem replacedItem = e.GetItem() as ReplacedFileItem;
		if (replacedItem == null)
		{
			return;
		}
		CollectDeletedVersion(replacedItem.GetPreviousDbId(), ((BackupItemWithPath)replacedItem).GetFileVersion().DBId);
	}

	/// <summary>
	/// Loads the rows for versionId, removes those whose creation date also appears among the rows
	/// for dbId, and adds the rest as deleted. Example: rows dated A and B against a dbId row dated
	/// B leave only A.
	/// </summary>
	private void CollectDeletedVersions(int versionId, int dbId)
	{
		List<Dictionary<string, object>> list = ((LogContext)((BackupSession)BackupJob).GetStore()).GetVersionRows(versionId);
		// No rows for the version means nothing is recorded, only a notice.
		if (list == null || list.Count == 0)
		{
			Logger.Notice(StringTable.GetString487(), new object[0]);
			return;
		}
		foreach (Dictionary<string, object> item in ((LogContext)((BackupSession)BackupJob).GetStore()).GetVersionRows(dbId))
		{
			DateTime deletedVersionIdentity = DbValue.ToDateTime(item[StringTable.GetString488()], DateTime.MinValue);
			foreach (Dictionary<string, object> item2 in list.Where(row => DbValue.ToDateTime(row[StringTable.GetString488()], DateTime.MinValue) == deletedVersionIdentity).ToList())
			{
				list.Remove(item2);
			}
		}
		foreach (Dictionary<string, object> item3 in list)
		{
			AddDeletedVersion(item3, dbId);
		}
	}

	/// <summary>
	/// Adds one deleted-version row under syncLock; a missing or empty row is only noted.
	/// </summary>
	private void CollectDeletedVersion(int versionId, int dbId)
	{
		lock (syncLock)
		{
			Dictionary<string, object> dictionary = ((LogContext)((BackupSession)BackupJob).GetStore()).GetVersionRow(versionId);
			if (dictionary == null || dictionary.Count == 0)
			{
				Logger.Notice(StringTable.GetString487(), new object[0]);
				return;
			}
			AddDeletedVersion(dictionary, dbId);
		}
	}

	/// <summary>
	/// Uses the row's creation date as the key: the first row for a date builds the record (sizes,
	/// flags, plan id, folder name, map file), and later rows reuse it. Each call adds one file
	/// entry holding only the DB id.
	/// </summary>
	private void AddDeletedVersion(Dictionary<string, object> row, int dbId)
	{
		DateTime dateTime = DbValue.ToDateTime(row[StringTable.GetString488()], DateTime.MinValue);
		SmartImageBackupData smartImageBackupData = null;
		if (deletedBackups.ContainsKey(dateTime))
		{
			smartImageBackupData = deletedBackups[dateTime];
		}
		else
		{
			smartImageBackupData = new SmartImageBackupData();
			smartImageBackupData.OriginalSize = Convert.ToInt64(row[StringTable.GetString489()]);
			smartImageBackupData.CompressedSize = Convert.ToInt64(row[StringTable.GetString490()]);
			smartImageBackupData.CreateDateUTC = DbValue.ToDateTime(row[StringTable.GetString488()], DateTime.MinValue);
			smartImageBackupData.Compressed = Convert.ToBoolean(row[StringTable.GetString491()]);
			smartImageBackupData.Encrypted = Convert.ToBoolean(row[StringTable.GetString492()]);
			smartImageBackupData.PlanId = Convert.ToString(row[StringTable.GetString493()]);
			// The folder name is copied only when the stored value is not empty.
			if (!string.IsNullOrEmpty(row[StringTable.GetString494()].ToString()))
			{
				smartImageBackupData.BackupFolderName = row[StringTable.GetString494()].ToString();
			}
			smartImageBackupData.ParseMapFile(row[StringTable.GetString495()].ToString());
			deletedBackups.Add(dateTime, smartImageBackupData);
		}
		DiskImageFile diskImageFile = new DiskImageFile();
		diskImageFile.DatabaseID = dbId;
		smartImageBackupData.Files.Add(diskImageFile);
	}

	/// <summary>
	/// Does nothing once cancelled. When the base GetPlanStatus returns true, keeps the versions
	/// the store still reports as part of the last backup, collects the rest as deleted backups,
	/// and writes each one back to the store.
	/// </summary>
	public override void DeleteExpiredFiles(List<BlockSetItem> deletedVersions)
	{
		if (cancelState != null && ((CancelState)cancelState).Cancelled)
		{
			return;
		}
		bool flag = base.GetPlanStatus();
		Logger.Info((object)string.Format(StringTable.GetString496(), flag));
		if (flag)
		{
			Logger.Info((object)string.Format(StringTable.GetString497(), deletedVersions.Count));
			List<int> list2 = deletedVersions.Select(item => item.GetSetId()).ToList();
			while (list2.Any())
			{
				// Ids are checked in batches of 500; for example, 1200 ids make batches of 500,
				// 500 and 200.
				List<int> elementNumbers = list2.Take(500).ToList();
				foreach (int blockSetId in ((BackupSession)BackupJob).GetStore().FilterLastBackupElements(elementNumbers))
				{
					// For each id the store returns, only the first level-1 version with that set
					// id is kept out of deletion; the break stops after one match.
					foreach (BlockSetItem item in deletedVersions.Where(version => version.GetSetId() == blockSetId && version.GetLevel() == 1).ToList())
					{
						deletedVersions.Remove(item);
						break;
					}
				}
				list2 = list2.Skip(500).ToList();
			}
			Logger.Info((object)string.Format(StringTable.GetString498(), deletedVersions.Count));
			Logger.Info((object)StringTable.GetString499());
			foreach (BlockSetItem deletedVersion in deletedVersions)
			{
				CollectDeletedVersions(deletedVersion.GetVersionId(), deletedVersion.GetSetId());
			}
			Logger.Info((object)StringTable.GetString500());
			Logger.Info((object)string.Format(StringTable.GetString501(), deletedBackups.Count));
			// Each deleted backup is written back once, together with its map file.
			foreach (SmartImageBackupData value in deletedBackups.Values)
			{
				((BackupSession)BackupJob).GetStore().WriteBackupData(value, value.GetMapFile());
			}
			Logger.Info((object)StringTable.GetString502());
		}
		Logger.Info((object)StringTable.GetString503());
	}

	/// <summary>
	/// With the check enabled, outdated backups are deleted only when the store lacks at least one
	/// disk's image path; with it disabled, they are always deleted. Any failure is only logged.
	/// </summary>
	protected void ValidateFolders(List<DiskSource> syncForDisks, bool excludeIfVolumeNotFound)
	{
		try
		{
			bool flag = false;
			if (excludeIfVolumeNotFound)
			{
				List<string> list = new List<string>();
				foreach (DiskSource syncForDisk in syncForDisks)
				{
					string text = string.Format(StringTable.GetString504(), HistoryPathHelper.DiskImageFolderName, syncForDisk.GetDiskId());
					// Duplicate disk ids produce the path once.
					if (list.IndexOf(text) == -1)
					{
						list.Add(text);
					}
				}
				flag = ((BackupSession)BackupJob).GetStore().HasAllPaths(list);
			}
			if (!flag)
			{
				DeleteOutdatedBackups();
			}
		}
		catch (Exception ex)
		{
			Logger.Error(StringTable.GetString505(), (object)ex);
		}
	}

	/// <summary>
	/// A failing store query counts as a merged chain, so ValidateFolders still checks the paths
	/// before deleting.
	/// </summary>
	private bool IsMergedChain()
	{
		bool result = false;
		try
		{
			result = ((BackupSession)BackupJob).GetStore().IsMergedChain();
		}
		catch (Exception ex)
		{
			Logger.Error(StringTable.GetString506(), (object)ex);
			result = true;
		}
		return result;
	}

	/// <summary>
	/// An error from the base takes precedence; otherwise the mode comes from backupData: Unknown
	/// when it is null, NewFull when IsFull is set, and Incremental otherwise.
	/// </summary>
	public override ArchiveKind GetRunMode()
	{
		if (base.GetRunMode() == ArchiveKind.Error)
		{
			return ArchiveKind.Error;
		}
		if (backupData == null)
		{
			return ArchiveKind.Unknown;
		}
		if (backupData.IsFull)
		{
			return ArchiveKind.NewFull;
		}
		return ArchiveKind.Incremental;
	}

	/// <summary>
	/// Each upload stage change sends a fixed status string through ToWebActionInfo.
	/// </summary>
	private void OnStageChanged(object sender, EventArgs e)
	{
		((BackupEngine)this).ToWebActionInfo(StringTable.GetString507());
	}

	/// <summary>
	/// Example: 100 synthetic bytes and 50 non-synthetic bytes give a synthetic processed size of
	/// 100 and a processed size of 150.
	/// </summary>
	private void UpdateProcessedSize(ProgressLine3 progressLine)
	{
		progressLine.SyntheticProcessedSize = ((CopyStatus)((BackupEngine)this).GetPlanStatus()).SyntheticSize;
		progressLine.ProcessedSize = checked(((CopyStatus)((BackupEngine)this).GetPlanStatus()).SyntheticSize + ((CopyStatus)((BackupEngine)this).GetPlanStatus()).NonSyntheticSize);
	}

	/// <summary>
	/// Shows exclusion progress in the status description and adds an NTFS error each time the
	/// stream builder reports filesystem errors.
	/// </summary>
	private void OnNtfsProgress(object sender, SparseNtfsStreamBuilderProgress progress)
	{
		if (progress.ExcludeState != null)
		{
			Logger.Info(StringTable.GetString508(), (object)progress.ExcludeState.CurrentDeletedFolder);
			((CopyStatus)((BackupEngine)this).GetPlanStatus()).Description = string.Format(StringTable.GetString509(), progress.ExcludeState.CurrentDeletedFolder, progress.ExcludeState.FilesDeleted);
		}
		if (progress.HaveNtfsFilesystemErrors)
		{
			((BackupEngine)this).GetErrorCollector().AddError(IBB.NtfsFilesystemError.GetInstance());
		}
	}

	/// <summary>
	/// When the queue starts, a fixed status string is sent through ToWebActionInfo.
	/// </summary>
	private void OnNotifyEvent(object sender, EventArgs e)
	{
		((BackupEngine)this).ToWebActionInfo(StringTable.GetString510());
	}

	/// <summary>
	/// Runs SetItemPath again for each operation the queue reports as processed.
	/// </summary>
	private void OnItemProcessed(object sender, EventArgs<BackupOperation> e)
	{
		SetItemPath(e.Params, false);
	}

	/// <summary>
	/// Progress reports also add their file version to backupData, with no operation attached.
	/// </summary>
	private void OnProgress(object sender, EventArgs<ProgressParams> e)
	{
		AddFileVersion(e.Params.GetFileVersion(), null);
	}

	/// <summary>
	/// When the cleanup search finishes, the status is marked and the queue is drained and
	/// completed.
	/// </summary>
	private void OnCleanupCompleted(object sender, EventArgs e)
	{
		((BackupEngine)this).GetPlanStatus().SearchFinished = true;
		((BackupPlanRunner<ArchiveErrorContext>)this).GetPendingBytes().WaitAll();
		Logger.Info((object)StringTable.GetString69());
		((BackupPlanRunner<ArchiveErrorContext>)this).GetPendingBytes().Complete();
	}
}
