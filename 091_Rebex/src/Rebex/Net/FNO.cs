using System;
using System.Globalization;
using System.Text;

namespace Rebex.Net
{
	/// <summary>
	/// Represents the SSH_MSG_DISCONNECT packet.
	/// </summary>
	internal class FNO : EK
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
		public FNO(uint reasonCode, string description)
		{
			this.reasonCode = reasonCode;
			this.description = description.TrimEnd('.');
			this.languageTag = "";
		}

		public FNO(byte[] buffer, int start, int count, Encoding encoding)
		{
			var reader = new LK(buffer, start, count, encoding);

			var messageCode = reader.N();
			if (messageCode != MessageCode)
				throw new SshException(SSO.Q, string.Format(CultureInfo.InvariantCulture, "Unexpected packet {0}.", messageCode));

			this.reasonCode = reader.Z();
			this.description = reader.DC();
			this.languageTag = reader.DC();
		}


		/// <summary>
		/// Reason code.
		/// </summary>
		public SSO ReasonCode
		{
			get { return (this.reasonCode >= 1 && this.reasonCode <= 15) ? (SSO)this.reasonCode : SSO.D; }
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
		public override void XY(NK stream)
		{
			XY(stream, MessageCode);
			XY(stream, this.reasonCode);
			XY(stream, this.description);
			XY(stream, this.languageTag);
		}
	}
}
