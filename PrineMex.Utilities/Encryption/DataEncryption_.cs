/*
 * Provides AES-256 encryption of strings and byte arrays under a key fixed at construction. The
 * string overloads convert through UTF-16 and Base64 and hand off to the byte overloads. Each byte
 * call builds a new encryptor or decryptor from the shared provider's key and IV. The IV comes
 * from the key and is not stored with the data, so equal inputs always give equal outputs and both
 * sides need only the key.
 */
using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace PrineMex.Utilities.Encryption
{
    public interface IDataEncryption
    {
        string Encrypt(string input);
        string Decrypt(string input);
        byte[] Encrypt(byte[] input);
        byte[] Decrypt(byte[] input);
    }


    public class DataEncryption : IDataEncryption, IDisposable
    {
        private readonly AesCryptoServiceProvider _cryptoServiceProvider;
        private static readonly Encoding Encoding = Encoding.Unicode;


        /// <summary>
        /// Uses the UTF-16 bytes of a fixed string as key material; these bytes go through the same
        /// length check as a supplied key.
        /// </summary>
        public DataEncryption()
            : this(Encoding.GetBytes("PLACEHOLDER_DATA_ENCRYPTION_KEY_VALUE"))
        {
        }


        public DataEncryption(byte[] key)
        {
            if (key.Length < 32)
            {
                throw new ArgumentException(@"Invalid key length", nameof(key));
            }

            // The key is the first 32 bytes and the IV is the first 16 bytes reversed, so bytes
            // 0..15 become 15..0; any bytes past 32 are ignored.
            _cryptoServiceProvider = new AesCryptoServiceProvider()
            {
                BlockSize = 128,
                KeySize = 256,
                Key = key.Take(32).ToArray(),
                IV = key.Take(16).Reverse().ToArray(),
                Padding = PaddingMode.PKCS7
            };
        }

        public string Encrypt(string input)
        {
            return Convert.ToBase64String(Encrypt(Encoding.GetBytes(input))); ;
        }

        public string Decrypt(string input)
        {
            return Encoding.GetString(Decrypt(Convert.FromBase64String(input)));
        }

        public byte[] Encrypt(byte[] input)
        {
            using (var encryptor = _cryptoServiceProvider.CreateEncryptor(_cryptoServiceProvider.Key, _cryptoServiceProvider.IV))
            using (var memoryStream = new MemoryStream())
            using (var cryptoStream = new CryptoStream(memoryStream, encryptor, CryptoStreamMode.Write))
            {
                cryptoStream.Write(input, 0, input.Length);
                cryptoStream.FlushFinalBlock();
                return memoryStream.ToArray();
            }
        }

        /// <summary>
        /// Also uses write mode: the ciphertext is pushed through the decryptor into the memory
        /// stream, and FlushFinalBlock checks and strips the PKCS7 padding.
        /// </summary>
        public byte[] Decrypt(byte[] input)
        {
            using (var decryptor = _cryptoServiceProvider.CreateDecryptor(_cryptoServiceProvider.Key, _cryptoServiceProvider.IV))
            using (var memoryStream = new MemoryStream())
            using (var cryptoStream = new CryptoStream(memoryStream, decryptor, CryptoStreamMode.Write))
            {
                cryptoStream.Write(input, 0, input.Length);
                cryptoStream.FlushFinalBlock();
                return memoryStream.ToArray();
            }
        }

        public void Dispose()
        {
            _cryptoServiceProvider?.Dispose();
        }
    }
}
