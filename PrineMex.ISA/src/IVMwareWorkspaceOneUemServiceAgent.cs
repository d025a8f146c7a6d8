/*
 * Contract for scanning a Workspace ONE UEM server with a base64 key, server URL and API key, and
 * for checking a stored credential.
 */
using PrineMex.Domain;
using PrineMex.Domain.VMwareWorkspaceOneUem;
using PrineMex.Domain.VMwareWorkspaceOneUem.Dto;
using Device = PrineMex.Domain.AirWatch.Dto.Device;
using PrineMex.Utilities.HttpClient;
using System;
using System.Collections.Generic;

namespace PrineMex.ISA
{
    public interface IVMwareWorkspaceOneUemServiceAgent
    {
        /// <summary>
        /// The device id, HTTP client and selector are all optional. The selector maps a read-only
        /// device collection to a read-only set of integers.
        /// </summary>
        VMwareWorkspaceOneUemScanResult Scan(string base64Key, string serverUrl, string apiKey, int? deviceId = null, IHttpClient client = null, Func<IReadOnlyCollection<Device>, IReadOnlySet<int>> applicationsSelector = null);

        CredentialCheckResult IsValidCredential(SystemCredential credential, int? deviceId = null);
    }
}
