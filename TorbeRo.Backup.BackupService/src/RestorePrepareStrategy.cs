/*
 * Finds the archive files needed for a restore that are in cold storage and not yet prepared, and
 * requests them. GetRequiredFiles gathers items from every context up to the snapshot, stops with
 * FileNotFoundException if any item is missing, and keeps ColdStorageObject items whose
 * preparation is not Completed. The result is cached. Plan() only reports whether that set is
 * non-empty, and RemoveProgressListener computes it and queues a RestoreFileTask per file.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using TorbeRo.Backup.BackupService;
using TorbeRo.Backup.Engine.Cloud.Connection;
using TorbeRo.Backup.Engine.Plan;
using TorbeRo.Client.IO;

internal class RestorePrepareStrategy : RestoreStrategyBase<BaseRestorePlan>
{
    private readonly BaseConnection connection;

    private readonly ArchiveContext snapshot;

    /// <summary>
    /// Null until the first GetRequiredFiles call; after that the same array is returned, and no
    /// check progress is raised again.
    /// </summary>
    private BlockLevelFile[] requiredFiles;

    public RestorePrepareStrategy(BaseRestorePlan plan, BaseConnection connection, IRestoreQueue tasking, List<BlockLevelFile> requests, ArchiveContext snapshot, CancelState2 restoreHelper)
        : base(plan, tasking, requests, restoreHelper)
    {
        this.connection = connection;
        this.snapshot = snapshot;
    }

    public bool Plan()
    {
        // Runs the check with a do-nothing handler; because the result is cached, a later call
        // reuses it without reporting check progress.
        return GetRequiredFiles((sender, progress) => {
        }).Any();
    }

    private BlockLevelFile[] GetRequiredFiles(EventHandler<RestorePrepareStrategyProgress> progressHandler)
    {
        if (requiredFiles != null)
        {
            return requiredFiles;
        }
        // TakeWhile stops at the first context whose I() exceeds the snapshot's. With values 1, 2,
        // 3 and a snapshot at 2, contexts 1 and 2 are used; the order of n() decides which
        // contexts are included.
        IEnumerable<ArchiveContext> source = snapshot.G().n().TakeWhile(delegate (ArchiveContext s)
        {
            return s.I() <= snapshot.I();
        });
        ArchiveItem[] files = source.SelectMany((ArchiveContext c) => c.K()).Select((IFolderItem f) => ((ArchiveSizeInfo)f).kp()).ToArray();
        // Items for which Es returns false are treated as missing; all their names are logged in
        // one aggregated message before the exception is thrown.
        ArchiveItem[] missingFiles = files.Where((ArchiveItem item) => !item.Es(CancelToken)).ToArray();
        if (missingFiles.Any())
        {
            Logger.b(missingFiles.Aggregate(global::App.Strings.StringTable.GetString418(), (string state, ArchiveItem file) => string.Format(global::App.Strings.StringTable.GetString420(), state, file.Bj(), Environment.NewLine)));
            throw new FileNotFoundException();
        }
        RestorePrepareStrategyProgress p = new RestorePrepareStrategyProgress
        {
            RequiredFileCount = files.Length,
            State = RestorePrepareStrategyProgressStateEnum.Check
        };
        progressHandler?.Invoke(null, p);
        // The same progress instance is changed and raised for each file needing a request, with
        // ColdStorageFileCount rising by one each time. A null preparation also counts as needing
        // a request.
        requiredFiles = files.OfType<ColdStorageObject>().Where(delegate (ColdStorageObject file)
        {
            PreparationResult preparation = file.OF(CancelToken);
            bool needsRequest = preparation == null || preparation.A() != PreparationStatuses.Completed;
            if (needsRequest)
            {
                p.ColdStorageFileCount = checked(p.ColdStorageFileCount + 1);
                progressHandler?.Invoke(null, p);
            }
            return needsRequest;
        }).Cast<BlockLevelFile>().ToArray();
        return requiredFiles;
    }

    public override void AddProgressListener(EventHandler<RestorePrepareStrategyProgress> progressHandler)
    {
    }

    public override void RemoveProgressListener(EventHandler<RestorePrepareStrategyProgress> progressHandler)
    {
        RequestFiles(connection, GetRequiredFiles(progressHandler), progressHandler);
    }

    public override void ClearProgressListeners(EventHandler<RestorePrepareStrategyProgress> progressHandler)
    {
    }

    /// <summary>
    /// Reports Check, then the file count, then Run, then one update per queued file.
    /// RestoreContext.Q() is called once, after all files are queued. Done is always reported, even
    /// for an empty array.
    /// </summary>
    private void RequestFiles(BaseConnection restoreConnection, BlockLevelFile[] files, EventHandler<RestorePrepareStrategyProgress> progressHandler)
    {
        RestorePrepareStrategyProgress p = new RestorePrepareStrategyProgress
        {
            RequiredFileCount = files.Count(),
            State = RestorePrepareStrategyProgressStateEnum.Check
        };
        progressHandler?.Invoke(null, p);
        p.ColdStorageFileCount = files.Length;
        progressHandler?.Invoke(null, p);
        if (files.Any())
        {
            p.State = RestorePrepareStrategyProgressStateEnum.Run;
            progressHandler?.Invoke(null, p);
            for (int i = 0; i < files.Length; i++)
            {
                BlockLevelFile file = files[i];
                Logger.A(global::App.Strings.StringTable.GetString419(), ((ArchiveItem)file).BK());
                RestoreContext.A(new RestoreFileTask(restoreConnection, file));
                Files.Add(file);
                p.RequestedFileCount = checked(p.RequestedFileCount + 1);
                progressHandler?.Invoke(null, p);
            }
            RestoreContext.Q();
        }
        p.State = RestorePrepareStrategyProgressStateEnum.Done;
        progressHandler?.Invoke(null, p);
    }
}
