namespace Extensions.System
{
    public static class StringExtensions
    {
        /// <summary>
        /// The text encodings a byte array can be read back with.
        /// </summary>
        public enum EncodingTypes
        {
            ASCII,
            UTF8,
            UTF16
        }
    }
}
