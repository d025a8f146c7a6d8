using System.Collections.Generic;
using PrineMex.Domain.ActiveDirectory;

namespace PrineMex.LECServiceAgent.Domain.Dto.ScanningTargets
{
    /// <summary>
    /// An Active Directory domain target as the cloud sends it, with its OUs and sites.
    /// AdDomainScanningTargetMessageHandler copies these fields onto AdDomainScanningTarget and stores the OUs and
    /// sites under the domain's id.
    /// </summary>
    public class AdDomainScanningTargetDto : ScanningTargetDto
    {
        public override int ScanningTargetId { get; set; }
        public string Domainname { get; set; }
        public string Netbiosname { get; set; }
        public List<AdDomainOu> Ous { get; set; }
        public List<AdDomainSite> Sites { get; set; }
    }
}
