/*
 * Conditions are powers of two with None as 0, so bitwise OR combines them; for example,
 * SizeDiffers|Older = 3.
 */
using System.Runtime.InteropServices;

namespace Rebex.IO
{
	[ComVisible(false)]
	public enum OverwriteCondition
	{
		None = 0,
		SizeDiffers = 1,
		Older = 2,
		ChecksumDiffers = 4
	}
}
