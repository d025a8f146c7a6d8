using System.Security.Cryptography;
using System.Text;

namespace PrineMex.Utilities.Hashing
{
    /// <summary>
    /// SHA-1 of a text, as the service stores it for lookups (e.g. NtlogMessage.Hash).
    /// </summary>
    public static class Sha1Hasher
    {
        /// <summary>
        /// Hashes the ASCII bytes of the text (non-ASCII characters become '?') and returns 40 uppercase
        /// hex characters; "" when hashing throws (e.g. for null).
        /// </summary>
        public static string GetSHA1(string text)
        {
            try
            {
                return Convert.ToHexString(SHA1.HashData(Encoding.ASCII.GetBytes(text)));
            }
            catch
            {
                return "";
            }
        }
    }
}
