/*
 * Encrypts and decrypts passwords with AES under a key fixed per instance. EncodePassword draws a
 * random 16-byte IV, encrypts with PKCS7 padding and returns Base64 of the IV followed by the
 * ciphertext. DecodePassword first checks the caller's key hash against the one given at
 * construction, then splits the IV off the front and decrypts the rest. The two static helpers
 * hold the stream handling shared by both directions.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;

namespace LS {
    internal class AesEncryption : PasswordEncryption {
        /// <summary>
        /// Raw AES key; its length must be one AES accepts (16, 24 or 32 bytes), or setting aes.Key
        /// throws.
        /// </summary>
        private readonly byte[] Key;
        /// <summary>
        /// Identifies the key this instance holds; DecodePassword refuses input tagged with any
        /// other hash.
        /// </summary>
        public readonly int KeyHash;

        public AesEncryption(byte[] key, int keyHash) {
            Key = key;
            KeyHash = keyHash;
        }

        private static byte[] Encrypt(string Text, byte[] IV, byte[] Key) {
            if (Text == null) {
                throw new ArgumentNullException("Text");
            }
            if (Key == null || Key.Length == 0) {
                throw new ArgumentNullException("Key");
            }
            if (IV == null || IV.Length == 0) {
                throw new ArgumentNullException("IV");
            }
            using (Aes aes = new AesCryptoServiceProvider()) {
                aes.Key = Key;
                aes.IV = IV;
                aes.Padding = PaddingMode.PKCS7;
                ICryptoTransform encryptor = aes.CreateEncryptor();
                using (MemoryStream memoryStream = new MemoryStream()) {
                    using (CryptoStream cryptoStream = new CryptoStream(memoryStream, encryptor, CryptoStreamMode.Write)) {
                        using (StreamWriter writer = new StreamWriter(cryptoStream)) {
                            writer.Write(Text);
                        }
                        // Read only after the writer is disposed, because that closes the
                        // CryptoStream, which writes the final padded block; reading earlier would
                        // miss it.
                        return memoryStream.ToArray();
                    }
                }
            }
        }

        private static string Decrypt(byte[] Encrypted, byte[] Key, byte[] IV) {
            if (Encrypted == null || Encrypted.Length == 0) {
                throw new ArgumentNullException("Encrypted");
            }
            if (Key == null || Key.Length == 0) {
                throw new ArgumentNullException("Key");
            }
            if (IV == null || IV.Length == 0) {
                throw new ArgumentNullException("IV");
            }
            using (Aes aes = new AesCryptoServiceProvider()) {
                aes.Key = Key;
                aes.IV = IV;
                aes.Padding = PaddingMode.PKCS7;
                ICryptoTransform decryptor = aes.CreateDecryptor();
                using (MemoryStream memoryStream = new MemoryStream(Encrypted)) {
                    using (CryptoStream cryptoStream = new CryptoStream(memoryStream, decryptor, CryptoStreamMode.Read)) {
                        using (StreamReader reader = new StreamReader(cryptoStream)) {
                            return reader.ReadToEnd();
                        }
                    }
                }
            }
        }

        public string EncodePassword(string password) {
            // 16 bytes matches the AES block size, which the IV length must equal.
            byte[] iv = new byte[16];
            using (RNGCryptoServiceProvider rng = new RNGCryptoServiceProvider()) {
                rng.GetBytes(iv);
            }
            byte[] encrypted = Encrypt(password, iv, Key);
            List<byte> result = new List<byte>();
            result.AddRange(iv);
            result.AddRange(encrypted);
            // The layout is IV then ciphertext; for example, a 5-character ASCII password gives 16
            // + 16 = 32 bytes, or 44 Base64 characters.
            return Convert.ToBase64String(result.ToArray());
        }

        public string DecodePassword(string encoded, int? keyHash) {
            if (string.IsNullOrEmpty(encoded)) {
                // Empty input decodes to an empty string before the key hash is checked.
                return "";
            }
            if (KeyHash != keyHash) {
                throw new Exception("Invalid key hash: " + keyHash);
            }
            byte[] data = Convert.FromBase64String(encoded);
            byte[] iv = new byte[16];
            // Only data shorter than the IV is rejected here; exactly 16 bytes leaves an empty
            // ciphertext, which Decrypt rejects with ArgumentNullException.
            if (data.Length < iv.Length) {
                throw new ArgumentException("Encoded password too short");
            }
            Array.Copy(data, iv, iv.Length);
            byte[] encrypted = new byte[data.Length - iv.Length];
            Array.Copy(data, iv.Length, encrypted, 0, encrypted.Length);
            return Decrypt(encrypted, Key, iv);
        }
    }
}
