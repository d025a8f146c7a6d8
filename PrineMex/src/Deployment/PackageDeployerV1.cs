/*
 * Pushes software packages to remote Windows assets: it takes one scheduled package at a time,
 * checks the license and a deployment-thread budget, then prepares and starts a deployer on the
 * target. The target is prepared over WMI's StdRegProv. The package's share path, encoded share
 * credentials, package settings, steps and step conditions go into a per-package key under HKLM.
 * The deployer executable is copied over, then a scheduled task is registered and run while
 * impersonating the deployment credential. All work items live in collections on IScanConfig
 * (PackageScheduleList, PackageProcessList, DeploymentProcessPriorityQueue, DeployerWaitQueue) and
 * are moved between them by the two public methods. A failed attempt is closed by ending the
 * deployment and writing its log, while a started one is handed to the process list and priority
 * queue.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Management;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Text.RegularExpressions;
using System.Threading;
using Ralvorix.Scanning;
using PrineMex.BL;
using PrineMex.BL.Deployment;
using PrineMex.DL.Infrastructure;
using PrineMex.Domain.Deployment;
using PrineMex.Domain.Scanning;
using PrineMex.IBL;
using PrineMex.Logging;
using PrineMex.Utilities;
using PrineMex.Utilities.BaseClasses;
using PrineMex.Utilities.Data;
using PrineMex.Utilities.Strings;
using PrineMex.Utilities.Threading;
using PrineMex.BaseClasses;
using Microsoft.Win32;
using Microsoft.Win32.TaskScheduler;

namespace PrineMex.Deployment
{
    /// <summary>
    /// Stateless apart from the logon manager; every call works on the IScanConfig, IDB and service
    /// objects passed in, so all shared queue state lives on IScanConfig.
    /// </summary>
    public class PackageDeployer
    {
        #region Dependencies

        /// <summary>
        /// Used only when a package runs as the logged-on user, to look up the asset's last logon
        /// before the task principal is chosen.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        readonly ILogonManager logonManager;

        #endregion Dependencies

        #region Construction

        /// <summary>
        /// Stores the logon manager as given; a null value only fails later, in the LoggedOnUser
        /// branch of the task scheduling.
        /// </summary>
        public PackageDeployer(ILogonManager logonManager)
        {
            this.logonManager = logonManager;
        }

        #endregion Construction

        #region Public Methods

        /// <summary>
        /// Handles at most one package per call: it removes the first entry of PackageScheduleList
        /// and either deploys it, puts a copy back on the schedule list, or drops it. It is meant
        /// to be called repeatedly. On a successful start the package moves to PackageProcessList
        /// and DeploymentProcessPriorityQueue. On a failed start EndDeployment and
        /// WriteDeploymentLog close it immediately. Exceptions are logged and swallowed so one bad
        /// package does not stop the caller.
        /// </summary>
        public void CheckPackageDeployer(IDB db, IScanConfig scanConfig, IFolderConnecter folderConnecter, IDateTimeService dateTimeService)
        {
            // Read once so the capacity check below compares against a single value for this call.
            var tMaxDeploymentThreads = scanConfig.MaxDeploymentThreads;

            // Without a deployment license nothing is taken off the schedule list; the else branch
            // only logs and waits.
            if (scanConfig.LicenseCache.License.IsDeploymentAllowed())
            {
                try
                {
                    if (scanConfig.PackageScheduleList.Count > 0)
                    {
                        // First<T> takes the oldest entry in list order; the Count check above
                        // keeps it from throwing on an empty list.
                        DeploymentPackage scheduleListZero = scanConfig.PackageScheduleList.First<DeploymentPackage>();

                        // The package is removed before any checks, so every later branch that
                        // wants to retry must add a copy back; branches that do not re-add it drop
                        // it from the schedule.
                        if (scanConfig.PackageScheduleList.Contains(scheduleListZero))
                        {
                            scanConfig.PackageScheduleList.Remove(scheduleListZero);
                        }

                        if (scheduleListZero != null)
                        {
                            // A package without a ThisScanningAsset is logged by its PackageID and
                            // not re-queued, so it is dropped for good.
                            if (!String.IsNullOrEmpty(scheduleListZero.PackageID.ToString()) && scheduleListZero.ThisScanningAsset != null)
                            {
                                // A false result leads to the "Already being processed" branch,
                                // which re-queues the package instead of starting a second
                                // deployment of it.
                                if (DeploymentConfig.CheckPackageList(scanConfig.PackageProcessList, scheduleListZero))
                                {
                                    var numThreads = scanConfig.DeploymentThreads;

                                    // Keeps two slots of the configured maximum in reserve; for
                                    // example with MaxDeploymentThreads 10, a call proceeds while
                                    // 0 to 7 deployments are active and re-queues the package once
                                    // 8 are active.
                                    if (numThreads < tMaxDeploymentThreads - 2)
                                    {
                                        Logger.LogSection(LogSection.tLookupScanning, LogLevel.Snoring, "Active Deployment Threads: " + numThreads +
                                            " Max Deployment Process Threads: " + tMaxDeploymentThreads, LoggingType.Console);

                                        // Counts this deployment as active; the finally block
                                        // below gives the slot back whether
                                        // InsertIntoRegistryAndDeploy returns true, false or
                                        // throws.
                                        scanConfig.DeploymentThreads += 1;

                                        try
                                        {
                                            // The copy gets its own empty CommandDic, which
                                            // InsertIntoRegistryAndDeploy fills with one command
                                            // line per step number, so the scheduled entry's
                                            // dictionary is not reused.
                                            var clonedPackage = new DeploymentPackage(scheduleListZero)
                                            {
                                                CommandDic = new Dictionary<int, string>(),
                                            };

                                            // True means the deployer task was registered on the
                                            // asset; false covers every failure and also the
                                            // zero-step case, which is told apart by
                                            // processCompleted.
                                            if (InsertIntoRegistryAndDeploy(clonedPackage, db, scanConfig, folderConnecter, dateTimeService, out var deploymentLogging, out var processCompleted))
                                            {
                                                Logger.LogSection(LogSection.tsysDeployment, LogLevel.Snoring, "It deployed", LoggingType.Console);

                                                // Guarded with Contains so a package already tracked
                                                // is not listed twice; the equality used is
                                                // DeploymentPackage's own.
                                                if (!scanConfig.PackageProcessList.Contains(clonedPackage))
                                                {
                                                    scanConfig.PackageProcessList.Add(clonedPackage);
                                                }

                                                // Keyed by the current database time in ticks, so
                                                // later processing can order started deployments by
                                                // when they began.
                                                scanConfig.DeploymentProcessPriorityQueue.Add(dateTimeService.GetDatabaseDateTime().Ticks, clonedPackage);
                                            }
                                            else
                                            {
                                                // processCompleted is only true for a package with
                                                // no steps whose options were already run, so the
                                                // "did not deploy" messages are skipped for it.
                                                if (!processCompleted)
                                                {
                                                    // DeployerPresent is set on deploymentLogging by the
                                                    // deployer check; it separates a target that already
                                                    // had a deployer from one that did not.
                                                    if (deploymentLogging.DeployerPresent)
                                                    {
                                                        Logger.LogSection(LogSection.tsysDeployment, LogLevel.Snoring, scheduleListZero.ThisScanningAsset, "It did not deploy. Deployer was present.", LoggingType.Console);
                                                    }
                                                    else
                                                    {
                                                        Logger.LogSection(LogSection.tsysDeployment, LogLevel.Snoring, scheduleListZero.ThisScanningAsset, "It did not deploy. Deployer was absent. " + deploymentLogging.Errormessage, LoggingType.Console);
                                                    }
                                                }

                                                // Both calls run on every false result, including
                                                // zero-step packages, so each failed or options-only
                                                // attempt is ended and logged right here rather than
                                                // by later processing.
                                                DeploymentConfig.EndDeployment(clonedPackage, db, scanConfig, dateTimeService);
                                                DeploymentConfig.WriteDeploymentLog(deploymentLogging, db, dateTimeService);
                                            }
                                        }
                                        catch (Exception ex)
                                        {
                                            // Logs the failure; deploymentLogging is not written
                                            // here, so an exception thrown inside this block
                                            // leaves no deployment log entry from this method.
                                            Logger.Info("Deployment: " + ex);
                                        }
                                        finally
                                        {
                                            // Must stay in finally: without it a throwing
                                            // deployment would keep its slot and shrink capacity
                                            // until restart.
                                            scanConfig.DeploymentThreads -= 1;
                                        }
                                    }
                                    else
                                    {
                                        // At capacity the package goes back onto the schedule list
                                        // as a new copy, to be tried on a later call.
                                        var packageScheduleClone = new DeploymentPackage(scheduleListZero);

                                        if (!scanConfig.PackageScheduleList.Contains(packageScheduleClone))
                                        {
                                            scanConfig.PackageScheduleList.Add(packageScheduleClone);
                                        }
                                    }
                                }
                                else
                                {
                                    // The package is already in progress, so it is put back for a
                                    // later call instead of being dropped.
                                    var packageScheduleClone = new DeploymentPackage(scheduleListZero);

                                    if (!scanConfig.PackageScheduleList.Contains(packageScheduleClone))
                                    {
                                        scanConfig.PackageScheduleList.Add(packageScheduleClone);
                                    }

                                    Logger.LogSection(LogSection.tLookupScanning, LogLevel.Snoring, "Already being processed", LoggingType.Console);
                                }
                            }
                            else
                            {
                                Logger.Info("Deployment: PackageID:" + scheduleListZero.PackageID);
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Catches anything thrown while picking and checking the package, including
                    // from the schedule list itself.
                    Logger.Info("Deployment: " + ex);
                }
            }
            else
            {
                // Only logs when packages are actually waiting, so an unlicensed idle system stays
                // quiet.
                if (scanConfig.PackageScheduleList.Count > 0)
                {
                    Logger.Info("Trying to deploy with invalid licence");
                }

                // Blocks the calling thread for 60 000 ms (one minute) on every unlicensed call,
                // whether or not any package is waiting.
                Thread.Sleep(1000 * 60);
            }
        }

        /// <summary>
        /// Moves entries of DeployerWaitQueue whose time has come onto PackageScheduleList and puts
        /// the rest back. Each entry pairs a due time in ticks with a package. Each entry is taken
        /// off the queue and then either scheduled or re-added, so the queue only shrinks by the
        /// due entries. Any exception is reduced to one log line.
        /// </summary>
        public void DeploymentWaitForDeployer(IScanConfig scanConfig, IDateTimeService dateTimeService)
        {
            try
            {
                // Taken before the loop so the loop runs exactly as many times as there were
                // entries at the start, even though entries are added back while it runs.
                var count = scanConfig.DeployerWaitQueue.Count;

                for (var i = 0; i < count; i++)
                {
                    var kvpItem1 = scanConfig.DeployerWaitQueue.First();

                    scanConfig.DeployerWaitQueue.Remove(kvpItem1);

                    // Due when the stored ticks are at or before the database time; for example
                    // key 1000 and now 1200 gives -200, so the package is scheduled, while key
                    // 1500 gives 300 and is put back.
                    if (kvpItem1.Key - dateTimeService.GetDatabaseDateTime().Ticks <= 0)
                    {
                        // Skips a package the schedule list already contains, so a due entry is
                        // simply discarded in that case.
                        if (!scanConfig.PackageScheduleList.Contains(kvpItem1.Value))
                        {
                            scanConfig.PackageScheduleList.Add(kvpItem1.Value);
                        }
                    }
                    else
                    {
                        scanConfig.DeployerWaitQueue.Add(kvpItem1);
                    }
                }
            }
            catch (Exception)
            {
                // The exception itself is not logged; an entry removed but not yet re-added at the
                // moment of failure is not restored here.
                Logger.Info("Error handling DeployerWaitQueue.");
            }
        }

        #endregion Public Methods

        #region Private Methods

        /// <summary>
        /// Runs the whole preparation of one package on its target and returns true only when the
        /// deployer task was registered. It first checks for a deployer and the service. It then
        /// validates and decodes the share credential and writes the package key, settings, steps
        /// and conditions over WMI. Next it prunes expired package keys, copies the deployer, and
        /// registers a scheduled task that starts it with the package Guid. Every false return
        /// leaves the reason in deploymentLogging.Errormessage and Success false, except the
        /// zero-step branch, which sets processCompleted. Unexpected exceptions trigger
        /// ServiceReset.
        /// </summary>
        private bool InsertIntoRegistryAndDeploy(DeploymentPackage deploymentPackage, IDB db, IScanConfig scanConfig, IFolderConnecter folderConnecter, IDateTimeService dateTimeService, out DeploymentLogging deploymentLogging, out bool processCompleted)
        {
            // Makes DateTime.ToString for the TimeStamp value and DateTime.TryParse in
            // RunCleanUpRegistry use the same invariant format on this thread, so stamps written
            // here can be parsed back during cleanup.
            Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;

            var _ = new ThreadExceptionHandler();

            // Both out values are assigned before the try, so every return path, including the
            // catch, hands the caller a usable log object and a defined processCompleted.
            deploymentLogging = new DeploymentLogging();

            processCompleted = false;

            // These are declared outside the try so the finally block can dispose them however the
            // method exits.
            ManagementScope conn = null;

            ManagementClass registry = null;

            ManagementObject rootPathKey = null;
            ManagementObject rootPathValue = null;
            try
            {
                string service, startupDirectory = service = string.Empty;

                var checkForDeployerText = string.Empty;

                var rootPath = string.Empty;

                // One key per package Guid under the deployment root in HKLM; all package values
                // and the Steps subtree go under it, and the cleanup below uses the same root.
                var regPathName = @"Software\ralvorix\Remote Deployment\" + deploymentPackage.Guid;

                // Becomes the "mapdrive" registry value: set when any step path, command line or
                // condition uses the {packageshare} placeholder.
                var useShareForCommandlineSeek = false;

                // Filled before any check so every failure record already names the asset,
                // package, schedule, server and run mode; Errorcode starts at -1 and is only
                // changed to 0 in the zero-step branch.
                deploymentLogging.AssetID = Convert.ToInt32(deploymentPackage.ThisScanningAsset.AssetID);
                deploymentLogging.Errorcode = -1;
                deploymentLogging.LastStepID = 0;
                deploymentLogging.PackageID = deploymentPackage.PackageID;
                deploymentLogging.TypeID = Convert.ToInt32(DeploymentConfig.Type.tDeployment);
                deploymentLogging.Servername = scanConfig.ThisServer;
                deploymentLogging.Ipaddress = deploymentPackage.ThisScanningAsset.IpAddress;
                deploymentLogging.Guid = deploymentPackage.Guid;
                deploymentLogging.Version = deploymentPackage.Version;
                deploymentLogging.IsVisible = deploymentPackage.IsVisible;
                deploymentLogging.PackageScheduleID = deploymentPackage.PackageScheduleID;
                deploymentLogging.Executor = deploymentPackage.Executor;
                deploymentLogging.ScheduleName = deploymentPackage.ScheduleName;
                deploymentLogging.Destination = deploymentPackage.Destination;
                deploymentLogging.RunMode = (int)deploymentPackage.ExecutionMode;

                Logger.LogSection(LogSection.tLookupScanning, LogLevel.Snoring, deploymentPackage.ThisScanningAsset, "Check for deployer", LoggingType.Console);

                // Step 1: Check for deployer.
                if (!DeploymentConfig.IsDeployerPresent(deploymentPackage, deploymentLogging, scanConfig, dateTimeService))
                {
                    return false;
                }

                Logger.LogSection(LogSection.tLookupScanning, LogLevel.Snoring, deploymentPackage.ThisScanningAsset, "Check for service", LoggingType.Console);

                // Step 2: Check for service.
                DeploymentConfig.ServiceCheck(deploymentPackage, deploymentLogging, scanConfig);

                // Connects to root\default on the asset's ScanDestination with the asset's WMI
                // options; StdRegProv, the registry provider used by all helpers below, lives in
                // that namespace.
                conn = new ManagementScope("\\\\" + deploymentPackage.ThisScanningAsset.ScanDestination + "\\root\\default", deploymentPackage.ThisScanningAsset.WmiInfo.Options);

                conn.Connect();

                // This single class instance is passed to every WMI registry helper in this
                // method, and each call it makes targets HKEY_LOCAL_MACHINE.
                registry = new ManagementClass(conn, new ManagementPath("StdRegProv"), null);

                // Step 3: Package Share.
                Logger.LogSection(LogSection.tLookupScanning, LogLevel.Snoring, deploymentPackage.ThisScanningAsset, "Check for share", LoggingType.Console);

                // Looks up the package share that applies to this asset by its IP address and
                // numeric id.
                var OrgShare = DeploymentConfig.GetShareName(deploymentPackage.ThisScanningAsset.IpAddress, deploymentPackage.ThisScanningAsset.AssetIdNumeric, db);

                // A password stored under a different credential encryption hash cannot be decoded
                // with the current key, so the attempt stops before any decode is tried.
                if (OrgShare.EncryptionHash != scanConfig.CredentialEncryptionHash)
                {
                    deploymentLogging.Errormessage = "Share Error: Could not decrypt password.";
                    deploymentLogging.Success = false;
                    return false;
                }

                try
                {
                    // Replaces the stored value with the decoded password in place; from here on
                    // OrgShare.Password holds the plain value that is later encoded into Check2.
                    OrgShare.Password = scanConfig.CredentialEncryption.DecodePassword(OrgShare.Password, OrgShare.EncryptionHash);
                }
                catch (Exception ex)
                {
                    Logger.DBG(ex, "Could not decode share password");
                    deploymentLogging.Errormessage = "Share Error: Invalid path.";
                    deploymentLogging.Success = false;
                    return false;
                }
                // Only path and user name are copied onto the package; the password stays on
                // OrgShare and reaches the target only as the encoded Check2 value.
                deploymentPackage.SharePath = OrgShare.Path;
                deploymentPackage.ShareUserName = OrgShare.Username;

                if (string.IsNullOrEmpty(deploymentPackage.SharePath))
                {
                    deploymentLogging.Errormessage = "Share Error: Invalid path.";
                    deploymentLogging.Success = false;
                    return false;
                }

                Logger.LogSection(LogSection.tLookupScanning, LogLevel.Snoring, deploymentPackage.ThisScanningAsset, "Valid share", LoggingType.Console);

                if (string.IsNullOrEmpty(deploymentPackage.ShareUserName))
                {
                    deploymentLogging.Errormessage = "Share Error: Invalid username.";
                    deploymentLogging.Success = false;
                    return false;
                }

                // A local-account user name such as ".\deploy" is bound to the share's host: for
                // SharePath "\\fileserver\pkgs", Split('\\') gives "", "", "fileserver", "pkgs",
                // so the name becomes "fileserver\deploy"; a path without a host part, such as
                // "D:\pkgs", has no index 2 and lands in the catch.
                if (deploymentPackage.ShareUserName.StartsWith(".\\"))
                {
                    try
                    {
                        var tempShare = deploymentPackage.SharePath.Split('\\');
                        deploymentPackage.ShareUserName = tempShare[2] + deploymentPackage.ShareUserName.Substring(1);
                    }
                    catch (Exception)
                    {
                        deploymentLogging.Errormessage = @"Share Error: Invalid username. Please remove/replace '.\' with a computer name.";
                        deploymentLogging.Success = false;
                        return false;
                    }
                }

                Logger.LogSection(LogSection.tLookupScanning, LogLevel.Snoring, deploymentPackage.ThisScanningAsset, "Valid share username.", LoggingType.Console);

                if (string.IsNullOrEmpty(OrgShare.Password))
                {
                    deploymentLogging.Errormessage = "Share Error: Invalid password.";
                    deploymentLogging.Success = false;
                    return false;
                }

                Logger.LogSection(LogSection.tLookupScanning, LogLevel.Snoring, deploymentPackage.ThisScanningAsset, "Valid share password.", LoggingType.Console);

                // Both credentials are Base64 of their UTF-16 bytes, which DecodeFrom64 reverses;
                // for example "ab" becomes bytes 61 00 62 00 and encodes to "YQBiAA==".
                var enSharepass = Base64Encode(OrgShare.Password);
                var enSharelogin = Base64Encode(deploymentPackage.ShareUserName);

                // The asset's bitness picks the deployer build; service is the file name and
                // startupDirectory its local path under the application's Deployers folder, and
                // both are handed to FileTransfer later.
                if (deploymentPackage.ThisScanningAsset.Is64Bit)
                {
                    service = "RemoteDeployment_x64.exe";
                    startupDirectory = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Deployers", service);
                }
                else
                {
                    service = "RemoteDeployment_x86.exe";
                    startupDirectory = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Deployers", service);
                }

                // The inner join returns one row per step, each carrying the same package-level
                // ShutdownOption, ShutdownTime and Timeout, so the values are written once per
                // step with equal content; a package with no steps yields no rows, and none of
                // these values is written.
                var packageSettings = DB.Instance.ExecuteDataset(@"SELECT ShutdownOption, ShutdownTime, Timeout FROM tsysPackages as Package " +
                                                                        "inner Join tsysPackageSteps as Steps on Steps.PackageID = Package.PackageID " +
                                                                        "WHERE Package.PackageID = @PackageID", DB.Instance.NewDBParameter("@PackageID", deploymentPackage.PackageID));

                // StepCount is taken from this result, and the rows are rewritten in memory
                // (placeholders, line breaks) before being stored on the target; the database rows
                // are not updated.
                var stepTable = DB.Instance.ExecuteDataset(@"SELECT PackageStepID,StepNr,StepType,OnSuccess,OnFailure,Path,Exitcodes,Commandline,Parameters,MSIParameters,MSIName,MSIVersion" +
                                                                " FROM tsysPackageSteps WHERE PackageID = @PackageID"
                                                           , DB.Instance.NewDBParameter("@PackageID", deploymentPackage.PackageID));

                deploymentPackage.StepCount = stepTable.Rows.Count;
                rootPathKey = new ManagementObject();
                rootPathValue = new ManagementObject();

                Logger.LogSection(LogSection.tLookupScanning, LogLevel.Snoring, deploymentPackage.ThisScanningAsset, "Check for rootpath", LoggingType.Console);

                // Reads the target's SystemRoot over WMI; the remote deployer is later started
                // from SystemRoot\LSDeployment, so the C:\Windows default only matters when the
                // value cannot be read.
                rootPath = GetRegistryKeyValue(registry, @"Software\Microsoft\Windows NT\CurrentVersion", "SystemRoot");

                if (string.IsNullOrWhiteSpace(rootPath))
                {
                    rootPath = @"C:\Windows";
                }

                Logger.LogSection(LogSection.tLookupScanning, LogLevel.Snoring, deploymentPackage.ThisScanningAsset, "Check for Regkey", LoggingType.Console);
                // The package key must exist before SetStringValue can store values in it; on
                // failure the helper has already set the error message.
                if (!WMICreateKey(registry, deploymentPackage, deploymentLogging, regPathName))
                {
                    return false;
                }

                // Runs right after the key is created and before values are written; any failure
                // inside is only logged and the deployment continues.
                RegPermission(deploymentPackage, regPathName, scanConfig);

                // Only the Share value is trimmed; for example "\\srv\pkgs\\" becomes
                // "\\srv\pkgs", while placeholder replacement below still uses the untrimmed
                // SharePath.
                var preSharePath = deploymentPackage.SharePath;

                while (preSharePath.EndsWith(@"\"))
                {
                    preSharePath = preSharePath.Remove(preSharePath.Length - 1, 1);
                }

                Logger.LogSection(LogSection.tLookupScanning, LogLevel.Snoring, deploymentPackage.ThisScanningAsset, "Check for Share", LoggingType.Console);
                // Share, Check1 (encoded user name), Check2 (encoded password) and TimeStamp are
                // written in that order, and the first failed write ends the attempt with the
                // helper's message.
                if (!WmiCreateStringValue(registry, deploymentPackage, deploymentLogging, regPathName, "Share", preSharePath))
                {
                    return false;
                }

                Logger.LogSection(LogSection.tLookupScanning, LogLevel.Snoring, deploymentPackage.ThisScanningAsset, "Check for Check1", LoggingType.Console);
                if (!WmiCreateStringValue(registry, deploymentPackage, deploymentLogging, regPathName, "Check1", enSharelogin))
                {
                    return false;
                }

                Logger.LogSection(LogSection.tLookupScanning, LogLevel.Snoring, deploymentPackage.ThisScanningAsset, "Check for Check2", LoggingType.Console);
                if (!WmiCreateStringValue(registry, deploymentPackage, deploymentLogging, regPathName, "Check2", enSharepass))
                {
                    return false;
                }

                Logger.LogSection(LogSection.tLookupScanning, LogLevel.Snoring, deploymentPackage.ThisScanningAsset, "Check for deployment cleanup", LoggingType.Console);
                // The UTC stamp is what RunCleanUpRegistry compares against to remove package keys
                // older than 30 days.
                if (!WmiCreateStringValue(registry, deploymentPackage, deploymentLogging, regPathName, "TimeStamp", dateTimeService.GetUtcDateTime().ToString()))
                {
                    return false;
                }

                // Each column name becomes a value name in the package key, holding the trimmed
                // text of that column.
                foreach (DataRow dr in packageSettings.Rows)
                {
                    foreach (DataColumn column in dr.Table.Columns)
                    {
                        if (!WmiCreateStringValue(registry, deploymentPackage, deploymentLogging, regPathName, column.ColumnName, dr[column.ColumnName].ToString().Trim()))
                        {
                            return false;
                        }
                    }
                }

                var stepPath = string.Empty;
                foreach (DataRow dr in stepTable.Rows)
                {
                    object packageStepID = dr["PackageStepID"];
                    object stepNr = dr["StepNr"];
                    object stepType = dr["StepType"];

                    // The check is case-insensitive, matching the IgnoreCase replacements below,
                    // so "{PackageShare}" also counts.
                    if (dr["Commandline"].ToString().ToLower().Contains("{packageshare}") ||
                        dr["Path"].ToString().ToLower().Contains("{packageshare}"))
                    {
                        useShareForCommandlineSeek = true;
                    }

                    // The separator after the placeholder is consumed along with it; for example
                    // with SharePath "\\srv\pkgs\" the command "{packageshare}\setup.exe /q"
                    // becomes "\\srv\pkgs\setup.exe /q".
                    if (dr["Commandline"].ToString().ToLower().Contains(@"{packageshare}\"))
                    {
                        dr["Commandline"] = Regex.Replace(dr["Commandline"].ToString(), @"{packageshare}\\", deploymentPackage.SharePath, RegexOptions.IgnoreCase);
                    }
                    else if (dr["Commandline"].ToString().ToLower().Contains("{packageshare}/"))
                    {
                        // Same as above for a forward slash after the placeholder; only one of the
                        // three forms is applied per column, checked in this order.
                        dr["Commandline"] = Regex.Replace(dr["Commandline"].ToString(), "{packageshare}/", deploymentPackage.SharePath, RegexOptions.IgnoreCase);
                    }
                    else
                    {
                        // A bare placeholder with no separator after it is replaced by SharePath
                        // as it stands.
                        dr["Commandline"] = Regex.Replace(dr["Commandline"].ToString(), "{packageshare}", deploymentPackage.SharePath, RegexOptions.IgnoreCase);
                    }

                    // The Path column gets the same three-way replacement as Commandline.
                    if (dr["Path"].ToString().ToLower().Contains(@"{packageshare}\"))
                    {
                        dr["Path"] = Regex.Replace(dr["Path"].ToString(), @"{packageshare}\\", deploymentPackage.SharePath, RegexOptions.IgnoreCase);
                    }
                    else if (dr["Path"].ToString().ToLower().Contains("{packageshare}/"))
                    {
                        dr["Path"] = Regex.Replace(dr["Path"].ToString(), "{packageshare}/", deploymentPackage.SharePath, RegexOptions.IgnoreCase);
                    }
                    else
                    {
                        dr["Path"] = Regex.Replace(dr["Path"].ToString(), "{packageshare}", deploymentPackage.SharePath, RegexOptions.IgnoreCase);
                    }

                    // Turns each CRLF into a space so a multi-line command or path is stored as a
                    // single-line registry string; lone LF or CR characters are left as they are.
                    dr["Commandline"] = Regex.Replace(dr["Commandline"].ToString(), "\r\n", " ", RegexOptions.IgnoreCase);
                    dr["Path"] = Regex.Replace(dr["Path"].ToString(), "\r\n", " ", RegexOptions.IgnoreCase);

                    // Keeps the first command seen for each step number; a second row with the
                    // same StepNr does not overwrite it, though its registry values are still
                    // written below.
                    if (!deploymentPackage.CommandDic.ContainsKey(stepNr.FixDbNullInt()))
                    {
                        deploymentPackage.CommandDic.Add(stepNr.FixDbNullInt(), dr["Commandline"].FixDbNull<string>());
                    }

                    // Each step gets its own subkey named by its step number, e.g. <package
                    // key>\Steps\2.
                    stepPath = regPathName + @"\Steps\" + stepNr;

                    if (!WMICreateKey(registry, deploymentPackage, deploymentLogging, stepPath))
                    {
                        return false;
                    }

                    // Every column of the step row, including the rewritten Commandline and Path,
                    // is stored as a trimmed string value of the same name.
                    foreach (DataColumn column in dr.Table.Columns)
                    {
                        if (!WmiCreateStringValue(registry, deploymentPackage, deploymentLogging, stepPath, column.ColumnName, dr[column.ColumnName].ToString().Trim()))
                        {
                            return false;
                        }
                    }

                    // Only registry-update steps carry condition rows, which are stored as
                    // numbered subkeys under the step key.
                    if ((int)stepType == (int)DeploymentConfig.TSStepType.tsUpdateRegistry)
                    {
                        var packageRegistry = DB.Instance.ExecuteDataset(@"SELECT * FROM tsysPackageStepConditions WHERE PackageStepID = @PackageStepID"
                                                          , DB.Instance.NewDBParameter("@PackageStepID", packageStepID));

                        if (packageRegistry.Rows.Count > 0)
                        {
                            // Conditions are numbered from 1 in result order, giving keys such as
                            // <package key>\Steps\2\1, \Steps\2\2 and so on.
                            var counter = 1;

                            foreach (DataRow dr2 in packageRegistry.Rows)
                            {
                                // Conditions only handle the bare placeholder; the
                                // separator-consuming forms used for steps do not apply here.
                                if (dr2["SpecificationOne"].ToString().ToLower().Contains("{packageshare}") ||
                                    dr2["SpecificationTwo"].ToString().ToLower().Contains("{packageshare}"))
                                {
                                    useShareForCommandlineSeek = true;
                                }

                                dr2["SpecificationOne"] = Regex.Replace(dr2["SpecificationOne"].ToString(), "{packageshare}", deploymentPackage.SharePath, RegexOptions.IgnoreCase);
                                dr2["SpecificationTwo"] = Regex.Replace(dr2["SpecificationTwo"].ToString(), "{packageshare}", deploymentPackage.SharePath, RegexOptions.IgnoreCase);

                                stepPath = regPathName + @"\Steps\" + stepNr + @"\" + counter;

                                if (!WMICreateKey(registry, deploymentPackage, deploymentLogging, stepPath))
                                {
                                    return false;
                                }

                                foreach (DataColumn column in dr2.Table.Columns)
                                {
                                    string tempString;
                                    // For this condition type the stored value is the list of
                                    // matching OS codes instead of the OS name; two matching rows
                                    // with codes A and B give "A;B", and no match gives an empty
                                    // string.
                                    if (column.ColumnName == "Value" &&
                                        dr2["ConditionTypeID"].ToString().Trim() == "4") // "OS Version"
                                    {
                                        var strOsStr = DB.Instance.ExecuteDataset(@"SELECT OSCode FROM tsysos WHERE OSName Like @osname", DB.Instance.NewDBParameter("@osname", dr2[column.ColumnName].ToString().Trim()));
                                        tempString = string.Join(";", strOsStr.AsEnumerable().Select(e => e["OSCode"]).ToList());
                                    }
                                    else
                                    {
                                        tempString = dr2[column.ColumnName].ToString().Trim();
                                    }

                                    if (!WmiCreateStringValue(registry, deploymentPackage, deploymentLogging, stepPath, column.ColumnName, tempString))
                                    {
                                        return false;
                                    }
                                }

                                counter++;
                            }
                        }
                    }
                }

                // Convert.ToInt32 on the flag stores "1" when a placeholder was seen and "0"
                // otherwise.
                Logger.LogSection(LogSection.tLookupScanning, LogLevel.Snoring, deploymentPackage.ThisScanningAsset, "Check for drive mapping", LoggingType.Console);
                if (!WmiCreateStringValue(registry, deploymentPackage, deploymentLogging, regPathName, "mapdrive", Convert.ToInt32(useShareForCommandlineSeek).ToString()))
                {
                    return false;
                }

                // Step 4: Constructing.
                RunCleanUpRegistry(registry, @"Software\ralvorix\Remote Deployment", @"Software\ralvorix\Remote Deployment", true, dateTimeService);

                // A package with no steps never gets a deployer task: only its options are run
                // here, and the method returns false with processCompleted set, so the caller ends
                // and logs it without the "did not deploy" message.
                if (stepTable.Rows.Count == 0)
                {
                    processCompleted = true;
                    deploymentLogging.Success = true;
                    deploymentLogging.Errorcode = 0;
                    deploymentLogging.Errormessage = string.Empty;

                    // With shutdown set to the false option and no rescan there is nothing to run,
                    // so the attempt is reported as failed with Errorcode -1, while
                    // processCompleted stays true.
                    if (deploymentPackage.ShutDown == (int)DeploymentConfig.ShutDown.FalseOption && !deploymentPackage.Rescan)
                    {
                        deploymentLogging.Errorcode = -1;
                        deploymentLogging.Success = false;
                        deploymentLogging.Errormessage = "Deployment Ended. No Steps or options were found. ";
                        return false;
                    }

                    Deploy.DeploymentOptions(deploymentPackage, deploymentLogging, db, scanConfig);

                    // A message containing "Server Error" left by DeploymentOptions is kept;
                    // anything else is replaced by the standard options message.
                    if (!deploymentLogging.Errormessage.Contains("Server Error"))
                    {
                        deploymentLogging.Errormessage = "Executing the package options. " + DeploymentConfig.FailErrorMsg(0);
                    }

                    // The credential display names are appended so the log shows which credential
                    // and share account were used.
                    deploymentLogging.Errormessage = deploymentLogging.Errormessage + ". Credential: (" + deploymentPackage.CredShowName + "). ShareCredential: (" + deploymentPackage.ShareUserName + ").";
                    return false;
                }

                Logger.LogSection(LogSection.tLookupScanning, LogLevel.Snoring, deploymentPackage.ThisScanningAsset, "Check for filetransfer", LoggingType.Console);

                // Step 5: Constructing.
                var downloadPath = DeploymentConfig.FileTransfer(deploymentPackage.ThisScanningAsset, rootPath, startupDirectory, service, deploymentLogging, deploymentPackage.ThisScanningAsset.ScanDestination, null, scanConfig, folderConnecter);

                if (string.IsNullOrWhiteSpace(downloadPath))
                {
                    return false;
                }

                deploymentPackage.Version = downloadPath;

                Logger.LogSection(LogSection.tLookupScanning, LogLevel.Snoring, deploymentPackage.ThisScanningAsset, "Check for impersonation", LoggingType.Console);

                // Step 6: Constructing.
                using (var impersonationContext = Token.Impersonate(deploymentPackage.ThisScanningAsset, deploymentPackage.UserName, deploymentPackage.Password))
                {
                    if (impersonationContext != null)
                    {
                        try
                        {
                            Logger.LogSection(LogSection.tsysDeployment, LogLevel.Snoring, deploymentPackage.ThisScanningAsset, "Command: " + rootPath + @"\LSDeployment\" + service, LoggingType.Console);
                            Logger.LogSection(LogSection.tsysDeployment, LogLevel.Snoring, deploymentPackage.ThisScanningAsset, "Starting Task Creation => " +
                                "Destination: " + deploymentPackage.ThisScanningAsset.ScanDestination +
                                " user: " + deploymentPackage.UserName + (deploymentPackage.ThisScanningAsset.PartOfDomain ? " domain: " : " workgroup: ") + deploymentPackage.DomainName +
                                " IsVistaOrLater: " + deploymentPackage.ThisScanningAsset.IsVistaOrLater, LoggingType.Console);

                            // Connects the Task Scheduler wrapper to the remote asset with the
                            // current (impersonated) identity; the last argument forces the
                            // version 1 scheduler interface for assets older than Vista.
                            using (var ts = new TaskService(deploymentPackage.ThisScanningAsset.ScanDestination, null, null, (string)null, !deploymentPackage.ThisScanningAsset.IsVistaOrLater))
                            {
                                var td = ts.NewTask();

                                var minSupported = new Version(1, 2);
                                var isSchedulingV2 = false;

                                // Scheduler 1.2 or later counts as version 2, which is the only
                                // case where the highest run level and demand start are set below.
                                if (ts.HighestSupportedVersion >= minSupported)
                                {
                                    isSchedulingV2 = true;
                                }

                                Logger.LogSection(LogSection.tsysDeployment, LogLevel.Snoring, deploymentPackage.ThisScanningAsset, "Created Task as user: " + deploymentPackage.UserName + " under domain: " + deploymentPackage.DomainName, LoggingType.Console);
                                Logger.LogSection(LogSection.tsysDeployment, LogLevel.Snoring, deploymentPackage.ThisScanningAsset, "HighestSupportedVersion: " + ts.HighestSupportedVersion.Major + "." + ts.HighestSupportedVersion.Minor, LoggingType.Console);
                                Logger.LogSection(LogSection.tsysDeployment, LogLevel.Snoring, deploymentPackage.ThisScanningAsset, "Connection: " + (ts.Connected ? "Connected" : "Disconnected"), LoggingType.Console);

                                // The task starts the copied deployer from SystemRoot\LSDeployment
                                // with the package Guid as its only argument, the same Guid that
                                // names the registry key written above.
                                td.Actions.Add(new ExecAction(rootPath + @"\LSDeployment\" + service, deploymentPackage.Guid));
                                // Both battery settings are cleared so a laptop on battery power
                                // still starts and keeps the deployer running.
                                td.Settings.DisallowStartIfOnBatteries = false;
                                td.Settings.StopIfGoingOnBatteries = false;
                                if (isSchedulingV2)
                                {
                                    td.Principal.RunLevel = TaskRunLevel.Highest;
                                    td.Settings.AllowDemandStart = true;
                                }
                                td.RegistrationInfo.Description = deploymentPackage.PackageName;

                                try
                                {
                                    // In Service mode the task is registered under the system
                                    // account; CreateOrUpdate replaces an existing task with the
                                    // same Guid name. It is then looked up and started. A task not
                                    // found afterwards is only logged, and the method still
                                    // returns true.
                                    if (deploymentPackage.ExecutionMode == ExecutionMode.Service)
                                    {
                                        ts.RootFolder.RegisterTaskDefinition(deploymentPackage.Guid, td, TaskCreation.CreateOrUpdate, "system", null, TaskLogonType.ServiceAccount, null);

                                        var newTask = ts.FindTask(deploymentPackage.Guid, true);

                                        if (newTask != null)
                                        {
                                            newTask.Run();
                                            Logger.LogSection(LogSection.tsysDeployment, LogLevel.Snoring, deploymentPackage.ThisScanningAsset, "Registering/Running Task Succesfull", LoggingType.Console);
                                        }
                                        else
                                        {
                                            Logger.LogSection(LogSection.tsysDeployment, LogLevel.Snoring, deploymentPackage.ThisScanningAsset, "Registering/Running Task Failed", LoggingType.Console);
                                        }
                                    }
                                    else if (deploymentPackage.ExecutionMode == ExecutionMode.UserAccount)
                                    {
                                        // UserAccount mode without a user name or password falls
                                        // back to the same system-account registration as Service
                                        // mode.
                                        if (string.IsNullOrWhiteSpace(deploymentPackage.UserName) ||
                                        string.IsNullOrWhiteSpace(MyStrings.SecureStringToString(deploymentPackage.Password)))
                                        {
                                            ts.RootFolder.RegisterTaskDefinition(deploymentPackage.Guid, td, TaskCreation.CreateOrUpdate, "system", null, TaskLogonType.ServiceAccount, null);
                                            var newTask = ts.FindTask(deploymentPackage.Guid, true);

                                            if (newTask != null)
                                            {
                                                newTask.Run();
                                                Logger.LogSection(LogSection.tsysDeployment, LogLevel.Snoring, deploymentPackage.ThisScanningAsset, "Registering/Running Task Succesfull", LoggingType.Console);
                                            }
                                            else
                                            {
                                                Logger.LogSection(LogSection.tsysDeployment, LogLevel.Snoring, deploymentPackage.ThisScanningAsset, "Registering/Running Task Failed", LoggingType.Console);
                                            }
                                        }
                                        else
                                        {
                                            // With both credentials present the task is registered
                                            // to run as that user with password logon.
                                            ts.RootFolder.RegisterTaskDefinition(deploymentPackage.Guid, td, TaskCreation.CreateOrUpdate, deploymentPackage.UserName, MyStrings.SecureStringToString(deploymentPackage.Password), TaskLogonType.Password, null);
                                            var newTask = ts.FindTask(deploymentPackage.Guid, true);

                                            if (newTask != null)
                                            {
                                                newTask.Run();
                                                Logger.LogSection(LogSection.tsysDeployment, LogLevel.Snoring, deploymentPackage.ThisScanningAsset, "Registering/Running Task Succesfull", LoggingType.Console);
                                            }
                                            else
                                            {
                                                Logger.LogSection(LogSection.tsysDeployment, LogLevel.Snoring, deploymentPackage.ThisScanningAsset, "Registering/Running Task Failed", LoggingType.Console);
                                            }
                                        }
                                    }
                                    else if (deploymentPackage.ExecutionMode == ExecutionMode.LoggedOnUser)
                                    {
                                        Logger.LogSection(LogSection.tsysDeployment, LogLevel.Snoring, deploymentPackage.ThisScanningAsset, "ExecutionMode = LoggedOnUser", LoggingType.Console);

                                        // A separate database connection is opened just for the
                                        // last-logon lookup and closed right after.
                                        using (var conn2 = DB.Instance.NewDbConnection())
                                        {
                                            DB.Instance.OpenConn(conn2);
                                            logonManager.GetLastLogon(deploymentPackage.ThisScanningAsset, conn2, db);
                                            DB.Instance.CloseConn(conn2);
                                        }

                                        // After the lookup the asset must have both a user domain
                                        // and a user name; otherwise the attempt fails with "No
                                        // logged on user was found".
                                        if (!string.IsNullOrWhiteSpace(deploymentPackage.ThisScanningAsset.UserDomain) && !string.IsNullOrWhiteSpace(deploymentPackage.ThisScanningAsset.UserName))
                                        {
                                            td.Principal.LogonType = TaskLogonType.InteractiveToken;
                                            td.Principal.UserId = deploymentPackage.ThisScanningAsset.UserDomain + "\\" + deploymentPackage.ThisScanningAsset.UserName;

                                            ts.RootFolder.RegisterTaskDefinition(deploymentPackage.Guid, td);
                                            var newTask = ts.FindTask(deploymentPackage.Guid, true);

                                            if (newTask != null)
                                            {
                                                newTask.Run();
                                                Logger.LogSection(LogSection.tsysDeployment, LogLevel.Snoring, deploymentPackage.ThisScanningAsset, "Registering/Running Task Succesfull", LoggingType.Console);
                                            }
                                            else
                                            {
                                                Logger.LogSection(LogSection.tsysDeployment, LogLevel.Snoring, deploymentPackage.ThisScanningAsset, "Registering/Running Task Failed", LoggingType.Console);
                                            }
                                        }
                                        else
                                        {
                                            // checkForDeployerText is still empty at this point,
                                            // so the message is just the error text.
                                            checkForDeployerText = @"Task Schedule Error. No logged on user was found." + checkForDeployerText;

                                            deploymentLogging.Success = false;
                                            deploymentLogging.Errormessage = @"Preliminary checks failed! " + checkForDeployerText + @" Credential: (" + deploymentPackage.CredShowName + @"). ShareCredential: (" + deploymentPackage.ShareUserName + @").";

                                            Logger.LogSection(LogSection.tsysDeployment, LogLevel.Snoring, deploymentPackage.ThisScanningAsset, checkForDeployerText, LoggingType.Console);
                                            return false;
                                        }
                                    }
                                    else
                                    {
                                        // Any execution mode other than the three handled ones
                                        // fails the attempt before a task is registered.
                                        checkForDeployerText = @"Task Schedule Error. No runtype was specified." + checkForDeployerText;

                                        deploymentLogging.Success = false;
                                        deploymentLogging.Errormessage = @"Preliminary checks failed! " + checkForDeployerText + @" Credential: (" + deploymentPackage.CredShowName + @"). ShareCredential: (" + deploymentPackage.ShareUserName + @").";

                                        Logger.LogSection(LogSection.tsysDeployment, LogLevel.Snoring, deploymentPackage.ThisScanningAsset, checkForDeployerText, LoggingType.Console);
                                        return false;
                                    }
                                }
                                catch (Exception e)
                                {
                                    // Catches errors from task registration, lookup or start;
                                    // failures from creating the TaskService connection itself
                                    // land in the outer catch below instead.
                                    checkForDeployerText = "Task Registering Error. " + e.Message;

                                    deploymentLogging.Success = false;
                                    deploymentLogging.Errormessage = @"Preliminary checks failed. " + checkForDeployerText + @" Credential: (" + deploymentPackage.CredShowName + @"). ShareCredential: (" + deploymentPackage.ShareUserName + @").";

                                    Logger.LogSection(LogSection.tsysDeployment, LogLevel.Snoring, deploymentPackage.ThisScanningAsset, e, checkForDeployerText, LoggingType.Console);
                                    return false;
                                }
                            }
                        }
                        catch (Exception e)
                        {
                            checkForDeployerText = "Task Service Error. " + e.Message;

                            // Workgroup assets get an extra note in the message, since the task
                            // service connection failed for them.
                            if (!deploymentPackage.ThisScanningAsset.PartOfDomain)
                            {
                                checkForDeployerText += " This computer is not part of a domain.";
                            }

                            deploymentLogging.Success = false;
                            deploymentLogging.Errormessage = @"Preliminary checks failed! " + checkForDeployerText + @" Credential: (" + deploymentPackage.CredShowName + @"). ShareCredential: (" + deploymentPackage.ShareUserName + @").";

                            Logger.LogSection(LogSection.tsysDeployment, LogLevel.Snoring, deploymentPackage.ThisScanningAsset, e, checkForDeployerText, LoggingType.Console);
                            return false;
                        }
                    }
                    else
                    {
                        // Impersonation failed, so no task was created; the message carries the
                        // credential names for diagnosis.
                        deploymentLogging.Success = false;
                        deploymentLogging.Errormessage = @"Preliminary checks failed! Impersonation Error. Could not impersonate the user to schedule a task. Credential: (" + deploymentPackage.CredShowName + @"). ShareCredential: (" + deploymentPackage.ShareUserName + @").";

                        return false;
                    }
                    // Step 7: Finished
                    Token.RevertToSelf();
                }
                // True tells the caller the deployer task was registered, so the package moves to
                // the process list and priority queue.
                return true;
            }
            catch (Exception ex)
            {
                deploymentLogging.Errormessage = @"Preliminary checks unexpectedly failed! Credential: (" + deploymentPackage.CredShowName + @"). ShareCredential: (" + deploymentPackage.ShareUserName + @").";
                deploymentLogging.Success = false;
                // Any unexpected exception, from WMI, the database or elsewhere, resets the
                // service through DeploymentConfig before the failure is returned.
                DeploymentConfig.ServiceReset(deploymentPackage, deploymentLogging, scanConfig);
                Logger.Info(deploymentPackage.ThisScanningAsset, ex, "Deployment: ");
                return false;
            }
            finally
            {
                // Runs on every exit path, including each early return in the try; afterwards the
                // registry class and the two management objects are disposed if they were created.
                if (conn != null && conn.IsConnected)
                {
                    conn.Options.Username = ".";
                }

                registry?.Dispose();
                rootPathKey?.Dispose();
                rootPathValue?.Dispose();
            }
        }

        /// <summary>
        /// Encodes the UTF-16 (Encoding.Unicode) bytes of the text, so the result is twice as long
        /// in bytes as ASCII-based Base64 would be; a null argument throws.
        /// </summary>
        private string Base64Encode(string plainText)
        {
            var plainTextBytes = System.Text.Encoding.Unicode.GetBytes(plainText);
            return Convert.ToBase64String(plainTextBytes);
        }

        /// <summary>
        ///     Decodes from 64.
        /// </summary>
        /// <param name="encodedData">The encoded data.</param>
        /// <returns></returns>
        public string DecodeFrom64(string encodedData)
        {
            // Exact inverse of Base64Encode: input that is not valid Base64 throws
            // FormatException, and bytes not produced from UTF-16 text decode to unexpected
            // characters.
            var encodedDataAsBytes = Convert.FromBase64String(encodedData);
            return System.Text.Encoding.Unicode.GetString(encodedDataAsBytes);
        }

        /// <summary>
        /// Writes one REG_SZ value under HKLM with StdRegProv.SetStringValue; despite the parameter
        /// name, cpassword carries whatever value is being stored. A null result or a nonzero
        /// ReturnValue records a failure message naming the value and package and returns false,
        /// while exceptions from InvokeMethod propagate to the caller.
        /// </summary>
        private bool WmiCreateStringValue(ManagementClass registry, DeploymentPackage deploymentPackage, DeploymentLogging deploymentLogging, string subPathName, string valueName, string cpassword)
        {
            using (var inParam = registry.GetMethodParameters("SetStringValue"))
            {
                inParam["hDefKey"] = RegHive.HKEY_LOCAL_MACHINE;
                inParam.SetPropertyValue("sSubKeyName", subPathName);
                inParam.SetPropertyValue("sValueName", valueName);
                inParam.SetPropertyValue("sValue", cpassword);
                using (var outParams = registry.InvokeMethod("SetStringValue", inParam, null))
                {
                    if (outParams == null || (uint)outParams.GetPropertyValue("ReturnValue") != 0)
                    {
                        deploymentLogging.Success = false;
                        deploymentLogging.Errormessage = @"Deploying Error. Could not create '" + valueName + @"' key' for Package: " + deploymentPackage.PackageID + "on: " + deploymentPackage.ThisScanningAsset.ScanDestination;
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Creates a key under HKLM with StdRegProv.CreateKey; a null result or nonzero ReturnValue
        /// records the key path in the failure message and returns false.
        /// </summary>
        private bool WMICreateKey(ManagementClass registry, DeploymentPackage deploymentPackage, DeploymentLogging deploymentLogging, string packagePath)
        {
            using (var inParam = registry.GetMethodParameters("CreateKey"))
            {
                inParam["hDefKey"] = RegHive.HKEY_LOCAL_MACHINE;
                inParam.SetPropertyValue("sSubKeyName", packagePath);

                using (var outParams = registry.InvokeMethod("CreateKey", inParam, null))
                {
                    if (outParams == null || (uint)outParams.GetPropertyValue("ReturnValue") != 0)
                    {
                        deploymentLogging.Success = false;
                        deploymentLogging.Errormessage = @"Deploying Error. Could not create '" + packagePath + @"' key' for Package: " + deploymentPackage.PackageID + "on: " + deploymentPackage.ThisScanningAsset.ScanDestination;
                        return false;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Walks the subkeys of path depth-first and deletes each key after its children, because
        /// StdRegProv.DeleteKey does not remove a key that still has subkeys. At the top level
        /// (clearExpired true) only subkeys with an expired TimeStamp are descended into; below
        /// that everything is removed. The key equal to originalPath is never deleted, and
        /// DeleteKey results are not checked.
        /// </summary>
        private void RunCleanUpRegistry(ManagementClass registry, string path, string originalPath, bool clearExpired, IDateTimeService dateTimeService)
        {
            using (var inParam = registry.GetMethodParameters("EnumKey"))
            {
                inParam["hDefKey"] = RegHive.HKEY_LOCAL_MACHINE;
                inParam.SetPropertyValue("sSubKeyName", path);
                using (var outParams = registry.InvokeMethod("EnumKey", inParam, null))
                {
                    if (outParams != null)
                    {
                        // EnumKey returns null for sNames when a key has no subkeys, so the
                        // pattern match simply skips the loop in that case.
                        if (outParams["sNames"] is Array subKeys)
                        {
                            // loop over subKeys           
                            foreach (string subKey in subKeys)
                            {
                                if (clearExpired)
                                {
                                    string timeValue = GetRegistryKeyValue(registry, path + @"\" + subKey, "TimeStamp");
                                    // A subkey with a missing or unparseable TimeStamp is never
                                    // treated as expired, so it is kept.
                                    if (!string.IsNullOrWhiteSpace(timeValue) && DateTime.TryParse(timeValue, out DateTime dateTime))
                                    {
                                        // Expired means older than 30 days before the current UTC
                                        // time: a stamp 31 days old is removed, one 29 days old is
                                        // kept.
                                        if (dateTime < dateTimeService.GetUtcDateTime().AddDays(-30))
                                        {
                                            RunCleanUpRegistry(registry, path + @"\" + subKey, originalPath, false, dateTimeService);
                                        }
                                    }
                                }
                                else
                                {
                                    // Inside an expired package key every subkey is deleted
                                    // without checking stamps, e.g. Steps, then each step, then
                                    // each numbered condition.
                                    RunCleanUpRegistry(registry, path + @"\" + subKey, originalPath, false, dateTimeService);
                                }
                            }
                        }
                    }
                }
            }

            // Deletes the key itself after its subkeys; the starting root is excluded by comparing
            // against originalPath.
            if (path != originalPath)
            {
                using (var inParam = registry.GetMethodParameters("DeleteKey"))
                {
                    inParam["hDefKey"] = RegHive.HKEY_LOCAL_MACHINE;
                    inParam.SetPropertyValue("sSubKeyName", path);
                    registry.InvokeMethod("DeleteKey", inParam, null);
                }
            }
        }
        /// <summary>
        /// Reads a REG_SZ value under HKLM with StdRegProv.GetStringValue and returns an empty
        /// string when the call yields nothing or the value does not exist, so callers test for
        /// empty instead of null.
        /// </summary>
        private string GetRegistryKeyValue(ManagementClass registry, string subPathName, string keyVal)
        {
            using (var inParam = registry.GetMethodParameters("GetStringValue"))
            {
                inParam["hDefKey"] = RegHive.HKEY_LOCAL_MACHINE;
                inParam["sSubKeyName"] = subPathName;
                inParam["sValueName"] = keyVal;
                using (var outParams = registry.InvokeMethod("GetStringValue", inParam, null))
                {
                    if (outParams != null && outParams.Properties["sValue"].Value != null)
                    {
                        return outParams.Properties["sValue"].Value.ToString();
                    }
                }
            }

            return string.Empty;
        }

        /// <summary>
        /// Gives Everyone full control of the package key on the target, inherited by its subkeys,
        /// but only for LoggedOnUser packages on assets other than this server. It works through
        /// the remote registry API while impersonating the deployment credential. Every failure,
        /// including a key that cannot be opened, is logged and otherwise ignored, so the
        /// deployment goes on.
        /// </summary>
        private void RegPermission(DeploymentPackage deploymentPackage, string packagePath, IScanConfig scanConfig)
        {
            try
            {
                // Skips the local server, compared by name without regard to case.
                if (string.Equals(deploymentPackage.ThisScanningAsset.AssetName, scanConfig.ThisServer, StringComparison.InvariantCultureIgnoreCase))
                {
                    return;
                }

                // Only a deployer running under the logged-on user needs access beyond the default HKLM permissions.
                if (deploymentPackage.ExecutionMode != ExecutionMode.LoggedOnUser)
                {
                    return;
                }

                using (var impersonationContext = Token.Impersonate(deploymentPackage.ThisScanningAsset, deploymentPackage.UserName, deploymentPackage.Password))
                {
                    if (impersonationContext != null)
                    {
                        // The Everyone account is resolved from the well-known world SID, so its
                        // translated name is correct on any system language.
                        var everyone = new SecurityIdentifier(WellKnownSidType.WorldSid, null).Translate(typeof(NTAccount)) as NTAccount;

                        // Opens HKLM on the remote machine and then the package key for read/write
                        // of the whole subtree; a missing key returns null, and the resulting
                        // exception is caught below.
                        using (var regKey = RegistryKey.OpenRemoteBaseKey(RegistryHive.LocalMachine, deploymentPackage.ThisScanningAsset.ScanDestination).OpenSubKey(packagePath, RegistryKeyPermissionCheck.ReadWriteSubTree))
                        {
                            var acl = regKey.GetAccessControl(AccessControlSections.All);
                            // Stops inheritance from the parent key while keeping the inherited
                            // rules as explicit ones, so the added rule is combined with the
                            // existing access rather than replacing it.
                            acl.SetAccessRuleProtection(true, true);

                            // Full control for Everyone, inherited by subkeys and values, so every
                            // step and condition key created under the package key gets the same
                            // access.
                            var rule = new RegistryAccessRule(
                                everyone.ToString(),
                                RegistryRights.FullControl,
                                InheritanceFlags.ContainerInherit | InheritanceFlags.ObjectInherit,
                                PropagationFlags.None,
                                AccessControlType.Allow
                            );

                            acl.AddAccessRule(rule);
                            regKey.SetAccessControl(acl);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                Logger.LogSection(LogSection.tsysDeployment, LogLevel.Snoring, deploymentPackage.ThisScanningAsset, e,
                    "Could not change registry access rules for " + deploymentPackage.ThisScanningAsset.ScanDestination, LoggingType.Console);
            }
        }
        #endregion Private Methods
    }
}
