using System;

namespace Rebex.OutlookMessages
{
	/// <summary>
	/// Little-endian readers. Offset plus width must lie inside the array, or indexing throws.
	/// </summary>
	internal static class LittleEndianReader
	{
		public static bool AreEqual(byte[] D, byte[] C)
		{
			// The same reference, including two nulls, counts as equal.
			if (D == C)
			{
				return true;
			}
			if (D == null || C == null || D.Length != C.Length)
			{
				return false;
			}
			for (int i = 0; i < D.Length; i++)
			{
				if (D[i] != C[i])
				{
					return false;
				}
			}
			return true;
		}
		public static ushort ReadUInt16(byte[] D, int C)
		{
			// For example, bytes 0x34, 0x12 give 0x1234.
			return (ushort)(D[C] | D[C + 1] << 8);
		}
		public static short ReadInt16(byte[] D, int C)
		{
			return (short)(D[C] | D[C + 1] << 8);
		}
		public static uint ReadUInt32(byte[] D, int C)
		{
			return (uint)(D[C] | D[C + 1] << 8 | D[C + 2] << 16 | D[C + 3] << 24);
		}
		public static int ReadInt32(byte[] D, int C)
		{
			return D[C] | D[C + 1] << 8 | D[C + 2] << 16 | D[C + 3] << 24;
		}
		public static ulong ReadUInt64(byte[] D, int C)
		{
			return LittleEndianReader.ReadUInt32(D, C) | (ulong)LittleEndianReader.ReadInt32(D, C + 4) << 32;
		}
		public static long ReadInt64(byte[] D, int C)
		{
			uint low = LittleEndianReader.ReadUInt32(D, C);
			ulong lowBits = low;
			int high = LittleEndianReader.ReadInt32(D, C + 4);
			return (long)lowBits | (long)high << 32;
		}
		public static float ReadSingle(byte[] D, int C)
		{
			// BitConverter follows machine byte order, unlike the explicit little-endian reads
			// above.
			return BitConverter.ToSingle(D, C);
		}
		public static double ReadDouble(byte[] D, int C)
		{
			return BitConverter.ToDouble(D, C);
		}
	}
}
