using System.Runtime.InteropServices;

namespace PrineMex.Domain.AutoUpdate
{
    [ComVisible(false)]
    public class AutoUpdateConfig
    {
        public int AutoUpdateId { get; set; }
        public DateTime AvailableUpdateInstallationTimeFrameStart { get; set; }
        public int AutoUpdateType { get; set; }
        public DateTime LastChanged { get; set; }
        public bool IsAutoUpdateTriggeredByUser { get; set; }
        public bool IsAutoUpdateInstalling { get; set; }
        public DateTime? LastTimeCheckedForUpdates { get; set; }
        public bool IsFetcherCheckingForUpdates { get; set; }
        public string PrimaryServer { get; set; }
        public string Days { get; set; }
    }
}
