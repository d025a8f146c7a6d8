using System.Collections.Generic;
using System.Linq;
using PrineMex.Logging;
using PrineMex.Utilities.Caching;
using PrineMex.Utilities.Credentials;

namespace PrineMex.BL.Credentials
{
    /// <summary>
    /// The part of CredentialManager with the lookups over the relation caches: the credentials mapped to an
    /// asset unique, domain or IP address, and those mapped to each cloud scanning target.
    /// </summary>
    public partial class CredentialManager
    {
        public IEnumerable<ICredential> GetCredentialsForOffice365Target(int targetId) => GetCredentialsForTarget(m_scanConfiguration.TsysO365ScanningTargetCredentials, targetId);

        public IEnumerable<ICredential> GetCredentialsForOffice365V2Target(int targetId) => GetCredentialsForTarget(m_scanConfiguration.TsysO365V2ScanningTargetCredentials, targetId);

        public IEnumerable<ICredential> GetCredentialsForAzureTarget(int targetId) => GetCredentialsForTarget(m_scanConfiguration.TsysAzureScanningTargetCredentials, targetId);

        public IEnumerable<ICredential> GetCredentialsForAzureAdTarget(int targetId) => GetCredentialsForTarget(m_scanConfiguration.TsysAzureAdScanningTargetCredentials, targetId);

        public IEnumerable<ICredential> GetCredentialsForIntuneTarget(int targetId) => GetCredentialsForTarget(m_scanConfiguration.TsysIntuneScanningTargetCredentials, targetId);

        public IEnumerable<ICredential> GetCredentialsForIntuneV2Target(int targetId) => GetCredentialsForTarget(m_scanConfiguration.TsysIntuneV2ScanningTargetCredentials, targetId);

        public IEnumerable<ICredential> GetCredentialsForAwsScanningRegion(int scanningRegionId) => GetCredentialsForTarget(m_scanConfiguration.TsysAwsScanningRegionCredentials, scanningRegionId);

        public IEnumerable<ICredential> GetCredentialsForChromeOsTarget(int targetId) => GetCredentialsForTarget(m_scanConfiguration.TsysChromeOsScanningTargetCredentials, targetId);

        public IEnumerable<ICredential> GetCredentialsForSccmTarget(int targetId) => GetCredentialsForTarget(m_scanConfiguration.TsysSccmScanningTargetCredentials, targetId);

        public IEnumerable<ICredential> GetCredentialsForAirWatchTarget(int targetId) => GetCredentialsForTarget(m_scanConfiguration.TsysAirWatchScanningTargetCredentials, targetId);

        /// <summary>
        /// The credentials mapped to the key (an asset unique, a domain or an IP address) in the asset, domain
        /// and IP relation caches.
        /// </summary>
        private IEnumerable<ICredential> GetCredentialsForRelation(string? key, LogSection? logSection, string logBaseMsg)
        {
            if (string.IsNullOrWhiteSpace(key))
                return new List<ICredential>(0);

            var credentials = new List<ICredential>();
            foreach (var relations in new RelationsCache<string, int>[] { m_scanConfiguration.TsysUniqueWindowsCredentials, m_scanConfiguration.TsysDomainCredentials, m_scanConfiguration.TsysUniqueIpCredentials })
                credentials.AddRange(ToCredentials(relations.GetData(key)));

            if (credentials.Count > 0 && logSection.HasValue)
                Logger.LogSection(logSection.Value, LogLevel.Information, logBaseMsg + ". Credentials found on the relation [" + key + "] : " + string.Join(", ", credentials.Select(c => c.ToString())));

            return credentials;
        }

        private List<ICredential> GetCredentialsForTarget(RelationsCache<int, int> relations, int targetId) => ToCredentials(relations.GetData(targetId));

        /// <summary>
        /// Relation ids with no matching credential are dropped, as in GetIpRangeCredentials.
        /// </summary>
        private List<ICredential> ToCredentials<K>(CachedRelation<K, int> relation) where K : System.IComparable<K>
        {
            if (relation == null)
                return new List<ICredential>(0);
            return relation.Relations.Select(id => m_scanConfiguration.TsysCredentials.GetData(id)).Where(c => c != null).ToList();
        }
    }

    /// <summary>
    /// Gathers the credentials found for an asset on their way into its key ring: the set collects them for
    /// the LAPS lookup, which asks for the local admin accounts of the mapped credentials.
    /// </summary>
    internal static class CredentialCollector
    {
        internal static IEnumerable<ICredential> Collect(IEnumerable<ICredential> credentials, HashSet<ICredential> uniqueIds)
        {
            var list = credentials.ToList();
            uniqueIds.UnionWith(list);
            return list;
        }
    }
}
