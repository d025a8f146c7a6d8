/*
 * Links one asset to one asset group, identifying the asset by local id or cloud id.
 */
using System;
using System.Text.Json.Serialization;

namespace PrineMex.LECServiceAgent.Domain.Dto
{
    public class AssetGroupLinkDto : ICloudDto
    {
        public long? RelationId { get; set; }
        public int? AssetId { get; set; }
        public int AssetGroupId { get; set; }
        public string AssetCloudId { get; set; }

        /// <summary>
        /// Starts as the empty GUID text, so a new link never has a null CloudId.
        /// </summary>
        public string CloudId { get; set; } = Guid.Empty.ToString();

        /// <summary>
        /// Null until a RelationId is assigned.
        /// </summary>
        [JsonIgnore]
        public long? OnPremId => RelationId;
    }
}
