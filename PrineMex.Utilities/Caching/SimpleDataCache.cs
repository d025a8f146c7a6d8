/*
 * Cache that maps each key to one object built from one database row. Update loads a DataTable,
 * then under the write lock clears the dictionary and passes every row through CreateData,
 * OnUpdate and IsValid before storing it by Id. Rows that throw are logged and skipped, and a
 * later row with the same Id overwrites an earlier one.
 */
using System;
using System.Collections.Generic;
using System.Data;
using PrineMex.Utilities.Exceptions;
using PrineMex.Utilities.Logging;

namespace PrineMex.Utilities.Caching
{
    /// <summary>
    /// A Basic cache mapping only a single element on every key
    /// </summary>
    /// <typeparam name="K"></typeparam>
    /// <typeparam name="T"></typeparam>
    public abstract class SimpleDataCache<K, T> : AbstractDataCache<K, T> where T : ICachedData<K> where K : IComparable<K>
    {
        protected SimpleDataCache() : base()
        {

        }

        protected SimpleDataCache(IEqualityComparer<K> comparer) : base(comparer)
        {

        }

        public override void Update(IDbConnection conn)
        {
            // The query runs before the write lock is taken, so readers are not blocked while the
            // database responds.
            using (var data = LoadData(conn))
            {
                Locker.EnterWriteLock();

                try
                {
                    // Clearing happens inside the write lock, so readers see either the old set or
                    // the complete new one, never a half-filled dictionary.
                    Cache.Clear();
                    foreach (DataRow row in data.Rows)
                    {
                        try
                        {
                            var tmp = OnUpdate(CreateData(row));
                            if (IsValid(tmp))
                                Cache[tmp.Id] = tmp;
                        }
                        catch (Exception ex)
                        {
                            // One bad row does not abort the refresh; it is only logged, and the
                            // remaining rows are still processed.
                            Logging.Logging.DBG(ex, "Could not parse config from database");
                        }
                    }
                }
                finally
                {
                    Locker.ExitWriteLock();
                }
            }
        }

        protected abstract DataTable LoadData(IDbConnection conn);

        protected abstract T CreateData(DataRow data);

        /// <summary>
        /// Override to finish a parsed row (e.g. decrypt secrets) before it is checked and cached.
        /// </summary>
        protected virtual T OnUpdate(T data)
        {
            return data;
        }

        /// <summary>
        /// By default every row is accepted; override this to drop entries before they are cached.
        /// </summary>
        protected virtual bool IsValid(T data)
        {
            return true;
        }
    }
}
