/*
 * Asset group exchanged with the cloud, where the numeric AssetGroupId serves as the on-premises
 * key.
 */
using System.Text.Json.Serialization;

namespace PrineMex.LECServiceAgent.Domain.Dto
{
    public class AssetGroupDto : ICloudDto
    {
        public int AssetGroupId { get; set; }

        public string Name
        {
            get;
            set;
        }
        public bool Builtin
        {
            get;
            set;
        }
        /// <summary>
        /// Nullable, unlike Builtin, so a payload can omit whether the group is dynamic.
        /// </summary>
        public bool? Dynamic
        {
            get;
            set;
        }
        
        public string CloudId { get; set; }
        
        /// <summary>
        /// Mirrors AssetGroupId, widened to long, and is never written to JSON.
        /// </summary>
        [JsonIgnore]
        public long? OnPremId => AssetGroupId;
    }
}
