namespace Extensions.NumericDataStructures
{
    /// <summary>
    /// Simple integer wrapper with current value and a maximum value.
    /// </summary>
    public class CurrentMaxInteger
    {
        /// <summary>
        /// Nothing clamps current, so it may lie outside min..max.
        /// </summary>
        public int current;
        public int min;
        public int max;

        /// <summary>
        /// Construct CurrentMaxInteger and base min on zero.
        /// </summary>
        /// <param name="current"></param>
        /// <param name="max"></param>
        public CurrentMaxInteger(int current, int max)
        {
            this.current = current;
            // This constructor always sets min to 0. The fields stay public and can be changed
            // afterwards.
            this.min = 0;
            this.max = max;
        }
    }
}
