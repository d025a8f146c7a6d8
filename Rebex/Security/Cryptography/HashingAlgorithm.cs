using System;
using System.Security.Cryptography;

namespace Rebex.Security.Cryptography
{
	/// <summary>
	/// Hash (and keyed HMAC) algorithm on top of the managed .NET implementations.
	/// </summary>
	public class HashingAlgorithm
	{
		private readonly HashingAlgorithmId _id;

		public HashingAlgorithm(HashingAlgorithmId id)
		{
			// the high bits carry flags (e.g. 0x10000 for MD5 used outside FIPS mode)
			_id = (HashingAlgorithmId)((int)id & 0xFFFF);
			GetName(_id);
		}

		public HashingAlgorithmKeyMode KeyMode { get; set; }

		public byte[] Key { get; set; }

		/// <summary>
		/// Makes the algorithm a keyed HMAC with the given key.
		/// </summary>
		public void SetKey(byte[] key)
		{
			KeyMode = HashingAlgorithmKeyMode.HMAC;
			Key = key;
		}

		internal static HashAlgorithmName GetName(HashingAlgorithmId id)
		{
			switch (id)
			{
				case HashingAlgorithmId.MD5: return HashAlgorithmName.MD5;
				case HashingAlgorithmId.SHA1: return HashAlgorithmName.SHA1;
				case HashingAlgorithmId.SHA256: return HashAlgorithmName.SHA256;
				case HashingAlgorithmId.SHA384: return HashAlgorithmName.SHA384;
				case HashingAlgorithmId.SHA512: return HashAlgorithmName.SHA512;
				default: throw new CryptographicException("Unsupported hash algorithm.");
			}
		}

		public IHashTransform CreateTransform()
		{
			HashAlgorithmName name = GetName(_id);
			IncrementalHash hash = KeyMode == HashingAlgorithmKeyMode.HMAC
				? IncrementalHash.CreateHMAC(name, Key ?? new byte[0])
				: IncrementalHash.CreateHash(name);
			return new Transform(hash);
		}

		public byte[] ComputeHash(byte[] data)
		{
			using (IHashTransform transform = CreateTransform())
			{
				transform.Process(data, 0, data.Length);
				return transform.GetHash();
			}
		}

		public static byte[] ComputeHash(HashingAlgorithmId id, byte[] data)
		{
			return new HashingAlgorithm(id).ComputeHash(data);
		}

		private sealed class Transform : IHashTransform
		{
			private readonly IncrementalHash _hash;

			public Transform(IncrementalHash hash) { _hash = hash; }

			public int HashSize { get { return _hash.HashLengthInBytes * 8; } }

			public void Process(byte[] buffer, int offset, int count) { _hash.AppendData(buffer, offset, count); }

			public byte[] GetHash() { return _hash.GetHashAndReset(); }

			public void Reset() { _hash.GetHashAndReset(); }

			public void Dispose() { _hash.Dispose(); }
		}
	}
}
