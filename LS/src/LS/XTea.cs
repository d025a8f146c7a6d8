using System;
using System.Text;

namespace LS
{
    /// <summary>
    /// XTEA (64-bit blocks, 128-bit key, 32 rounds) in the block layout of XTeaEncryption: every
    /// 8-byte block carries two plaintext bytes, and the plaintext is UTF-16 text. The 128-bit key
    /// is made of the first 16 characters of the key text, one byte each (the licence passes its
    /// 8-byte prefix followed by its secret).
    /// </summary>
    public class XTea
    {
        private const uint Delta = 0x9E3779B9;
        private const int Rounds = 32;

        public string Decrypt(byte[] data, string key)
        {
            if (key == null || key.Length < 16)
                throw new ArgumentException("The key must have at least 16 characters.", nameof(key));
            if (data.Length % 8 != 0)
                throw new ArgumentException("The data must be whole 64-bit blocks.", nameof(data));
            var k = new uint[4];
            for (int i = 0; i < 4; i++)
                k[i] = (byte)key[4 * i] | (uint)(byte)key[4 * i + 1] << 8 | (uint)(byte)key[4 * i + 2] << 16 | (uint)(byte)key[4 * i + 3] << 24;

            var plain = new byte[data.Length / 4];
            for (int block = 0; block < data.Length; block += 8)
            {
                uint v0 = BitConverter.ToUInt32(data, block), v1 = BitConverter.ToUInt32(data, block + 4);
                uint sum = unchecked(Delta * Rounds);
                for (int round = 0; round < Rounds; round++)
                {
                    v1 -= (((v0 << 4) ^ (v0 >> 5)) + v0) ^ (sum + k[(sum >> 11) & 3]);
                    sum -= Delta;
                    v0 -= (((v1 << 4) ^ (v1 >> 5)) + v1) ^ (sum + k[sum & 3]);
                }
                plain[block / 4] = (byte)v0;
                plain[block / 4 + 1] = (byte)v1;
            }
            return Encoding.Unicode.GetString(plain);
        }
    }
}
