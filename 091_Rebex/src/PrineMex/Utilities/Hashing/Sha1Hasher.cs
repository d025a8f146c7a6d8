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
                var hash = SHA1.HashData(Encoding.ASCII.GetBytes(text));
                var hex = new StringBuilder(hash.Length * 2);
                foreach (var b in hash)
                {
                    hex.Append(b.ToString("X2"));
                }
                return hex.ToString();
            }
            catch
            {
                return "";
            }
        }
    }
}
