/*
 * Carries the fields of a license-token request for Newtonsoft.Json. Each property is opted into
 * serialization by JsonProperty, and Environment and TokenType are sent as plain integers.
 */
using Newtonsoft.Json;

namespace PrineMex.ISA.CreateLicenseToken
{
    public class CreateLicenseTokenRequest
    {
        [JsonProperty]
        public string License { get; set; }

        [JsonProperty]
        public string Version { get; set; }

        [JsonProperty]
        public int Environment { get; set; }

        [JsonProperty]
        public string OrderReference { get; set; }

        [JsonProperty]
        public int TokenType { get; set; }

        [JsonProperty]
        public string AssetState { get; set; }
    }
}
