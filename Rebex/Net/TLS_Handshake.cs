using Rebex.Security.Certificates;

namespace Rebex.Net
{
	/// <summary>
	/// A TLS handshake message (RFC 5246 7.4): the message type byte and the 3-byte length of the
	/// body, then the body, which the derived message writes after calling Write.
	/// </summary>
	internal abstract class TLS_Handshake
	{
		private readonly Handshake _type;

		protected TLS_Handshake(Handshake type)
		{
			_type = type;
		}

		/// <summary>
		/// The length of the whole message, the 4-byte header included.
		/// </summary>
		public abstract int Length { get; }

		/// <summary>
		/// Reads the signature algorithm pair of TLS 1.2 (RFC 5246 7.4.1.4.1: hash byte, then signature byte) at
		/// position and moves past it.
		/// </summary>
		public static void ReadSignatureAlgorithm(byte[] buffer, ref int position, out SignatureHashAlgorithm? hash, out KeyAlgorithm? key)
		{
			if (position + 2 > buffer.Length)
				throw new TlsException(AlertDescription.DecodeError, "Invalid signature algorithm.");
			switch (buffer[position])
			{
				case 1: hash = SignatureHashAlgorithm.MD5; break;
				case 2: hash = SignatureHashAlgorithm.SHA1; break;
				case 4: hash = SignatureHashAlgorithm.SHA256; break;
				case 5: hash = SignatureHashAlgorithm.SHA384; break;
				case 6: hash = SignatureHashAlgorithm.SHA512; break;
				default: hash = SignatureHashAlgorithm.Unsupported; break;
			}
			switch (buffer[position + 1])
			{
				case 1: key = KeyAlgorithm.RSA; break;
				case 2: key = KeyAlgorithm.DSA; break;
				default: key = KeyAlgorithm.Unsupported; break;
			}
			position += 2;
		}

		/// <summary>
		/// Writes the signature algorithm pair of TLS 1.2 at offset and moves past it.
		/// </summary>
		public static void WriteSignatureAlgorithm(SignatureHashAlgorithm hash, KeyAlgorithm key, byte[] buffer, ref int offset)
		{
			switch (hash)
			{
				case SignatureHashAlgorithm.MD5: buffer[offset] = 1; break;
				case SignatureHashAlgorithm.SHA1: buffer[offset] = 2; break;
				case SignatureHashAlgorithm.SHA256: buffer[offset] = 4; break;
				case SignatureHashAlgorithm.SHA384: buffer[offset] = 5; break;
				case SignatureHashAlgorithm.SHA512: buffer[offset] = 6; break;
				default: throw new TlsException(AlertDescription.InternalError, "Unsupported hash algorithm.");
			}
			switch (key)
			{
				case KeyAlgorithm.RSA: buffer[offset + 1] = 1; break;
				case KeyAlgorithm.DSA: buffer[offset + 1] = 2; break;
				default: throw new TlsException(AlertDescription.InternalError, "Unsupported key algorithm.");
			}
			offset += 2;
		}

		/// <summary>
		/// Writes the header.
		/// </summary>
		public virtual void Write(byte[] buffer, int offset)
		{
			int bodyLength = Length - 4;
			buffer[offset] = (byte)_type;
			buffer[offset + 1] = (byte)(bodyLength >> 16);
			buffer[offset + 2] = (byte)(bodyLength >> 8);
			buffer[offset + 3] = (byte)bodyLength;
		}
	}
}
