using System.Linq;
using System.Text;

namespace PrineMex.Syncer.Triggers.CustomTriggers;

/// <summary>
/// Creates SQL triggers for onprem user change tracking.
/// </summary>
public class OnpremUsersTriggerCreator : TriggerCreator
{
    /// <summary>
    /// Creates the change tracking part of the SQL trigger.
    /// </summary>
    protected override string CreateChangeTrackingPart(string triggerTable, bool forDelete = false)
    {
        // remember there is only one trigger for onprem users
        var triggerInfo = TriggersCreationInfo.First();

        // Because the base SQL is not used here, this text must declare @SendNow itself before the
        // MERGE refers to it.
        var sqlChangeTrackingSb = new StringBuilder();
        sqlChangeTrackingSb.AppendLine("DECLARE @AppName NVARCHAR(128);");
        sqlChangeTrackingSb.AppendLine("DECLARE @SendNow BIT;");
        sqlChangeTrackingSb.AppendLine("SET @AppName = APP_NAME();");
        // @SendNow is 1 only when the application name is 'LsWebsite' or is longer and starts with
        // it. For example, 'LsWebsite2' gives 1 and any other name gives 0.
        sqlChangeTrackingSb.AppendLine("SET @SendNow = CASE WHEN @AppName = 'LsWebsite' THEN 1 WHEN LEN(@AppName) > 9 AND LEFT(@AppName, 9) = 'LsWebsite' THEN 1 ELSE 0 END;");
        sqlChangeTrackingSb.AppendLine("MERGE [tblChangeTracking] AS TARGET");
        sqlChangeTrackingSb.AppendLine($"USING (SELECT DISTINCT {(int)triggerInfo.RootEntity} AS RootEntityId, CONCAT(T.[userdomain], '\\', T.[username]) AS RootId, {(int)triggerInfo.ChildCollection} AS ChildCollectionId");
        sqlChangeTrackingSb.AppendLine($"{(HasCloudId ? ",T.[CloudId]" : string.Empty)}");
        sqlChangeTrackingSb.AppendLine($"       FROM {triggerTable} T {triggerInfo.PartitionKeyJoins} WHERE CONCAT(T.[userdomain], '\\', T.[username]) IS NOT NULL) AS SOURCE");
        sqlChangeTrackingSb.AppendLine("ON ([TARGET].[RootEntityId]=[SOURCE].[RootEntityId] AND [TARGET].[ChildCollectionId]=[SOURCE].[ChildCollectionId] AND [TARGET].[RootId]=[SOURCE].[RootId])");
        sqlChangeTrackingSb.AppendLine("WHEN MATCHED THEN UPDATE SET [TARGET].[LastUpdated]=GETUTCDATE(), [TARGET].[FirstUpdated]=CASE WHEN [TARGET].[FirstUpdated] IS NULL THEN GETUTCDATE() ELSE [TARGET].[FirstUpdated] END,");
        // Context is written into the SQL as a quoted literal, both on update here and on insert
        // below.
        sqlChangeTrackingSb.AppendLine($"[TARGET].[SendNow]=CASE WHEN [TARGET].[SendNow] = 1 THEN 1 ELSE @SendNow END, [TARGET].Context = '{triggerInfo.Context}'");
        sqlChangeTrackingSb.AppendLine($"{(HasCloudId ? ",[TARGET].[CloudId]=[SOURCE].[CloudId]" : string.Empty)}");
        sqlChangeTrackingSb.AppendLine("WHEN NOT MATCHED BY TARGET THEN INSERT ([RootEntityId],[RootId],[ChildCollectionId],[LastUpdated],[FirstUpdated],[SendNow],[Context]");
        sqlChangeTrackingSb.AppendLine($"{(HasCloudId ? ",[CloudId]" : string.Empty)})");
        sqlChangeTrackingSb.AppendLine($"VALUES ([SOURCE].[RootEntityId],[SOURCE].[RootId],[SOURCE].[ChildCollectionId],GETUTCDATE(),GETUTCDATE(), @SendNow, '{triggerInfo.Context}'");
        sqlChangeTrackingSb.AppendLine($"{(HasCloudId ? ",[SOURCE].[CloudId]" : string.Empty)});");
        // This branch applies only to delete triggers on the root collection. The MERGE above
        // still runs first in that case. The DELETE then removes rows for this root entity that
        // have no LastSent and, when HasCloudId is set, no CloudId, and whose RootId matches a
        // trigger-table row with a non-null Username.
        if (forDelete && triggerInfo.ChildCollection == ChildCollection.Root)
        {
            sqlChangeTrackingSb.AppendLine("DELETE ct FROM [tblChangeTracking] ct");
            sqlChangeTrackingSb.AppendLine($"WHERE ct.RootEntityId = {(int)triggerInfo.RootEntity} AND ct.LastSent IS NULL {(HasCloudId ? " AND ct.CloudId IS NULL " : string.Empty)} ");
            sqlChangeTrackingSb.AppendLine($"AND EXISTS(SELECT 1 FROM {triggerTable} T {triggerInfo.PartitionKeyJoins} WHERE  T.[Username] IS NOT NULL AND CONCAT(T.[userdomain], '\\', T.[username]) = ct.RootId);");
        }

        return sqlChangeTrackingSb.ToString();
    }
}
