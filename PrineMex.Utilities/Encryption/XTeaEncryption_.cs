/*
 * Encodes passwords with a 32-round XTEA-style cipher whose 128-bit key joins a random 8-byte IV
 * to a fixed 8-byte key. EncodePassword writes Base64 of an optional one-character padding flag,
 * then the IV, then the ciphertext. DecodePassword reads the same layout back, so both sides must
 * use the same padded setting. The interface declared here is also implemented by the AES password
 * encoder.
 */
using PrineMex.Utilities.Strings;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace PrineMex.Utilities.Encryption
{
    public interface IPasswordEncoder
    {
        string DecodePassword(string encoded, int? keyHash);
        string EncodePassword(string password);
    }

    public class XTeaEncryption : IPasswordEncoder
    {
        private readonly bool _padded;
        private readonly byte[] _key = new byte[] { 1, 2, 3, 4, 5, 6, 7, 8 };
        private const uint Delta = 0x9E3779B9;
        private const uint NumRounds = 32;

        public XTeaEncryption(bool padded = true)
        {
            _padded = padded;
        }

        /// <summary>
        /// Builds the four 32-bit key words, two from the IV and then two from the key, read at
        /// byte offsets 0 and 4 in the machine's byte order.
        /// </summary>
        private static uint[] FormatKey(byte[] keyA, byte[] keyB)
        {
            var result = new uint[4];
            var j = 0;
            for (var i = 0; i < 2; i++)
            {
                result[j++] = BitConverter.ToUInt32(keyA, 4 * i);
            }

            for (var i = 0; i < 2; i++)
            {
                result[j++] = BitConverter.ToUInt32(keyB, 4 * i);
            }

            return result;
        }

        private static byte[] Encrypt(string data, byte[] iv, byte[] key)
        {
            if (data == null)
            {
                throw new ArgumentException("Data cannot be null.");
            }

            if (iv.Length != 8)
            {
                throw new ArgumentException("IV must be 64 bits in length.");
            }

            if (key.Length != 8)
            {
                throw new ArgumentException("Key must be 64 bits in length.");
            }

            var formattedKey = FormatKey(iv, key);

            // Odd-length text gets one trailing space, so "abc" is encrypted as "abc ";
            // EncodePassword records this case so DecodePassword can remove the space.
            if (data.Length % 2 != 0)
            {
                data += " ";
            }

            var bytes = Encoding.Unicode.GetBytes(data);
            var result = new byte[bytes.Length * 4];

            var vv = new uint[2];
            // Each pair of bytes is widened into two 32-bit words and enciphered as one 64-bit
            // block, so every input byte becomes 4 output bytes: "ab" gives 4 UTF-16 bytes, then 2
            // blocks, then 16 bytes.
            for (var i = 0; i < bytes.Length; i += 2)
            {
                vv[0] = bytes[i];
                vv[1] = bytes[i + 1];

                code(vv, formattedKey);

                Buffer.BlockCopy(BitConverter.GetBytes(vv[0]), 0, result, i * 4, 4);
                Buffer.BlockCopy(BitConverter.GetBytes(vv[1]), 0, result, (i + 1) * 4, 4);
            }
            return result;
        }

        private static string Decrypt(byte[] data, byte[] iv, byte[] key)
        {
            var formattedKey = FormatKey(iv, key);

            var index = 0;
            var v = new uint[2];
            // Each 8-byte block yields two bytes, the low byte of each decoded word, which
            // reverses the widening in Encrypt; 16 input bytes give 4 bytes, or 2 characters.
            var bytes = new byte[data.Length / 8 * 2];

            for (var i = 0; i < data.Length; i += 8)
            {
                v[0] = BitConverter.ToUInt32(data, i);
                v[1] = BitConverter.ToUInt32(data, i + 4);

                decode(v, formattedKey);

                bytes[index++] = (byte)v[0];
                bytes[index++] = (byte)v[1];
            }

            return Encoding.Unicode.GetString(bytes, 0, bytes.Length);
        }

        public string EncodePassword(string password)
        {
            var iv = new byte[8];

            using (var rngCsp = new RNGCryptoServiceProvider())
            {
                // Fill the array with a cryptographically-secure random value.
                rngCsp.GetBytes(iv);
            }

            var encrypted = Encrypt(password, iv, _key);
            var sum = new List<byte>();
            string paddingKey;

            if (!_padded)
            {
                paddingKey = string.Empty;
            }
            else
            {
                // The flag is the character '0' or '1', stored as one byte, and tells
                // DecodePassword whether Encrypt added a space.
                if (password.Length % 2 == 0)
                {
                    paddingKey = "0";
                }
                else
                {
                    paddingKey = "1";
                }
            }
            
            sum.AddRange(paddingKey.Select(c => (byte)c));
            sum.AddRange(iv);
            sum.AddRange(encrypted);
            var text = Convert.ToBase64String(sum.ToArray());

            return text;
        }

        public string DecodePassword(string Encoded, int? KeyHash)
        {
            if (string.IsNullOrWhiteSpace(Encoded))
            {
                return string.Empty;
            }

            // Only a null key hash is accepted; any value throws.
            if (KeyHash != null)
            {
                throw new Exception("Invalid key hash: " + KeyHash);
            }

            var bytes = Convert.FromBase64String(Encoded);
            var iv = new byte[8];

            // The input must hold at least the IV, plus the flag byte when padded.
            if (bytes.Length < iv.Length + (_padded ? 1 : 0))
            {
                throw new ArgumentException("Encoded password too short");
            }

            var idx = 0;
            char padded;

            if (_padded)
            {
                padded = (char)bytes[0];
                idx++;
            }
            else
            {
                padded = (char)0;
            }

            Array.Copy(bytes, idx, iv, 0, iv.Length);
            idx += iv.Length;
            var vv = new byte[bytes.Length - idx];
            Array.Copy(bytes, idx, vv, 0, vv.Length);

            var result = Decrypt(vv, iv, _key);

            // Removes the space Encrypt added for an odd-length password; in unpadded mode that
            // space stays in the result.
            if (_padded && padded == '1')
            {
                result = MyStrings.Left(result, result.Length - 1);
            }

            return result;
        }

        /// <summary>
        /// Runs the enciphering rounds in place on the two-word block; the uint additions are
        /// expected to wrap around.
        /// </summary>
        private static void code(uint[] v, IReadOnlyList<uint> k)
        {
            var y = v[0];
            var z = v[1];
            uint sum = 0;
            for (uint i = 0; i < NumRounds; i++)
            {
                y += (((z << 4) ^ (z >> 5)) + z) ^ (sum + k[(int)sum & 3]);

                sum += Delta;

                z += (((y << 4) ^ (y >> 5)) + y) ^ (sum + k[(int)(sum >> 11) & 3]);
            }
            v[0] = y;
            v[1] = z;
        }

        /// <summary>
        /// Runs the steps of code in reverse order with subtraction, stepping sum down by Delta
        /// from its starting constant each round.
        /// </summary>
        private static void decode(uint[] v, IReadOnlyList<uint> k)
        {
            uint sum = 3337565984;
            var y = v[0];
            var z = v[1];
            for (uint i = 0; i < NumRounds; i++)
            {
                z -= (((y << 4) ^ (y >> 5)) + y) ^ (sum + k[(int)(sum >> 11) & 3]);

                sum -= Delta;

                y -= (((z << 4) ^ (z >> 5)) + z) ^ (sum + k[(int)sum & 3]);
            }
            v[0] = y;
            v[1] = z;
        }
    }
}
