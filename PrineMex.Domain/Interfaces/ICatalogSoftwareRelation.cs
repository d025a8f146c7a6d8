namespace PrineMex.Domain.Interfaces
{
    /// <summary>
    /// An inventoried software row that gets linked to the software catalog.
    /// </summary>
    public interface ICatalogSoftwareRelation
    {
        int Id { get; }
        int AssetId { get; }
        long? CatalogSoftwareId { get; }
        DateTime? LastNormalizationAttempt { get; }
    }
}
