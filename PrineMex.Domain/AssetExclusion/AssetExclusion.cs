namespace PrineMex.Domain.AssetExclusion
{
    /// <summary>
    /// What every kind of asset exclusion has: the cloud link's DefaultExclusionMessageHandler finds, adds and
    /// removes exclusions by these members.
    /// </summary>
    public abstract class AssetExclusion : ICloud
    {
        public int Id { get; set; }
        public string CloudId { get; set; }
    }
}
