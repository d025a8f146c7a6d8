/*
 * Pairs a type name with its nullable TypeId, which OnPremId exposes as a long.
 */
namespace PrineMex.LECServiceAgent.Domain.Dto
{
    public class AssetTypeDto : ICloudDto
    {
        public int? TypeId { get; set; }
        public string Name { get; set; }
        public string CloudId { get; set; }
        public long? OnPremId => TypeId;
    }
}
