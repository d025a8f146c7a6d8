namespace PrineMex.Utilities.Filters
{
    /// <summary>
    /// Matches what the wrapped filter does not match.
    /// </summary>
    public class InvertedFilter<T> : IFilter<T>
    {
        private readonly IFilter<T> _filter;

        public InvertedFilter(IFilter<T> filter)
        {
            _filter = filter;
        }

        public bool IsMatch(T value)
        {
            return !_filter.IsMatch(value);
        }
    }
}
