using System;

namespace Ralvorix.PassiveScanning.Domain.Parsers
{
	/// <summary>
	/// Utility class to parse GRE/ERSPAN (Encapsulated Remote Switched Port ANalyzer) frames and extract the inner LAN frame.
	///
	/// Expected captured frame layout:
	/// - Outer Ethernet (14 bytes)
	/// - Outer IPv4 (header length taken from the IHL field)
	/// - GRE base header (4 bytes) where protocolType is one of:
	///   - 0x88BE ERSPAN Type II
	///   - 0x22EB ERSPAN Type III
	/// - When C/K/S flags are set in the GRE base header, an optional 4-byte field follows for each of them
	/// - ERSPAN header depends on type:
	///   - Type II: 8 bytes, skipped when the GRE sequence flag is set
	///   - Type III: 12 bytes base + optional Platform Specific SubHeader (8 bytes) if O=1
	/// - Inner Ethernet frame follows the ERSPAN header.
	///
	/// Note: If the outer frame carries a VLAN tag (0x8100 at offset 12-13),
	/// the outer IP header will begin at 18 instead of 14.
	///
	/// This class returns only the inner LAN frame bytes if successfully parsed. Otherwise null.
	/// </summary>
	public static class GreErspanParser
	{
		/// <summary>
		/// Try to extract the inner Ethernet frame payload from an ERSPAN-encapsulated packet.
		/// </summary>
		/// <param name="packetBytes">Full captured packet bytes (starting at the outer Ethernet header).</param>
		/// <returns>Inner Ethernet frame bytes (starting at inner Ethernet) or null if not ERSPAN or not parseable.</returns>
		public static byte[] TryExtractInnerFrame(byte[] packetBytes)
		{
			if (packetBytes == null)
				return null;

			// Determine start of Outer IP header (account for optional VLAN tag +4)
			int ethStart = GetEthernetStart(packetBytes);
			if (packetBytes.Length < ethStart + 20)
			{
				// Not enough to contain outer IPv4 header
				return null;
			}

			// Outer IPv4 header starts after Outer Ethernet header
			int ipHeaderStart = ethStart;

			int version = (packetBytes[ipHeaderStart] >> 4) & 0x0F;
			if (version != 4)
			{
				// Not IPv4
				return null;
			}

			// IHL counts 32-bit words, so a nibble of 5 gives 20 bytes and 15 gives the maximum of
			// 60; values below 5 cannot form a valid header.
			int ipHeaderLen = (packetBytes[ipHeaderStart] & 0x0F) * 4;
			if (ipHeaderLen < 20)
			{
				return null;
			}
			if (packetBytes.Length < ipHeaderStart + ipHeaderLen)
			{
				return null;
			}

			// Protocol field is at offset 9 in IPv4 header
			byte protocol = packetBytes[ipHeaderStart + 9];
			if (protocol != 47) // GRE
			{
				return null;
			}

			// GRE base header starts right after the IPv4 header
			int greStart = ipHeaderStart + ipHeaderLen;
			if (packetBytes.Length < greStart + 4)
			{
				return null;
			}

			// GRE Base Header (RFC 2890, RFC 1701):
			// Bit layout (16 bits): C K S (3 flags), Reserved0(9), Version(3)
			ushort greFlagsAndVersion = (ushort)((packetBytes[greStart] << 8) | packetBytes[greStart + 1]);

			// Version must be 0; mask low 3 bits (Version 0) => (flags & 0x0007) must be 0
			int greVersion = greFlagsAndVersion & 0x0007;
			if (greVersion != 0)
			{
				// Not a plain GRE (version != 0), cannot safely parse with our simplified logic
				return null;
			}

			ushort protocolType = (ushort)((packetBytes[greStart + 2] << 8) | packetBytes[greStart + 3]);

			// Recognized ERSPAN protocol types:
			// - 0x88BE: ERSPAN Type II
			// - 0x22EB: ERSPAN Type III
			const ushort PROTO_TEB = 0x88BE;    // ERSPAN Type II
			const ushort PROTO_ERSPAN = 0x22EB; // ERSPAN Type III

			bool isTEB = protocolType == PROTO_TEB;
			bool isERSPAN = protocolType == PROTO_ERSPAN;
			if (!isTEB && !isERSPAN)
			{
				// Not ERSPAN
				return null;
			}

			// GRE flags (high byte of first 16 bits):
			bool hasChecksum = (greFlagsAndVersion & 0x8000) != 0; // C
			bool hasKey = (greFlagsAndVersion & 0x2000) != 0;      // K
			bool hasSequence = (greFlagsAndVersion & 0x1000) != 0; // S

			// Each flag set among C, K and S appends one 4-byte word after the base header, so
			// with C and S set the ERSPAN header starts at greStart + 12.
			int paddingAfterGre = 4; // GRE base header
			if (hasChecksum)
				paddingAfterGre += 4;
			if (hasKey)
				paddingAfterGre += 4;
			if (hasSequence)
				paddingAfterGre += 4;

			// The reserved bit 0x4000 is not examined, so it adds no bytes to the offset.
			int erspanStart = greStart + paddingAfterGre;
			int innerEthernetOffset = erspanStart;

			if (isERSPAN)
			{
				// ERSPAN Type III:
				// - GRE protocol type is 0x22EB
				// - ERSPAN header is 12 bytes (base). If O=1 (Platform specific sub-header present), an extra 8 bytes follows.

				if (packetBytes.Length < erspanStart + 12)
				{
					return null; // not enough bytes for ERSPAN base header
				}

				// Last 4 bytes of the ERSPAN Type III base header (holds the O flag in its lowest bit).
				uint erspanSubHeaderWord =
					((uint)packetBytes[erspanStart + 8] << 24) |
					((uint)packetBytes[erspanStart + 9] << 16) |
					((uint)packetBytes[erspanStart + 10] << 8) |
					packetBytes[erspanStart + 11];

				// Bits 10-14 of this word must all be 0 for the frames we accept.
				if (((erspanSubHeaderWord >> 10) & 0x1F) != 0)
				{
					return null;
				}

				int erspanContainerHeader =
					(packetBytes[erspanStart] << 24) |
					(packetBytes[erspanStart + 1] << 16) |
					(packetBytes[erspanStart + 2] << 8) |
					(packetBytes[erspanStart + 3]);

				// Bits 11-12 of the first Type III word must be zero; any other value rejects the
				// packet here rather than letting it be handed on as an untagged frame.
				if (((erspanContainerHeader >> 11) & 0x3) != 0)
				{
					// Encapsulation bits must be 0 for an untagged mirrored frame
					return null;
				}

				// The O flag is the lowest bit of the third Type III word; when set, the 8-byte
				// sub-header is skipped, so the inner frame begins 20 bytes after erspanStart
				// instead of 12.
				bool optSubHeaderHere = (erspanSubHeaderWord & 0x1) != 0;
				if (optSubHeaderHere && packetBytes.Length < erspanStart + 12 + 8)
				{
					return null;
				}

				// The inner L2 frame follows the 12-byte ERSPAN base header.
				innerEthernetOffset += 12;

				// If the ERSPAN base header indicates the presence of the Platform specific sub-header, its 8 bytes must be skipped
				if (optSubHeaderHere)
				{
					innerEthernetOffset += 8;
				}
			}
			else if (hasSequence)
			{
				// ERSPAN Type II:
				// - GRE protocol type is 0x88BE
				// - With the sequence flag set, an 8-byte ERSPAN header precedes the inner Ethernet frame
				if (packetBytes.Length < innerEthernetOffset + 8)
				{
					return null;
				}
				// Without the sequence flag no ERSPAN header is skipped, so the inner frame is
				// taken to begin directly after the GRE header.
				innerEthernetOffset += 8;
			}

			// Need at least inner Ethernet
			if (packetBytes.Length < innerEthernetOffset + 14)
			{
				return null;
			}

			// If everything checks out, return the inner Ethernet frame (from offset innerEthernetOffset to the end)
			int innerLength = packetBytes.Length - innerEthernetOffset;
			// The result is a fresh copy, so callers may keep or modify it without touching
			// packetBytes.
			byte[] innerFrame = new byte[innerLength];
			Buffer.BlockCopy(packetBytes, innerEthernetOffset, innerFrame, 0, innerLength);
			return innerFrame;
		}

		// Returns the starting offset of the outer IP header within the provided byte array.
		// Accounts for an additional 4-byte VLAN tag (0x8100) if present.
		private static int GetEthernetStart(byte[] captureBytes)
		{
			// Too short to read the EtherType, so the untagged offset is returned and the caller's
			// length check rejects the packet.
			if (captureBytes.Length < 14)
			{
				return 14;
			}

			ushort type = (ushort)((captureBytes[12] << 8) | captureBytes[13]);
			// A VLAN tag adds 4 bytes, making IPv4 start at 18
			if (type == 0x8100 && captureBytes.Length >= 18)
			{
				return 18;
			}

			return 14;
		}
	}
}
