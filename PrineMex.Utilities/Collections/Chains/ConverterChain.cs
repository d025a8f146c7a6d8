using System.Collections;
using PrineMex.Utilities.Converters;

namespace PrineMex.Utilities.Collections.Chains
{
    /// <summary>
    /// Converts each value before it goes on to the inner chain.
    /// </summary>
    public class ConverterChain<T> : IChain<T>
    {
        private readonly IConverter<T> _converter;
        private readonly IChain<T> _inner;

        public ConverterChain(IConverter<T> converter, IChain<T> inner)
        {
            _converter = converter;
            _inner = inner;
        }

        public T GetFirst()
        {
            return _inner.GetFirst();
        }

        public void AddFirst(T obj)
        {
            _inner.AddFirst(_converter.Convert(obj));
        }

        public void AddLast(T obj)
        {
            _inner.AddLast(_converter.Convert(obj));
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
