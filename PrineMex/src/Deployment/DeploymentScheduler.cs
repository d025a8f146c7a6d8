using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Management;
using PrineMex.BL;
using PrineMex.BL.Deployment;
using PrineMex.Domain.Deployment;
using PrineMex.Domain.Scanning;
using PrineMex.Logging;
using PrineMex.Utilities;
using PrineMex.Utilities.Credentials;
using PrineMex.Utilities.Data;

namespace PrineMex
{
    /// <summary>
    /// The deployment schedules of this scan server (the console's tsysPackageSchedule with its tsysSchedule):
    /// QueueDueSchedules queues each schedule that is due, or asked to run now, as one DeploymentPackage; StartNextSchedule takes a queued
    /// schedule, finds the assets it links to and queues one DeploymentPackage per asset for the package deployer.
    /// A schedule's start is recorded in DeploymentPackageSchedule (Executed 0) and its end (Executed 1) by
    /// DeploymentConfig.EndDeployment; a schedule is not queued again while it runs.
    /// </summary>
    public static class DeploymentScheduler
    {
        private const string SchedulesSql =
            "SELECT ps.PackageScheduleID, ps.PackageID, p.PackageName, ps.ScheduleID, s.ScheduleName, s.StartTime, s.Interval, s.WeekDays, s.MonthDays, " +
            "ps.LinkType, ps.Reportquery, ps.AssetGroupID, ps.Executor, ps.RunMode, ps.Visible, ps.DeployAfterScan, p.ShutdownOption, p.Rescan, " +
            "dps.LastRun, dps.Executed, dps.RunNow " +
            "FROM tsysPackageSchedule ps " +
            "JOIN tsysPackages p ON p.PackageID = ps.PackageID " +
            "LEFT JOIN tsysSchedule s ON s.ScheduleID = ps.ScheduleID " +
            "LEFT JOIN DeploymentPackageSchedule dps ON dps.PackageScheduleId = ps.PackageScheduleID AND dps.Server = @Server " +
            "WHERE ps.Enabled = 1 AND p.Enabled = 1 AND (ps.Executor = @Server OR ps.Executor IS NULL OR ps.Executor = '')";

        private const string AssetColumns = "a.AssetID, a.AssetName, a.Domain, a.IPAddress, a.FQDN, a.Userdomain, a.Username, a.Processor, a.OScode";

        /// <summary>Queues the due schedules.</summary>
        public static void QueueDueSchedules(IDB db, IScanConfig scanConfig, IDateTimeService dateTimeService)
        {
            try
            {
                var now = dateTimeService.GetDatabaseDateTime();
                var server = scanConfig.ThisServer;
                var queues = scanConfig.PackageDeploymentQueues;

                foreach (DataRow row in db.ExecuteDataset(SchedulesSql, db.NewDBParameter("@Server", server)).Rows)
                {
                    // A schedule still running (started, not ended) is not queued again.
                    if (row["Executed"] != DBNull.Value && Utils.FixDbNullInt(row["Executed"]) == 0)
                        continue;

                    var runNow = row["RunNow"] != DBNull.Value && Convert.ToBoolean(row["RunNow"]);
                    var occurrence = LastOccurrence(row, now);
                    var lastRun = row["LastRun"] == DBNull.Value ? (DateTime?)null : Convert.ToDateTime(row["LastRun"]);
                    if (!runNow && (occurrence == null || (lastRun != null && lastRun >= occurrence)))
                        continue;

                    var package = ToPackage(row, server, runNow);
                    package.LastRun = now;

                    using (var connection = db.NewDbConnection())
                    {
                        db.OpenConn(connection);
                        DeploymentConfig.UpdatePackageExecution(connection, package, 0, db, scanConfig, dateTimeService);
                    }

                    if (runNow)
                        lock (queues.DeploymentRunNowListLock)
                            DeploymentConfig.AddIfNotInListOrScanConfigProcessList(queues.DeploymentRunNowList, package, scanConfig);
                    else
                        lock (queues.DeploymentScheduleListLock)
                            DeploymentConfig.AddIfNotInListOrScanConfigProcessList(queues.DeploymentScheduleList, package, scanConfig);

                    Logger.LogSection(LogSection.D1, LogLevel.D4, $"Deployment schedule {package.PackageScheduleID} of package \"{package.PackageName}\" queued{(runNow ? " to run now" : string.Empty)}.");
                }
            }
            catch (Exception e)
            {
                Logger.Info("Deployment schedules: " + e);
            }
        }

        /// <summary>Turns one queued schedule (run-now ones first) into a deployment per asset.</summary>
        public static void StartNextSchedule(IDB db, IScanConfig scanConfig, IDateTimeService dateTimeService, IAssetFactory assetFactory)
        {
            var queues = scanConfig.PackageDeploymentQueues;
            var schedule = Take(queues.DeploymentRunNowListLock, queues.DeploymentRunNowList) ?? Take(queues.DeploymentScheduleListLock, queues.DeploymentScheduleList);
            if (schedule == null)
                return;

            try
            {
                var assets = GetAssets(db, schedule);
                if (assets.Rows.Count == 0)
                {
                    DeploymentConfig.NoAssets(schedule, db, scanConfig);
                    DeploymentConfig.EndDeployment(schedule, db, scanConfig, dateTimeService);
                    return;
                }

                foreach (DataRow row in assets.Rows)
                {
                    var package = new DeploymentPackage(schedule)
                    {
                        ThisScanningAsset = ToAsset(row, assetFactory),
                        AssetID = Utils.FixDbNullInt(row["AssetID"]),
                        Guid = Guid.NewGuid().ToString(),
                        Destination = Utils.FixDbNull<string>(row["AssetName"]),
                        CommandDic = new Dictionary<int, string>()
                    };
                    SetCredential(package, scanConfig);

                    lock (queues.PackageScheduleListLock)
                    {
                        if (DeploymentConfig.CheckPackageList(scanConfig.PackageScheduleList, package))
                            scanConfig.PackageScheduleList.Add(package);
                    }
                }
            }
            catch (Exception e)
            {
                Logger.Info("Deployment schedule " + schedule.PackageScheduleID + ": " + e);
                DeploymentConfig.EndDeployment(schedule, db, scanConfig, dateTimeService);
            }
        }

        private static DeploymentPackage Take(object listLock, List<DeploymentPackage> list)
        {
            lock (listLock)
            {
                var first = list.FirstOrDefault();
                if (first != null)
                    list.RemoveAt(0);
                return first;
            }
        }

        private static DeploymentPackage ToPackage(DataRow row, string server, bool runNow)
        {
            return new DeploymentPackage
            {
                PackageID = Utils.FixDbNullInt(row["PackageID"]),
                PackageName = Utils.FixDbNull<string>(row["PackageName"]),
                PackageScheduleID = Utils.FixDbNullInt(row["PackageScheduleID"]),
                ScheduleID = Utils.FixDbNullInt(row["ScheduleID"]),
                ScheduleName = Utils.FixDbNull<string>(row["ScheduleName"]),
                LinkType = Utils.FixDbNullInt(row["LinkType"]),
                Reportquery = Utils.FixDbNull<string>(row["Reportquery"]),
                AssetGroupID = Utils.FixDbNullInt(row["AssetGroupID"]),
                Executor = server,
                ExecutionMode = (ExecutionMode)Math.Max(1, Utils.FixDbNullInt(row["RunMode"])),
                IsVisible = row["Visible"] != DBNull.Value && Convert.ToBoolean(row["Visible"]),
                DeployAfterScan = row["DeployAfterScan"] != DBNull.Value && Convert.ToBoolean(row["DeployAfterScan"]),
                ShutDown = Utils.FixDbNullInt(row["ShutdownOption"]),
                Rescan = row["Rescan"] != DBNull.Value && Convert.ToBoolean(row["Rescan"]),
                RunNow = runNow
            };
        }

        /// <summary>
        /// The last time at or before now the schedule fell due: every Interval ticks from StartTime, else at
        /// StartTime's time of day on the WeekDays (bit 0 Sunday) or MonthDays (bit 0 the 1st), else once at
        /// StartTime. Null when it has not fallen due yet or has no schedule.
        /// </summary>
        internal static DateTime? LastOccurrence(DataRow row, DateTime now)
        {
            if (row["StartTime"] == DBNull.Value)
                return null;
            var start = Convert.ToDateTime(row["StartTime"]);
            if (start > now)
                return null;

            var interval = row["Interval"] == DBNull.Value ? 0L : Convert.ToInt64(row["Interval"]);
            if (interval > 0)
                return start.AddTicks((now - start).Ticks / interval * interval);

            int.TryParse(Convert.ToString(row["WeekDays"]), out var weekDays);
            int.TryParse(Convert.ToString(row["MonthDays"]), out var monthDays);
            if (weekDays == 0 && monthDays == 0)
                return start;

            for (var day = now.Date; day >= start.Date && day > now.Date.AddDays(-32); day = day.AddDays(-1))
            {
                var at = day + start.TimeOfDay;
                var bit = weekDays != 0 ? (int)day.DayOfWeek : day.Day - 1;
                if (at <= now && at >= start && ((weekDays != 0 ? weekDays : monthDays) & (1 << bit)) != 0)
                    return at;
            }
            return null;
        }

        /// <summary>The assets of the schedule: its report, asset group or own asset list (LinkType 0, 1, 2).</summary>
        private static DataTable GetAssets(IDB db, DeploymentPackage schedule)
        {
            switch (schedule.LinkType)
            {
                case 0:
                    // The report is the view the console saved it as (tsysReports.Reportquery); its AssetID column
                    // lists the assets.
                    return db.ExecuteDataset($"SELECT {AssetColumns} FROM tblAssets a WHERE a.AssetID IN (SELECT AssetID FROM [{schedule.Reportquery?.Replace("]", "]]")}])");
                case 1:
                    return db.ExecuteDataset($"SELECT {AssetColumns} FROM tblAssets a JOIN tblAssetGroupLink g ON g.AssetID = a.AssetID WHERE g.AssetGroupID = @AssetGroupID",
                        db.NewDBParameter("@AssetGroupID", schedule.AssetGroupID));
                default:
                    return db.ExecuteDataset($"SELECT {AssetColumns} FROM tblAssets a JOIN tsysPackageScheduleAsset sa ON sa.AssetID = a.AssetID WHERE sa.PackageScheduleID = @PackageScheduleID",
                        db.NewDBParameter("@PackageScheduleID", schedule.PackageScheduleID));
            }
        }

        private static IScanningAsset ToAsset(DataRow row, IAssetFactory assetFactory)
        {
            var asset = assetFactory.Create();
            asset.AssetID = Convert.ToString(row["AssetID"]);
            asset.AssetName = Utils.FixDbNull<string>(row["AssetName"]);
            asset.Domain = Utils.FixDbNull<string>(row["Domain"]);
            asset.IpAddress = Utils.FixDbNull<string>(row["IPAddress"]);
            asset.OldIpAddress = asset.IpAddress;
            asset.FQDN = Utils.FixDbNull<string>(row["FQDN"]);
            asset.UserDomain = Utils.FixDbNull<string>(row["Userdomain"]);
            asset.UserName = Utils.FixDbNull<string>(row["Username"]);
            asset.ScanDestination = string.IsNullOrWhiteSpace(asset.IpAddress) ? asset.AssetName : asset.IpAddress;
            asset.PartOfDomain = !string.IsNullOrWhiteSpace(asset.Domain) && !string.Equals(asset.Domain, "WORKGROUP", StringComparison.OrdinalIgnoreCase);
            asset.Is64Bit = Utils.FixDbNull<string>(row["Processor"])?.Contains("64") == true;
            // An asset whose Windows version is not known is taken for a current one.
            var version = Utils.GetWindowsVersion(Utils.FixDbNull<string>(row["OScode"]));
            asset.IsVistaOrLater = version < WindowsVersion.WinNT || version >= WindowsVersion.WinVista;
            return asset;
        }

        /// <summary>
        /// The first Windows credential mapped to the asset runs the deployment: its user and password go on the
        /// package and on the asset's WMI connection options.
        /// </summary>
        private static void SetCredential(DeploymentPackage package, IScanConfig scanConfig)
        {
            var asset = package.ThisScanningAsset;
            var credential = scanConfig.CredentialManager?
                .GetAllCredentialsForAsset(asset.AssetName, asset.AssetUnique, asset.Domain, asset.IpAddress, asset.OldIpAddress, true)?
                .Get(CredentialFamily.Windows).FirstOrDefault();
            if (credential == null)
                return;

            asset.Credentials.Add(credential);
            package.UserName = credential.Username;
            package.Password = credential.Password;
            package.DomainName = asset.Domain;
            package.CredShowName = credential.Username;
            asset.WmiInfo.Options = new ConnectionOptions { Username = credential.Username, SecurePassword = credential.Password };
        }
    }
}
