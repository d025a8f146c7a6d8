/*
 * Returns a ticket's ID and subject together with its list of ApiAsset entries, beside Success and
 * Message. Each field is omitted from the JSON when null, while an empty list still appears.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace LS.Models.API
{
    public class GetAssetsReturn : ApiModel
    {
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public int? TicketID { get; set; }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public string Subject { get; set; }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public List<ApiAsset> Assets { get; set; }
    }
}
