/*
 * Two-phase file restore from a mounted backup file system. In the collection phase, RestorePath,
 * CollectFiles and CollectDirectories walk a DiscUtils file system and append pairs of plan item
 * and entry to one ordered list. A directory is always added before its files and subdirectories.
 * In the copy phase, GetPendingBytes walks that list in order, maps each entry under the
 * destination folder, creates missing folders, and copies files. Files marked both sparse and
 * reparse point go through SparseFileHelper; other files are copied by stream. Timestamps are then
 * restored and plan status and report records are updated. A failure on a single entry becomes a
 * warning record and a failed count instead of stopping the run.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;

using App.Strings;
using TorbeRo.Backup.Engine;
using TorbeRo.Backup.Engine.Cloud.Connection;
using TorbeRo.Backup.Engine.DiskImage;
using TorbeRo.Backup.Engine.EncryptedStream;
using TorbeRo.Backup.Engine.Extended;
using TorbeRo.Backup.Engine.Plan;
using TorbeRo.Backup.Engine.Shadow.DiskImage;
using TorbeRo.Backup.Engine.Shadow.SqlServer;
using TorbeRo.Backup.Engine.Status;
using TorbeRo.Backup.Engine.Utils;
using TorbeRo.Backup.Engine.Utils.Report;
using TorbeRo.Backup.DiskImage;
using TorbeRo.Backup.DiskImage.data;
using TorbeRo.Backup.Engine.UserSettings;
using TorbeRo.Client.Cache;
using DiscUtils;
using System.Runtime.InteropServices;
using TorbeRo.Backup.Engine.MountAPI;
using TorbeRo.Backup.Engine.BackupBrowser;
using TorbeRo.Backup.Engine.PlanHistory;
using DiscUtils.Ntfs;
using TorbeRo.Backup.Engine.BackupBrowser.ProgressLines;
using TorbeRo.Client.SG.MBS;


internal abstract class FileRestoreBase : DiskImageRestoreBase
{
    protected abstract string ShouldSendInstantNotification();
    protected abstract override void RunBackup();

    /// <summary>
    /// COM error code that HandleReparsePointDataRestoring logs at debug level rather than as an
    /// error. Either way the exception is rethrown.
    /// </summary>
    private const int FileInUseHResult = -2141826293;

    /// <summary>
    /// Root folder that every restored path is combined under.
    /// </summary>
    private String destination;

    /// <summary>
    /// When false, a file whose destination folder already exists and that already holds the file
    /// is skipped.
    /// </summary>
    private bool overwrite;

    /// <summary>
    /// Cache handed to the subclass's volume stream opening. GetPendingBytes switches it to the
    /// Restore type before copying.
    /// </summary>
    protected CacheStore Cache = new CacheStoreImpl();

    /// <summary>
    /// Shared between the two phases. It only grows here and is never cleared, so its order is the
    /// copy order.
    /// </summary>
    private readonly List<Tuple<PlanItem, DiscFileSystemInfo>> FilesToBeRestored = new List<Tuple<PlanItem, DiscFileSystemInfo>>();

    protected FileRestoreBase(BaseRestorePlan plan, String destination, bool overwrite)
        : base(plan)
    {
        this.destination = destination;
        this.overwrite = overwrite;
    }

    /// <summary>
    /// Exposes the live list, not a copy. Callers read its Count for plan status totals.
    /// </summary>
    public List<Tuple<PlanItem, DiscFileSystemInfo>> GetRestoreBudget
    {
        get
        {
            return FilesToBeRestored;
        }
    }

    /// <summary>
    /// An empty path means the root. The root is always treated as a directory, even if Exists
    /// reports false for it. A path that does not exist in the file system adds nothing and raises
    /// no error.
    /// </summary>
    protected void RestorePath(DiscFileSystem fs, string path, PlanItem item)
    {
        if (String.IsNullOrEmpty(path))
        {
            path = StringTable.GetFolderSeparator();
        }
        if (fs.Exists(path) || path == StringTable.GetFolderSeparator())
        {
            DiscFileInfo file = fs.GetFileInfo(path);

            if (file.Exists && path != StringTable.GetFolderSeparator())
            {
                CollectFiles(item, file);
                return;
            }

            DiscDirectoryInfo folder = fs.GetDirectoryInfo(path);

            CollectDirectories(item, folder);
        }
    }

    protected void CollectFiles(PlanItem item, params DiscFileInfo[] p_files)
    {
        // The setting is read once per call, so it applies to the whole batch.
        bool restoreReparsePoint = SparseFileHelper.RestoreReparsePoint;
        foreach (DiscFileInfo file in p_files)
        {
            // Both the SparseFile and ReparsePoint bits must be set to take this branch. A file
            // with only one of them is collected normally. Skipped files add only a warning record
            // and are not counted.
            if (!restoreReparsePoint && (file.Attributes & (FileAttributes.SparseFile | FileAttributes.ReparsePoint)) == (FileAttributes.SparseFile | FileAttributes.ReparsePoint))
            {
                var fileName = StringTable.GetString438() + file.FullName;
                Logger.Log(fileName);
                ReportWriter2.AddRecord(new Record(Connection, fileName, OperationTypes.Download, file.FullName, 0, Plan2.ID, DateTime.UtcNow, 0)
                {
                    FinishTimeUTC = DateTime.Now.ToUniversalTime(),
                    Result = EnumResult.Warning
                });
            }
            else
            {
                // Only collected files add to the scanned size. Directories add nothing.
                GetPlanStatus().TotalScannedFileSize += file.Length;
                FilesToBeRestored.Add(new Tuple<PlanItem, DiscFileSystemInfo>(item, file));
            }
        }
    }

    /// <summary>
    /// Depth-first walk. Each directory is added, then its files, then its subdirectories
    /// recursively, so a parent always precedes its contents in the list. Listing files and listing
    /// subdirectories fail independently, so one failure does not stop the other.
    /// </summary>
    protected void CollectDirectories(PlanItem item, params DiscDirectoryInfo[] p_directories)
    {
        foreach (DiscDirectoryInfo directory in p_directories)
        {
            // Each level checks cancellation before every directory, so a cancel unwinds the whole
            // recursion without adding more entries.
            if (((CancelState)cancelState).Cancelled)
            {
                break;
            }

            FilesToBeRestored.Add(new Tuple<PlanItem, DiscFileSystemInfo>(item, directory));
            try
            {
                var files = directory.GetFiles();

                if (files.Length != 0)
                {
                    CollectFiles(item, files);
                }
            }
            catch (Exception e)
            {
                // The entry for the directory itself stays in the list. Only its files are lost,
                // and this is counted as one failure.
                Logger.Log(String.Format(StringTable.GetString439(), directory.FullName), e);
                ReportWriter2.AddRecord(new Record(Connection, e.Message, OperationTypes.Download, directory.FullName, 0, Plan2.ID, directory.LastWriteTime.ToUniversalTime(), 0)
                {
                    FinishTimeUTC = DateTime.Now.ToUniversalTime(),
                    Result = EnumResult.Warning
                });

                GetPlanStatus().TotalFailedFileCount++;
                GetPlanStatus().Save(ExecutionStatus.Restoring);
            }

            try
            {
                var dirs = directory.GetDirectories();

                if (dirs.Length != 0)
                {
                    CollectDirectories(item, dirs);
                }
            }
            catch (Exception e)
            {
                Logger.Log(String.Format(StringTable.GetString440(), directory.FullName), e);
                ReportWriter2.AddRecord(new Record(Connection, e.Message, OperationTypes.Download, directory.FullName, 0, Plan2.ID, directory.LastWriteTime.ToUniversalTime(), 0)
                {
                    FinishTimeUTC = DateTime.Now.ToUniversalTime(),
                    Result = EnumResult.Warning
                });

                GetPlanStatus().TotalFailedFileCount++;
                GetPlanStatus().Save(ExecutionStatus.Restoring);
            }
        }
    }

    protected void GetPendingBytes()
    {
        // With nothing collected, this returns before the cache type is changed.
        if (FilesToBeRestored.Count == 0)
        {
            return;
        }

        Cache.SetCacheType(CacheType.Restore);

        Logger.Info(StringTable.GetString441(), FilesToBeRestored.Count);

        Regex pathRegex = new Regex(ShouldSendInstantNotification());

        foreach (var fileTuple in FilesToBeRestored)
        {
            // Checked before each entry. Entries after the cancel are left untouched.
            if (InterruptReason != 0)
            {
                Logger.Info(StringTable.GetString442());
                GetPlanStatus().Save(ExecutionStatus.Cancelled);
                return;
            }

            var fileSystemItem = fileTuple.Item2;
            // This is declared inside the loop, so the sparse range data is read at most once per
            // entry, and only for a sparse reparse file.
            BuK.SparseRanges sparseRanges = null;

            // The count of 1 removes only the first match of the subclass pattern. If nothing is
            // left, the item stands for the root.
            string relativeItemPath = pathRegex.Replace(fileTuple.Item1.Path, string.Empty, 1);
            if (String.IsNullOrEmpty(relativeItemPath))
            {
                relativeItemPath = StringTable.GetFolderSeparator();
            }

            // itemRoot becomes the parent of the selected path with leading backslashes removed.
            // For example, "\Data\Docs" gives "Data". A one-character path gives an empty root, so
            // entries keep their full folder path.
            string itemRoot;
            bool endsWithSeparator = relativeItemPath.EndsWith(StringTable.GetFolderSeparator(), StringComparison.Ordinal);
            if (relativeItemPath.Length != 1)
            {
                itemRoot = PathHelper.GetDirectoryName(endsWithSeparator ? relativeItemPath.TrimEnd('\\') : relativeItemPath).TrimStart('\\');
            }
            else
            {
                itemRoot = string.Empty;
            }

            // An entry with no parent directory falls back to the root path.
            string itemDirectory = PathHelper.GetDirectoryName(fileSystemItem.FullName) ?? StringTable.GetRootPath();
            // When the entry's folder is shorter than the root, it is replaced by the root, so the
            // Substring below yields an empty relative folder instead of throwing.
            if (itemDirectory.Length < itemRoot.Length)
            {
                Logger.Log(String.Format(StringTable.GetString443(), itemDirectory, itemRoot, fileSystemItem.Name));
                itemDirectory = itemRoot;
            }
            // Only the root's length is cut off. Continuing the example, a file "Data\Docs\a.txt"
            // has folder "Data\Docs"; cutting 4 characters leaves "Docs", so the file lands in
            // destination\Docs.
            itemRoot = itemDirectory.Substring(itemRoot.Length).TrimStart('\\');
            string destinationFullPath = PathHelper.Combine(destination, itemRoot);

            var startTime = DateTime.Now;

            if (fileSystemItem is DiscFileInfo)
            {
                var itemPath = PathHelper.Combine(destinationFullPath, fileSystemItem.Name);
                // A missing destination folder is created from the source parent. The overwrite
                // check only runs when the folder already existed.
                if (!ArchivePathHelper.DirectoryExists(destinationFullPath))
                {
                    HandleDirectoryDataRestoring(fileSystemItem.Parent, destinationFullPath);
                }

                else if (!overwrite && File.Exists(itemPath))
                {
                    // A skipped file gets no report record and changes no counter.
                    continue;
                }

                var file = (DiscFileInfo)fileSystemItem;
                TimeSpan duration;

                try
                {
                    // This is the same both-bits test used in CollectFiles.
                    if ((file.Attributes & (FileAttributes.SparseFile | FileAttributes.ReparsePoint)) == (FileAttributes.SparseFile | FileAttributes.ReparsePoint))
                    {
                        if (sparseRanges == null)
                        {
                            sparseRanges = SparseFileHelper.ReadSparseRanges(file.FileSystem as NtfsFileSystem);
                        }
                        HandleReparsePointDataRestoring(file, itemPath, startTime, sparseRanges);
                    }

                    else
                    {
                        HandleNotReparseDataRestoring(file, itemPath, startTime);
                    }

                    duration = DateTime.Now - startTime;
                    ReportWriter2.AddRecord(new Record(Connection, string.Empty, OperationTypes.Download, itemPath, file.Length, Plan2.ID, fileSystemItem.LastWriteTime.ToUniversalTime(), duration.Seconds)
                    {
                        FinishTimeUTC = DateTime.Now.ToUniversalTime()
                    });
                }
                catch (Exception e)
                {
                    duration = DateTime.Now - startTime;

                    Logger.Log(itemPath, e);
                    ReportWriter2.AddRecord(new Record(Connection, e.Message, OperationTypes.Download, itemPath, file.Length, Plan2.ID, fileSystemItem.LastWriteTime.ToUniversalTime(), duration.Seconds)
                    {
                        FinishTimeUTC = DateTime.Now.ToUniversalTime(),
                        Result = EnumResult.Warning
                    });

                    GetPlanStatus().TotalFailedFileCount++;
                    GetPlanStatus().Save(ExecutionStatus.Restoring);
                }
            }
            else if (fileSystemItem is DiscDirectoryInfo)
            {
                // A directory entry only creates its destination folder. An existing folder is
                // left unchanged.
                HandleDirectoryDataRestoring(fileSystemItem as DiscDirectoryInfo, destinationFullPath);
            }
        }
    }

    /// <summary>
    /// COM errors are caught here. A partly written file is deleted, the error is logged and then
    /// rethrown, so it reaches the caller's warning handling like any other exception.
    /// </summary>
    private void HandleReparsePointDataRestoring(DiscFileInfo fileinfo, string itemPath, DateTime start, BuK.SparseRanges sparseRanges)
    {
        try
        {
            // The reparse point check runs before the download, so status counters only change
            // after both succeed.
            SparseFileHelper.CheckReparsePointExists(fileinfo, itemPath);
            SparseFileHelper.DownloadReparsePoint(itemPath, sparseRanges);
            GetPlanStatus().LastFile = itemPath; 
            GetPlanStatus().DataSize += fileinfo.Length;
            GetPlanStatus().UploadedFileSize += fileinfo.Length;
            GetPlanStatus().LastFileName = itemPath;
            GetPlanStatus().UploadedFileCount++;
            GetPlanStatus().FileCount++;
            GetPlanStatus().Save(ExecutionStatus.Restoring);
            // A source timestamp outside the range the target accepts is only logged. The file is
            // still counted as restored.
            try
            {
                FileOps.SetLastWriteTimeUtc(itemPath, fileinfo.LastWriteTimeUtc);
                FileOps.SetCreationTimeUtc(itemPath, fileinfo.CreationTimeUtc);
                FileOps.SetLastAccessTimeUtc(itemPath, fileinfo.LastAccessTimeUtc);
            }
            catch (ArgumentOutOfRangeException e)
            {
                Logger.Log(string.Format(StringTable.GetString444(), fileinfo.LastWriteTimeUtc, itemPath), e);
            }
        }
        catch (COMException ex)
        {
            if (FileOps.Exists(itemPath)) FileOps.Delete(itemPath);
            if (ex.ErrorCode == FileInUseHResult)
            {
                Logger.Debug(StringTable.GetString445());
            }
            else
            {
                Logger.Error(StringTable.GetString446(), ex);
            }
            throw;
        }
    }

    /// <summary>
    /// Copies the whole source stream into a new destination file. The status counters use the
    /// destination's length after the copy.
    /// </summary>
    private void HandleNotReparseDataRestoring(DiscFileInfo fileinfo, string itemPath, DateTime start)
    {
        using (Stream itemStream = fileinfo.OpenRead())
        {
            using (RemoteFileStream downloadingFile = FileOps.Create(itemPath, 16 * 1024 * 1024))
            {
                itemStream.CopyTo(downloadingFile);

                GetPlanStatus().LastFile = itemPath;
                GetPlanStatus().DataSize += downloadingFile.Length;
                GetPlanStatus().UploadedFileSize += downloadingFile.Length;
                GetPlanStatus().LastFileName = itemPath;
                GetPlanStatus().UploadedFileCount++;
                GetPlanStatus().FileCount++;
                GetPlanStatus().Save(ExecutionStatus.Restoring);
            }
        }
        // Timestamps are set after both streams are disposed, so the copy's own writes are
        // finished before the source times are applied.
        try
        {
            FileOps.SetLastWriteTimeUtc(itemPath, fileinfo.LastWriteTimeUtc);
            FileOps.SetCreationTimeUtc(itemPath, fileinfo.CreationTimeUtc);
            FileOps.SetLastAccessTimeUtc(itemPath, fileinfo.LastAccessTimeUtc);
        }
        catch (ArgumentOutOfRangeException e)
        {
            Logger.Log(string.Format(StringTable.GetString444(), fileinfo.LastWriteTimeUtc, itemPath), e);
        }
    }

    /// <summary>
    /// Does nothing if the folder exists, so timestamps of existing folders are kept. Of the source
    /// timestamps, only the creation time is copied.
    /// </summary>
    private void HandleDirectoryDataRestoring(DiscDirectoryInfo sourceFolderInfo, string destinationFullPath)
    {
        if (ArchivePathHelper.DirectoryExists(destinationFullPath))
        {
            return;
        }

        ArchivePathHelper.CreateDirectory(destinationFullPath, false);
        try
        {
            ArchivePathHelper.SetCreationTimeUtc(destinationFullPath, sourceFolderInfo.CreationTimeUtc);
        }
        catch (ArgumentOutOfRangeException e)
        {
            Logger.Log(string.Format(StringTable.GetString447(), sourceFolderInfo.LastWriteTimeUtc, destinationFullPath), e);
        }
    }
}
