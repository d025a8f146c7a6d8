using System.Globalization;
using System.Text;

namespace Rebex.Net {
#pragma warning restore 1591
#pragma warning restore 1591
	/// <summary>
	/// Carries no fields beyond the type byte 21. Parsing only checks that byte.
	/// </summary>
	internal class NewKeysMessage: TransportMessage {
		public NewKeysMessage() {
		}

		public NewKeysMessage(byte[] data, int offset, int count, Encoding encoding) {
			TransportMessageReader reader = new TransportMessageReader(data, offset, count, encoding);
			byte packetType = reader.ReadByte();
			if (packetType != 21) {
				throw new SshException(SSO.ProtocolError, string.Format(CultureInfo.InvariantCulture, "Unexpected packet {0}.", packetType));
			}
		}

		public override void Write(TransportMessageWriter writer) {
			TransportMessage.WriteValue(writer, 21);
		}
	}

	/// <summary>
	/// Writes type byte 30 followed by the raw value. KexGroupExchangeInitMessage reuses the value with type 32.
	/// </summary>
	internal class KexDhInitMessage: TransportMessage {
		private byte[] data;
		public KexDhInitMessage(byte[] data) {
			this.data = data;
		}

		public override void Write(TransportMessageWriter writer) {
			TransportMessage.WriteValue(writer, 30);
			// The false flag writes the bytes as given, and WriteValue on the string arrays and on the
			// cookie uses other overloads.
			TransportMessage.WriteValue(writer, data, false);
		}

		protected byte[] GetData() {
			return data;
		}
	}

	internal class KexDhReplyMessage: TransportMessage {
		private byte[] hostKey;
		private byte[] serverValue;
		private byte[] signature;

		/// <summary>
		/// expectedType lets subclasses accept a different type byte. The public constructor uses
		/// 31.
		/// </summary>
		protected KexDhReplyMessage(byte[] data, int offset, int count, SshMessageNumber expectedType, Encoding encoding) {
			TransportMessageReader reader = new TransportMessageReader(data, offset, count, encoding);
			byte packetType = reader.ReadByte();
			if (packetType != (byte) expectedType) {
				throw new SshException(SSO.ProtocolError, string.Format(CultureInfo.InvariantCulture, "Unexpected packet {0}.", packetType));
			}

			hostKey = reader.ReadStringRaw();
			serverValue = reader.ReadStringRaw();
			signature = reader.ReadStringRaw();
		}


		public KexDhReplyMessage(byte[] data, int offset, int count, Encoding encoding) : this(data, offset, count, (SshMessageNumber)31, encoding) { }

		public byte[] GetServerValue() {
			return serverValue;
		}

		/// <summary>
		/// A 40-byte signature for an "ssh-dss" key is wrapped with the key type name. Any other
		/// signature is returned unchanged.
		/// </summary>
		public byte[] GetSignature() {
			if (signature.Length == 40) {
				TransportMessageReader reader = new TransportMessageReader(hostKey, 0, hostKey.Length, EncodingTools.ASCII);
				string keyType = reader.ReadString();
				if (keyType == "ssh-dss") {
					TransportMessageWriter writer = new TransportMessageWriter(EncodingTools.ASCII);
					TransportMessage.WriteValue(writer, keyType);
					TransportMessage.WriteValue(writer, signature, false);
					return writer.ToArray();
				}
			}
			return signature;
		}

		public byte[] GetHostKey() {
			return hostKey;
		}
	}

	internal class KexGroupExchangeInitMessage: KexDhInitMessage {
		public KexGroupExchangeInitMessage(byte[] data) : base(data) { }

		public override void Write(TransportMessageWriter writer) {
			TransportMessage.WriteValue(writer, 32);
			byte[] data = GetData();
			TransportMessage.WriteValue(writer, data, false);
		}
	}

	internal class KexGroupExchangeRequestMessage: TransportMessage {
		private int minSize;
		private int preferredSize;
		private int maxSize;
		public KexGroupExchangeRequestMessage(int minSize, int preferredSize, int maxSize) {
			this.minSize = minSize;
			this.preferredSize = preferredSize;
			this.maxSize = maxSize;
		}

		public override void Write(TransportMessageWriter writer) {
			TransportMessage.WriteValue(writer, 34);
			// The sizes are written as unsigned 32-bit values in minimum, preferred, maximum
			// order.
			TransportMessage.WriteValue(writer, (uint)minSize);
			TransportMessage.WriteValue(writer, (uint)preferredSize);
			TransportMessage.WriteValue(writer, (uint)maxSize);
		}
	}

	internal class KexGroupExchangeRequestOldMessage: TransportMessage {
		private int preferredSize;
		public KexGroupExchangeRequestOldMessage(int preferredSize) {
			this.preferredSize = preferredSize;
		}

		/// <summary>
		/// Shares type byte 30 with KexDhInitMessage but writes only the preferred size.
		/// </summary>
		public override void Write(TransportMessageWriter writer) {
			TransportMessage.WriteValue(writer, 30);
			TransportMessage.WriteValue(writer, (uint)preferredSize);
		}
	}
}
