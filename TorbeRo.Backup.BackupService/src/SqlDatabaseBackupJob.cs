/*
 * Restores SQL Server databases under a database restore plan and reports the per-database
 * results, held in _items, through several channels at the end of a run. Each reporting override
 * rebuilds the same summary: one DatabaseBase per result, always marked as a full backup, named by
 * the new database name when one is set, sized as the sum of its files, and counted as succeeded
 * or failed. ResolveErrors adds a single restore error, built from the first collected message,
 * when _totalFailedCount is positive. DatabaseResult pairs a planned database with its files and
 * status and builds output file names from a template. The constructor marks the plan status as
 * Running as soon as the runner is created.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using App.Strings;
using TorbeRo.Backup.Engine;
using TorbeRo.Backup.Engine.Cloud.Operation;
using TorbeRo.Backup.Engine.Plan;
using TorbeRo.Backup.Engine.Status;
using TorbeRo.Backup.Engine.Status.Error.Restore;
using TorbeRo.Backup.Engine.Utils;
using TorbeRo.Backup.Engine.WebService.MBS;
using TorbeRo.Base;
using TorbeRo.Client.SG.MBS;
using WebService = TorbeRo.Backup.Engine.WebService;

internal class SqlDatabaseBackupJob : RestoreRunner
{
    /// <summary>
    /// Messages from failed restores; ResolveErrors reads only index 0, so this list must be
    /// non-empty whenever _totalFailedCount is above zero.
    /// </summary>
    private readonly List<string> _errorMessages = new List<string>();
    /// <summary>
    /// One result per restored database; every notification and report below is built from this
    /// list, so an empty list yields zero counts and an empty database array.
    /// </summary>
    private readonly List<DatabaseResult> _items = new List<DatabaseResult>();
    /// <summary>
    /// SQL Server version sent with notifications and reports; it stays empty unless it is
    /// assigned.
    /// </summary>
    private string _sqlVersion = string.Empty;
    /// <summary>
    /// Failure count that decides whether ResolveErrors adds the restore-database error.
    /// </summary>
    private int _totalFailedCount;

    /// <summary>
    /// Saves Running on the plan status immediately, before any work starts; the cast assumes
    /// GetPlanStatus returns a CopyStatus.
    /// </summary>
    public SqlDatabaseBackupJob(IDatabaseRestorePlan plan)
        : base(plan)
    {
        ((CopyStatus)GetPlanStatus()).Save(ExecutionStatus.Running);
    }

    /// <summary>
    /// Typed view of the base RestorePlan; the cast holds because the constructor only accepts an
    /// IDatabaseRestorePlan.
    /// </summary>
    private IDatabaseRestorePlan DatabasePlan
    {
        get { return (IDatabaseRestorePlan)RestorePlan; }
    }

    /// <summary>
    ///     Inherted method
    /// </summary>
    protected override void ResolveErrors()
    {
        // The restore error is added before the base call, so the base sees it together with the
        // errors it resolves itself.
        if (_totalFailedCount > 0)
            GetErrorCollector().AddError(FailedRestoreDataBase.GetInstance(_errorMessages[0]));

        base.ResolveErrors();
    }

    #region Methods

    protected override bool IsCloudAccount
    {
        get
        {
            return true;
        }
    }

    /// <summary>
    /// Sends the end-of-run summary through BackupNotification2Proxy using the client-side
    /// notification types.
    /// </summary>
    protected override void SendFinishedMbsNotification()
    {
        var items = new List<DatabaseBase>();

        var totalSuccessfull = 0;
        var totalFailed = 0;

        foreach (var item in _items)
        {
            var databaseBackupInfo = new DatabaseBase();

            databaseBackupInfo.BackupType = BackupType.Full;
            // Prefers the name the database was restored under and falls back to the source name
            // only when NewDatabaseName is null; an empty string is kept as is.
            databaseBackupInfo.DatabaseName = item.Database.NewDatabaseName ?? item.Database.DatabaseName;
            databaseBackupInfo.Result = item.Status;

            items.Add(databaseBackupInfo);

            // Adds up the sizes of all files, so files of 100 and 250 give a size of 350; a result
            // with no files keeps the default size.
            foreach (var file in item.Files)
            {
                databaseBackupInfo.Size = databaseBackupInfo.Size + file.Size;
            }

            if (item.Status == OperationStatus.Succeeded)
            {
                totalSuccessfull++;
            }
            else
            {
                // Every status other than Succeeded, including Idle, Scheduled and Interrupted,
                // counts as failed here.
                totalFailed++;
            }
        }
        
        var instanceName = string.Empty;

        // Only a RestoreDatabasePlan carries a destination instance; any other plan type leaves
        // the instance name empty.
        if (DatabasePlan is RestoreDatabasePlan)
        {
            instanceName = ((RestoreDatabasePlan)DatabasePlan).DestinationInstanceName;
        }

        var notificationRequest = new BackupNotificationSQLServer();

        // Fills the fields shared with other runners before the SQL-specific fields are set.
        ToWebActionInfo(notificationRequest);
        
        notificationRequest.Databases = items.Select(DatabaseToSqlDatabaseBackupInfoNotification).ToArray();
        notificationRequest.DatabasesCopied = totalSuccessfull;
        notificationRequest.DatabasesFailed = totalFailed;
        // Every result is counted as scanned, so this always equals copied plus failed.
        notificationRequest.DatabasesScanned = items.Count;
        notificationRequest.InstanceName = instanceName;
        notificationRequest.SqlVersion = this._sqlVersion; 

        // When the proxy call returns false and the request asks for end-user notification, the
        // session ID is logged; in every other case it is passed to the ToWebActionInfo overload
        // instead.
        if (!BackupNotification2Proxy.BackupSQLNotification(notificationRequest, this.cancelState) && notificationRequest.SendNotificationToEndUser)
        {
            LogSessionGuid(notificationRequest.SessionID);
        }
        else
        {
            ToWebActionInfo(notificationRequest.SessionID);
        }
    }

    protected override BackupObjectTypes GetBackupObjectType()
    {
        return BackupObjectTypes.MSSQL;
    }

    #endregion Methods

  

    /// <summary>
    /// Maps BackupType one to one. Idle and Scheduled become Skipped, Succeeded becomes OK, and
    /// Failed and Interrupted become Error. Any other value throws ArgumentOutOfRangeException.
    /// Message is copied as is and is never set by the callers in this class.
    /// </summary>
    private static SQLDatabaseBackupInfo DatabaseToSqlDatabaseBackupInfoNotification(DatabaseBase item)
    {
        var notification = new SQLDatabaseBackupInfo();
        switch (item.BackupType)
        {
            case BackupType.Full:
                notification.BackupType = SQLBackupType.Full;
                break;
            case BackupType.Incremental:
                notification.BackupType = SQLBackupType.Incremental;
                break;
            case BackupType.Log:
                notification.BackupType = SQLBackupType.Log;
                break;
            default:
                throw new ArgumentOutOfRangeException();
        }

        notification.DatabaseName = item.DatabaseName;
        notification.Message = item.Message;
        switch (item.Result)
        {
            case OperationStatus.Idle:
                notification.Result = ActionCommandResult.Skipped;
                break;
            case OperationStatus.Scheduled:
                notification.Result = ActionCommandResult.Skipped;
                break;
            case OperationStatus.Succeeded:
                notification.Result = ActionCommandResult.OK;
                break;
            case OperationStatus.Failed:
                notification.Result = ActionCommandResult.Error;
                break;
            case OperationStatus.Interrupted:
                notification.Result = ActionCommandResult.Error;
                break;
            default:
                throw new ArgumentOutOfRangeException();
        }

        notification.Size = item.Size;

        return notification;
    }

    /// <summary>
    /// Performs the same mapping as the method above but produces the WebService types that
    /// SendEmailNotification needs.
    /// </summary>
    private static WebService.SQLDatabaseBackupInfo DatabaseToSqlDatabaseBackupInfoNotificationObsolete(DatabaseBase item)
    {
        var notification = new WebService.SQLDatabaseBackupInfo();
        switch (item.BackupType)
        {
            case BackupType.Full:
                notification.BackupType = WebService.SQLBackupType.Full;
                break;
            case BackupType.Incremental:
                notification.BackupType = WebService.SQLBackupType.Incremental;
                break;
            case BackupType.Log:
                notification.BackupType = WebService.SQLBackupType.Log;
                break;
            default:
                throw new ArgumentOutOfRangeException();
        }

        notification.DatabaseName = item.DatabaseName;
        notification.Message = item.Message;
        switch (item.Result)
        {
            case OperationStatus.Idle:
                notification.Result = WebService.ActionCommandResult.Skipped;
                break;
            case OperationStatus.Scheduled:
                notification.Result = WebService.ActionCommandResult.Skipped;
                break;
            case OperationStatus.Succeeded:
                notification.Result = WebService.ActionCommandResult.OK;
                break;
            case OperationStatus.Failed:
                notification.Result = WebService.ActionCommandResult.Error;
                break;
            case OperationStatus.Interrupted:
                notification.Result = WebService.ActionCommandResult.Error;
                break;
            default:
                throw new ArgumentOutOfRangeException();
        }

        notification.Size = item.Size;

        return notification;
    }

    /// <summary>
    /// Per-database restore state; it starts as Idle with an empty file list.
    /// </summary>
    private class DatabaseResult
    {
        public DatabaseResult(RestoreDatabase dataBasePlan)
        {
            Database = dataBasePlan;
            Files = new List<BackupFileEntry>();
            Status = OperationStatus.Idle;
        }

        public RestoreDatabase Database
        {
            get;
            private set;
        }

        public List<BackupFileEntry> Files
        {
            get;
            private set;
        }

        public string OutputPath
        {
            get;
            set;
        }

        public string NameTemplate
        {
            get;
            set;
        }

        /// <summary>
        /// With no template, naming is left to MessageGenerator. Otherwise two looked-up tokens are
        /// replaced by the database name and the file name. Then the text between each pair of
        /// percent signs is used as a .NET format string for file.Number. For example,
        /// "db_%000%.bak" with Number 7 gives "db_007.bak".
        /// </summary>
        public string ResolveName(BackupFileEntry file)
        {
            if (string.IsNullOrEmpty(NameTemplate))
            {
                return MessageGenerator.GenerateMessage(Database.DatabaseName, file.Name, file.Number);
            }

            var message = NameTemplate;
            message = message.Replace(StringTable.LookupString785(), Database.DatabaseName);
            message = message.Replace(StringTable.LookupString798(), MessageGenerator.GetFileName(file.Name));

            // Marks where the search resumes; after a successful replacement it is not advanced,
            // so scanning restarts from the same point in the rewritten text.
            var pos = 0;
            while (message.IndexOf('%', pos) >= 0)
            {
                var indexStartPattern = message.IndexOf('%', pos);
                if (indexStartPattern < 0)
                {
                    break;
                }

                // A lone percent sign with no closing partner ends the scan and stays in the
                // output unchanged.
                var indexEndPattern = message.IndexOf('%', indexStartPattern + 1);
                if (indexEndPattern < 0)
                {
                    break;
                }

                try
                {
                    // The text between the signs is the format; "%%" gives an empty format, which
                    // formats Number in its default way.
                    var fieldValue = file.Number.ToString(message.Substring(indexStartPattern + 1, indexEndPattern - indexStartPattern - 1));

                    // Removes the whole pattern, both signs included, and then inserts the
                    // formatted value at the same index.
                    message = message.Remove(indexStartPattern, indexEndPattern - indexStartPattern + 1);
                    message = message.Insert(indexStartPattern, fieldValue);
                }
                catch
                {
                    // When the format is rejected, the pattern stays in the text and the scan
                    // moves past its closing sign, so the next pair is tried.
                    pos = indexEndPattern + 1;
                }
            }

            return message;
        }

        /// <summary>
        /// Joins OutputPath with the resolved file name through PathHelper.
        /// </summary>
        public string ResolvePath(BackupFileEntry file)
        {
            return PathHelper.Combine(OutputPath, ResolveName(file));
        }

        public BackupFileEntry FirstFile
        {
            // Reads the first file directly, so it throws when Files is empty.
            get { return Files[0]; }
        }

        public OperationStatus Status
        {
            get;
            set;
        }
    }

    #region PlanRunner implementation overrides

    /// <summary>
    /// Builds the same summary as SendFinishedMbsNotification, but with the WebService types and an
    /// explicit MSSQL object type, and sends it through the notification member without checking
    /// any result.
    /// </summary>
    protected override void SendEmailNotification()
    {
        var items = new List<DatabaseBase>();

        var totalSuccessfull = 0;
        var totalFailed = 0;

        foreach (var item in _items)
        {
            var databaseBackupInfo = new DatabaseBase();

            databaseBackupInfo.BackupType = BackupType.Full;
            databaseBackupInfo.DatabaseName = item.Database.NewDatabaseName ?? item.Database.DatabaseName;
            databaseBackupInfo.Result = item.Status;

            items.Add(databaseBackupInfo);

            foreach (var file in item.Files)
            {
                databaseBackupInfo.Size = databaseBackupInfo.Size + file.Size;
            }

            if (item.Status == OperationStatus.Succeeded)
            {
                totalSuccessfull++;
            } else
            {
                totalFailed++;
            }
        }

        var instanceName = string.Empty;

        if (DatabasePlan is RestoreDatabasePlan)
        {
            instanceName = ((RestoreDatabasePlan)DatabasePlan).DestinationInstanceName;
        }

        var notificationRequest = new WebService.BackupNotificationSQLServer();
        ToWebActionInfo(notificationRequest);
            notificationRequest.Databases = items.Select(DatabaseToSqlDatabaseBackupInfoNotificationObsolete).ToArray();
            notificationRequest.DatabasesCopied = totalSuccessfull;
            notificationRequest.DatabasesFailed = totalFailed;
            notificationRequest.DatabasesScanned = items.Count;
            notificationRequest.InstanceName = instanceName;
            notificationRequest.SqlVersion = _sqlVersion;
            notificationRequest.BackupObjectType = WebService.BackupObjectTypes.MSSQL;

        this.notification.BackupSQLNotification(notificationRequest);
    }

    /// <summary>
    /// Builds the same summary but stores it in the report from BuildReport instead of sending a
    /// web request.
    /// </summary>
    protected override void SendSmtpNotification()
    {
        var items = new List<DatabaseBase>();

        var totalSuccessfull = 0;
        var totalFailed = 0;

        foreach (var item in this._items)
        {
            var databaseBackupInfo = new DatabaseBase();

            databaseBackupInfo.BackupType = BackupType.Full;
            databaseBackupInfo.DatabaseName = item.Database.NewDatabaseName ?? item.Database.DatabaseName;
            databaseBackupInfo.Result = item.Status;

            items.Add(databaseBackupInfo);

            // Aggregate starts from the current size and adds each file size, giving the same sum
            // as the loops above; for example, 0 + 100 + 250 = 350.
            databaseBackupInfo.Size = item.Files.Aggregate(databaseBackupInfo.Size, (current, file) => current + file.Size);

            if (item.Status == OperationStatus.Succeeded)
            {
                totalSuccessfull++;
            }
            else
            {
                totalFailed++;
            }
        }

        var instanceName = string.Empty;

        if (this.DatabasePlan is RestoreDatabasePlan)
        {
            instanceName = ((RestoreDatabasePlan)this.DatabasePlan).DestinationInstanceName;
        }

        BuildReport().PersistSqlDatabaseStatistics(instanceName, this._sqlVersion, items.Count, totalSuccessfull, totalFailed, items);
    }

    /// <summary>
    /// Overriden method
    /// </summary>
    protected override string GetEventLogMessage()
    {
        // Builds the plain-text event log entry. It covers product, version, plan and storage
        // headers, the elapsed time, an optional owner and email, the counts and uploaded size,
        // and any pre and post actions that were executed.
        var items = new List<DatabaseBase>();

        var totalSuccessfull = 0;
        var totalFailed = 0;

        foreach (var item in this._items)
        {
            var databaseBackupInfo = new DatabaseBase();

            databaseBackupInfo.BackupType = BackupType.Full;
            databaseBackupInfo.DatabaseName = item.Database.NewDatabaseName ?? item.Database.DatabaseName;
            databaseBackupInfo.Result = item.Status;

            items.Add(databaseBackupInfo);

            databaseBackupInfo.Size = item.Files.Aggregate(databaseBackupInfo.Size, (current, file) => current + file.Size);

            if (item.Status == OperationStatus.Succeeded)
            {
                totalSuccessfull++;
            }
            else
            {
                totalFailed++;
            }
        }

        var sb = new StringBuilder();

        sb.Append(StringTable.GetProductCaption());
        sb.Append(EngineSettings.ProductName);
        sb.Append(Environment.NewLine);
        sb.Append(StringTable.GetVersionCaption());
        // Reports the version of the assembly that is executing, not a version taken from the
        // plan.
        sb.Append(Assembly.GetExecutingAssembly().GetName().Version.ToString());
        sb.Append(Environment.NewLine);
        sb.Append(StringTable.GetBackupPlanCaption());
        sb.Append(Plan.Name);
        sb.Append(Environment.NewLine);
        sb.Append(StringTable.GetStorageCaption());
        sb.Append(Plan.GetActualConnection().DisplayName);
        sb.Append(Environment.NewLine); sb.Append(Environment.NewLine);

        sb.Append(StringTable.GetExecutionTimeCaption());
        sb.Append(TordaFenLogger.TimeSpanToString(((CopyStatus)this.GetPlanStatus()).ElapsedTime));
        sb.Append(Environment.NewLine);
        // Owner and email lines are written only when the notification settings hold a non-empty
        // value.
        if (!string.IsNullOrEmpty(EngineSettings.Instance.NotificationSettings.UserName))
        {
            sb.Append(StringTable.GetOwnerCaption());
            sb.Append(EngineSettings.Instance.NotificationSettings.UserName);
            sb.Append(Environment.NewLine);
        }

        if (!string.IsNullOrEmpty(EngineSettings.Instance.NotificationSettings.Email))
        {
            sb.Append(StringTable.GetEmailCaption());
            sb.Append(EngineSettings.Instance.NotificationSettings.Email);
            sb.Append(Environment.NewLine);
        }
        sb.Append(Environment.NewLine);
        sb.Append(StringTable.LookupString794());
        // The scanned count comes from the summary items.
        sb.Append(items.Count);
        sb.Append(Environment.NewLine);

        sb.Append(StringTable.LookupString795());
        // The success count is taken from the local counter built from _items.
        sb.Append(totalSuccessfull);
        sb.Append(Environment.NewLine);

        sb.Append(StringTable.LookupString796());
        // The failed and deleted figures come from the file counters on the plan status, not from
        // the local database counter.
        sb.Append(this.GetPlanStatus().TotalFailedFileCount);
        sb.Append(Environment.NewLine);

        sb.Append(StringTable.LookupString797());
        sb.Append(this.GetPlanStatus().TotalDeletedFileCount);
        sb.Append(Environment.NewLine); sb.Append(Environment.NewLine);

        sb.Append(StringTable.GetUploadedFileSizeCaption());
        sb.Append(this.GetPlanStatus().TotalUploadedFileSize);
        sb.Append(Environment.NewLine);
        sb.Append(StringTable.GetUploadedCaption());
        sb.Append(this.Name);
        sb.Append(Environment.NewLine); sb.Append(Environment.NewLine);

        // Each action is listed only when it is both enabled and executed; Failed chooses which of
        // two status strings is shown.
        if (this.Plan.Actions != null)
        {
            BackupAction action;

            bool addLineFeed = false;
            if (this.Plan.Actions.Pre != null)
            {
                action = this.Plan.Actions.Pre;

                if (action.Enabled && action.Executed)
                {
                    sb.AppendFormat(StringTable.GetString431(), action.CommandLine);
                    sb.Append(Environment.NewLine);
                    sb.AppendFormat(StringTable.GetString432(), action.Failed ? StringTable.GetString434() : StringTable.GetString433());
                    sb.Append(Environment.NewLine);
                    addLineFeed = true;
                }
            }

            if (this.Plan.Actions.Post != null)
            {
                action = this.Plan.Actions.Post;

                if (action.Enabled && action.Executed)
                {
                    sb.AppendFormat(StringTable.GetString435(), action.CommandLine);
                    sb.Append(Environment.NewLine);
                    sb.AppendFormat(StringTable.GetString436(), action.Failed ? StringTable.GetString434() : StringTable.GetString433());
                    sb.Append(Environment.NewLine);
                    addLineFeed = true;
                }
            }

            // A single blank line closes the actions section, and only when at least one action
            // was written.
            if (addLineFeed)
            {
                sb.Append(Environment.NewLine);
            }
        }

        return sb.ToString();
    }
    #endregion PlanRunner implementation overrides
}
