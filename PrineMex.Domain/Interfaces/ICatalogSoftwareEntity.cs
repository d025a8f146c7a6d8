namespace PrineMex.Domain.Interfaces
{
    /// <summary>
    /// A catalog software entry as the catalog fetcher keeps it: its catalog id and the raw hash the
    /// service knows it by.
    /// </summary>
    public interface ICatalogSoftwareEntity
    {
        long Id { get; set; }
        string RawHash { get; set; }
    }
}
