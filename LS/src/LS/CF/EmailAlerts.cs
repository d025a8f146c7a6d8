/*
 * Loads the data tables for an alert and mail settings page and chooses the scan server whose mail
 * configuration is shown: the "server" request value if present, otherwise the first server by
 * name. Before the chosen server's tsysMailConfig row is read, every server in tsysASServers
 * without a row there gets one inserted, holding only its name.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;

namespace LS.CF
{
    public static class EmailAlerts
    {
        public static void Load(
            ref DataTable tsysEventAlerts,
            ref DataTable reports,
            ref DataTable mailgroups,
            ref DataTable servers,
            ref string scanserver,
            ref DataTable reportSchedules,
            ref DataTable MailConfig)
        {
            if (scanserver == null)
            {
                throw new ArgumentNullException("scanserver");
            }

            servers = DB.ExecuteDataset("SELECT Servername FROM tsysASServers ORDER BY Servername");
            scanserver = HttpContext.Current.Request["server"] ?? servers.Rows[0]["Servername"].ToString();

            mailgroups = DB.ExecuteDataset("SELECT * FROM tsysMailgroups ORDER BY Mailgroup");
            reports = DB.ExecuteDataset("SELECT tsysreports.* from tsysreports WHERE Sendmail=1 ORDER BY Reporttitle");

            tsysEventAlerts = DB.ExecuteDataset("SELECT * FROM tsysEventAlerts ORDER BY Alertname");
            // The LEFT OUTER JOIN keeps alert schedule rows whose ScheduleId matches no schedule;
            // for those rows ScheduleName is null.
            reportSchedules = DB.ExecuteDataset("SELECT tsysAlertSchedule.AlertId, tsysSchedule.ScheduleName from tsysAlertSchedule LEFT OUTER JOIN tsysSchedule on tsysSchedule.ScheduleID = tsysAlertSchedule.ScheduleId");

            DataTable tmp = DB.ExecuteDataset("SELECT Servername FROM tsysMailConfig");

            // Names are compared as strings against the existing mail config rows, so each server
            // gets at most one inserted row per call.
            foreach (DataRow dr in servers.Rows)
            {
                if (!tmp.AsEnumerable().Any(x => x["Servername"].ToString() == dr["Servername"].ToString()))
                {
                    DB.ExecuteNonQuery("INSERT tsysMailConfig (Servername) VALUES (@Servername)",
                                       DB.NewDBParameter("@Servername", dr["Servername"].ToString()));
                }

            }
            MailConfig = DB.ExecuteDataset("SELECT * FROM tsysMailConfig WHERE Servername=@p1",
                                           DB.NewDBParameter("@p1", scanserver));
        }
    }
}
