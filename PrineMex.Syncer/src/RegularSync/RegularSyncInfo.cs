// The counts of a regular sync that BasePolicyContextManager keeps and 071's RegularSyncManager reads.
namespace PrineMex.Syncer.RegularSync;

/// <summary>
/// The counts of one entity sent by a regular sync.
/// </summary>
public class RegularSyncRecord
{
    public RegularSyncRecord(string entityName)
    {
        EntityName = entityName;
    }

    public string EntityName { get; }
    public int Inserted { get; set; }
    public int Updated { get; set; }
    public int Deleted { get; set; }
    public int Failed { get; set; }
}

/// <summary>
/// What a regular sync sent, summed by entity.
/// </summary>
public class RegularSyncInfo
{
    private readonly Dictionary<string, RegularSyncRecord> _entities = new(StringComparer.InvariantCultureIgnoreCase);

    public IEnumerable<RegularSyncRecord> EntitiesUpdated => _entities.Values;

    public int TotalEntitiesUpdated => _entities.Values.Sum(r => r.Inserted + r.Updated + r.Deleted);

    /// <summary>
    /// When the run read the changes (UTC).
    /// </summary>
    public DateTime SyncedAt { get; set; }

    /// <summary>
    /// The roots still waiting to be sent after the run.
    /// </summary>
    public int PendingChanges { get; set; }

    public void AddOrUpdate(IEnumerable<RegularSyncRecord> records)
    {
        foreach (var record in records)
        {
            if (!_entities.TryGetValue(record.EntityName, out var total))
                _entities[record.EntityName] = total = new RegularSyncRecord(record.EntityName);
            total.Inserted += record.Inserted;
            total.Updated += record.Updated;
            total.Deleted += record.Deleted;
            total.Failed += record.Failed;
        }
    }
}
