/*
 * Sets up one archive job and a task base that reports writer errors. ArchiveJob gives each run a
 * new id and creates its folder under the root. It picks a manifest named after the parent archive
 * id, or a default name when that file is absent. It then deletes other files in the folder that
 * match a lookup pattern. ErrorAwareBackupTask keeps an ArchiveWriter and copies that writer's
 * current errors into the error collector before running the base error handling.
 */
using System;
using System.Linq;
using App.Strings;
using TorbeRo.Backup.Engine.Plan;
using TorbeRo.Backup.Engine.Status.Error;
using TorbeRo.Base;
using TorbeRo.Client.Archiving.v3;

class ArchiveJob : BackupDatabase
{
    string m_Folder;
    string m_ManifestName;
    string m_DataPath;
    Guid m_JobId;
    Guid m_ParentId;
    bool m_IsIncremental;
    int m_RetryCount;
    int m_ThreadCount;
    long m_SizeLimit;

    public ArchiveJob(string rootFolder, string folderName, Guid? archiveFromId, bool isIncremental, int retryCount, int threadCount, long sizeLimit)
    {
        // A new JobId on every construction makes DataPath name a fresh file each run, while
        // ManifestName keeps the parent's id.
        JobId = Guid.NewGuid();

        ParentId = archiveFromId.HasValue ? archiveFromId.Value : Guid.Empty;
        m_Folder = PathHelper.BuildPath(rootFolder, StringTable.LookupString1112(), folderName);
        ArchivePathHelper.CreateFolder(m_Folder);
        ManifestName = archiveFromId.HasValue ?
                PathHelper.BuildPath(m_Folder, String.Format(StringTable.LookupString1113(), archiveFromId)) : null;

        // The default name is used when the parent manifest file is not found.
        if (!FileOps.Exists(ManifestName))
        {
            ManifestName = StringTable.DefaultManifestName();
        }

        DataPath = PathHelper.BuildPath(m_Folder, String.Format(StringTable.LookupString1113(), JobId));
        IsIncremental = isIncremental;
        RetryCount = retryCount;
        ThreadCount = threadCount;
        SizeLimit = sizeLimit;

        // Runs last, so the comparison against ManifestName uses its final value, which may be the
        // default.
        DeleteObsoleteFiles();
    }

    public string ManifestName
    {
        get { return m_ManifestName; }
        private set { m_ManifestName = value; }
    }

    public string DataPath
    {
        get { return m_DataPath; }
        private set { m_DataPath = value; }
    }

    public Guid JobId
    {
        get { return m_JobId; }
        private set { m_JobId = value; }
    }

    public Guid ParentId
    {
        get { return m_ParentId; }
        private set { m_ParentId = value; }
    }

    public bool IsIncremental
    {
        get { return m_IsIncremental; }
        private set { m_IsIncremental = value; }
    }

    public int RetryCount
    {
        get { return m_RetryCount; }
        private set { m_RetryCount = value; }
    }

    public int ThreadCount
    {
        get { return m_ThreadCount; }
        private set { m_ThreadCount = value; }
    }

    public long SizeLimit
    {
        get { return m_SizeLimit; }
        private set { m_SizeLimit = value; }
    }

    public void DeleteObsoleteFiles()
    {
        // Exact string equality: only a path identical to ManifestName is kept; every other
        // matching file is deleted.
        var toDel = ArchivePathHelper.GetFiles(m_Folder, StringTable.LookupString1114()).Where(file => file != ManifestName);
        foreach (var file in toDel)
        {
            FileOps.Delete(file);
        }
    }
}

class FullReasonException : Exception
{
    FullReason m_Reason;
    public FullReason Reason
    {
        get { return m_Reason; }
        private set { m_Reason = value; }
    }

    public FullReasonException(FullReason reason)
    {
        Reason = reason;
    }
}

abstract class ErrorAwareBackupTask : ArchiveBackupEngine
{
    ArchiveWriter m_Writer;

    /// <summary>
    /// Returns the writer stored by ToWebActionInfo; this stays null until that method is called.
    /// </summary>
    protected ArchiveWriter GetRestoreBudget()
    {
        return m_Writer;
    }

    protected void ToWebActionInfo(ArchiveWriter writer)
    {
        m_Writer = writer;
    }

    protected ErrorAwareBackupTask()
        : base()
    {

    }
    protected ErrorAwareBackupTask(BaseBackupPlan od)
        : base(od, new BackupTaskContext())
    {
    }

    protected override void ResolveErrors()
    {
        if (GetRestoreBudget() != null)
        {
            // The stored writer must be a BackupHistory or the cast throws InvalidCastException.
            foreach (BaseError error in ((BackupHistory)GetRestoreBudget()).GetStatus().GetListCurrentErrors())
            {
                GetErrorCollector().AddError(error);
            }
        }
        
        // The base handling runs whether or not a writer was set.
        base.ResolveErrors();
    }
}
