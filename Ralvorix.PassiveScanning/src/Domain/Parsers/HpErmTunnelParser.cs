namespace Ralvorix.PassiveScanning.Domain.Parsers
{
	/// <summary>
	/// Detects and unwraps HP <c>ip span ... type erspan</c> (Encapsulated Remote Mirroring) tunnels.
	/// </summary>
	/// <remarks>
	/// HP wraps each mirrored frame in an outer IPv4/UDP header and a 12 octet HP base header, not in
	/// GRE. The outer source address is the mirroring switch and the mirrored source MAC never appears
	/// at the top of the captured frame, so discovery sees only the mirroring switch itself and every
	/// host behind it stays invisible. Stripping the headers restores the original frame.
	/// </remarks>
	public static class HpErmTunnelParser
	{
		public const ushort DefaultPort = 7932;
		/// <summary>
		/// innerFrame is set only when the result is Unwrapped. Any other result leaves it null.
		/// </summary>
		public static HpErmFrameResult TryExtractInnerFrame(byte[] packetBytes, ushort mirrorPort, out byte[] innerFrame)
		{
			innerFrame = null;
			if (packetBytes == null || packetBytes.Length < 14)
				return HpErmFrameResult.NotHpErm;

			int offset = 14;
			if (ReadUInt16(packetBytes, 12) == 0x8100)
			{
				if (packetBytes.Length < 18)
					return HpErmFrameResult.NotHpErm;
				offset += 4;
			}

			if (packetBytes.Length < offset + 20)
				return HpErmFrameResult.NotHpErm;
			if ((packetBytes[offset] >> 4) != 4)
				return HpErmFrameResult.NotHpErm;

			var ipHeaderLength = (packetBytes[offset] & 0x0F) * 4;
			if (ipHeaderLength < 20)
				return HpErmFrameResult.NotHpErm;

			if (packetBytes[offset + 9] != 17)
				return HpErmFrameResult.NotHpErm;

			// Any nonzero fragment offset means this is a later fragment with no UDP header, so it
			// is not recognised at all. A first fragment is recognised, but is reported as
			// Fragmented.
			var flags = ReadUInt16(packetBytes, offset + 6);
			var moreFragments = (flags & 0x2000) != 0;
			if ((flags & 0x1FFF) != 0)
				return HpErmFrameResult.NotHpErm;

			var udp = offset + ipHeaderLength;
			if (packetBytes.Length < udp + 8)
				return HpErmFrameResult.NotHpErm;

			if (ReadUInt16(packetBytes, udp + 2) != mirrorPort)
				return HpErmFrameResult.NotHpErm;
			if (moreFragments)
				return HpErmFrameResult.Fragmented;

			// The UDP length field counts its own 8 byte header. So with hpLength 100, the
			// Ethernet payload is 100 - 8 - 12 = 80 bytes.
			var hpLength = ReadUInt16(packetBytes, udp + 4);
			if (hpLength < 8 || udp + hpLength > packetBytes.Length)
				return HpErmFrameResult.BadLength;

			var hpHeader = udp + 8;
			var ethernetStart = hpHeader + 12;
			var ethernetLength = (udp + hpLength) - ethernetStart;
			if (ethernetLength < 14)
				return HpErmFrameResult.NotAnEthernetFrame;

			// The first 8 bytes of the HP header must be zero, and the remaining 4 are not
			// checked.
			for (var i = 0; i < 8; i++)
			{
				if (packetBytes[hpHeader + i] != 0)
					return HpErmFrameResult.UnknownHeader;
			}

			// A valid source address can never be a multicast or a broadcast address.
			if ((packetBytes[ethernetStart + 6] & 0x01) != 0)
				return HpErmFrameResult.NotAnEthernetFrame;

			innerFrame = new byte[ethernetLength];
			Buffer.BlockCopy(packetBytes, ethernetStart, innerFrame, 0, ethernetLength);
			return HpErmFrameResult.Unwrapped;
		}

		private static ushort ReadUInt16(byte[] data, int offset) => (ushort)((data[offset] << 8) | data[offset + 1]);
	}
}
