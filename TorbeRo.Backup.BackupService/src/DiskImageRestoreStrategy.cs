/*
 * Prepares a disk-image restore by collecting the block-level files that each preparation stage
 * needs and passing them to the base class's RunRestoreTasks, which queues retrieval of those
 * still in cold storage. One stage requests the manifest file, but only when the backup has no
 * disk info. Another maps each restored volume and its disk to a dirty-blocks file. A third maps
 * every volume file index and each disk to a revision-delta file. The last two stages read
 * volumeResolver, so Plan(session) must be called before them.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using App.Strings;
using TorbeRo.Backup.BackupService;
using TorbeRo.Backup.DiskImage.data;
using TorbeRo.Backup.Engine;
using TorbeRo.Backup.Engine.BackupBrowser.DiskImage;
using TorbeRo.Backup.Engine.Cloud.Connection;
using TorbeRo.Backup.Engine.Plan;
using TorbeRo.Backup.Engine.PlanHistory;

class DiskImageRestoreStrategy : RestoreStrategyBase<RestoreDiskImagePlan>
{
    /// <summary>
    /// Maps each resolved revision to its block-level-2 file, either dirty blocks or revision delta
    /// depending on the stage.
    /// </summary>
    BaseConnection mConnection;
    readonly IDiskImageBackupSource mDiskImageVersion;

    /// <summary>
    /// Set only through Plan(DiskImageSession) and null until then, so the dirty-block and delta
    /// stages need that call first.
    /// </summary>
    protected DiskImageSession volumeResolver;

    public DiskImageRestoreStrategy(RestoreDiskImagePlan plan, BaseConnection connection, IRestoreQueue fileRetrieveSync, List<BlockLevelFile> downloadedList, IDiskImageBackupSource diskImageVerseion, CancelState2 operationContext)
        : base(plan, fileRetrieveSync, downloadedList, operationContext)
    {
        this.mConnection = connection;
        mDiskImageVersion = diskImageVerseion;
    }

    public override void AddProgressListener(EventHandler<RestorePrepareStrategyProgress> progressEvent)
    {
        // Assumes the source is a BackupSource<DiskImageBackup, DiskImageBrowserData>; any other
        // implementation makes this cast throw InvalidCastException.
        var diskImageBackup = ((BackupSource<DiskImageBackup, DiskImageBrowserData>)mDiskImageVersion).Backup;
        // The manifest is requested only when DiskInfo is null or empty; otherwise this stage
        // requests nothing.
        if (diskImageBackup.DiskInfo == null || diskImageBackup.DiskInfo.Length == 0)
        {
            Logger.Info(StringTable.GetCheckingBlockLevel1File());
            var rpd = mDiskImageVersion.ManifestFile;
            var requistList = new List<RestoreFileItem>();
            requistList.Add(new RestoreFileItem()
            {
                BlockFile = rpd
            });
            RunRestoreTasks(requistList, progressEvent);
            Logger.Info(StringTable.GetBlockLevel1FileAvailable());
        }
    }

    public override void RemoveProgressListener(EventHandler<RestorePrepareStrategyProgress> progressEvent)
    {
        Logger.Info(StringTable.GetString480());
        // Builds one lookup per restore volume plus one for the disk file itself, dropping nulls;
        // for example, a disk with two volumes yields up to three revisions. The query is lazy, so
        // the lookups run inside the foreach.
        var revisions = base.Plan.RestoreDiskConfiguration
            .SelectMany(disk => disk.RestoreVolumes
                .Select(volume => volumeResolver.GetFile(volume.SourceDisk.GetVolumeFileName(volume.SourceVolume, HistoryPathHelper.DiskImageFolderName), false))
                .Concat(new[] { volumeResolver.GetDiskFile(disk.SourceDisk) }))
            .Where(rev => rev != null);

        var requestList = new List<RestoreFileItem>();
        foreach (var rev in revisions)
        {
            var rpd = mConnection.GetBlockLevel2File(rev, BaseConnection.BlockLevel2FileType.DirtyBlocks);
            requestList.Add(new RestoreFileItem()
            {
                BlockFile = rpd,
                Version = rev
            });
        }
        RunRestoreTasks(requestList, progressEvent);
        Logger.Info(StringTable.GetString481());
    }

    public override void ClearProgressListeners(EventHandler<RestorePrepareStrategyProgress> progressEvent)
    {
        Logger.Info(StringTable.GetCheckingDeltaBlockLevelFiles());

        // Lost revisions are skipped if either the plan flag or the global bad-block setting is
        // on.
        var skipLostRevisionsSettings = ((RestoreDiskImagePlanBase)base.Plan).SkipLostRevisions || EngineSettings.Instance.BlockLevelIgnoreBadBlocks;

        // ToArray forces every volume file to be read here, so a rethrown FileNotFoundException
        // surfaces before any request is built.
        var recoveryPoints = base.Plan.RestoreDiskConfiguration
            .SelectMany(disk => disk.RestoreVolumes
                .SelectMany(volume => GetVolumeFiles(volume, skipLostRevisionsSettings))
                .Concat(new[] { volumeResolver.GetDiskFile(disk.SourceDisk) }))
            .Where(rp => rp != null)
            .ToArray();

        var requestList = new List<RestoreFileItem>();
        foreach (var rev in recoveryPoints)
        {
            var blockLevel2 = mConnection.GetBlockLevel2File(rev, BaseConnection.BlockLevel2FileType.RevDelta);
            requestList.Add(new RestoreFileItem()
            {
                BlockFile = blockLevel2,
                Version = rev
            });
        }
        RunRestoreTasks(requestList, progressEvent);
        Logger.Info(StringTable.GetBlockLevelDataFilesAvailable());
    }

    /// <summary>
    /// The new modifier hides the base Plan property, which is why this class reaches the plan
    /// through base.Plan.
    /// </summary>
    public new void Plan(DiskImageSession session)
    {
        this.volumeResolver = session;
    }

    IEnumerable<ArchiveFileInfo> GetVolumeFiles(RestoreDisk.RestoreVolume volume, bool skipBadBlocks)
    {
        // Expects the volume's stream to be a VolumeStream whose reader is a VolumeReader.
        var stream = volume.Stream as VolumeStream;
        return stream.GetFileIndexes()
            .Select(index => ReadVolumeFile(stream, index, skipBadBlocks))
            .Where(file => file != null);
    }

    ArchiveFileInfo ReadVolumeFile(VolumeStream stream, int index, bool skipBadBlocks)
    {
        try
        {
            return ((VolumeReader)stream.GetReader()).ReadFile(index);
        }
        catch (FileNotFoundException e)
        {
            // When skipping, the missing file becomes null, which GetVolumeFiles filters out.
            // Otherwise the bare throw rethrows the exception with its stack intact.
            if (skipBadBlocks)
            {
                Logger.Warn(string.Format(StringTable.GetVolumeFileNotFound()), e);
                return null;
            }
            throw;
        }
    }
}
