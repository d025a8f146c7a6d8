using System;
using System.Security.Cryptography;

namespace Rebex.Security.Cryptography
{
	/// <summary>
	/// The ArcFour (RC4) stream cipher: keys of 40 to 2048 bits, no IV, processed byte by byte.
	/// </summary>
	[System.Runtime.InteropServices.ComVisible(false)]
	public abstract class ArcFour : SymmetricAlgorithm
	{
		protected ArcFour()
		{
			this.KeySizeValue = 128;
			this.BlockSizeValue = 8;
			this.FeedbackSizeValue = 8;
			this.LegalKeySizesValue = new[] { new KeySizes(40, 2048, 8) };
			this.LegalBlockSizesValue = new[] { new KeySizes(8, 8, 0) };
		}

		/// <summary>
		/// A stream cipher has no IV.
		/// </summary>
		public override void GenerateIV()
		{
			this.IVValue = new byte[0];
		}

		public override void GenerateKey()
		{
			this.KeyValue = CryptoHelper.GenerateRandomBytes(this.KeySizeValue >> 3);
		}
	}

	/// <summary>
	/// The ArcFour key stream (key scheduling and generation as in RC4) XORed onto the data; the
	/// same transform encrypts and decrypts.
	/// </summary>
	internal sealed class ArcFourTransform : ICryptoTransform
	{
		private readonly byte[] _state = new byte[256];
		private int _i;
		private int _j;

		public ArcFourTransform(byte[] key)
		{
			if (key == null)
				throw new ArgumentNullException("key");
			if (key.Length == 0 || key.Length > 256)
				throw new CryptographicException("Invalid ArcFour key length.");
			for (int n = 0; n < 256; n++)
				_state[n] = (byte)n;
			int j = 0;
			for (int n = 0; n < 256; n++)
			{
				j = (j + _state[n] + key[n % key.Length]) & 0xFF;
				byte t = _state[n];
				_state[n] = _state[j];
				_state[j] = t;
			}
		}

		public int InputBlockSize { get { return 1; } }
		public int OutputBlockSize { get { return 1; } }
		public bool CanTransformMultipleBlocks { get { return true; } }
		public bool CanReuseTransform { get { return false; } }

		public int TransformBlock(byte[] inputBuffer, int inputOffset, int inputCount, byte[] outputBuffer, int outputOffset)
		{
			for (int n = 0; n < inputCount; n++)
			{
				_i = (_i + 1) & 0xFF;
				_j = (_j + _state[_i]) & 0xFF;
				byte t = _state[_i];
				_state[_i] = _state[_j];
				_state[_j] = t;
				outputBuffer[outputOffset + n] = (byte)(inputBuffer[inputOffset + n] ^ _state[(_state[_i] + _state[_j]) & 0xFF]);
			}
			return inputCount;
		}

		public byte[] TransformFinalBlock(byte[] inputBuffer, int inputOffset, int inputCount)
		{
			byte[] output = new byte[inputCount];
			TransformBlock(inputBuffer, inputOffset, inputCount, output, 0);
			return output;
		}

		public void Dispose()
		{
			Array.Clear(_state, 0, _state.Length);
		}
	}
}
