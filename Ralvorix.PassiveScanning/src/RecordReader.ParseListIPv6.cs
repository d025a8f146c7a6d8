/*
 * Reads entries of a big-endian 16-bit number, a 16-bit length and that many bytes, yielding each
 * number as text.
 */
using Ralvorix.PassiveScanning.Tools;
using System.Collections.Generic;

internal static partial class RecordReader
{
    private static IEnumerable<string> ParseListIPv6(byte[] data)
    {
        var current = 0;
        while (current < data.Length)
        {
            // A tail too short for both headers ends the sequence quietly.
            if (data.Length - current < 4)
            {
                yield break;
            }

            var firstNumber = BigEndianBitConverter.ToShort(data, current);
            current += 2;
            var length = (ushort)BigEndianBitConverter.ToShort(data, current);
            // Skips the length field and its body: length 3 advances current by 5.
            current += length + 2;

            yield return firstNumber.ToString();

        }
    }
}
