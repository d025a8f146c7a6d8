/*
 * Extends the base change-tracking SQL for monitor data. On insert or update it appends one MERGE
 * per trigger-creation entry that marks child collection 1001 for every row in the trigger table
 * with a non-null partition key. No comparison with the deleted pseudo-table is made, and delete
 * triggers get only the base SQL.
 */
namespace PrineMex.Syncer.Triggers.CustomTriggers;

/// <summary>
/// Generates SQL triggers for monitor data change tracking in Ralvorix.
/// </summary>
public class MonitorDataTriggerCreator : TriggerCreator
{
    /// <summary>
    /// Creates the SQL fragment for change tracking of monitor data.
    /// </summary>
    protected override string CreateChangeTrackingPart(string triggerTable, bool forDelete = false)
    {
        var mainChangeTracking = base.CreateChangeTrackingPart(triggerTable, forDelete);

        if (forDelete)
        {
            return mainChangeTracking;
        }

        // This fixed id is used for every entry, whatever the entry's own ChildCollection.
        var childCollectionId = 1001;

        foreach (var triggerInfo in TriggersCreationInfo)
        {
            var partitionKey = GetPartitionKey(triggerInfo);

            // Unlike the asset creators, this MERGE has no change filter, so any affected row
            // touches the tracking entry. On a match, LastUpdated becomes now, FirstUpdated is
            // kept if set, and SendNow stays 1 once it is 1, otherwise taking @SendNow.
            var sqlQuery =
                $"MERGE [tblChangeTracking] AS TARGET{NewLine}" +
                $"USING (SELECT DISTINCT {(int)triggerInfo.RootEntity} AS RootEntityId, CAST({partitionKey} AS nvarchar(256)) AS RootId, {childCollectionId} AS ChildCollectionId {(HasCloudId ? ",T.[CloudId]" : string.Empty)}{NewLine}" +
                $"       FROM {triggerTable} T {triggerInfo.PartitionKeyJoins} WHERE {partitionKey} IS NOT NULL) AS SOURCE{NewLine}" +
                $"ON ([TARGET].[RootEntityId]=[SOURCE].[RootEntityId] AND [TARGET].[ChildCollectionId]=[SOURCE].[ChildCollectionId] AND [TARGET].[RootId]=[SOURCE].[RootId]){NewLine}" +
                $"WHEN MATCHED THEN UPDATE SET [TARGET].[LastUpdated]=GETUTCDATE(), [TARGET].[FirstUpdated]=CASE WHEN [TARGET].[FirstUpdated] IS NULL THEN GETUTCDATE() ELSE [TARGET].[FirstUpdated] END,{NewLine}" +
                $"[TARGET].[SendNow]=CASE WHEN [TARGET].[SendNow] = 1 THEN 1 ELSE @SendNow END{(HasCloudId ? ",[TARGET].[CloudId]=[SOURCE].[CloudId]" : string.Empty)}{NewLine}" +
                $"WHEN NOT MATCHED BY TARGET THEN INSERT ([RootEntityId],[RootId],[ChildCollectionId],[LastUpdated],[FirstUpdated],[SendNow]{(HasCloudId ? ",[CloudId]" : string.Empty)}){NewLine}" +
                $"VALUES ([SOURCE].[RootEntityId],[SOURCE].[RootId],[SOURCE].[ChildCollectionId],GETUTCDATE(),GETUTCDATE(), @SendNow{(HasCloudId ? ",[SOURCE].[CloudId]" : string.Empty)});{NewLine}";

            // Appended after the base SQL, which must declare @SendNow for these statements to
            // run.
            mainChangeTracking += sqlQuery;
        }

        return mainChangeTracking;
    }
}
