using System.Buffers.Binary;

namespace Ralvorix.PassiveScanning.Tools;

/// <summary>
/// Reads network-order (big-endian) integers from a byte array at an offset.
/// </summary>
internal static class BigEndianBitConverter
{
    internal static short ToShort(byte[] data, int offset) => BinaryPrimitives.ReadInt16BigEndian(data.AsSpan(offset));

    internal static int ToInt(byte[] data, int offset) => BinaryPrimitives.ReadInt32BigEndian(data.AsSpan(offset));
}
