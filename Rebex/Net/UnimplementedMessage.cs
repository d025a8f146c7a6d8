using System.Globalization;
using System.Text;

namespace Rebex.Net
{
	/// <summary>
	/// Represents the SSH_MSG_UNIMPLEMENTED packet.
	/// </summary>
	internal class UnimplementedMessage : TransportMessage
	{
		// message code of SSH_MSG_UNIMPLEMENTED
		private const byte MessageCode = 3;

		private uint packetSequenceNumber;


		/// <summary>
		/// Gets sequence number of the unimplemented packet.
		/// </summary>
		public uint PacketSequenceNumber
		{
			get { return this.packetSequenceNumber; }
		}


		/// <summary>
		/// Initializes new instance of <see cref="UnimplementedMessage"/> class.
		/// </summary>
		public UnimplementedMessage(uint packetSequenceNumber)
		{
			this.packetSequenceNumber = packetSequenceNumber;
		}

		public UnimplementedMessage(byte[] buffer, int start, int count, Encoding encoding)
		{
			var reader = new TransportMessageReader(buffer, start, count, encoding);

			var messageCode = reader.ReadByte();
			if (messageCode != MessageCode)
				throw new SshException(SSO.Q, string.Format(CultureInfo.InvariantCulture, "Unexpected packet {0}.", messageCode));

			this.packetSequenceNumber = reader.ReadUInt32();
		}


		/// <summary>
		/// Writes packet contents into a supplied buffer.
		/// </summary>
		/// <param name="stream">Stream to write packet's contents in.</param>
		public override void Write(TransportMessageWriter stream)
		{
			WriteValue(stream, MessageCode);
			WriteValue(stream, this.packetSequenceNumber);
		}
	}
}
