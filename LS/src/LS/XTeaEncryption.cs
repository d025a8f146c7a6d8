/*
 * Encodes passwords into Base64 text with XTEA and decodes them back. EncodePassword draws a
 * random 8-byte IV and encrypts with a four-word key made from the IV followed by the Key field.
 * It then prepends an optional flag byte and the IV. DecodePassword splits that layout back apart
 * and runs the inverse rounds. Each input byte becomes its own 64-bit block, so the ciphertext is
 * four times the UTF-16 byte count.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace LS
{
    class XTeaEncryption : PasswordEncryption
    {
        /// <summary>
        /// When true, an ASCII '0' or '1' flag byte leads the output to tell whether a space was
        /// appended; both sides must use the same setting.
        /// </summary>
        private readonly bool Padded;
        /// <summary>
        /// Second half of the key, combined with the per-password IV in FormatKey.
        /// </summary>
        private readonly Byte[] Key = { 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 };

        /// <summary>
        /// Decode starts its sum at 0xC6EF3720, which is delta times num_rounds kept to 32 bits, so
        /// it walks the encode schedule backwards.
        /// </summary>
        private const UInt32 delta = 0x9e3779b9,
                        num_rounds = 32;

        public XTeaEncryption(bool padded = true)
        {
            Padded = padded;
        }

        #region Private statics

        /// <summary>
        /// Builds four key words, the first two from KeyA bytes 0 to 7 and the last two from KeyB
        /// bytes 0 to 7, in BitConverter's byte order; both arrays need at least 8 bytes.
        /// </summary>
        private static UInt32[] FormatKey(Byte[] KeyA, Byte[] KeyB)
        {
            UInt32[] final_key = new UInt32[4];
            int cnt = 0;

            for (int i = 0; i < 2; i++)
                final_key[cnt++] = BitConverter.ToUInt32(KeyA, 4 * i);

            for (int i = 0; i < 2; i++)
                final_key[cnt++] = BitConverter.ToUInt32(KeyB, 4 * i);

            return final_key;
        }

        /// <summary>
        /// Throws ArgumentException for null data or for an IV or key that is not exactly 8 bytes.
        /// </summary>
        private static Byte[] Encrypt(String Data, Byte[] iv, Byte[] key)
        {
            int i;
            UInt32[] temp, RealKey;
            Byte[] input, encData;

            if (Data == null)
                throw new ArgumentException("Data cannot be null.");

            if (iv.Length != 8)
                throw new ArgumentException("IV must be 64 bits in length.");

            if (key.Length != 8)
                throw new ArgumentException("Key must be 64 bits in length.");

            RealKey = FormatKey(iv, key);

            //Make sure the input is even aligned
            if (Data.Length % 2 != 0)
                Data = Data + " ";

            //Set up stuff
            input = Encoding.Unicode.GetBytes(Data);
            // Each pair of input bytes fills one two-word block, 8 output bytes; for example "abc"
            // becomes "abc ", which is 8 UTF-16 bytes and 32 output bytes.
            encData = new Byte[input.Length * 4];
            temp = new UInt32[2];


            for (i = 0; i < input.Length; i += 2)
            {
                // Each byte is widened to a full 32-bit word before encryption.
                temp[0] = input[i];
                temp[1] = input[i + 1];

                code(temp, RealKey);

                //Copy into ciphered text
                Buffer.BlockCopy(BitConverter.GetBytes(temp[0]), 0, encData, i * 4, 4);
                Buffer.BlockCopy(BitConverter.GetBytes(temp[1]), 0, encData, (i + 1) * 4, 4);
            }

            return encData;
        }

        /// <summary>
        /// Expects a length that is a multiple of 8; each block is decrypted and only the low byte
        /// of each word is kept, so 32 input bytes give 8 bytes, which is 4 characters.
        /// </summary>
        private String Decrypt(Byte[] Data, Byte[] iv, Byte[] key)
        {
            UInt32[] temp, RealKey;
            int i, cnt;
            Byte[] DecData;

            RealKey = FormatKey(iv, key);

            //Set up stuff
            cnt = 0;
            temp = new UInt32[2];
            DecData = new Byte[(Data.Length / 8) * 2];


            for (i = 0; i < Data.Length; i += 8)
            {
                temp[0] = BitConverter.ToUInt32(Data, i);
                temp[1] = BitConverter.ToUInt32(Data, i + 4);

                decode(temp, RealKey);

                //Copy into decrypted text
                DecData[cnt++] = (Byte)temp[0];
                DecData[cnt++] = (Byte)temp[1];
            }

            return Encoding.Unicode.GetString(DecData, 0, DecData.Length);
        }

        #endregion Private statics

        #region PasswordEncryption Members

        /// <summary>
        /// Output layout is the flag byte when Padded, then 8 IV bytes, then the ciphertext; the
        /// fresh IV makes repeated encodes of one password differ, and a null password throws in
        /// Encrypt before its Length is read.
        /// </summary>
        public String EncodePassword(String password)
        {
            Byte[] iv = new Byte[8];
            RNGCryptoServiceProvider rng = new RNGCryptoServiceProvider();
            try
            {
                rng.GetBytes(iv);
            }
            finally
            {
                rng.Dispose();
            }

            Byte[] encoded = Encrypt(password, iv, Key);
            String padding = Padded ? (password.Length % 2 == 0 ? "0" : "1") : "";
            List<Byte> final = new List<byte>();
            final.AddRange(padding.Select(c => (Byte)c));
            final.AddRange(iv);
            final.AddRange(encoded);
            return Convert.ToBase64String(final.ToArray());
        }

        public String DecodePassword(String Encoded, int? KeyHash)
        {
            // Null, empty or whitespace input decodes to an empty string.
            if (String.IsNullOrWhiteSpace(Encoded))
                return "";

            // Any non-null KeyHash is rejected; only null is accepted.
            if (KeyHash != null)
                throw new Exception("Invalid key hash: " + KeyHash);

            int offset;
            Byte[] final = Convert.FromBase64String(Encoded);

            //Get IV
            Byte[] iv = new Byte[8];
            // Checks that the flag byte and IV are present; the remainder may be empty.
            if (final.Length < iv.Length + (Padded ? 1 : 0))
                throw new ArgumentException("Encoded password too short");

            offset = 0;
            char extralength;
            if (Padded)
            {
                extralength = (char)final[0];
                offset++;
            }
            else
                extralength = '\0';
            Array.Copy(final, offset, iv, 0, iv.Length);
            offset += iv.Length;

            //Decrypt
            Byte[] paddedEncoded = new Byte[final.Length - offset];
            Array.Copy(final, offset, paddedEncoded, 0, paddedEncoded.Length);
            String decoded = Decrypt(paddedEncoded, iv, Key);

            // The flag '1' marks an odd-length password, to which Encrypt appended one space;
            // Strings.Left is asked for one character less.
            if (Padded && extralength == '1')
                decoded = Strings.Left(decoded, decoded.Length - 1);

            return decoded;
        }

        #endregion PasswordEncryption Members

       

        #region Private statics -- XTEA algorithms

        /// <summary>
        /// Runs 32 rounds mixing v0 and v1; the key word is picked by sum &amp; 3 before delta is
        /// added and by (sum &gt;&gt; 11) &amp; 3 after, and UInt32 arithmetic wraps in the default
        /// unchecked context.
        /// </summary>
        private static void code(UInt32[] v, UInt32[] k)
        {
            UInt32 v0 = v[0], v1 = v[1], sum = 0;

            for (UInt32 i = 0; i < num_rounds; i++)
            {
                v0 += (((v1 << 4) ^ (v1 >> 5)) + v1) ^ (sum + k[sum & 3]);
                sum += delta;
                v1 += (((v0 << 4) ^ (v0 >> 5)) + v0) ^ (sum + k[(sum >> 11) & 3]);
            }

            v[0] = v0;
            v[1] = v1;
        }

        /// <summary>
        /// Undoes code by running the same steps in reverse order with subtraction, starting from
        /// the sum that code ends with.
        /// </summary>
        private static void decode(UInt32[] v, UInt32[] k)
        {
            UInt32 sum = 0xC6EF3720;
            UInt32 v0 = v[0], v1 = v[1];

            for (UInt32 i = 0; i < num_rounds; i++)
            {
                v1 -= (((v0 << 4) ^ (v0 >> 5)) + v0) ^ (sum + k[(sum >> 11) & 3]);
                sum -= delta;
                v0 -= (((v1 << 4) ^ (v1 >> 5)) + v1) ^ (sum + k[sum & 3]);
            }

            v[0] = v0;
            v[1] = v1;
        }

        #endregion Private statics -- XTEA algorithms
    }
}
