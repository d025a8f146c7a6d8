/*
 * Adds a ticket ID and subject plus one asset's Assetname and IPAdress to the inherited Success
 * and Message, and leaves each added field out of the JSON when it is null.
 */
using Newtonsoft.Json;

namespace LS.Models.API
{
    public class AddAssetReturn : ApiModel
    {
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public int? TicketID { get; set; }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public string Subject { get; set; }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public string Assetname { get; set; }
        
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public string IPAdress { get; set; }
    }
}
