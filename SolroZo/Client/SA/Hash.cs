/*
 * Static SHA-1 helpers that fingerprint strings and files and check data against an expected hash.
 * Two output formats coexist. GetSHA1 yields 40 uppercase hex digits with no separators, while
 * GenerateHash and VerifyHash use BitConverter's dash-separated form, so only values from the
 * latter two compare equal. Every method swallows its errors and returns an empty string or false
 * instead of throwing.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using Ralvorix.Echo.Client.Tools;

namespace Ralvorix.Echo.Client.SA
{
    public static class Hash
    {

        /// <summary>
        /// Generates the sh a1.
        /// </summary>
        /// <returns>The sh a1.</returns>
        /// <param name="text">Text.</param>
        public static string GetSHA1(string text)
        {
            var hexHash = "";
            using (var crypt = new SHA1CryptoServiceProvider())
            {
                try
                {
                    // ASCII encoding turns every non-ASCII character into '?', so strings
                    // differing only in such characters hash the same. A null text throws here,
                    // and the empty catch then returns an empty string.
                    var bytesHash = Encoding.ASCII.GetBytes(text);
                    bytesHash = crypt.ComputeHash(bytesHash);

                    foreach (var theByte in bytesHash)
                    {
                        // X2 writes each byte as two uppercase hex digits, so 20 hash bytes become
                        // 40 characters.
                        hexHash += theByte.ToString("X2");
                    }
                }
                catch { }
            }
            return hexHash;
        }
        /// <summary>
        /// Generates the hash of a file.
        /// </summary>
        /// <param name="filePath">File path.</param>
        public static string GenerateHash(string filePath)
        {
            var hash = "";
            using (var crypt = new SHA1CryptoServiceProvider())
            {
                try
                {
                    var bytesHash = File.ReadAllBytes(filePath);
                    // BitConverter.ToString yields uppercase pairs joined by dashes, so 20 bytes
                    // become 59 characters such as "AB-CD-...". An unreadable file is logged and
                    // leaves the result empty.
                    hash = BitConverter.ToString(crypt.ComputeHash(bytesHash));
                }
                catch (Exception ex)
                {
                    Log.Error(ex);
                }
            }
            return hash;

        }

        /// <summary>
        /// Verifys the hash.
        /// </summary>
        /// <returns><c>true</c>, if hash was obtained, <c>false</c> otherwise.</returns>
        /// <param name="dataStream">Data stream.</param>
        /// <param name="hash">A Hash.</param>
        public static bool VerifyHash(MemoryStream dataStream, string hash)
        {
            if (string.IsNullOrEmpty(hash) || dataStream == null)
                return false;
            using (var crypt = new SHA1CryptoServiceProvider())
            {
                try
                {

                    // ComputeHash reads from the stream's current position to its end, so the
                    // caller must rewind the stream first; afterwards the position is at the end.
                    var bytesHash = BitConverter.ToString(crypt.ComputeHash(dataStream));
                    // string.Equals is ordinal and case-sensitive, so the expected hash must be in
                    // the same uppercase dashed form that GenerateHash produces.
                    return bytesHash.Equals(hash);
                }
                catch (Exception)
                {
                    return false;

                }



            }

        }

    }
}
