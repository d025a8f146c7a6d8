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

        /// <summary>
        /// The first element of each key, in order (called as a plain static method, beside LINQ's own).
        /// </summary>
        public static IEnumerable<TSource> DistinctBy<TSource, TKey>(IEnumerable<TSource> source, Func<TSource, TKey> keySelector)
        {
            return Enumerable.DistinctBy(source, keySelector);
        }

        /// <summary>
        /// Runs the action on each element, in order.
        /// </summary>
        public static void ForEach<T>(this IEnumerable<T> source, Action<T> action)
        {
            foreach (var item in source)
                action(item);
        }
    }
}
