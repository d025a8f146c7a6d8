using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.UI;
using LS.Controllers;
using LS.Exceptions;
using LS.WS.Exclude;

namespace LS.CF
{
    /// <summary>
    /// The deployment schedules page (deployment/ScheduleActions.aspx): each schedule (tsysPackageSchedule) runs a
    /// package when its time configuration (tsysSchedule: start, interval in ticks, week-day and month-day bits) falls
    /// due, on the assets of a report (LinkType 0), an asset group (1) or its own asset list (2,
    /// tsysPackageScheduleAsset), from the scanning server "executor" (empty: any) and in a run mode (1 service, 2 user
    /// account, 3 logged-on user). The scanning service's schedule job reads them and records each server's runs in
    /// DeploymentPackageSchedule. A GET with "id" (and "configId") fills the edit form; a post ("action") saves
    /// ("saveschedule"), deletes ("deleteschedule") or runs a schedule now on its server ("runnow").
    /// </summary>
    public static class DeploymentSchedules
    {
        private const string SchedulesSql =
            "SELECT ps.PackageScheduleID, ps.PackageID, p.PackageName, ps.ScheduleID, s.ScheduleName, s.StartTime, s.Interval, s.WeekDays, s.MonthDays, " +
            "ps.LinkType, ps.Reportquery, ps.AssetGroupID, ps.Executor, ps.RunMode, ps.Enabled, ps.Visible, ps.DeployAfterScan, ps.Creator, ps.Added " +
            "FROM tsysPackageSchedule ps JOIN tsysPackages p ON p.PackageID = ps.PackageID LEFT JOIN tsysSchedule s ON s.ScheduleID = ps.ScheduleID";

        public static void Load(ref DataTable schedules, ref DataTable configs, ref DataRow currentSchedule, ref DataRow currentConfig, ref DataTable packages,
            ref DataTable assetGroups, ref DataTable reports, ref DataTable assets, ref DataTable selectedAsset, ref Dictionary<int, List<string>> selectedAssets,
            ref DataRow settings, ref Dictionary<string, DateTime> executions, ref Dictionary<string, DateTime> execution, ref DataTable scanningServers, ref int licensedAssets)
        {
            Page page = (Page)HttpContext.Current.Handler;
            HttpContext context = HttpContext.Current;

            if (page.IsPostBack)
            {
                page.Response.Write(Post(context).GetJson());
                return;
            }

            schedules = DB.ExecuteDataset(SchedulesSql + " WHERE ps.Visible = 1 ORDER BY p.PackageName, ps.PackageScheduleID");
            configs = DB.ExecuteDataset("SELECT ScheduleID, ScheduleName, StartTime, Interval, WeekDays, MonthDays, ExecutionMode FROM tsysSchedule ORDER BY ScheduleName");
            packages = DB.ExecuteDataset("SELECT PackageID, PackageName, Enabled FROM tsysPackages ORDER BY PackageName");
            assetGroups = DB.ExecuteDataset("SELECT AssetGroupID, AssetGroup FROM tblAssetGroups ORDER BY AssetGroup");
            reports = DB.ExecuteDataset("SELECT Reportquery, Reporttitle FROM tsysreports ORDER BY Reporttitle");
            assets = DB.ExecuteDataset("SELECT AssetID, AssetName, Domain, IPAddress FROM tblAssets ORDER BY AssetName");
            scanningServers = DB.ExecuteDataset("SELECT Servername FROM tsysASServers ORDER BY Servername");
            settings = new ConfigController().GetConfig("DefaultPackageShare").Rows[0];

            selectedAssets = new Dictionary<int, List<string>>();
            foreach (DataRow row in DB.ExecuteDataset("SELECT sa.PackageScheduleID, a.AssetName FROM tsysPackageScheduleAsset sa JOIN tblAssets a ON a.AssetID = sa.AssetID").Rows)
            {
                int id = Convert.ToInt32(row["PackageScheduleID"]);
                if (!selectedAssets.ContainsKey(id))
                    selectedAssets[id] = new List<string>();
                selectedAssets[id].Add(row["AssetName"].ToString());
            }

            // The last run of each schedule on each server, keyed "schedule id|server".
            executions = new Dictionary<string, DateTime>();
            foreach (DataRow row in DB.ExecuteDataset("SELECT PackageScheduleId, Server, LastRun FROM DeploymentPackageSchedule WHERE LastRun IS NOT NULL").Rows)
                executions[row["PackageScheduleId"] + "|" + row["Server"]] = Convert.ToDateTime(row["LastRun"]);

            License license = (License)CacheController.GetFromCache(LS.Enums.CacheItem.License);
            licensedAssets = license == null ? 0 : license.Assets;

            int scheduleId;
            if (int.TryParse(context.Request["id"], out scheduleId))
            {
                DataTable current = DB.ExecuteDataset(SchedulesSql + " WHERE ps.PackageScheduleID = @id", DB.NewDBParameter("@id", scheduleId));
                if (current.Rows.Count > 0)
                    currentSchedule = current.Rows[0];
                selectedAsset = DB.ExecuteDataset("SELECT a.AssetID, a.AssetName FROM tsysPackageScheduleAsset sa JOIN tblAssets a ON a.AssetID = sa.AssetID WHERE sa.PackageScheduleID = @id",
                    DB.NewDBParameter("@id", scheduleId));
                string prefix = scheduleId + "|";
                execution = executions.Where(e => e.Key.StartsWith(prefix)).ToDictionary(e => e.Key.Substring(prefix.Length), e => e.Value);
            }

            int configId;
            if (int.TryParse(context.Request["configId"] ?? (currentSchedule == null ? null : currentSchedule["ScheduleID"].ToString()), out configId))
            {
                DataRow[] config = configs.Select("ScheduleID = " + configId);
                if (config.Length > 0)
                    currentConfig = config[0];
            }
        }

        private static JsReturnObject Post(HttpContext context)
        {
            JsReturnObject ret = new JsReturnObject();
            try
            {
                switch ((context.Request["action"] ?? "").ToLowerInvariant())
                {
                    case "saveschedule":
                        ret.ReturnValue = Save(context.Request);
                        break;
                    case "deleteschedule":
                        Delete(int.Parse(context.Request["id"]));
                        break;
                    case "runnow":
                        RunNow(int.Parse(context.Request["id"]));
                        break;
                    default:
                        throw new CustomException("Unknown action.", string.Empty);
                }
                UpdateController.Update(LS.Enums.UpdateItem.Deployment);
            }
            catch (Exception ex)
            {
                ret.Error = true;
                ret.Emsg = ex.Message;
                if (ex.GetType() != typeof(CustomException))
                    ErrorLogging.LogToFile(ex, "");
            }
            return ret;
        }

        /// <summary>
        /// Stores the posted schedule and its time configuration (a new one unless "configId" names one) and, for an
        /// asset list, its assets ("assets": ids separated by commas); answers the schedule's id.
        /// </summary>
        private static int Save(HttpRequest request)
        {
            int packageId = int.Parse(request["packageId"]);
            int linkType = int.Parse(request["linkType"] ?? "2");
            DateTime start = DateTime.Parse(request["startTime"], System.Globalization.CultureInfo.InvariantCulture);
            long interval = (long.Parse(string.IsNullOrEmpty(request["intervalMinutes"]) ? "0" : request["intervalMinutes"])) * TimeSpan.TicksPerMinute;

            int configId;
            if (!int.TryParse(request["configId"], out configId))
                configId = Convert.ToInt32(DB.ExecuteScalar("INSERT INTO tsysSchedule (ScheduleName, StartTime, Interval, WeekDays, MonthDays, ExecutionMode) " +
                    "VALUES (@name, @start, @interval, @weekDays, @monthDays, @mode); SELECT CAST(SCOPE_IDENTITY() AS int)",
                    DB.NewDBParameter("@name", (request["scheduleName"] ?? "").Trim()), DB.NewDBParameter("@start", start),
                    DB.NewDBParameter("@interval", interval), DB.NewDBParameter("@weekDays", request["weekDays"] ?? "0"),
                    DB.NewDBParameter("@monthDays", request["monthDays"] ?? "0"), DB.NewDBParameter("@mode", int.Parse(request["runMode"] ?? "1"))));

            IDbDataParameter[] values =
            {
                DB.NewDBParameter("@packageId", packageId), DB.NewDBParameter("@scheduleId", configId), DB.NewDBParameter("@linkType", linkType),
                DB.NewDBParameter("@reportquery", (object)request["reportquery"] ?? DBNull.Value),
                DB.NewDBParameter("@assetGroupId", string.IsNullOrEmpty(request["assetGroupId"]) ? DBNull.Value : int.Parse(request["assetGroupId"])),
                DB.NewDBParameter("@executor", (request["executor"] ?? "").Trim()), DB.NewDBParameter("@runMode", int.Parse(request["runMode"] ?? "1")),
                DB.NewDBParameter("@enabled", request["enabled"] != "0"), DB.NewDBParameter("@deployAfterScan", request["deployAfterScan"] == "1"),
                DB.NewDBParameter("@creator", LS.User.Current().UserName ?? "")
            };

            int id;
            if (int.TryParse(request["id"], out id))
                DB.ExecuteNonQuery("UPDATE tsysPackageSchedule SET PackageID = @packageId, ScheduleID = @scheduleId, LinkType = @linkType, Reportquery = @reportquery, " +
                    "AssetGroupID = @assetGroupId, Executor = @executor, RunMode = @runMode, Enabled = @enabled, DeployAfterScan = @deployAfterScan WHERE PackageScheduleID = @id",
                    values.Concat(new[] { DB.NewDBParameter("@id", id) }).ToArray());
            else
                id = Convert.ToInt32(DB.ExecuteScalar("INSERT INTO tsysPackageSchedule (PackageID, ScheduleID, LinkType, Reportquery, AssetGroupID, Executor, RunMode, Enabled, Visible, DeployAfterScan, Creator, Added) " +
                    "VALUES (@packageId, @scheduleId, @linkType, @reportquery, @assetGroupId, @executor, @runMode, @enabled, 1, @deployAfterScan, @creator, GETDATE()); SELECT CAST(SCOPE_IDENTITY() AS int)", values));

            DB.ExecuteNonQuery("DELETE FROM tsysPackageScheduleAsset WHERE PackageScheduleID = @id", DB.NewDBParameter("@id", id));
            if (linkType == 2)
                foreach (string asset in (request["assets"] ?? "").Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
                    DB.ExecuteNonQuery("INSERT INTO tsysPackageScheduleAsset (PackageScheduleID, AssetID) VALUES (@id, @asset)",
                        DB.NewDBParameter("@id", id), DB.NewDBParameter("@asset", int.Parse(asset)));
            return id;
        }

        private static void Delete(int id)
        {
            foreach (string table in new[] { "tsysPackageScheduleAsset", "DeploymentPackageSchedule", "tsysPackageSchedule" })
                DB.ExecuteNonQuery("DELETE FROM " + table + " WHERE PackageScheduleID = @id", DB.NewDBParameter("@id", id));
        }

        /// <summary>
        /// Marks the schedule to run now on its server (each scanning server when it names none): the service's schedule
        /// job queues it at its next tick and clears the mark when the deployment ends.
        /// </summary>
        private static void RunNow(int id)
        {
            string executor = Convert.ToString(DB.ExecuteScalar("SELECT Executor FROM tsysPackageSchedule WHERE PackageScheduleID = @id", DB.NewDBParameter("@id", id)));
            IEnumerable<string> servers = string.IsNullOrWhiteSpace(executor)
                ? DB.ExecuteDataset("SELECT Servername FROM tsysASServers").Rows.Cast<DataRow>().Select(r => r["Servername"].ToString())
                : new[] { executor };
            foreach (string server in servers)
            {
                bool known = Convert.ToInt32(DB.ExecuteScalar("SELECT COUNT(*) FROM DeploymentPackageSchedule WHERE PackageScheduleId = @id AND Server = @server",
                    DB.NewDBParameter("@id", id), DB.NewDBParameter("@server", server))) > 0;
                DB.ExecuteNonQuery(known
                        ? "UPDATE DeploymentPackageSchedule SET RunNow = 1 WHERE PackageScheduleId = @id AND Server = @server"
                        : "INSERT INTO DeploymentPackageSchedule (PackageScheduleId, Server, RunNow) VALUES (@id, @server, 1)",
                    DB.NewDBParameter("@id", id), DB.NewDBParameter("@server", server));
            }
        }
    }
}
