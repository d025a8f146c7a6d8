/*
 * Lazily yields, as decimal text, the id of each record in a buffer; a record is a big-endian
 * 2-byte id, a 2-byte unsigned length, then that many bytes.
 */
using System.Collections.Generic;
using Ralvorix.PassiveScanning.Tools;

internal static class ShortRecordParser
{
    internal static IEnumerable<string> ReadRecordIds(byte[] data)
    {
        int index = 0;
        while (index < data.Length)
        {
            if (data.Length - index < 4)
            {
                yield break;
            }
            short id = BigEndianBitConverter.ToShort(data, index);
            index += 2;
            int length = (ushort)BigEndianBitConverter.ToShort(data, index);
            index += 2;
            // A length that runs past the buffer end jumps index to the end, so this record's id
            // is still yielded and the loop then stops.
            index = length > data.Length - index ? data.Length : index + length;
            yield return id.ToString();
        }
    }
}
