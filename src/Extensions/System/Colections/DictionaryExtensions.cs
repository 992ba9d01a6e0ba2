/*
 * Small helpers that put a pair into a Dictionary either by overwriting an existing key or by
 * refusing it. Both check ContainsKey first, so Add never throws on a duplicate key.
 */
using System.Collections.Generic;

namespace Extensions.System.Colections
{
    public static class DictionaryExtensions
    {
        public static void AddOrUpdate<TKey, TValue>(this Dictionary<TKey, TValue> dict, TKey key, TValue value)
        {
            if (dict.ContainsKey(key))
            {
                dict[key] = value;
            }
            else
            {
                dict.Add(key, value);
            }
        }

        /// <summary>
        /// When the key already exists, the stored value is kept and false is returned.
        /// </summary>
        public static bool AddUnique<TKey, TValue>(this Dictionary<TKey, TValue> dict, TKey key, TValue value)
        {
            if (dict.ContainsKey(key))
            {
                return false;
            }

            dict.Add(key, value);
            return true;
        }
    }
}
