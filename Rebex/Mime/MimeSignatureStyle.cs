/*
 * None is 0 and the default, Detached is 1, and Enveloped is 2.
 */
using System.Runtime.InteropServices;

namespace Rebex.Mime
{
	[ComVisible(false)]
	public enum MimeSignatureStyle
	{
		None,
		Detached,
		Enveloped
	}
}
