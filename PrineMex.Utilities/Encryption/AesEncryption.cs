/*
 * Encrypts passwords with AES under a key given at construction and stores each one as Base64
 * text: a fresh random 16-byte IV followed by the ciphertext. EncodePassword draws the IV, calls
 * Encrypt and joins the two parts. DecodePassword checks the caller's key hash against the stored
 * one, splits the IV back off and calls Decrypt. Both helpers build a new provider per call, so an
 * instance holds only the key and the hash.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace PrineMex.Utilities.Encryption
{
    public class AesEncryption : IPasswordEncoder
    {
        private readonly byte[] _key;
        /// <summary>
        /// Compared with the hash passed to DecodePassword; decoding goes ahead only on an exact
        /// match.
        /// </summary>
        private readonly int _keyHash;

        public AesEncryption(byte[] key, int keyHash)
        {
            _key = key;
            _keyHash = keyHash;
        }

        private static byte[] Encrypt(string Text, byte[] IV, byte[] Key)
        {
            if (Text == null)
            {
                throw new ArgumentNullException("Text");
            }

            if (Key == null || Key.Length == 0)
            {
                throw new ArgumentNullException("Key");
            }

            if (IV == null || IV.Length == 0)
            {
                throw new ArgumentNullException("IV");
            }

            byte[] Encrypted;

            using (var Aes = new AesCryptoServiceProvider())
            {
                Aes.Key = Key;
                Aes.IV = IV;
                Aes.Padding = PaddingMode.PKCS7;
                using (var Encryptor = Aes.CreateEncryptor())
                {
                    using (var MemoryStream = new System.IO.MemoryStream())
                    {
                        using (var CryptoStream = new CryptoStream(MemoryStream, Encryptor, CryptoStreamMode.Write))
                        {
                            // The writer must be disposed before ToArray is read, because closing
                            // it closes the CryptoStream, which writes the final PKCS7-padded
                            // block; the text is written in the writer's default UTF-8 encoding.
                            using (var StreamWriter = new System.IO.StreamWriter(CryptoStream))
                            {
                                StreamWriter.Write(Text);
                            }
                            // MemoryStream.ToArray still works after the chain above has closed
                            // the stream.
                            Encrypted = MemoryStream.ToArray();
                        }
                    }
                }
            }

            return Encrypted;
        }

        private static string Decrypt(byte[] Encrypted, byte[] Key, byte[] IV)
        {
            if (Encrypted == null || Encrypted.Length == 0)
            {
                throw new ArgumentNullException("Encrypted");
            }

            if (Key == null || Key.Length == 0)
            {
                throw new ArgumentNullException("Key");
            }

            if (IV == null || IV.Length == 0)
            {
                throw new ArgumentNullException("IV");
            }

            string Text;

            using (var Aes = new AesCryptoServiceProvider())
            {
                Aes.Key = Key;
                Aes.IV = IV;
                Aes.Padding = PaddingMode.PKCS7;

                using (var Decryptor = Aes.CreateDecryptor())
                {
                    using (System.IO.MemoryStream MemoryStream = new System.IO.MemoryStream(Encrypted))
                    {
                        using (CryptoStream CryptoStream = new CryptoStream(MemoryStream, Decryptor, CryptoStreamMode.Read))
                        {
                            using (System.IO.StreamReader StreamReader = new System.IO.StreamReader(CryptoStream))
                            {
                                // StreamReader decodes as UTF-8 by default, matching the writer in
                                // Encrypt; a wrong key or IV typically shows up here as a padding
                                // CryptographicException.
                                Text = StreamReader.ReadToEnd();
                            }
                        }
                    }
                }
            }

            return Text;
        }

        public string EncodePassword(string password)
        {
            // 16 bytes matches the AES block size; a new IV on every call means the same password
            // encodes differently each time.
            byte[] IV = new byte[16];

            using (var rngCsp = new RNGCryptoServiceProvider())
            {
                // Fill the array with a random value.
                rngCsp.GetBytes(IV);
            }

            byte[] Encrypted = Encrypt(password, IV, _key);
            var sum = new List<byte>();
            sum.AddRange(IV);
            sum.AddRange(Encrypted);
            // Layout is bytes 0–15 for the IV and the rest for ciphertext; DecodePassword depends
            // on this order.
            string Text = Convert.ToBase64String(sum.ToArray());

            return Text;
        }

        public string DecodePassword(string encoded, int? keyHash)
        {
            // Null or empty input returns an empty string before the key hash is checked.
            if (string.IsNullOrEmpty(encoded))
            {
                return "";
            }

            // A null keyHash never equals the stored int, so a null argument always throws here.
            if (_keyHash != keyHash)
            {
                throw new Exception("Invalid key hash: " + keyHash);
            }

            var encodedBytes = Convert.FromBase64String(encoded);
            var iv = new byte[16];
            // Exactly 16 bytes passes this check but leaves an empty ciphertext, and Decrypt then
            // throws ArgumentNullException.
            if (encodedBytes.Length < iv.Length)
            {
                throw new ArgumentException("Encoded password too short");
            }

            Array.Copy(encodedBytes, iv, iv.Length);
            var encrypt = new byte[encodedBytes.Length - iv.Length];
            Array.Copy(encodedBytes, iv.Length, encrypt, 0, encrypt.Length);

            string Text = Decrypt(encrypt, _key, iv);

            return Text;
        }
    }
}
