/*
 * Cache entry holding a key and its related values; ToList copies the sequence, so later changes
 * to the source do not show here.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace PrineMex.Utilities.Caching
{
    public class CachedRelation<K, V> : ICachedData<K> where K : IComparable<K>
    {
        public K Id { get; }
        public IEnumerable<V> Relations { get; }

        public CachedRelation(K id, IEnumerable<V> relations)
        {
            Relations = relations.ToList();
            Id = id;
        }
    }
}
