using System;
using System.Numerics;

namespace Rebex.Security.Cryptography
{
	/// <summary>
	/// Blowfish with the expensive key setup of bcrypt (EksBlowfishSetup of Provos and Mazieres, 1999), the cipher
	/// BcryptCipher encrypts its magic text with: RW sets it up, WW encrypts one block.
	/// The initial P-array and S-boxes are the fraction digits of pi, computed here once.
	/// </summary>
	internal class EksBlowfish
	{
		private static readonly Lazy<uint[]> PiWords = new Lazy<uint[]>(ComputePiWords);

		private readonly uint[] m_p = new uint[18];

		private readonly uint[] m_s = new uint[1024];

		private EksBlowfish()
		{
			uint[] pi = PiWords.Value;
			Array.Copy(pi, 0, m_p, 0, 18);
			Array.Copy(pi, 18, m_s, 0, 1024);
		}

		/// <summary>
		/// EksBlowfishSetup: the salted key expansion, then 2^cost rounds keyed alternately by the key and the salt.
		/// </summary>
		public static EksBlowfish Setup(byte[] key, byte[] salt, int cost)
		{
			if (cost < 0 || cost > 31)
			{
				throw new ArgumentOutOfRangeException("cost");
			}
			if (key.Length == 0 || salt.Length == 0)
			{
				throw new ArgumentException("Key and salt must not be empty.");
			}
			EksBlowfish cipher = new EksBlowfish();
			cipher.ExpandKey(key, salt);
			long rounds = 1L << cost;
			for (long i = 0; i < rounds; i++)
			{
				cipher.ExpandKey(key, null);
				cipher.ExpandKey(salt, null);
			}
			return cipher;
		}

		/// <summary>
		/// Encrypts the 8-byte block at inputOffset into output at outputOffset.
		/// </summary>
		public void EncryptBlock(byte[] input, int inputOffset, byte[] output, int outputOffset)
		{
			uint left = ReadWord(input, inputOffset);
			uint right = ReadWord(input, inputOffset + 4);
			Encipher(ref left, ref right);
			WriteWord(output, outputOffset, left);
			WriteWord(output, outputOffset + 4, right);
		}

		private void ExpandKey(byte[] key, byte[] salt)
		{
			int keyPosition = 0;
			for (int i = 0; i < 18; i++)
			{
				m_p[i] ^= StreamWord(key, ref keyPosition);
			}
			int saltPosition = 0;
			uint left = 0;
			uint right = 0;
			for (int i = 0; i < 18; i += 2)
			{
				MixSalt(salt, ref saltPosition, ref left, ref right);
				m_p[i] = left;
				m_p[i + 1] = right;
			}
			for (int i = 0; i < 1024; i += 2)
			{
				MixSalt(salt, ref saltPosition, ref left, ref right);
				m_s[i] = left;
				m_s[i + 1] = right;
			}
		}

		private void MixSalt(byte[] salt, ref int saltPosition, ref uint left, ref uint right)
		{
			if (salt != null)
			{
				left ^= StreamWord(salt, ref saltPosition);
				right ^= StreamWord(salt, ref saltPosition);
			}
			Encipher(ref left, ref right);
		}

		private static uint StreamWord(byte[] data, ref int position)
		{
			uint word = 0;
			for (int i = 0; i < 4; i++)
			{
				word = (word << 8) | data[position];
				position = (position + 1) % data.Length;
			}
			return word;
		}

		private uint F(uint x)
		{
			return ((m_s[x >> 24] + m_s[256 + ((x >> 16) & 0xFF)]) ^ m_s[512 + ((x >> 8) & 0xFF)]) + m_s[768 + (x & 0xFF)];
		}

		private void Encipher(ref uint left, ref uint right)
		{
			uint l = left;
			uint r = right;
			for (int i = 0; i < 16; i += 2)
			{
				l ^= m_p[i];
				r ^= F(l);
				r ^= m_p[i + 1];
				l ^= F(r);
			}
			l ^= m_p[16];
			r ^= m_p[17];
			left = r;
			right = l;
		}

		private static uint ReadWord(byte[] data, int offset)
		{
			return ((uint)data[offset] << 24) | ((uint)data[offset + 1] << 16) | ((uint)data[offset + 2] << 8) | data[offset + 3];
		}

		private static void WriteWord(byte[] data, int offset, uint value)
		{
			data[offset] = (byte)(value >> 24);
			data[offset + 1] = (byte)(value >> 16);
			data[offset + 2] = (byte)(value >> 8);
			data[offset + 3] = (byte)value;
		}

		/// <summary>
		/// The first 1042 32-bit words of the fraction of pi (Machin: pi = 16 atan(1/5) - 4 atan(1/239)).
		/// </summary>
		private static uint[] ComputePiWords()
		{
			const int Words = 18 + 1024;
			const int Bits = Words * 32;
			const int Guard = 64;
			BigInteger one = BigInteger.One << (Bits + Guard);
			BigInteger pi = 16 * ArcTanInverse(5, one) - 4 * ArcTanInverse(239, one);
			BigInteger fraction = (pi >> Guard) - (new BigInteger(3) << Bits);
			uint[] words = new uint[Words];
			for (int i = 0; i < Words; i++)
			{
				words[i] = (uint)((fraction >> (Bits - 32 * (i + 1))) & uint.MaxValue);
			}
			return words;
		}

		private static BigInteger ArcTanInverse(int x, BigInteger one)
		{
			BigInteger power = one / x;
			BigInteger square = x * x;
			BigInteger sum = power;
			for (int k = 1; !power.IsZero; k++)
			{
				power /= square;
				BigInteger term = power / (2 * k + 1);
				sum = (k & 1) == 1 ? sum - term : sum + term;
			}
			return sum;
		}
	}
}
