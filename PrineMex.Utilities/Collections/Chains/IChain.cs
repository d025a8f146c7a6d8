namespace PrineMex.Utilities.Collections.Chains
{
    /// <summary>
    /// An ordered collection that is filled at either end.
    /// </summary>
    public interface IChain<T> : IEnumerable<T>
    {
        T GetFirst();
        void AddFirst(T obj);
        void AddLast(T obj);
    }
}
