/*
 * Yields the leading 16-bit value of each value-length-content record in a byte array, as text,
 * and skips each record's content.
 */
using System.Collections.Generic;
using Ralvorix.PassiveScanning.Tools;

internal static class ShortValueReader
{
    private static IEnumerable<string> ReadShortValues(byte[] bytes)
    {
        int offset = 0;
        while (offset < bytes.Length)
        {
            // Each record header needs four bytes, so a shorter tail ends the sequence.
            if (bytes.Length - offset < 4)
            {
                yield break;
            }
            // Read int16 at current, advance 2
            short value = BigEndianBitConverter.ToShort(bytes, offset);
            offset += 2;
            // Read length int16, advance 2 and skip content length
            short length = BigEndianBitConverter.ToShort(bytes, offset);
            // A negative length also ends the sequence.
            if (length < 0)
            {
                yield break;
            }
            // With a length of 1, the offset moves from 2 to 5.
            offset += (2 + length);
            yield return value.ToString();
        }
    }
}
