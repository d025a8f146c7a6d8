/*
 * Obtains the disk image backup metadata for a restore. GetDiskImageMetadata first uses the data
 * already held by the disk image source, and falls back to downloading the metadata file into
 * memory and deserializing it. DownloadFile finds the file's version for the plan's point in time
 * in the dataset index and puts a single restore item on the restore queue. It then turns a failed
 * item, or the restore quota reported by H(), into an exception.
 */
using System;
using System.IO;
using System.Linq;
using TorbeRo.Backup.Engine.BackupBrowser.DiskImage;
using TorbeRo.Backup.Engine.DiskImage;
using TorbeRo.Backup.Engine.Plan;
using TorbeRo.Backup.Engine.WebService.MBS;
using TorbeRo.Client.Exceptions;

internal class DiskImageMetadataLoader
{
	private readonly BaseRestorePlan plan;

	private readonly BackupJob2 dataset;

	private readonly IRestoreQueue restoreQueue;

	private readonly long restoreLimitSize;

	private readonly StorageLimits limits;

	private readonly IDiskImageBackupSource diskImageSource;

	public DiskImageMetadataLoader(BaseRestorePlan plan, BackupJob2 datasetCore, IRestoreQueue tasking, long restoreLimitSize, StorageLimits limits, IDiskImageBackupSource diskImageSource)
	{
		this.plan = plan;
		dataset = datasetCore;
		restoreQueue = tasking;
		this.restoreLimitSize = restoreLimitSize;
		this.limits = limits;
		this.diskImageSource = diskImageSource;
	}

	private void DownloadFile(string path, Stream destination)
	{
		// A null index means the path has no entry in the dataset at all.
		BackupMetadataIndex index = dataset.C(path);
		if (index == null)
		{
			throw new FileNotFoundException(string.Format(global::App.Strings.StringTable.dc(), path, plan.PointInTimeUTC));
		}
		// Picks the archived version matching plan.PointInTimeUTC; null means the file exists but
		// has no version for that moment.
		ArchiveFileInfo fileInfo = index.a(plan.PointInTimeUTC);
		if (fileInfo == null)
		{
			throw new FileNotFoundException(string.Format(global::App.Strings.StringTable.dD(), path, plan.PointInTimeUTC));
		}
		RestoreFileItem2 item = new RestoreFileItem2(path, destination, global::App.Strings.StringTable.W(), fileInfo, fileInfo.CompressedSize);
		// The size limit and restore limit are applied to the queue before the item is added and
		// Q() is called, so they govern this download.
		if (FeatureFlags.aC())
		{
			restoreQueue.A(restoreLimitSize);
			restoreQueue.a(limits.RestoreLimit);
			restoreQueue.c(d: false);
		}
		restoreQueue.A(item);
		restoreQueue.Q();
		// An item still listed by i() after Q() counts as failed; its own stored error from F() is
		// rethrown when present, otherwise a generic message naming the path is used.
		if (restoreQueue.i().Contains(item))
		{
			if (((BackupOperation)item).F() != null)
			{
				throw ((BackupOperation)item).F();
			}
			throw new Exception(string.Format(global::App.Strings.StringTable.CZ(), path));
		}
		if (restoreQueue.H() && FeatureFlags.aC())
		{
			throw new RestoreQuotaExceededException(string.Format(global::TorbeRo.Backup.Engine.Properties.Resources.strRestoreQuotaLimitExceeded, SizeFormatter.A(restoreLimitSize)))
			{
				RestoreLimit = restoreLimitSize
			};
		}
	}

	public DiskImageBackupData GetDiskImageMetadata()
	{
		DiskImageBackupData diskImageBackupData = null;
		// A null source or a source without DiskInfo skips straight to the download path.
		if (diskImageSource != null && ((BackupSource<DiskImageBackup, DiskImageBrowserData>)diskImageSource).A().DiskInfo != null)
		{
			diskImageBackupData = ((BackupSource<DiskImageBackup, DiskImageBrowserData>)diskImageSource).A().Data();
		}
		if (diskImageBackupData == null)
		{
			MemoryStream memoryStream = new MemoryStream();
			DownloadFile(DiskImageBackupData.GetDiskImageMetadataPath(), memoryStream);
			diskImageBackupData = global::TorbeRo.Backup.Engine.Utils.SerializeHelper<DiskImageBackupData>.FromStream(new MemoryStream(memoryStream.GetBuffer()));
		}
		return diskImageBackupData;
	}
}
