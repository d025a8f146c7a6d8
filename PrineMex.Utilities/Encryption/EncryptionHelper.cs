using System.Security.Cryptography;

namespace PrineMex.Utilities.Encryption
{
    /// <summary>Hashes of downloaded files, compared with the hash their publisher gives.</summary>
    public static class EncryptionHelper
    {
        /// <summary>The SHA-512 of the data as hexadecimal text.</summary>
        public static string ComputeSha512Hash(byte[] data) => Convert.ToHexString(SHA512.HashData(data));
    }
}
