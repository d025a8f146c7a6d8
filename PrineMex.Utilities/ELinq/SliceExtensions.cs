namespace PrineMex.Utilities.ELinq
{
    public static class SliceExtensions
    {
        /// <summary>
        /// The items in consecutive lists of at most sliceSize items, in order; an empty source
        /// gives no list.
        /// </summary>
        public static IEnumerable<List<T>> Slice<T>(this IEnumerable<T> source, int sliceSize)
        {
            var slice = new List<T>(sliceSize);
            foreach (var item in source)
            {
                slice.Add(item);
                if (slice.Count == sliceSize)
                {
                    yield return slice;
                    slice = new List<T>(sliceSize);
                }
            }
            if (slice.Count > 0)
                yield return slice;
        }
    }
}
