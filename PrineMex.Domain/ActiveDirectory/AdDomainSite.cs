using System.Runtime.InteropServices;
using PrineMex.Domain.ScanningTargets;

namespace PrineMex.Domain.ActiveDirectory
{
    [ComVisible(false)]
    public class AdDomainSite
    {
        public int Id { get; set; }
        public int AdDomainId { get; set; }
        public string SiteName { get; set; }
        public AdDomainScanningTarget AdDomain { get; set; }
    }
}
