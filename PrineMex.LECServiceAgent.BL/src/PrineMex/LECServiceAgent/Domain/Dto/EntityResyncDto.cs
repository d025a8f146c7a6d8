/*
 * Pairs an entity type with its cloud id and an optional on-premises id.
 */
namespace PrineMex.LECServiceAgent.Domain.Dto
{
    public class EntityResyncDto : ICloudDto
    {
        public string EntityType { get; set; }
        public string CloudId { get; set; }
        public long? OnPremId { get; set; }
    }
}
