using System;

namespace Rebex.IO.Compression
{
	/// <summary>
	/// O (3) and A (5) both contain C's bit 1, so HasFlag(C) holds for all three.
	/// </summary>
	[Flags]
	internal enum CompressionFlush
	{
		D = 0,
		C = 1,
		O = 3,
		A = 5
	}
}
