/*
 * Pushes a deployment package to a remote Windows asset. It validates the deployer, service and
 * package share, then writes the share, encoded credentials, options, steps and step conditions
 * into a per-package HKLM key through WMI's StdRegProv. It then copies the deployer executable and
 * registers and runs a scheduled task that calls it with the package Guid. Deployment drives this
 * sequence, stops at the first failing step and leaves the reason in the DeploymentLogging it
 * creates. The registry helpers share one ManagementClass bound to the remote root\default scope,
 * which Deployment opens and always closes. A separate entry point, DeploymentWaitForDeployer,
 * moves packages whose wait has elapsed from the wait queue to the schedule list.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Management;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using Ralvorix.Scanning;
using PrineMex.BaseClasses;
using PrineMex.BL;
using PrineMex.BL.Deployment;
using PrineMex.BL.Scanning;
using PrineMex.Domain.Deployment;
using PrineMex.Domain.Scanning;
using PrineMex.DL.Infrastructure;
using PrineMex.IBL;
using PrineMex.Logging;
using PrineMex.Utilities;
using PrineMex.Utilities.BaseClasses;
using PrineMex.Utilities.Data;
using Microsoft.Win32;
using Microsoft.Win32.TaskScheduler;
using PrineMex.Utilities.Strings;
using PrineMex.Utilities.Credentials;
using PrineMex.Utilities.Wmi;

namespace PrineMex.Deployment
{
    /// <summary>
    /// Keeps no per-deployment state apart from the logon manager; each call works only on the
    /// DeploymentPackage and DeploymentLogging passed through it.
    /// </summary>
    public class PackageDeployerV2
    {
        /// <summary>
        /// Hidden from debugger variable windows. It is used only in user execution mode, to look
        /// up the asset's last logged-on user.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly ILogonManager _logonManager;

        /// <summary>
        /// A null logon manager is rejected here, so the user-mode branch of task scheduling can
        /// rely on it.
        /// </summary>
        public PackageDeployerV2(ILogonManager logonManager)
        {
            _logonManager = logonManager ?? throw new ArgumentNullException(nameof(logonManager));
        }

        /// <summary>
        /// Each queue entry pairs a due time in ticks (Key) with a package (Value). Entries whose
        /// due time has passed move to the schedule list and the rest stay queued. Any exception is
        /// swallowed and only logged at Info level.
        /// </summary>
        public void DeploymentWaitForDeployer(IScanConfig scanConfig, IDateTimeService dateTimeService)
        {
            try
            {
                // Zero means a package is released as soon as the database clock reaches its due
                // tick, and not before.
                const long threshold = 0;

                // Works over a ToList snapshot because the loop removes and re-adds entries on the
                // live queue, which would otherwise break the enumeration.
                foreach (var deploymentPackage in scanConfig.DeployerWaitQueue.ToList())
                {
                    // Every entry is taken off first; only entries that are not yet due are put
                    // back below.
                    scanConfig.DeployerWaitQueue.Remove(deploymentPackage);

                    // Remaining ticks until the due time, measured against database time rather
                    // than the local clock. Example: Key 5,000 and now 5,300 give -300, so the
                    // package is released.
                    var wait = deploymentPackage.Key - dateTimeService.GetDatabaseDateTime().Ticks;
                    if (wait <= threshold)
                    {
                        // A package that is already pending on the schedule list is not added a
                        // second time.
                        if (!scanConfig.PackageScheduleList.Contains(deploymentPackage.Value))
                            scanConfig.PackageScheduleList.Add(deploymentPackage.Value);
                    }
                    else
                    {
                        // Not yet due: the same pair is added back so a later pass checks it
                        // again.
                        scanConfig.DeployerWaitQueue.Add(deploymentPackage);
                    }
                }
            }
            catch (Exception)
            {
                Logger.Info("Error handling DeployerWaitQueue.");
            }
        }

        /// <summary>
        /// Takes the first pair of the sequence. An empty sequence yields the default pair, whose
        /// Value is null, so the result is false.
        /// </summary>
        private bool TryGetDeploymentPackage(IEnumerable<System.Collections.Generic.KeyValuePair<long, DeploymentPackage>> deploymentPackage, out System.Collections.Generic.KeyValuePair<long, DeploymentPackage> scanningAsset)
        {
            scanningAsset = deploymentPackage.FirstOrDefault();
            return scanningAsset.Value != null;
        }

        /// <summary>
        /// Returns true only after the deployer is copied and the task is scheduled; every other
        /// exit returns false with deploymentLogging saying why. isDeployed becomes true only on
        /// the no-steps path. Exceptions are caught, logged and reported as a failed preliminary
        /// check, and the WMI scope is closed on every exit.
        /// </summary>
        private bool Deployment(DeploymentPackage deploymentPackage, IDB dbase, IScanConfig scanConfig, IFolderConnecter folderConnecter, IDateTimeService dateTimeService, out DeploymentLogging deploymentLogging, out bool isDeployed)
        {
            // Invariant culture makes the TimeStamp and task Documentation dates written with
            // ToString on this thread parse again through the DateTime.TryParse calls in
            // RegistryCleanup and the task cleanup.
            Thread.CurrentThread.CurrentCulture = System.Globalization.CultureInfo.InvariantCulture;
            var r = false;
            ManagementScope managementScope = null;

            deploymentLogging = new DeploymentLogging();
            isDeployed = false;
            try
            {
                // Parent key under HKLM. Each package gets a subkey named by its Guid, and the
                // same Guid later becomes the scheduled task's argument.
                const string hklmReg = "Software\\ralvorix\\Remote Deployment\\";
                string regMethodSub = hklmReg + deploymentPackage.Guid;

                // Set when any step path, command line or condition specification uses the
                // {packageshare} token. It is written once at the end as the mapdrive value.
                var mapDrive = false;


                // Fills the log record from the package and the asset. Errorcode -1 and LastStepID
                // 0 stand until later code overwrites them.
                deploymentLogging.AssetID = Convert.ToInt32(deploymentPackage.ThisScanningAsset.AssetID);
                deploymentLogging.Errorcode = -1;
                deploymentLogging.LastStepID = 0;
                deploymentLogging.PackageID = deploymentPackage.PackageID;
                deploymentLogging.TypeID = Convert.ToInt32(DeploymentConfig.Type.Package);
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

                Logger.LogSection(LogSection.Scanning_Package_DEPLOYMENT, LogLevel.TRACE, deploymentPackage.ThisScanningAsset, "Check for deployer");
                // Each preliminary check writes its own failure details into deploymentLogging, so
                // this method only has to return false when one fails.
                deploymentLogging.DeployerPresent = DeploymentConfig.IsDeployerPresent(deploymentPackage, deploymentLogging, scanConfig, dateTimeService);
                if (!deploymentLogging.DeployerPresent)
                    return false;

                Logger.LogSection(LogSection.Scanning_Package_DEPLOYMENT, LogLevel.TRACE, deploymentPackage.ThisScanningAsset, "Check for service");
                if (!DeploymentConfig.ServiceCheck(deploymentPackage, deploymentLogging, scanConfig))
                    return false;

                // Also sets SharePath and ShareUserName on the package and decodes the share
                // password that is used below.
                if (!TryGetShare(deploymentPackage, dbase, scanConfig, deploymentLogging, out var packageShare))
                    return false;

                // Returns one row per package step. With zero rows the method takes the
                // options-only branch further down.
                var dsPack = DB.Instance.ExecuteDataset(@"SELECT PackageStepID,StepNr,StepType,OnSuccess,OnFailure,Path,Exitcodes,Commandline,Parameters,MSIParameters,MSIName,MSIVersion FROM tsysPackageSteps WHERE PackageID = @PackageID",
                                                        DB.Instance.NewDBParameter("@PackageID", deploymentPackage.PackageID));

                deploymentPackage.StepCount = dsPack.Rows.Count;

                // StdRegProv lives in root\default, so every registry read and write on the asset
                // goes through this scope, using the asset's WMI options.
                managementScope = new ManagementScope("\\\\" + deploymentPackage.ThisScanningAsset.ScanDestination + "\\root\\default", deploymentPackage.ThisScanningAsset.WmiInfo.Options);
                managementScope.Connect();

                // Disposed when the try block ends, which is before the finally closes the scope.
                using var managementClass = new ManagementClass(managementScope, new ManagementPath("StdRegProv"), null);

                // The decoded share password and the share username are stored as Base64 of their
                // UTF-16 bytes, under Check2 and Check1.
                var encr = EncodeToBase64(packageShare.Password);
                var encUs = EncodeToBase64(deploymentPackage.ShareUserName);

                // Picks the deployer build that matches the asset's bitness, from the Deployers
                // folder under the running application's base directory.
                var regArchitecture = deploymentPackage.ThisScanningAsset.Is64Bit ? "RemoteDeployment_x64.exe" : "RemoteDeployment_x86.exe";
                var regSourcePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Deployers", regArchitecture);


                // Windows root on the asset, or C:\Windows when it cannot be read. The deployer is
                // copied to and run from an LSDeployment folder beneath it.
                var destPath = GetRootPath(deploymentPackage, managementClass);

                //Writing deployment options to registry
                if (!RegisterUsePackageShare(deploymentPackage, scanConfig, dateTimeService, deploymentLogging, managementClass, regMethodSub, encUs, encr))
                    return false;

                // Runs after the package key and its share values exist. The options query yields
                // one row per step, so the same ShutdownOption, ShutdownTime and Timeout values
                // are written once for each step.
                if (!CheckDeploymentOptionsRegister(deploymentPackage, deploymentLogging, managementClass, regMethodSub, deploymentPackage.ShareUserName))
                    return false;


                // For each step: substitute the share path into Path and Commandline, record the
                // command by step number, then copy every column of the row into Steps\<StepNr>.
                foreach (DataRow row in dsPack.Rows)
                {
                    var stp = row["PackageStepID"];
                    var stn = row["StepNr"];
                    var stt = row["StepType"];

                    // DBNull.ToString returns an empty string, so a NULL column ends up as an
                    // empty string here.
                    var cmd = row["Commandline"]?.ToString() ?? string.Empty;
                    var pathStep = row["Path"]?.ToString() ?? string.Empty;
                    if (cmd.CaseInsensitiveContains("{packageshare}") ||
                        pathStep.CaseInsensitiveContains("{packageshare}"))
                        mapDrive = true;

                    // The rewritten text is stored back into the row, so the column loop below
                    // registers the substituted path rather than the token.
                    row["Commandline"] = ReplaceSharePath(cmd, deploymentPackage.SharePath);
                    row["Path"] = ReplaceSharePath(pathStep, deploymentPackage.SharePath);

                    // Only the first command for a step number is kept; a later row with the same
                    // number does not replace it.
                    if (!deploymentPackage.CommandDic.ContainsKey(Utils.FixDbNullInt(stn)))
                        deploymentPackage.CommandDic.Add(Utils.FixDbNullInt(stn), Utils.FixDbNull<string>(row["Commandline"]));
                    // Example: StepNr 3 gives the subkey <Guid>\Steps\3 under the Remote
                    // Deployment key.
                    string regMethodSubStepsNr = $"{regMethodSub}\\Steps\\{stn}";

                    // Creating registry path relative to the package id of the package that is currently being deployed (at package id number i).
                    // All steps may point to the same head steps key part.
                    if (!CreateRegistryKey(managementClass, deploymentPackage, deploymentLogging, regMethodSubStepsNr, deploymentPackage.ShareUserName))
                        return false;


                    // Every selected column, including PackageStepID and the MSI fields, becomes a
                    // string value named after the column. Values are trimmed before writing.
                    foreach (DataColumn stepColumn in row.Table.Columns)
                    {
                        // The first registry write that fails ends the whole deployment, and the
                        // failure text is already set in deploymentLogging.
                        if (!RegisterStringValue(managementClass, deploymentPackage, deploymentLogging, regMethodSubStepsNr, stepColumn.ColumnName, row[stepColumn.ColumnName].ToString().Trim(), deploymentPackage.ShareUserName))
                            return false;
                    }

                    // Condition steps also get one numbered subkey per condition row, placed
                    // beneath the step key.
                    if ((int)stt == Convert.ToInt32(DeploymentConfig.StepType.Condition))
                    {
                        //read all stepconditions of this step
                        using var dsCondition = DB.Instance.ExecuteDataset(@"SELECT * FROM tsysPackageStepConditions WHERE PackageStepID = @PackageStepID",
                                                                           DB.Instance.NewDBParameter("@PackageStepID", stp));

                        if (dsCondition.Rows.Count > 0)
                        {
                            // Condition subkeys are numbered from 1 in the order the query returns
                            // them, for example Steps\3\1 and then Steps\3\2.
                            decimal iSc = 1;

                            foreach (DataRow stepCondition in dsCondition.Rows)
                            {
                                var specOne = stepCondition["SpecificationOne"]?.ToString() ?? string.Empty;
                                var specTwo = stepCondition["SpecificationTwo"]?.ToString() ?? string.Empty;

                                // A condition specification that references the share token also
                                // turns drive mapping on.
                                if (specOne.CaseInsensitiveContains("{packageshare}") ||
                                    specTwo.CaseInsensitiveContains("{packageshare}"))
                                    mapDrive = true;

                                stepCondition["SpecificationOne"] = ReplaceSharePath(specOne, deploymentPackage.SharePath);
                                stepCondition["SpecificationTwo"] = ReplaceSharePath(specTwo, deploymentPackage.SharePath);

                                // Reuses regMethodSubStepsNr for the condition subkey; the step
                                // key's own values were already written above.
                                regMethodSubStepsNr = $"{regMethodSub}\\Steps\\{stn}\\{iSc}";
                                if (!CreateRegistryKey(managementClass, deploymentPackage, deploymentLogging, regMethodSubStepsNr, deploymentPackage.ShareUserName))
                                    return false;

                                foreach (DataColumn conditionColumn in stepCondition.Table.Columns)
                                {
                                    // NULL becomes an empty string before any translation or
                                    // registry write.
                                    var columnConditionValue = stepCondition[conditionColumn.ColumnName] == DBNull.Value ? string.Empty : stepCondition[conditionColumn.ColumnName].ToString().Trim();
                                    // For ConditionTypeID 4 the Value column holds an OS name
                                    // pattern. It is replaced by every matching OSCode joined with
                                    // semicolons, or by an empty string when nothing matches.
                                    if (conditionColumn.ColumnName == "Value" && Utils.FixDbNull<int>(stepCondition["ConditionTypeID"]) == 4) //conditiontype operating system
                                    {
                                        using var dbOS = DB.Instance.ExecuteDataset("SELECT OSCode FROM tsysos WHERE OSName Like @osname",
                                                                                    DB.Instance.NewDBParameter("@osname", columnConditionValue));

                                        // Example: a pattern that matches two tsysos rows produces
                                        // "codeA;codeB".
                                        columnConditionValue = string.Join(";", dbOS.AsEnumerable().Select(e => Utils.FixDbNull<string>(e["OSCode"])).ToList());
                                    }

                                    if (!RegisterStringValue(managementClass, deploymentPackage, deploymentLogging, regMethodSubStepsNr, conditionColumn.ColumnName, columnConditionValue, deploymentPackage.ShareUserName))
                                        return false;
                                }

                                iSc++;
                            }
                        }

                    }



                }

                Logger.LogSection(LogSection.Scanning_Package_DEPLOYMENT, LogLevel.TRACE, deploymentPackage.ThisScanningAsset, "Check for drive mapping");
                // Written after every step and condition has been scanned, so any use of the token
                // sets the flag to 1.
                if (!RegisterStringValue(managementClass, deploymentPackage, deploymentLogging, regMethodSub, "mapdrive", mapDrive ? "1" : "0", deploymentPackage.ShareUserName))
                    return false;

                // The start and keep paths are the same, so the parent key survives. Only package
                // subkeys whose TimeStamp is more than 30 days old are removed, and the key
                // written above carries a fresh TimeStamp.
                RegistryCleanup(managementClass, "Software\\ralvorix\\Remote Deployment", "Software\\ralvorix\\Remote Deployment", true, dateTimeService);

                // A package with no steps is handled through its options alone and never copies or
                // schedules the deployer.
                if (dsPack.Rows.Count == 0)
                {
                    isDeployed = true;
                    deploymentLogging.Success = true;
                    deploymentLogging.Errorcode = 0;
                    deploymentLogging.Errormessage = string.Empty;

                    // With no shutdown and no rescan there is nothing to run. This is reported as
                    // an error while isDeployed stays true.
                    if (deploymentPackage.ShutDown == 0 && !deploymentPackage.Rescan)
                    {
                        deploymentLogging.Errorcode = -1;
                        deploymentLogging.Success = false;
                        deploymentLogging.Errormessage = "Deployment Ended. No Steps or options were found. ";

                        return false;
                    }

                    // Applies the shutdown or rescan options. The message is then replaced by the
                    // generic deployment error unless the options call reported a server error,
                    // and the credentials are appended. This path also returns false.
                    Deploy.DeploymentOptions(deploymentPackage, deploymentLogging, dbase, scanConfig);
                    if (!deploymentLogging.Errormessage.Contains("Server Error"))
                        deploymentLogging.Errormessage = $"Executing the package options. {DeploymentConfig.FailErrorMsg(DeploymentConfig.ErrorMessage.DeploymentError)}";

                    deploymentLogging.Errormessage += $". Credential: ({deploymentPackage.CredShowName}). ShareCredential: ({deploymentPackage.ShareUserName}).";

                    return false;
                }

                Logger.LogSection(LogSection.Scanning_Package_DEPLOYMENT, LogLevel.TRACE, deploymentPackage.ThisScanningAsset, "Check for file transfer");

                // Copies the architecture-specific deployer to the asset. An empty or whitespace
                // result ends the deployment; any other result is taken as the copied deployer's
                // version.
                var copyError = DeploymentConfig.FileTransfer(deploymentPackage.ThisScanningAsset, destPath, regSourcePath, regArchitecture, deploymentLogging, deploymentPackage.ThisScanningAsset.ScanDestination, null, scanConfig, folderConnecter);

                if (string.IsNullOrWhiteSpace(copyError))
                    return false;

                // The log record keeps the version string assigned to it at the top of the method.
                deploymentPackage.Version = copyError;

                // directorySub is empty here, so task errors carry no extra path detail.
                if (!ScheduleDeploymentTask(deploymentPackage, dbase, deploymentLogging, destPath, regArchitecture, string.Empty, dateTimeService))
                    return false;

                r = true;
            }
            catch (Exception ex)
            {
                // Any exception thrown in the sequence lands here with a generic message.
                // ServiceReset is called with the same package and log record that ServiceCheck
                // received.
                deploymentLogging.Errormessage = $"Preliminary checks unexpectedly failed! Credential: ({deploymentPackage.CredShowName}). ShareCredential: ({deploymentPackage.ShareUserName}).";
                deploymentLogging.Success = false;
                DeploymentConfig.ServiceReset(deploymentPackage, deploymentLogging, scanConfig);

                Logger.Info(deploymentPackage.ThisScanningAsset, ex, "Deployment: ");


                r = false;
            }
            finally
            {
                // Runs on every exit, including the early returns inside the try.
                WmiUtils.CloseScopeConnection(managementScope);
            }

            return r;
        }

        /// <summary>
        /// The options table is joined to the steps table, so a package yields one identical row
        /// per step and no rows when it has no steps. Each column is written as a string value on
        /// the package key, and the first write that fails stops the loop.
        /// </summary>
        private bool CheckDeploymentOptionsRegister(DeploymentPackage deploymentPackage, DeploymentLogging deploymentLogging, ManagementClass managementClass, string regMethodSub, string shareUserName)
        {
            // Writing deployment options into registry
            using var dsOptions = DB.Instance.ExecuteDataset(@"SELECT ShutdownOption, ShutdownTime, Timeout FROM tsysPackages p JOIN tsysPackageSteps s ON s.PackageID = p.PackageID WHERE p.PackageID = @PackageID",
                DB.Instance.NewDBParameter("@PackageID", deploymentPackage.PackageID));

            foreach (DataRow row in dsOptions.Rows)
            {
                foreach (DataColumn deploymentOption in row.Table.Columns)
                {
                    var optValueString = row[deploymentOption.ColumnName] == DBNull.Value ? string.Empty : row[deploymentOption.ColumnName].ToString().Trim();
                    if (!RegisterStringValue(managementClass, deploymentPackage, deploymentLogging, regMethodSub, deploymentOption.ColumnName, optValueString, shareUserName))
                        return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Creates the package key, then writes Share (with trailing backslashes removed), Check1,
        /// Check2 and a UTC TimeStamp, in that order. The first write that fails stops the rest.
        /// </summary>
        private bool RegisterUsePackageShare(DeploymentPackage deploymentPackage, IScanConfig scanConfig, IDateTimeService dateTimeService, DeploymentLogging deploymentLogging, ManagementClass managementClass, string regMethodSub, string encodedUserName, string encodedPassword)
        {
            Logger.LogSection(LogSection.Scanning_Package_DEPLOYMENT, LogLevel.TRACE, deploymentPackage.ThisScanningAsset, "Check for Regkey");

            if (!CreateRegistryKey(managementClass, deploymentPackage, deploymentLogging, regMethodSub, deploymentPackage.ShareUserName))
                return false;
            // Needs the key created just above. It acts only in user mode on an asset other than
            // this server, and its failures are logged rather than returned.
            SetRegPermissions(deploymentPackage, regMethodSub, scanConfig);

            if (!RegisterStringValue(managementClass, deploymentPackage, deploymentLogging, regMethodSub, "Share", deploymentPackage.SharePath.TrimEnd('\\'), deploymentPackage.ShareUserName))
                return false;

            if (!RegisterStringValue(managementClass, deploymentPackage, deploymentLogging, regMethodSub, "Check1", encodedUserName, deploymentPackage.ShareUserName))
                return false;
            if (!RegisterStringValue(managementClass, deploymentPackage, deploymentLogging, regMethodSub, "Check2", encodedPassword, deploymentPackage.ShareUserName))
                return false;

            Logger.LogSection(LogSection.Scanning_Package_DEPLOYMENT, LogLevel.TRACE, deploymentPackage.ThisScanningAsset, "Check for deployment cleanup");
            // RegistryCleanup reads this value to decide whether a package key is more than 30
            // days old.
            if (!RegisterStringValue(managementClass, deploymentPackage, deploymentLogging, regMethodSub, "TimeStamp", dateTimeService.GetUtcDateTime().ToString(), deploymentPackage.ShareUserName))
                return false;

            return true;
        }

        /// <summary>
        /// Reads SystemRoot from the asset's registry through StdRegProv. An empty or missing value
        /// falls back to C:\Windows.
        /// </summary>
        private string GetRootPath(DeploymentPackage deploymentPackage, ManagementClass instanceEnumeration)
        {
            Logger.LogSection(LogSection.Scanning_Package_DEPLOYMENT, LogLevel.TRACE, deploymentPackage.ThisScanningAsset, "Check for rootpath");
            var rootPath = GetRegkeyValue(instanceEnumeration, "Software\\Microsoft\\Windows NT\\CurrentVersion", "SystemRoot");
            if (!string.IsNullOrWhiteSpace(rootPath)) return rootPath;
            return "C:\\Windows";
        }

        /// <summary>
        /// Impersonates the deployment credentials to reach the asset's Task Scheduler. Builds a
        /// task that runs the copied deployer with the package Guid as its argument, registers it
        /// under the Guid name and starts it. Returns false with a message on impersonation,
        /// run-type, logged-on-user and registration failures.
        /// </summary>
        private bool ScheduleDeploymentTask(DeploymentPackage deploymentPackage, IDB dbase, DeploymentLogging deploymentLogging, string installPath, string regArchitecture, string directorySub, IDateTimeService dateTimeService)
        {


            Logger.LogSection(LogSection.Scanning_Package_DEPLOYMENT, LogLevel.TRACE, deploymentPackage.ThisScanningAsset, "Check for impersonation");
            // A null context means impersonation failed. The using disposes the context on every
            // exit from the method.
            using var impersonatedCred = Token.Impersonate(deploymentPackage.ThisScanningAsset, deploymentPackage.UserName, deploymentPackage.Password);
            if (impersonatedCred == null)
            {
                deploymentLogging.Success = false;
                deploymentLogging.Errormessage = $"Preliminary checks failed! Impersonation Error. Could not impersonate the user to schedule a task. Credential: ({deploymentPackage.CredShowName}). ShareCredential: ({deploymentPackage.ShareUserName}).";
                return false;
            }

            try
            {
                // Example: root C:\Windows with the x64 build gives
                // C:\Windows\LSDeployment\RemoteDeployment_x64.exe, under the same destPath that
                // FileTransfer received.
                var commandForCs = Path.Combine(installPath, "LSDeployment", regArchitecture); //for internal windows folder/executbale location allways back slash
                Logger.LogSection(LogSection.Deployment, LogLevel.DEBUG, deploymentPackage.ThisScanningAsset, $"Command: {commandForCs}");

                Logger.LogSection(LogSection.Deployment, LogLevel.DEBUG, deploymentPackage.ThisScanningAsset, $"Starting Task Creation => Destination: {deploymentPackage.ThisScanningAsset.ScanDestination} " +
                                             $"user: {deploymentPackage.UserName}{(deploymentPackage.ThisScanningAsset.PartOfDomain ? " domain: " : " workgroup: ")}{deploymentPackage.DomainName} " +
                                             $"{string.Format("IsVistaOrLater: {0}", deploymentPackage.ThisScanningAsset.IsVistaOrLater)}");


                // The last argument forces the version 1 Task Scheduler interface on assets older
                // than Vista.
                using var taskService = new TaskService(deploymentPackage.ThisScanningAsset.ScanDestination, null, null, (string)null, !deploymentPackage.ThisScanningAsset.IsVistaOrLater);
                {
                    var task = taskService.NewTask();

                    var minVer = taskService.HighestSupportedVersion;

                    // Run level and on-demand start are set only when the service supports task
                    // schema version 1.2 or later.
                    var isOnanValid = minVer >= new Version(1, 2);

                    Logger.LogSection(LogSection.Deployment, LogLevel.DEBUG, deploymentPackage.ThisScanningAsset, $"Created Task as user: {deploymentPackage.UserName} " +
                                                 $"under domain: {deploymentPackage.DomainName}");
                    Logger.LogSection(LogSection.Deployment, LogLevel.DEBUG, deploymentPackage.ThisScanningAsset, $"HighestSupportedVersion: {minVer.Major}.{minVer.Minor}");
                    Logger.LogSection(LogSection.Deployment, LogLevel.DEBUG, deploymentPackage.ThisScanningAsset, $"Connection: {(taskService.Connected ? "Connected" : "Disconnected")}");



                    // The Guid argument matches the name of the registry subkey that Deployment
                    // wrote for this package.
                    task.Actions.Add(new ExecAction(commandForCs, deploymentPackage.Guid, null));


                    // Both battery flags are cleared, so a machine running on battery still starts
                    // and finishes the task.
                    task.Settings.DisallowStartIfOnBatteries = false;
                    task.Settings.StopIfGoingOnBatteries = false;

                    if (isOnanValid)
                    {
                        task.Principal.RunLevel = TaskRunLevel.Highest;
                        task.Settings.AllowDemandStart = true;
                    }

                    task.RegistrationInfo.Description = deploymentPackage.PackageName;
                    task.RegistrationInfo.Author = "Ralvorix";
                    // Stores the creation time as text. RemoveTasksOlderThen24HoursWithAuthor
                    // parses it to judge the task's age.
                    task.RegistrationInfo.Documentation = dateTimeService.GetServiceDateTime().ToString();

                    try
                    {
                        // Admin and NoneRequired tasks are registered after the switch, User
                        // registers inside its own case, and any other mode is rejected.
                        switch (deploymentPackage.ExecutionMode)
                        {
                            case ExecutionMode.NoneRequired:
                            case ExecutionMode.Admin:
                                break;

                            case ExecutionMode.User:

                                Logger.LogSection(LogSection.Deployment, LogLevel.DEBUG, deploymentPackage.ThisScanningAsset, "ExecutionMode = LoggedOnUser");

                                using (var conn = DB.Instance.NewDbConnection())
                                {
                                    DB.Instance.OpenConn(conn);
                                    var assetObject = deploymentPackage.ThisScanningAsset;
                                    // Looks up the asset's last logon on a separately opened
                                    // connection. The asset's UserDomain and UserName are then
                                    // checked below.
                                    _logonManager.GetLastLogon(assetObject, conn, dbase);
                                }

                                // Both parts are required. Without either of them no task is
                                // created and the method fails.
                                if (!string.IsNullOrWhiteSpace(deploymentPackage.ThisScanningAsset.UserDomain) && !string.IsNullOrWhiteSpace(deploymentPackage.ThisScanningAsset.UserName))
                                {

                                    // Create the task to run under the credentials of the logged on user.
                                    task.Principal.LogonType = TaskLogonType.InteractiveToken;
                                    task.Principal.UserId = $"{deploymentPackage.ThisScanningAsset.UserDomain}\\{deploymentPackage.ThisScanningAsset.UserName}";

                                    // Register the new task
                                    taskService.RootFolder.RegisterTaskDefinition(deploymentPackage.Guid, task);

                                    TaskRegisterAndRun(deploymentPackage, taskService);
                                }
                                else
                                {
                                    // directorySub is appended exactly as given, and Deployment
                                    // passes an empty string.
                                    var consoleUserError = $"Task Schedule Error. No logged on user was found. {directorySub}";

                                    deploymentLogging.Success = false;
                                    deploymentLogging.Errormessage = $"Preliminary checks failed! {consoleUserError} Credential: ({deploymentPackage.CredShowName}). ShareCredential: ({deploymentPackage.ShareUserName}).";

                                    Logger.LogSection(LogSection.Deployment, LogLevel.DEBUG, deploymentPackage.ThisScanningAsset, consoleUserError);
                                    return false;
                                }
                                break;

                            default:
                                var runTypeError = $"Task Schedule Error. No runtype was specified. {directorySub}";
                                deploymentLogging.Success = false;
                                deploymentLogging.Errormessage = $"Preliminary checks failed! {runTypeError} Credential: ({deploymentPackage.CredShowName}). ShareCredential: ({deploymentPackage.ShareUserName}).";
                                Logger.LogSection(LogSection.Deployment, LogLevel.DEBUG, deploymentPackage.ThisScanningAsset, runTypeError);
                                return false;
                        }

                        // User mode has already registered and run its task inside the switch.
                        if (deploymentPackage.ExecutionMode != ExecutionMode.User)
                        {
                            // No credentials required or no username/password defined ==> Run with system. Otherwise run using given params
                            if (deploymentPackage.ExecutionMode == ExecutionMode.NoneRequired || string.IsNullOrWhiteSpace(deploymentPackage.UserName) || string.IsNullOrWhiteSpace(MyStrings.SecureStringToString(deploymentPackage.Password)))
                            {
                                // Runs as SYSTEM when no credentials are needed or when the
                                // username or decoded password is blank. CreateOrUpdate replaces
                                // any existing task with the same Guid name.
                                taskService.RootFolder.RegisterTaskDefinition(deploymentPackage.Guid, task, TaskCreation.CreateOrUpdate, "system",
                                    null, TaskLogonType.ServiceAccount, null);
                            }
                            else
                            {
                                // Otherwise the task stores the given account's password and runs
                                // under that account.
                                taskService.RootFolder.RegisterTaskDefinition(deploymentPackage.Guid, task, TaskCreation.CreateOrUpdate, deploymentPackage.UserName,
                                    MyStrings.SecureStringToString(deploymentPackage.Password), TaskLogonType.Password, null);
                            }
                            TaskRegisterAndRun(deploymentPackage, taskService);
                        }

                        // Removes stale deployer tasks after this one is registered. Its
                        // exceptions are only logged, so cleanup never fails the deployment.
                        // regArchitecture is passed as the executable name to look for in task
                        // actions.
                        RemoveTasksOlderThen24HoursWithAuthor(taskService, dateTimeService, regArchitecture, deploymentPackage.ThisScanningAsset);
                    }
                    catch (Exception ex)
                    {
                        // Catches failures during registration or running. The outer catch handles
                        // failures in connecting to the Task Scheduler itself.
                        var taskRegisterException = $"Task Registering Error. {ex.Message}";
                        deploymentLogging.Success = false;
                        deploymentLogging.Errormessage = $"Preliminary checks failed. {taskRegisterException} Credential: ({deploymentPackage.CredShowName}). ShareCredential: ({deploymentPackage.ShareUserName}).";
                        Logger.LogSection(LogSection.Deployment, LogLevel.DEBUG, deploymentPackage.ThisScanningAsset, ex, taskRegisterException);
                        return false;
                    }
                }
            }
            catch (Exception ex)
            {
                var taskServiceError = $"Task Service Error. {ex.Message}";
                // When the asset is not domain-joined, the message says so as well.
                if (!deploymentPackage.ThisScanningAsset.PartOfDomain)
                {
                    taskServiceError += " This computer is not part of a domain.";
                }
                deploymentLogging.Success = false;
                deploymentLogging.Errormessage = $"Preliminary checks failed! {taskServiceError} Credential: ({deploymentPackage.CredShowName}). ShareCredential: ({deploymentPackage.ShareUserName}).";
                Logger.LogSection(LogSection.Deployment, LogLevel.DEBUG, deploymentPackage.ThisScanningAsset, ex, taskServiceError);
                return false;
            }

            // Reached only after scheduling succeeds; the return paths above leave through the
            // using's dispose instead.
            Token.RevertToSelf(); // Revert to self

            return true;
        }

        /// <summary>
        /// Deletes root-folder tasks that carry the fixed author string or whose first action
        /// contains LSDeployment\&lt;commandGuid&gt;, last ran over a day ago, have no next run,
        /// and were created over a day ago. Age comes from Documentation or, if that does not
        /// parse, the registration date. Example: last run 30 hours ago, no next run, Documentation
        /// 30 hours old: the task is deleted.
        /// </summary>
        private static void RemoveTasksOlderThen24HoursWithAuthor(TaskService taskService, IDateTimeService dateTimeService, string commandGuid, IScanningAsset asset)
        {
            try
            {
                var targetPath = Path.Combine("LSDeployment", commandGuid);


                // A null list from GetTasks is replaced by an empty array, so the loop simply does
                // nothing.
                foreach (var task in taskService.RootFolder.GetTasks()?.Where(t =>
                             t != null && (t.Definition?.RegistrationInfo?.Author == "Ralvorix" || (t.Definition?.Actions.Count > 0 && t.Definition.Actions.First().ToString().Contains(targetPath))) &&
                             t.LastRunTime.AddDays(1) < dateTimeService.GetServiceDateTime() && t.NextRunTime == DateTime.MinValue && (
                                 DateTime.TryParse(t.Definition?.RegistrationInfo?.Documentation, out var documentationDate)
                                     ? documentationDate.AddDays(1) < dateTimeService.GetServiceDateTime()
                                     : t.Definition?.RegistrationInfo?.Date.AddDays(1) < dateTimeService.GetServiceDateTime())) ?? Array.Empty<Microsoft.Win32.TaskScheduler.Task>())
                {
                    Logger.LogSection(LogSection.Deployment, LogLevel.DEBUG, asset, $"Removed task with name {task.Name} and lastrun {task.LastRunTime} and next run {task.NextRunTime} and creation date {task.Definition?.RegistrationInfo?.Date}");
                    // Passing false stops an exception when the task no longer exists.
                    taskService.RootFolder.DeleteTask(task.Name, false);
                }
            }
            catch (Exception e)
            {
                Logger.LogSection(LogSection.Deployment, LogLevel.DEBUG, asset, e, "Cleanup finished deployments: something went wrong.");
            }
        }

        /// <summary>
        /// Finds the task by name across all folders and runs it once. A task that cannot be found
        /// is only logged, and ScheduleDeploymentTask carries on.
        /// </summary>
        private static void TaskRegisterAndRun(DeploymentPackage deploymentPackage, TaskService taskService)
        {
            var task = taskService.FindTask(deploymentPackage.Guid, true);
            if (task == null)
            {
                Logger.LogSection(LogSection.Deployment, LogLevel.DEBUG, deploymentPackage.ThisScanningAsset,    $"Registering/Running Task Failed");
                return;
            }
            task.Run();
            Logger.LogSection(LogSection.Deployment, LogLevel.DEBUG, deploymentPackage.ThisScanningAsset, "Registering/Running Task Successful");
        }

        /// <summary>
        /// Replaces only one form of the token per call: the first of {packageshare}\,
        /// {packageshare}/ or bare {packageshare} that occurs, matched case-insensitively, with any
        /// separator after it consumed. Example: "{packageshare}\setup.exe /q" with share
        /// "\\srv\pkg\" gives "\\srv\pkg\setup.exe /q". CRLF pairs then become spaces, so the value
        /// fits a single registry string.
        /// </summary>
        private string ReplaceSharePath(string value, string replacementValue)
        {
            var cleaned = value;
            if (value.CaseInsensitiveContains("{packageshare}" + @"\"))
                cleaned = Regex.Replace(value, Regex.Escape(@"{packageshare}\"), replacementValue, RegexOptions.IgnoreCase);
            else if (value.CaseInsensitiveContains("{packageshare}" + @"/"))
                cleaned = Regex.Replace(value, Regex.Escape(@"{packageshare}/"), replacementValue, RegexOptions.IgnoreCase);
            else if (value.CaseInsensitiveContains("{packageshare}"))
                cleaned = Regex.Replace(value, Regex.Escape("{packageshare}"), replacementValue, RegexOptions.IgnoreCase);

            return Regex.Replace(cleaned, "\r\n", " ", RegexOptions.IgnoreCase);
        }

        /// <summary>
        /// Loads the share assigned to the asset and decodes its password. It then checks the path,
        /// username and password in turn, copying the share path and username onto the package.
        /// Each failure sets a share error and returns false.
        /// </summary>
        private bool TryGetShare(DeploymentPackage deploymentPackage, IDB dbase, IScanConfig scanConfig, DeploymentLogging deploymentLogging, out PackageShare packageShare)
        {
            Logger.LogSection(LogSection.Scanning_Package_DEPLOYMENT, LogLevel.TRACE, deploymentPackage.ThisScanningAsset, "Check for share");

            packageShare = DeploymentConfig.GetShareName(deploymentPackage.ThisScanningAsset.IpAddress, deploymentPackage.ThisScanningAsset.AssetIdNumeric, dbase);

            // A password encrypted under a different hash than the current configuration cannot be
            // decoded, so it fails before any decode is attempted.
            if (packageShare.EncryptionHash != scanConfig.CredentialEncryptionHash)
            {
                deploymentLogging.Errormessage = "Share Error: Could not decrypt password.";
                deploymentLogging.Success = false;
                return false;
            }

            try
            {
                // Decoded in place. From here on packageShare.Password is the plain value that
                // Deployment encodes into Check2.
                packageShare.Password = scanConfig.CredentialEncryption.DecodePassword(packageShare.Password, packageShare.EncryptionHash);
            }
            catch (Exception e)
            {
                Logger.DBG(e, "Could not decode share password");
                deploymentLogging.Errormessage = "Share Error: Invalid path.";
                deploymentLogging.Success = false;
                return false;
            }

            deploymentPackage.SharePath = packageShare.Path;
            deploymentPackage.ShareUserName = packageShare.Username;

            if (string.IsNullOrEmpty(deploymentPackage.SharePath))
            {
                deploymentLogging.Errormessage = "Share Error: Invalid path.";
                deploymentLogging.Success = false;
                return false;
            }

            Logger.LogSection(LogSection.Scanning_Package_DEPLOYMENT, LogLevel.TRACE, deploymentPackage.ThisScanningAsset, "Valid share");

            if (string.IsNullOrEmpty(deploymentPackage.ShareUserName))
            {
                deploymentLogging.Errormessage = "Share Error: Invalid username.";
                deploymentLogging.Success = false;
                return false;
            }

            // A .\ prefix means an account local to the share host. The first dot is replaced with
            // the third segment of the UNC path, so share \\srv\pkg and user .\admin give
            // srv\admin. A path without that segment throws and is reported as an invalid
            // username.
            if (deploymentPackage.ShareUserName.StartsWith(".\\"))
            {
                try
                {
                    var arrPath = deploymentPackage.SharePath.Split('\\');
                    var rg = new Regex(Regex.Escape("."));
                    deploymentPackage.ShareUserName = rg.Replace(deploymentPackage.ShareUserName, arrPath[2], 1);
                }
                catch (Exception)
                {
                    deploymentLogging.Errormessage = "Share Error: Invalid username. Please remove/replace '.\\' with a computer name.";
                    deploymentLogging.Success = false;
                    return false;
                }
            }

            Logger.LogSection(LogSection.Scanning_Package_DEPLOYMENT, LogLevel.TRACE, deploymentPackage.ThisScanningAsset, "Valid share username.");

            // Checked after the username rewrite; an empty decoded password fails the check.
            if (string.IsNullOrEmpty(packageShare.Password))
            {
                deploymentLogging.Errormessage = "Share Error: Invalid password.";
                deploymentLogging.Success = false;
                return false;
            }

            Logger.LogSection(LogSection.Scanning_Package_DEPLOYMENT, LogLevel.TRACE, deploymentPackage.ThisScanningAsset, "Valid share password.");
            return true;
        }

        /// <summary>
        /// Encodes the string's UTF-16LE bytes as Base64; for example, "ab" becomes "YQBiAA==".
        /// </summary>
        private string EncodeToBase64(string toEncode)
        {
            return Convert.ToBase64String(Encoding.Unicode.GetBytes(toEncode));
        }
        /// <summary>
        /// Reverses EncodeToBase64. Input that is not valid Base64 throws FormatException.
        /// </summary>
        public string DecodeFromBase64(string encodedData)
        {
            byte[] encodedDataAsBytes = Convert.FromBase64String(encodedData);
            return Encoding.Unicode.GetString(encodedDataAsBytes);
        }
        /// <summary>
        /// Writes one REG_SZ value under HKLM through StdRegProv.SetStringValue. A null result or a
        /// nonzero ReturnValue marks the log as failed, with a message naming the share user.
        /// </summary>
        private bool RegisterStringValue(ManagementClass instanceEnumeration, DeploymentPackage deploymentPackage, DeploymentLogging deploymentLogging, string directorySub, string registryKey, string registryValue, string shareUserName)
        {
            Logger.LogSection(LogSection.Scanning_Package_DEPLOYMENT, LogLevel.TRACE, deploymentPackage.ThisScanningAsset, $"Check for registry key {registryKey}");

            using (var inParams = instanceEnumeration.GetMethodParameters("SetStringValue"))
            {
                // Add the input parameters
                inParams["hDefKey"] = RegHive.HKEY_LOCAL_MACHINE;
                inParams["sSubKeyName"] = directorySub;
                inParams["sValueName"] = registryKey;
                inParams["sValue"] = registryValue;

                // Execute the method and obtain the return values
                using (var outParams = instanceEnumeration.InvokeMethod("SetStringValue", inParams, null))
                {
                    // ReturnValue is a uint, and 0 is the only value treated as success.
                    if (outParams == null || (uint)outParams.GetPropertyValue("ReturnValue") != 0)
                    {
                        deploymentLogging.Success = false;
                        deploymentLogging.Errormessage = $"Could not write Remote Deployment registry key with credential {shareUserName}";
                        return false;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Creates the given HKLM subkey through StdRegProv.CreateKey, with the same failure
        /// handling as RegisterStringValue.
        /// </summary>
        private bool CreateRegistryKey(ManagementClass instanceEnumeration, DeploymentPackage deploymentPackage, DeploymentLogging deploymentLogging, string directorySub, string shareUserName)
        {
            // Create  the key
            using (var inParams = instanceEnumeration.GetMethodParameters("CreateKey"))
            {
                // Add the input parameters
                inParams["hDefKey"] = RegHive.HKEY_LOCAL_MACHINE;
                inParams["sSubKeyName"] = directorySub;

                // Execute the method and obtain the return values
                using (var outParams = instanceEnumeration.InvokeMethod("CreateKey", inParams, null))
                {
                    if (outParams == null || (uint)outParams.GetPropertyValue("ReturnValue") != 0)
                    {
                        deploymentLogging.Success = false;
                        deploymentLogging.Errormessage = $"Could not create Remote Deployment registry key with credential {shareUserName}";
                        return false;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Deletes dir2Start and everything below it, depth first, but never deletes a key equal to
        /// dir2Keep. With timestampCheck, only direct subkeys whose TimeStamp parses and is over 30
        /// days before UTC now are removed. Recursive calls pass false, so whole subtrees are
        /// removed.
        /// </summary>
        private void RegistryCleanup(ManagementClass instanceEnumeration, string dir2Start, string dir2Keep, bool timestampCheck, IDateTimeService dateTimeService)
        {
            using (var inParams = instanceEnumeration.GetMethodParameters("EnumKey"))
            {
                inParams["hDefKey"] = RegHive.HKEY_LOCAL_MACHINE;
                inParams.SetPropertyValue("sSubKeyName", dir2Start);

                using (var outParams = instanceEnumeration.InvokeMethod("EnumKey", inParams, null))
                {
                    {
                        // EnumKey returns no names for a key without subkeys, so a leaf key goes
                        // straight to deletion.
                        if ((outParams != null ? outParams["sNames"] : null) is Array)
                        {
                            foreach (var sName in (string[])outParams["sNames"])
                            {
                                if (timestampCheck)
                                {
                                    var result = GetRegkeyValue(instanceEnumeration, dir2Start + @"\" + sName, "TimeStamp");
                                    if (!string.IsNullOrWhiteSpace(result))
                                    {
                                        if (DateTime.TryParse(result, out var keyDate))
                                        {
                                            // Example: a TimeStamp 31 days old is deleted and one
                                            // 29 days old is kept; a missing or unparseable
                                            // TimeStamp always keeps the key.
                                            if (keyDate < dateTimeService.GetUtcDateTime().AddDays(-30))
                                                RegistryCleanup(instanceEnumeration, (dir2Start + @"\" + sName), dir2Keep, false, dateTimeService);
                                        }
                                    }
                                }
                                else
                                    RegistryCleanup(instanceEnumeration, (dir2Start + @"\" + sName), dir2Keep, false, dateTimeService);
                            }
                        }
                    }

                    // Children are deleted first because StdRegProv.DeleteKey does not remove a
                    // key that still has subkeys.
                    if (!string.Equals(dir2Start, dir2Keep, StringComparison.InvariantCultureIgnoreCase))
                    {
                        using (var deleteParams = instanceEnumeration.GetMethodParameters("DeleteKey"))
                        {
                            deleteParams["hDefKey"] = RegHive.HKEY_LOCAL_MACHINE;
                            deleteParams.SetPropertyValue("sSubKeyName", dir2Start);
                            instanceEnumeration.InvokeMethod("DeleteKey", deleteParams, null);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns the string value, or an empty string when the call fails or the value is absent;
        /// callers treat empty as missing.
        /// </summary>
        private string GetRegkeyValue(ManagementClass instanceEnumeration, string subKeyName, string value)
        {
            // Add the input parameters
            using (var inParams = instanceEnumeration.GetMethodParameters("GetStringValue"))
            {
                inParams["hDefKey"] = RegHive.HKEY_LOCAL_MACHINE;
                inParams["sSubKeyName"] = subKeyName;
                inParams["sValueName"] = value;

                using (var outParams = instanceEnumeration.InvokeMethod("GetStringValue", inParams, null))
                {
                    // sValue stays null when the key or the value does not exist.
                    if (outParams != null && outParams.Properties["sValue"].Value != null)
                    {
                        return outParams.Properties["sValue"].Value.ToString();
                    }
                }
            }

            return string.Empty;
        }

        /// <summary>
        /// For a user-mode deployment to a remote asset, opens the package key as the deployment
        /// account and grants the world SID full control, inherited by subkeys and values. Failed
        /// impersonation returns silently and other errors are only logged, so the deployment never
        /// stops here.
        /// </summary>
        private void SetRegPermissions(DeploymentPackage deploymentPackage, string wQueueRegKey, IScanConfig scanConfig)
        {
            try
            {
                // Compares by name and skips the asset when it is this server itself.
                if (string.Equals(deploymentPackage.ThisScanningAsset.AssetName, scanConfig.ThisServer, StringComparison.InvariantCultureIgnoreCase))
                    return;

                // Only a deployer running under the logged-on user needs access beyond the default HKLM permissions.
                if (deploymentPackage.ExecutionMode != ExecutionMode.User)
                    return;

                using (var impersonationContext = Token.Impersonate(deploymentPackage.ThisScanningAsset, deploymentPackage.UserName, deploymentPackage.Password))
                {
                    if (impersonationContext == null)
                        return;


                    // Turns the well-known world SID into its localized account name for use in
                    // the access rule.
                    System.Security.Principal.NTAccount adCommon = new System.Security.Principal.SecurityIdentifier(System.Security.Principal.WellKnownSidType.WorldSid, null).Translate(typeof(System.Security.Principal.NTAccount)) as System.Security.Principal.NTAccount;
                    using (var regKey = RegistryKey.OpenRemoteBaseKey(RegistryHive.LocalMachine, deploymentPackage.ThisScanningAsset.ScanDestination).OpenSubKey(wQueueRegKey, RegistryKeyPermissionCheck.ReadWriteSubTree))
                    {
                        var regSecurity = regKey.GetAccessControl(System.Security.AccessControl.AccessControlSections.All);
                        // Blocks inheritance on the key but keeps the rules it inherited as
                        // explicit rules, so the new rule is added alongside them.
                        regSecurity.SetAccessRuleProtection(true, true);

                        var accessRule = new System.Security.AccessControl.RegistryAccessRule(adCommon.ToString(), System.Security.AccessControl.RegistryRights.FullControl, System.Security.AccessControl.InheritanceFlags.ContainerInherit | System.Security.AccessControl.InheritanceFlags.ObjectInherit, System.Security.AccessControl.PropagationFlags.None, System.Security.AccessControl.AccessControlType.Allow);

                        regSecurity.AddAccessRule(accessRule);
                        regKey.SetAccessControl(regSecurity);
                    }
                }
            }
            catch (Exception e)
            {
                Logger.LogSection(LogSection.Deployment, LogLevel.DEBUG, deploymentPackage.ThisScanningAsset, e, $"Could not change registry access rules for {deploymentPackage.ThisScanningAsset.ScanDestination}");
            }
        }
    }


}
