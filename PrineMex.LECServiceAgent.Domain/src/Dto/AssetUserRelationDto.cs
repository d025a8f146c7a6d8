/*
 * Links a user to an asset with comments, an optional date range and an AssetRelationTypeDto. The
 * user is given by Username, Userdomain, an Ou string, an optional AdObjectId and an IsLocalUser
 * flag. The asset is referenced by an int id and a cloud id string. OnPremId mirrors RelationId
 * and is null until it is set.
 */
using System;

namespace PrineMex.LECServiceAgent.Domain.Dto
{
    public class AssetUserRelationDto : ICloudDto
    {
        public int? RelationId { get; set; }
        public string Username { get; set; }
        public string Userdomain { get; set; }
        public int? AssetId { get; set; }
        public string AssetCloudId { get; set; }
        public string Comments { get; set; }
        public DateTime? StartDate { get; set; }
        public DateTime? EndDate { get; set; }
        public string Ou { get; set; }
        public int? AdObjectId { get; set; }
        public bool IsLocalUser { get; set; }
        public AssetRelationTypeDto Type { get; set; }
        public string CloudId { get; set; }
        public long? OnPremId => RelationId;
    }
}
