/*
 * Credential document read and written with Newtonsoft.Json. JsonProperty maps each property to a
 * snake_case key, so the C# names can change without changing the JSON format.
 */
using System.Runtime.InteropServices;
using Newtonsoft.Json;

namespace PrineMex.Domain.ChromeOs
{
    [ComVisible(false)]
    public class PersonalServiceAccountCredential
    {
        #region Properties

        [JsonProperty("type")]
        public string Type { get; set; }

        [JsonProperty("project_id")]
        public string ProjectId { get; set; }

        [JsonProperty("private_key_id")]
        public string PrivateKeyId { get; set; }

        /// <summary>
        /// Holds the key text itself, while PrivateKeyId only names the key.
        /// </summary>
        [JsonProperty("private_key")]
        public string PrivateKey { get; set; }

        [JsonProperty("client_email")]
        public string ClientEmail { get; set; }

        [JsonProperty("client_id")]
        public string ClientId { get; set; }

        [JsonProperty("auth_uri")]
        public string AuthUri { get; set; }

        [JsonProperty("token_uri")]
        public string TokenUri { get; set; }

        [JsonProperty("auth_provider_x509_cert_url")]
        public string AuthProviderX509CertUrl { get; set; }

        [JsonProperty("client_x509_cert_url")]
        public string ClientX509CertUrl { get; set; }

        #endregion Properties
    }
}
