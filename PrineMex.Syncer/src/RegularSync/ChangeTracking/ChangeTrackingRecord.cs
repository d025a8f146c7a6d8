/*
 * Plain data record for one tracked change: which root entity, root id and child collection
 * changed, when it was first and last updated and last sent, its send policy, cloud id, operation
 * id and an immediate-send flag.
 */
using PrineMex.Syncer.RegularSync.SendPolicies;
using PrineMex.Syncer.Triggers;

namespace PrineMex.Syncer.RegularSync.ChangeTracking
{
    internal class ChangeTrackingRecord
    {
        public Guid Id { get; set; }
        public RootEntity RootEntityId { get; set; }
        public string RootId { get; set; }
        public ChildCollection ChildCollectionId { get; set; }
        public DateTime FirstUpdated { get; set; }
        public DateTime LastUpdated { get; set; }
        public DateTime? LastSent { get; set; }
        public string? CloudId { get; set; }
        public PolicyType Policy { get; set; }
        public bool SendNow { get; set; }

        public string OperationId { get; set; }
    }
}
