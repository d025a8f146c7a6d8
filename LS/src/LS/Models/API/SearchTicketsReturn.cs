/*
 * Result object derived from ApiModel that holds a Count and a list of integer Results; either one
 * is omitted from the JSON while it is null.
 */
using System.Collections.Generic;
using System.Web;
using Newtonsoft.Json;

namespace LS.Models.API
{
    public class SearchTicketsReturn : ApiModel
    {
        public SearchTicketsReturn()
            : base()
        {
        }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public int? Count { get; set; }
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public List<int> Results { get; set; }
    }
}
