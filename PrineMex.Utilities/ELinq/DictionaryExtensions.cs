/*
 * Merges one dictionary's entries into another in place and returns the target so calls can chain;
 * either argument being null throws.
 */
using System;
using System.Collections.Generic;

namespace PrineMex.Utilities.ELinq
{
    public static class DictionaryExtensions
    {
        public static Dictionary<TKey, TValue> AddRange<TKey, TValue>(
                this Dictionary<TKey, TValue> toDictionary,
                Dictionary<TKey, TValue> fromDictionary,
                bool overwriteOriginals = true)
        {
            if (toDictionary == null)
            {
                throw new ArgumentNullException(nameof(toDictionary));
            }

            if (fromDictionary == null)
            {
                throw new ArgumentNullException(nameof(fromDictionary));
            }

            foreach (var pair in fromDictionary)
            {
                // With overwriteOriginals false, keys already in the target keep their value;
                // otherwise the indexer replaces them, so a duplicate key never throws the way Add
                // would.
                if(!overwriteOriginals && toDictionary.ContainsKey(pair.Key))
                {
                    continue;
                }
                toDictionary[pair.Key] = pair.Value;
            }

            return toDictionary;
        }
    }
}
