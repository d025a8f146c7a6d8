/*
 * Reports a custom field change on a ticket. The field's value may be given as a list, as a single
 * string, or both, and each is written only when it is not null.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace LS.Models.API
{
    public class EditTicketCustomFieldReturn : ApiModel
    {
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public int? TicketID { get; set; }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public string CustomFieldName { get; set; }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public List<string> CustomFieldValues { get; set; }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public string CustomFieldValue { get; set; }
    }
}
