/*
 * Exclusion keyed by a Windows asset name and server, with a comment and an optional reason id.
 */
namespace PrineMex.LECServiceAgent.Domain.Dto.AssetExclusions
{
    public class WindowsComputerExclusionDto : AssetExclusionDto
    {
        public string AssetName { get; set; }
        public string Comment { get; set; }
        public string ServerName { get; set; }
        public int? AssetExclusionReasonId { get; set; }
    }

}
