using System.Runtime.InteropServices;

namespace PrineMex.Domain.Lec
{
    [ComVisible(false)]
    public class NetworkDiscoveryMigration
    {
        public Guid NetworkDiscoveryMigrationId { get; set; }
        public string CloudLinkingToken { get; set; }
        public string OnPremVersion { get; set; }
        public string NetworkDiscoveryVersion { get; set; }
        public string Status { get; set; }
        public DateTime Started { get; set; }
        public DateTime Ended { get; set; }
        public int Progress { get; set; }
        public List<NetworkDiscoveryMigrationHistory> NetworkDiscoveryMigrationHistories { get; set; } = new List<NetworkDiscoveryMigrationHistory>();
    }
}
