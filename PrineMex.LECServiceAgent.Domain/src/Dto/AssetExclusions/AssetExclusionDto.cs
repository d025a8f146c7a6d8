/*
 * Common base for all exclusion kinds, holding the ExclusionType tag and both the local and cloud
 * identifiers.
 */
using PrineMex.LECServiceAgent.Domain.Enums;
using System.Text.Json.Serialization;

namespace PrineMex.LECServiceAgent.Domain.Dto.AssetExclusions
{
    public abstract class AssetExclusionDto : ICloudDto
    {
        public ExclusionType ExclusionType { get; set; }

        public string CloudId { get; set; }

        public int Id { get; set; }

        /// <summary>
        /// Derived from Id and kept out of serialized JSON.
        /// </summary>
        [JsonIgnore]
        public long? OnPremId => Id;
    }
}
