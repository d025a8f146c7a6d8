/*
 * Exclusion for a whole workgroup or domain on a given server, with an optional reason id.
 */
namespace PrineMex.LECServiceAgent.Domain.Dto.AssetExclusions
{
    public class WorkgroupOrDomainExclusionDto : AssetExclusionDto
    {
        public string DomainName { get; set; }
        public string ServerName { get; set; }
        public string Comment { get; set; }
        public int? AssetExclusionReasonId { get; set; }
    }
}
