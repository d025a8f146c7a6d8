using System.Runtime.InteropServices;
using PrineMex.Domain.ActiveDirectory;
using PrineMex.Domain.ScanSchedules;

namespace PrineMex.Domain.ScanningTargets
{
    [ComVisible(false)]
    public class AdDomainScanningTarget : ScanningTarget
    {
        public string Domainname { get; set; }
        public string Netbiosname { get; set; }
        public int IntervalInSeconds { get; set; }
        public int MinRescanTimeInSeconds { get; set; }
        public int MaxRescanTimeInSeconds { get; set; }
        public string Ous { get; set; }
        public string Sites { get; set; }
        public AsServer ScanningServer { get; set; }
        public List<AdDomainOu> OusAsObject { get; set; } = new List<AdDomainOu>();
        public List<AdDomainSite> SitesAsObject { get; set; } = new List<AdDomainSite>();
    }
}
