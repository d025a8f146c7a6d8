using System;
using System.Collections.Generic;
using System.Data;
using PrineMex.Utilities.Exceptions;
using PrineMex.Utilities.Logging;

namespace PrineMex.Utilities.Caching
{
    /// <summary>
    /// A cache used to store one to many relations, for instance 'network adapters of an asset'
    /// </summary>
    /// <typeparam name="K"></typeparam>
    /// <typeparam name="V"></typeparam>
    public abstract class RelationsCache<K, V> : AbstractDataCache<K, CachedRelation<K, V>> where K: IComparable<K>
    {
        protected RelationsCache(IEqualityComparer<K> comparer) : base(comparer)
        {

        }

        protected RelationsCache() : base()
        {
            
        }

        /// <summary>
        /// Builds the new relations outside the write lock, then swaps them in, so readers are only
        /// blocked for the swap.
        /// </summary>
        public override void Update(IDbConnection conn)
        {
            var relations = new Dictionary<K, List<V>>();

            // Note: prevent a database timeout during the cache update (no patience while holding a lock)
            using (var data = LoadData(conn))
            {
                Locker.EnterReadLock();
                try
                {
                    // Uses the cache's own comparer so grouping matches lookup, for example
                    // case-insensitive keys.
                    relations = new Dictionary<K, List<V>>(Cache.Comparer);
                }
                finally
                {
                    Locker.ExitReadLock();
                }

                foreach (DataRow row in data.Rows)
                {

                    // first pick the relation, keys for first 
                    K id1 = Utils.FixDbNull<K>(row[0]);

                    V val = Utils.FixDbNull<V>(row[1]);

                    if (!relations.ContainsKey(id1))
                        relations[id1] = new List<V>();

                    relations[id1].Add(val);
                }
            }

            Locker.EnterWriteLock();
            try
            {
                // Replaces everything: keys that are no longer in the data disappear from the
                // cache.
                Cache.Clear();

                foreach (var relation in relations)
                    Cache.Add(relation.Key, new CachedRelation<K, V>(relation.Key, relation.Value));
            }
            finally
            {
                Locker.ExitWriteLock();
            }
        }

        protected abstract DataTable LoadData(IDbConnection conn);
    }
}
