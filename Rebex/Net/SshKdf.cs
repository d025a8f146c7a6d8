/*
 * Derives SSH session keys of any length from a key exchange. CreateDeriver binds a hasher to the
 * exchange hash and session id, and DeriveKey hashes data around the shared secret, which only the
 * hasher holds. SshSharedSecretHasher keeps the secret bytes itself; SshKeyMaterialHasher leaves
 * them inside a KeyMaterialDeriver.
 */
using Rebex.Security.Cryptography;
using System;
using System.IO;

namespace Rebex.Net
{
	internal abstract class SshKeyHasher
	{
		public SshKeyDeriver CreateDeriver(byte[] exchangeHash, byte[] sessionId)
		{
			return new SshKeyDeriver(this, exchangeHash, sessionId);
		}

		public abstract byte[] ComputeHash(byte[] prefix, byte[] suffix);

		public abstract void Release();
	}

	internal class SshKeyDeriver
	{
		private readonly SshKeyHasher _hasher;
		private readonly byte[] _exchangeHash;
		private readonly byte[] _sessionId;

		public SshKeyDeriver(SshKeyHasher hasher, byte[] exchangeHash, byte[] sessionId)
		{
			_hasher = hasher;
			_exchangeHash = exchangeHash;
			_sessionId = sessionId;
		}

		/// <summary>
		/// Block one hashes the exchange hash, the letter and the session id. Each later block
		/// hashes the exchange hash followed by every block so far, and the blocks are joined and
		/// cut to length. With 32-byte hashes and length 48, block one gives 32 bytes and block two
		/// gives the last 16. Length 0 returns an empty array.
		/// </summary>
		public byte[] DeriveKey(char letter, int length)
		{
			var memoryStream = new MemoryStream();
			memoryStream.Write(_exchangeHash, 0, _exchangeHash.Length);
			memoryStream.WriteByte((byte)letter);
			memoryStream.Write(_sessionId, 0, _sessionId.Length);
			var hash = _hasher.ComputeHash(null, memoryStream.ToArray());
			// Cuts the stream back to the exchange hash. MemoryStream also moves the position to
			// the new end, so later writes append blocks after it.
			memoryStream.SetLength(_exchangeHash.Length);
			var key = new byte[length];
			int filled = 0;
			while (true)
			{
				int chunk = Math.Min(hash.Length, length - filled);
				Array.Copy(hash, 0, key, filled, chunk);
				filled += chunk;
				if (filled == length)
				{
					break;
				}
				memoryStream.Write(hash, 0, hash.Length);
				hash = _hasher.ComputeHash(null, memoryStream.ToArray());
			}
			return key;
		}
	}

	internal class SshSharedSecretHasher : SshKeyHasher
	{
		private readonly IHashTransform _transform;
		private readonly byte[] _secret;
		private readonly byte[] _secretLength;

		public SshSharedSecretHasher(HashingAlgorithmId algorithm, byte[] secret)
		{
			_transform = new HashingAlgorithm(algorithm).CreateTransform();
			_secret = secret;
			// BitConverter returns the int in machine byte order; the reversal makes the 4-byte
			// length big-endian.
			_secretLength = BitConverter.GetBytes(secret.Length);
			if (BitConverter.IsLittleEndian)
			{
				Array.Reverse(_secretLength, 0, _secretLength.Length);
			}
		}

		public override byte[] ComputeHash(byte[] prefix, byte[] suffix)
		{
			if (prefix != null)
			{
				_transform.Process(prefix, 0, prefix.Length);
			}
			_transform.Process(_secretLength, 0, _secretLength.Length);
			_transform.Process(_secret, 0, _secret.Length);
			if (suffix != null)
			{
				_transform.Process(suffix, 0, suffix.Length);
			}
			byte[] hash = _transform.GetHash();
			_transform.Reset();
			return hash;
		}

		public override void Release()
		{
			_transform.Dispose();
		}
	}

	internal class SshKeyMaterialHasher : SshKeyHasher
	{
		private readonly KeyMaterialDeriver _deriver;
		private readonly HashingAlgorithmId _hashAlgorithm;
		private byte[] _secretPrefix;

		public SshKeyMaterialHasher(KeyMaterialDeriver deriver, HashingAlgorithmId hashAlgorithm)
		{
			_deriver = deriver;
			_hashAlgorithm = hashAlgorithm;
			_secretPrefix = new byte[0];
		}

		/// <summary>
		/// A negative padding adds that many zero bytes after the 4-byte field and raises length by
		/// the same amount. For length 32, padding 1 gives 4 bytes with byte 3 set to 31, and
		/// padding -1 gives 5 bytes with byte 3 set to 33. Only the low 8 bits are stored.
		/// </summary>
		public void SetSecretLength(int length, int padding)
		{
			if (padding < 0)
			{
				padding = -padding;
				length += padding;
			}
			else
			{
				length -= padding;
				padding = 0;
			}
			_secretPrefix = new byte[4 + padding];
			_secretPrefix[3] = (byte)((uint)length);
		}

		public override byte[] ComputeHash(byte[] prefix, byte[] suffix)
		{
			byte[] secretPrepend;
			if (prefix == null)
			{
				secretPrepend = _secretPrefix;
			}
			else
			{
				secretPrepend = new byte[prefix.Length + _secretPrefix.Length];
				Array.Copy(prefix, secretPrepend, prefix.Length);
				_secretPrefix.CopyTo(secretPrepend, prefix.Length);
			}
			var keyDerivationOptions = new KeyDerivationOptions();
			keyDerivationOptions.KeyDerivationFunction = "HASH";
			keyDerivationOptions.HashAlgorithm = _hashAlgorithm;
			keyDerivationOptions.SecretPrepend = secretPrepend;
			keyDerivationOptions.SecretAppend = suffix;
			return _deriver.DeriveKeyMaterial(keyDerivationOptions);
		}

		public override void Release()
		{
			_deriver.Dispose();
		}
	}
}
