using System.Runtime.InteropServices;

namespace PrineMex.Domain.Services
{
    [ComVisible(false)]
    public class AssetServiceStartMode
    {
        public int Id { get; set; }
        public string StartMode { get; set; }
        public List<AssetService> Services { get; set; } = new List<AssetService>();
    }
}
