using System;
using System.Collections.Generic;
using System.Security;
using PrineMex.Domain.Scanning;

namespace PrineMex.Domain.Deployment
{
    /// <summary>
    /// One package deployment to one asset: the package, its schedule, the credentials to run it with and
    /// the state gathered while deploying. The copy constructor gives each deployer thread its own instance.
    /// </summary>
    public class DeploymentPackage
    {
        public DeploymentPackage()
        {
        }

        public DeploymentPackage(DeploymentPackage other)
        {
            ThisScanningAsset = other.ThisScanningAsset;
            PackageID = other.PackageID;
            PackageName = other.PackageName;
            PackageScheduleID = other.PackageScheduleID;
            ScheduleID = other.ScheduleID;
            ScheduleName = other.ScheduleName;
            AssetID = other.AssetID;
            AssetGroupID = other.AssetGroupID;
            LinkType = other.LinkType;
            Reportquery = other.Reportquery;
            Executor = other.Executor;
            Destination = other.Destination;
            ExecutionMode = other.ExecutionMode;
            Guid = other.Guid;
            Version = other.Version;
            IsVisible = other.IsVisible;
            RunNow = other.RunNow;
            DeployAfterScan = other.DeployAfterScan;
            LastRun = other.LastRun;
            ShutDown = other.ShutDown;
            Rescan = other.Rescan;
            StepCount = other.StepCount;
            UserName = other.UserName;
            Password = other.Password;
            DomainName = other.DomainName;
            CredShowName = other.CredShowName;
            SharePath = other.SharePath;
            ShareUserName = other.ShareUserName;
            RegState = other.RegState;
            RegStartMode = other.RegStartMode;
            ScheduleState = other.ScheduleState;
            ScheduleStartMode = other.ScheduleStartMode;
            CommandDic = other.CommandDic == null ? null : new Dictionary<int, string>(other.CommandDic);
        }

        public IScanningAsset ThisScanningAsset { get; set; }
        public int PackageID { get; set; }
        public string PackageName { get; set; }
        public int PackageScheduleID { get; set; }
        public int ScheduleID { get; set; }
        public string ScheduleName { get; set; }
        public int AssetID { get; set; }
        public int AssetGroupID { get; set; }

        /// <summary>0 a report, 1 an asset group, 2 no assets, -1 removed assets.</summary>
        public int LinkType { get; set; }
        public string Reportquery { get; set; }
        public string Executor { get; set; }
        public string Destination { get; set; }
        public ExecutionMode ExecutionMode { get; set; }
        public string Guid { get; set; }
        public string Version { get; set; }
        public bool IsVisible { get; set; }
        public bool RunNow { get; set; }
        public bool DeployAfterScan { get; set; }
        public DateTime LastRun { get; set; }
        public int ShutDown { get; set; }
        public bool Rescan { get; set; }
        public int StepCount { get; set; }
        public string UserName { get; set; }
        public SecureString Password { get; set; }
        public string DomainName { get; set; }
        public string CredShowName { get; set; }
        public string SharePath { get; set; }
        public string ShareUserName { get; set; }

        /// <summary>State and start mode of the deployment service, when it is started through the registry.</summary>
        public string RegState { get; set; }
        public string RegStartMode { get; set; }

        /// <summary>State and start mode of the task scheduler service, when the deployment runs as a scheduled task.</summary>
        public string ScheduleState { get; set; }
        public string ScheduleStartMode { get; set; }

        /// <summary>Command line of each package step, keyed by step number.</summary>
        public Dictionary<int, string> CommandDic { get; set; }
    }
}
