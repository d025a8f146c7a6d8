namespace PrineMex.Syncer.Triggers
{
  public static class AssetJournalMigratorCreationFactory
  {
    public static AssetJournalMigrator Create(string tableName)
    {
      // Returns null for tables with no creation info, so callers must handle a missing migrator.
      if (!TriggerInfo.CreationInfo.TryGetValue(tableName, out var creationInfo))
      {
        return null;
      }

      return new AssetJournalMigrator(
        creationInfo.EntityName,
        creationInfo.OnPremId, 
        creationInfo.PartitionKey, 
        creationInfo.PartitionKeyJoins, 
        creationInfo.PartitionTableAlias, 
        creationInfo.RootEntity, 
        creationInfo.ChildCollection);
    }
  }
}
