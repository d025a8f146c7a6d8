/*
 * Pairs a state name with its nullable Id, which OnPremId exposes as a long.
 */
namespace PrineMex.LECServiceAgent.Domain.Dto
{
    public class AssetStateDto : ICloudDto
    {
        public int? Id { get; set; }
        public string Name { get; set; }
        public string CloudId { get; set; }
        public long? OnPremId => Id;
    }
}
