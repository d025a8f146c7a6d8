/*
 * Three link-handling modes, 0 to 2; FollowLinks is 0 and therefore the default.
 */
using System.Runtime.InteropServices;

namespace Rebex.IO
{
	[ComVisible(false)]
	public enum LinkProcessingMode
	{
		FollowLinks,
		SkipLinks,
		ThrowExceptionOnLinks
	}
}
