using System;
using System.Management;
using PrineMex.BL;
using PrineMex.BL.Deployment;
using PrineMex.BaseClasses;
using PrineMex.Domain.Deployment;
using PrineMex.Logging;
using PrineMex.Utilities;
using PrineMex.Utilities.BaseClasses;
using PrineMex.Utilities.Data;

namespace PrineMex
{
    /// <summary>
    /// Follows the deployments the package deployer started (DeploymentProcessPriorityQueue, keyed by the time to
    /// look next): the remote deployer leaves its result under the deployment's registry key
    /// (HKLM\Software\ralvorix\Remote Deployment\{Guid}: Errorcode, Errormessage, LastStepID). A finished one, one
    /// whose result can't be read and one still running after an hour are logged (DeploymentLog) and ended;
    /// one still running is looked at again ten seconds later.
    /// </summary>
    public static class DeploymentProcessMonitor
    {
        private const string RegistryPath = @"Software\ralvorix\Remote Deployment\";
        private static readonly TimeSpan Recheck = TimeSpan.FromSeconds(10);
        private static readonly TimeSpan Timeout = TimeSpan.FromHours(1);

        public static void CheckNext(IDB db, IScanConfig scanConfig, IDateTimeService dateTimeService)
        {
            var now = dateTimeService.GetDatabaseDateTime();
            var queues = scanConfig.PackageDeploymentQueues;
            DeploymentPackage package;
            lock (queues.DeploymentProcessPriorityQueueLock)
            {
                var next = scanConfig.DeploymentProcessPriorityQueue.Peek();
                if (next == null || next.Value.Key > now.Ticks)
                    return;
                package = scanConfig.DeploymentProcessPriorityQueue.PopValue();
            }

            try
            {
                var logging = NewLogging(package, scanConfig);
                if (!ReadResult(package, logging))
                {
                    if (now - package.LastRun < Timeout)
                    {
                        lock (queues.DeploymentProcessPriorityQueueLock)
                            scanConfig.DeploymentProcessPriorityQueue.Add(now.Add(Recheck).Ticks, package);
                        return;
                    }
                    logging.Errormessage = "Deployment timed out: the deployer gave no result within " + Timeout.TotalMinutes + " minutes.";
                }

                DeploymentConfig.WriteDeploymentLog(logging, db, dateTimeService);
                DeploymentConfig.EndDeployment(package, db, scanConfig, dateTimeService);
                lock (queues.PackageProcessListLock)
                    scanConfig.PackageProcessList.Remove(package);
            }
            catch (Exception e)
            {
                Logger.Info(package.ThisScanningAsset, e, "Deployment: ");
            }
        }

        private static DeploymentLogging NewLogging(DeploymentPackage package, IScanConfig scanConfig)
        {
            return new DeploymentLogging
            {
                AssetID = package.ThisScanningAsset?.AssetIdNumeric ?? package.AssetID,
                Errorcode = -1,
                LastStepID = 0,
                PackageID = package.PackageID,
                TypeID = (int)DeploymentConfig.Type.Receive,
                Servername = scanConfig.ThisServer,
                Ipaddress = package.ThisScanningAsset?.IpAddress,
                Guid = package.Guid,
                Version = package.Version,
                IsVisible = package.IsVisible,
                PackageScheduleID = package.PackageScheduleID,
                Executor = package.Executor,
                ScheduleName = package.ScheduleName,
                Destination = package.Destination,
                RunMode = (int)package.ExecutionMode
            };
        }

        /// <summary>
        /// False while the deployer has written no Errorcode yet; true with the result in logging once it has, or
        /// when the registry can't be read (a failure).
        /// </summary>
        private static bool ReadResult(DeploymentPackage package, DeploymentLogging logging)
        {
            try
            {
                var scope = new ManagementScope(@"\\" + package.ThisScanningAsset.ScanDestination + @"\root\default", package.ThisScanningAsset.WmiInfo.Options);
                scope.Connect();
                using var registry = new ManagementClass(scope, new ManagementPath("StdRegProv"), null);
                var errorcode = GetValue(registry, package.Guid, "Errorcode");
                if (string.IsNullOrWhiteSpace(errorcode))
                    return false;

                logging.Errorcode = int.TryParse(errorcode, out var code) ? code : -1;
                logging.Success = logging.Errorcode == 0;
                logging.Errormessage = GetValue(registry, package.Guid, "Errormessage");
                logging.LastStepID = int.TryParse(GetValue(registry, package.Guid, "LastStepID"), out var step) ? step : 0;
            }
            catch (Exception e)
            {
                logging.Success = false;
                logging.Errormessage = "Could not read the deployment result: " + e.Message;
            }
            return true;
        }

        private static string GetValue(ManagementClass registry, string guid, string name)
        {
            using var inParams = registry.GetMethodParameters("GetStringValue");
            inParams["hDefKey"] = RegHive.HKEY_LOCAL_MACHINE;
            inParams["sSubKeyName"] = RegistryPath + guid;
            inParams["sValueName"] = name;
            using var outParams = registry.InvokeMethod("GetStringValue", inParams, null);
            return outParams?["sValue"]?.ToString();
        }
    }
}
