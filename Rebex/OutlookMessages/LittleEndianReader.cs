using System;

namespace Rebex.OutlookMessages
{
	/// <summary>
	/// Little-endian readers. Offset plus width must lie inside the array, or indexing throws.
	/// </summary>
	internal static class LittleEndianReader
	{
		public static bool AreEqual(byte[] first, byte[] second)
		{
			// The same reference, including two nulls, counts as equal.
			if (first == second)
			{
				return true;
			}
			if (first == null || second == null || first.Length != second.Length)
			{
				return false;
			}
			for (int i = 0; i < first.Length; i++)
			{
				if (first[i] != second[i])
				{
					return false;
				}
			}
			return true;
		}
		public static ushort ReadUInt16(byte[] data, int offset)
		{
			// For example, bytes 0x34, 0x12 give 0x1234.
			return (ushort)(data[offset] | data[offset + 1] << 8);
		}
		public static short ReadInt16(byte[] data, int offset)
		{
			return (short)(data[offset] | data[offset + 1] << 8);
		}
		public static uint ReadUInt32(byte[] data, int offset)
		{
			return (uint)(data[offset] | data[offset + 1] << 8 | data[offset + 2] << 16 | data[offset + 3] << 24);
		}
		public static int ReadInt32(byte[] data, int offset)
		{
			return data[offset] | data[offset + 1] << 8 | data[offset + 2] << 16 | data[offset + 3] << 24;
		}
		public static ulong ReadUInt64(byte[] data, int offset)
		{
			return LittleEndianReader.ReadUInt32(data, offset) | (ulong)LittleEndianReader.ReadInt32(data, offset + 4) << 32;
		}
		public static long ReadInt64(byte[] data, int offset)
		{
			uint low = LittleEndianReader.ReadUInt32(data, offset);
			ulong lowBits = low;
			int high = LittleEndianReader.ReadInt32(data, offset + 4);
			return (long)lowBits | (long)high << 32;
		}
		public static float ReadSingle(byte[] data, int offset)
		{
			// BitConverter follows machine byte order, unlike the explicit little-endian reads
			// above.
			return BitConverter.ToSingle(data, offset);
		}
		public static double ReadDouble(byte[] data, int offset)
		{
			return BitConverter.ToDouble(data, offset);
		}
	}
}
