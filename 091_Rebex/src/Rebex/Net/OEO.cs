using System.Globalization;
using System.Text;

namespace Rebex.Net {
#pragma warning restore 1591
#pragma warning restore 1591
	/// <summary>
	/// Carries no fields beyond the type byte 21. Parsing only checks that byte.
	/// </summary>
	internal class OEO: EK {
		public OEO() {
		}

		public OEO(byte[] data, int offset, int count, Encoding encoding) {
			LK reader = new LK(data, offset, count, encoding);
			byte packetType = reader.N();
			if (packetType != (byte)21) {
				throw new SshException(SSO.ProtocolError, string.Format(CultureInfo.InvariantCulture, "Unexpected packet {0}.", packetType));
			}
		}

		public override void XY(NK writer) {
			EK.XY(writer, (byte)21);
		}
	}

	/// <summary>
	/// Writes type byte 30 followed by the raw value. JEO reuses the value with type 32.
	/// </summary>
	internal class AEO: EK {
		private byte[] data;
		public AEO(byte[] data) {
			this.data = data;
		}

		public override void XY(NK writer) {
			EK.XY(writer, (byte)30);
			// The false flag writes the bytes as given, and XY on the string arrays and on the
			// cookie uses other overloads.
			EK.XY(writer, data, false);
		}

		protected byte[] PO() {
			return data;
		}
	}

	internal class TEO: EK {
		private byte[] hostKey;
		private byte[] serverValue;
		private byte[] signature;

		/// <summary>
		/// expectedType lets subclasses accept a different type byte. The public constructor uses
		/// 31.
		/// </summary>
		protected TEO(byte[] data, int offset, int count, BNO expectedType, Encoding encoding) {
			LK reader = new LK(data, offset, count, encoding);
			byte packetType = reader.N();
			if (packetType != (byte) expectedType) {
				throw new SshException(SSO.ProtocolError, string.Format(CultureInfo.InvariantCulture, "Unexpected packet {0}.", packetType));
			}

			hostKey = reader.B();
			serverValue = reader.B();
			signature = reader.B();
		}


		public TEO(byte[] data, int offset, int count, Encoding encoding) : this(data, offset, count, (BNO)31, encoding) { }

		public byte[] IO() {
			return serverValue;
		}

		/// <summary>
		/// A 40-byte signature for an "ssh-dss" key is wrapped with the key type name. Any other
		/// signature is returned unchanged.
		/// </summary>
		public byte[] BO() {
			if (signature.Length == 40) {
				LK reader = new LK(hostKey, 0, hostKey.Length, EncodingTools.ASCII);
				string keyType = reader.DC();
				if (keyType == "ssh-dss") {
					NK writer = new NK(EncodingTools.ASCII);
					EK.XY(writer, keyType);
					EK.XY(writer, signature, false);
					return writer.ToArray();
				}
			}
			return signature;
		}

		public byte[] FO() {
			return hostKey;
		}
	}

	internal class JEO: AEO {
		public JEO(byte[] data) : base(data) { }

		public override void XY(NK writer) {
			EK.XY(writer, (byte)32);
			byte[] data = PO();
			EK.XY(writer, data, false);
		}
	}

	internal class REO: EK {
		private int minSize;
		private int preferredSize;
		private int maxSize;
		public REO(int minSize, int preferredSize, int maxSize) {
			this.minSize = minSize;
			this.preferredSize = preferredSize;
			this.maxSize = maxSize;
		}

		public override void XY(NK writer) {
			EK.XY(writer, (byte)34);
			// The sizes are written as unsigned 32-bit values in minimum, preferred, maximum
			// order.
			EK.XY(writer, (uint)minSize);
			EK.XY(writer, (uint)preferredSize);
			EK.XY(writer, (uint)maxSize);
		}
	}

	internal class QEO: EK {
		private int preferredSize;
		public QEO(int preferredSize) {
			this.preferredSize = preferredSize;
		}

		/// <summary>
		/// Shares type byte 30 with AEO but writes only the preferred size.
		/// </summary>
		public override void XY(NK writer) {
			EK.XY(writer, (byte)30);
			EK.XY(writer, (uint)preferredSize);
		}
	}
}
