/*
 * Defines how scanners obtain credentials. Credentials can be looked up for an asset, a NetBIOS
 * domain, or an IP address, each returned as a KeyRing. They can also be fetched by credential
 * type, or per cloud or management target and AWS scanning region as ICredential sequences. The
 * Set methods record, per CredentialFamily, which credential id worked for an asset unique, an IP
 * or MAC address, or a domain.
 */
using PrineMex.Domain.Scanning;
using PrineMex.Logging;
using PrineMex.Utilities.Credentials;
using System.Collections.Generic;

namespace Ralvorix.Scanning
{
    public interface ICredentialManager
    {
        /// <summary>
        /// With the default notOnlyServiceCred false, the caller does not ask for more than service
        /// credentials. The default log section is Socket.
        /// </summary>
        KeyRing GetAllCredentialsForAsset(IScanningAsset myScanningAsset, string oldIpAddress, bool notOnlyServiceCred = false, LogSection logSection = LogSection.Socket);
        /// <summary>
        /// Takes the asset's parts one by one instead of an IScanningAsset. The previous IP address
        /// is passed alongside the current one.
        /// </summary>
        KeyRing GetAllCredentialsForAsset(string assetName, string assetUnique, string domain, string ipAddress, string oldIpAddress, bool notOnlyServiceCred = false, LogSection logSection = LogSection.Socket);
        /// <summary>
        /// The log section is nullable and defaults to null, unlike the asset overloads, which
        /// default to Socket.
        /// </summary>
        KeyRing GetAllCredentialsForDomain(string netBiosDomain, LogSection? logSection = null);
        /// <summary>
        /// The MAC address is optional and defaults to null.
        /// </summary>
        KeyRing GetAllCredentialsForIp(string ip, LogSection logSection, string mac = null);
        IEnumerable<ICredential> GetCredentialsForType(CredentialType type);
        IEnumerable<ICredential> GetCredentialsForOffice365Target(int targetId);
        IEnumerable<ICredential> GetCredentialsForOffice365V2Target(int targetId);
        IEnumerable<ICredential> GetCredentialsForAzureTarget(int targetId);
        IEnumerable<ICredential> GetCredentialsForAzureAdTarget(int targetId);
        IEnumerable<ICredential> GetCredentialsForIntuneTarget(int targetId);
        IEnumerable<ICredential> GetCredentialsForIntuneV2Target(int targetId);
        IEnumerable<ICredential> GetCredentialsForAwsScanningRegion(int scanningRegionId);
        IEnumerable<ICredential> GetCredentialsForChromeOsTarget(int targetId);
        IEnumerable<ICredential> GetCredentialsForSccmTarget(int targetId);
        IEnumerable<ICredential> GetCredentialsForAirWatchTarget(int targetId);

        /// <summary>
        /// The credential id is stored under the pair of asset unique and credential family.
        /// </summary>
        void SetCorrectCredentialForAssetUnique(string assetUnique, CredentialFamily family, int credId);
        void SetCorrectCredentialForIpMacAddress(string address, CredentialFamily family, int credId);
        void SetCorrectCredentialForDomain(string domain, CredentialFamily family, int credId);
    }
}
