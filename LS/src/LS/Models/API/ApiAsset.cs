/*
 * Holds one asset's Assetname and IPAdress as the element of an asset list, and leaves either
 * field out of the JSON when it is null.
 */
using Newtonsoft.Json;

namespace LS.Models.API
{
    public class ApiAsset
    {
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public string Assetname { get; set; }
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public string IPAdress { get; set; }
    }
}
