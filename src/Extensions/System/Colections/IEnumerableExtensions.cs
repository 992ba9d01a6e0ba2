/*
 * Copies any sequence into a new List, returned either as an IList or as an array, so later
 * changes to the source don't show in the result.
 */
using System.Collections.Generic;

namespace Extensions.System.Colections
{
    public static class IEnumerableExtensions
    {
        public static T[] ToArray<T>(this IEnumerable<T> enumerableSet)
        {
            return new List<T>(enumerableSet).ToArray();
        }

        public static IList<T> ToList<T>(this IEnumerable<T> enumerableSet)
        {
            return new List<T>(enumerableSet);
        }
    }
}
