/*
 * Flags for three timestamps: All = 7 is the union 1|2|4, and None is 0.
 */
using System;
using System.Runtime.InteropServices;

namespace Rebex.IO
{
	[ComVisible(false)]
	[Flags]
	public enum ItemDateTimes
	{
		None = 0,
		CreationTime = 1,
		LastWriteTime = 2,
		LastAccessTime = 4,
		All = 7
	}
}
