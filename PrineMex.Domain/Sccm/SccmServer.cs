using System.Runtime.InteropServices;

namespace PrineMex.Domain.Sccm
{
    [ComVisible(false)]
    public partial class SccmServer
    {
        public int Id { get; set; }
        public int? AssetId { get; set; }
        public DateTime? LastScanDate { get; set; }
        public string ServerName { get; set; }
        public string Domain { get; set; }
        public Asset Asset { get; set; }
        public List<SccmSite> SccmSites { get; set; } = new List<SccmSite>();
    }
}
