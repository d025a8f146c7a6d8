/*
 * Adds a user Id to Success and Message. An int is never null, so the Ignore setting never drops
 * it, and an unset Id is written as 0.
 */
using Newtonsoft.Json;

namespace LS.Models.API
{
    public class EditUserReturn : ApiModel
    {
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public int Id { get; set; }
    }
}
