using System.Text;

namespace PrineMex.Utilities.Strings
{
    public static partial class StringExtensions
    {
        /// <summary>
        /// Base64 of the text's bytes in the given encoding.
        /// </summary>
        public static string EncodeBase64String(this string text, Encoding encoding)
        {
            return Convert.ToBase64String(encoding.GetBytes(text));
        }
    }
}
