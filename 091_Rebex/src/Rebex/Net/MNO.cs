using System.Globalization;
using System.Text;

namespace Rebex.Net
{
	/// <summary>
	/// Represents the SSH_MSG_DEBUG packet.
	/// </summary>
	internal class MNO : EK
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

		public MNO(byte[] buffer, int start, int count, Encoding encoding)
		{
			var reader = new LK(buffer, start, count, encoding);

			var messageCode = reader.N();
			if (messageCode != MessageCode)
				throw new SshException(SSO.Q, string.Format(CultureInfo.InvariantCulture, "Unexpected packet {0}.", messageCode));

			this.alwaysDisplay = reader.V();
			this.message = reader.DC();
			this.languageTag = reader.DC();
		}
	}
}
