/*
 * Result object derived from ApiModel that pairs a Count with a list of integer Results; a null
 * value for either is left out of the JSON.
 */
using System.Collections.Generic;
using System.Web;
using Newtonsoft.Json;

namespace LS.Models.API
{
    public class SearchUsersReturn : ApiModel
    {
        public SearchUsersReturn()
            : base()
        {
        }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public int? Count { get; set; }
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public List<int> Results { get; set; }
    }
}
