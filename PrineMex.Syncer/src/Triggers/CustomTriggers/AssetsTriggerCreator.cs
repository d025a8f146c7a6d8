/*
 * Extends the base change-tracking SQL for asset triggers. On insert or update it appends, for
 * each trigger-creation entry, a MERGE into tblChangeTracking under child collection 1000. The
 * MERGE fires when an asset's location, domain or type differs from its row in the deleted
 * pseudo-table. Delete triggers get only the base SQL.
 */
namespace PrineMex.Syncer.Triggers.CustomTriggers;

/// <summary>
/// Generates SQL triggers for change tracking of assets in Ralvorix.
/// </summary>
public class AssetsTriggerCreator : TriggerCreator
{
    /// <summary>
    /// Creates the SQL fragment for change tracking of asset entities with custom collection and ID logic.
    /// </summary>
    protected override string CreateChangeTrackingPart(string triggerTable, bool forDelete = false)
    {
        var mainChangeTracking = base.CreateChangeTrackingPart(triggerTable, forDelete);

        if (forDelete)
        {
            return mainChangeTracking;
        }

        // All appended statements share this fixed child collection id.
        var childCollectionId = 1000;

        foreach (var triggerInfo in TriggersCreationInfo)
        {
            var partitionKey = GetPartitionKey(triggerInfo);

            // Rows whose partition key is NULL are skipped. Domain compares NULL as an empty
            // string, so NULL to '' is not a change. LocationID and AssetType use a plain <>, so a
            // NULL on either side does not count as a change. The merge rules keep FirstUpdated
            // once set and keep SendNow at 1 once it is 1.
            var sqlQuery =
                $"MERGE [tblChangeTracking] AS TARGET{NewLine}" +
                $"USING (SELECT DISTINCT {(int)triggerInfo.RootEntity} AS RootEntityId, CAST({partitionKey} AS nvarchar(256)) AS RootId, {childCollectionId} AS ChildCollectionId {(HasCloudId ? ",T.[CloudId]" : string.Empty)}{NewLine}" +
                $"       FROM {triggerTable} T {triggerInfo.PartitionKeyJoins} INNER JOIN deleted d ON T.[AssetId] = d.[AssetId] WHERE {partitionKey} IS NOT NULL{NewLine}" +
                $"       AND(T.LocationID <> d.LocationId OR ISNULL(T.Domain, '') <> ISNULL(d.Domain, '') OR T.AssetType <> d.AssetType)) AS SOURCE{NewLine}" +
                $"ON ([TARGET].[RootEntityId]=[SOURCE].[RootEntityId] AND [TARGET].[ChildCollectionId]=[SOURCE].[ChildCollectionId] AND [TARGET].[RootId]=[SOURCE].[RootId]){NewLine}" +
                $"WHEN MATCHED THEN UPDATE SET [TARGET].[LastUpdated]=GETUTCDATE(), [TARGET].[FirstUpdated]=CASE WHEN [TARGET].[FirstUpdated] IS NULL THEN GETUTCDATE() ELSE [TARGET].[FirstUpdated] END,{NewLine}" +
                $"[TARGET].[SendNow]=CASE WHEN [TARGET].[SendNow] = 1 THEN 1 ELSE @SendNow END{(HasCloudId ? ",[TARGET].[CloudId]=[SOURCE].[CloudId]" : string.Empty)}{NewLine}" +
                $"WHEN NOT MATCHED BY TARGET THEN INSERT ([RootEntityId],[RootId],[ChildCollectionId],[LastUpdated],[FirstUpdated],[SendNow]{(HasCloudId ? ",[CloudId]" : string.Empty)}){NewLine}" +
                $"VALUES ([SOURCE].[RootEntityId],[SOURCE].[RootId],[SOURCE].[ChildCollectionId],GETUTCDATE(),GETUTCDATE(), @SendNow{(HasCloudId ? ",[SOURCE].[CloudId]" : string.Empty)});{NewLine}";
            // Each entry adds its own MERGE after the base SQL, and @SendNow must already be
            // declared there.
            mainChangeTracking += sqlQuery;
        }

        return mainChangeTracking;
    }
}
