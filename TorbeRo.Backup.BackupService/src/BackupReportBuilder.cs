/*
 * Builds the status notification and the plain-text report for an Oracle backup plan run, and
 * tracks background tasks until they finish. BuildOracleNotification and BuildReport both read the
 * plan context's status and connection. The plan's backup type goes through ToWebBackupType for
 * the notification and through GetBackupTypeName for the report text. TaskTracker uses one list
 * both to hold the tasks and as the monitor object: each task's continuation pulses it, and
 * WaitForAll waits on it until every tracked task has completed.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using TorbeRo.Backup.Engine;
using TorbeRo.Backup.Engine.Status;
using TorbeRo.Backup.Engine.Plan;
using TorbeRo.Backup.Engine.WebService;
using TorbeRo.Backup.Engine.Cloud.Connection;
using TorbeRo.Backup.Engine.Oracle;
using TorbeRo.Base;
using App.Strings;

#region notification

public static class BackupReportBuilder
{
    /// <summary>
    /// Lets the plan fill the shared notification fields through ApplyNotification first, then sets
    /// the Oracle-specific fields, the uploaded size and the result from the plan's current status.
    /// </summary>
    internal static BackupNotificationOracleServer BuildOracleNotification(IOracleBackupContext plan)
    {
        BackupNotificationOracleServer notification = new BackupNotificationOracleServer();

        plan.ApplyNotification(notification);

        ORABackupType oraType = ORABackupType.Data;

        oraType = ToWebBackupType(plan.BackupType());

        notification.BackupType = oraType;
        OracleDatabaseConnection oracleConnection = plan.OpenConnection();
        notification.DatabaseName = plan.DatabaseName();
        notification.InstanceName = oracleConnection.DatabaseSettings.InstanceName;
        notification.SqlVersion = plan.UserName();

        notification.Size = plan.Status().UploadedFileSize;

        // Completed maps to Success and Aborted maps to Aborted; any other mode, including one
        // that has not finished, is reported as Failed.
        if (plan.Status().Mode == ExecutionStatus.Completed)
        {
            notification.Result = ActionCommandResult.Success;
        }
        else if (plan.Status().Mode == ExecutionStatus.Aborted)
        {
            notification.Result = ActionCommandResult.Aborted;
        }
        else
        {
            notification.Result = ActionCommandResult.Failed;
        }

        return notification;
    }

    /// <summary>
    /// Maps the engine's Oracle backup type one-to-one onto the web-service enum; a value outside
    /// the four named cases falls back to Custom.
    /// </summary>
    public static ORABackupType ToWebBackupType(OracleBackupType type)
    {
        ORABackupType res = ORABackupType.Custom;

        switch (type)
        {
            case OracleBackupType.Data:
                res = ORABackupType.Data;
                break;
            case OracleBackupType.Archivelog:
                res = ORABackupType.Archivelog;
                break;
            case OracleBackupType.Custom:
                res = ORABackupType.Custom;
                break;
            case OracleBackupType.Mixed:
                res = ORABackupType.Mixed;
                break;
            default:
                break;
        }

        return res;
    }
    /// <summary>
    /// Returns the localized label for the backup type; a value outside the four named cases yields
    /// an empty string.
    /// </summary>
    public static string GetBackupTypeName(OracleBackupType type)
    {
        string res = string.Empty;

        switch (type)
        {
            case OracleBackupType.Data:
                res = StringTable.GetString623();
                break;
            case OracleBackupType.Archivelog:
                res = StringTable.GetString624();
                break;
            case OracleBackupType.Custom:
                res = StringTable.GetString625();
                break;
            case OracleBackupType.Mixed:
                res = StringTable.GetString626();
                break;
            default:
                break;
        }

        return res;
    }

    /// <summary>
    /// Writes a header block (product, version, plan, backup path, elapsed time, optional user and
    /// e-mail), a blank line, a database block with totals, and then an optional block of pre/post
    /// action results.
    /// </summary>
    internal static string BuildReport(IOracleBackupContext plan)
    {
        BasePlan basePlan = plan.Plan();
        PlanStatus status = plan.Status();
        StringBuilder body = new StringBuilder();

        body.Append(StringTable.ProductCaption());
        body.Append(EngineSettings.ProductName);
        body.Append(Environment.NewLine);

        body.Append(StringTable.VersionCaption());
        body.Append(Assembly.GetExecutingAssembly().GetName().Version.ToString());
        body.Append(Environment.NewLine);

        body.Append(StringTable.PlanCaption());
        body.Append(basePlan.Name);
        body.Append(Environment.NewLine);

        body.Append(StringTable.GetString627());
        body.Append(plan.OpenConnection().BackupPath);
        body.Append(Environment.NewLine);

        body.Append(StringTable.ElapsedTimeCaption());
        body.Append(TordaFenLogger.TimeSpanToString(status.ElapsedTime));
        body.Append(Environment.NewLine);

        // The user and e-mail lines come from the global notification settings and are written
        // only when those values are non-empty.
        if (!string.IsNullOrEmpty(EngineSettings.Instance.NotificationSettings.UserName))
        {
            body.Append(StringTable.UserCaption());
            body.Append(EngineSettings.Instance.NotificationSettings.UserName);
            body.Append(Environment.NewLine);
        }

        if (!string.IsNullOrEmpty(EngineSettings.Instance.NotificationSettings.Email))
        {
            body.Append(StringTable.EmailCaption());
            body.Append(EngineSettings.Instance.NotificationSettings.Email);
            body.Append(Environment.NewLine);
        }

        body.Append(Environment.NewLine);

        // The cast throws InvalidCastException if the plan's actual connection is not an
        // OracleDatabaseConnection.
        OracleDatabaseConnection oracleConnection = (OracleDatabaseConnection)basePlan.GetActualConnection();


        // No Environment.NewLine is appended between these four fields, so any line breaks come
        // from the StringTable texts themselves.
        body.Append(StringTable.GetString628());
        body.Append(StringTable.GetString629() + oracleConnection.DatabaseSettings.GetHost());
        body.Append(StringTable.GetString630() + plan.UserName());

        body.Append(StringTable.GetString631() + plan.DatabaseName());

        // The backup type line is written only when the plan reports itself as enabled.
        if (plan.IsEnabled())
        {
            string str = GetBackupTypeName(plan.BackupType());
            body.Append(StringTable.GetString632() + str);
            body.Append(Environment.NewLine);
        }

        body.Append(StringTable.TotalUploadedSizeCaption());
        body.Append(status.TotalUploadedFileSize);
        body.Append(Environment.NewLine);

        body.Append(StringTable.ErrorCountCaption());
        body.Append(status.TotalFailedFileCount);
        body.Append(Environment.NewLine);
        body.Append(Environment.NewLine);

        Actions actions = basePlan.Actions;
        if (actions != null)
        {
            // Records whether any action lines were written, so that the closing blank line
            // appears only when the action block is non-empty.
            bool flag = false;
            // An action is listed only when it exists, is enabled and actually ran; the second
            // line shows GetString434 if it failed and GetString433 otherwise.
            if (actions.Pre != null && actions.Pre.Enabled && actions.Pre.Executed)
            {
                body.AppendFormat(StringTable.GetString431(), actions.Pre.CommandLine);
                body.Append(Environment.NewLine);
                body.AppendFormat(StringTable.GetString432(), actions.Pre.Failed ? StringTable.GetString434() : StringTable.GetString433());
                body.Append(Environment.NewLine);

                flag = true;
            }

            if (actions.Post != null && actions.Post.Enabled && actions.Post.Executed)
            {
                body.AppendFormat(StringTable.GetString435(), actions.Post.CommandLine);
                body.Append(Environment.NewLine);
                body.AppendFormat(StringTable.GetString436(), actions.Post.Failed ? StringTable.GetString434() : StringTable.GetString433());
                body.Append(Environment.NewLine);

                flag = true;
            }

            if (flag)
            {
                body.Append(Environment.NewLine);
            }
        }

        return body.ToString();
    }


}

#endregion notification


/// <summary>
/// Starts actions as thread-pool tasks and lets a caller block until all of them have completed.
/// </summary>
class TaskTracker
{
    /// <summary>
    /// This list also serves as the lock and the Monitor object, so every read or change of it
    /// happens under lock (tasks).
    /// </summary>
    private List<Task> tasks = new List<Task>();

    public TaskTracker()
    { }

    /// <summary>
    /// The task is started and its continuation is registered inside the lock. A continuation that
    /// fires at once still has to wait for the lock, so its pulse comes after the task is in the
    /// list.
    /// </summary>
    public void RunTask(Action action, TorbeRo.Base.StreamImpl.ICancelable operation)
    {
        lock (tasks)
        {
            Task task = Task.Factory.StartNew(action);
            task.ContinueWith(Task_Continue);
            tasks.Add(task);
        }
    }

    /// <summary>
    /// Each pass drops completed tasks and, at the first unfinished one, waits for a pulse before
    /// it scans again. The loop ends only when a full pass finds nothing unfinished, which leaves
    /// the list empty.
    /// </summary>
    public void WaitForAll()
    {
        lock (tasks)
        {
            int uncompleted;
            do
            {
                uncompleted = 0;

                List<Task> toClose = new List<Task>();

                foreach (Task t in tasks)
                { 
                    if (t.IsCompleted)
                    {
                        toClose.Add(t);
                    }
                    else
                    {
                        uncompleted++;
                        // Wait releases the lock so that continuations and RunTask can run. Any
                        // finishing task may send the pulse, not only this one, so the loop
                        // rescans from the start afterwards.
                        Monitor.Wait(tasks);
                        break;
                    }
                }

                foreach (var t in toClose)
                {
                    tasks.Remove(t);
                }
            } while (uncompleted != 0);
        }
    }

    /// <summary>
    /// Runs after each task ends, whether it succeeded or faulted. Pulse is only legal while the
    /// lock is held, and any exception is logged rather than rethrown.
    /// </summary>
    private void Task_Continue(Task t)
    {
        try
        {
            lock (tasks)
            {
                Monitor.Pulse(tasks);
            }
        }
        catch (Exception ex)
        {
            Logger.Error(ex.Message, ex);
        }
    }
}
