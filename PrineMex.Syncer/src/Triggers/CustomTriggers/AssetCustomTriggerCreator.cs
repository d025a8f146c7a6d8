/*
 * Extends the base change-tracking SQL of a trigger. For insert or update triggers, it appends one
 * MERGE per trigger-creation entry, which records a change under child collection 1001 for each
 * root whose ExtendedDisplayUniId differs between the trigger table and the deleted pseudo-table.
 * For delete triggers it returns the base SQL unchanged.
 */
namespace PrineMex.Syncer.Triggers.CustomTriggers;

/// <summary>  
/// Generates SQL triggers for change tracking of custom assets in Ralvorix.
/// </summary>
public class AssetCustomTriggerCreator : TriggerCreator
{
    /// <summary>
    /// Creates the SQL fragment for change tracking with extended logic for asset customization.
    /// </summary>
    protected override string CreateChangeTrackingPart(string triggerTable, bool forDelete = false)
    {
        // The base SQL comes first and each appended MERGE follows it. The appended MERGE
        // statements use @SendNow, so that variable must be declared earlier in the same trigger
        // batch.
        var mainChangeTracking = base.CreateChangeTrackingPart(triggerTable, forDelete);

        if (forDelete)
        {
            return mainChangeTracking;
        }

        // Every appended MERGE uses this fixed id, whatever ChildCollection the trigger entry
        // holds.
        var childCollectionId = 1001;

        foreach (var triggerInfo in TriggersCreationInfo)
        {
            // The partition key expression becomes RootId after it is cast to nvarchar(256).
            var partitionKey = GetPartitionKey(triggerInfo);

            // ISNULL maps a missing ExtendedDisplayUniId to -1 on both sides. So old NULL to new 5
            // compares -1 with 5 and counts as a change, while NULL to NULL does not. A matched
            // row gets LastUpdated set to now and keeps its FirstUpdated once set. Its SendNow
            // stays 1 once it is 1, and otherwise takes @SendNow. CloudId is selected, updated and
            // inserted only when HasCloudId is true.
            var sqlQuery =
                $"MERGE [tblChangeTracking] AS TARGET{NewLine}" +
                $"USING ({NewLine}" +
                $"   SELECT DISTINCT {(int)triggerInfo.RootEntity} AS RootEntityId,{NewLine}" +
                $"          CAST({partitionKey} AS nvarchar(256)) AS RootId,{NewLine}" +
                $"          {childCollectionId} AS ChildCollectionId{NewLine}" +
                $"{(HasCloudId ? ",         T.[CloudId]\r\n" : string.Empty)}" +
                $"   FROM {triggerTable} T{NewLine}" +
                $"   {triggerInfo.PartitionKeyJoins}{NewLine}" +
                $"   JOIN deleted D ON T.AssetID = D.AssetID{NewLine}" +
                $"   WHERE ({NewLine}" +
                $"         ISNULL(T.ExtendedDisplayUniId, -1){NewLine}" +
                $"      <> ISNULL(D.ExtendedDisplayUniId, -1){NewLine}" +
                $"   ){NewLine}" +
                $") AS SOURCE{NewLine}" +
                $"ON ([TARGET].[RootEntityId] = [SOURCE].[RootEntityId]{NewLine}" +
                $"    AND [TARGET].[ChildCollectionId] = [SOURCE].[ChildCollectionId]{NewLine}" +
                $"    AND [TARGET].[RootId] = [SOURCE].[RootId]){NewLine}" +
                $"WHEN MATCHED THEN UPDATE SET{NewLine}" +
                $"    [TARGET].[LastUpdated] = GETUTCDATE(),{NewLine}" +
                $"    [TARGET].[FirstUpdated] = CASE{NewLine}" +
                $"        WHEN [TARGET].[FirstUpdated] IS NULL THEN GETUTCDATE(){NewLine}" +
                $"        ELSE [TARGET].[FirstUpdated]{NewLine}" +
                $"    END,{NewLine}" +
                $"    [TARGET].[SendNow] = CASE{NewLine}" +
                $"        WHEN [TARGET].[SendNow] = 1 THEN 1{NewLine}" +
                $"        ELSE @SendNow{NewLine}" +
                $"    END{(HasCloudId ? $",{NewLine}    [TARGET].[CloudId] = [SOURCE].[CloudId]" : string.Empty)}{NewLine}" +
                $"WHEN NOT MATCHED BY TARGET THEN INSERT ({NewLine}" +
                $"    [RootEntityId], [RootId], [ChildCollectionId],{NewLine}" +
                $"    [LastUpdated], [FirstUpdated], [SendNow]{(HasCloudId ? ", [CloudId]" : string.Empty)}{NewLine}" +
                $") VALUES ({NewLine}" +
                $"    [SOURCE].[RootEntityId], [SOURCE].[RootId], [SOURCE].[ChildCollectionId],{NewLine}" +
                $"    GETUTCDATE(), GETUTCDATE(), @SendNow{(HasCloudId ? ", [SOURCE].[CloudId]" : string.Empty)}{NewLine}" +
                $");{NewLine}";
                // Statements accumulate in the order of TriggersCreationInfo, so a table with
                // several entries produces one MERGE per entry.
                mainChangeTracking += sqlQuery;
        }

        return mainChangeTracking;
    }
}
