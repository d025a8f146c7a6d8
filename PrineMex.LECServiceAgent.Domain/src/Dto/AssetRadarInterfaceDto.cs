/*
 * Holds a nullable Id and an enabled flag; OnPremId is Id widened to long and is null when Id is.
 */
namespace PrineMex.LECServiceAgent.Domain.Dto
{
    public class AssetRadarInterfaceDto : ICloudDto
    {
        public int? Id { get; set; }
        public bool EnabledForAssetRadar { get; set; }
        public string CloudId { get; set; }
        public long? OnPremId => Id;
    }
}
