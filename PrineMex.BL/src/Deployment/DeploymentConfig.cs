/*
 * Records deployment outcomes and drives the remote side of a package deployment on Windows.
 * Failure, start and completion rows go into DeploymentLog, and per-server schedule progress goes
 * into DeploymentPackageSchedule. In-memory deployment queues are cleared and de-duplicated under
 * their locks. Before a deployment, two remote services are stopped through WMI and their start
 * modes and states are recorded on the package, so ServiceReset can restore them afterwards. The
 * package file is copied to a remote drive share under each candidate credential in turn and
 * verified by SHA-512 hash, and the share path is resolved from the database.
 */
using Ralvorix.Scanning;
using PrineMex.Domain.Deployment;
using PrineMex.Domain.Scanning;
using PrineMex.DL.Infrastructure;
using PrineMex.Logging;
using PrineMex.Utilities;
using PrineMex.Utilities.BaseClasses;
using PrineMex.Utilities.Credentials;
using PrineMex.Utilities.Data;
using PrineMex.Utilities.IpAddresses;
using PrineMex.Utilities.Wmi;
using Service.Deployment;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Configuration;
using System.Data;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Management;
using System.Runtime.Versioning;
using System.Security.Cryptography;
using System.Threading;


namespace PrineMex.BL.Deployment;

[SupportedOSPlatform("windows")]
public static partial class DeploymentConfig
{
    /// <summary>
    /// Win32 success code. FileTransfer compares connect results with it, and the same check in
    /// FileTransfer's finally decides whether the share is disconnected.
    /// </summary>
    private const int ErrorSuccess = 0;
    /// <summary>
    /// Win32 ERROR_SESSION_CREDENTIAL_CONFLICT. On this result FileTransfer rebuilds the share
    /// paths on the asset's IP address and retries the same credential once.
    /// </summary>
    private const int ErrorSessionCredentialConflict = 1219;

    /// <summary>
    /// Shared repository instance, used only when EndDeployment finishes a visible run-now package.
    /// </summary>
    private static readonly ISqlRepository sqlRepository = new SqlRepository();

    /// <summary>
    /// Stored in the errorcode column. NoAssets and NoAssetId always write Error (-1).
    /// </summary>
    public enum ErrorCode
    {
        Error = -1,
        NoError = 0
    }

    /// <summary>
    /// Stored in the typeid column. tDeployment and Package are aliases of Send, so casting any of
    /// the three gives 1.
    /// </summary>
    public enum Type
    {
        Send = 1,
        Receive = 2,
        // The package deployers' names for a package sent out.
        tDeployment = Send,
        Package = Send
    }

    /// <summary>
    /// Writes one failed DeploymentLog row for a package that resolved to no assets, with a message
    /// chosen by LinkType. The row has a NULL asset, errorcode -1, typeid 2 and this scan server's
    /// name. A LinkType outside 0, 1, 2 and -1 leaves the message empty but still writes the row.
    /// </summary>
    public static void NoAssets(DeploymentPackage package, IDatabase db, IScanConfig scanConfig)
    {
        // Sets the invariant culture on the calling thread, and it stays in effect after the
        // method returns.
        Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;

        try
        {
            // Any exception, including one from the insert, is logged at Info and not rethrown, so
            // callers never learn that the row was missing.
            var errorList = string.Empty;
            // Example: PackageName "Backup" with ScheduleName "Nightly" gives "Backup - Nightly".
            // A blank schedule name gives just "Backup".
            var msg = Utils.FixDbNull<string>(package.PackageName) + (string.IsNullOrWhiteSpace(package.ScheduleName) ? string.Empty : " - " + package.ScheduleName);

            string packageXml;
            string retrievingAssetsIDs;

            // Local meanings of package.LinkType: 0 is a report link, 1 an asset group, 2 no
            // assets and -1 removed assets.
            const int packageLink = 0;
            const int assetGroup = 1;
            const int noAssets = 2;
            const int removedAssets = -1;
            switch (package.LinkType)
            {
                case packageLink:
                    // A blank or NULL report XML yields "No/invalid report linked". Otherwise the
                    // stored XML itself is embedded in the message.
                    packageXml = Utils.FixDbNull<string>(db.ExecuteScalar("SELECT [Xml] FROM [Report] WHERE [ReportID] = @ReportID", db.NewDBParameter("@ReportID", Utils.FixDbNull<string>(package.Reportquery))));
                    errorList = (string.IsNullOrWhiteSpace(packageXml) ? "No/invalid report linked" :
                      "Invalid package XML: " + packageXml) +
                      " for package \"" + msg;
                    break;

                case assetGroup:
                    // Looks up the group name by AssetGroupID. A blank result yields "No/invalid
                    // asset group(s) linked", otherwise "Asset Group: <name>".
                    retrievingAssetsIDs = Utils.FixDbNull<string>(db.ExecuteScalar("SELECT [AssetGroup] FROM [AssetGroup] WHERE [AssetGroupID] = @ID", db.NewDBParameter("@ID", package.AssetGroupID)));
                    errorList = (string.IsNullOrWhiteSpace(retrievingAssetsIDs) ? "No/invalid asset group(s) linked" :
                      "Asset Group: " + retrievingAssetsIDs) +
                      " for package \"" + msg;
                    break;

                case noAssets:
                    // Example: package "Backup - Nightly" with executor "SRV1" gives: No assets
                    // for package "Backup - Nightly", executed on server "[SRV1]".
                    errorList = $"No assets for package \"{msg}\", executed on server \"[{Utils.FixDbNull<string>(package.Executor)}]\"";
                    break;

                case removedAssets:
                    errorList = "Removed Assets";
                    break;
            }
            // assetid, errorcode, errormessage, laststepid, packageid, typeid, success, Servername , IPAddress, Guid, version, executor, scheduleID , destination, runMode
            db.ExecuteNonQuery("INSERT INTO [DeploymentLog] ([assetID], [errorcode], [errormessage], [laststepid], [packageid], [typeid],[SM8SteptimeSpanMS], [success], [SM8Servername], [IPAddress], [GUID], [version],[SM9Requester], [SM9Requestedby], [SM9RequestedbyEmail], [executor], [scheduleID], [Destination], [Runmode]) " + " VALUES (@AssetID, @Errorcode, @Errormessage, @LastStepID, @PackageID, @TypeID,'0',@Success,@Servername, @Ipaddress, @Guid, @Version, @Requester, @Requestby, @RequestByEmail, @Executor, @PackageScheduleID, @Destination, @RunMode) ",
              db.NewDBParameter("@AssetID", DBNull.Value),
              db.NewDBParameter("@PackageID", package.PackageID),
              db.NewDBParameter("@Success", false),
              db.NewDBParameter("@Errorcode", (int)ErrorCode.Error),
              db.NewDBParameter("@Errormessage", errorList),
              db.NewDBParameter("@LastStepID", 0),
              db.NewDBParameter("@TypeID", (int)Type.Receive),
              db.NewDBParameter("@Servername", scanConfig.ThisServer),
              db.NewDBParameter("@Ipaddress", string.Empty),
              db.NewDBParameter("@Guid", string.Empty),
              db.NewDBParameter("@Version", string.Empty),
              db.NewDBParameter("@Executor", package.Executor),
              db.NewDBParameter("@Requester", DBNull.Value),
              db.NewDBParameter("@Requestby", DBNull.Value),
              db.NewDBParameter("@RequestByEmail", DBNull.Value),
              db.NewDBParameter("@PackageScheduleID", package.PackageScheduleID),
              db.NewDBParameter("@Destination", package.Destination),
              db.NewDBParameter("@RunMode", (int)package.ExecutionMode));
        }
        catch (Exception e)
        {
            // Logged and swallowed, the same as in NoAssets.
            Logger.Info("Could not write log: " + e);
        }
    }

    /// <summary>
    /// Writes the same failed DeploymentLog row as NoAssets. Only LinkType 0 gets a report-based
    /// message, and here the raw Reportquery is the parameter.
    /// </summary>
    public static void NoAssetId(DeploymentPackage package, IDatabase db, IScanConfig scanConfig)
    {
        Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;

        try
        {
            var errorList = string.Empty;

            // For link types other than 0 the message stays empty. A null query result is treated
            // as no linked report.
            if (package.LinkType == 0)
            {
                var retrievedXml = Utils.FixDbNull<string>(db.ExecuteScalar("SELECT [Xml] FROM [Report] WHERE [ReportID] = @ReportID",
                  db.NewDBParameter("@ReportID", package.Reportquery)));

                errorList = (string.IsNullOrWhiteSpace(retrievedXml) ? "No/invalid report linked" :
                  "Invalid package XML: " + retrievedXml) +
                  " for package \"" + package.PackageName +
                  (string.IsNullOrWhiteSpace(package.ScheduleName) ? string.Empty : " - " + package.ScheduleName);
            }
            // assetid, errorcode, errormessage, laststepid, packageid, typeid, success, Servername , IPAddress, Guid, version, executor, scheduleID , destination, runMode
            db.ExecuteNonQuery("INSERT INTO [DeploymentLog] ([assetID], [errorcode], [errormessage], [laststepid], [packageid], [typeid],[SM8SteptimeSpanMS], [success], [SM8Servername], [IPAddress], [GUID], [version],[SM9Requester], [SM9Requestedby], [SM9RequestedbyEmail], [executor], [scheduleID], [Destination], [Runmode]) " + " VALUES (@AssetID, @Errorcode, @Errormessage, @LastStepID, @PackageID, @TypeID,'0',@Success,@Servername, @Ipaddress, @Guid, @Version, @Requester, @Requestby, @RequestByEmail, @Executor, @PackageScheduleID, @Destination, @RunMode) ",
              db.NewDBParameter("@AssetID", DBNull.Value),
              db.NewDBParameter("@PackageID", package.PackageID),
              db.NewDBParameter("@Success", false),
              db.NewDBParameter("@Errorcode", (int)ErrorCode.Error),
              db.NewDBParameter("@Errormessage", errorList),
              db.NewDBParameter("@LastStepID", 0),
              db.NewDBParameter("@TypeID", (int)Type.Receive),
              db.NewDBParameter("@Servername", scanConfig.ThisServer),
              db.NewDBParameter("@Ipaddress", string.Empty),
              db.NewDBParameter("@Guid", string.Empty),
              db.NewDBParameter("@Version", string.Empty),
              db.NewDBParameter("@Executor", package.Executor),
              db.NewDBParameter("@Requester", DBNull.Value),
              db.NewDBParameter("@Requestby", DBNull.Value),
              db.NewDBParameter("@RequestByEmail", DBNull.Value),
              db.NewDBParameter("@PackageScheduleID", package.PackageScheduleID),
              db.NewDBParameter("@Destination", package.Destination),
              db.NewDBParameter("@RunMode", (int)package.ExecutionMode));
        }
        catch (Exception e)
        {
            Logger.Info("Could not write log: " + e);
        }
    }

    /// <summary>
    /// Empties the schedule, run-now and after-scan queues, each under its own lock and one after
    /// another. Another thread can therefore add to an already-cleared list before the next list is
    /// cleared.
    /// </summary>
    public static void ClearDeploymentQueue(IScanConfig scanConfig)
    {
        lock (scanConfig.PackageDeploymentQueues.DeploymentScheduleListLock)
        {
            scanConfig.PackageDeploymentQueues.DeploymentScheduleList.Clear();
        }

        lock (scanConfig.PackageDeploymentQueues.DeploymentRunNowListLock)
        {
            scanConfig.PackageDeploymentQueues.DeploymentRunNowList.Clear();
        }

        lock (scanConfig.PackageDeploymentQueues.DeploymentAfterScanListLock)
        {
            scanConfig.PackageDeploymentQueues.DeploymentAfterScanList.Clear();
        }
    }

    /// <summary>
    /// Inserts a DeploymentLog row from the logging object with no DateTimeCompleted. AssetID and
    /// RunMode are passed as given. A LastStepID that is null or renders as an empty string becomes
    /// NULL. Exceptions propagate to the caller.
    /// </summary>
    public static void StartDeploymentLog(DeploymentLogging deploymentLogging, IDatabase db)
    {
        Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;

        // assetid, errorcode, errormessage, laststepid, packageid, typeid, success, Servername , IPAddress, Guid, version, executor, scheduleID , destination, runMode
        db.ExecuteNonQuery("INSERT INTO [DeploymentLog] ([assetID], [errorcode], [errormessage], [laststepid], [packageid], [typeid],[SM8SteptimeSpanMS], [success], [SM8Servername], [IPAddress], [GUID], [version],[SM9Requester], [SM9Requestedby], [SM9RequestedbyEmail], [executor], [scheduleID], [Destination], [Runmode]) " + " VALUES (@AssetID, @Errorcode, @Errormessage, @LastStepID, @PackageID, @TypeID,'0',@Success,@Servername, @Ipaddress, @Guid, @Version, @Requester,  @Requestby, @RequestByEmail, @Executor, @PackageScheduleID, @Destination, @RunMode) ",
          db.NewDBParameter("@AssetID", deploymentLogging.AssetID),
          db.NewDBParameter("@Errorcode", deploymentLogging.Errorcode),
          db.NewDBParameter("@Errormessage", deploymentLogging.Errormessage),
          db.NewDBParameter("@LastStepID", deploymentLogging.LastStepID == null || deploymentLogging.LastStepID.ToString() == string.Empty ? DBNull.Value : deploymentLogging.LastStepID),
          db.NewDBParameter("@PackageID", deploymentLogging.PackageID),
          db.NewDBParameter("@TypeID", deploymentLogging.TypeID),
          db.NewDBParameter("@Success", deploymentLogging.Success),
          db.NewDBParameter("@Servername", deploymentLogging.Servername),
          db.NewDBParameter("@Ipaddress", deploymentLogging.Ipaddress),
          db.NewDBParameter("@Guid", deploymentLogging.Guid),
          db.NewDBParameter("@Version", deploymentLogging.Version),
          db.NewDBParameter("@Executor", deploymentLogging.Executor),
          db.NewDBParameter("@Requester", DBNull.Value),
          db.NewDBParameter("@Requestby", DBNull.Value),
          db.NewDBParameter("@RequestByEmail", DBNull.Value),
          db.NewDBParameter("@PackageScheduleID", deploymentLogging.PackageScheduleID),
          db.NewDBParameter("@Destination", deploymentLogging.Destination),
          db.NewDBParameter("@RunMode", deploymentLogging.RunMode));
    }

    /// <summary>
    /// Inserts the completion row. Unlike StartDeploymentLog, it stamps DateTimeCompleted with
    /// database time and turns an AssetID or RunMode of -1 into NULL. Exceptions propagate to the
    /// caller.
    /// </summary>
    public static void WriteDeploymentLog(DeploymentLogging deploymentLogging, IDatabase db,IDateTimeService dateTimeService)
    {
        Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;

        // assetid, errorcode, errormessage, laststepid, packageid, typeid, DateTimeCompleted, success, Servername , IPAddress, Guid, version, executor, scheduleID , destination, runMode
        db.ExecuteNonQuery("INSERT INTO [DeploymentLog] ([assetID], [errorcode], [errormessage], [laststepid], [packageid], [typeid], [DateTimeCompleted], [SM8SteptimeSpanMS], [success], [SM8Servername], [IPAddress], [version], [SM9Requester],[SM9Requestedby], [SM9RequestedbyEmail], [executor], [scheduleID], [Destination], [runMode], [GUID]) " + " VALUES (@AssetID, @Errorcode, @Errormessage, @LastStepID, @PackageID, @TypeID, @DateTimeCompleted,'0', @Success, @Servername, @Ipaddress, @Version, @Requester, @Requestby, @RequestByEmail, @Executor, @PackageScheduleID, @Destination, @RunMode, @Guid) ",
          db.NewDBParameter("@AssetID", deploymentLogging.AssetID == -1 ? DBNull.Value : deploymentLogging.AssetID),
          db.NewDBParameter("@Errorcode", deploymentLogging.Errorcode),
          db.NewDBParameter("@Errormessage", deploymentLogging.Errormessage),
          db.NewDBParameter("@LastStepID", deploymentLogging.LastStepID == null || deploymentLogging.LastStepID.ToString() == string.Empty ? DBNull.Value : deploymentLogging.LastStepID),
          db.NewDBParameter("@PackageID", deploymentLogging.PackageID),
          db.NewDBParameter("@TypeID", deploymentLogging.TypeID),
          db.NewDBParameter("@DateTimeCompleted", dateTimeService.GetDatabaseDateTime()),
          db.NewDBParameter("@Success", deploymentLogging.Success),
          db.NewDBParameter("@Servername", deploymentLogging.Servername),
          db.NewDBParameter("@Ipaddress", deploymentLogging.Ipaddress),
          db.NewDBParameter("@Version", deploymentLogging.Version),
          db.NewDBParameter("@Executor", deploymentLogging.Executor),
          db.NewDBParameter("@Requester", DBNull.Value),
          db.NewDBParameter("@Requestby", DBNull.Value),
          db.NewDBParameter("@RequestByEmail", DBNull.Value),
          db.NewDBParameter("@PackageScheduleID", deploymentLogging.PackageScheduleID),
          db.NewDBParameter("@Destination", deploymentLogging.Destination),
          db.NewDBParameter("@RunMode", deploymentLogging.RunMode == -1 ? DBNull.Value : deploymentLogging.RunMode),
          db.NewDBParameter("@Guid", deploymentLogging.Guid));
    }

    /// <summary>
    /// Records a run for this schedule on this server, using the caller's open connection. An
    /// existing row gets LastRun and Executed updated. An unset LastRun (DateTime.MinValue) is
    /// replaced by database time.
    /// </summary>
    public static void UpdatePackageExecution(IDbConnection sqlConn, DeploymentPackage package, int executed, IDatabase db, IScanConfig scanConfig, IDateTimeService dateTimeService)
    {
        if (Utils.FixDbNullInt(db.ExecuteScalar(sqlConn, "SELECT Count(1) FROM DeploymentPackageSchedule WHERE PackageScheduleId = @PackageScheduleId AND Server = @Server",
              db.NewDBParameter("@PackageScheduleId", package.PackageScheduleID),
              db.NewDBParameter("@Server", scanConfig.ThisServer))) > 0)
        {
            db.ExecuteNonQuery(sqlConn, "UPDATE DeploymentPackageSchedule SET LastRun = @LastRun, Executed = @Executed WHERE PackageScheduleId = @PackageScheduleId AND Server = @Server",
              db.NewDBParameter("@LastRun", package.LastRun == DateTime.MinValue ? dateTimeService.GetDatabaseDateTime() : package.LastRun),
              db.NewDBParameter("@PackageScheduleId", package.PackageScheduleID),
              db.NewDBParameter("@Executed", executed),
              db.NewDBParameter("@Server", scanConfig.ThisServer));
        }
        else if (executed == 0)
        {
            // A missing row is created only when executed is 0. A call with executed 1, as from
            // EndDeployment, therefore changes nothing when no row exists yet.
            db.ExecuteNonQuery(sqlConn, "INSERT INTO DeploymentPackageSchedule (PackageScheduleId, LastRun, Executed, Server) VALUES (@PackageScheduleId, @LastRun, @Executed, @Server)",
              db.NewDBParameter("@LastRun", package.LastRun == DateTime.MinValue ? dateTimeService.GetDatabaseDateTime() : package.LastRun),
              db.NewDBParameter("@PackageScheduleId", package.PackageScheduleID),
              db.NewDBParameter("@Executed", executed),
              db.NewDBParameter("@Server", scanConfig.ThisServer));
        }
    }

    /// <summary>
    /// Finishes a package run on its own connection. It marks the schedule executed for this
    /// server, then, for run-now packages, clears or removes the schedule row. Any failure is
    /// logged at Info and swallowed.
    /// </summary>
    public static void EndDeployment(DeploymentPackage package, IDatabase db, IScanConfig scanConfig, IDateTimeService dateTimeService)
    {
        Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;

        try
        {
            using (var sqlConn = db.NewDbConnection(scanConfig.ConnectionString, 234, "Error in DeploymentConfig.EndDeployment", "EndDeployment"))
            {
                db.OpenConn(sqlConn);

                // Executed is 1 here, so this only updates a row that already exists.
                UpdatePackageExecution(sqlConn, package, 1, db, scanConfig, dateTimeService);

                if (package.RunNow)
                {
                    var scheduleCount = Utils.FixDbNullInt(db.ExecuteScalar(sqlConn, "SELECT COUNT(*) FROM [DeploymentPackageSchedule] WHERE [PackageScheduleID] = @PackageScheduleID",
                      db.NewDBParameter("@PackageScheduleID", package.PackageScheduleID)));

                    var minPackageSchedulesToExec = Utils.FixDbNullInt(db.ExecuteScalar(sqlConn, "SELECT MIN(PackageScheduleID) FROM [DeploymentPackageSchedule]"));

                    // Compares the number of rows for this schedule with the smallest
                    // PackageScheduleID in the whole table. Example: 2 rows and a minimum ID of 1
                    // passes, 0 rows and a minimum ID of 1 does not. A NULL minimum on an empty
                    // table counts as 0 through FixDbNullInt.
                    if (scheduleCount >= minPackageSchedulesToExec)
                    {
                        // A visible package keeps its schedule row but has RunNow reset to NULL
                        // for every server. A hidden package has only this server's row deleted.
                        if (package.IsVisible)
                        {
                            db.ExecuteNonQuery(sqlConn, "UPDATE [DeploymentPackageSchedule] SET [RunNow] = @RunNow WHERE [PackageScheduleID] =  @PackageScheduleID",
                              db.NewDBParameter("@RunNow", DBNull.Value),
                              db.NewDBParameter("@PackageScheduleID", package.PackageScheduleID));

                            // The cast throws InvalidCastException if db is not an IDB. That
                            // exception is caught below, after RunNow has already been cleared.
                            sqlRepository.UpdateDeploymentTsysUpdate((IDB)db, sqlConn);
                        }
                        else
                        {
                            db.ExecuteNonQuery(sqlConn, "DELETE FROM [DeploymentPackageSchedule] WHERE [PackageScheduleID] =  @PackageScheduleID AND [Server] = @Server",
                              db.NewDBParameter("@PackageScheduleID", package.PackageScheduleID),
                              db.NewDBParameter("@Server", scanConfig.ThisServer));
                        }
                    }
                }
            }
        }
        catch (Exception e)
        {
            Logger.Info($"END: Could not end deployment: {e}");
        }
    }

    /// <summary>
    /// Returns true only when both arguments are non-null and no listed package matches on
    /// PackageID, the asset's numeric ID and ScheduleID. Every false result is logged.
    /// </summary>
    public static bool CheckPackageList(List<DeploymentPackage> packageList, DeploymentPackage package)
    {
        try
        {
            if (packageList == null && package == null)
            {
                Logger.LogSection(LogSection.D1, LogLevel.D4, "Package list and package were null.");
                return false;
            }

            if (packageList == null)
            {
                Logger.LogSection(LogSection.D1, LogLevel.D4, package.ThisScanningAsset, "Package List was null.");
                return false;
            }

            if (package == null)
            {
                Logger.LogSection(LogSection.D1, LogLevel.D4, "Package was null.");
                return false;
            }

            // A listed package or package with a null ThisScanningAsset throws here. The catch
            // below turns that into false.
            if (packageList.Exists(packageInList => packageInList.PackageID == package.PackageID &&
              packageInList.ThisScanningAsset.AssetIdNumeric == package.ThisScanningAsset.AssetIdNumeric &&
              packageInList.ScheduleID == package.ScheduleID))
            {
                Logger.LogSection(LogSection.D1, LogLevel.D4, package.ThisScanningAsset, "Package " + package.PackageID + " already handled for asset " + package.ThisScanningAsset.AssetIdNumeric + " for schedule " + package.ScheduleID + ".");
                return false;
            }
        }
        catch (Exception e)
        {
            // Any exception means "not valid". It is logged with the asset when one is available.
            var errorMsg = "Package - " + e;

            if (package == null)
            {
                Logger.LogSection(LogSection.D1, LogLevel.D4, errorMsg);
            }
            else
            {
                Logger.LogSection(LogSection.D1, LogLevel.D4, package.ThisScanningAsset, errorMsg);
            }

            return false;
        }

        Logger.LogSection(LogSection.D1, LogLevel.D4, package.ThisScanningAsset, "Checked package, valid.");

        return true;
    }

    /// <summary>
    /// Adds the package to packageList unless its PackageScheduleID is already in the shared
    /// process list or in packageList itself. Errors are logged at D5 and the package is not added.
    /// </summary>
    public static void AddIfNotInListOrScanConfigProcessList(List<DeploymentPackage> packageList, DeploymentPackage package, IScanConfig scanConfig)
    {
        try
        {
            // Only the shared process list is read under its lock. packageList is checked and
            // changed outside any lock, so the caller must own it.
            lock (scanConfig.PackageDeploymentQueues.PackageProcessListLock)
            {
                if (scanConfig?.PackageDeploymentQueues?.PackageProcessList == null)
                {
                    return;
                }

                if (scanConfig.PackageDeploymentQueues.PackageProcessList.Exists(p => p.PackageScheduleID == package.PackageScheduleID))
                {
                    return;
                }
            }

            if (packageList == null)
            {
                return;
            }

            if (packageList.Exists(p => p.PackageScheduleID == package.PackageScheduleID))
            {
                return;
            }

            packageList.Add(package);
        }
        catch (Exception e)
        {
            Logger.LogSection(LogSection.D2, LogLevel.D5, "AddIfNotInListOrScanConfigProcessList: " + e.Message);
        }
    }

    #region Service Functions

    /// <summary>
    /// Stops and disables the schedule deployer service, and then the registry deployer service.
    /// Because of &amp;&amp;, the second step runs only if the first succeeds, and the values
    /// recorded on the package feed ServiceReset.
    /// </summary>
    [SupportedOSPlatform("windows")]
    public static bool ServiceCheck(DeploymentPackage package, DeploymentLogging deploymentLogging, IScanConfig scanConfig)
    {
        return SetScheduleServiceStartMode(package, deploymentLogging) && SetRegistryServiceStartMode(package, scanConfig, deploymentLogging);
    }

    /// <summary>
    /// Disables and stops WinInventoryDeployer on the asset. It records the original StartMode and
    /// State in RegStartMode and RegState so ResetRegistryService can restore them.
    /// </summary>
    [SupportedOSPlatform("windows")]
    private static bool SetRegistryServiceStartMode(DeploymentPackage package, IScanConfig scanConfig, DeploymentLogging deploymentLogging)
    {
        // Returns without touching the service unless the asset is pre-Vista or the scan server is
        // not Vista or later.
        if (!package.ThisScanningAsset.IsPreWindowsVista && scanConfig.ScanServerIsVistaOrLater)
        {
            return true;
        }

        // Example: scan destination "host01" gives "//host01/root/cimv2". ProcessScanDestination
        // may swap an IP address for a DNS name.
        var scopePath = "//" + ProcessScanDestination(package.ThisScanningAsset.ScanDestination, string.Empty) + "/root/cimv2";
        // The scope is disposed in finally on every path, including the early return false from
        // the catch.
        var scope = new ManagementScopeDisposer(scopePath, package.ThisScanningAsset.WmiInfo.Options);

        try
        {
            scope.Scope.Connect();
            using var searcher = new ManagementObjectDisposer();
            foreach (var svc in
              searcher.Get("SELECT * FROM Win32_Service WHERE Name='WinInventoryDeployer'", scope.Scope).OfType<ManagementObject>())
            {
                Logger.LogSection(LogSection.D2, LogLevel.D4, "Stopping service & updating start type.");
                package.RegStartMode = svc["StartMode"].ToString().Trim();

                // The start mode is recorded before it is changed, so the reset restores the value
                // seen here. Only an "automatic" mode is switched to Disabled.
                if (string.Equals(package.RegStartMode, "automatic", StringComparison.InvariantCultureIgnoreCase))
                {
                    using (var outParams = svc.GetMethodParameters("ChangeStartMode"))
                    {
                        outParams["StartMode"] = "Disabled";
                        using (svc.InvokeMethod("ChangeStartMode", outParams, null) ?? null) { }
                    }
                }

                package.RegState = svc.Properties["State"].Value.ToString().Trim();

                // StopService is invoked only when the reported state is "running". The
                // 2-second sleep gives the remote state change time to take effect.
                if (string.Equals(package.RegState, "running", StringComparison.InvariantCultureIgnoreCase))
                {
                    // Stopping happens after disabling, so the service manager does not restart it
                    // automatically.
                    svc.InvokeMethod("StopService", null);

                    Thread.Sleep(2000);
                    Logger.LogSection(LogSection.D2, LogLevel.D4, "Service Stopped!");
                }
            }
        }
        catch (Exception e)
        {
            // Appends to the existing error text rather than replacing it, so messages from
            // several steps accumulate.
            Logger.Info(package.ThisScanningAsset, e, "Error in DeploymentConfig.ServiceCheck");
            deploymentLogging.Errormessage += " Failed to stop the service,";
            deploymentLogging.Success = false;
            return false;
        }
        finally
        {
            scope.Dispose();
        }

        return true;
    }

    /// <summary>
    /// Disables and stops LsScheduleDeployer on the asset. It records its original mode and state
    /// in ScheduleStartMode and ScheduleState. If the service is not found, nothing is recorded and
    /// the method still returns true.
    /// </summary>
    [SupportedOSPlatform("windows")]
    private static bool SetScheduleServiceStartMode(DeploymentPackage package, DeploymentLogging deploymentLogging)
    {
        var scopePath = "//" + ProcessScanDestination(package.ThisScanningAsset.ScanDestination, string.Empty) + "/root/cimv2";
        var scope = new ManagementScopeDisposer(scopePath, package.ThisScanningAsset.WmiInfo.Options);

        try
        {
            scope.Scope.Connect();
            var mgtObj = @"Win32_Service.Name='LsScheduleDeployer'";
            using var searcher = new ManagementObjectDisposer();
            foreach (var svc in
              searcher.Get(mgtObj, scope.Scope).OfType<ManagementObject>())
            {
                Logger.LogSection(LogSection.D2, LogLevel.D4, "Stopping service & updating start type.");

                package.ScheduleStartMode = svc.Properties["StartMode"].Value.ToString().Trim();

                // Only an "automatic" start mode is changed. Other modes are recorded and left as
                // they are.
                if (string.Equals(package.ScheduleStartMode, "automatic", StringComparison.InvariantCultureIgnoreCase))
                {
                    ManagementBaseObject outParams = null;
                    ManagementBaseObject output = null;

                    try
                    {
                        outParams = svc.GetMethodParameters("ChangeStartMode");
                        outParams["StartMode"] = "Disabled";

                        output = svc.InvokeMethod("ChangeStartMode", outParams, null);

                        // A nonzero ReturnValue from ChangeStartMode fails the check before the
                        // service is stopped. A null output object is treated as success.
                        if (output != null && (uint)output.GetPropertyValue("ReturnValue") != 0)
                        {
                            deploymentLogging.Errormessage = deploymentLogging.Errormessage + " unable to change start mode,";
                            deploymentLogging.Success = false;
                            return false;
                        }
                    }
                    finally
                    {
                        output?.Dispose();
                        outParams?.Dispose();
                    }
                }

                package.ScheduleState = svc.Properties["State"].Value.ToString().Trim();

                // StopService runs only when the recorded state is "running". The 2-second sleep
                // gives the remote state change time to apply.
                if (string.Equals(package.ScheduleState, "running", StringComparison.InvariantCultureIgnoreCase))
                {
                    svc.InvokeMethod("StopService", null);

                    Thread.Sleep(2000);
                    Logger.LogSection(LogSection.D2, LogLevel.D4, "Service Stopped.");
                }
            }
        }
        catch (Exception e)
        {
            // Any WMI failure, such as a connection or access error, marks the log as failed and
            // returns false. ServiceCheck then skips the registry service step.
            Logger.Info(package.ThisScanningAsset, e, "Error in DeploymentConfig.StartChecks");
            deploymentLogging.Errormessage = deploymentLogging.Errormessage + " unable to change start mode,";
            deploymentLogging.Success = false;
            return false;
        }
        finally
        {
            scope.Dispose();
        }

        return true;
    }

    // Main function for Service Reset
    [SupportedOSPlatform("windows")]
    public static bool ServiceReset(DeploymentPackage package, DeploymentLogging deploymentLogging, IScanConfig scanConfig)
    {
        // Restores the schedule deployer first. The registry deployer is reset only if that
        // succeeds, which mirrors the order used by ServiceCheck.
        return ResetScheduledService(package, deploymentLogging) && ResetRegistryService(package, deploymentLogging, scanConfig);
    }

    /// <summary>
    /// Restores WinInventoryDeployer to the mode and state recorded by SetRegistryServiceStartMode.
    /// The same Vista condition applies, so the two methods act on the same assets.
    /// </summary>
    [SupportedOSPlatform("windows")]
    private static bool ResetRegistryService(DeploymentPackage package, DeploymentLogging deploymentLogging, IScanConfig scanConfig)
    {
        if (!package.ThisScanningAsset.IsPreWindowsVista && scanConfig.ScanServerIsVistaOrLater)
        {
            return true;
        }

        // If nothing was recorded, for example because the service was not found during the check,
        // there is nothing to restore and the method succeeds.
        if (string.IsNullOrWhiteSpace(package.RegStartMode) || string.IsNullOrWhiteSpace(package.RegState))
        {
            return true;
        }

        var scopePath = "//" + ProcessScanDestination(package.ThisScanningAsset.ScanDestination, string.Empty) + "/root/cimv2";
        var scope = new ManagementScopeDisposer(scopePath, package.ThisScanningAsset.WmiInfo.Options);

        try
        {
            scope.Scope.Connect();
            var mgtObj = "SELECT * FROM Win32_Service WHERE Name='WinInventoryDeployer'";
            using var searcher = new ManagementObjectDisposer();
            foreach (ManagementObject svc in searcher.Get(mgtObj, scope.Scope).OfType<ManagementObject>())
            {
                // StartMode is applied before State. Starting a service that is still Disabled
                // would fail, so the order matters here.
                ApplyRegistryStartMode(svc, package.RegStartMode);

                ApplyServiceState(svc, package.RegState);

                // Waits 2 seconds after each service so the requested start or stop can take
                // effect before the next step.
                Thread.Sleep(2000);
            }
        }
        catch (Exception e)
        {
            Logger.Info(package.ThisScanningAsset, e, "Error in DeploymentConfig.ServiceReset");
            deploymentLogging.Errormessage = deploymentLogging.Errormessage + " unable to reset service,";
            deploymentLogging.Success = false;
            return false;
        }
        finally
        {
            scope.Dispose();
        }

        return true;
    }

    /// <summary>
    /// Restores LsScheduleDeployer to the start mode and state recorded during ServiceCheck. It is
    /// a no-op returning true when either value was not captured.
    /// </summary>
    [SupportedOSPlatform("windows")]
    private static bool ResetScheduledService(DeploymentPackage package, DeploymentLogging deploymentLogging)
    {
        if (string.IsNullOrWhiteSpace(package.ScheduleStartMode) || string.IsNullOrWhiteSpace(package.ScheduleState))
        {
            return true;
        }

        var scopePath = "//" + ProcessScanDestination(package.ThisScanningAsset.ScanDestination, string.Empty) + "/root/cimv2";
        var scope = new ManagementScopeDisposer(scopePath, package.ThisScanningAsset.WmiInfo.Options);

        try
        {
            scope.Scope.Connect();

            Logger.LogSection(LogSection.D2, LogLevel.D4, package.ThisScanningAsset, "-------------");
            var mgtObj = @"Win32_Service.Name='LsScheduleDeployer'";
            using var searcher = new ManagementObjectDisposer();
            Logger.LogSection(LogSection.D2, LogLevel.D4, package.ThisScanningAsset, "Service Status Check");
            foreach (ManagementObject svc in searcher.Get(mgtObj, scope.Scope).OfType<ManagementObject>())
            {
                Logger.LogSection(LogSection.D2, LogLevel.D4, package.ThisScanningAsset, "Service Start Mode");
                ApplyRegistryStartMode(svc, package.ScheduleStartMode);

                ApplyServiceState(svc, package.ScheduleState);
                Thread.Sleep(2000);
            }
        }
        catch (Exception e)
        {
            var assetLogDescription = package.ThisScanningAsset;
            var ex = e;
            // The failure text names the resolved destination and the WMI username, but not the
            // password.
            var resetErr = @$"Error in DeploymentConfig.{nameof(ResetScheduledService)} when trying to connect to system: {ProcessScanDestination(package.ThisScanningAsset.ScanDestination, string.Empty)}";
            var authInfo = $" [Username: {package.ThisScanningAsset?.WmiInfo?.Options?.Username}]";
            Logger.Info(assetLogDescription, ex, resetErr + authInfo);
            deploymentLogging.Errormessage = deploymentLogging.Errormessage + " unable to reset service" + Environment.NewLine;
            deploymentLogging.Success = false;
            return false;
        }
        finally
        {
            scope.Dispose();
        }

        return true;
    }

    /// <summary>
    /// Sets a service's start mode through WMI ChangeStartMode, unless the target is blank or
    /// already matches the current mode (case-insensitive). The ReturnValue of the call is not
    /// inspected.
    /// </summary>
    [SupportedOSPlatform("windows")]
    private static void ApplyRegistryStartMode(ManagementObject svc, string registryStartMode)
    {
        // do nothing if not set
        if (string.IsNullOrWhiteSpace(registryStartMode))
        {
            return;
        }

        // do nothing if already set to correct value
        if (string.Equals(svc.Properties["StartMode"].Value?.ToString().Trim(), registryStartMode, StringComparison.InvariantCultureIgnoreCase))
        {
            return;
        }

        ManagementBaseObject outParams = null;
        ManagementBaseObject output = null;
        try
        {
            // outParams and output are disposed in finally even when GetMethodParameters or
            // InvokeMethod throws, and that exception then propagates to the caller.
            outParams = svc.GetMethodParameters("ChangeStartMode");
            outParams["StartMode"] = registryStartMode;
            output = svc.InvokeMethod("ChangeStartMode", outParams, null);
        }
        finally
        {
            output?.Dispose();
            outParams?.Dispose();
        }
    }

    /// <summary>
    /// Moves a service towards a recorded state name through WMI. It does nothing when the target
    /// is blank or already equals the current state (case-insensitive).
    /// </summary>
    [SupportedOSPlatform("windows")]
    private static void ApplyServiceState(ManagementObject svc, string serviceState)
    {
        // do nothing if not set
        if (string.IsNullOrWhiteSpace(serviceState))
        {
            return;
        }

        // do nothing if already set to correct value
        var stateString = svc.Properties["State"].Value?.ToString().Trim();
        if (string.Equals(serviceState, stateString, StringComparison.InvariantCultureIgnoreCase))
        {
            return;
        }

        // A pending state is mapped to the method that reaches its settled state. For example,
        // "Stop Pending" invokes StopService and "Continue Pending" invokes ResumeService. Any
        // other name, such as "Unknown", does nothing.
        switch (serviceState?.ToLowerInvariant())
        {
            case "running" or "start pending":
                svc.InvokeMethod("StartService", null);
                break;
            case "stopped" or "stop pending":
                svc.InvokeMethod("StopService", null);
                break;
            case "paused" or "pause pending":
                svc.InvokeMethod("PauseService", null);
                break;
            case "continue pending":
                svc.InvokeMethod("ResumeService", null);
                break;
        }
    }

    #endregion Service Functions

    /// <summary>
    /// Returns true only when neither deployer process is running on the asset. Otherwise it
    /// returns false, with DeployerPresent telling a running deployer (true, package requeued)
    /// apart from a failed check (false).
    /// </summary>
    [SupportedOSPlatform("windows")]
    public static bool IsDeployerPresent(DeploymentPackage package, DeploymentLogging deploymentLogging, IScanConfig scanConfig, IDateTimeService dateTimeService)
    {
        var scopePath = "//" + ProcessScanDestination(package.ThisScanningAsset.ScanDestination, string.Empty) + "/root/cimv2";
        var scope = new ManagementScopeDisposer(scopePath, package.ThisScanningAsset.WmiInfo.Options);

        try
        {
            scope.Scope.Connect();
            // Matches by executable name only. The query needs just the first result to decide.
            var mgtObj = @"Select * FROM Win32_Process WHERE Name = 'LsClient.exe' OR Name = 'DalteLor.exe'";
            using var searcher = new ManagementObjectDisposer();
            var tempPackageQueue = scanConfig.PackageDeploymentQueues;
            // A running LsClient.exe or DalteLor.exe blocks the update. The package is removed from
            // the schedule list and requeued with a ready time five minutes after database time,
            // stored as ticks.
            if (searcher.Get(mgtObj, scope.Scope).OfType<ManagementBaseObject>().FirstOrDefault() != null)
            {
                deploymentLogging.Success = false;
                deploymentLogging.Errormessage = "Can not update while the DalteLor/LsClient is running.";
                deploymentLogging.DeployerPresent = true;

                // The package is taken off the shared schedule list under that list's lock, so it
                // is not picked up again before its retry time.
                lock (tempPackageQueue.PackageScheduleListLock)
                {
                    if (tempPackageQueue.PackageScheduleList.Contains(package))
                    {
                        tempPackageQueue.PackageScheduleList.Remove(package);
                    }
                }
                // wait 5 minutes before re-trying
                var availableTime = dateTimeService.GetDatabaseDateTime();
                availableTime = availableTime.AddMinutes(5);
                // The wait queue is keyed by ready time in ticks. Example: database time 10:00
                // gives a key equal to the ticks of 10:05.
                var kvp = new KeyValuePair<long, DeploymentPackage>(availableTime.Ticks, package);
                scanConfig.DeployerWaitQueue.Add(kvp);
                return false;
            }
        }
        catch (Exception e)
        {
            // A failed check also returns false but does not requeue, so the package is simply not
            // deployed this time.
            deploymentLogging.Success = false;
            deploymentLogging.DeployerPresent = false;
            deploymentLogging.Errormessage = "Error checking if deployer is present " + e.Message;
            Logger.Info(package.ThisScanningAsset, e, "Error in DeploymentConfig.IsDeployerPresent");
            return false;
        }
        finally
        {
            scope.Dispose();
        }
        return true;
    }

    /// <summary>
    /// Turns a Win32 error code into the system's message text through Win32Exception. For example,
    /// 1219 gives the credential-conflict description.
    /// </summary>
    public static string FailErrorMsg(int errorValue)
    {
        var errorMessage = new Win32Exception(errorValue);
        return errorMessage.Message;
    }

    /// <summary>
    /// Copies the package file to a drive share on the target and returns its file version, or an
    /// empty string on any failure, with details written to the logging object. Each candidate
    /// credential is tried in order until one connects and the copy passes hash verification.
    /// </summary>
    public static string FileTransfer(FileTransferModel fileTransferModel)
    {
        var assetToTransfer = fileTransferModel.ThisScanningAsset;
        var returnValue = -1;
        var logging = fileTransferModel.DeploymentLogging;
        var ver = string.Empty;
        var credentialsToUse = new List<ICredential>();
        var shareName = fileTransferModel.RootPath;
        var localFilePath = fileTransferModel.LocalPackageShareFilePath;
        var fileName = fileTransferModel.FileName;
        var target = ProcessScanDestination(fileTransferModel.Target, fileTransferModel.ScanConfig.ThisServer);
        var customCredential = fileTransferModel.CustomCred;
        var scanConfig = fileTransferModel.ScanConfig;
        var folderConnecter = fileTransferModel.FolderConnecter;

        // Example: RootPath "C:\Packages", target "host01" and file "p.exe" give the folder
        // "\\host01\C$\Packages", the file "\\host01\C$\Packages\p.exe" and the share
        // "\\host01\C$".
        var remoteRootPath = @"\\" + target + "\\" + shareName.Replace(':', '$');
        var remotePackageShareFilePath = remoteRootPath + "\\" + fileName;
        var remoteShareName = $@"\\{target}\{shareName.Substring(0, 1)}$";

        try
        {
            // Without a custom credential, the asset's credentials are reloaded from the
            // credential manager and only the Windows family is tried.
            if (customCredential == null)
            {
                assetToTransfer.Credentials.ClearAll();
                assetToTransfer.Credentials.AddAll(scanConfig.CredentialManager.GetAllCredentialsForAsset(assetToTransfer.AssetName, assetToTransfer.AssetUnique, assetToTransfer.Domain, assetToTransfer.IpAddress, assetToTransfer.OldIpAddress, true));
                credentialsToUse = assetToTransfer.Credentials.Get(CredentialFamily.Windows);
            }
            else
            {
                credentialsToUse.Add(customCredential);
            }

            // Returns before any connection is attempted. returnValue is still -1, so the finally
            // block does not disconnect.
            if (credentialsToUse.Count == 0)
            {
                logging.Success = false;
                logging.Errormessage = "No credentials left to try!";
                return ver;
            }

            foreach (var credential in credentialsToUse)
            {
                Logger.LogSection(LogSection.D2, LogLevel.D4, assetToTransfer, $"remoteShareName = {remoteShareName}, credential.Username = {credential.Username}");

                returnValue = folderConnecter.Connect(remoteShareName, credential.Username, credential.Password, assetToTransfer.AssetName);
                Logger.LogSection(LogSection.D2, LogLevel.D4, assetToTransfer, $"Connect returnValue = {returnValue}");

                // On a session credential conflict the paths are rebuilt on the asset's IP address
                // instead of the resolved name. The rebuilt paths stay in use for any later
                // credentials in the loop.
                if (returnValue == ErrorSessionCredentialConflict)
                {
                    Logger.LogSection(LogSection.D2, LogLevel.D4, assetToTransfer, $"Returned: {FailErrorMsg(returnValue)}.{Environment.NewLine}Removing admin$ from {remoteShareName}, credentials = {string.Join(", ", credentialsToUse.Select(x => x.Username))}");
                    remoteRootPath = BuildSharePath(assetToTransfer, shareName, fileName, ref remoteShareName, out remotePackageShareFilePath);

                    returnValue = folderConnecter.Connect(remoteShareName, credential.Username, credential.Password, assetToTransfer.AssetName);
                }

                if (returnValue == ErrorSuccess)
                {
                    Logger.LogSection(LogSection.D2, LogLevel.D4, assetToTransfer, $"CreateDirectory({remoteRootPath})");
                    EnsureDirectoryExists(remoteRootPath);

                    Logger.LogSection(LogSection.D2, LogLevel.D4, assetToTransfer, $"Copying package from {localFilePath} to {remotePackageShareFilePath}");
                    EnsureFileCopied(localFilePath, remotePackageShareFilePath, assetToTransfer);

                    // When verification fails, the share is disconnected and the loop moves on to
                    // the next credential.
                    if (!VerifyFileCopy(localFilePath, remotePackageShareFilePath, assetToTransfer))
                    {
                        Logger.LogSection(LogSection.D2, LogLevel.D4, assetToTransfer, $"Verify failed, source {localFilePath}, target {remotePackageShareFilePath}.");
                        folderConnecter.Dispose(remoteShareName);
                    }
                    else
                    {
                        ver = ReadFileVersion(remotePackageShareFilePath, assetToTransfer, logging);
                        return ver;
                    }
                }
            }

            // Reached only when every credential failed to connect or verify. The message uses the
            // last returnValue.
            logging.Success = false;
            logging.Errormessage = $"Returned: {FailErrorMsg(returnValue)}.{Environment.NewLine}Share: {remoteShareName}, credentials = {string.Join(", ", credentialsToUse.Select(x => x.Username))}";
            Logger.LogSection(LogSection.D2, LogLevel.D4, assetToTransfer, logging.Errormessage);
            return ver;
        }
        catch (Exception e)
        {
            // Any exception, including a file hash that cannot be read, ends the transfer. Its
            // text is recorded with the directory-exists message removed.
            var message = "Caught exception - ";
            Logger.Info(assetToTransfer, e, $"{message}Asset Name: {assetToTransfer.AssetName}, returnValue = {FailErrorMsg(returnValue)}, remoteShareName = {remoteShareName} and credentialsCount = {string.Join(", ", credentialsToUse.Select(x => x.Username))}");
            logging.Success = false;
            logging.Errormessage = $"{message}{e.Message.Replace(Utils.TargetDirectoryAlreadyExistsMsg, string.Empty)}, returnValue = {string.Join(", ", credentialsToUse.Select(x => x.Username))}";
            return ver;
        }
        finally
        {
            // Disconnects only if the last connect succeeded and the connection was not already
            // disposed, for example by the verify-failure path.
            if (returnValue == ErrorSuccess)
            {
                if (!folderConnecter.IsConnectionDisposed)
                {
                    folderConnecter.Dispose(remoteShareName);
                }
            }

            // LAPS credentials loaded for the asset are disposed however the transfer ends.
            assetToTransfer.Credentials?.DisposeLapsCredentials();
        }
    }

    /// <summary>
    /// Reads the copied file's version. On failure it returns an empty string and marks the log as
    /// failed.
    /// </summary>
    private static string ReadFileVersion(string remoteFinalFilePath, IScanningAsset thisScanningAsset, DeploymentLogging logging)
    {
        var ver = string.Empty;

        try
        {
            ver = FileVersionInfo.GetVersionInfo(remoteFinalFilePath).FileVersion.Replace(',', '.')
                .Replace(Utils.TargetDirectoryAlreadyExistsMsg, string.Empty);
        }
        catch (Exception e)
        {
            var message = "Unable to read version Info from Remote FileInfo: ";
            Logger.LogSection(LogSection.D2, LogLevel.D4, thisScanningAsset, e, message);
            logging.Success = false;
            logging.Errormessage = $"{message}{Utils.TargetDirectoryAlreadyExistsMsg}{e.Message.Replace(Utils.TargetDirectoryAlreadyExistsMsg, string.Empty)}";
        }

        return ver;
    }

    /// <summary>
    /// Rebuilds the root folder, file path and share name on the asset's IP address. It updates the
    /// share name through ref and the file path through out, and returns the root folder.
    /// </summary>
    private static string BuildSharePath(
      IScanningAsset thisScanningAsset, string fileTransferModelShareName, string fileTransferModelFileName, ref string remoteShareName, out string remotePackageShareFilePath)
    {
        var remoteRootPath = @"\\" + thisScanningAsset.IpAddress + "\\" + fileTransferModelShareName.Replace(':', '$');
        remotePackageShareFilePath = remoteRootPath + "\\" + fileTransferModelFileName;
        remoteShareName = $@"\\{thisScanningAsset.IpAddress}\{fileTransferModelShareName.Substring(0, 1)}$";
        return remoteRootPath;
    }

    /// <summary>
    /// Returns a DNS name in place of an IP address when the FQDNisPreferred setting is present and
    /// not "false". It falls back to the given destination when the setting is absent or "false",
    /// the destination is not an IP address, or no name is found.
    /// </summary>
    public static string ProcessScanDestination(string scanDestination, string serverName)
    {
        if (IpAddressWrapperFactory.Build(scanDestination) != null &&
            ConfigurationManager.AppSettings["FQDNisPreferred"] != "false" &&
            ConfigurationManager.AppSettings["FQDNisPreferred"] != null)
        {
            var dnsname = IpTools.GetDnsNameForIpAddressExcludeScanServerName(scanDestination, serverName);
            if (!string.IsNullOrWhiteSpace(dnsname))
            {
                return dnsname;
            }
        }
        return scanDestination;
    }

    /// <summary>
    /// Creates the remote folder, with any missing parents, if it is absent. The trailing backslash
    /// makes the check and the create address the folder itself.
    /// </summary>
    private static void EnsureDirectoryExists(string destinationDirectoryPath)
    {
        if (!Directory.Exists(destinationDirectoryPath + "\\"))
        {
            Logger.LogSection(LogSection.D2, LogLevel.D4, destinationDirectoryPath + " does not exist, making he directory.");

            Directory.CreateDirectory(destinationDirectoryPath + "\\");
        }
    }

    // Copy the actual file to the scanned machine
    private static void EnsureFileCopied(string sourceFilePath, string destinationFilePath, IScanningAsset asset)
    {
        // An existing target file is left as it is here, despite the log text. VerifyFileCopy
        // re-copies it only if its hash differs from the source.
        if (!File.Exists(destinationFilePath))
        {
            Logger.LogSection(LogSection.D2, LogLevel.D4, asset, $"File does not exist {destinationFilePath}, copying file.");

            CopyFileWithLogging(sourceFilePath, destinationFilePath, asset);
        }
        else
        {
            Logger.LogSection(LogSection.D2, LogLevel.D4, asset, $"{destinationFilePath} exists, overwriting file.");
        }
    }

    /// <summary>
    /// Copies the file with overwrite. Failures are logged at D3 and swallowed, so they surface
    /// later only as a hash mismatch.
    /// </summary>
    private static void CopyFileWithLogging(string sourceFile, string destFile, IScanningAsset asset)
    {
        try
        {
            Logger.LogSection(LogSection.D2, LogLevel.D4, asset, $"Copying file from {sourceFile} to {destFile}, overwriting file.");
            File.Copy(sourceFile, destFile, true);

            Logger.LogSection(LogSection.D2, LogLevel.D4, asset, "Copied file to " + destFile + ", overwriting file.");
        }
        catch (Exception e)
        {
            Logger.LogSection(LogSection.D2, LogLevel.D3, asset, e, $"Caught exception in copying file, overwriting from {sourceFile} to {destFile}.");
        }
    }

    /// <summary>
    /// Resolves the package share for an asset: first its own DeploymentPackageFiles row, then the
    /// first DeploymentPackagePath row. The path is normalised to a UNC-style form with a trailing
    /// backslash. On error the path found so far is returned.
    /// </summary>
    public static PackageShare GetShareName(string ipAddress, int assetId, IDatabase db)
    {
        var packageShare = new PackageShare { Path = string.Empty };

        try
        {
            using (var dataTable = db.ExecuteDataset("SELECT [Path], [Username], [Password], [EncryptionHash] FROM [DeploymentPackageFiles] WHERE [AssetID] = @AssetID;",
              db.NewDBParameter("@AssetID", assetId)))
            {
                if (dataTable.Rows.Count > 0)
                {
                    var row = dataTable.Rows[0];
                    packageShare.Path = Utils.FixDbNull<string>(row["Path"]);
                    packageShare.Username = Utils.FixDbNull<string>(row["Username"]);
                    packageShare.Password = Utils.FixDbNull<string>(row["Password"]);
                    packageShare.EncryptionHash = Utils.FixDbNullNullableInt(row["EncryptionHash"]);
                }
            }

            // The global row replaces all four fields if any of path, username or password is
            // blank. If that table is empty, the per-asset values stay.
            if (string.IsNullOrWhiteSpace(packageShare.Path) || string.IsNullOrWhiteSpace(packageShare.Username) || string.IsNullOrWhiteSpace(packageShare.Password))
            {
                using (var dataTable = db.ExecuteDataset("SELECT [Path], [Username], [Password], [EncryptionHash] FROM [DeploymentPackagePath];"))
                {
                    if (dataTable.Rows.Count > 0)
                    {
                        var row = dataTable.Rows[0];
                        packageShare.Path = Utils.FixDbNull<string>(row["Path"]);
                        packageShare.Username = Utils.FixDbNull<string>(row["Username"]);
                        packageShare.Password = Utils.FixDbNull<string>(row["Password"]);
                        packageShare.EncryptionHash = Utils.FixDbNullNullableInt(row["EncryptionHash"]);
                    }
                }
            }

            // Drops invalid path characters before the path is normalised.
            packageShare.Path = new string(CharsOf(packageShare.Path.Trim()).ToArray());

            if (!string.IsNullOrWhiteSpace(packageShare.Path))
            {
                // The two checks add leading backslashes as needed. Example: "srv\pkgs" becomes
                // "\srv\pkgs", then "\\srv\pkgs", then "\\srv\pkgs\".
                if (packageShare.Path[0] != '\\')
                {
                    packageShare.Path = '\\' + packageShare.Path;
                }

                if (packageShare.Path[1] != '\\')
                {
                    packageShare.Path = '\\' + packageShare.Path;
                }

                if (!packageShare.Path.EndsWith('\\'))
                {
                    packageShare.Path += '\\';
                }
            }
        }
        catch (Exception e)
        {
            // Errors are logged and not rethrown. Path is never null here, so the final Trim is
            // always reached.
            Logger.Info(e, "Could not retrieve UNC path");
        }

        packageShare.Path = packageShare.Path.Trim();
        return packageShare;
    }

    /// <summary>
    /// Compares SHA-512 hashes of source and target. On a mismatch it re-copies once and hashes the
    /// target again. A missing file throws from ComputeFileHash to the caller.
    /// </summary>
    private static bool VerifyFileCopy(string source, string target, IScanningAsset thisScanningAsset)
    {
        var hashSource = ComputeFileHash(source, true);
        var hashTarget = ComputeFileHash(target, true);
        if (!hashSource.Equals(hashTarget))
        {
            CopyFileWithLogging(source, target, thisScanningAsset);

            hashTarget = ComputeFileHash(target, true);
        }

        var result = hashSource.Equals(hashTarget);
        if (!result)
        {
            Logger.LogSection(LogSection.D2, LogLevel.D4, $"Verify failed on source {source} with a hash of {hashSource}, " +
                $"target {target} with a hash of {hashTarget}, even after trying to re-copy a 2nd time");
        }

        return result;
    }

    /// <summary>
    /// Returns the Base64 SHA-512 of the file. It opens the file with FileShare.ReadWrite so a file
    /// held open by another writer can still be read.
    /// </summary>
    private static string ComputeFileHash(string fileName, bool firstAttempt)
    {
        long fileSize = -1;
        using (var sha512 = SHA512.Create())
        {
            using (var stream = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            {
                fileSize = stream.Length;
                // If the first open is not readable, the method waits 2 seconds and retries once.
                // On that retry firstAttempt is false, so it hashes regardless, which bounds the
                // recursion at two calls.
                if (stream.CanRead || !firstAttempt)
                {
                    // Trailing '=' padding is removed. Both sides are hashed the same way, so the
                    // comparison is not affected.
                    return Convert.ToBase64String(sha512.ComputeHash(stream)).TrimEnd('=');
                }
            }
        }

        Logger.LogSection(LogSection.D2, LogLevel.D4, $"Hashing file {fileName} with a length of {fileSize}");
        Thread.Sleep(2000);
        return ComputeFileHash(fileName, false);
    }

    /// <summary>
    /// Lazily yields the characters of value that Path.GetInvalidPathChars does not report, keeping
    /// their order.
    /// </summary>
    private static IEnumerable<char> CharsOf(string value)
    {
        var invalidPathChars = Path.GetInvalidPathChars();
        foreach (var character in value)
        {
            if (!invalidPathChars.Contains(character))
            {
                yield return character;
            }
        }
    }
}
