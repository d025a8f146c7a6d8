/*
 * Base class for restore preparation strategies. It holds the plan, the restore queue, a
 * caller-supplied list of files and the cancel state, all given by the constructor. Subclasses run
 * each stage through RunRestoreTasks. That method reports progress to an optional handler and
 * checks each cold-storage block file against its source location. It queues a retrieval task for
 * every such file missing there and records the file in the shared list. If anything was queued,
 * it finalizes the queue once.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using App.Strings;
using TorbeRo.Backup.BackupService;
using TorbeRo.Backup.Engine.Plan;

abstract class RestoreStrategyBase<TPlan> : IProgressSource where TPlan : BaseRestorePlan
{
    TPlan mPlan;
    protected IRestoreQueue RestoreContext;
    /// <summary>
    /// Supplied by the caller; RunRestoreTasks appends every file it queues, so the list
    /// accumulates across stages.
    /// </summary>
    protected List<BlockLevelFile> Files;
    protected readonly CancelState2 CancelToken;

    public abstract void RemoveProgressListener(EventHandler<RestorePrepareStrategyProgress> progressEvent);

    public abstract void ClearProgressListeners(EventHandler<RestorePrepareStrategyProgress> progressEvent);

    public abstract void AddProgressListener(EventHandler<RestorePrepareStrategyProgress> progressEvent);

    protected TPlan Plan
    {
        get
        {
            return this.mPlan;
        }
        set
        {
            this.mPlan = value;
        }
    }

    protected RestoreStrategyBase(TPlan plan, IRestoreQueue fileRetrieveSync, List<BlockLevelFile> downloadedList, CancelState2 operationContext)
    {
        this.Plan = plan;
        this.RestoreContext = fileRetrieveSync;
        this.Files = downloadedList;
        this.CancelToken = operationContext;
    }

    /// <summary>
    /// Вычисляет каким файлам из Block Level Data нужны оригинал копии данных
    /// </summary>
    protected void RunRestoreTasks(List<RestoreFileItem> rpdOrdered, EventHandler<RestorePrepareStrategyProgress> progressEvent)
    {
        var progress = new RestorePrepareStrategyProgress()
        {
            RequiredFileCount = rpdOrdered.Count(),
            State = RestorePrepareStrategyProgressStateEnum.Check,
        };
        // Progress is raised with a null sender, first in the Check state, then in Run for each
        // queued file, and finally in Done.
        if (progressEvent != null)
        {
            progressEvent(null, progress);
        }
        bool setContext = false;
        foreach (var rpd in rpdOrdered)
        {
            var cloudBlockLevel2File = rpd.BlockFile as ColdStorageObject;
            // Every item gets DownloadManifestFile set, including those not queued.
            rpd.BlockFile.DownloadManifestFile = true;
            // Files that are not ColdStorageObject instances are never queued; the existence check
            // uses the cancel state.
            if (cloudBlockLevel2File != null && !cloudBlockLevel2File.ExistsInSourceLocation(this.CancelToken))
            {
                // Both counters rise together; for example, three items with two missing give
                // RequiredFileCount 3, ColdStorageFileCount 2 and RequestedFileCount 2.
                progress.ColdStorageFileCount++;
                progress.RequestedFileCount++;
                progress.State = RestorePrepareStrategyProgressStateEnum.Run;
                if (progressEvent != null)
                {
                    progressEvent(null, progress);
                }

                // Assumes the block file is also an ArchiveItem so its path can be logged.
                Logger.Trace(StringTable.GetString419(), ((ArchiveItem)rpd.BlockFile).FilePath);

                var retrieveOperation = new RestoreFileTask(this.mPlan.GetActualConnection(), rpd.BlockFile);
                this.RestoreContext.Add(retrieveOperation);
                setContext = true;
                this.Files.Add(rpd.BlockFile);
            }
        }

        // The queue is finalized at most once per run, and only after at least one task was added.
        if (setContext)
        {
            this.RestoreContext.CreateAndSetContextMenu();
        }

        // The same progress object is reused, so the Done report carries the final counts.
        progress.State = RestorePrepareStrategyProgressStateEnum.Done;
        if (progressEvent != null)
        {
            progressEvent(null, progress);
        }
    }
}
