/*
 * Reactions are single bits from 1 to 128, so several can be held in one value by bitwise OR; no
 * member is 0.
 */
using System.Runtime.InteropServices;

namespace Rebex.IO
{
	[ComVisible(false)]
	public enum TransferProblemReaction
	{
		Cancel = 1,
		Fail = 2,
		Skip = 4,
		Retry = 8,
		Overwrite = 16,
		Rename = 32,
		Resume = 64,
		FollowLink = 128
	}
}
