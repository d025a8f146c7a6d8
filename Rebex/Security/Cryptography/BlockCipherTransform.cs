using System;
using System.Security.Cryptography;

namespace Rebex.Security.Cryptography
{
	/// <summary>
	/// Encrypts or decrypts with a block cipher in ECB or CBC mode, with PKCS7, zero or no padding.
	/// </summary>
	internal sealed class BlockCipherTransform : ICryptoTransform
	{
		private readonly IBlockCipher _cipher;
		private readonly CipherMode _mode;
		private readonly PaddingMode _padding;
		private readonly bool _encrypt;
		private readonly int _blockSize;
		private byte[] _chain;
		// Decrypting with PKCS7 padding holds back the last block until the final call, where the
		// padding is taken off.
		private byte[] _heldBlock;

		public BlockCipherTransform(IBlockCipher cipher, byte[] iv, CipherMode mode, PaddingMode padding, bool encrypt)
		{
			_cipher = cipher;
			_mode = mode;
			_padding = padding;
			_encrypt = encrypt;
			_blockSize = cipher.BlockSize;
			if (mode == CipherMode.CBC)
				_chain = (byte[])iv.Clone();
		}

		public int InputBlockSize { get { return _blockSize; } }

		public int OutputBlockSize { get { return _blockSize; } }

		public bool CanTransformMultipleBlocks { get { return true; } }

		public bool CanReuseTransform { get { return false; } }

		public int TransformBlock(byte[] inputBuffer, int inputOffset, int inputCount, byte[] outputBuffer, int outputOffset)
		{
			if (inputCount % _blockSize != 0)
				throw new CryptographicException("Input length is not a multiple of the block size.");
			int written = 0;
			for (int i = 0; i < inputCount; i += _blockSize)
			{
				if (!_encrypt && _padding == PaddingMode.PKCS7)
				{
					if (_heldBlock != null)
					{
						ProcessBlock(_heldBlock, 0, outputBuffer, outputOffset + written);
						written += _blockSize;
					}
					_heldBlock = new byte[_blockSize];
					Buffer.BlockCopy(inputBuffer, inputOffset + i, _heldBlock, 0, _blockSize);
				}
				else
				{
					ProcessBlock(inputBuffer, inputOffset + i, outputBuffer, outputOffset + written);
					written += _blockSize;
				}
			}
			return written;
		}

		public byte[] TransformFinalBlock(byte[] inputBuffer, int inputOffset, int inputCount)
		{
			byte[] input;
			if (_encrypt && _padding != PaddingMode.None)
			{
				int padded = (_padding == PaddingMode.PKCS7 || inputCount % _blockSize != 0) ? (inputCount / _blockSize + 1) * _blockSize : inputCount;
				input = new byte[padded];
				Buffer.BlockCopy(inputBuffer, inputOffset, input, 0, inputCount);
				if (_padding == PaddingMode.PKCS7)
				{
					for (int i = inputCount; i < padded; i++)
						input[i] = (byte)(padded - inputCount);
				}
			}
			else
			{
				input = new byte[inputCount];
				Buffer.BlockCopy(inputBuffer, inputOffset, input, 0, inputCount);
			}

			byte[] output = new byte[input.Length + _blockSize];
			int count = TransformBlock(input, 0, input.Length, output, 0);
			if (_heldBlock != null)
			{
				ProcessBlock(_heldBlock, 0, output, count);
				count += _blockSize;
				_heldBlock = null;
				int pad = output[count - 1];
				if (pad < 1 || pad > _blockSize)
					throw new CryptographicException("Padding is invalid and cannot be removed.");
				for (int i = count - pad; i < count; i++)
				{
					if (output[i] != pad)
						throw new CryptographicException("Padding is invalid and cannot be removed.");
				}
				count -= pad;
			}
			else if (!_encrypt && _padding == PaddingMode.PKCS7)
			{
				throw new CryptographicException("Padding is invalid and cannot be removed.");
			}
			Array.Resize(ref output, count);
			return output;
		}

		private void ProcessBlock(byte[] input, int inputOffset, byte[] output, int outputOffset)
		{
			if (_mode != CipherMode.CBC)
			{
				if (_encrypt)
					_cipher.EncryptBlock(input, inputOffset, output, outputOffset);
				else
					_cipher.DecryptBlock(input, inputOffset, output, outputOffset);
				return;
			}

			if (_encrypt)
			{
				byte[] block = new byte[_blockSize];
				for (int i = 0; i < _blockSize; i++)
					block[i] = (byte)(input[inputOffset + i] ^ _chain[i]);
				_cipher.EncryptBlock(block, 0, output, outputOffset);
				Buffer.BlockCopy(output, outputOffset, _chain, 0, _blockSize);
			}
			else
			{
				byte[] cipherText = new byte[_blockSize];
				Buffer.BlockCopy(input, inputOffset, cipherText, 0, _blockSize);
				_cipher.DecryptBlock(cipherText, 0, output, outputOffset);
				for (int i = 0; i < _blockSize; i++)
					output[outputOffset + i] ^= _chain[i];
				_chain = cipherText;
			}
		}

		public void Dispose()
		{
			_chain = null;
			_heldBlock = null;
		}
	}
}
