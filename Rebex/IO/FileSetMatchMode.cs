/*
 * Match modes numbered 1 to 3; the default value 0 names no member.
 */
using System.Runtime.InteropServices;

namespace Rebex.IO
{
	[ComVisible(false)]
	public enum FileSetMatchMode
	{
		MatchFile = 1,
		MatchDirectory,
		TraverseDirectory
	}
}
