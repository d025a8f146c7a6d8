namespace PrineMex.Utilities.Extensions
{
    /// <summary>
    /// Collection checks the SCCM save calls under PrineMex.Utilities.Extensions (the opposite of ELinq's
    /// IsNullOrEmpty).
    /// </summary>
    public static class CollectionExtensions
    {
        /// <summary>Whether the sequence is there and holds at least one item.</summary>
        public static bool NotNullOrEmpty<T>(this IEnumerable<T> source)
        {
            return source is not null && source.Any();
        }
    }
}
