/*
 * Encrypts and decrypts strings and byte arrays with AES-256 in the provider's default cipher
 * mode. The key and IV both come from one fixed string, so only data encrypted with that same
 * string can be decrypted. Strings pass as UTF-16 bytes on the plain side and as Base64 text on
 * the encrypted side.
 */
using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace LS.Encryption
{
    public class DataEncryption
    {
        private readonly AesCryptoServiceProvider _cryptoServiceProvider;

        public DataEncryption()
        {
            // The key is the first 32 and the IV the first 16 bytes, reversed, of the string's
            // UTF-16 bytes at two bytes per character, so the string needs at least 16 characters.
            var bytes = Encoding.GetBytes(@"REPLACE_WITH_ENCRYPTION_KEY_PLACEHOLDER");
            _cryptoServiceProvider = new AesCryptoServiceProvider
            {
                BlockSize = 128,
                KeySize = 256,
                Key = bytes.Take(32).ToArray(),
                IV = bytes.Take(16).Reverse().ToArray(),
                Padding = PaddingMode.PKCS7
            };
        }

        /// <summary>
        /// A static field is initialised before the first instance is built, so the constructor can
        /// use it even though it is declared later.
        /// </summary>
        private static readonly Encoding Encoding = Encoding.Unicode;

        public string Encrypt(string input)
        {
            return Convert.ToBase64String(Encrypt(Encoding.GetBytes(input)));
        }

        public string Decrypt(string input)
        {
            return Encoding.GetString(Decrypt(Convert.FromBase64String(input)));
        }

        public byte[] Encrypt(byte[] input)
        {
            using (var encryptor = _cryptoServiceProvider.CreateEncryptor(_cryptoServiceProvider.Key, _cryptoServiceProvider.IV))
            {
                using (var memoryStream = new MemoryStream())
                {
                    using (var stream = new CryptoStream(memoryStream, encryptor, CryptoStreamMode.Write))
                    {
                        stream.Write(input, 0, input.Length);
                        // Writes the final padded block; without it the last block would be
                        // missing from the stream.
                        stream.FlushFinalBlock();

                        return memoryStream.ToArray();
                    }
                }
            }
        }

        /// <summary>
        /// Decryption also writes through the stream; bad padding, a wrong key or truncated input
        /// throw a CryptographicException at FlushFinalBlock.
        /// </summary>
        public byte[] Decrypt(byte[] input)
        {
            using (var decryptor = _cryptoServiceProvider.CreateDecryptor(_cryptoServiceProvider.Key, _cryptoServiceProvider.IV))
            {
                using (var memoryStream = new MemoryStream())
                {
                    using (var stream = new CryptoStream(memoryStream, decryptor, CryptoStreamMode.Write))
                    {
                        stream.Write(input, 0, input.Length);
                        stream.FlushFinalBlock();

                        return memoryStream.ToArray();
                    }
                }
            }
        }

        public void Dispose()
        {
            _cryptoServiceProvider?.Dispose();
        }
    }
}
