using System.Runtime.InteropServices;

namespace PrineMex.Domain
{
    [ComVisible(false)]
    public class SystemPackageLog
    {
        public int PackageLogId { get; set; }
        public int? AssetId { get; set; }
        public int PackageId { get; set; }
        public bool Success { get; set; }
        public string Errorcode { get; set; }
        public string Destination { get; set; }
        public string Errormessage { get; set; }
        public int? LastStepId { get; set; }
        public DateTime Added { get; set; }
        public int TypeId { get; set; }
        public string ServerName { get; set; }
        public string Ipaddress { get; set; }
        public string Guid { get; set; }
        public string Version { get; set; }
        public string Executor { get; set; }
        public int? PackageScheduleId { get; set; }
        public string RunMode { get; set; }
    }
}
