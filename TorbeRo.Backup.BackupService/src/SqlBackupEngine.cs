/*
 * Runs one SQL Server backup plan. It connects to the instance, picks the databases the plan
 * selects, and writes each backup to the instance's local MSSQL folder through
 * DatabaseInfo.Backup. Each result is checked against the LSNs stored in Catalog, registered
 * there, and turned into a FileBackupRecord. SetItemPath collects those records in m_pendingFiles,
 * and ProcessPendingFiles later hands them to Catalog for processing. RunBackup drives the main
 * pass through Backup. RunParallelJob starts a copy-only pass that reuses m_sqlConnection,
 * m_serverInfo and m_backupDatabaseList, so it needs Backup to have run first. OnQueueReady
 * schedules retention deletions, and the notification methods summarise the FileBackupRecords
 * found in GetPendingBytes().Operations.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using App.Strings;
using TorbeRo.Backup.BackupService;
using TorbeRo.Backup.Engine;
using TorbeRo.Backup.Engine.Cloud.Connection;
using TorbeRo.Backup.Engine.Cloud.Operation;
using TorbeRo.Backup.Engine.Exceptions;
using TorbeRo.Backup.Engine.MSSQL;
using TorbeRo.Backup.Engine.Plan;
using TorbeRo.Backup.Engine.PlanHistory;
using TorbeRo.Backup.Engine.Properties;
using TorbeRo.Backup.Engine.Status;
using TorbeRo.Backup.Engine.Status.Error;
using TorbeRo.Backup.Engine.Status.Error.Backup;
using TorbeRo.Backup.Engine.Status.Error.SQL;
using TorbeRo.Backup.Engine.Utils;
using TorbeRo.Backup.Engine.Utils.Report;
using TorbeRo.Backup.MSSQL.Exceptions;
using TorbeRo.Base;
using TorbeRo.Base.StreamImpl;
using Mbs = TorbeRo.Client.SG.MBS;
using WebService = TorbeRo.Backup.Engine.WebService;
using PlanHistoryFile = TorbeRo.Backup.Engine.PlanHistory.File;

/// <summary>
/// m_JobBackupSQL and m_bBackupFull are static, so every SqlBackupEngine in the process shares
/// them, while the other fields belong to one plan run.
/// </summary>
internal class SqlBackupEngine : BackupEngineBase
{
    /// <summary>
    /// Filled by Backup from ServerCatalog for the plan's instance. It stays null before Backup,
    /// and OnQueueReady returns early in that case.
    /// </summary>
    private ServerInfo m_serverInfo;
    /// <summary>
    /// Created in Backup. RunParallelBackup calls SupportsBackupCompression on it, which relies on
    /// Backup having run on this instance first.
    /// </summary>
    private SqlServerConnection m_sqlConnection;

    private readonly BackupDatabasePlan m_databasePlan;

    /// <summary>
    /// Read through GetRestoreBudget. It is the backup type of the main pass and also decides
    /// GetRunMode and the transaction-log case of ShouldSendNotification.
    /// </summary>
    private BackupType m_backupType;

    /// <summary>
    /// Incremented in the final catch of BackupDatabases only for exceptions outside the warning
    /// categories, and logged by LogProgressLines when above zero.
    /// </summary>
    private int m_nErrosCount;
    /// <summary>
    /// Holds the message of the most recent exception counted in m_nErrosCount.
    /// </summary>
    private string m_sLastError;
    /// <summary>
    /// Incremented once per database whose backup file exists after DatabaseInfo.Backup and has
    /// been added to Catalog. Used in progress lines and the event log text.
    /// </summary>
    private int m_nDatabaseCount;

    /// <summary>
    /// Counts backup attempts. On SqlReBackupException it is decremented before the retry, so a
    /// database retried as Full counts once. Reported as DatabasesScanned.
    /// </summary>
    private int m_scannedDatabaseCount;

    /// <summary>
    /// Set when a name listed in an Included plan is not found on the server.
    /// </summary>
    private bool settingsDatabasesNotFound = false;

    private const int E_NOT_ENOUGH_SPACE = -2147024784; //disk full winerror.h

    /// <summary>
    /// Replaced with a new TaskTracker at the start of each Backup call. RunParallelBackup
    /// schedules on it and locks on it to guard m_bBackupFull.
    /// </summary>
    private static TaskTracker m_JobBackupSQL = null;
    /// <summary>
    /// True while a copy-only parallel pass is running. It is set and cleared under the
    /// m_JobBackupSQL lock, so a second request made in the meantime is refused.
    /// </summary>
    private static bool m_bBackupFull;

    /// <summary>
    /// Backup type of the main pass, stored in m_backupType.
    /// </summary>
    public BackupType GetRestoreBudget
    {
        get { return m_backupType; }
        set { m_backupType = value; }
    }

    /// <summary>
    /// Filled once in Backup according to DatabaseSelectionType. The copy-only pass and the
    /// retention scan in OnQueueReady reuse it instead of querying the server again.
    /// </summary>
    private List<DatabaseInfo> m_backupDatabaseList = new List<DatabaseInfo>();

    /// <summary>
    /// Server version string from Backup. It stays empty until Backup has connected and is passed
    /// into notifications and the SMTP report.
    /// </summary>
    private string m_sSqlServerVersion = String.Empty;
    private string m_edition = String.Empty;

    /// <summary>
    /// TryBeginBackup/EndBackup reserve a database and backup type pair, so the main pass and a
    /// parallel pass do not back up the same pair at the same time.
    /// </summary>
    private RunningBackupRegistry m_runningBackups = new RunningBackupRegistry();
    /// <summary>
    /// Guards the per-call inProgressFiles list, which the progress callback reads while the
    /// database loop adds and removes entries.
    /// </summary>
    private readonly object m_ListBackupableLock = new object();
    /// <summary>
    /// Per database, the date of the last full backup this engine knows. DateTime.MinValue means
    /// unknown. All access goes through the two helpers below, which lock the dictionary itself.
    /// </summary>
    private Dictionary<string, DateTime> FileToLastBackup = new Dictionary<string, DateTime>();
    /// <summary>
    /// Every FileBackupRecord passed to SetItemPath, waiting for ProcessPendingFiles. It is locked
    /// on itself because SetItemPath and ProcessPendingFiles can run on different threads.
    /// </summary>
    private List<FileBackupRecord> m_pendingFiles = new List<FileBackupRecord>();

    /// <summary>
    /// Saves the Waiting state right away, so the plan status exists before RunBackup starts.
    /// </summary>
    public SqlBackupEngine(BackupDatabasePlan databasePlan)
        : base(databasePlan, new BackupTaskContext())
    {
        m_databasePlan = databasePlan;
        ((CopyStatus)GetPlanStatus()).Save(ExecutionStatus.Waiting);
    }

    /// <summary>
    /// Adds the instance, database selection, security mode and verify flag to the base connection
    /// log. The user name appears only for SQL authentication, and the password is never logged.
    /// </summary>
    protected override void LogConnectionDetails()
    {
        base.LogConnectionDetails();
        Logger.Information(StringTable.GetString458(), m_databasePlan.InstanceName);
        Logger.Information(StringTable.LookupString838(), m_databasePlan.DatabaseSelectionType);
        if (m_databasePlan.DatabaseSelectionType == DatabaseSelectionType.Included)
        {
            Logger.Information(StringTable.LookupString839(), string.Join(StringTable.GetString703(), m_databasePlan.Databases.ToArray()));
        }
        Logger.Information(StringTable.LookupString840(), m_databasePlan.SecureConnection ? StringTable.LookupString842() : StringTable.LookupString841());
        Logger.Information(StringTable.LookupString843(), m_databasePlan.WindowsAuthentication ? StringTable.LookupString845() : StringTable.LookupString844());
        if (!m_databasePlan.WindowsAuthentication)
        {
            Logger.Information(StringTable.LookupString846(), m_databasePlan.UserName);
        }
        Logger.Information(StringTable.LookupString847(), GetRestoreBudget);
        Logger.Information(StringTable.LookupString848(), m_databasePlan.Verify);
    }

    /// <summary>
    /// Writes the end-of-run summary lines. Any exception is logged and swallowed, so a reporting
    /// failure cannot fail the run.
    /// </summary>
    protected override void LogProgressLines()
    {
        try
        {
            base.LogProgressLines();

            Logger.Information(StringTable.LookupString849(),
                               m_sSqlServerVersion, m_edition, m_nDatabaseCount);

            if (m_nErrosCount > 0)
            {
                Logger.Information(StringTable.LookupString823(), m_nErrosCount);
            }

            Logger.Information(
                StringTable.GetString459(),
                GetPlanStatus().TotalUploadedFileCount,
                SizeFormatter.FormatSize(GetPlanStatus().TotalUploadedFileSize),
                GetPlanStatus().TotalDeletedFileCount,
                GetPlanStatus().TotalFailedFileCount);
        }
        catch (Exception e)
        {
            Logger.Error((object)StringTable.SetProcessInfoFailed(), e);
        }
    }

    /// <summary>
    /// BreakByMissedSchedule fills both flags and decides whether this run continues at all. The
    /// two flags then choose between GetInstanceMutex and the full Backup flow.
    /// </summary>
    protected override void RunBackup()
    {
        bool removedTransactions = false;
        bool backupFull = false;
        if (!BreakByMissedSchedule(ref removedTransactions, ref backupFull))
            return;

        StartTimers();

        // When the schedule check asks for a full backup, GetBackupSettings2 is called first. Its
        // return value is not used here.
        if (backupFull)
            GetBackupSettings2();

        // When removedTransactions is set, Backup is not run, and the final GetErrorCollector call
        // at the end is skipped as well.
        if (removedTransactions)
            GetInstanceMutex();
        else
            Backup();

        GetHandlers();

        // Hybrid plans get an extra RaisePlanFlag call after the handlers are obtained.
        if (Plan().IsHybrid())
        {
            RaisePlanFlag();
        }

        if (InterruptReason == EngineInterruptedReason.None && !removedTransactions)
            GetErrorCollector();
    }

    /// <summary>
    /// Overwrites any earlier date. BackupDatabases uses DateTime.MinValue as the reset value that
    /// forces the next backup to be Full.
    /// </summary>
    private void SetDatabaseLastBackup(string dbName, DateTime date)
    {
        lock (FileToLastBackup)
        {
            FileToLastBackup[dbName] = date;
        }
    }

    /// <summary>
    /// Inserts DateTime.MinValue for an unseen name before returning it, so the first lookup of a
    /// database reports no known full backup.
    /// </summary>
    private DateTime GetDatabaseLastBackup(string dbName)
    {
        lock (FileToLastBackup)
        {
            if (!FileToLastBackup.ContainsKey(dbName))
                FileToLastBackup[dbName] = DateTime.MinValue;

            return FileToLastBackup[dbName];
        }
    }

    /// <summary>
    /// Asks Catalog for the newest backup date of this database at the given destination id. Used
    /// as the base date of differential and log records.
    /// </summary>
    private DateTime GetLastBackupDT(string instanceName, string databaseName, int destinationId)
    {
        return Catalog.GetLastBackupDate(instanceName, databaseName, destinationId);
    }

    /// <summary>
    /// Returns the newest BackupDate among the set's full backups, or DateTime.MinValue when there
    /// are none. For example, full backups dated May 1 and May 3 give May 3.
    /// </summary>
    private DateTime GetLastFullBackupDate(ServerDatabaseSet databaseSet)
    {
        DateTime lastDate = DateTime.MinValue;
        // Refresh changes the set, so it runs under the set's lock together with the scan of
        // FullBackups.
        lock (databaseSet)
        {
            databaseSet.Refresh();
            foreach (DatabaseBackupSet backupSet in databaseSet.FullBackups)
            {
                if (backupSet.BackupDate > lastDate)
                {
                    lastDate = backupSet.BackupDate;
                }
            }
        }
        return lastDate;
    }

    /// <summary>
    /// Backs up each database in order. The work per database is: fix the backup type, queue
    /// earlier local files that never got uploaded, run the new backup, check its LSNs against
    /// Catalog, register it, and queue it through SetItemPath. A failure in one database is
    /// reported as a failed record and the loop moves on. isCopyOnlyPass marks the parallel
    /// copy-only pass, which skips the orphan re-queue and drops databases whose base cannot be
    /// used.
    /// </summary>
    private void BackupDatabases(IEnumerable<DatabaseInfo> databases, BackupOptions settings, bool useCompression, ServerInfo serverInfo, BackupType backupType, bool isCopyOnlyPass, CancelableOperation cancelable)
    {
        // Captured by the progress callback, so progress always reports the database that is
        // currently being backed up.
        string currentDatabaseName = string.Empty;
        List<FileInProgressStatus> inProgressFiles = new List<FileInProgressStatus>();

        // Runs on each progress event of the cancelable operation. It sets the plan description,
        // updates the matching in-progress entry, and saves the status as Running.
        cancelable.AddProgressHandler((sender, e) =>
        {
            ((CopyStatus)GetPlanStatus()).Description = string.Format(Resources.strBackupDatabase, currentDatabaseName, e.Percent);
            lock (m_ListBackupableLock)
            {
                foreach (FileInProgressStatus file in inProgressFiles)
                {
                    // Entries are keyed by StringTable.LookupString851() followed by the database
                    // name. Adding and removing entries use the same key.
                    if (file.FiniName == string.Concat(StringTable.LookupString851(), currentDatabaseName))
                    {
                        file.Progress = e.Percent;
                        // For example, Percent 40 marks the entry InProgress, and Percent 100
                        // marks it Success.
                        file.FiniStatus = e.Percent < 100 ? OperationStatus.InProgress : OperationStatus.Success;
                        break;
                    }
                }
            }
            // The collection is assigned only when the list is not empty, so an empty list leaves
            // the earlier value on the status.
            if (inProgressFiles.Count > 0)
            {
                ((CopyStatus)GetPlanStatus()).SqlFileInProgressCollection = inProgressFiles;
            }
            ((CopyStatus)GetPlanStatus()).Save(ExecutionStatus.Running);
        });

        // Holds only the records of new backups made in this call. They are waited on at the end,
        // while re-queued orphan files are not.
        List<BackupOperation> createdRecords = new List<BackupOperation>();

        foreach (DatabaseInfo database in databases)
        {
            // Reset for each database, so a fallback to Full for one database does not carry over
            // to the next.
            BackupType currentType = backupType;
            // After an interrupt the loop keeps going through the remaining databases but does
            // nothing for them, which is why this is continue and not break.
            if (InterruptReason != EngineInterruptedReason.None)
                continue;

            // Rounded to whole seconds. The same value goes into the file name, the Catalog record
            // and the FileBackupRecord, so all three agree.
            DateTime backupDate = SizeFormatter.RoundToSeconds(DateTime.UtcNow);
            if (cancelable.Cancelled)
                break;

            // The database whose name equals StringTable.LookupString850() is never backed up.
            if (string.CompareOrdinal(database.Name, StringTable.LookupString850()) == 0)
                continue;

            currentDatabaseName = database.Name;
            lock (m_ListBackupableLock)
            {
                inProgressFiles.Add(new FileInProgressStatus { DisplayName = database.Name, Size = -1L, FiniName = string.Concat(StringTable.LookupString851(), database.Name) });
            }

            try
            {
                ServerDatabaseSet databaseSet = null;
                if (serverInfo != null)
                {
                    databaseSet = serverInfo.GetDatabase(currentDatabaseName);
                }
                // The cache is seeded from the server's full backups only while the database has
                // no known date.
                if (GetDatabaseLastBackup(currentDatabaseName) == DateTime.MinValue && databaseSet != null)
                {
                    SetDatabaseLastBackup(currentDatabaseName, GetLastFullBackupDate(databaseSet));
                }

                // A differential or log backup needs a full backup in the server catalog. The main
                // pass falls back to Full when none exists, while the copy-only pass logs a
                // warning and skips the database.
                if (currentType != BackupType.Full)
                {
                    if (databaseSet == null || databaseSet.FullBackups.Count == 0)
                    {
                        if (isCopyOnlyPass)
                        {
                            Logger.Warning(StringTable.LookupString852(), currentDatabaseName, currentType);
                            continue;
                        }
                        Logger.Information(StringTable.LookupString853(), currentDatabaseName);
                        currentType = BackupType.Full;
                    }
                }

                // The loop normally runs once. A SqlReBackupException in the body restarts it with
                // currentType set to Full.
                while (true)
                {
                    // For the database named StringTable.LookupString854(), only full backups are
                    // made. A differential or log request adds an informational warning to the
                    // report and leaves the loop.
                    if (currentType != BackupType.Full && string.CompareOrdinal(database.Name, StringTable.LookupString854()) == 0)
                    {
                        if (currentType == BackupType.Differential)
                        {
                            GetErrorCreator().CreateSkipMasterBaseOnDiffBackupInfo();
                            ReportWriter2.Add(new Record(Connection(), Resources.errorSkipMasterBaseOnDiffBackupCaption, OperationTypes.Backup, database.Name, 0L, Plan().ID, DateTime.Now, 0, EnumResult.Warning));
                        }
                        else
                        {
                            GetErrorCreator().CreateSimpleRecoveryModelTransactionLogInfo(StringTable.LookupString854());
                            ReportWriter2.Add(new Record(Connection(), Resources.errorSimpleRecoveryModelTransactionLogCaption, OperationTypes.Backup, database.Name, 0L, Plan().ID, DateTime.Now, 0, EnumResult.Warning));
                        }
                        break;
                    }

                    // False means the same database and type are already being backed up by
                    // another pass, so this attempt is skipped.
                    if (!m_runningBackups.TryBeginBackup(database, currentType))
                    {
                        Logger.Information(StringTable.LookupString855(), currentType, database.Name);
                        break;
                    }

                    try
                    {
                        try
                        {
                            m_scannedDatabaseCount++;

                            // Main pass only. Each backup file entry still marked NotUploaded is
                            // rebuilt from its name, type and date into the local folder path and
                            // queued again, or reported missing when the file is gone.
                            if (!isCopyOnlyPass && databaseSet != null)
                            {
                                foreach (DatabaseBackupSet backupSet in databaseSet.BackupSets)
                                {
                                    foreach (BackupFileEntry entry in backupSet.Files)
                                    {
                                        if (entry.Status != MSSQLBackupFileStatus.NotUploaded)
                                            continue;

                                        Logger.Warning(StringTable.LookupString856(), entry.HistoryPath, entry.BackupDate, entry.Type);
                                        string localPath = PathHelper.Combine(EngineSettings.Instance.GetMSSQLLocalFolder(m_databasePlan.InstanceName), SqlBackupFileName.Build(database.Name, entry.Type, entry.BackupDate));
                                        bool missing = false;
                                        try
                                        {
                                            PlanHistoryFile historyFile = null;
                                            FileVersion historyVersion = null;
                                            // A history file and version are attached only when
                                            // the entry has a DbId above zero. Otherwise the
                                            // record carries null history.
                                            if (entry.DbId > 0)
                                            {
                                                historyFile = new PlanHistoryFile(entry.HistoryPath);
                                                historyVersion = new FileVersion(historyFile, entry.BackupDate, entry.Size);
                                                historyVersion.isSimple = settings.IsSimple;
                                                historyVersion.DBId = entry.DbId;
                                                historyFile.Versions.Add(historyVersion);
                                            }
                                            // LSNs are zeroed for copy-only plans, the same as
                                            // when Catalog records are written further down.
                                            FileBackupRecord record = new FileBackupRecord(m_databasePlan.InstanceName, currentDatabaseName, entry.BackupSet.BackupDate, entry.Type, entry.BackupDate, entry.Size, entry.Id, localPath, Connection2, settings, historyFile, historyVersion, GetErrorTracker(), m_databasePlan.CopyOnly ? decimal.Zero : entry.Lsn, m_databasePlan.CopyOnly ? decimal.Zero : entry.DifferentialLsn);
                                            if (FileOps.Exists(localPath))
                                            {
                                                // When a destination path was stored, the record is
                                                // marked resumed and gets its old destination and
                                                // base paths, so the upload goes on to the same
                                                // place.
                                                if (!string.IsNullOrEmpty(entry.DestinationPath))
                                                {
                                                    record.SetIsResumed(true);
                                                    record.SetDestinationPath(entry.DestinationPath);
                                                    record.SetBasePath(entry.BasePath);
                                                }
                                                SetItemPath(record, false);
                                            }
                                            else
                                            {
                                                missing = true;
                                            }
                                        }
                                        catch (FileNotFoundException)
                                        {
                                            missing = true;
                                        }

                                        // A missing local file is reported as a failed record, and
                                        // its Catalog row is deleted. If it belonged to the backup
                                        // set the cache treats as the last full base, the base is
                                        // cleared and this run becomes Full. For example, cached
                                        // full date 10:00 with a missing file in the 10:00 set
                                        // turns a differential into a full backup.
                                        if (missing)
                                        {
                                            Logger.Error(StringTable.LookupString857(), entry.HistoryPath, entry.BackupDate);
                                            string message = string.Format(Resources.errorMissedDatabaseBackup, database.Name, localPath);
                                            Logger.Error(message);
                                            FileBackupRecord missedRecord = new FileBackupRecord(m_databasePlan.InstanceName, currentDatabaseName, backupDate, currentType, entry.BackupDate, 0L, -1, string.Empty, Connection2, settings, GetErrorTracker(), decimal.Zero, decimal.Zero);
                                            missedRecord.SetStatus(OperationStatus.Failed);
                                            missedRecord.SetError(new MissedBackupException(message));
                                            SetItemPath(missedRecord, false);
                                            ReportWriter2.Add(new Record(missedRecord, message));
                                            Catalog.DeleteRecord(entry.Id);
                                            if (currentType != BackupType.Full && GetDatabaseLastBackup(currentDatabaseName) == backupSet.BackupDate)
                                            {
                                                Logger.Error(StringTable.LookupString858(), currentType);
                                                SetDatabaseLastBackup(currentDatabaseName, DateTime.MinValue);
                                                currentType = BackupType.Full;
                                            }
                                        }
                                    }
                                }
                            }

                            // A new backup is taken only when the engine has not been interrupted,
                            // including by the orphan handling above.
                            if (InterruptReason == EngineInterruptedReason.None)
                            {
                                string fileName = SqlBackupFileName.Build(database.Name, currentType, backupDate);
                                string backupPath = PathHelper.Combine(EngineSettings.Instance.GetMSSQLLocalFolder(m_databasePlan.InstanceName), fileName);
                                // Set to false when DatabaseInfo.Backup throws
                                // CannotGetLsnException. The error is recorded, the LSN checks are
                                // skipped, and the file is still registered if it exists.
                                bool lsnAvailable = true;
                                try
                                {
                                    database.Backup(currentType, backupPath, useCompression, m_databasePlan.Verify, m_databasePlan.CopyOnly, cancelable);
                                }
                                catch (CannotGetLsnException lsnException)
                                {
                                    GetErrorCreator().CreateError(lsnException, Plan());
                                    lsnAvailable = false;
                                }

                                if (lsnAvailable)
                                {
                                    // A differential must be based on the newest full backup LSN
                                    // in Catalog for this destination. In the main pass a mismatch
                                    // calls RejectBackup, which makes the catch below retry as
                                    // Full. In the copy-only pass processing of this database
                                    // stops.
                                    if (currentType == BackupType.Differential)
                                    {
                                        if (!CheckLsnIsCorrect(currentDatabaseName, database.DifferentialBaseLsn))
                                        {
                                            if (isCopyOnlyPass)
                                            {
                                                break;
                                            }
                                            RejectBackup(DiffLsnDoNotMatchError.GetInstance(currentDatabaseName), backupPath, currentDatabaseName);
                                        }
                                    }
                                    else if (currentType == BackupType.Transaction && !m_databasePlan.CopyOnly && !CheckLogLsnIsCorrect(currentDatabaseName, database.FirstLsn, database.LastLsn))
                                    {
                                        if (isCopyOnlyPass)
                                        {
                                            Logger.Warning(StringTable.LookupString859());
                                            FileOps.Delete(backupPath);
                                            break;
                                        }
                                        RejectBackup(TlogLsnDoNotMatchError.GetInstance(currentDatabaseName), backupPath, currentDatabaseName);
                                    }
                                }

                                // A full backup becomes its own base. The cache is updated before
                                // registration, so the base-date check below finds a date.
                                if (currentType == BackupType.Full)
                                {
                                    SetDatabaseLastBackup(currentDatabaseName, backupDate);
                                }

                                // Registration, reporting and queueing happen only when the backup
                                // produced a file at backupPath.
                                if (FileOps.Exists(backupPath))
                                {
                                    // Full backups may also be copied to
                                    // CopyFullToAnotherLocation, with the target name formatted
                                    // from StringTable.LookupString860() and the database name. A
                                    // copy failure is recorded as an error but does not stop the
                                    // upload of the original.
                                    if (!string.IsNullOrEmpty(m_databasePlan.CopyFullToAnotherLocation) && currentType == BackupType.Full)
                                    {
                                        try
                                        {
                                            FileOps.Copy(backupPath, PathHelper.Combine(m_databasePlan.CopyFullToAnotherLocation, string.Format(StringTable.LookupString860(), database.Name)), true);
                                        }
                                        catch (Exception copyException)
                                        {
                                            GetErrorCollector().AddError(CannotCopyFullToAnotherLocationError.GetInstance(copyException, m_databasePlan.CopyFullToAnotherLocation));
                                            Logger.Error((object)StringTable.LookupString861(), copyException);
                                        }
                                    }

                                    long size = new MetadataFile(backupPath).GetLength();
                                    // The returned Catalog id goes into the FileBackupRecord,
                                    // which ties the upload to this row.
                                    int recordId = Catalog.AddBackupRecord(backupPath, currentType, database.Name, backupDate, m_databasePlan.InstanceName, m_databasePlan.CopyOnly ? decimal.Zero : database.CheckpointLsn, m_databasePlan.CopyOnly ? decimal.Zero : database.LastLsn);
                                    m_nDatabaseCount++;

                                    // The local backup is finished, so its in-progress entry is
                                    // removed, using the same key the progress callback uses.
                                    lock (m_ListBackupableLock)
                                    {
                                        for (int i = 0; i < inProgressFiles.Count; i++)
                                        {
                                            if (inProgressFiles[i].FiniName == string.Concat(StringTable.LookupString851(), database.Name))
                                            {
                                                inProgressFiles.Remove(inProgressFiles[i]);
                                                break;
                                            }
                                        }
                                    }

                                    if (InterruptReason == EngineInterruptedReason.None)
                                    {
                                        // Reaching here with no known full base throws. The outer
                                        // catch then reports the database as failed.
                                        if (GetDatabaseLastBackup(currentDatabaseName) == DateTime.MinValue)
                                        {
                                            throw new Exception(StringTable.LookupString862());
                                        }

                                        DateTime baseDate;
                                        // Non-full backups take the newest Catalog date for the
                                        // current destination as their base. Full backups use
                                        // their own date from the cache.
                                        if (currentType != BackupType.Full)
                                        {
                                            baseDate = GetLastBackupDT(m_databasePlan.InstanceName, currentDatabaseName, Catalog.GetDestinationId(Connection()));
                                        }
                                        else
                                        {
                                            baseDate = GetDatabaseLastBackup(currentDatabaseName);
                                        }

                                        FileBackupRecord backupRecord = new FileBackupRecord(m_databasePlan.InstanceName, currentDatabaseName, baseDate, currentType, backupDate, size, recordId, backupPath, Connection2, settings, GetErrorTracker(), m_databasePlan.CopyOnly ? decimal.Zero : database.CheckpointLsn, m_databasePlan.CopyOnly ? decimal.Zero : database.LastLsn);
                                        // ProcessPendingFiles selects records by this flag, so
                                        // each pass uploads only what it created.
                                        backupRecord.IsCopyOnlyPass = isCopyOnlyPass;
                                        SetItemPath(backupRecord, false);
                                        createdRecords.Add(backupRecord);
                                    }
                                }
                            }
                        }
                        catch (SqlReBackupException)
                        {
                            Logger.Information(StringTable.LookupString863(), database.Name, currentType);
                            m_scannedDatabaseCount--;
                            m_runningBackups.EndBackup(database, currentType);
                            if (currentType == BackupType.Full)
                            {
                                throw;
                            }
                            currentType = BackupType.Full;
                            continue;
                        }
                        // The attempt finished without a retry request, so the retry loop ends.
                        break;
                    }
                    finally
                    {
                        // Runs on every exit from an attempt, including break and continue, so a
                        // reservation from TryBeginBackup is not left behind.
                        m_runningBackups.EndBackup(database, currentType);
                    }
                }
            }
            catch (Exception exception)
            {
                if (!cancelable.Cancelled)
                {
                    // The HRESULT is compared with E_NOT_ENOUGH_SPACE to tell a full disk from
                    // other IOExceptions.
                    int hresult = Marshal.GetHRForException(exception);
                    if (exception is InvalidDatabaseStateException)
                    {
                        Logger.Warning(exception.Message);
                    }
                    else if (exception is InvalidRecoveryModelException)
                    {
                        Logger.Warning(exception.Message);
                        GetErrorCreator().CreateSimpleRecoveryModelTransactionLogInfo(database.Name);
                        ReportWriter2.Add(new Record(Connection(), Resources.errorSimpleRecoveryModelTransactionLogCaption, OperationTypes.Backup, database.Name, 0L, Plan().ID, DateTime.Now, 0, EnumResult.Warning));
                        continue;
                    }
                    else if ((exception is IOException && hresult == E_NOT_ENOUGH_SPACE) || exception is SqlNotEnoughSpaceInTempException)
                    {
                        Logger.Warning(exception.Message);
                    }
                    else
                    {
                        GetErrorCollector().AddError(MsSqlCommonError.GetInstance(exception));
                        m_nErrosCount++;
                        m_sLastError = exception.Message;
                        Logger.Error((object)string.Format(StringTable.LookupString864(), database.Name), exception);
                    }

                    // The failed record uses backupDate as both base and backup date, size 0 and
                    // id -1, because no backup file was registered.
                    FileBackupRecord failedRecord = new FileBackupRecord(m_databasePlan.InstanceName, currentDatabaseName, backupDate, currentType, backupDate, 0L, -1, string.Empty, Connection2, settings, GetErrorTracker(), decimal.Zero, decimal.Zero);
                    failedRecord.SetStatus(OperationStatus.Failed);
                    failedRecord.SetError(exception);
                    SetItemPath(failedRecord, false);
                    ReportWriter2.Add(new Record(failedRecord, exception.Message));
                }
            }
        }

        Logger.Information(StringTable.LookupString865(), isCopyOnlyPass ? StringTable.LookupString867() : StringTable.LookupString866());
        // Waits for the records created in this call before returning, stopping early when the
        // cancelable operation is cancelled.
        BackupOperation.WaitAll(createdRecords, 5000, cancelable);
    }

    /// <summary>
    /// Compares a differential's base LSN with the full backup LSNs stored in Catalog for the
    /// current destination. When the sequence cannot be checked, it logs a warning, records the
    /// error and returns true, so the backup is kept.
    /// </summary>
    private bool CheckLsnIsCorrect(string databaseName, decimal lsnVariant)
    {
        decimal[] lsn = Catalog.GetFullBackupLsns(m_databasePlan.InstanceName, databaseName, Catalog.GetDestinationId(Connection()));

        try
        {
            return IsLsnSequenceValid(lsnVariant, lsn);
        }
        catch (UnableToCheckLsnSequenceException exception)
        {
            Logger.Warning(StringTable.LookupString868(), databaseName);
            exception.DbName = databaseName;
            GetErrorCreator().CreateError(exception, Plan());
            return true;
        }
    }

    /// <summary>
    /// Null or empty lsns counts as valid. Otherwise lsn must equal the largest stored LSN, and a
    /// largest value of zero throws UnableToCheckLsnSequenceException. For example, lsns {100, 250}
    /// with lsn 250 returns true, and with lsn 200 returns false.
    /// </summary>
    internal static bool IsLsnSequenceValid(decimal lsn, decimal[] lsns)
    {
        if (lsns == null || lsns.Length == 0)
        {
            return true;
        }
        var lastLSN = lsns.Max();
        if (lastLSN == 0)
            throw new UnableToCheckLsnSequenceException();
        if (lastLSN != lsn)
        {
            Logger.Warning(string.Format(StringTable.LookupString869(), lsn, lastLSN));
            return false;
        }
        return true;
    }

    /// <summary>
    /// Checks a new log backup's first and last LSN against the LSN records in Catalog for the
    /// current destination. When the chain cannot be checked, it reports the error and returns
    /// true.
    /// </summary>
    private bool CheckLogLsnIsCorrect(string databaseName, decimal firstLsn, decimal lastLsn)
    {
        LsnRecord[] backupLsns = Catalog.GetLsnRecords(m_databasePlan.InstanceName, databaseName, Catalog.GetDestinationId(Connection()));

        try
        {
            return CheckLsnChain(firstLsn, lastLsn, backupLsns);
        }
        catch (UnableToCheckLsnSequenceException exception)
        {
            Logger.Warning(StringTable.LookupString868(), databaseName);
            exception.DbName = databaseName;
            GetErrorCreator().CreateError(exception, Plan());
            return true;
        }
    }

    /// <summary>
    /// Compares the new log range with the stored record that has the largest LastLsn. Null or
    /// empty input, a record with no LSNs, or a record of another backup type counts as valid. A
    /// record whose LSNs are both zero throws UnableToCheckLsnSequenceException.
    /// </summary>
    internal static bool CheckLsnChain(decimal firstLsn, decimal lastLsn, LsnRecord[] lsnRecords)
    {
        int differenceLSN = 1;

        if (lsnRecords != null)
        {
            if (lsnRecords.Length == 0)
            {
                return true;
            }
            LsnRecord lastRecord =
                lsnRecords.First(x => x.LastLsn == lsnRecords.Max(q => q.LastLsn));

            if (!lastRecord.FirstLsn.HasValue && !lastRecord.LastLsn.HasValue)
            {
                return true;
            }
            if (lastRecord.FirstLsn == 0 && lastRecord.LastLsn == 0)
            {
                throw new UnableToCheckLsnSequenceException();
            }

            // After a full or differential backup, the new log's range must cover that backup's
            // LastLsn, since LastLsn + 1 > firstLsn and LastLsn <= lastLsn. For example, LastLsn
            // 500 with a log range of 450 to 900 passes.
            if (lastRecord.BackupType == BackupType.Full ||
                lastRecord.BackupType == BackupType.Differential)
            {
                if (!(lastRecord.LastLsn + differenceLSN > firstLsn && lastRecord.LastLsn <= lastLsn))
                {
                    Logger.Warning(string.Format(StringTable.LookupString871(), lastRecord.LastLsn, firstLsn, lastLsn));
                    return false;
                }
            }
            else if (lastRecord.BackupType == BackupType.Transaction)
            {
                if (lastRecord.LastLsn != firstLsn)
                {
                    Logger.Warning(string.Format(StringTable.LookupString870(), lastRecord.LastLsn, firstLsn));
                    return false;
                }
            }
        }
        return true;
    }

    /// <summary>
    /// Deletes the rejected local file, collects and reports the error, then throws
    /// SqlReBackupException, which the catch in BackupDatabases turns into a Full retry. It never
    /// returns normally.
    /// </summary>
    private void RejectBackup(BaseError error, string backupPath, string databaseName)
    {
        FileOps.Delete(backupPath);
        GetErrorCollector().AddError(error);
        ReportWriter2.Add(error, Connection(), OperationTypes.Backup, databaseName, 0L, Plan().ID, error.CaptionError);
        throw new SqlReBackupException(new List<SqlError>());
    }

    /// <summary>
    /// Main pass. It connects and reads server details, builds m_backupDatabaseList, and loads the
    /// server catalog into m_serverInfo. Then it runs BackupDatabases on m_JobBackupSQL and waits,
    /// runs the archive writer task and waits, and finally processes the main-pass pending files.
    /// </summary>
    private void Backup()
    {
        // A new tracker replaces the static one, so RunParallelBackup schedules onto the tracker
        // of the latest Backup call.
        m_JobBackupSQL = new TaskTracker();
        m_sqlConnection = new SqlServerConnection(m_databasePlan.InstanceName);
        m_sqlConnection.SetSecureConnection(m_databasePlan.SecureConnection);
        m_sqlConnection.IsWindowsAuthentication = m_databasePlan.WindowsAuthentication;
        // Login and password are set only when Windows authentication is off.
        if (!m_sqlConnection.IsWindowsAuthentication)
        {
            m_sqlConnection.Login = m_databasePlan.UserName;
            m_sqlConnection.Password = m_databasePlan.Password;
        }
        m_sSqlServerVersion = m_sqlConnection.GetVersion().ToString();
        m_edition = m_sqlConnection.GetEdition().ToString();
        Logger.Debug(string.Concat(StringTable.LookupString872(), m_sqlConnection.GetServerName()));

        // Names listed in an Included plan that are not on the server are logged, reported and
        // collected as DatabaseNotFoundError. The remaining databases are still backed up.
        switch (m_databasePlan.DatabaseSelectionType)
        {
            case DatabaseSelectionType.All:
                m_backupDatabaseList.AddRange(m_sqlConnection.GetDatabases());
                break;
            case DatabaseSelectionType.AllUser:
                m_backupDatabaseList.AddRange(m_sqlConnection.GetDatabases().FindAll(database => !database.IsSystem));
                break;
            case DatabaseSelectionType.AllSystem:
                m_backupDatabaseList.AddRange(m_sqlConnection.GetDatabases().FindAll(database => database.IsSystem));
                break;
            case DatabaseSelectionType.Included:
                foreach (string databaseName in m_databasePlan.Databases)
                {
                    // GetDatabases is queried again for every listed name and matched by ordinal,
                    // case-sensitive comparison.
                    DatabaseInfo database = m_sqlConnection.GetDatabases().Find(db => string.CompareOrdinal(db.Name, databaseName) == 0);
                    if (database != null)
                    {
                        m_backupDatabaseList.Add(database);
                    }
                    else
                    {
                        Logger.Error(StringTable.LookupString873(), databaseName);
                        ReportWriter2.Add(new Record(Connection2, Resources.strErrorDatabaseNotFound, OperationTypes.Backup, databaseName, 0L, ((BasePlan)m_databasePlan).ID, DateTime.Now, 0));
                        settingsDatabasesNotFound = true;
                        GetErrorCollector().AddError(DatabaseNotFoundError.GetInstance());
                    }
                }
                break;
            default:
                // Any other selection type stops the run.
                throw new ArgumentOutOfRangeException();
        }

        ToWebActionInfo(new SqlArchiveErrorContext(((BasePlan)m_databasePlan).ID, Catalog, GetPlanStatus(), GetErrorTracker()));
        BackupOptions backupSettings = GetBackupSettings2();
        backupSettings.UseCompression = !m_sqlConnection.SupportsBackupCompression() && ((BaseBackupPlan)m_databasePlan).UseCompression;
        // IsSimple is true for the database backup pass, and the archive task below sets it back
        // to false.
        backupSettings.IsSimple = true;
        Connection2.SetBackupOptions(true, backupSettings);
        EngineSettings.Instance.FindShareAndConnect(EngineSettings.Instance.MSSQLLocalFolder);
        // Existing backup sets on the destination come from the server catalog. BackupDatabases
        // also accepts a null serverInfo and then treats each database as having no full backup.
        ServerCatalog serverCatalog = ServerCatalog.Load(Connection2, true);
        m_serverInfo = serverCatalog.GetServer(m_databasePlan.InstanceName);
        // Native backup compression is requested only when the plan enables it and the server
        // supports it.
        bool useCompression = ((BaseBackupPlan)m_databasePlan).UseCompression && m_sqlConnection.SupportsBackupCompression();
        CancellationSource backupCancellation = new CancellationSource();

        // Exceptions inside the pass, including the one ThrowIfCancelled raises after a cancel,
        // are logged and do not leave the task.
        m_JobBackupSQL.RunTask(() =>
        {
            try
            {
                Logger.Information(string.Concat(StringTable.LookupString882(), GetRestoreBudget.ToString()));
                using (new CancelableSubscription(backupCancellation, cancelState))
                {
                    BackupDatabases(m_backupDatabaseList, backupSettings, useCompression, m_serverInfo, GetRestoreBudget, false, backupCancellation);
                    CloudTypeMatcher.ThrowIfCancelled(backupCancellation);
                }
                Logger.Information(StringTable.LookupString883());
            }
            catch (Exception ex)
            {
                Logger.Error(StringTable.LookupString884());
                Logger.Error((object)ex.Message, ex);
            }
        }, backupCancellation);
        m_JobBackupSQL.WaitForAll();

        // Runs only when not interrupted and the base GetRestoreBudget() check passes. Each
        // operation of the archive history is routed through SetItemPath. The task then clears the
        // description, saves the status and flushes the pending-bytes queue.
        m_JobBackupSQL.RunTask(() =>
        {
            if (InterruptReason == EngineInterruptedReason.None && ((BackupEngineBase)this).GetRestoreBudget())
            {
                backupSettings.IsSimple = false;
                backupSettings.UseCompression = ((BaseBackupPlan)m_databasePlan).UseCompression;
                BackupFileProcessor processor = new BackupFileProcessor(backupSettings, BackupJob, Plan().ID, cancelState);
                using (BackupHistory history = ArchiveWriter.Create(backupSettings, BackupJob, processor, Plan().ID, false, cancelState, ToWebActionInfo(m_databasePlan), GetErrorTracker(), null, null))
                {
                    history.AddOperationHandler((sender, e) => SetItemPath(e.Params, false));
                    ToWebActionInfo(history);
                }
            }
            ((CopyStatus)GetPlanStatus()).Description = string.Empty;
            ((CopyStatus)GetPlanStatus()).Save();
            GetPendingBytes().FlushQueue();
        }, cancelState);
        m_JobBackupSQL.WaitForAll();

        // The pending-bytes queue is finished before main-pass records are processed.
        // isCopyOnlyPass false leaves records of any running copy-only pass in m_pendingFiles.
        GetPendingBytes().Finish();
        ProcessPendingFiles(useCompression, false);
    }

    /// <summary>
    /// Takes a snapshot under the lock, so SetItemPath can keep adding while the snapshot is
    /// processed in parallel. Only records whose IsCopyOnlyPass matches are processed. A failure is
    /// logged and leaves the record in m_pendingFiles, and processed records are removed at the
    /// end.
    /// </summary>
    private void ProcessPendingFiles(bool verifyAfterUpload, bool isCopyOnlyPass = false)
    {
        List<FileBackupRecord> processedFiles = new List<FileBackupRecord>();
        List<FileBackupRecord> pendingSnapshot;
        lock (m_pendingFiles)
        {
            pendingSnapshot = new List<FileBackupRecord>(m_pendingFiles);
        }
        Logger.Debug(StringTable.LookupString874(), pendingSnapshot.Count, isCopyOnlyPass);
        Parallel.ForEach(pendingSnapshot, file =>
        {
            try
            {
                if (file.IsCopyOnlyPass == isCopyOnlyPass)
                {
                    file.Process(Catalog, verifyAfterUpload);
                    // processedFiles is locked because Parallel.ForEach bodies add to it
                    // concurrently.
                    lock (processedFiles)
                    {
                        processedFiles.Add(file);
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Error(StringTable.LookupString885(), (object)ex);
            }
        });
        Logger.Debug(StringTable.LookupString875(), processedFiles.Count);
        lock (m_pendingFiles)
        {
            for (int i = 0; i < processedFiles.Count; i++)
            {
                m_pendingFiles.Remove(processedFiles[i]);
            }
        }
    }

    /// <summary>
    /// Enum.Parse throws for a name that is not a BackupType member, before any work is scheduled.
    /// </summary>
    public override void RunParallelJob(string backupType)
    {
        RunParallelBackup((BackupType)Enum.Parse(typeof(BackupType), backupType));
    }

    /// <summary>
    /// Starts a copy-only pass on m_JobBackupSQL and returns without waiting for it. A request made
    /// while another parallel pass is running is logged and refused.
    /// </summary>
    private void RunParallelBackup(BackupType backupType)
    {
        lock (m_JobBackupSQL)
        {
            if (m_bBackupFull)
            {
                Logger.Warning(StringTable.LookupString876(), backupType);
                return;
            }
            m_bBackupFull = true;
        }

        CancellationSource backupCancellation = new CancellationSource();
        BackupOptions backupSettings = GetBackupSettings2();
        backupSettings.IsSimple = true;
        bool useCompression = ((BaseBackupPlan)m_databasePlan).UseCompression && m_sqlConnection.SupportsBackupCompression();

        m_JobBackupSQL.RunTask(() =>
        {
            try
            {
                Logger.Information(string.Concat(StringTable.LookupString886(), backupType.ToString()));
                using (new CancelableSubscription(backupCancellation, cancelState))
                {
                    // Uses the database list and server info loaded by Backup, with isCopyOnlyPass
                    // true, so orphan re-queueing is skipped and databases without a usable base
                    // are dropped.
                    BackupDatabases(m_backupDatabaseList, backupSettings, useCompression, m_serverInfo, backupType, true, backupCancellation);
                    CloudTypeMatcher.ThrowIfCancelled(backupCancellation);
                }

                Thread.Sleep(1500);

                // Processes only the records flagged by this pass.
                ProcessPendingFiles(useCompression, true);
                Logger.Information(StringTable.LookupString887());
            }
            catch (Exception ex)
            {
                Logger.Error(StringTable.LookupString888());
                Logger.Error((object)ex.Message, ex);
            }
            finally
            {
                // Cleared in finally, so a failed pass does not block later parallel requests.
                lock (m_JobBackupSQL)
                {
                    m_bBackupFull = false;
                }
            }
        }, backupCancellation);
    }

    /// <summary>
    /// Does nothing until Backup has loaded m_serverInfo. It collects files past the retention
    /// policy for the primary destination, and for hybrid plans also the hybrid one, then queues
    /// them all as one delete batch.
    /// </summary>
    protected override void OnQueueReady(DataWriter writer)
    {
        if (m_serverInfo == null || m_backupDatabaseList == null)
        {
            return;
        }

        ((BackupSession)BackupJob).PrepareDeletion();
        int filesToDeleteCount = 0;
        List<FolderDeleteRequest> deleteRequests = CollectExpiredFiles(m_serverInfo, m_backupDatabaseList, Connection2, ((BaseBackupPlan)m_databasePlan).GetRetentionPolicy());

        if (Plan().IsHybrid())
        {
            ((BackupSession)BackupJob).PrepareDeletion();
            // The Catalog destination id is switched to the hybrid destination while scanning and
            // restored in finally, so later Catalog calls still target the primary destination.
            int destinationId = Catalog.GetDestinationId(Connection2);
            try
            {
                BaseConnection hybridConnection = Plan().GetActualHybridConnection();
                ServerInfo hybridServerInfo = ServerCatalog.Load(hybridConnection, true).GetServer(m_databasePlan.InstanceName);
                int hybridDestinationId = Catalog.GetDestinationId(hybridConnection);
                Catalog.SetDestinationId(hybridDestinationId);
                List<FolderDeleteRequest> hybridRequests = CollectExpiredFiles(hybridServerInfo, m_backupDatabaseList, hybridConnection, ((BaseBackupPlan)m_databasePlan).GetRetentionPolicy());
                deleteRequests.AddRange(hybridRequests);
            }
            finally
            {
                Catalog.SetDestinationId(destinationId);
            }
        }

        filesToDeleteCount = deleteRequests.Count;
        GetPlanStatus().FilesToDeleteCount = filesToDeleteCount;
        Logger.Information(StringTable.LookupString877(), filesToDeleteCount);
        QueueDeleteBatch(writer, new List<BackupOperation>(deleteRequests));
    }

    /// <summary>
    /// The expiry handler appends each reported request. Databases with no backup set on that
    /// server are skipped.
    /// </summary>
    private List<FolderDeleteRequest> CollectExpiredFiles(ServerInfo serverInfo, List<DatabaseInfo> databases, BaseConnection connection, RetentionPolicy retentionPolicy)
    {
        List<FolderDeleteRequest> collectedFiles = new List<FolderDeleteRequest>();
        RetentionScanner scanner = new RetentionScanner(retentionPolicy, connection);
        scanner.AddExpiredHandler((sender, e) => collectedFiles.Add(e.Params));
        foreach (DatabaseInfo database in databases)
        {
            ServerDatabaseSet databaseSet = serverInfo.GetDatabase(database.Name);
            if (databaseSet != null)
            {
                scanner.Scan(databaseSet);
            }
        }
        return collectedFiles;
    }

    /// <summary>
    /// For FileBackupRecords, sets the plan's base path when one is returned, and adds the record
    /// to m_pendingFiles for ProcessPendingFiles. Every operation is then passed to the base
    /// implementation.
    /// </summary>
    protected override void SetItemPath(BackupOperation operation, bool isResumed = false)
    {
        if (operation is FileBackupRecord)
        {
            string basePath = base.ToWebActionInfo(m_databasePlan);
            if (operation is BackupItemWithPath && !string.IsNullOrEmpty(basePath))
            {
                ((BackupItemWithPath)operation).SetBasePath(basePath);
            }
            lock (m_pendingFiles)
            {
                m_pendingFiles.Add(operation as FileBackupRecord);
            }
        }
        base.SetItemPath(operation, isResumed);
    }

    /// <summary>
    /// The engine's operation errors are classified by SqlBackupErrorHandler.
    /// </summary>
    protected override OperationErrorHandler GetAvailableRestore()
    {
        return new SqlBackupErrorHandler(GetErrorTracker());
    }

    /// <summary>
    /// Copies the errors gathered by the handler that RaisePlanFlag returns into this engine's
    /// collector before the base resolution runs. The cast fails if that handler is not a
    /// SqlBackupErrorHandler.
    /// </summary>
    protected override void ResolveErrors()
    {
        foreach (BaseError error in ((SqlBackupErrorHandler)RaisePlanFlag()).GetErrorCollector().GetListCurrentErrors())
        {
            GetErrorCollector().AddError(error);
        }
        base.ResolveErrors();
    }

    /// <summary>
    /// A PlanAlreadyRunningException becomes AnotherMSSQLPlanIsRunning. Other exceptions keep the
    /// base mapping.
    /// </summary>
    protected override BaseError CreateRunError(Exception exception)
    {
        if (exception is PlanAlreadyRunningException)
        {
            return AnotherMSSQLPlanIsRunning.GetInstance();
        }
        return base.CreateRunError(exception);
    }

    /// <summary>
    /// Holding stopLock makes the stopped check and the interrupt one step, so an engine that has
    /// already stopped ignores further interrupts.
    /// </summary>
    internal override void Interrupt(EngineInterruptedReason reason)
    {
        lock (this.stopLock)
        {
            if (this.isStopped)
            {
                return;
            }
            base.Interrupt(reason);
        }
    }

    /// <summary>
    /// Transaction-log runs send a notification only when the run failed. Other backup types defer
    /// to the base rule.
    /// </summary>
    public override bool ShouldSendNotification
    {
        get
        {
            if (GetRestoreBudget == BackupType.Transaction && ((CopyStatus)GetPlanStatus()).Mode != ExecutionStatus.Failed)
            {
                return false;
            }
            return base.ShouldSendNotification;
        }
    }

    protected override bool IsCloudAccount
    {
        get { return true; }
    }

    /// <summary>
    /// Builds one entry per FileBackupRecord in the pending-bytes operations and sends the SQL
    /// Server notification through the MBS proxy. When the send returns false and
    /// SendNotificationToEndUser is set, only the session guid is logged and the method returns.
    /// </summary>
    protected override void SendFinishedMbsNotification()
    {
        List<HistoryFile> pls = new List<HistoryFile>();
        List<Mbs.SQLDatabaseBackupInfo> lsDatabases;
        Mbs.BackupNotificationSQLServer notification;

        if (GetPendingBytes() != null)
        {
            foreach (BackupOperation operation in GetPendingBytes().Operations)
            {
                if (operation is FileBackupRecord)
                {
                    HistoryFile pl = new HistoryFile();
                    pl.Type = ((FileBackupRecord)operation).BackupType;
                    pl.Name = ((FileBackupRecord)operation).DatabaseName;
                    pl.Message = operation.ErrorMessage;
                    pl.Status = operation.Status;
                    pl.Length = ((FileBackupRecord)operation).Size;
                    pls.Add(pl);
                }
            }
        }

        lsDatabases = new List<Mbs.SQLDatabaseBackupInfo>();
        foreach (var pl in pls)
        {
            lsDatabases.Add(GetSQLDatabaseBackupInfo(pl));
        }

        notification = new Mbs.BackupNotificationSQLServer();

        ToWebActionInfo(notification);

        notification.Databases = lsDatabases.ToArray();
        notification.DatabasesCopied = GetPlanStatus().UploadedDatabaseCount;
        notification.DatabasesFailed = GetPlanStatus().TotalFailedFileCount;
        notification.DatabasesScanned = m_scannedDatabaseCount;
        notification.InstanceName = m_databasePlan.InstanceName;
        notification.SqlVersion = m_sSqlServerVersion;

        if (!WebService.MBS.BackupNotification2Proxy.BackupSQLNotification(notification, cancelState) && notification.SendNotificationToEndUser)
        {
            LogSessionGuid(notification.SessionID);
            return;
        }

        ToWebActionInfo(notification.SessionID);
    }

    protected override Mbs.BackupObjectTypes GetBackupObjectType()
    {
        return Mbs.BackupObjectTypes.SQLServer;
    }

    /// <summary>
    /// Same summary as the MBS notification, built with the WebService types and sent through the
    /// notification member.
    /// </summary>
    protected override void SendEmailNotification()
    {
        var pls = new List<HistoryFile>();
        List<WebService.SQLDatabaseBackupInfo> lsDatabases;
        WebService.BackupNotificationSQLServer notification;

        if (GetPendingBytes() != null)
        {
            foreach (BackupOperation operation in GetPendingBytes().Operations)
            {
                if (operation is FileBackupRecord)
                {
                    var pl = new HistoryFile();
                    pl.Type = ((FileBackupRecord)operation).BackupType;
                    pl.Name = ((FileBackupRecord)operation).DatabaseName;
                    pl.Message = operation.ErrorMessage;
                    pl.Status = operation.Status;
                    pl.Length = ((FileBackupRecord)operation).Size;
                    pls.Add(pl);
                }
            }
        }

        lsDatabases = new List<WebService.SQLDatabaseBackupInfo>();
        foreach (var pl in pls)
        {
            lsDatabases.Add(GetGMTSQLDatabaseBackupInfo(pl));
        }

        notification = new WebService.BackupNotificationSQLServer();

        ToWebActionInfo(notification);

        notification.Databases = lsDatabases.ToArray();
        notification.DatabasesCopied = GetPlanStatus().UploadedDatabaseCount;
        notification.DatabasesFailed = GetPlanStatus().TotalFailedFileCount;
        notification.DatabasesScanned = m_scannedDatabaseCount;
        notification.InstanceName = m_databasePlan.InstanceName;
        notification.SqlVersion = m_sSqlServerVersion;

        notification.BackupObjectType = WebService.BackupObjectTypes.SQLServer;

        this.notification.BackupSQLNotification(notification);
    }

    /// <summary>
    /// Writes the SMTP report from the same per-database summary, together with instance, version
    /// and the scanned, uploaded and failed counts.
    /// </summary>
    protected override void SendSmtpNotification()
    {
        var lsDatabases = new List<HistoryFile>();

        if (GetPendingBytes() != null)
        {
            foreach (BackupOperation operation in GetPendingBytes().Operations)
            {
                if (operation is FileBackupRecord)
                {
                    var pl = new HistoryFile();
                    pl.Type = ((FileBackupRecord)operation).BackupType;
                    pl.Name = ((FileBackupRecord)operation).DatabaseName;
                    pl.Message = operation.ErrorMessage;
                    pl.Status = operation.Status;
                    pl.Length = ((FileBackupRecord)operation).Size;
                    lsDatabases.Add(pl);
                }
            }
        }

        BuildReport().Write(m_databasePlan.InstanceName, m_sSqlServerVersion, m_scannedDatabaseCount, GetPlanStatus().UploadedDatabaseCount, GetPlanStatus().TotalFailedFileCount, lsDatabases);
    }

    /// <summary>
    /// Builds the event log text from product, plan, duration, the optional user and email,
    /// counters, and any pre or post action that was enabled and executed.
    /// </summary>
    protected override string GetEventLogMessage()
    {
        StringBuilder message = new StringBuilder();

        message.Append(StringTable.ProductLabel()).AppendLine(EngineSettings.ProductName);
        message.Append(StringTable.VersionLabel()).AppendLine(Assembly.GetExecutingAssembly().GetName().Version.ToString());
        message.Append(StringTable.PlanNameLabel()).AppendLine(Plan().Name);
        message.Append(StringTable.DestinationLabel()).AppendLine(Plan().GetActualConnection().DisplayName);
        message.AppendLine();

        message.Append(StringTable.DurationLabel()).AppendLine(TordaFenLogger.TimeSpanToString(((CopyStatus)GetPlanStatus()).ElapsedTime));
        if (!String.IsNullOrEmpty(EngineSettings.Instance.NotificationSettings.UserName))
        {
            message.Append(StringTable.UserNameLabel()).AppendLine(EngineSettings.Instance.NotificationSettings.UserName);
        }
        if (!String.IsNullOrEmpty(EngineSettings.Instance.NotificationSettings.Email))
        {
            message.Append(StringTable.EmailLabel()).AppendLine(EngineSettings.Instance.NotificationSettings.Email);
        }
        message.AppendLine();

        message.Append(StringTable.LookupString832()).Append(m_nDatabaseCount).AppendLine();
        message.Append(StringTable.LookupString878()).Append(GetPlanStatus().TotalUploadedFileCount).AppendLine();
        message.Append(StringTable.LookupString879()).Append(GetPlanStatus().TotalFailedFileCount).AppendLine();
        message.Append(StringTable.LookupString880()).Append(GetPlanStatus().TotalDeletedFileCount).AppendLine();
        message.AppendLine();

        message.Append(StringTable.UploadedSizeLabel()).Append(GetPlanStatus().TotalUploadedFileSize).AppendLine();
        message.Append(StringTable.NameLabel()).Append(Name()).AppendLine();
        message.AppendLine();

        if (Plan().Actions != null)
        {
            bool actionsWritten = false;
            BackupAction preAction = (BackupAction)Plan().Actions.Pre;
            BackupAction postAction = (BackupAction)Plan().Actions.Post;

            if (preAction != null && preAction.Enabled && preAction.Executed)
            {
                message.AppendFormat(StringTable.GetString431(), preAction.CommandLine).AppendLine();
                message.AppendFormat(StringTable.GetString432(), preAction.Failed ? StringTable.GetString434() : StringTable.GetString433()).AppendLine();
                actionsWritten = true;
            }
            if (postAction != null && postAction.Enabled && postAction.Executed)
            {
                message.AppendFormat(StringTable.GetString435(), postAction.CommandLine).AppendLine();
                message.AppendFormat(StringTable.GetString436(), postAction.Failed ? StringTable.GetString434() : StringTable.GetString433()).AppendLine();
                actionsWritten = true;
            }
            if (actionsWritten)
            {
                message.AppendLine();
            }
        }

        return message.ToString();
    }

    /// <summary>
    /// Maps one history entry to the MBS type. NotStarted and InProgress become NotProcessed, and
    /// Failed and Canceled become Error. An unknown type or status throws, which stops the
    /// notification that is being built.
    /// </summary>
    private static Mbs.SQLDatabaseBackupInfo GetSQLDatabaseBackupInfo(HistoryFile history)
    {
        var databaseBackupInfo = new Mbs.SQLDatabaseBackupInfo();

        switch (history.Type)
        {
            case BackupType.Full:
                databaseBackupInfo.BackupType = Mbs.SQLBackupType.Full;
                break;
            case BackupType.Differential:
                databaseBackupInfo.BackupType = Mbs.SQLBackupType.Differential;
                break;
            case BackupType.Transaction:
                databaseBackupInfo.BackupType = Mbs.SQLBackupType.Transaction;
                break;
            default:
                throw new ArgumentOutOfRangeException();
        }

        databaseBackupInfo.DatabaseName = history.Name;
        databaseBackupInfo.Message = history.Message;

        switch (history.Status)
        {
            case OperationStatus.NotStarted:
            case OperationStatus.InProgress:
                databaseBackupInfo.Result = Mbs.ActionCommandResult.NotProcessed;
                break;
            case OperationStatus.Success:
                databaseBackupInfo.Result = Mbs.ActionCommandResult.Success;
                break;
            case OperationStatus.Failed:
            case OperationStatus.Canceled:
                databaseBackupInfo.Result = Mbs.ActionCommandResult.Error;
                break;
            default:
                throw new ArgumentOutOfRangeException();
        }

        databaseBackupInfo.Size = history.Length;

        return databaseBackupInfo;
    }

    /// <summary>
    /// Same mapping as GetSQLDatabaseBackupInfo, producing the WebService types.
    /// </summary>
    private static WebService.SQLDatabaseBackupInfo GetGMTSQLDatabaseBackupInfo(HistoryFile history)
    {
        var databaseBackupInfo = new WebService.SQLDatabaseBackupInfo();

        switch (history.Type)
        {
            case BackupType.Full:
                databaseBackupInfo.BackupType = WebService.SQLBackupType.Full;
                break;
            case BackupType.Differential:
                databaseBackupInfo.BackupType = WebService.SQLBackupType.Differential;
                break;
            case BackupType.Transaction:
                databaseBackupInfo.BackupType = WebService.SQLBackupType.Transaction;
                break;
            default:
                throw new ArgumentOutOfRangeException();
        }

        databaseBackupInfo.DatabaseName = history.Name;
        databaseBackupInfo.Message = history.Message;

        switch (history.Status)
        {
            case OperationStatus.NotStarted:
            case OperationStatus.InProgress:
                databaseBackupInfo.Result = WebService.ActionCommandResult.NotProcessed;
                break;
            case OperationStatus.Success:
                databaseBackupInfo.Result = WebService.ActionCommandResult.Success;
                break;
            case OperationStatus.Failed:
            case OperationStatus.Canceled:
                databaseBackupInfo.Result = WebService.ActionCommandResult.Error;
                break;
            default:
                throw new ArgumentOutOfRangeException();
        }

        databaseBackupInfo.Size = history.Length;

        return databaseBackupInfo;
    }

    /// <summary>
    /// A Cleanup run keeps its kind. Otherwise the kind follows GetRestoreBudget, and any other
    /// backup type keeps the base kind.
    /// </summary>
    public override ArchiveKind GetRunMode()
    {
        ArchiveKind kind = base.GetRunMode();
        if (kind == ArchiveKind.Cleanup)
        {
            return ArchiveKind.Cleanup;
        }

        if (GetRestoreBudget == BackupType.Full)
        {
            kind = ArchiveKind.SqlFull;
        }
        else if (GetRestoreBudget == BackupType.Differential)
        {
            kind = ArchiveKind.SqlDifferential;
        }
        else if (GetRestoreBudget == BackupType.Transaction)
        {
            kind = ArchiveKind.SqlTransactionLog;
        }
        return kind;
    }

    /// <summary>
    /// Turns failed SQL backup operations into plan errors, keeping one counter for each of four
    /// failure kinds.
    /// </summary>
    private class SqlBackupErrorHandler : OperationErrorHandler
    {
        /// <summary>
        /// Incremented once per failed operation whose error is InvalidDatabaseStateException.
        /// </summary>
        public int GetEngine { get; private set; }

        /// <summary>
        /// Incremented once per failed operation whose error is InvalidRecoveryModelException.
        /// </summary>
        public int GetErrorTallies { get; private set; }

        /// <summary>
        /// Incremented once per failed operation whose error is MissedBackupException.
        /// </summary>
        public int GetAttempts { get; private set; }

        /// <summary>
        /// Incremented once per failed operation whose error is SqlNotEnoughSpaceInTempException.
        /// </summary>
        public int GetRetryLimit { get; private set; }

        public SqlBackupErrorHandler(BackupTaskContext context)
            : base(context)
        {
        }

        /// <summary>
        /// Failed operations with a known error kind are handled here and return early. The
        /// disk-full case adds an error without touching any counter. Other failures and all
        /// non-failed operations go to the base handler.
        /// </summary>
        public override void HandleOperationStatus(BackupOperation operation, EngineInterruptedReason reason)
        {
            if (operation.Status == OperationStatus.Failed && operation.Error != null)
            {
                int hresult = Marshal.GetHRForException(operation.Error);

                if (operation.Error is InvalidDatabaseStateException)
                {
                    GetErrorCollector().AddError(DatabaseHasInvalidState.GetInstance());
                    GetEngine++;
                    return;
                }

                if (operation.Error is InvalidRecoveryModelException)
                {
                    // A simple recovery model error is reported per database only for a
                    // FileBackupRecord. Any other operation type just gets a logged warning.
                    FileBackupRecord record = operation as FileBackupRecord;
                    if (record != null)
                    {
                        SimpleRecoveryModelTransactionLog error = SimpleRecoveryModelTransactionLog.GetInstance();
                        error.AppendSkipBase(record.DatabaseName);
                        ReportWriter2.Add(error, operation, GetPlanId(), OperationTypes.Backup);
                        GetErrorCollector().AddError(error);
                    }
                    else
                    {
                        Logger.Warning(StringTable.LookupString881());
                    }
                    GetErrorTallies++;
                    return;
                }

                if (operation.Error is MissedBackupException)
                {
                    GetErrorCollector().AddError(MissedBackupsError.GetInstance());
                    GetAttempts++;
                    return;
                }

                if (operation.Error is IOException && hresult == E_NOT_ENOUGH_SPACE)
                {
                    NotEnoughSpaceInDestination error = NotEnoughSpaceInDestination.GetInstance();
                    GetErrorCollector().AddError(error);
                    return;
                }

                if (operation.Error is SqlNotEnoughSpaceInTempException)
                {
                    GetErrorCollector().AddError(NotEnoughSpaceInTempError.GetInstance());
                    GetRetryLimit++;
                    return;
                }
            }

            base.HandleOperationStatus(operation, reason);
        }
    }
}
