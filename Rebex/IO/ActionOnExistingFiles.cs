/*
 * Public choices for handling a target file that already exists, numbered 0 to 7; ThrowException
 * is 0 and therefore the default.
 */
using System.Runtime.InteropServices;

namespace Rebex.IO
{
	[ComVisible(false)]
	public enum ActionOnExistingFiles
	{
		ThrowException = 0,
		SkipAll = 1,
		OverwriteAll = 2,
		OverwriteOlder = 3,
		OverwriteDifferentSize = 4,
		ResumeIfPossible = 5,
		Rename = 6,
		OverwriteDifferentChecksum = 7
	}
}
