/*
 * Builds lists holding one item repeated a given number of times, or an arithmetic run of ints or
 * floats that starts at start and stops before end.
 */
using System.Collections.Generic;


namespace Extensions.System.Colections
{
    public static class ListGenerator
    {
        public static List<T> Repeat<T> ( T item, int count )
        {
            // Capacity is preset to count, so a negative count makes the List constructor throw
            // rather than return an empty list.
            List<T> result = new List<T>(count);
            for (int i = 0; i < count; i++)
            {
                result.Add(item);
            }

            return result;
        }

        public static List<int> IntegerRange ( int start, int end, int step = 1 )
        {
            List<int> list = new List<int>();
            // End is exclusive, so IntegerRange(0, 5, 2) yields 0, 2, 4.
            for (int i = start; i < end; i += step)
            {
                list.Add(i);
            }

            return list;
        }

        public static List<float> FloatRange ( float start, float end, float step = 1f )
        {
            List<float> list = new List<float>();
            // Each value comes from adding step to the previous one.
            for (float i = start; i < end; i += step)
            {
                list.Add(i);
            }

            return list;
        }
    }
}
