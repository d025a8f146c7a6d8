/*
 * Two move modes: All is 0 and the default, and FilesOnly is 1.
 */
using System.Runtime.InteropServices;

namespace Rebex.IO
{
	[ComVisible(false)]
	public enum MoveMode
	{
		All,
		FilesOnly
	}
}
