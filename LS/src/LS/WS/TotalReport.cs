/*
 * Serves report-total requests and runs the background loop that recalculates all report totals.
 * Load checks permission, then acts on the first query parameter present: remove deletes a report
 * and its backing object, refresh only raises the ReportRefreshNow flag, progress reports the
 * loop's state, and anything else returns a JSON total for one report. RefreshReportTotals runs
 * forever on a worker thread and wakes every ten seconds. The two methods share the
 * application-state keys ReportRefreshNow (pending manual run), refreshingReportTotals (reports
 * done so far, -1 when idle) and Reportrefresh (interval in minutes, -1 for no timed runs).
 */
using System;
using System.Threading;
using System.Web;
using System.Linq;
using LS.WS.Exclude;
using LS.Enums;
using LS.Controllers;

namespace LS.WS
{
    public static class TotalReport
    {
        public static void Load(object sender, EventArgs e)
        {
            // Runs before every branch, so even the progress and total queries need asset
            // management permission.
            User.Current().CheckRoleRedirect(Permission.AccessAssetManagement);

            HttpContext context = HttpContext.Current;
            if (context.Request["remove"] != null)
            {
                // The same decoded value serves both as the report query key and as the database
                // object name.
                DB.ExecuteNonQuery("DELETE FROM tsysreports WHERE Reportquery=@Reportquery", DB.NewDBParameter("@Reportquery", context.Server.UrlDecode(context.Request["remove"])));
                // On SQL Server the report is backed by a view that is dropped by name, with ']'
                // doubled so the name stays inside the brackets. Other databases instead lose the
                // row in tsysDBObjects.
                if ((bool)HttpContext.Current.Application["IsSqlServer"])
                    DB.ExecuteNonQuery("DROP VIEW [" + context.Server.UrlDecode(context.Request["remove"]).Replace("]", "]]") + "]");
                else
                    DB.ExecuteNonQuery("DELETE from tsysDBObjects where DBobjName=@DBobjName", DB.NewDBParameter("@DBobjName", context.Server.UrlDecode(context.Request["remove"])));
            }
            else if (context.Request["refresh"] != null)
            {
                // Writes no response; the background loop notices the flag on its next wake-up,
                // within about ten seconds.
                context.Application["ReportRefreshNow"] = 1;
            }
            else if (context.Request["progress"] != null)
            {
                // Returns "0" while a run is queued but not yet started, then the count of reports
                // finished (for example "7"), and "-1" when idle or never run.
                context.Response.Write((context.Application["ReportRefreshNow"]?.ToString() == "1") ? "0" : (context.Application["refreshingReportTotals"]?.ToString() ?? "-1"));
            }
            else
            {
                context.Response.Clear();
                context.Response.ContentType = "application/json";

                // Status stays -1 when no report is named or when the total lookup throws, since
                // exceptions are swallowed here and errMsg is not returned.
                MyJsonStatus jsObj = new MyJsonStatus { Status = -1 };

                if (context.Request["report"] != null)
                {
                    string errMsg = "";
                    try
                    {
                        jsObj.Status = DB.GetReportTotal(context.Server.UrlDecode(context.Request["report"]), out errMsg, (int)context.Application["AlertReportRefresh"], true, false);
                    }
                    catch { }
                }

                context.Response.Write(JSONHelper.ToJSON(jsObj));
                context.Response.End();
            }
        }


        internal static void RefreshReportTotals(object data)
        {
            // Starts a day in the past so the first pass runs at once for any interval under 1440
            // minutes. For example, with Reportrefresh 60, one day back plus 60 minutes is still
            // before now.
            DateTime lastRun = DateTime.Now.AddDays(-1);
            while (true)
            {
                try
                {
                    HttpContext ctx = (HttpContext)data;
                    // Sets the captured context as current on this worker thread so that code it
                    // calls which reads HttpContext.Current still finds it.
                    HttpContext.Current = ctx;
                    HttpContext context = ctx;
                    // The cast throws if the key is missing; the error is logged and retried after
                    // the sleep.
                    int rr = (int)context.Application["Reportrefresh"];
                    if (context.Application["ReportRefreshNow"]?.ToString() == "1" || (rr > -1 && lastRun.AddMinutes(rr) < DateTime.Now))
                    {
                        // Cleared before the run starts, so a refresh requested during the run
                        // queues one more run.
                        context.Application["ReportRefreshNow"] = 0;

                        context.Application["refreshingReportTotals"] = 0;
                        ReportController ctrl = new ReportController();
                        foreach (var report in ctrl.GetReports())
                        {
                            string err;
                            DB.GetReportTotal(report.Reportquery, out err, 0, false, true);
                            context.Application["refreshingReportTotals"] = (int)context.Application["refreshingReportTotals"] + 1;
                        }

                        DB.UpdateReportTotalCache();

                        // Marks the loop idle again. lastRun is updated only when every report
                        // finished.
                        context.Application["refreshingReportTotals"] = -1;
                        lastRun = DateTime.Now;
                    }
                }
                catch (ThreadAbortException)
                {
                    // Cancels the abort so the loop keeps running.
                    Thread.ResetAbort();
                }
                catch (Exception ex)
                {
                    ErrorLogging.LogToFile(ex, "RefreshReportTotals");
                    // After a failure, the next timed run waits a full interval.
                    lastRun = DateTime.Now;
                }
                finally
                {
                    // Sleeps after every pass, including failed ones, which sets the ten-second
                    // polling rate for manual refresh requests.
                    Thread.Sleep(10000);
                }
            }
        }
    }
}
