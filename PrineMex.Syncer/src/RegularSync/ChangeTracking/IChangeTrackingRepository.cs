// The interface of ChangeTrackingRepository and the types its callers pass.
using PrineMex.Syncer.Configuration;
using PrineMex.Syncer.Entities.FilterStrategy;
using PrineMex.Syncer.RegularSync.SendPolicies;
using PrineMex.Syncer.Triggers;

namespace PrineMex.Syncer.RegularSync.ChangeTracking
{
    internal interface IChangeTrackingRepository
    {
        Task UpdateLastSendDateAsync(string connectionString, IEnumerable<Guid> idsToUpdate, DateTime lastSendDate);
        Task<IList<NextChangesRecord>> GetNextChangesGroupByEntity(string connectionString);
        Task<IList<ChangeTrackingRecord>> GetEntitiesChangesAsync(string connectionString, PolicyConfig policyConfig, string context, DateTime referenceDate, int limit);
        Task DeleteEntityChangesAsync(string connectionString, ChangeTrackingKey trackingKey);
        Task UpsertChangeTrackingRecord(string connectionString, RootEntity rootEntity, string rootId, string cloudId, string operationId, IEnumerable<TriggerCreationInfo> triggerCreationInfos, bool sendNow = true);
        Task UpdateLastSendAllTrackingRecords(string connectionString, DateTime lastUpdatedDate, DateTime? lastSendDate);
        Task UpsertChangeTrackingEntity(string connectionString, RootEntity rootEntity, IEnumerable<TriggerCreationInfo> triggerCreationInfos, IFilterStrategy filterStrategy, bool sendNow = true, bool shouldUpdate = true);
    }

    /// <summary>
    /// One root entity: its type and id.
    /// </summary>
    internal readonly record struct ChangeTrackingKey(RootEntity RootEntityId, string RootId);

    /// <summary>
    /// The tracking rows of one root entity, joined.
    /// </summary>
    internal class ChangeTrackingEntity
    {
        public List<Guid> RowIds { get; set; }
        public string EntityName { get; set; }
        public ChangeTrackingKey EntityId { get; set; }
        public List<ChildCollection> FieldsChanged { get; set; }
        public DateTime UpdateDate { get; set; }
        public DateTime? LastSendDate { get; set; }
        public List<PolicyType> Policies { get; set; }
        public string CloudId { get; set; }
        public string OperationId { get; set; }

        public override string ToString() => $"{EntityName} {EntityId.RootId}";
    }

    /// <summary>
    /// The SendNow column: a row to send at the next run (0 no, 1 yes, as the bool written by the upserts).
    /// </summary>
    internal enum SendNowOption
    {
        NoSend = 0,
        Send = 1
    }
}
