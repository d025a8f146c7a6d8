using System.Runtime.InteropServices;

namespace PrineMex.Domain.Services
{
    [ComVisible(false)]
    public class AssetServiceUni
    {
        public int Id { get; set; }
        public string Caption { get; set; }
        public string Name { get; set; }
        public string PathName { get; set; }
        public string StartName { get; set; }
        public string Hash { get; set; }
        public DateTime CreationDate { get; set; }
        public List<AssetService> Services { get; set; } = new List<AssetService>();
    }
}
