using System;

namespace Rebex.Security.Cryptography
{
	/// <summary>
	/// Core of bcrypt hashing: encrypts the magic text repeatedly with an expensively keyed Blowfish.
	/// </summary>
	internal class BcryptCipher
	{
		private static readonly byte[] MagicText = new byte[]
		{
			79, 114, 112, 104, 101, 97, 110, 66, 101, 104, 111, 108,
			100, 101, 114, 83, 99, 114, 121, 68, 111, 117, 98, 116
		};

		/// <summary>
		/// Gets the size of the produced hash in bits.
		/// </summary>
		public int HashSizeInBits
		{
			get { return 184; }
		}

		public byte[] Hash(byte[] key, byte[] salt, int cost)
		{
			return Hash(key, salt, cost, MagicText);
		}

		internal byte[] Hash(byte[] key, byte[] salt, int cost, byte[] magicText)
		{
			byte[] result = new byte[magicText.Length];
			// Encryption works in place on result, so the shared MagicText array itself is never
			// changed.
			Array.Copy(magicText, result, magicText.Length);

			EksBlowfish cipher = EksBlowfish.Setup(key, salt, cost);
			for (int round = 0; round < 64; round++)
			{
				// magicText length must be a multiple of 8. The default 24 bytes gives three
				// blocks in each of the 64 passes.
				for (int offset = 0; offset < result.Length; offset += 8)
				{
					cipher.EncryptBlock(result, offset, result, offset);
				}
			}

			return result;
		}
	}
}
