/*
 * Exclusion that targets an asset type, with the server names and an optional reason id.
 */
namespace PrineMex.LECServiceAgent.Domain.Dto.AssetExclusions
{
    public class AssetTypeExclusionDto : AssetExclusionDto
    {
        public int AssetTypeId { get; set; }

        /// <summary>
        /// Array of server names, so one exclusion can cover several servers.
        /// </summary>
        public string[] ServerNames { get; set; }

        public string Comment { get; set; }

        public int? AssetExclusionReasonId { get; set; }
    }
}
