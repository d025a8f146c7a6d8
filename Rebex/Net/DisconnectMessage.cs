using System;
using System.Globalization;
using System.Text;

namespace Rebex.Net
{
	/// <summary>
	/// Represents the SSH_MSG_DISCONNECT packet.
	/// </summary>
	internal class DisconnectMessage : TransportMessage
	{
		// message code of SSH_MSG_DISCONNECT
		private const byte MessageCode = 1;

		private uint reasonCode;
		private string description;
		private string languageTag;


		/// <summary>
		/// Creates instance from <see cref="SSO"/> code and optional message.
		/// </summary>
		/// <param name="reasonCode">SSO code.</param>
		/// <param name="description">Description of the packet.</param>
		public DisconnectMessage(uint reasonCode, string description)
		{
			this.reasonCode = reasonCode;
			this.description = description.TrimEnd('.');
			this.languageTag = "";
		}

		public DisconnectMessage(byte[] buffer, int start, int count, Encoding encoding)
		{
			var reader = new TransportMessageReader(buffer, start, count, encoding);

			var messageCode = reader.ReadByte();
			if (messageCode != MessageCode)
				throw new SshException(SSO.Q, string.Format(CultureInfo.InvariantCulture, "Unexpected packet {0}.", messageCode));

			this.reasonCode = reader.ReadUInt32();
			this.description = reader.ReadString();
			this.languageTag = reader.ReadString();
		}


		/// <summary>
		/// Reason code.
		/// </summary>
		public SSO ReasonCode
		{
			get { return (this.reasonCode >= 1 && this.reasonCode <= 15) ? (SSO)this.reasonCode : SSO.Unknown; }
		}

		/// <summary>
		/// Reason message.
		/// </summary>
		public string Description
		{
			get { return this.description; }
		}

		/// <summary>
		/// Writes the packet in a supplied stream.
		/// </summary>
		/// <param name="stream">Stream to write the packet into.</param>
		public override void Write(TransportMessageWriter stream)
		{
			WriteValue(stream, MessageCode);
			WriteValue(stream, this.reasonCode);
			WriteValue(stream, this.description);
			WriteValue(stream, this.languageTag);
		}
	}
}
