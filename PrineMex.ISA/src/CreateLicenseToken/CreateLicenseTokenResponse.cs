/*
 * Holds the reply to a license-token request as read by Newtonsoft.Json: an integer status, a
 * message and the token.
 */
using Newtonsoft.Json;

namespace PrineMex.ISA.CreateLicenseToken
{
    public class CreateLicenseTokenResponse
    {
        [JsonProperty]
        public int Status { get; set; }

        [JsonProperty]
        public string Message { get; set; }

        [JsonProperty]
        public string Token { get; set; }
    }
}
