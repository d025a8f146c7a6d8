using System;
using System.Security.Cryptography;
using Rebex.Security.Cryptography;

namespace Rebex.Net
{
	/// <summary>
	/// An SSH encryption algorithm by its name (RFC 4253 section 6.3, RFC 4344): AES and 3DES in
	/// CTR or CBC mode, and "none" before the first key exchange. Q is null for an unsupported name.
	/// </summary>
	internal class SshCipher
	{
		private readonly string _name;
		private readonly bool _clientToServer;
		private readonly int _keySize;
		private readonly int _blockSize;
		private readonly bool _ctr;
		private readonly bool _tripleDes;

		public SshCipher(string name, bool clientToServer)
		{
			_name = name;
			_clientToServer = clientToServer;
			switch (name)
			{
				case "aes128-ctr": _keySize = 16; _ctr = true; break;
				case "aes192-ctr": _keySize = 24; _ctr = true; break;
				case "aes256-ctr": _keySize = 32; _ctr = true; break;
				case "aes128-cbc": _keySize = 16; break;
				case "aes192-cbc": _keySize = 24; break;
				case "aes256-cbc": _keySize = 32; break;
				case "3des-ctr": _keySize = 24; _ctr = true; _tripleDes = true; break;
				case "3des-cbc": _keySize = 24; _tripleDes = true; break;
				case "none": break;
				default: return;
			}
			_blockSize = _tripleDes ? 8 : name == "none" ? 8 : 16;
			Name = name;
		}

		/// <summary>
		/// The algorithm name when supported, else null.
		/// </summary>
		public string Name { get; private set; }

		public int KeySize { get { return _keySize; } }

		public int BlockSize { get { return _blockSize; } }

		/// <summary>
		/// Creates the transform that encrypts (client to server) or decrypts (server to client).
		/// </summary>
		public ICryptoTransform CreateTransform(byte[] key, byte[] iv)
		{
			if (_keySize == 0)
				return new NoneTransform();

			SymmetricAlgorithm algorithm = _tripleDes ? TripleDES.Create() : Aes.Create();
			algorithm.Key = key.AsSpan(0, _keySize).ToArray();
			byte[] blockIv = iv.AsSpan(0, _blockSize).ToArray();
			if (_ctr)
				return new CtrTransform(algorithm, blockIv);

			algorithm.Mode = CipherMode.CBC;
			algorithm.Padding = PaddingMode.None;
			return _clientToServer ? algorithm.CreateEncryptor(algorithm.Key, blockIv) : algorithm.CreateDecryptor(algorithm.Key, blockIv);
		}

		public override string ToString() { return _name; }

		/// <summary>
		/// Counter mode: the block cipher encrypts a big-endian counter, XORed with the data.
		/// </summary>
		private sealed class CtrTransform : ICryptoTransform
		{
			private readonly SymmetricAlgorithm _algorithm;
			private readonly byte[] _counter;
			private readonly byte[] _keyStream;

			public CtrTransform(SymmetricAlgorithm algorithm, byte[] iv)
			{
				_algorithm = algorithm;
				_counter = iv;
				_keyStream = new byte[iv.Length];
			}

			public int InputBlockSize { get { return _counter.Length; } }
			public int OutputBlockSize { get { return _counter.Length; } }
			public bool CanTransformMultipleBlocks { get { return true; } }
			public bool CanReuseTransform { get { return false; } }

			public int TransformBlock(byte[] inputBuffer, int inputOffset, int inputCount, byte[] outputBuffer, int outputOffset)
			{
				int block = _counter.Length;
				for (int i = 0; i < inputCount; i += block)
				{
					_algorithm.EncryptEcb(_counter, _keyStream, PaddingMode.None);
					for (int j = _counter.Length - 1; j >= 0 && ++_counter[j] == 0; j--) { }
					int n = Math.Min(block, inputCount - i);
					for (int j = 0; j < n; j++)
						outputBuffer[outputOffset + i + j] = (byte)(inputBuffer[inputOffset + i + j] ^ _keyStream[j]);
				}
				return inputCount;
			}

			public byte[] TransformFinalBlock(byte[] inputBuffer, int inputOffset, int inputCount)
			{
				byte[] output = new byte[inputCount];
				TransformBlock(inputBuffer, inputOffset, inputCount, output, 0);
				return output;
			}

			public void Dispose() { _algorithm.Dispose(); }
		}

		/// <summary>
		/// The "none" cipher: data passes unchanged.
		/// </summary>
		private sealed class NoneTransform : ICryptoTransform
		{
			public int InputBlockSize { get { return 8; } }
			public int OutputBlockSize { get { return 8; } }
			public bool CanTransformMultipleBlocks { get { return true; } }
			public bool CanReuseTransform { get { return true; } }

			public int TransformBlock(byte[] inputBuffer, int inputOffset, int inputCount, byte[] outputBuffer, int outputOffset)
			{
				Buffer.BlockCopy(inputBuffer, inputOffset, outputBuffer, outputOffset, inputCount);
				return inputCount;
			}

			public byte[] TransformFinalBlock(byte[] inputBuffer, int inputOffset, int inputCount)
			{
				return inputBuffer.AsSpan(inputOffset, inputCount).ToArray();
			}

			public void Dispose() { }
		}
	}

	/// <summary>
	/// An SSH MAC algorithm (RFC 4253 section 6.4, RFC 6668): HMAC with the key length and the
	/// number of bytes sent; "none" (no name) before the first key exchange.
	/// </summary>
	internal class SshMac
	{
		private readonly HashingAlgorithmId _hash;
		private readonly int _keyLength;
		private readonly int _macLength;

		public SshMac(string name, HashingAlgorithmId hash, SshMacAlgorithm algorithm, int keyLength, int macLength)
		{
			Name = name;
			_hash = hash;
			Algorithm = algorithm;
			_keyLength = keyLength;
			_macLength = macLength;
		}

		public string Name { get; private set; }

		public SshMacAlgorithm Algorithm { get; private set; }

		public int KeyLength { get { return _keyLength; } }

		public IHashTransform CreateTransform(byte[] key)
		{
			if (Name == null)
				return new TruncatedHash(null, 0);
			var hmac = new HashingAlgorithm(_hash) { KeyMode = HashingAlgorithmKeyMode.HMAC, Key = key.AsSpan(0, _keyLength).ToArray() };
			return new TruncatedHash(hmac.CreateTransform(), _macLength);
		}

		public override string ToString() { return Name ?? "none"; }

		/// <summary>
		/// Keeps the first bytes of the MAC (the -96 variants); with no inner hash it is empty.
		/// </summary>
		private sealed class TruncatedHash : IHashTransform
		{
			private readonly IHashTransform _inner;
			private readonly int _length;

			public TruncatedHash(IHashTransform inner, int length)
			{
				_inner = inner;
				_length = length;
			}

			public int HashSize { get { return _length * 8; } }

			public void Process(byte[] buffer, int offset, int count) { _inner?.Process(buffer, offset, count); }

			public byte[] GetHash()
			{
				return _inner == null ? new byte[0] : _inner.GetHash().AsSpan(0, _length).ToArray();
			}

			public void Reset() { _inner?.Reset(); }

			public void Dispose() { _inner?.Dispose(); }
		}
	}

	/// <summary>
	/// Packet counter of a direction before its first coder: the first packet gets number 0.
	/// </summary>
	internal class SshPacketCounterStart : SshPacketCodec
	{
		public override uint PacketCount { get { return uint.MaxValue; } }
		public override int BlockLength { get { return 8; } }
		public override int MacLength { get { return 0; } }
		public override int Decode(byte[] buffer) { throw new NotSupportedException(); }
		public override int GetPacketLength(byte[] buffer) { throw new NotSupportedException(); }
		public override int DecodePacket(byte[] buffer, out byte[] decoded) { throw new NotSupportedException(); }
		public override int EncodePacket(byte[] packet, int length, byte[] encoded) { throw new NotSupportedException(); }
	}
}
