/*
 * Builds plain-text reports for VM backup and deletion runs, and sends VM notifications built from
 * counts alone. Both report methods append StringTable-labelled lines in a fixed order: product,
 * assembly version and plan, connection details, elapsed time, optional user and email, counts,
 * sizes and name, then any executed pre/post actions. The two notification helpers either fill a
 * BackupNotificationVMWare or pass counts to the engine's report builder, with no per-machine
 * entries.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Text;
using App.Strings;
using TorbeRo.Backup.Engine;
using TorbeRo.Backup.Engine.Plan;
using TorbeRo.Backup.Engine.Status;
using TorbeRo.Base;
using WebService = TorbeRo.Backup.Engine.WebService;

public static class VmReportBuilder
{
    /// <summary>
    /// Tasks are counted only when context is non-null; with a null context both counts stay zero
    /// and tasks is not read. Example: 3 tasks of which 2 have AllFilesPending() true gives
    /// succeeded 2, failed 1.
    /// </summary>
    internal static string BuildBackupReport(ArchiveErrorContext context, List<VmBackupTask> tasks, BasePlan plan, PlanStatus status, string name)
    {
        int failed = 0;
        int succeeded = 0;
        if (context != null)
        {
            foreach (VmBackupTask task in tasks)
            {
                if (task.AllFilesPending())
                {
                    succeeded++;
                }
                else
                {
                    failed++;
                }
            }
        }

        StringBuilder report = new StringBuilder();
        report.Append(StringTable.DG()).Append(EngineSettings.ProductName).AppendLine();
        // The version shown is that of the assembly running this code.
        report.Append(StringTable.Dg()).Append(Assembly.GetExecutingAssembly().GetName().Version.ToString()).AppendLine();
        report.Append(StringTable.DH()).Append(plan.Name).AppendLine();
        report.Append(StringTable.Dh()).Append(plan.GetActualConnection().DisplayName).AppendLine();
        report.AppendLine();
        report.Append(StringTable.DI()).Append(TordaFenLogger.TimeSpanToString(status.ElapsedTime)).AppendLine();

        // The user and email lines are written only when the setting is neither null nor empty.
        string userName = EngineSettings.Instance.NotificationSettings.UserName;
        if (!string.IsNullOrEmpty(userName))
        {
            report.Append(StringTable.Di()).Append(userName).AppendLine();
        }
        string email = EngineSettings.Instance.NotificationSettings.Email;
        if (!string.IsNullOrEmpty(email))
        {
            report.Append(StringTable.DJ()).Append(email).AppendLine();
        }
        report.AppendLine();

        report.Append(StringTable.LookupString979()).Append(succeeded).AppendLine();
        report.Append(StringTable.Dk()).Append(status.TotalUploadedFileCount).AppendLine();
        report.Append(StringTable.LookupString980()).Append(failed).AppendLine();
        report.Append(StringTable.DL()).Append(status.TotalDeletedFileCount).AppendLine();
        report.AppendLine();

        report.Append(StringTable.Dl()).Append(status.TotalUploadedFileSize).AppendLine();
        report.Append(StringTable.DM()).Append(name).AppendLine();
        report.AppendLine();

        // Each of the pre and post actions is listed only when it is non-null, enabled and
        // executed. Its status uses GetString434 when Failed and GetString433 otherwise. The
        // trailing blank line is written only if at least one was listed.
        if (plan.Actions != null)
        {
            bool actionsListed = false;
            BackupAction preAction = plan.Actions.Pre;
            if (preAction != null && preAction.Enabled && preAction.Executed)
            {
                report.AppendFormat(StringTable.GetString431(), preAction.CommandLine).AppendLine();
                report.AppendFormat(StringTable.GetString432(), preAction.Failed ? StringTable.GetString434() : StringTable.GetString433()).AppendLine();
                actionsListed = true;
            }
            BackupAction postAction = plan.Actions.Post;
            if (postAction != null && postAction.Enabled && postAction.Executed)
            {
                report.AppendFormat(StringTable.GetString435(), postAction.CommandLine).AppendLine();
                report.AppendFormat(StringTable.GetString436(), postAction.Failed ? StringTable.GetString434() : StringTable.GetString433()).AppendLine();
                actionsListed = true;
            }
            if (actionsListed)
            {
                report.AppendLine();
            }
        }
        return report.ToString();
    }

    /// <summary>
    /// Same layout as the backup report, except the connection appears as its backup path and
    /// bucket. The counts come from the caller rather than from tasks, and objectName is formatted
    /// into their labels.
    /// </summary>
    internal static string BuildDeletionReport(BasePlan plan, PlanStatus status, string name, int succeeded, int failed, string objectName)
    {
        StringBuilder report = new StringBuilder();
        report.Append(StringTable.DG()).Append(EngineSettings.ProductName).AppendLine();
        report.Append(StringTable.Dg()).Append(Assembly.GetExecutingAssembly().GetName().Version.ToString()).AppendLine();
        report.Append(StringTable.DH()).Append(plan.Name).AppendLine();
        report.Append(StringTable.GetString627()).Append(plan.GetActualConnection().BackupPath).AppendLine();
        report.Append(StringTable.GetString658()).Append(plan.GetActualConnection().Bucket).AppendLine();
        report.AppendLine();
        report.Append(StringTable.DI()).Append(TordaFenLogger.TimeSpanToString(status.ElapsedTime)).AppendLine();

        string userName = EngineSettings.Instance.NotificationSettings.UserName;
        if (!string.IsNullOrEmpty(userName))
        {
            report.Append(StringTable.Di()).Append(userName).AppendLine();
        }
        string email = EngineSettings.Instance.NotificationSettings.Email;
        if (!string.IsNullOrEmpty(email))
        {
            report.Append(StringTable.DJ()).Append(email).AppendLine();
        }
        report.AppendLine();

        report.Append(string.Format(StringTable.LookupString981(), objectName)).Append(succeeded).AppendLine();
        report.Append(string.Format(StringTable.LookupString982(), objectName)).Append(failed).AppendLine();
        report.Append(StringTable.DL()).Append(status.TotalDeletedFileCount).AppendLine();
        report.AppendLine();

        report.Append(StringTable.GetString544()).Append(status.TotalUploadedFileSize).AppendLine();
        report.Append(StringTable.DM()).Append(name).AppendLine();
        report.AppendLine();

        if (plan.Actions != null)
        {
            bool actionsListed = false;
            BackupAction preAction = plan.Actions.Pre;
            if (preAction != null && preAction.Enabled && preAction.Executed)
            {
                report.AppendFormat(StringTable.GetString431(), preAction.CommandLine).AppendLine();
                report.AppendFormat(StringTable.GetString432(), preAction.Failed ? StringTable.GetString434() : StringTable.GetString433()).AppendLine();
                actionsListed = true;
            }
            BackupAction postAction = plan.Actions.Post;
            if (postAction != null && postAction.Enabled && postAction.Executed)
            {
                report.AppendFormat(StringTable.GetString435(), postAction.CommandLine).AppendLine();
                report.AppendFormat(StringTable.GetString436(), postAction.Failed ? StringTable.GetString434() : StringTable.GetString433()).AppendLine();
                actionsListed = true;
            }
            if (actionsListed)
            {
                report.AppendLine();
            }
        }
        return report.ToString();
    }

    /// <summary>
    /// Scanned is just succeeded plus failed, with no not-found count, machine list or version set.
    /// Example: 4 and 1 give 5.
    /// </summary>
    internal static void SendVMwareNotification(BackupEngine engine, WebService.Notification2 service, string hostName, int succeeded, int failed)
    {
        WebService.BackupNotificationVMWare vmNotification = new WebService.BackupNotificationVMWare();
        engine.ToWebActionInfo(vmNotification);
        vmNotification.HostName = hostName;
        vmNotification.DatabasesCopied = succeeded;
        vmNotification.DatabasesFailed = failed;
        vmNotification.DatabasesScanned = succeeded + failed;
        service.BackupVMWareNotification(vmNotification);
    }

    /// <summary>
    /// Passes an empty machine array and the version text from StringTable.W(), with scanned given
    /// as succeeded plus failed.
    /// </summary>
    internal static void ReportVMwareStatus(BackupEngine engine, string hostName, int succeeded, int failed)
    {
        string version = StringTable.W();
        WebService.VMWareVMBackupInfo[] machines = new List<WebService.VMWareVMBackupInfo>().ToArray();
        engine.BuildReport().A(hostName, version, succeeded + failed, succeeded, failed, machines);
    }
}
