/*
 * Carries a directory user between the on-premises side and the cloud, keyed by the numeric Id
 * locally and CloudId remotely.
 */
using System;
using System.Text.Json.Serialization;

namespace PrineMex.LECServiceAgent.Domain.Dto
{
    public class AdUserDto : ICloudDto
    {
        public int Id { get; set; }

        public string UserName
        {
            get;
            set;
        }
        public string UserDomain
        {
            get;
            set;
        }
        
        /// <summary>
        /// Mirrors Id so the ICloudDto contract is met, but is left out of the JSON payload.
        /// </summary>
        [JsonIgnore]
        public long? OnPremId => Id;
        
        public string upn
        {
            get;
            set;
        }

        public DateTime? LastSeen { get; set; }
        
        public string CloudId { get; set; }
    }
}
