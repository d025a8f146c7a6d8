using Ralvorix.PassiveScanning.Tools;
using System.Collections.Generic;

/// <summary>
/// Helper methods for reading big-endian records from byte fields.
/// </summary>
internal static partial class RecordReader
{
    /// <summary>
    /// Walks the records of a byte field. Each record holds a leading value and a length-prefixed body.
    /// </summary>
    /// <param name="computerClasses">The byte field.</param>
    /// <returns>The leading value of each record as text.</returns>
    private static IEnumerable<string> GetComputerClasses(byte[] computerClasses)
    {
        int offset = 0;
        while (offset < computerClasses.Length)
        {
            // Despite its name, this holds the record's leading value, which is what gets
            // returned.
            short stringLength = BigEndianBitConverter.ToShort(computerClasses, offset);
            offset += 2;
            // This second value is the body length; offset skips its two bytes plus the body, so a
            // record at 0 with length 5 leaves the next one at 9.
            short countIndex = BigEndianBitConverter.ToShort(computerClasses, offset);
            offset += 2 + (ushort)countIndex;
            // Values are produced lazily, one per enumeration step.
            yield return stringLength.ToString();
        }
    }
}
