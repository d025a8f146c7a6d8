/*
 * Relations cache with string keys compared ordinally ignoring case, so "ABC" and "abc" share one
 * entry.
 */
using System;


namespace PrineMex.Utilities.Caching
{
    public abstract class CaseInsensitiveRelationsCache<T> : RelationsCache<string, T>
    {
        protected CaseInsensitiveRelationsCache() : base(StringComparer.OrdinalIgnoreCase)
        {

        }
    }
}
