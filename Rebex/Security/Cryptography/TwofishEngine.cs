using Org.BouncyCastle.Crypto.Parameters;

namespace Rebex.Security.Cryptography
{
	/// <summary>
	/// The Twofish block cipher (16-byte blocks; 128, 192 or 256-bit keys), from BouncyCastle.
	/// </summary>
	internal sealed class TwofishEngine : IBlockCipher
	{
		private readonly Org.BouncyCastle.Crypto.Engines.TwofishEngine _encryptor = new Org.BouncyCastle.Crypto.Engines.TwofishEngine();
		private readonly Org.BouncyCastle.Crypto.Engines.TwofishEngine _decryptor = new Org.BouncyCastle.Crypto.Engines.TwofishEngine();

		public TwofishEngine(byte[] key)
		{
			_encryptor.Init(true, new KeyParameter(key));
			_decryptor.Init(false, new KeyParameter(key));
		}

		public int BlockSize
		{
			get { return 16; }
		}

		public void EncryptBlock(byte[] input, int inputOffset, byte[] output, int outputOffset)
		{
			_encryptor.ProcessBlock(input, inputOffset, output, outputOffset);
		}

		public void DecryptBlock(byte[] input, int inputOffset, byte[] output, int outputOffset)
		{
			_decryptor.ProcessBlock(input, inputOffset, output, outputOffset);
		}
	}
}
