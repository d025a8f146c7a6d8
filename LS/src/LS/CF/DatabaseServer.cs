using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using LS.Models;

namespace LS.CF
{
    /// <summary>
    /// Code for the server options (configuration/ServerOptions/Default.aspx?server=): the scan server shown (the
    /// request's, else the first), the scan servers, the auto-update fetcher and state, the server's maintenance hours
    /// and whether a cloud configuration exists. The page's option controls are named as the server's tsysASServers
    /// columns: a GET fills each from its column, the page's save (its form posted to the page) stores each posted
    /// control in its column, as the older options page (LS.CF.Serveroptions) fills and saves them by name.
    /// </summary>
    public static class DatabaseServer
    {
        public static void Load(ref string serverName, ref List<ScanServer> servers, ref string fetcher, ref bool serverDown, ref bool areAutoUpdatesEnabled,
            ref DateRange autoUpdateMaintenancePeriod, ref int autoUpdateHistoryCount, ref bool hasCloudConfiguration)
        {
            HttpContext context = HttpContext.Current;
            var page = (Page)context.Handler;

            servers = new Controllers.ScanServerController().GetScanServers().OrderBy(s => s.ServerName, StringComparer.InvariantCultureIgnoreCase).ToList();
            string requested = context.Request["server"];
            ScanServer server = servers.FirstOrDefault(s => string.Equals(s.ServerName, requested, StringComparison.InvariantCultureIgnoreCase)) ?? servers.FirstOrDefault();
            serverName = server?.ServerName ?? "";

            fetcher = Convert.ToString(DB.ExecuteScalar("SELECT TOP 1 Servername FROM tsysASServers WHERE IsAutoUpdateFetcher = 1"));
            serverDown = General.ServiceDown(serverName);
            // The service's AutoUpdateType: Normal 1 and FullInstall 3 install updates.
            int type = Convert.ToInt32(DB.ExecuteScalar("SELECT COALESCE(MAX(AutoUpdateType), 0) FROM AutoUpdateConfig"));
            areAutoUpdatesEnabled = type == 1 || type == 3;
            autoUpdateMaintenancePeriod = ServerOptionsActions.StoredMaintenanceWindow(serverName) ?? autoUpdateMaintenancePeriod;
            autoUpdateHistoryCount = Convert.ToInt32(DB.ExecuteScalar("SELECT COUNT(*) FROM glidr.ls_as_autoupdater_history"));
            hasCloudConfiguration = Convert.ToInt32(DB.ExecuteScalar("SELECT COUNT(*) FROM tsysCloudConfiguration")) > 0;

            if (server == null)
                return;
            DataRow row = DB.ExecuteDataset("SELECT * FROM tsysASServers WHERE Servername = @p1", DB.NewDBParameter("@p1", serverName)).Rows[0];
            List<Control> options = OptionControls(page, row.Table.Columns);
            if (context.Request.HttpMethod == "POST")
                Save(context, serverName, options);
            else
                Fill(row, options);
        }

        /// <summary>The page's check and text boxes named as a column of the server's row (passwords aside).</summary>
        private static List<Control> OptionControls(Control parent, DataColumnCollection columns)
        {
            var found = new List<Control>();
            foreach (Control control in parent.Controls)
            {
                if ((control is CheckBox || control is TextBox) && columns.Contains(control.ID) && !(control is TextBox box && box.ID.IndexOf("Password", StringComparison.OrdinalIgnoreCase) >= 0))
                    found.Add(control);
                found.AddRange(OptionControls(control, columns));
            }
            return found;
        }

        private static void Fill(DataRow row, List<Control> options)
        {
            foreach (Control control in options)
            {
                object value = row[control.ID];
                if (control is CheckBox check)
                    check.Checked = value != DBNull.Value && Convert.ToBoolean(value);
                else
                    ((TextBox)control).Text = value == DBNull.Value ? "" : value.ToString();
            }
        }

        /// <summary>A posted check box is "on" (an unchecked one isn't posted, as the older options page saves them); an empty
        /// text box stores NULL.</summary>
        private static void Save(HttpContext context, string serverName, List<Control> options)
        {
            var assignments = new List<string>();
            var parameters = new List<System.Data.IDbDataParameter> { DB.NewDBParameter("@servername", serverName) };
            foreach (Control control in options)
            {
                string posted = context.Request.Form[control.UniqueID];
                // A text box the form doesn't post (a disabled one) keeps its value.
                if (control is TextBox && posted == null)
                    continue;
                object value = control is CheckBox ? posted == "on" : string.IsNullOrWhiteSpace(posted) ? DBNull.Value : posted.Trim();
                assignments.Add("[" + control.ID + "] = @v" + assignments.Count);
                parameters.Add(DB.NewDBParameter("@v" + (assignments.Count - 1), value));
            }
            if (assignments.Count > 0)
                DB.ExecuteNonQuery("UPDATE tsysASServers SET " + string.Join(", ", assignments) + " WHERE Servername = @servername", parameters.ToArray());
        }
    }
}
