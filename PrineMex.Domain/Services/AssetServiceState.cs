using System.Runtime.InteropServices;

namespace PrineMex.Domain.Services
{
    [ComVisible(false)]
    public class AssetServiceState
    {
        public int Id { get; set; }
        public string State { get; set; }
        public List<AssetService> Services { get; set; } = new List<AssetService>();
    }
}
