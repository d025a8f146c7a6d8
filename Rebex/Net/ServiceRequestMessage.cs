using System.Globalization;
using System.Text;

namespace Rebex.Net
{
	/// <summary>
	/// Represents the SSH_MSG_SERVICE_REQUEST packet.
	/// </summary>
	internal class ServiceRequestMessage : TransportMessage
	{
		// message code of SSH_MSG_SERVICE_REQUEST
		private const byte MessageCode = 5;

		private string serviceName;

		/// <summary>
		/// Creates instance for the specified service.
		/// </summary>
		/// <param name="name">Service name.</param>
		public ServiceRequestMessage(string name)
		{
			this.serviceName = name;
		}

		public ServiceRequestMessage(byte[] buffer, int start, int count, Encoding encoding)
		{
			var reader = new TransportMessageReader(buffer, start, count, encoding);

			var messageCode = reader.ReadByte();
			if (messageCode != MessageCode)
				throw new SshException(SSO.Q, string.Format(CultureInfo.InvariantCulture, "Unexpected packet {0}.", messageCode));

			this.serviceName = reader.ReadString();
		}


		/// <summary>
		/// Writes packet contents into a supplied buffer.
		/// </summary>
		/// <param name="stream">Stream to write packet's contents in.</param>
		public override void Write(TransportMessageWriter stream)
		{
			WriteValue(stream, MessageCode);
			WriteValue(stream, this.serviceName);
		}
	}
}
