/*
 * Runs a disk-image restore from start to finish. RunBackup checks the revision and the sector
 * sizes on each disk, then builds a prepare strategy: an archive strategy or a revision strategy.
 * It opens a session and attaches per-volume streams and a boot-sector stream to every restore
 * disk, and for GPT disks it can rebuild the layout as MBR from a converted image. It then passes
 * each disk to the subclass's PrepareRestoreDisk and runs the Restorer. The backupData field is
 * filled from the session tuple and later feeds the notification and report methods, which fall
 * back to a default instance when it was never set. Subclasses hook in through OnRestoreStarting,
 * FinishRun, SaveRunSummary, GetCacheType and WaitForPrepareCompletion.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using App.Strings;
using TorbeRo.Backup.BackupService;
using TorbeRo.Backup.DiskImage.blocklevel;
using TorbeRo.Backup.DiskImage.data;
using TorbeRo.Backup.Engine.BackupBrowser.ProgressLines;
using TorbeRo.Backup.Engine.Cloud.Connection;
using TorbeRo.Backup.Engine.DiskImage;
using TorbeRo.Backup.Engine.Exceptions;
using TorbeRo.Backup.Engine.Plan;
using TorbeRo.Backup.Engine.Plan.VM;
using TorbeRo.Backup.Engine.PlanHistory;
using TorbeRo.Backup.Engine.Properties;
using TorbeRo.Backup.Engine.Status;
using TorbeRo.Backup.Engine.Status.Error;
using TorbeRo.Backup.Engine.Status.Error.Restore;
using TorbeRo.Backup.Engine.WebService.MBS;
using TorbeRo.Base.StreamImpl;
using TorbeRo.Client.Cache;
using TorbeRo.Client.Exceptions;
using DiscUtils;
using DiscUtils.Partitions;

/// <summary>
/// Concrete restore targets supply PrepareRestoreDisk. Everything else, from validation and stream
/// setup to status saving and notifications, is shared here.
/// </summary>
internal abstract class DiskImageRestoreOperation : DiskImageRestoreBase
{
	/// <summary>
	/// This is the same plan object given to the base constructor, kept with its
	/// RestoreDiskImagePlan type so the disk configuration, archive flag and restore tiers can be
	/// read without casting.
	/// </summary>
	protected RestoreDiskImagePlan DiskImagePlan;

	/// <summary>
	/// Set from the second item of GetRestoreBudget's tuple inside RunBackup. It stays null if the
	/// run fails before that point, so each notification method substitutes a new
	/// DiskImageBackupData.
	/// </summary>
	private DiskImageBackupData backupData;

	/// <summary>
	/// Holds the image path from DiskImageLocator during ConvertToMbr. Each converted GPT disk
	/// overwrites it.
	/// </summary>
	private string convertedImagePath;

	protected DiskImageRestoreOperation(RestoreDiskImagePlan plan)
		: base(plan)
	{
		DiskImagePlan = plan;
	}

	/// <summary>
	/// Called once per disk after its volume streams, BootsectorStream and any MBR conversion are
	/// in place, and before Restorer.Run. Implementations therefore see the final RestoreVolumes
	/// and Capacity.
	/// </summary>
	protected abstract void PrepareRestoreDisk(RestoreDisk data);

	/// <summary>
	/// Runs after the Restorer has its destination and shadow-copy setting and the decryption
	/// password is applied, but before the disk configuration is validated.
	/// </summary>
	protected virtual void OnRestoreStarting()
	{
	}

	/// <summary>
	/// Called early in RunBackup, right after plan activation and before the timers start.
	/// </summary>
	protected virtual void FinishRun()
	{
	}

	/// <summary>
	/// Reached only when the run was not cancelled, the Restorer has no data handlers and no errors
	/// were recorded.
	/// </summary>
	protected virtual void SaveRunSummary()
	{
	}

	/// <summary>
	/// The || short-circuits, so the base check is consulted only when LicenseStatusChecker
	/// refuses.
	/// </summary>
	protected override bool CheckLicense()
	{
		return LicenseStatusChecker.IsAllowed() || base.CheckLicense();
	}

	protected override bool UseDedup()
	{
		return true;
	}

	/// <summary>
	/// Applied to every restore disk's CacheControl before any stream opens. In OpenVolumeStreams,
	/// a Ram cache forces SparseStream access.
	/// </summary>
	protected virtual CacheType GetCacheType()
	{
		return CacheType.PerfomanceStrict;
	}

	/// <summary>
	/// The order of steps matters. Progress lines and plan activation come first. The optional
	/// driver install can end the run before any status is saved. The Restorer is configured before
	/// OnRestoreStarting. Anything thrown inside the outer try still releases the disks and cancel
	/// handlers, but skips the final status save.
	/// </summary>
	protected override void RunBackup()
	{
		// Non-archive restores need a specific revision. Archive restores locate their data
		// through DiskImagePlan.RestorePoint instead.
		if (!DiskImagePlan.IsArchive && SelectedRevision == null)
		{
			throw new InvalidPointInTimeException();
		}
		planStatus.ProgressLines.Update<CopyProgressLine>(ProgressLineIds.CopyLine, FinishCopyLine);
		planStatus.ProgressLines.Add(new DriverProgressLine(ProgressLineKeys.Driver));
		DiskImagePlan.Activate();
		FinishRun();
		StartTimers();
		GetPlanStatus();
		// Only test plans install the driver. If that install reports cancellation, the method
		// returns without saving Preparing or touching the Restorer.
		if (DiskImagePlan is RestoreTestPlan)
		{
			InstallEldosDriver(out var cancelled);
			if (cancelled)
			{
				return;
			}
		}
		((CopyStatus)((BackupEngine)this).GetPlanStatus()).Save(ExecutionStatus.Preparing);
		Restorer.SetDestination(DiskImagePlan.Destination);
		EngineConfiguration.GetInstance().GetOptions().AdvancedOptions.DecryptionPassword = RestorePlan.EncryptionPassword;
		Restorer.SetCreateVolumeShadowCopy(true);
		OnRestoreStarting();
		// An empty disk configuration is fatal before any strategy or connection is built.
		if (!DiskImagePlan.RestoreDiskConfiguration.Any())
		{
			throw new DiskImageFatalException(StringTable.GetString525());
		}
		foreach (RestoreDisk item in DiskImagePlan.RestoreDiskConfiguration)
		{
			item.CacheControl.SetCacheType(GetCacheType());
			// Each volume's sector size comes from the volume itself, or from the source disk
			// geometry when the volume reports 0. For example, volumes of 512 and 4096 bytes give
			// two distinct values, so the disk is rejected.
			if (item.RestoreVolumes.Select((RestoreDisk.RestoreVolume g) => (g.SourceVolume.BytesPerSector == 0) ? g.SourceDisk.Geometry.BytesPerSector : g.SourceVolume.BytesPerSector).Distinct().Count() > 1)
			{
				throw new DiskImageFatalException(StringTable.GetString526());
			}
		}
		try
		{
			IProgressSource strategy;
			// Archive restores locate data through the restore point session; other restores use
			// the selected revision.
			if (DiskImagePlan.IsArchive)
			{
				ArchiveRestoreSession alert = GetRestorePointData<ArchiveRestoreSession>(DiskImagePlan.RestorePoint);
				strategy = new RestorePrepareStrategy(DiskImagePlan, Connection(), Restorer, GetHandlers(), alert, cancelState);
				// Applies only to test plans with ProceedIfColdFilesExists false. When the
				// strategy's Plan() returns true, the run aborts with the restore point date, plan
				// ID, VM CPU and memory, and the check time in whole minutes. The checked cast
				// throws OverflowException if the minutes exceed the int range.
				if (Plan() is RestoreTestPlan { ProceedIfColdFilesExists: false } restoreTestPlan && ((RestorePrepareStrategy)strategy).Plan())
				{
					throw new CannotExecuteRvForColdStorageException
					{
						RestorePointDate = ((ArchiveContext)alert).GetUtcDate(),
						PlanId = restoreTestPlan.ID,
						NumCpu = restoreTestPlan.TestVmSettings.NumCpu,
						Memory = restoreTestPlan.TestVmSettings.MemoryInMb,
						CheckTime = checked((int)restoreTestPlan.CheckTime.TotalMinutes)
					};
				}
			}
			else
			{
				strategy = new DiskImageRestoreStrategy(DiskImagePlan, Connection(), Restorer, GetHandlers(), SelectedRevision, cancelState);
			}
			bool coldStorageLineShown = false;
			// This is the default line text. Azure and S3 connections replace it with a formatted
			// text naming the tier title and the plan's rehydrate priority or Glacier restore
			// tier.
			string coldStorageLineText = StringTable.GetString44();
			if (DiskImagePlan.GetActualConnection() is AzureConnection)
			{
				coldStorageLineText = string.Format(StringTable.GetString527(), RehydrateTierNames.GetTitle(), RehydrateTierNames.GetName(DiskImagePlan.RehydratePriority));
			}
			if (DiskImagePlan.GetActualConnection() is S3Connection)
			{
				coldStorageLineText = string.Format(StringTable.GetString527(), GlacierTierNames.GetTitle(), GlacierTierNames.GetName(DiskImagePlan.GlacierRestoreTier));
			}
			strategy.AddProgressListener(delegate
			{
			});
			// The cold-storage line is added on the first report with a positive
			// ColdStorageFileCount, and the flag stops it being added twice. Later reports update
			// the count, and a Done state marks the line finished at 100%.
			strategy.AddProgressListener(delegate(object s, RestorePrepareStrategyProgress e)
			{
				if (e.ColdStorageFileCount > 0)
				{
					if (!coldStorageLineShown)
					{
						planStatus.ProgressLines.Add(new ColdStorageProgressLine(coldStorageLineText, ProgressLineKeys.ColdStorage));
						coldStorageLineShown = true;
					}
					planStatus.ProgressLines.Update<ColdStorageProgressLine>(ProgressLineIds.ColdStorageLine, delegate(ColdStorageProgressLine l)
					{
						l.ColdStorageFileCount = e.ColdStorageFileCount;
						if (e.State == RestorePrepareStrategyProgressStateEnum.Done)
						{
							((IProgressLine)l).SetStatus(ProgressLineStatus.Finished);
							((IProgressLine)l).SetProgress(100);
							((IProgressLine)l).LineType = ProgressLineType.Determinate;
						}
					});
				}
			});
			// The session opens the volume and boot-sector streams below; the backup data is kept
			// for the notifications.
			Tuple<DiskImageSession, DiskImageBackupData> tuple = GetRestoreBudget();
			DiskImageSession stream = tuple.Item1;
			backupData = tuple.Item2;
			// Only the revision strategy is planned against the session here.
			if (!Plan().IsArchive)
			{
				((DiskImageRestoreStrategy)strategy).Plan(stream);
			}
			// A cold-storage line that never received a Done report is closed as FinishWithError,
			// so it does not remain in progress.
			if (coldStorageLineShown)
			{
				planStatus.ProgressLines.Update<ColdStorageProgressLine>(ProgressLineIds.ColdStorageLine, delegate(ColdStorageProgressLine l)
				{
					if (((IProgressLine)l).GetStatus() != ProgressLineStatus.Finished)
					{
						((IProgressLine)l).SetStatus(ProgressLineStatus.FinishWithError);
						((IProgressLine)l).SetProgress(100);
						((IProgressLine)l).LineType = ProgressLineType.Determinate;
					}
				});
			}
			foreach (RestoreDisk item2 in DiskImagePlan.RestoreDiskConfiguration)
			{
				// Capacity is trimmed down to a whole number of source sectors. For example,
				// 1,000,000 bytes with 512-byte sectors leaves a remainder of 64, so the capacity
				// becomes 999,936. A zero sector size in the geometry throws DivideByZeroException
				// here.
				long num2 = item2.Capacity % item2.SourceDisk.Geometry.BytesPerSector;
				if (num2 != 0L)
				{
					item2.Capacity = checked(item2.Capacity - num2);
					Logger.Info(StringTable.GetString528(), item2.Capacity);
				}
				if (item2.RestoreVolumes.Select((RestoreDisk.RestoreVolume g) => (g.SourceVolume.BytesPerSector == 0) ? g.SourceDisk.Geometry.BytesPerSector : g.SourceVolume.BytesPerSector).Distinct().Count() > 1)
				{
					throw new DiskImageFatalException(StringTable.GetString526());
				}
				// Streams open before BootsectorStream is set. For GPT disks, ConvertToMbr later
				// replaces both.
				OpenVolumeStreams(item2, stream);
				Logger.Debug(StringTable.GetString529(), new object[0]);
				item2.BootsectorStream = stream.CreateInstanceForDisk(item2.SourceDisk);
			}
			strategy.ClearProgressListeners(delegate
			{
			});
			try
			{
				foreach (RestoreDisk item3 in DiskImagePlan.RestoreDiskConfiguration)
				{
					// Only GPT disks convert, and only when the plan asks. Conversion comes before
					// PrepareRestoreDisk, so the subclass sees the MBR layout.
					if (item3.SourceDisk.PartitionTableType == PartitionTableType.GPT && DiskImagePlan.ConvertToMBR)
					{
						Logger.Debug(StringTable.GetString530(), new object[0]);
						ConvertToMbr(item3);
					}
					((CopyStatus)((BackupEngine)this).GetPlanStatus()).Description = Resources.strPreparingTheSourceImageForRestore;
					((CopyStatus)((BackupEngine)this).GetPlanStatus()).SaveAlways(false);
					PrepareRestoreDisk(item3);
				}
				((CopyStatus)((BackupEngine)this).GetPlanStatus()).Description = StringTable.GetString44();
				((CopyStatus)((BackupEngine)this).GetPlanStatus()).SaveAlways(ExecutionStatus.Completing);
				planStatus.ProgressLines.Update<DriverProgressLine>(ProgressLineIds.DriverLine, delegate(DriverProgressLine l)
				{
					((IProgressLine)l).SetProgress(100);
					((IProgressLine)l).LineType = ProgressLineType.Determinate;
					((IProgressLine)l).SetStatus(ProgressLineStatus.Finished);
				});
				// The Restorer runs only after every disk is prepared. Corrupted data is recorded
				// as a run error rather than thrown, so the run ends as Complete_with_errors.
				WaitForPrepareCompletion();
				if (CorruptionChecker.HasCorruptedData())
				{
					GetErrorCreator().CreateError(new RestoreFromCorruptedException(), Plan());
				}
			}
			catch (Exception ex)
			{
				// The error is logged and rethrown unchanged; the inner finally still clears the
				// status description.
				Logger.Error(ex.Message);
				throw;
			}
			finally
			{
				((CopyStatus)((BackupEngine)this).GetPlanStatus()).Description = string.Empty;
				((CopyStatus)((BackupEngine)this).GetPlanStatus()).SaveAlways(false);
			}
		}
		finally
		{
			// Runs whether or not preparation succeeded, so disk resources and cancel handlers are
			// released on failure as well.
			RestoreDiskReleaser.Release(DiskImagePlan.RestoreDiskConfiguration);
			base.CancelHandlers((ICancelable)cancelState);
		}
		// A cancelled run returns here without saving a final status.
		if (cancelState != null && ((CancelState)cancelState).Cancelled)
		{
			return;
		}
		// Any data handler or recorded error, including the corruption error, marks the run
		// Complete_with_errors and skips SaveRunSummary.
		if (Restorer.GetDataHandlers().Any() || GetErrorCreator().GetErrors().Any())
		{
			((CopyStatus)((BackupEngine)this).GetPlanStatus()).Save(ExecutionStatus.Complete_with_errors);
			return;
		}
		SaveRunSummary();
		((CopyStatus)((BackupEngine)this).GetPlanStatus()).Save(Restorer.GetDataHandlers().Any() ? ExecutionStatus.Complete_with_errors : (!IsInterrupted() ? ExecutionStatus.OK : ExecutionStatus.Interrupted));
	}

	/// <summary>
	/// Rebuilds the disk's layout from the converted image at the DiskImageLocator path. The
	/// image's volumes are opened by their MBRPartitionIndex, then the original Microsoft recovery
	/// volume (if any) and the Windows basic data volume are appended, in that order. A disk
	/// without a basic data volume is fatal.
	/// </summary>
	private void ConvertToMbr(RestoreDisk disk)
	{
		Logger.Info((object)StringTable.GetString531());
		convertedImagePath = new DiskImageLocator().GetImagePath();
		Logger.Info((object)StringTable.GetString532());
		DiskInfoCommunication sourceDiskInfo = VolumeInfoReader.Create(VirtualDisk.OpenDisk(convertedImagePath, FileAccess.Read)).ReadDiskInfo();
		Logger.Info((object)StringTable.GetString533());
		// This second instance stays open because the partition streams and BootsectorStream below
		// read from it.
		VirtualDisk virtualDisk = VirtualDisk.OpenDisk(convertedImagePath, FileAccess.Read);
		List<RestoreDisk.RestoreVolume> volumes = sourceDiskInfo.Volumes.Select(delegate(VolumeInfoCommunication volumeInfo)
		{
			Logger.Info((object)(StringTable.GetString545() + volumeInfo.ToString()));
			RestoreDisk.RestoreVolume restoreVolume = RestoreDisk.RestoreVolume.FromVolumeInfo(new DiskInfoCommunication[] { sourceDiskInfo }, volumeInfo);
			restoreVolume.Stream = virtualDisk.Partitions[volumeInfo.MBRPartitionIndex].Open();
			return restoreVolume;
		}).ToList();
		Logger.Info((object)StringTable.GetString534());
		// FirstOrDefault takes only the first volume of each partition type; any further matches
		// are dropped from the new volume list.
		RestoreDisk.RestoreVolume recoveryVolume = disk.RestoreVolumes.FirstOrDefault((RestoreDisk.RestoreVolume v) => v.SourceVolume.Type == GuidPartitionTypes.MicrosoftRecovery);
		RestoreDisk.RestoreVolume basicDataVolume = disk.RestoreVolumes.FirstOrDefault((RestoreDisk.RestoreVolume v) => v.SourceVolume.Type == GuidPartitionTypes.WindowsBasicData);
		if (basicDataVolume == null)
		{
			throw new DiskImageFatalException(StringTable.GetString535());
		}
		if (recoveryVolume != null)
		{
			Logger.Info((object)(StringTable.GetString536() + recoveryVolume.SourceVolume.ToString()));
			volumes.Add(recoveryVolume);
		}
		Logger.Info((object)(StringTable.GetString537() + basicDataVolume.SourceVolume.ToString()));
		volumes.Add(basicDataVolume);
		disk.RestoreVolumes = volumes;
		disk.SourceDisk = sourceDiskInfo;
		Logger.Info((object)StringTable.GetString538());
		// With Ownership.None, disposing the sparse stream leaves virtualDisk.Content open. The
		// extents cover only partition-table metadata, not volume data.
		disk.BootsectorStream = SparseStream.FromStream(virtualDisk.Content, Ownership.None, virtualDisk.Partitions.GetMetadataDiskExtents());
		Logger.Info((object)StringTable.GetString539());
		// The capacity trimming in RunBackup ran before conversion, so it never applies to this
		// zeroed value.
		disk.Capacity = 0L;
		Logger.Info((object)StringTable.GetString540());
	}

	/// <summary>
	/// Only the first PreparingRequiredException reported during Restorer.Run is captured and
	/// rethrown after Run returns. Other exception types passing through the handler are not thrown
	/// from here.
	/// </summary>
	protected virtual void WaitForPrepareCompletion()
	{
		Exception capturedError = null;
		Restorer.AddErrorHandler(delegate(object sender, RestorePrepareEventArgs e)
		{
			if (e.GetException() is PreparingRequiredException && capturedError == null)
			{
				capturedError = e.GetException();
			}
		});
		Restorer.Run();
		if (capturedError != null)
		{
			throw capturedError;
		}
	}

	/// <summary>
	/// The bootsectorStream parameter is the session, which creates a stream for each volume.
	/// Volumes that need resizing or exclusion, or any volume on a RAM-cached disk, use
	/// SparseStream; the rest use NtfsDdStream. The key is the volume file name under the
	/// disk-image history folder.
	/// </summary>
	private void OpenVolumeStreams(RestoreDisk data, DiskImageSession bootsectorStream)
	{
		foreach (RestoreDisk.RestoreVolume restoreVolume in data.RestoreVolumes)
		{
			AccessMode accessMode = ((restoreVolume.IsNeedResizeOrExclude || data.CacheControl.GetCacheType() == CacheType.Ram) ? AccessMode.SparseStream : AccessMode.NtfsDdStream);
			string key = restoreVolume.SourceDisk.GetVolumeFileName(restoreVolume.SourceVolume, HistoryPathHelper.DiskImageFolderName);
			restoreVolume.Stream = bootsectorStream.CreateInstanceForVolume(key, restoreVolume.SourceVolume, accessMode, data.CacheControl);
		}
	}

	public void ToWebActionInfo(string mode)
	{
		PlanStatus status = ((BackupEngine)this).GetPlanStatus();
		// Locking the status object keeps the description write and save from interleaving with
		// other code holding the same lock.
		lock (status)
		{
			((CopyStatus)status).Description = mode;
			((CopyStatus)status).SaveAlways(false);
		}
	}

	/// <summary>
	/// Only UnknownFileSizeException on an Azure connection is remapped: archive plans get the
	/// archive restore-point error, and other plans get IbbFileNotFoundError. Every other case goes
	/// to the base.
	/// </summary>
	protected override BaseError CreateRunError(Exception e)
	{
		if (e is UnknownFileSizeException && Connection() is AzureConnection)
		{
			if (Plan().IsArchive)
			{
				return CannotExecuteRestoreFromArchiveRPError.GetInstance();
			}
			return IbbFileNotFoundError.GetInstance();
		}
		return base.CreateRunError(e);
	}

	protected override bool IsCloudAccount()
	{
		return true;
	}

	/// <summary>
	/// For archive plans, the compressed size comes from BytesSent rather than backupData. If the
	/// notification call returns false while SendNotificationToEndUser is set, the session GUID is
	/// logged; otherwise the session ID is recorded as web action info.
	/// </summary>
	protected override void SendFinishedMbsNotification()
	{
		TorbeRo.Client.SG.MBS.BackupNotificationSystemImage backupNotificationSystemImage = new TorbeRo.Client.SG.MBS.BackupNotificationSystemImage();
		((BackupEngine)this).ToWebActionInfo(backupNotificationSystemImage);
		backupData = backupData ?? new DiskImageBackupData();
		backupNotificationSystemImage.BackupType = TorbeRo.Client.SG.MBS.SystemImageBackupType.Source;
		if (backupData != null)
		{
			backupNotificationSystemImage.Compressed = backupData.Compressed;
			backupNotificationSystemImage.Encrypted = backupData.Encrypted;
			backupNotificationSystemImage.CompressedSize = (DiskImagePlan.IsArchive ? ((CopyStatus)((BackupEngine)this).GetPlanStatus()).BytesSent : backupData.CompressedSize);
			backupNotificationSystemImage.CreateDateUTC = backupData.CreateDateUTC.ToString(CultureInfo.CurrentCulture);
		}
		backupNotificationSystemImage.FilesCount = ((BackupEngine)this).GetPlanStatus().TotalUploadedFileCount;
		backupNotificationSystemImage.OriginalSize = ((CopyStatus)((BackupEngine)this).GetPlanStatus()).DataSize;
		if (!BackupNotification2Proxy.BackupSystemImageNotification(backupNotificationSystemImage, (ICancelable)cancelState) && backupNotificationSystemImage.SendNotificationToEndUser)
		{
			((BackupEngine)this).LogSessionGuid(backupNotificationSystemImage.SessionID);
		}
		else
		{
			((BackupEngine)this).ToWebActionInfo(backupNotificationSystemImage.SessionID);
		}
	}

	protected override TorbeRo.Client.SG.MBS.BackupObjectTypes GetBackupObjectType()
	{
		return TorbeRo.Client.SG.MBS.BackupObjectTypes.Image;
	}

	/// <summary>
	/// Uses the same fields and archive rule as the MBS notification, sent through the web-service
	/// notification type.
	/// </summary>
	protected override void SendEmailNotification()
	{
		TorbeRo.Backup.Engine.WebService.BackupNotificationSystemImage backupNotificationSystemImage = new TorbeRo.Backup.Engine.WebService.BackupNotificationSystemImage();
		((BackupEngine)this).ToWebActionInfo(backupNotificationSystemImage);
		backupData = backupData ?? new DiskImageBackupData();
		backupNotificationSystemImage.BackupType = TorbeRo.Backup.Engine.WebService.SystemImageBackupType.Source;
		backupNotificationSystemImage.Compressed = backupData.Compressed;
		backupNotificationSystemImage.Encrypted = backupData.Encrypted;
		backupNotificationSystemImage.CompressedSize = (DiskImagePlan.IsArchive ? ((CopyStatus)((BackupEngine)this).GetPlanStatus()).BytesSent : backupData.CompressedSize);
		backupNotificationSystemImage.CreateDateUTC = backupData.CreateDateUTC.ToString(CultureInfo.CurrentCulture);
		backupNotificationSystemImage.FilesCount = ((BackupEngine)this).GetPlanStatus().TotalUploadedFileCount;
		backupNotificationSystemImage.OriginalSize = ((CopyStatus)((BackupEngine)this).GetPlanStatus()).DataSize;
		notification.BackupSystemImageNotification(backupNotificationSystemImage);
	}

	protected override void SendSmtpNotification()
	{
		// Like the other notifications, this one falls back to default backupData values.
		backupData = backupData ?? new DiskImageBackupData();
		// Argument order is creation date, type, original size, compressed size, compressed flag,
		// encrypted flag and uploaded file count.
		BuildReport().ReportSystemImage(backupData.CreateDateUTC.ToString(CultureInfo.CurrentCulture), TorbeRo.Backup.Engine.WebService.SystemImageBackupType.Source, ((CopyStatus)((BackupEngine)this).GetPlanStatus()).DataSize, DiskImagePlan.IsArchive ? ((CopyStatus)((BackupEngine)this).GetPlanStatus()).BytesSent : backupData.CompressedSize, backupData.Compressed, backupData.Encrypted, ((BackupEngine)this).GetPlanStatus().TotalUploadedFileCount);
	}

	protected override string GetEventLogMessage()
	{
		return BuildReport(Plan(), ((BackupEngine)this).GetPlanStatus(), Name());
	}

	/// <summary>
	/// Builds a plain-text report for the event log. The user name and email lines appear only when
	/// set. Pre and post action lines appear only for actions that are enabled and executed, each
	/// showing its command line and a failed or succeeded text. The trailing blank line is added
	/// only when one of them was written.
	/// </summary>
	internal static string BuildReport(BasePlan plan, PlanStatus status, string serverName)
	{
		StringBuilder stringBuilder = new StringBuilder();
		stringBuilder.Append(StringTable.GetString324());
		stringBuilder.Append(TorbeRo.Backup.Engine.EngineSettings.ProductName);
		stringBuilder.Append(Environment.NewLine);
		stringBuilder.Append(StringTable.GetString325());
		stringBuilder.Append(TorbeRo.Backup.Engine.EngineSettings.GetEngineVersion());
		stringBuilder.Append(Environment.NewLine);
		stringBuilder.Append(StringTable.GetString326());
		stringBuilder.Append(plan.Name);
		stringBuilder.Append(Environment.NewLine);
		stringBuilder.Append(StringTable.GetString327());
		stringBuilder.Append(plan.GetActualConnection().DisplayName);
		stringBuilder.Append(Environment.NewLine);
		stringBuilder.Append(Environment.NewLine);
		stringBuilder.Append(StringTable.GetString328());
		stringBuilder.Append(TorbeRo.Base.TordaFenLogger.TimeSpanToString(((CopyStatus)status).ElapsedTime));
		stringBuilder.Append(Environment.NewLine);
		if (!string.IsNullOrEmpty(TorbeRo.Backup.Engine.EngineSettings.Instance.NotificationSettings.UserName))
		{
			stringBuilder.Append(StringTable.GetString329());
			stringBuilder.Append(TorbeRo.Backup.Engine.EngineSettings.Instance.NotificationSettings.UserName);
			stringBuilder.Append(Environment.NewLine);
		}
		if (!string.IsNullOrEmpty(TorbeRo.Backup.Engine.EngineSettings.Instance.NotificationSettings.Email))
		{
			stringBuilder.Append(StringTable.GetString330());
			stringBuilder.Append(TorbeRo.Backup.Engine.EngineSettings.Instance.NotificationSettings.Email);
			stringBuilder.Append(Environment.NewLine);
		}
		stringBuilder.Append(Environment.NewLine);
		stringBuilder.Append(StringTable.GetString541());
		stringBuilder.Append(status.TotalFileCount);
		stringBuilder.Append(Environment.NewLine);
		stringBuilder.Append(StringTable.GetString542());
		stringBuilder.Append(status.TotalUploadedFileCount);
		stringBuilder.Append(Environment.NewLine);
		stringBuilder.Append(StringTable.GetString426());
		stringBuilder.Append(status.TotalFailedFileCount);
		stringBuilder.Append(Environment.NewLine);
		stringBuilder.Append(Environment.NewLine);
		stringBuilder.Append(StringTable.GetString543());
		stringBuilder.Append(status.TotalDataSize);
		stringBuilder.Append(Environment.NewLine);
		stringBuilder.Append(StringTable.GetString544());
		stringBuilder.Append(status.TotalUploadedFileSize);
		stringBuilder.Append(Environment.NewLine);
		stringBuilder.Append(StringTable.GetString336());
		stringBuilder.Append(serverName);
		stringBuilder.Append(Environment.NewLine);
		stringBuilder.Append(Environment.NewLine);
		// A null Actions skips the whole section.
		if (plan.Actions != null)
		{
			bool value = false;
			if (plan.Actions.Pre != null && plan.Actions.Pre.Enabled && plan.Actions.Pre.Executed)
			{
				stringBuilder.AppendFormat(StringTable.GetString431(), plan.Actions.Pre.CommandLine);
				stringBuilder.Append(Environment.NewLine);
				stringBuilder.AppendFormat(StringTable.GetString432(), plan.Actions.Pre.Failed ? StringTable.GetString434() : StringTable.GetString433());
				stringBuilder.Append(Environment.NewLine);
				value = true;
			}
			if (plan.Actions.Post != null && plan.Actions.Post.Enabled && plan.Actions.Post.Executed)
			{
				stringBuilder.AppendFormat(StringTable.GetString435(), plan.Actions.Post.CommandLine);
				stringBuilder.Append(Environment.NewLine);
				stringBuilder.AppendFormat(StringTable.GetString436(), plan.Actions.Post.Failed ? StringTable.GetString434() : StringTable.GetString433());
				stringBuilder.Append(Environment.NewLine);
				value = true;
			}
			if (value)
			{
				stringBuilder.Append(Environment.NewLine);
			}
		}
		return stringBuilder.ToString();
	}

	/// <summary>
	/// Runs when the copy line is updated at the start of RunBackup. The description depends on
	/// whether this is a DiskImageRestoreTask. For test plans, the VM settings are copied with null
	/// numbers defaulting to 0, and a missing TestVmSettings is replaced by defaults.
	/// </summary>
	private void FinishCopyLine(CopyProgressLine A_0)
	{
		((IProgressLine)A_0).SetProgress(100);
		((IProgressLine)A_0).LineType = ProgressLineType.Determinate;
		((IProgressLine)A_0).SetStatus(ProgressLineStatus.Finished);
		((IProgressLine)A_0).Description = (this is DiskImageRestoreTask) ? ProgressLineFormat.SourceVolumesToCheck : ProgressLineFormat.SourceVolumesToRestore;
		RestoreDiskImageTestPlan restoreDiskImageTestPlan = DiskImagePlan as RestoreDiskImageTestPlan;
		if (restoreDiskImageTestPlan != null)
		{
			TestVmSettings testVmSettings = restoreDiskImageTestPlan.TestVmSettings ?? new TestVmSettings();
			A_0.NumCpu = testVmSettings.NumCpu.GetValueOrDefault();
			A_0.MemoryInMb = testVmSettings.MemoryInMb.GetValueOrDefault();
			A_0.DynamicMemory = testVmSettings.DynamicMemoryEnabled;
			A_0.MinMemoryInMb = testVmSettings.MinMemoryInMb.GetValueOrDefault();
			A_0.MaxMemoryInMb = testVmSettings.MaxMemoryInMb.GetValueOrDefault();
			A_0.CheckTime = restoreDiskImageTestPlan.CheckTime;
			A_0.FrameRate = restoreDiskImageTestPlan.FrameRate;
		}
	}
}
