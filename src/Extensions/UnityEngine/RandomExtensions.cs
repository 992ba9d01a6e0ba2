using System;

namespace Extensions.UnityEngine
{
    public static class RandomExtensions
    {
        /// <summary>
        /// Returns a value in [min, max), so max itself is never returned.
        /// </summary>
        public static long NextLong(this global::System.Random random, long min, long max)
        {
            if (max < min)
            {
                throw new ArgumentOutOfRangeException("max", "max must be >= min!");
            }

            if (max == min)
            {
                return min;
            }

            // Working with ulong so that modulo works correctly with values > long.MaxValue
            ulong uRange = (ulong)(max - min);

            // Prevent a modulo bias.
            // In the worst case, the expected number of calls is 2 (though usually it's
            // much closer to 1) so this loop doesn't really hurt performance at all.
            ulong ulongRand;
            do
            {
                byte[] buf = new byte[8];
                random.NextBytes(buf);
                ulongRand = (ulong)BitConverter.ToInt64(buf, 0);
            } while (ulongRand > ulong.MaxValue - ((ulong.MaxValue % uRange) + 1) % uRange);

            // The cast can wrap to a negative number, and adding min wraps it back into [min,
            // max).
            return (long)(ulongRand % uRange) + min;
        }

        /// <summary>
        /// Generates a random long greater than or equal to 0 and less than Max.
        /// </summary>
        /// <param name="max">The top boundary for the random number.</param>
        /// <returns>A random long.</returns>
        public static long NextLong(this global::System.Random random, long max)
        {
            // max must be at least 0, or the range check throws.
            return NextLong(random, 0, max);
        }

        /// <summary>
        /// Generates a random long from long.MinValue to Long.MaxValue.
        /// </summary>
        /// <returns>A random long</returns>
        public static long NextLong(this global::System.Random random)
        {
            return NextLong(random, long.MinValue, long.MaxValue);
        }
    }
}
