namespace Ralvorix.PassiveScanning.Domain.Parsers;

/// <summary>
/// Detects and unwraps GRE remote-mirror tunnels.
/// </summary>
/// <remarks>
/// Remote mirroring wraps every mirrored frame in an outer IP/GRE header. The outer source address
/// is the mirroring switch and the outer protocol is 47 (GRE).
/// The mirrored source MAC never appears at the top of the captured frame, so discovery sees only
/// the mirroring switch itself and every host behind it stays invisible. Stripping the headers
/// restores the original frame and keeps MAC based identification intact.
/// </remarks>
public static class GreTunnelParser
{
	/// <summary>
	/// Returns the mirrored Ethernet frame, or null whenever the outer frame is not IPv4 carrying
	/// GRE with a supported protocol type. Copying the bytes keeps the result independent of the
	/// capture buffer.
	/// </summary>
	public static byte[]? TryExtractInnerFrame(byte[]? packetBytes)
	{
		if (packetBytes == null)
		{
			return null;
		}
		// The offset is worked out before any length check, so the checks below also cover frames
		// shorter than the Ethernet header.
		int ipOffset = GetIpHeaderOffset(packetBytes);
		if (packetBytes.Length < ipOffset + 20)
		{
			return null;
		}
		if ((packetBytes[ipOffset] >> 4 & 0xF) != 4)
		{
			return null;
		}
		int ipHeaderLength = (packetBytes[ipOffset] & 0xF) * 4;
		if (ipHeaderLength < 20)
		{
			return null;
		}
		if (packetBytes.Length < ipOffset + ipHeaderLength)
		{
			return null;
		}
		if (packetBytes[ipOffset + 9] != 47)
		{
			return null;
		}
		int greOffset = ipOffset + ipHeaderLength;
		if (packetBytes.Length < greOffset + 4)
		{
			return null;
		}
		ushort greFlags = (ushort)((packetBytes[greOffset] << 8) | packetBytes[greOffset + 1]);
		// The low three bits hold the GRE version, and anything other than version 0 is rejected.
		if ((greFlags & 7) != 0)
		{
			return null;
		}
		ushort protocolType = (ushort)((packetBytes[greOffset + 2] << 8) | packetBytes[greOffset + 3]);
		bool isErspan = protocolType == 35006;
		bool isErspanType3 = protocolType == 8939;
		bool isTransparentBridging = protocolType == 25944;
		if (!isErspan && !isErspanType3 && !isTransparentBridging)
		{
			return null;
		}
		bool hasChecksum = (greFlags & 0x8000) != 0;
		bool hasKey = (greFlags & 0x2000) != 0;
		bool hasSequence = (greFlags & 0x1000) != 0;
		// Each optional field adds 4 bytes. For example, with both key and sequence set, the
		// header is 4 + 4 + 4 = 12 bytes.
		int greHeaderLength = 4;
		if (hasChecksum)
		{
			greHeaderLength += 4;
		}
		if (hasKey)
		{
			greHeaderLength += 4;
		}
		if (hasSequence)
		{
			greHeaderLength += 4;
		}
		int innerOffset = greOffset + greHeaderLength;
		if (isErspanType3)
		{
			if (packetBytes.Length < innerOffset + 12)
			{
				return null;
			}
			// The 12 byte type 3 header is checked first. Its word at offset 8 carries the frame
			// type in bits 10 to 14 and the subheader flag in bit 0.
			int flagsOffset = innerOffset + 8;
			uint erspanFlags = (uint)(packetBytes[flagsOffset] << 24) | (uint)(packetBytes[flagsOffset + 1] << 16) | (uint)(packetBytes[flagsOffset + 2] << 8) | packetBytes[flagsOffset + 3];
			if (((erspanFlags >> 10) & 0x1Fu) != 0)
			{
				return null;
			}
			// Bits 11 and 12 of the first word must be zero; any other value is rejected.
			if (((((packetBytes[innerOffset] << 24) | (packetBytes[innerOffset + 1] << 16) | (packetBytes[innerOffset + 2] << 8) | packetBytes[innerOffset + 3]) >>> 11) & 3) != 0)
			{
				return null;
			}
			bool hasSubheader = (erspanFlags & 1) != 0;
			if (hasSubheader && packetBytes.Length < innerOffset + 12 + 8)
			{
				return null;
			}
			innerOffset += 12;
			if (hasSubheader)
			{
				innerOffset += 8;
			}
		}
		else if (isErspan && hasSequence)
		{
			if (packetBytes.Length < innerOffset + 8)
			{
				return null;
			}
			innerOffset += 8;
		}
		// At least two MAC addresses and an EtherType must remain, which is 6 + 6 + 2 = 14 bytes.
		if (packetBytes.Length < innerOffset + 6 + 6 + 2)
		{
			return null;
		}
		int innerLength = packetBytes.Length - innerOffset;
		byte[] innerFrame = new byte[innerLength];
		Buffer.BlockCopy(packetBytes, innerOffset, innerFrame, 0, innerLength);
		return innerFrame;
	}

	/// <summary>
	/// A 0x8100 tag moves the IP header from 14 to 18. A frame too short to show the tag defaults
	/// to 14, and the caller's length check then rejects it.
	/// </summary>
	private static int GetIpHeaderOffset(byte[] packetBytes)
	{
		if (packetBytes.Length < 14)
		{
			return 14;
		}
		if ((ushort)((packetBytes[12] << 8) | packetBytes[13]) == 33024 && packetBytes.Length >= 18)
		{
			return 18;
		}
		return 14;
	}
}
