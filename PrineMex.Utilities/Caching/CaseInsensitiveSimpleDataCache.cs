/*
 * Single-value cache with string keys compared ordinally ignoring case, so keys differing only in
 * letter case map to one entry.
 */
using System;

namespace PrineMex.Utilities.Caching
{
    public abstract class CaseInsensitiveSimpleDataCache<T> : SimpleDataCache<string, T> where T : ICachedData<string>
    {
        protected CaseInsensitiveSimpleDataCache() : base(StringComparer.OrdinalIgnoreCase)
        {

        }
    }
}
