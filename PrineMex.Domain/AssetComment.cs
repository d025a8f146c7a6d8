namespace PrineMex.Domain
{
    /// <summary>
    /// A comment added to an asset, with who added it.
    /// </summary>
    public class AssetComment
    {
        public int Id { get; set; }
        public int AssetId { get; set; }
        public string Comment { get; set; }
        public string AddedBy { get; set; }
    }
}
