using System.Runtime.InteropServices;

namespace PrineMex.Domain.Lec
{
    [ComVisible(false)]
    public class NetworkDiscoveryMigrationHistory
    {
        public int NetworkDiscoveryMigrationHistoryId { get; set; }
        public Guid NetworkDiscoveryMigrationId { get; set; }
        public string Description { get; set; }
        public string HostName { get; set; }
        public DateTime Timestamp { get; set; }
        public string Status { get; set; }
        public int Progress { get; set; }
        public bool SentToCloud { get; set; }
        public int SentRetryCount { get; set; }
        public NetworkDiscoveryMigration NetworkDiscoveryMigration { get; set; }
    }
}
