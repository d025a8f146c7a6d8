/*
 * Copy is 0 and the default, and Move is 1.
 */
using System.Runtime.InteropServices;

namespace Rebex.IO
{
	[ComVisible(false)]
	public enum TransferMethod
	{
		Copy,
		Move
	}
}
