using System.Runtime.InteropServices;

namespace PrineMex.Domain.Services
{
    [ComVisible(false)]
    public class AssetService
    {
        public int Id { get; set; }
        public int AssetId { get; set; }
        public int ServiceUniqueId { get; set; }
        public bool? AcceptPause { get; set; }
        public bool? AcceptStop { get; set; }
        public string DesktopInteract { get; set; }
        public bool Started { get; set; }
        public int? StartId { get; set; }
        public int? StateId { get; set; }
        public DateTime LastChanged { get; set; }
        public AssetServiceUni ServiceUni { get; set; }
        public Asset Asset { get; set; }
        public AssetServiceStartMode StartMode { get; set; }
        public AssetServiceState State { get; set; }
    }
}
