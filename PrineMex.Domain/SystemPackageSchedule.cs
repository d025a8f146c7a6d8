using System.Runtime.InteropServices;

namespace PrineMex.Domain
{
    [ComVisible(false)]
    public class SystemPackageSchedule
    {
        public int Id { get; set; }
        public int? LinkType { get; set; }
        public int? ScheduleId { get; set; }
        public DateTime? CreationDate { get; set; }
        public DateTime? ModificationDate { get; set; }
        public string Executor { get; set; }
        public string Creator { get; set; }
        public string Modifier { get; set; }
        public bool? RunNow { get; set; }
        public int? PackageId { get; set; }
        public string Reportquery { get; set; }
        public int? AssetGroupId { get; set; }
        public bool Enabled { get; set; }
        public bool Visible { get; set; }
        public bool? Wol { get; set; }
        public DateTime? WolTime { get; set; }
        public string ReportParams { get; set; }
        public DateTime? RetryDate { get; set; }
        public DateTime? RetryTime { get; set; }
        public bool? DeployAfterScan { get; set; }
        public string RunMode { get; set; }
        public string PackageScheduleReference { get; set; }
        public string Filters { get; set; }
        public DateTime HasChanged { get; set; }
    }
}
