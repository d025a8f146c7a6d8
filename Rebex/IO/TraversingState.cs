/*
 * Traversal states numbered 1 to 4; the zero value matches no member.
 */
using System.Runtime.InteropServices;

namespace Rebex.IO
{
	[ComVisible(false)]
	public enum TraversingState
	{
		HierarchyRetrieving = 1,
		HierarchyRetrieved,
		DirectoryRetrieving,
		DirectoryRetrieved
	}
}
