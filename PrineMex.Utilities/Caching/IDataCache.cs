using System.Data;

namespace PrineMex.Utilities.Caching
{
    public interface IDataCache<K, T> where T : ICachedData<K>
    {
        bool Update(IDbConnection conn, DateTime? lastUpdate);
        void Update(IDbConnection conn);
        T GetData(K id);
        IEnumerable<T> GetData();
    }
}
