/*
 * Names the ticket and the custom field that a removal concerned, beside Success and Message, and
 * writes neither when it is null.
 */
using Newtonsoft.Json;

namespace LS.Models.API
{
    public class DeleteTicketCustomFieldReturn : ApiModel
    {
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public int? TicketID { get; set; }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public string CustomFieldName { get; set; }
    }
}
