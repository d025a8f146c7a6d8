using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using LS.Enums;
using LS.Models;

namespace LS.WS
{
    /// <summary>
    /// The server options' auto-update tables (configuration/ServerOptions/AutoUpdateTables.aspx?server=): the scan
    /// servers, the updates available to them and their installation history (the service's glidr.ls_as_autoupdate*
    /// tables), the fetcher server (tsysASServers.IsAutoUpdateFetcher, down when its service hasn't polled for 90 seconds)
    /// and the installation's auto-update state (dbo.AutoUpdateConfig: its type, last check and running check or install).
    /// </summary>
    public static class AutoUpdateData
    {
        public static void Load(ref List<ScanServer> servers, ref List<AutoUpdate> availableUpdates, ref List<AutoUpdateHistory> history,
            ref bool disableTriggerCheckUpdatesButton, ref bool disableTriggerAutoUpdateButton, ref bool fetcherServerDown,
            ref string fetcherServerName, ref bool checkCriticalUpdates, ref bool checkNonCriticalUpdates,
            ref string lastTimeCheckedForUpdates, ref string autoUpdateFeedbackMessage, ref bool fetchingUpdates)
        {
            servers = DB.ExecuteDataset("SELECT Servername FROM tsysASServers ORDER BY Servername").Rows.Cast<DataRow>()
                .Select(r => new ScanServer { ServerName = r["Servername"].ToString() }).ToList();

            availableUpdates = Read<AutoUpdate>(@"SELECT a.autoupdater_id, u.description, u.autoupdate_version, u.manual_installation_required,
                    a.scanservername, a.date_installation, a.autoupdater_status
                FROM glidr.ls_as_autoupdater a INNER JOIN glidr.ls_as_autoupdate u ON u.autoupdate_id = a.autoupdate_id
                ORDER BY u.autoupdate_version, a.scanservername");
            history = Read<AutoUpdateHistory>(@"SELECT autoupdater_history_id, description, autoupdate_version, CAST(0 AS bit) AS manual_installation_required,
                    scanservername, date_installation, autoupdater_status
                FROM glidr.ls_as_autoupdater_history ORDER BY date_installation DESC");

            fetcherServerName = Convert.ToString(DB.ExecuteScalar("SELECT TOP 1 Servername FROM tsysASServers WHERE IsAutoUpdateFetcher = 1"));
            bool hasFetcher = !string.IsNullOrEmpty(fetcherServerName);
            fetcherServerDown = hasFetcher && General.ServiceDown(fetcherServerName);

            DataTable config = DB.ExecuteDataset("SELECT TOP 1 AutoUpdateType, IsAutoUpdateTriggeredByUser, IsAutoUpdateInstalling, LastTimeCheckedForUpdates, IsFetcherCheckingForUpdates FROM AutoUpdateConfig");
            bool installing = false;
            if (config.Rows.Count > 0)
            {
                DataRow row = config.Rows[0];
                // The service's AutoUpdateType: None 0, Normal 1, Disabled 2, FullInstall 3, Off_Managed_In_AS 4.
                int type = Convert.ToInt32(row["AutoUpdateType"]);
                checkCriticalUpdates = type == 1 || type == 3;
                checkNonCriticalUpdates = type == 3;
                installing = (bool)row["IsAutoUpdateTriggeredByUser"] || (bool)row["IsAutoUpdateInstalling"];
                fetchingUpdates = (bool)row["IsFetcherCheckingForUpdates"];
                if (row["LastTimeCheckedForUpdates"] != DBNull.Value)
                    lastTimeCheckedForUpdates = ((DateTime)row["LastTimeCheckedForUpdates"]).ToString(User.Current().DateTimeFormat);
            }
            disableTriggerCheckUpdatesButton = !hasFetcher || fetcherServerDown || fetchingUpdates;
            disableTriggerAutoUpdateButton = installing || availableUpdates.Count == 0;

            string server = HttpContext.Current.Request["server"];
            if (!string.IsNullOrEmpty(server))
                autoUpdateFeedbackMessage = Convert.ToString(DB.ExecuteScalar("SELECT TOP 1 AutoUpdateFeedbackMessage FROM tsysASServers WHERE Servername = @p1", DB.NewDBParameter("@p1", server)));
        }

        private static List<T> Read<T>(string sql) where T : AutoUpdate, new()
        {
            return DB.ExecuteDataset(sql).Rows.Cast<DataRow>().Select(r => new T
            {
                Id = Convert.ToInt32(r[0]),
                Description = Convert.ToString(r["description"]),
                Version = Convert.ToString(r["autoupdate_version"]),
                IsManualInstallationRequired = Convert.ToBoolean(r["manual_installation_required"]),
                ScanServer = Convert.ToString(r["scanservername"]),
                Date = Convert.ToDateTime(r["date_installation"]),
                Status = (AutoUpdateStatus)Convert.ToInt32(r["autoupdater_status"])
            }).ToList();
        }
    }
}
