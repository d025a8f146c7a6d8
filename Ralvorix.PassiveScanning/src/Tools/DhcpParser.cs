/*
 * Walks a byte buffer as consecutive records and lazily yields each record's leading big-endian
 * 16-bit value as text.
 */
using System.Collections.Generic;

namespace Ralvorix.PassiveScanning.Tools;

internal static class DhcpParser
{
	internal static IEnumerable<string> GetDhcpVendorParameters(byte[] captureBytes)
	{
		int offset = 0;
		while (offset < captureBytes.Length)
		{
			if (captureBytes.Length - offset < 2 * sizeof(short))
				yield break;

			short recordLen = BigEndianBitConverter.ToShort(captureBytes, offset);
			offset += sizeof(short);
			short serialLen = BigEndianBitConverter.ToShort(captureBytes, offset);
			if (serialLen < 0)
				yield break;

			// Skips the second length field and the serialLen bytes it counts; e.g. serialLen 3
			// read at offset 2 moves offset to 7.
			offset += sizeof(short) + serialLen;

			yield return recordLen.ToString();
		}
	}
}
