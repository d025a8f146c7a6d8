/*
 * Carries the metadata for sending one entity. Credentials are copied from the sync configuration
 * at construction, and entity fields set afterwards feed the derived EntityKey.
 */
using PrineMex.Syncer.EntityMappers;
using PrineMex.Syncer.Extensions;

namespace PrineMex.Syncer.GrpcSender
{
    public class GrpcHeadersData
    {
        /// <summary>
        /// Entity names that exactly match this list get a name-based UUID key instead of a
        /// KeyMapper key.
        /// </summary>
        private readonly IEnumerable<string> _entitiesByGuid  = new[] { "AdGroup" };
        public GrpcHeadersData(Configuration.SyncConfiguration syncConfiguration, SyncType syncType, DateTime lastSynced, int retryCount = 0)
        {
            AuthToken = syncConfiguration.AuthToken;
            InstallKey = syncConfiguration.InstallKey;
            ClientKey = syncConfiguration.ClientKey;
            SyncType = syncType;
            
            Policies = new List<string>();
            PropertiesChanged = new List<string>();
            LastSynced = lastSynced;
            RetryCount = retryCount;
        }
        public string AuthToken { get; set; }

        public string InstallKey { get; set; }

        public string ClientKey { get; set; }

        public SyncType SyncType { get; }

        public string EntityKey => BuildEntityKey();

        public string EntityName { get; set; }

        public object EntityId { get; set; }

        public IReadOnlyList<string> PropertiesChanged { get; set; }

        public DateTime LastSynced { get; }

        public int RetryCount { get; }

        public IList<string> Policies { get; set; }

        public ActionType Action { get; set; }

        public string CloudId { get; set; }

        public string OperationId { get; set; }

        private string BuildEntityKey()
        {
            // Recomputed on every EntityKey read, so it follows later changes to the entity and
            // key fields.
            if (_entitiesByGuid.Contains(EntityName))
            {
                // For AdGroup with EntityId 42, the name is "42-AdGroup" under the namespace
                // parsed from InstallKey. If InstallKey is not a GUID string, Guid.Parse throws.
                var uuid = Uuid5.Create(Guid.Parse(InstallKey), $"{EntityId}-{EntityName}");
                return uuid.ToString();
            }
            
            // EntityId must be non-null here, because ToString is called on it directly.
            return KeyMapper.BuildKey(EntityId.ToString(), EntityName, InstallKey, ClientKey, CloudId);
        }
    }
}
