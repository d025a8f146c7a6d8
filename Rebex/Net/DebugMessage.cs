using System.Globalization;
using System.Text;

namespace Rebex.Net
{
	/// <summary>
	/// Represents the SSH_MSG_DEBUG packet.
	/// </summary>
	internal class DebugMessage : TransportMessage
	{
		// message code of SSH_MSG_DEBUG
		private const byte MessageCode = 4;

		private bool alwaysDisplay;
		private string message;
		private string languageTag;

		/// <summary>
		/// Gets debug message contents.
		/// </summary>
		public string Message
		{
			get { return this.message; }
		}

		public DebugMessage(byte[] buffer, int start, int count, Encoding encoding)
		{
			var reader = new TransportMessageReader(buffer, start, count, encoding);

			var messageCode = reader.ReadByte();
			if (messageCode != MessageCode)
				throw new SshException(SSO.Q, string.Format(CultureInfo.InvariantCulture, "Unexpected packet {0}.", messageCode));

			this.alwaysDisplay = reader.ReadBoolean();
			this.message = reader.ReadString();
			this.languageTag = reader.ReadString();
		}
	}
}
