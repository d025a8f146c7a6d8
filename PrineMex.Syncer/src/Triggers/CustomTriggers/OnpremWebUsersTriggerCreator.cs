/*
 * Builds the whole change-tracking SQL for on-prem web users without calling the base
 * implementation, using only the first trigger-creation entry. It follows the same pattern as the
 * on-prem user creator, but keys tracking rows by the plain Username. Rows with a NULL Username
 * are excluded from both the MERGE and the delete cleanup.
 */
using System.Linq;
using System.Text;

namespace PrineMex.Syncer.Triggers.CustomTriggers;

/// <summary>
/// Creates SQL triggers for onprem web user change tracking.
/// </summary>
public class OnpremWebUsersTriggerCreator : TriggerCreator
{
    /// <summary>
    /// Creates the change tracking part of the SQL trigger.
    /// </summary>
    protected override string CreateChangeTrackingPart(string triggerTable, bool forDelete = false)
    {
        // remember there is only one trigger for onprem users
        var triggerInfo = TriggersCreationInfo.First();

        // The SQL declares its own @SendNow here because no base SQL precedes it.
        var sqlChangeTrackingSb = new StringBuilder();
        sqlChangeTrackingSb.AppendLine("DECLARE @AppName NVARCHAR(128);");
        sqlChangeTrackingSb.AppendLine("DECLARE @SendNow BIT;");
        sqlChangeTrackingSb.AppendLine("SET @AppName = APP_NAME();");
        // @SendNow is 1 only for the application name 'LsWebsite' or a longer name that starts
        // with it, for example 'LsWebsite2'; any other name gives 0.
        sqlChangeTrackingSb.AppendLine("SET @SendNow = CASE WHEN @AppName = 'LsWebsite' THEN 1 WHEN LEN(@AppName) > 9 AND LEFT(@AppName, 9) = 'LsWebsite' THEN 1 ELSE 0 END;");
        sqlChangeTrackingSb.AppendLine("MERGE [tblChangeTracking] AS TARGET");
        // RootId is the Username exactly as stored, so 'u1' tracks as 'u1' with no domain prefix.
        sqlChangeTrackingSb.AppendLine($"USING (SELECT DISTINCT {(int)triggerInfo.RootEntity} AS RootEntityId, T.[Username] AS RootId, {(int)triggerInfo.ChildCollection} AS ChildCollectionId");
        sqlChangeTrackingSb.AppendLine($"{(HasCloudId ? ",T.[CloudId]" : string.Empty)}");
        sqlChangeTrackingSb.AppendLine($"       FROM {triggerTable} T {triggerInfo.PartitionKeyJoins} WHERE T.[Username] IS NOT NULL) AS SOURCE");
        sqlChangeTrackingSb.AppendLine("ON ([TARGET].[RootEntityId]=[SOURCE].[RootEntityId] AND [TARGET].[ChildCollectionId]=[SOURCE].[ChildCollectionId] AND [TARGET].[RootId]=[SOURCE].[RootId])");
        sqlChangeTrackingSb.AppendLine("WHEN MATCHED THEN UPDATE SET [TARGET].[LastUpdated]=GETUTCDATE(), [TARGET].[FirstUpdated]=CASE WHEN [TARGET].[FirstUpdated] IS NULL THEN GETUTCDATE() ELSE [TARGET].[FirstUpdated] END,");
        // A matched row keeps FirstUpdated once set and keeps SendNow at 1 once it is 1. Its
        // Context is overwritten with the entry's Context literal.
        sqlChangeTrackingSb.AppendLine($"[TARGET].[SendNow]=CASE WHEN [TARGET].[SendNow] = 1 THEN 1 ELSE @SendNow END, [TARGET].Context = '{triggerInfo.Context}'");
        sqlChangeTrackingSb.AppendLine($"{(HasCloudId ? ",[TARGET].[CloudId]=[SOURCE].[CloudId]" : string.Empty)}");
        sqlChangeTrackingSb.AppendLine("WHEN NOT MATCHED BY TARGET THEN INSERT ([RootEntityId],[RootId],[ChildCollectionId],[LastUpdated],[FirstUpdated],[SendNow],[Context]");
        sqlChangeTrackingSb.AppendLine($"{(HasCloudId ? ",[CloudId]" : string.Empty)})");
        sqlChangeTrackingSb.AppendLine($"VALUES ([SOURCE].[RootEntityId],[SOURCE].[RootId],[SOURCE].[ChildCollectionId],GETUTCDATE(),GETUTCDATE(), @SendNow, '{triggerInfo.Context}'");
        sqlChangeTrackingSb.AppendLine($"{(HasCloudId ? ",[SOURCE].[CloudId]" : string.Empty)});");
        // Only root-collection delete triggers reach this branch, and it runs after the MERGE.
        // Rows for this root entity that were never sent, and that have no CloudId when HasCloudId
        // is set, are deleted when their RootId equals a trigger-table Username.
        if (forDelete && triggerInfo.ChildCollection == ChildCollection.Root)
        {
            sqlChangeTrackingSb.AppendLine("DELETE ct FROM [tblChangeTracking] ct");
            sqlChangeTrackingSb.AppendLine($"WHERE ct.RootEntityId = {(int)triggerInfo.RootEntity} AND ct.LastSent IS NULL {(HasCloudId ? " AND ct.CloudId IS NULL " : string.Empty)} ");
            sqlChangeTrackingSb.AppendLine($"AND EXISTS(SELECT 1 FROM {triggerTable} T {triggerInfo.PartitionKeyJoins} WHERE  T.[Username] IS NOT NULL AND T.[Username] = ct.RootId);");
        }

        return sqlChangeTrackingSb.ToString();
    }
}
