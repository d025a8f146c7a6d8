using System.Globalization;
using System.Text;

namespace Rebex.Net
{
	/// <summary>
	/// Represents the SSH_MSG_IGNORE packet.
	/// </summary>
	internal class XNO : EK
	{
		// message code of SSH_MSG_IGNORE
		private const byte MessageCode = 2;

		/// <summary>
		/// Empty packet.
		/// </summary>
		public static readonly XNO Empty = new XNO(new byte[0]);


		private byte[] data;


		/// <summary>
		/// Initializes SSH_MSG_IGNORE packet with the specified data.
		/// </summary>
		public XNO(byte[] data)
		{
			this.data = data;
		}

		public XNO(byte[] buffer, int start, int count, Encoding encoding)
		{
			var reader = new LK(buffer, start, count, encoding);

			var messageCode = reader.N();
			if (messageCode != MessageCode)
				throw new SshException(SSO.Q, string.Format(CultureInfo.InvariantCulture, "Unexpected packet {0}.", messageCode));

			this.data = reader.B();
		}


		/// <summary>
		/// Writes the packet in a supplied stream.
		/// </summary>
		/// <param name="stream">Stream to write the packet into.</param>
		public override void XY(NK stream)
		{
			XY(stream, MessageCode);

			if (this.data != null)
				XY(stream, this.data, false);
			else
				XY(stream, 0u);
		}
	}
}
