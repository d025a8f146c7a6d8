/*
 * Text is 0 and the default, and Html is 1.
 */
using System.Runtime.InteropServices;

namespace Rebex.Net
{
	[ComVisible(false)]
	public enum EwsBodyFormat
	{
		Text,
		Html
	}
}
