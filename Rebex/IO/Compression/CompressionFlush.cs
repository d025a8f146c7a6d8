using System;

namespace Rebex.IO.Compression
{
	/// <summary>
	/// O (3) and A (5) both contain Flush's bit 1, so HasFlag(Flush) holds for all three.
	/// </summary>
	[Flags]
	internal enum CompressionFlush
	{
		None = 0,
		Flush = 1,
		O = 3,
		A = 5
	}
}
