/*
 * Describes a relation between a parent and a child asset with comments, a position, an optional
 * date range and an AssetRelationTypeDto. Each side is referenced both by an int id and by a cloud
 * id string. OnPremId is RelationId widened to long, so it stays null until RelationId is set.
 */
using System;

namespace PrineMex.LECServiceAgent.Domain.Dto
{
    public class AssetRelationDto : ICloudDto
    {
        public int? RelationId { get; set; }
        public int? ParentAssetId { get; set; }
        public string ParentAssetCloudId { get; set; }
        public int? ChildAssetId { get; set; }
        public string ChildAssetCloudId { get; set; }
        public string Comments { get; set; }
        public int? PosX { get; set; }
        public int? PosY { get; set; }
        public DateTime? StartDate { get; set; }
        public DateTime? EndDate { get; set; }
        public string CloudId { get; set; }
        public AssetRelationTypeDto Type { get; set; }
        public long? OnPremId => RelationId;
    }
}
