using System.Collections;
using PrineMex.Utilities.Filters;

namespace PrineMex.Utilities.Collections.Chains
{
    /// <summary>
    /// Passes values on to the inner chain, leaving out those the filter matches (and nulls).
    /// </summary>
    public class FilteredChain<T> : IChain<T>
    {
        private readonly IFilter<T> _filter;
        private readonly IChain<T> _inner;

        public FilteredChain(IFilter<T> filter, IChain<T> inner)
        {
            _filter = filter;
            _inner = inner;
        }

        public T GetFirst()
        {
            return _inner.GetFirst();
        }

        public void AddFirst(T obj)
        {
            if (obj != null && !_filter.IsMatch(obj))
                _inner.AddFirst(obj);
        }

        public void AddLast(T obj)
        {
            if (obj != null && !_filter.IsMatch(obj))
                _inner.AddLast(obj);
        }

        public IEnumerator<T> GetEnumerator()
        {
            return _inner.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
