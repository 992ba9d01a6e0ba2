/*
 * Decodes a byte array into a string. Without an encoding argument it uses Encoding.Unicode, which
 * is UTF-16 little-endian, the same as the UTF16 case. An enum value other than ASCII, UTF8 or
 * UTF16 throws InvalidOperationException, and the ASCII case turns bytes above 127 into '?'.
 */
using System;
using System.Runtime.CompilerServices;
using System.Text;

namespace Extensions.System
{
    public static class SpecificArrayExtensions
    {
        public static string ConvertToString(this byte[] array)
        {
            return Encoding.Unicode.GetString(array);
        }
        public static string ConvertToString(this byte[] array, StringExtensions.EncodingTypes encoding)
        {
            switch (encoding)
            {
                case StringExtensions.EncodingTypes.ASCII:
                    return Encoding.ASCII.GetString(array);

                case StringExtensions.EncodingTypes.UTF8:
                    return Encoding.UTF8.GetString(array);

                case StringExtensions.EncodingTypes.UTF16:
                    return Encoding.Unicode.GetString(array);

                default:
                    throw new InvalidOperationException("The encoding type is not valid.");
            }
        }
    }
}
