/*
 * Warning is 0 and the default, and Error is 1.
 */
using System.Runtime.InteropServices;

namespace Rebex.Mime
{
	[ComVisible(false)]
	public enum MimeUnparsableHeaderSeverity
	{
		Warning,
		Error
	}
}
