namespace PrineMex.Utilities.ELinq
{
    public static class EnumerableExtensions
    {
        /// <summary>
        /// True for null or a sequence without elements.
        /// </summary>
        public static bool IsNullOrEmpty<T>(this IEnumerable<T> source)
        {
            return source == null || !source.Any();
        }
    }
}
