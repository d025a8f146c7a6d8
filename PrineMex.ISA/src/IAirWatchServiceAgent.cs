using System.Collections.Generic;
using PrineMex.Domain;
using PrineMex.Domain.AirWatch;
using PrineMex.Utilities.HttpClient;

namespace PrineMex.ISA
{
    /// <summary>
    /// Represents the AirWatch service agent interface.
    /// </summary>
    public interface IAirWatchServiceAgent
    {
        /// <summary>
        /// Scans the AirWatch server.
        /// </summary>
        /// <param name="base64Key">The base64-encoded key.</param>
        /// <param name="serverUrl">The URL of the AirWatch server.</param>
        /// <param name="apiKey">The API key for authentication.</param>
        /// <param name="deviceId">The ID of the device.</param>
        /// <param name="client">The HTTP client.</param>
        /// <returns>A list of <see cref="AirWatchOrganizationGroup"/> objects.</returns>
        public List<AirWatchOrganizationGroup> Scan(string base64Key, string serverUrl, string apiKey, int? deviceId = null, IHttpClient client = null);

        /// <summary>
        /// Checks if a given credential is valid.
        /// </summary>
        /// <param name="credential">The SystemCredential object to check.</param>
        /// <param name="deviceId">Optional device id.</param>
        /// <returns>A CredentialCheckResult object representing the result of the credential check.</returns>
        public CredentialCheckResult IsValidCredential(SystemCredential credential, int? deviceId=null);
    }
}
