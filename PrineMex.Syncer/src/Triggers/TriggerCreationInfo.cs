/*
 * Carries the settings for one change-tracking MERGE of a table: which root entity and child
 * collection it marks, how the root id is derived and joined, the context text written, and
 * whether CloudId is copied.
 */
namespace PrineMex.Syncer.Triggers
{
    public class TriggerCreationInfo
    {
        public string EntityName { get; set; }
        public string OnPremId { get; set; }
        public RootEntity RootEntity { get; set; }
        public ChildCollection ChildCollection { get; set; }
        public string PartitionKey { get; set; }
        public string PartitionKeyJoins { get; set; }
        public string PartitionTableAlias { get; set; }
        public string Context { get; set; }
        public bool EmitCloudId { get; set; } = true;
        public bool UseOnlyJoin { get; set; } = false;
    }
}
