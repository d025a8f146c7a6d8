namespace PrineMex.Utilities.Collections
{
    /// <summary>
    /// A priority queue of values by key.
    /// </summary>
    public interface IHeap<K, V>
    {
        int Size { get; }
        void Add(K key, V value);
        KeyValuePair<K, V>? Peek();
        V PeekValue();
        KeyValuePair<K, V>? Pop();
        V PopValue();
    }
}
