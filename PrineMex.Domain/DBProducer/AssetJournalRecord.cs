using PrineMex.Domain.DBProducer.Enums;

namespace PrineMex.Domain.DBProducer
{
    /// <summary>
    /// One row of the asset journal: a tracked change of a table row (the web console writes
    /// these; the producer sends them on).
    /// </summary>
    public class AssetJournalRecord
    {
        public int Id { get; set; }
        public string EntityId { get; set; }
        public string EntityTable { get; set; }
        public string ChangedBy { get; set; }
        public DateTime CreatedOn { get; set; }
        public AssetJournalCrudAction Action { get; set; }
        public string Object { get; set; }
        public string Query { get; set; }
    }
}
