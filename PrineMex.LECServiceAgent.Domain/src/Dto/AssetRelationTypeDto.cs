/*
 * Names a relation type with its reverse name and an optional Standard flag; OnPremId mirrors
 * RelationTypeId and is null when that is unset.
 */
namespace PrineMex.LECServiceAgent.Domain.Dto
{
    public class AssetRelationTypeDto : ICloudDto
    {
        public int? RelationTypeId { get; set; }
        public string Name { get; set; }
        public bool? Standard { get; set; }
        public string ReverseName { get; set; }
        public string CloudId { get; set; }
        public long? OnPremId => RelationTypeId;
    }
}
