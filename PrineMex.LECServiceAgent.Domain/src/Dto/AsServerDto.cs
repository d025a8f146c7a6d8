/*
 * Describes a server by name plus a loose dictionary of property values to update in the cloud.
 */
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace PrineMex.LECServiceAgent.Domain.Dto
{
    public class AsServerDto : ICloudDto
    {
        public Dictionary<string, object> PropertiesToUpdate { get; set; }
        public string CloudId { get; set; }
        
        /// <summary>
        /// Always zero rather than null, so this DTO never carries a real on-premises key.
        /// </summary>
        [JsonIgnore]
        public long? OnPremId => 0L;
        public string ServerName { get; set; }
    }
}
