/*
 * Serves the server options page. Load gathers the values the dialogs show, then either returns so
 * the page can render, answers the proxy password check, or runs one action through RunAction and
 * writes a JSON answer. The actions store their effect as flags or values in the server tables for
 * each server's service to read. The maintenance window helpers read a server's own window and
 * fall back to the installation-wide start with a one-hour length. Writes refuse servers that have
 * no config row yet.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Data;
using System.Web.UI;
using LS.Exceptions;
using LS.WS.Exclude;
using LS.Models;

namespace LS.CF
{
    public class ServerOptionsActions
    {
        public ServerOptionsActions() { }

        /// <summary>
        /// Code for configuration/ServerOptions/ServerOptionsActions.aspx, the server options' dialogs and actions. A GET
        /// fills what the dialog of the request's action shows: the scan servers and the auto-update fetcher
        /// (tsysASServers.IsAutoUpdateFetcher), the update to install on the request's server (the newest the service
        /// offers it, glidr.ls_as_autoupdater), its maintenance hours (tblAssets_ServerConfig's installation time frame,
        /// the service's) and the warranty tracker (enableWarrantyScanning). A POST runs the action the page's scripts
        /// post and answers their JSON.
        /// </summary>
        public static void Load(ref List<ScanServer> fetchers, ref string action, ref int scanServerCount, ref string currentServerName, ref string version,
            ref DateRange autoUpdateMaintenanceWindow, ref string serverName, ref bool serviceDown, ref List<ScanServer> scanServers, ref ScanServer warrantyTracker)
        {
            HttpContext context = HttpContext.Current;
            // A missing action becomes "", so the checks below compare only lowercase strings and
            // never a null.
            action = (context.Request["action"] ?? "").ToLowerInvariant();
            // The list is sorted by name ignoring case. Both fetchers and scanServers point to
            // this same list object.
            scanServers = new Controllers.ScanServerController().GetScanServers().OrderBy(s => s.ServerName, StringComparer.InvariantCultureIgnoreCase).ToList();
            fetchers = scanServers;
            scanServerCount = scanServers.Count;
            // Two request keys are read. With only server=A, both names become A. With server=A
            // and servername=B, currentServerName is A and serverName is B, and the service-down
            // check uses B.
            currentServerName = context.Request["server"] ?? context.Request["servername"] ?? "";
            serverName = context.Request["servername"] ?? currentServerName;
            serviceDown = General.ServiceDown(serverName);
            // This is the first server in name order with warranty scanning enabled, or null when
            // no server has it.
            warrantyTracker = scanServers.FirstOrDefault(s => s.EnableWarrantyScanning);
            // TOP 1 with a descending order picks the highest update version for the server.
            // Convert.ToString turns a missing result into "".
            version = Convert.ToString(DB.ExecuteScalar(@"SELECT TOP 1 u.autoupdate_version FROM glidr.ls_as_autoupdater a
                INNER JOIN glidr.ls_as_autoupdate u ON u.autoupdate_id = a.autoupdate_id WHERE a.scanservername = @p1 ORDER BY u.autoupdate_version DESC",
                DB.NewDBParameter("@p1", currentServerName)));
            autoUpdateMaintenanceWindow = MaintenanceWindow(currentServerName);

            // The proxy password check writes its own answer (LS.CF.ServerOptionsActions.Load's one action); the check for
            // updates is asked for with a GET (the page's script), as are the dialogs.
            if ((context.Request.HttpMethod != "POST" && action != "autoupdatecheckforupdates") || action == "testproxypasshash")
            {
                if (action == "testproxypasshash")
                {
                    TestProxyPassHash();
                    // Ending the response here keeps any page markup from being written after the
                    // JSON that TestProxyPassHash writes.
                    context.Response.End();
                }
                return;
            }
            var answer = new JsReturnObject();
            try
            {
                RunAction(context, action, currentServerName, scanServers, answer);
            }
            catch (Exception ex)
            {
                answer.Error = true;
                answer.Emsg = ex.Message;
                // CustomException messages are meant for the user and go back without being
                // logged. Any other exception is also written to the log file. In both cases the
                // answer carries Error and the message.
                if (!(ex is CustomException))
                    ErrorLogging.LogToFile(ex, "");
            }
            context.Response.Write(answer.GetJson());
            context.Response.End();
        }

        /// <summary>
        /// Each case reads its own request values and writes its result into answer. Any unknown
        /// action throws a CustomException, which Load turns into an error answer.
        /// </summary>
        private static void RunAction(HttpContext context, string action, string server, List<ScanServer> servers, JsReturnObject answer)
        {
            switch (action)
            {
                case "addautoupdatefetcher":
                    string fetcher = context.Request["Fetcher"];
                    // The chosen name must be one of the servers loaded in Load. This check runs
                    // before any row is changed.
                    if (!servers.Any(s => s.ServerName == fetcher))
                        throw new CustomException("Choose a scan server as the update fetcher.");
                    // One statement sets the flag on every row: 1 for the chosen server and 0 for
                    // all others. This leaves only the chosen server marked as the fetcher.
                    DB.ExecuteNonQuery("UPDATE tsysASServers SET IsAutoUpdateFetcher = CASE WHEN Servername = @p1 THEN 1 ELSE 0 END", DB.NewDBParameter("@p1", fetcher));
                    answer.ReturnValue = fetcher;
                    break;
                case "getfetcher":
                    // When no server is marked as fetcher, the answer is "".
                    answer.ReturnValue = Convert.ToString(DB.ExecuteScalar("SELECT TOP 1 Servername FROM tsysASServers WHERE IsAutoUpdateFetcher = 1"));
                    break;
                case "cancelautoupdatefetcherpopup":
                    // Cancelling the fetcher choice leaves automatic updates off (the service's AutoUpdateType Disabled, 2).
                    DB.ExecuteNonQuery("UPDATE AutoUpdateConfig SET AutoUpdateType = 2, LastChanged = GETDATE()");
                    break;
                case "getautoupdatehistorycount":
                    answer.ReturnValue = Convert.ToInt32(DB.ExecuteScalar("SELECT COUNT(*) FROM glidr.ls_as_autoupdater_history"));
                    break;
                case "autoupdatemaintenanceperiod":
                    // Both times are parsed before anything is written. A value that cannot be
                    // parsed throws a FormatException, which Load logs and returns as an error.
                    DateTime start = DateTime.Parse(context.Request["txtMaintenancePeriodeStart"]), end = DateTime.Parse(context.Request["txtMaintenancePeriodeEnd"]);
                    // The checkbox value "on" applies the window to every loaded server, and
                    // otherwise only the current server gets it. If SetMaintenanceWindow throws
                    // for a server with no config row, the servers before it in name order keep
                    // their new window.
                    foreach (ScanServer target in servers.Where(s => context.Request["chkAllServers"] == "on" || s.ServerName == server))
                        SetMaintenanceWindow(target.ServerName, start, end);
                    // The answer is read back from storage, so it shows the window as it was
                    // saved.
                    MaintenanceAnswer(answer, MaintenanceWindow(server));
                    break;
                case "getautoupdatemaintenanceperiod":
                    MaintenanceAnswer(answer, MaintenanceWindow(server));
                    break;
                case "setdefaultautoupdatemaintenanceperiod":
                    // The installation default is copied into the current server's own row. After
                    // that, MaintenanceWindow finds a stored window for this server.
                    DateRange window = DefaultMaintenanceWindow();
                    SetMaintenanceWindow(server, window.Start, window.End);
                    MaintenanceAnswer(answer, window);
                    break;
                case "autoupdatecheckforupdates":
                    // The fetcher's service checks for updates when asked (the service's IsCheckForUpdatesTriggeredByUser).
                    DB.ExecuteNonQuery("UPDATE tblAssets_ServerConfig SET IsCheckForUpdatesTriggeredByUser = 1 WHERE Servername IN (SELECT Servername FROM tsysASServers WHERE IsAutoUpdateFetcher = 1)");
                    break;
                case "autoupdateinstallupdates":
                    // The server's service installs its pending update when asked (IsAutoUpdateTriggeredByUser, which the
                    // service reads from both server tables).
                    foreach (ScanServer target in servers.Where(s => context.Request["chkManuallyUpdateAllServers"] == "on" || s.ServerName == server))
                    {
                        // The flag is set in both tables for each selected server.
                        DB.ExecuteNonQuery("UPDATE tsysASServers SET IsAutoUpdateTriggeredByUser = 1 WHERE Servername = @p1", DB.NewDBParameter("@p1", target.ServerName));
                        DB.ExecuteNonQuery("UPDATE tblAssets_ServerConfig SET IsAutoUpdateTriggeredByUser = 1 WHERE Servername = @p1", DB.NewDBParameter("@p1", target.ServerName));
                    }
                    break;
                case "disablewarrantyscanning":
                    // A servername value in the request takes precedence over the current server.
                    DB.ExecuteNonQuery("UPDATE tsysASServers SET enableWarrantyScanning = 0 WHERE Servername = @p1", DB.NewDBParameter("@p1", context.Request["servername"] ?? server));
                    break;
                default:
                    throw new CustomException("Unknown action.");
            }
        }

        /// <summary>The server's maintenance hours, else the installation's (AutoUpdateConfig's start, an hour long).</summary>
        private static DateRange MaintenanceWindow(string server)
        {
            // A server with no row, or no start time, gets the installation default.
            return StoredMaintenanceWindow(server) ?? DefaultMaintenanceWindow();
        }

        /// <summary>The server's own maintenance hours (an hour long when no end is set), or null when it has none.</summary>
        internal static DateRange StoredMaintenanceWindow(string server)
        {
            DataTable window = DB.ExecuteDataset("SELECT AvailableUpdateInstallationTimeFrameStart, AvailableUpdateInstallationTimeFrameEnd FROM tblAssets_ServerConfig WHERE Servername = @p1",
                DB.NewDBParameter("@p1", server));
            // Null means no window is stored here, which lets MaintenanceWindow fall back to the
            // default.
            if (window.Rows.Count == 0 || window.Rows[0][0] == DBNull.Value)
                return null;
            var start = (DateTime)window.Rows[0][0];
            // A stored start of 02:00 with no end gives 02:00 to 03:00.
            return new DateRange(start, window.Rows[0][1] == DBNull.Value ? start.AddHours(1) : (DateTime)window.Rows[0][1]);
        }

        private static DateRange DefaultMaintenanceWindow()
        {
            object start = DB.ExecuteScalar("SELECT TOP 1 AvailableUpdateInstallationTimeFrameStart FROM AutoUpdateConfig");
            // When AutoUpdateConfig has no start value, the window starts at midnight of today,
            // giving 00:00 to 01:00.
            DateTime from = start == null || start == DBNull.Value ? DateTime.Today : (DateTime)start;
            return new DateRange(from, from.AddHours(1));
        }

        /// <summary>The window is the service's setting of the server (its tblAssets_ServerConfig row, which its service
        /// writes when it starts).</summary>
        private static void SetMaintenanceWindow(string server, DateTime start, DateTime end)
        {
            // The row has to exist already, because this method only runs an UPDATE and never
            // inserts a row.
            if (Convert.ToInt32(DB.ExecuteScalar("SELECT COUNT(*) FROM tblAssets_ServerConfig WHERE Servername = @p1", DB.NewDBParameter("@p1", server))) == 0)
                throw new CustomException("Scan server " + server + " has not started yet.");
            DB.ExecuteNonQuery("UPDATE tblAssets_ServerConfig SET AvailableUpdateInstallationTimeFrameStart = @p1, AvailableUpdateInstallationTimeFrameEnd = @p2 WHERE Servername = @p3",
                DB.NewDBParameter("@p1", start), DB.NewDBParameter("@p2", end), DB.NewDBParameter("@p3", server));
        }

        private static void MaintenanceAnswer(JsReturnObject answer, DateRange window)
        {
            answer.ReturnValues["maintenancePeriodAsString"] = window.ToString();
            // Only the Hours and Minutes parts of RangeDiff are shown, so a one-and-a-half-hour
            // window reads "1 hour(s) and 30 minute(s)".
            answer.ReturnValues["maintenancePeriodDiffAsString"] = window.RangeDiff.Hours + " hour(s) and " + window.RangeDiff.Minutes + " minute(s)";
        }

        /// <summary>
        /// This overload handles only "testproxypasshash" and does nothing for any other action. It
        /// reads the action with ToLower and does not guard against a missing value.
        /// </summary>
        public static void Load(object sender, EventArgs e)
        {
            HttpContext context = HttpContext.Current;

            string action = context.Request["action"].ToLower();

            if (action == "testproxypasshash")
            {
                TestProxyPassHash();
            }
        }

        /// <summary>
        /// The answer goes through the current page's Response, and the caller decides whether to
        /// end it. Emsg is "1" in three cases: the proxy is off, there is no proxy password, or the
        /// stored key hash equals the application's current credential encryption hash. Every other
        /// case gives "0".
        /// </summary>
        private static void TestProxyPassHash()
        {
            // Msg values
            // 0 Proxy password not hashed
            // 1 Proxy password hashed
            JsReturnObject rObj = new JsReturnObject();
            DataTable servers;
            HttpContext context;
            Page currentPage = (Page)HttpContext.Current.Handler;
            context = HttpContext.Current;

            try
            {
                // Only the "server" request key is used here. A name with no row makes Rows[0]
                // throw, which ends up as an error answer.
                string servername = context.Request["server"];
                servers = DB.ExecuteDataset("SELECT ProxyPasswordKeyHash, proxyPassword, enableProxy FROM tsysASServers WHERE Servername = @p1",
                    DB.NewDBParameter("@p1", servername));

                if (!(bool)servers.Rows[0]["enableProxy"] || servers.Rows[0]["proxyPassword"].ToString() == "" ||
                    servers.Rows[0]["ProxyPasswordKeyHash"].ToString() == ((CredentialEncryption)context.Application["CredentialEncryption"]).credentialEncryptionHash.ToString())
                {
                    rObj.Emsg = "1";
                }
                else
                {
                    rObj.Emsg = "0";
                }
            }
            catch (Exception ex)
            {
                rObj.Error = true;
                rObj.Emsg = ex.Message;

                // Here the exception type is compared exactly, so a subclass of CustomException is
                // logged. Load uses "is" instead, which skips logging for subclasses too.
                if (ex.GetType() != typeof(CustomException))
                {
                    ErrorLogging.LogToFile(ex, "");
                }
            }

            currentPage.Response.Write(rObj.GetJson());
        }
    }
}
