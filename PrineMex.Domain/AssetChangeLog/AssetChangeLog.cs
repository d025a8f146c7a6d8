namespace PrineMex.Domain.AssetChangeLog
{
    /// <summary>
    /// One change of an asset field: which field, by whom and when.
    /// </summary>
    public class AssetChangeLog
    {
        public int Id { get; set; }
        public int AssetId { get; set; }
        public int FieldId { get; set; }
        public int ChangedBy { get; set; }
        public DateTime ChangedAt { get; set; }
    }
}
