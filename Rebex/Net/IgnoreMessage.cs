using System.Globalization;
using System.Text;

namespace Rebex.Net
{
	/// <summary>
	/// Represents the SSH_MSG_IGNORE packet.
	/// </summary>
	internal class IgnoreMessage : TransportMessage
	{
		// message code of SSH_MSG_IGNORE
		private const byte MessageCode = 2;

		/// <summary>
		/// Empty packet.
		/// </summary>
		public static readonly IgnoreMessage Empty = new IgnoreMessage(new byte[0]);


		private byte[] data;


		/// <summary>
		/// Initializes SSH_MSG_IGNORE packet with the specified data.
		/// </summary>
		public IgnoreMessage(byte[] data)
		{
			this.data = data;
		}

		public IgnoreMessage(byte[] buffer, int start, int count, Encoding encoding)
		{
			var reader = new TransportMessageReader(buffer, start, count, encoding);

			var messageCode = reader.ReadByte();
			if (messageCode != MessageCode)
				throw new SshException(SSO.Q, string.Format(CultureInfo.InvariantCulture, "Unexpected packet {0}.", messageCode));

			this.data = reader.ReadStringRaw();
		}


		/// <summary>
		/// Writes the packet in a supplied stream.
		/// </summary>
		/// <param name="stream">Stream to write the packet into.</param>
		public override void Write(TransportMessageWriter stream)
		{
			WriteValue(stream, MessageCode);

			if (this.data != null)
				WriteValue(stream, this.data, false);
			else
				WriteValue(stream, 0u);
		}
	}
}
