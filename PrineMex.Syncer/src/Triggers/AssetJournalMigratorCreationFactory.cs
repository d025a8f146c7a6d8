namespace PrineMex.Syncer.Triggers
{
  public static class AssetJournalMigratorCreationFactory
  {
    public static AssetJournalMigrator Create(string tableName)
    {
      // Returns null for tables with no creation info, so callers must handle a missing migrator.
      // CreationInfo holds a list a table (a table under several roots has an entry for each): the first is taken.
      if (!TriggerInfo.CreationInfo.TryGetValue(tableName, out var creationInfos) || !creationInfos.Any())
      {
        return null;
      }
      var creationInfo = creationInfos.First();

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
