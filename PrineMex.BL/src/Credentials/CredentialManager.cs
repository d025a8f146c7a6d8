/*
 * Builds a KeyRing of candidate credentials for an asset, a domain or an IP/MAC address. It merges
 * credentials related to the target, credentials of any IP scan range containing the address,
 * global credentials and a service credential built from the process's Windows identity. Three
 * caches share one reader-writer lock and record which credential id worked for each credential
 * family. The Set methods fill them under the write lock, and each Get method reads the matching
 * cache last to call GivePriority on the finished ring. Asset lookups also pass the related
 * credentials they collect to the LAPS manager, which can add local admin credentials.
 */
using System.Text;
using PrineMex.BL.DatabaseCache;
using PrineMex.Domain.Scanning;
using PrineMex.Logging;
using PrineMex.Utilities.Credentials;
using System.Collections.Generic;
using System.Linq;
using System;

namespace PrineMex.BL.Credentials
{
    using System.Runtime.Versioning;
    using System.Security.Principal;
    using System.Threading;
    using Ralvorix.Scanning;
    using PrineMex.Utilities.Caching;

    [CLSCompliant(false)]
    public partial class CredentialManager : ICredentialManager
    {
        private readonly IScanConfig m_scanConfiguration;
        private readonly ILapsCredentialManager m_lapsCredentialManager;
        /// <summary>
        /// SID of the process's Windows user, or empty if it could not be read; compared against
        /// one fixed SID string to decide whether the service credential is appended.
        /// </summary>
        private readonly string? m_runningUserSid;
        /// <summary>
        /// Account name of the process's user, or empty; it only feeds the service credential's
        /// description text.
        /// </summary>
        private readonly string? m_runningUserName;

        // Cache: assetUnique -> (credentialFamily -> credId). Protected by m_ccacheLock.
        private readonly Dictionary<string, Dictionary<CredentialFamily, int>> m_correctCredentialCache = new();
        /// <summary>
        /// One lock guards all three caches, so a write to any cache blocks reads of all of them,
        /// while concurrent Get calls can read together.
        /// </summary>
        private readonly ReaderWriterLockSlim m_ccacheLock = new();

        // IP and MAC address cache: address -> family -> credId. Protected by m_ccacheLock.
        // Addresses use case-insensitive comparison.
        private readonly Dictionary<string, Dictionary<CredentialFamily, int>> m_ipMacCredentialCache
            = new(StringComparer.OrdinalIgnoreCase);

        // Domain cache: netBiosDomain -> family -> credId. Protected by m_ccacheLock.
        private readonly Dictionary<string, Dictionary<CredentialFamily, int>> m_domainCredentialCache
            = new(StringComparer.OrdinalIgnoreCase);

        [SupportedOSPlatform("windows")]
        public CredentialManager(IScanConfig scanConfig, ILapsCredentialManager lapsCredentialManager)
        {
            m_scanConfiguration = scanConfig;
            m_lapsCredentialManager = lapsCredentialManager;

            // Any failure reading the identity is swallowed and both fields become empty, so
            // construction never throws from here and the SID check later still appends the
            // service credential.
            try
            {
                var identity = WindowsIdentity.GetCurrent();

                if (identity?.User != null)
                {
                    m_runningUserSid = identity.User.Value;
                    m_runningUserName = identity.Name;
                }
                else
                {
                    m_runningUserSid = string.Empty;
                    m_runningUserName = string.Empty;
                }
            }
            catch
            {
                m_runningUserSid = string.Empty;
                m_runningUserName = string.Empty;
            }
        }

        /// <summary>
        /// Unpacks the asset's name, unique key, domain and current IP and delegates to the string
        /// overload.
        /// </summary>
        public KeyRing GetAllCredentialsForAsset(IScanningAsset myScanningAsset, string oldIpAddress, bool notOnlyServiceCred = false, LogSection logSection = LogSection.Socket)
        {
            return GetAllCredentialsForAsset(myScanningAsset.AssetName, myScanningAsset.AssetUnique, myScanningAsset.Domain, myScanningAsset.IpAddress, oldIpAddress, notOnlyServiceCred, logSection);
        }

        public KeyRing GetAllCredentialsForAsset(string assetName, string assetUnique, string domain, string ipAddress, string oldIpAddress, bool notOnlyServiceCred = false, LogSection logSection = LogSection.Socket)
        {
            var retval = new KeyRing();
            // When the name equals the configured ThisServer (current-culture, case-insensitive)
            // and notOnlyServiceCred is false, only the service credential is added; relations,
            // ranges, globals and LAPS are skipped, but cached priorities are still applied below.
            if (string.Equals(assetName, m_scanConfiguration.ThisServer, StringComparison.CurrentCultureIgnoreCase) && !notOnlyServiceCred)
            {
                retval.Add(GetServiceCredential());
            }
            else
            {
                // One set is passed to every Collect call, and its count afterwards decides
                // whether the LAPS lookup runs.
                var uniqueIds = new HashSet<ICredential>();

                string logBaseMsg = BuildLogBaseMessage(assetName, assetUnique, domain, ipAddress, oldIpAddress);

                retval.Add(CredentialCollector.Collect(GetCredentialsForRelation(assetUnique, logSection, logBaseMsg), uniqueIds));
                retval.Add(CredentialCollector.Collect(GetCredentialsForRelation(domain, logSection, logBaseMsg), uniqueIds));

                if (!string.IsNullOrWhiteSpace(ipAddress))
                {
                    retval.Add(CredentialCollector.Collect(GetCredentialsForRelation(ipAddress, logSection, logBaseMsg), uniqueIds));
                    retval.Add(CredentialCollector.Collect(GetIpRangeCredentials(ipAddress, logSection, logBaseMsg), uniqueIds));
                }
                else if (!string.IsNullOrWhiteSpace(oldIpAddress))
                {
                    retval.Add(CredentialCollector.Collect(GetCredentialsForRelation(oldIpAddress, logSection, logBaseMsg), uniqueIds));
                    retval.Add(CredentialCollector.Collect(GetIpRangeCredentials(oldIpAddress, logSection, logBaseMsg), uniqueIds));
                }

                // Global and service credentials are added directly rather than through Collect,
                // so they never enter uniqueIds and cannot trigger a LAPS lookup.
                retval.Add(GetGlobalCredentials());
                if (m_runningUserSid != "S-1-5-18")
                    retval.Add(GetServiceCredential());

                if (uniqueIds.Count > 0)
                    ProcessLapsCredentials(retval, uniqueIds, domain, assetUnique, logSection, logBaseMsg);
            }

            // Priorities are applied only after every credential is in the ring, one GivePriority
            // call per family that has a cached credential id for this assetUnique.
            m_ccacheLock.EnterReadLock();
            try
            {
                if (m_correctCredentialCache.ContainsKey(assetUnique))
                {
                    foreach (var kd in m_correctCredentialCache[assetUnique])
                    {
                        retval.GivePriority(kd.Key, kd.Value);
                    }
                }
            }
            finally
            {
                m_ccacheLock.ExitReadLock();
            }

            return retval;
        }

        /// <summary>
        /// Emits "Key=[value]&amp;" for each non-blank input in the order name, unique key, IP, old
        /// IP, domain. For example, name "PC1" and domain "CORP" give
        /// "AssetName=[PC1]&amp;Domain=[CORP]&amp;"; all inputs blank give an empty string.
        /// </summary>
        private string BuildLogBaseMessage(string? assetName, string? assetUnique, string? domain, string? ipAddress, string? oldIpAddress)
        {
            StringBuilder sb = new StringBuilder();

            if (!string.IsNullOrWhiteSpace(assetName))
            {
                sb.Append($"AssetName=[{assetName}]&");
            }

            if (!string.IsNullOrWhiteSpace(assetUnique))
            {
                sb.Append($"AssetUnique=[{assetUnique}]&");
            }

            if (!string.IsNullOrWhiteSpace(ipAddress))
            {
                sb.Append($"IP=[{ipAddress}]&");
            }

            if (!string.IsNullOrWhiteSpace(oldIpAddress))
            {
                sb.Append($"OldIP=[{oldIpAddress}]&");
            }

            if (!string.IsNullOrWhiteSpace(domain))
            {
                sb.Append($"Domain=[{domain}]&");
            }

            return sb.ToString();
        }

        private void ProcessLapsCredentials(KeyRing retval, IReadOnlyCollection<ICredential> uniqueIds, string? domain, string? assetUnique, LogSection logSection, string logBaseMsg)
        {
            // The LAPS manager receives the collected related credentials, the configured
            // encryption setting, the asset key and the domain.
            var lapsCredentials = m_lapsCredentialManager.GetLocalAdminCredentials(uniqueIds, m_scanConfiguration.CredentialEncryption, assetUnique, domain);

            // With no LAPS result, nothing is added and nothing is logged.
            if (lapsCredentials.Count <= 0)
                return;

            retval.Add(lapsCredentials);
            Logger.LogSection(logSection, LogLevel.Information, logBaseMsg + ". LAPS credentials found : " + string.Join(", ", lapsCredentials.Select(c => c.ToString())));
        }

        /// <summary>
        /// Domain lookups use no IP ranges and no LAPS, and take priorities from the domain cache
        /// keyed by the NetBIOS name.
        /// </summary>
        public KeyRing GetAllCredentialsForDomain(string netBiosDomain, LogSection? logSection = null)
        {
            var retval = new KeyRing();
            retval.Add(GetCredentialsForRelation(netBiosDomain, logSection, BuildLogBaseMessage(null, null, netBiosDomain, null, null)));
            retval.Add(GetGlobalCredentials());
            if (m_runningUserSid != "S-1-5-18")
                retval.Add(GetServiceCredential());

            m_ccacheLock.EnterReadLock();
            try
            {
                if (m_domainCredentialCache.ContainsKey(netBiosDomain))
                {
                    foreach (var kd in m_domainCredentialCache[netBiosDomain])
                    {
                        retval.GivePriority(kd.Key, kd.Value);
                    }
                }
            }
            finally
            {
                m_ccacheLock.ExitReadLock();
            }

            return retval;
        }

        public KeyRing GetAllCredentialsForIp(string ip, LogSection logSection, string? mac = null)
        {
            // Empty strings for the other parts make the log prefix contain only "IP=[...]&".
            string logBaseMsg = BuildLogBaseMessage(string.Empty, string.Empty, string.Empty, ip, string.Empty);

            var retval = new KeyRing();
            retval.Add(GetCredentialsForRelation(ip, logSection, logBaseMsg));
            retval.Add(GetIpRangeCredentials(ip, logSection, logBaseMsg));
            retval.Add(GetGlobalCredentials());
            if (m_runningUserSid != "S-1-5-18")
                retval.Add(GetServiceCredential());

            m_ccacheLock.EnterReadLock();
            try
            {
                // MAC priorities are applied before IP priorities, so for a family present in both
                // entries the IP's credential id is passed to GivePriority last; a null or blank
                // MAC skips that step.
                if (!string.IsNullOrWhiteSpace(mac) && m_ipMacCredentialCache.TryGetValue(mac, out var macFamilies))
                {
                    foreach (var kd in macFamilies)
                    {
                        retval.GivePriority(kd.Key, kd.Value);
                    }
                }

                if (!string.IsNullOrWhiteSpace(ip) && m_ipMacCredentialCache.TryGetValue(ip, out var ipFamilies))
                {
                    foreach (var kd in ipFamilies)
                    {
                        retval.GivePriority(kd.Key, kd.Value);
                    }
                }
            }
            finally
            {
                m_ccacheLock.ExitReadLock();
            }

            return retval;
        }



        private IEnumerable<ICredential> GetGlobalCredentials()
        {
            // ToList takes a snapshot of the global credentials at call time.
            return m_scanConfiguration.TsysCredentials.GetData().Where(c => c.IsGlobal).ToList();
        }

        public IEnumerable<ICredential> GetCredentialsForType(CredentialType type)
        {
            // Unlike the global lookup, this returns a deferred query, so the configuration data
            // is read each time the result is enumerated.
            return m_scanConfiguration.TsysCredentials.GetData().Where(c => c.Type == type);
        }

        /// <summary>
        /// A blank address returns an empty list before any range is scanned.
        /// </summary>
        private IEnumerable<ICredential> GetIpRangeCredentials(string? address, LogSection logSection, string logBaseMsg)
        {
            if (string.IsNullOrWhiteSpace(address))
                return new List<ICredential>(0);

            var credentials = new List<ICredential>();

            // Every configured range whose InRange accepts the address contributes; only range ids
            // are kept for the relation lookups.
            var ranges = m_scanConfiguration.TsysIpScanRanges.GetData().Where(r => r.InRange(address)).Select(r => r.Id).ToList();

            foreach (int range in ranges)
            {
                var relation = m_scanConfiguration.TsysIPRangeCredentials.GetData(range);
                // Ranges without a credential relation are skipped, as are relation ids that no
                // longer resolve to a credential.
                if (relation == null)
                    continue;

                foreach (int credentialId in relation.Relations)
                {
                    var cred = m_scanConfiguration.TsysCredentials.GetData(credentialId);
                    if (cred != null)
                    {
                        credentials.Add(cred);
                    }
                }
            }

            // Credentials are returned as a list, so one credential linked to several matching
            // ranges appears once per range.
            if (credentials.Count > 0)
                Logger.LogSection(logSection, LogLevel.Information, logBaseMsg + ". Credentials found on the IPRange and IP : " + string.Join(", ", credentials.Select(c => c.ToString())));

            return credentials;
        }

        private Credential GetServiceCredential()
        {
            // Created fresh on each call with id -1 and type Windows; its description carries the
            // running user name, and the workgroup rename flag comes from the current
            // configuration.
            return new Credential(-1, CredentialType.Windows, null, null, null, "Ralvorix service credential " + m_runningUserName, null, m_scanConfiguration.TsysConfig.Config.RenameWorkgroupCredential, true);
        }

        /// <summary>
        /// Creates the inner per-family map the first time an asset key is seen; a later call for
        /// the same family overwrites the stored id. Asset keys use the default case-sensitive
        /// comparer, unlike the other two caches.
        /// </summary>
        public void SetCorrectCredentialForAssetUnique(string assetUnique, CredentialFamily family, int credId)
        {
            m_ccacheLock.EnterWriteLock();
            try
            {
                if (!m_correctCredentialCache.ContainsKey(assetUnique))
                {
                    m_correctCredentialCache[assetUnique] = new Dictionary<CredentialFamily, int>();
                }
                m_correctCredentialCache[assetUnique][family] = credId;
            }
            finally
            {
                m_ccacheLock.ExitWriteLock();
            }
        }

        /// <summary>
        /// IP and MAC addresses share this case-insensitive dictionary, so GetAllCredentialsForIp
        /// can look up either kind of key there.
        /// </summary>
        public void SetCorrectCredentialForIpMacAddress(string address, CredentialFamily family, int credId)
        {
            m_ccacheLock.EnterWriteLock();
            try
            {
                if (!m_ipMacCredentialCache.ContainsKey(address))
                {
                    m_ipMacCredentialCache[address] = new Dictionary<CredentialFamily, int>();
                }
                m_ipMacCredentialCache[address][family] = credId;
            }
            finally
            {
                m_ccacheLock.ExitWriteLock();
            }
        }

        /// <summary>
        /// Entries written here are read only by GetAllCredentialsForDomain, matched
        /// case-insensitively on the domain string.
        /// </summary>
        public void SetCorrectCredentialForDomain(string domain, CredentialFamily family, int credId)
        {
            m_ccacheLock.EnterWriteLock();
            try
            {
                if (!m_domainCredentialCache.ContainsKey(domain))
                {
                    m_domainCredentialCache[domain] = new Dictionary<CredentialFamily, int>();
                }
                m_domainCredentialCache[domain][family] = credId;
            }
            finally
            {
                m_ccacheLock.ExitWriteLock();
            }
        }

    }
}
