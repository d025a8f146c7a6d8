using PrineMex.Domain.Enums;

namespace PrineMex.Domain.AutoUpdater
{
    /// <summary>
    /// The state of one update on one scan server.
    /// </summary>
    public class AsServerAutoUpdate
    {
        public int Id { get; set; }
        public AutoUpdateStatus Status { get; set; }
        public DateTime InstallationDate { get; set; }
        public string ScanServerName { get; set; }
        public int AutoUpdateId { get; set; }
    }
}
