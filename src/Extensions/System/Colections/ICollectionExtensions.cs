/*
 * Checks whether a non-generic collection is empty and joins its items into one string. Each item
 * is written followed by the separator, and the last separator is then cut off; null items are
 * written as "null".
 */
using System.Collections;
using System.Text;

namespace Extensions.System.Colections
{
    public static class ICollectionExtensions
    {
        public static bool IsEmpty(this ICollection collection)
        {
            return (collection.Count <= 0);
        }

        public static string ItemListToString(this ICollection c, string separator)
        {
            if (c.Count == 0)
            {
                return string.Empty;
            }

            var sb = new StringBuilder();

            foreach (var item in c)
            {
                sb.Append((item != null) ? $"{item.ToString()}{separator}" : $"null{separator}");
            }

            // Drops the trailing separator: items 1 and 2 with ", " build "1, 2, " (length 6), and
            // ToString(0, 4) gives "1, 2".
            return sb.ToString(0, sb.Length - separator.Length);
        }

        public static string ItemListToString(this ICollection c, string separator, string prefix, string suffix)
        {
            if (c.Count == 0)
            {
                // Empty input still yields the wrapper, so "[" and "]" give "[]".
                return prefix + suffix;
            }

            var sb = new StringBuilder(prefix);

            foreach (var item in c)
            {
                sb.Append((item != null) ? $"{item.ToString()}{separator}" : $"null{separator}");
            }

            return sb.ToString(0, sb.Length - separator.Length) + suffix;
        }
    }
}
