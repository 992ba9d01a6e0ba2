/*
 * Enumerates the members of an enum type. The generic constraint also admits other structs such as
 * int, so Values and ValueCount check at runtime that T really is an enum. ForEach calls Values
 * and runs the action on each value in the order Enum.GetValues returns them.
 */
using System;
using System.Collections.Generic;

namespace Extensions.System
{
    public static class EnumUtil
    {
        public static void ForEach<T>(Action<T> action) where T : struct, IComparable, IFormattable, IConvertible
        {
            foreach (var value in Values<T>())
            {
                action.Invoke(value);
            }
        }


        public static int ValueCount<T>() where T : struct, IComparable, IFormattable, IConvertible
        {
            if (typeof(T).BaseType != typeof(Enum))
            {
                throw new ArgumentException("T must be of type System.Enum");
            }

            // Counts names, so two names sharing one value count as two.
            return Enum.GetNames(typeof(T)).Length;
        }

        public static IEnumerable<T> Values<T>() where T : struct, IComparable, IFormattable, IConvertible
        {
            Type enumType = typeof(T);
            if (enumType.BaseType != typeof(Enum))
            {
                throw new ArgumentException("T must be of type System.Enum");
            }

            Array enumValArray = Enum.GetValues(enumType);
            var values = new List<T>(enumValArray.Length);

            // Unboxing to T works whatever the underlying type (byte, short, long, ...) is.
            foreach (T value in enumValArray)
            {
                // Each value goes through ToString and is parsed back to T before it is stored.
                values.Add((T)Enum.Parse(enumType, value.ToString()));
            }

            return values;
        }
    }
}
