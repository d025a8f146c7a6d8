using System.Collections;

namespace PrineMex.Utilities.Collections.Chains
{
    /// <summary>
    /// Keeps the order of adding and holds each value once; adding a value already held changes nothing.
    /// </summary>
    public class OrderedSetChain<T> : IChain<T>
    {
        private readonly LinkedList<T> _items = new LinkedList<T>();
        private readonly HashSet<T> _seen = new HashSet<T>();

        public T GetFirst()
        {
            return _items.Count == 0 ? default(T) : _items.First.Value;
        }

        public void AddFirst(T obj)
        {
            if (_seen.Add(obj))
                _items.AddFirst(obj);
        }

        public void AddLast(T obj)
        {
            if (_seen.Add(obj))
                _items.AddLast(obj);
        }

        public IEnumerator<T> GetEnumerator()
        {
            return _items.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
