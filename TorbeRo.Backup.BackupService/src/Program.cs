/*
 * Process entry point that turns PlanRunner.RunPlan's result into exit code 0 on success and 1
 * otherwise. Any exception escaping RunPlan, for example from its finally block, is written to the
 * Windows event log with the arguments, exception type, message and stack trace, and also yields
 * 1.
 */
using System;
using System.Diagnostics;
using System.Text;
using System.Windows.Forms;
using App.Strings;
using TorbeRo.Base;
using TorbeRo.Backup.Engine;
using TorbeRo.Backup.Engine.Exceptions;
using TorbeRo.Backup.Engine.Options;
using TorbeRo.Backup.Engine.Plan;
using TorbeRo.Backup.Engine.Plan.Exchange;
using TorbeRo.Backup.Engine.Plan.VM;
using TorbeRo.Backup.Engine.Status;
using TorbeRo.Backup.Engine.Status.Error;
using TorbeRo.Backup.Engine.Status.Monitoring;
using TorbeRo.Backup.Engine.Utils;

internal class Program
{
    /// <summary>
    /// Exit code 1 stands for both a failed run and an unexpected exception, so the code alone does
    /// not tell them apart.
    /// </summary>
    public static int Main(string[] args)
    {
        try
        {
            var pr = new PlanRunner();
            bool res = pr.RunPlan(args);
            return res ? 0 : 1;
        }
        catch (Exception unexpEx)
        {
            string lst = StringTable.LookupString914();
            var sb = new StringBuilder();
            sb.AppendFormat(lst, String.Join(",", args));
            sb.AppendLine();
            sb.AppendFormat(StringTable.LookupString915(), unexpEx.GetType().ToString(), unexpEx.Message);
            sb.AppendLine();
            sb.AppendFormat(StringTable.LookupString916(), unexpEx.StackTrace);
            sb.AppendLine();
            EventLog.WriteEntry(EngineSettings.GetEventlogSource(), sb.ToString(), EventLogEntryType.Error);
            return 1;
        }
    }
}
