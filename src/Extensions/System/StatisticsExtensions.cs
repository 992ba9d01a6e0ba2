/*
 * Computes simple statistics over sequences: the extremes and mode for any comparable struct type,
 * and the mean, population standard deviation and sum for numeric element types. Each method walks
 * the sequence with foreach. StandardDeviation calls Mean and then walks the sequence a second
 * time, so its input must be enumerable more than once. Empty input is not rejected: the extremes
 * and mode return default(T), and the means return NaN from dividing zero by a zero count.
 */
using System;
using System.Collections.Generic;

namespace Extensions.System
{
    public static class StatisticsExtensions
    {
        public static T Maximum<T>(this IEnumerable<T> values) where T : struct, IComparable<T>, IEquatable<T>
        {
            T result = default(T);
            int n = 0;

            // The first element seeds the result through n, so a sequence of only negative values
            // still returns its true maximum instead of 0. An empty sequence leaves default(T).
            foreach (T value in values)
                if (n++ == 0)
                    result = value;
                else if (result.CompareTo(value) < 0)
                    result = value;

            return result;
        }

        public static T Minimum<T>(this IEnumerable<T> values) where T : struct, IComparable<T>, IEquatable<T>
        {
            T result = default(T);
            int n = 0;

            foreach (T value in values)
                if (n++ == 0)
                    result = value;
                else if (result.CompareTo(value) > 0)
                    result = value;

            return result;
        }

        public static T Mode<T>(this IEnumerable<T> values) where T : struct, IComparable<T>, IEquatable<T>
        {
            Dictionary<T, int> valueCounts = new Dictionary<T, int>();

            foreach (T value in values)
                if (valueCounts.ContainsKey(value))
                    valueCounts[value] += 1;
                else
                    valueCounts.Add(value, 1);

            T result = default(T);
            int maximumCount = 0;

            // Only a strictly higher count replaces the result, so on a tie the key the dictionary
            // enumerates first wins. For {2, 5, 5, 2}, 2 and 5 both have count 2, and either one
            // may come back.
            foreach (KeyValuePair<T, int> pair in valueCounts)
                if (pair.Value > maximumCount)
                {
                    result = pair.Key;
                    maximumCount = pair.Value;
                }

            return result;
        }

        public static float Mean(this IEnumerable<int> values)
        {
            int count = 0;
            // Summing into a long keeps the total of many large ints from overflowing.
            long sum = 0;

            foreach (int value in values)
            {
                count++;
                sum += value;
            }

            // The long sum is turned into float before dividing, so {1, 2} gives 1.5 and not 1.
            return (float)sum / count;
        }

        public static float Mean(this IEnumerable<float> values)
        {
            int count = 0;
            float sum = 0;

            foreach (float value in values)
            {
                count++;
                sum += value;
            }

            return sum / count;
        }

        public static float StandardDeviation(this IEnumerable<int> values)
        {
            float mean = values.Mean();

            int count = 0;
            float sumSquaredDifferences = 0f;
            foreach (int value in values)
            {
                count++;
                sumSquaredDifferences += (value - mean) * (value - mean);
            }

            // Dividing by count rather than count - 1 gives the population deviation. For {1, 3}
            // the mean is 2, the squared differences are 1 + 1 = 2, and 2 / 2 = 1, so the result
            // is 1.
            return (float)Math.Sqrt(sumSquaredDifferences / count);
        }

        public static float StandardDeviation(this IEnumerable<float> values)
        {
            float mean = values.Mean();

            int count = 0;
            float sumSquaredDifferences = 0f;
            foreach (float value in values)
            {
                count++;
                sumSquaredDifferences += (value - mean) * (value - mean);
            }

            return (float)Math.Sqrt(sumSquaredDifferences / count);
        }

        public static int Sum(this IEnumerable<int> valueList)
        {
            // The Sum overloads check for null explicitly. The methods above fail on a null
            // sequence only when foreach starts.
            if (valueList == null)
            {
                throw new ArgumentNullException(nameof(valueList));
            }

            int result = 0;
            foreach (int value in valueList)
            {
                // An int total past int.MaxValue wraps around unless the code runs in a checked
                // context.
                result += value;
            }

            return result;
        }

        public static long Sum(this IEnumerable<long> valueList)
        {
            if (valueList == null)
            {
                throw new ArgumentNullException(nameof(valueList));
            }

            long result = 0;
            foreach (long value in valueList)
            {
                result += value;
            }

            return result;
        }

        public static float Sum(this IEnumerable<float> valueList)
        {
            if (valueList == null)
            {
                throw new ArgumentNullException(nameof(valueList));
            }

            float result = 0f;
            foreach (float value in valueList)
            {
                result += value;
            }

            return result;
        }

        public static double Sum(this IEnumerable<double> valueList)
        {
            if (valueList == null)
            {
                throw new ArgumentNullException(nameof(valueList));
            }

            double result = 0d;
            foreach (double value in valueList)
            {
                result += value;
            }

            return result;
        }
    }
}
