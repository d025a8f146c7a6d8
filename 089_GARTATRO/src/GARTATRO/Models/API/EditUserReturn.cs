using Newtonsoft.Json;

namespace GARTATRO.Models.API
{
    public class EditUserReturn : ApiModel
    {
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public int Id { get; set; }
    }
}
