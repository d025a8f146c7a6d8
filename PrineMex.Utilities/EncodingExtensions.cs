using System.Text;

namespace PrineMex.Utilities
{
    public static class EncodingExtensions
    {
        /// <summary>
        /// The text as UTF-16 (little endian) bytes.
        /// </summary>
        public static byte[] ToBytesAsUnicode(this string value)
        {
            return Encoding.Unicode.GetBytes(value);
        }
    }
}
