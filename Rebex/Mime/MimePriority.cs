/*
 * Low is -1, Normal is 0 and High is 1, so the default is Normal.
 */
using System.Runtime.InteropServices;

namespace Rebex.Mime
{
	[ComVisible(false)]
	public enum MimePriority
	{
		Low = -1,
		Normal = 0,
		High = 1
	}
}
