using System;
using Rebex.Security.Certificates;
using Rebex.Security.Cryptography;

namespace Rebex.Net
{
	/// <summary>
	/// The hash a TLS handshake signature is made over: the named hash, or for MD5SHA1 (before TLS 1.2, RFC 4346
	/// 7.4.3) the MD5 and the SHA-1 digests one after the other. Its caller is TLS_ServerKeyExchange.
	/// </summary>
	internal class TlsSignatureHash : IHashTransform
	{
		private readonly IHashTransform[] parts;

		public TlsSignatureHash(SignatureHashAlgorithm algorithm)
		{
			if (algorithm == SignatureHashAlgorithm.MD5SHA1)
			{
				parts = new IHashTransform[] { Create(HashingAlgorithmId.MD5), Create(HashingAlgorithmId.SHA1) };
			}
			else
			{
				parts = new IHashTransform[] { Create(ToHashingAlgorithmId(algorithm)) };
			}
		}

		public int HashSize
		{
			get
			{
				int size = 0;
				foreach (IHashTransform part in parts)
					size += part.HashSize;
				return size;
			}
		}

		public void Process(byte[] buffer, int offset, int count)
		{
			foreach (IHashTransform part in parts)
				part.Process(buffer, offset, count);
		}

		public byte[] GetHash()
		{
			byte[] result = new byte[0];
			foreach (IHashTransform part in parts)
				result = ByteArrayTools.Concatenate(result, part.GetHash());
			return result;
		}

		public void Reset()
		{
			foreach (IHashTransform part in parts)
				part.Reset();
		}

		public void Dispose()
		{
			foreach (IHashTransform part in parts)
				part.Dispose();
		}

		private static IHashTransform Create(HashingAlgorithmId id)
		{
			return new HashingAlgorithm(id).CreateTransform();
		}

		private static HashingAlgorithmId ToHashingAlgorithmId(SignatureHashAlgorithm algorithm)
		{
			switch (algorithm)
			{
				case SignatureHashAlgorithm.MD5: return HashingAlgorithmId.MD5;
				case SignatureHashAlgorithm.SHA1: return HashingAlgorithmId.SHA1;
				case SignatureHashAlgorithm.SHA256: return HashingAlgorithmId.SHA256;
				case SignatureHashAlgorithm.SHA384: return HashingAlgorithmId.SHA384;
				case SignatureHashAlgorithm.SHA512: return HashingAlgorithmId.SHA512;
				default: throw new TlsException(AlertDescription.InternalError, "Unsupported hash algorithm.");
			}
		}
	}
}
