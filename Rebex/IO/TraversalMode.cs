/*
 * Four traversal modes, numbered 0 to 3, with Recursive as the default.
 */
using System.Runtime.InteropServices;

namespace Rebex.IO
{
	[ComVisible(false)]
	public enum TraversalMode
	{
		Recursive,
		NonRecursive,
		MatchFilesShallow,
		MatchFilesDeep
	}
}
