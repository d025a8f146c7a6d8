/*
 * Builds the plain-text summary of a file backup run. Each line is a localized label followed by a
 * value: product, engine version, plan name, connection name, elapsed time, optional user and
 * email, file counts, sizes, an optional differential size, deletion counts, and pre/post action
 * results. Blank lines separate the groups. Failed and warning counts and the deleted file text
 * come from the caller rather than from the status.
 */
using System;
using System.Text;
using TorbeRo.Backup.Engine;
using TorbeRo.Backup.Engine.Cloud.Connection;
using TorbeRo.Backup.Engine.Plan;
using TorbeRo.Backup.Engine.Status;
using TorbeRo.Base;

public static class FileBackupReportBuilder
{
    internal static string BuildReport(Plan plan, BaseConnection connection, PlanStatus status, int filesFailed, int filesWarning, int deletedOldVersionsCount, string deletedFileCountString)
    {
        StringBuilder stringBuilder = new StringBuilder();
        stringBuilder.Append(global::App.Strings.StringTable.DG() + EngineSettings.ProductName);
        stringBuilder.Append(Environment.NewLine);
        stringBuilder.Append(global::App.Strings.StringTable.Dg() + EngineSettings.GetEngineVersion());
        stringBuilder.Append(Environment.NewLine);
        stringBuilder.Append(global::App.Strings.StringTable.DH() + ((BasePlan)plan).Name);
        stringBuilder.Append(Environment.NewLine);
        // The connection name comes from the plan's actual connection, not from the connection
        // parameter, which is used only for differential support checks.
        stringBuilder.Append(global::App.Strings.StringTable.Dh() + ((BasePlan)plan).GetActualConnection().DisplayName);
        stringBuilder.Append(Environment.NewLine);
        stringBuilder.Append(Environment.NewLine);
        stringBuilder.Append(global::App.Strings.StringTable.DI() + TordaFenLogger.TimeSpanToString(((CopyStatus)status).ElapsedTime));
        stringBuilder.Append(Environment.NewLine);
        // User name and email lines are written only when the notification settings hold a
        // non-empty value, so either may be absent.
        if (!string.IsNullOrEmpty(EngineSettings.Instance.NotificationSettings.UserName))
        {
            stringBuilder.Append(global::App.Strings.StringTable.Di() + EngineSettings.Instance.NotificationSettings.UserName);
            stringBuilder.Append(Environment.NewLine);
        }
        if (!string.IsNullOrEmpty(EngineSettings.Instance.NotificationSettings.Email))
        {
            stringBuilder.Append(global::App.Strings.StringTable.DJ() + EngineSettings.Instance.NotificationSettings.Email);
            stringBuilder.Append(Environment.NewLine);
        }
        stringBuilder.Append(Environment.NewLine);
        stringBuilder.Append(global::App.Strings.StringTable.GetString424() + status.TotalScannedFileCount);
        stringBuilder.Append(Environment.NewLine);
        stringBuilder.Append(global::App.Strings.StringTable.GetString425() + filesFailed);
        stringBuilder.Append(Environment.NewLine);
        stringBuilder.Append(global::App.Strings.StringTable.Dk() + status.TotalUploadedFileCount);
        stringBuilder.Append(Environment.NewLine);
        stringBuilder.Append(global::App.Strings.StringTable.GetString426() + filesWarning);
        stringBuilder.Append(Environment.NewLine);
        stringBuilder.Append(Environment.NewLine);
        stringBuilder.Append(global::App.Strings.StringTable.GetString427() + status.TotalScannedFileSize);
        stringBuilder.Append(Environment.NewLine);
        stringBuilder.Append(global::App.Strings.StringTable.GetString428() + status.TotalDataSize);
        stringBuilder.Append(Environment.NewLine);
        stringBuilder.Append(global::App.Strings.StringTable.Dl() + status.TotalUploadedFileSize);
        stringBuilder.Append(Environment.NewLine);
        // The value -1 keeps the differential line out unless differential upload is on and the
        // connection supports the mode matching plan.IsSimple. For example, a simple plan on a
        // connection with IsSupportSimpleDifferential and 5000 uploaded bytes prints 5000, while a
        // value of 0 still prints nothing, because num must be positive.
        long num = -1L;
        if (plan.UseDifferentialUpload && ((plan.IsSimple && connection.IsSupportSimpleDifferential) || (!plan.IsSimple && connection.IsSupportAdvancedDifferential)))
        {
            num = status.TotalUploadedFileSize;
        }
        if (num > 0)
        {
            stringBuilder.Append(global::App.Strings.StringTable.GetString429() + num);
            stringBuilder.Append(Environment.NewLine);
        }
        stringBuilder.Append(Environment.NewLine);
        // deletedFileCountString is appended exactly as given, with no formatting applied here.
        stringBuilder.Append(global::App.Strings.StringTable.DM() + deletedFileCountString);
        stringBuilder.Append(Environment.NewLine);
        stringBuilder.Append(Environment.NewLine);
        // Only counts from 1 to int.MaxValue - 1 are printed, so 0 and int.MaxValue both skip the
        // line and its blank separator.
        if (deletedOldVersionsCount > 0 && deletedOldVersionsCount < int.MaxValue)
        {
            stringBuilder.AppendFormat(global::App.Strings.StringTable.GetString430(), deletedOldVersionsCount);
            stringBuilder.Append(Environment.NewLine);
            stringBuilder.Append(Environment.NewLine);
        }
        if (((BasePlan)plan).Actions != null)
        {
            // Tracks whether any action lines were written, so that the trailing blank line
            // appears only after at least one action.
            bool flag = false;
            // A pre action is reported only when it exists, is enabled and has executed; its
            // result reads GetString434 if Failed and GetString433 otherwise.
            if (((BasePlan)plan).Actions.Pre != null && ((BackupAction)((BasePlan)plan).Actions.Pre).Enabled && ((BackupAction)((BasePlan)plan).Actions.Pre).Executed)
            {
                stringBuilder.AppendFormat(global::App.Strings.StringTable.GetString431(), ((BackupAction)((BasePlan)plan).Actions.Pre).CommandLine);
                stringBuilder.Append(Environment.NewLine);
                stringBuilder.AppendFormat(global::App.Strings.StringTable.GetString432(), ((BackupAction)((BasePlan)plan).Actions.Pre).Failed ? global::App.Strings.StringTable.GetString434() : global::App.Strings.StringTable.GetString433());
                stringBuilder.Append(Environment.NewLine);
                flag = true;
            }
            // The post action follows the same three conditions and the same result wording as the
            // pre action.
            if (((BasePlan)plan).Actions.Post != null && ((BackupAction)((BasePlan)plan).Actions.Post).Enabled && ((BackupAction)((BasePlan)plan).Actions.Post).Executed)
            {
                stringBuilder.AppendFormat(global::App.Strings.StringTable.GetString435(), ((BackupAction)((BasePlan)plan).Actions.Post).CommandLine);
                stringBuilder.Append(Environment.NewLine);
                stringBuilder.AppendFormat(global::App.Strings.StringTable.GetString436(), ((BackupAction)((BasePlan)plan).Actions.Post).Failed ? global::App.Strings.StringTable.GetString434() : global::App.Strings.StringTable.GetString433());
                stringBuilder.Append(Environment.NewLine);
                flag = true;
            }
            if (flag)
            {
                stringBuilder.Append(Environment.NewLine);
            }
        }
        return stringBuilder.ToString();
    }
}
