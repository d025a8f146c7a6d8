namespace Rebex.Net
{
	/// <summary>
	/// A TLS handshake message (RFC 5246 7.4): the message type byte and the 3-byte length of the
	/// body, then the body, which the derived message writes after calling BC.
	/// </summary>
	internal abstract class YZO
	{
		private readonly BVO _type;

		protected YZO(BVO type)
		{
			_type = type;
		}

		/// <summary>
		/// The length of the whole message, the 4-byte header included.
		/// </summary>
		public abstract int Length { get; }

		/// <summary>
		/// Writes the header.
		/// </summary>
		public virtual void BC(byte[] buffer, int offset)
		{
			int bodyLength = Length - 4;
			buffer[offset] = (byte)_type;
			buffer[offset + 1] = (byte)(bodyLength >> 16);
			buffer[offset + 2] = (byte)(bodyLength >> 8);
			buffer[offset + 3] = (byte)bodyLength;
		}
	}
}
