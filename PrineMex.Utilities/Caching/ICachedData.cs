namespace PrineMex.Utilities.Caching
{
    /// <summary>
    /// A row held by a data cache, keyed by its ID.
    /// </summary>
    public interface ICachedData<K>
    {
        K Id { get; }
    }
}
