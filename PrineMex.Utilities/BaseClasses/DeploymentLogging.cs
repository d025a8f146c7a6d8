/*
 * Field bag for one deployment log entry: asset, package and schedule IDs, error code and message,
 * server, IP address and destination details, success and visibility flags, a last-step value and
 * the run mode.
 */
using System;

namespace PrineMex.Utilities.BaseClasses
{
    public class DeploymentLogging
    {
        public int TypeID;
        public int AssetID;
        public int Errorcode;
        public int PackageID;
        public int PackageScheduleID;
        public string Errormessage;
        public string Servername;
        public string Ipaddress;
        public string Guid;
        public string Version;
        public string Executor;
        public string Destination;
        public string ScheduleName;
        public bool IsVisible;
        public bool Success;
        public object LastStepID;
        public bool DeployerPresent;
        public int RunMode;
    }
}
