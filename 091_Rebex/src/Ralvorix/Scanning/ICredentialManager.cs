using PrineMex.Utilities.Credentials;
using System.Collections.Generic;

namespace Ralvorix.Scanning
{
    /// <summary>
    /// Lookups for a single asset, domain or address return a KeyRing, while lookups by type or
    /// cloud target return a plain sequence of credentials.
    /// </summary>
    public interface ICredentialManager
    {
        /// <summary>
        /// Both overloads take the previous IP address as well as the current one;
        /// notOnlyServiceCred is false when omitted.
        /// </summary>
        KeyRing GetAllCredentialsForAsset(IAsset myAsset, string oldIpAddress, bool notOnlyServiceCred = false);
        KeyRing GetAllCredentialsForAsset(string assetName, string assetUnique, string domain, string ipAddress, string oldIpAddress, bool notOnlyServiceCred = false);
        KeyRing GetAllCredentialsForDomain(string netBiosDomain);
        KeyRing GetAllCredentialsForIp(string ip, string mac = null);
        IEnumerable<ICredential> GetCredentialsForType(CredentialType type);
        IEnumerable<ICredential> GetCredentialsForOffice365Target(string targetId);
        IEnumerable<ICredential> GetCredentialsForAzureTarget(string targetId);
        IEnumerable<ICredential> GetCredentialsForIntuneTarget(string targetId);
        IEnumerable<ICredential> GetCredentialsForAwsScanningRegion(string scanningRegionId);
        IEnumerable<ICredential> GetCredentialsForChromeOsTarget(string targetId);

        /// <summary>
        /// Each setter stores one credential id per CredentialFamily, keyed by asset unique, by IP
        /// or MAC address, or by domain.
        /// </summary>
        void SetCorrectCredentialForAssetUnique(string assetUnique, CredentialFamily family, int credId);
        void SetCorrectCredentialForIpMacAddress(string address, CredentialFamily family, int credId);
        void SetCorrectCredentialForDomain(string domain, CredentialFamily family, int credId);
    }
}
