using System.Runtime.InteropServices;

namespace PrineMex.Domain.Sccm
{
    [ComVisible(false)]
    public partial class SccmSite
    {
        public int Id { get; set; }
        public int SccmServerId { get; set; }
        public string Code { get; set; }
        public string Name { get; set; }
        public string Version { get; set; }
        public int? BuildNumber { get; set; }
        public string Status { get; set; }
        public SccmServer SccmServer { get; set; }
        public List<SccmAsset> SccmAssets { get; set; } = new List<SccmAsset>();
    }
}
