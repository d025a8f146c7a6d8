/*
 * Builds a SQL Server MERGE statement once, in the constructor. The statement upserts a
 * change-tracking row for the root that owns the record whose id is bound to @Id, and stamps
 * LastUpdated with the current UTC time.
 */
namespace PrineMex.Syncer.Triggers
{
  public class AssetJournalMigrator
  {
    private const string NewLine = "\r\n";
    public string MigrationScript { get; }

    public AssetJournalMigrator(
      string entityName,
      string onPremId,
      string partitionKey,
      string partitionKeyJoins,
      string partitionTableAlias,
      RootEntity rootEntity,
      ChildCollection childCollection = ChildCollection.None)
    {
      // Example: partitionKey AssetId with no alias gives T.[AssetId], and alias A gives
      // A.[AssetId]; a blank key makes the root id the literal null.
      var castKey = string.IsNullOrWhiteSpace(partitionKey)?"null":
        (string.IsNullOrWhiteSpace(partitionTableAlias)? "T." : $"{partitionTableAlias}.") + $"[{partitionKey}]";

      // Enum values are embedded as integers, and the ON clause matches rows by root entity, child
      // collection and root id.
      MigrationScript = 
        $"MERGE [tblChangeTracking] AS TARGET{NewLine}" + 
        $"USING (SELECT {(int) rootEntity} AS RootEntityId, CAST({castKey} AS nvarchar(256)) AS RootId, {(int) childCollection} AS ChildCollectionId{NewLine}" +
        $"       FROM {entityName} T {partitionKeyJoins} WHERE T.[{onPremId}] = @Id) AS SOURCE{NewLine}" +
        $"ON ([TARGET].[RootEntityId]=[SOURCE].[RootEntityId] AND [TARGET].[ChildCollectionId]=[SOURCE].[ChildCollectionId] AND [TARGET].[RootId]=[SOURCE].[RootId]){NewLine}" +
        $"WHEN MATCHED THEN UPDATE SET [TARGET].[LastUpdated]=GETUTCDATE(){NewLine}" +
        $"WHEN NOT MATCHED BY TARGET THEN INSERT ([RootEntityId],[RootId],[ChildCollectionId],[LastUpdated]){NewLine}" +
        $"VALUES ([SOURCE].[RootEntityId],[SOURCE].[RootId],[SOURCE].[ChildCollectionId],GETUTCDATE());{NewLine}";
    }
  }
}
