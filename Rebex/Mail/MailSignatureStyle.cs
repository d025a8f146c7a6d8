/*
 * None is 0 and the default, Detached is 1, and Enveloped is 2.
 */
using System.Runtime.InteropServices;

namespace Rebex.Mail
{
	[ComVisible(false)]
	public enum MailSignatureStyle
	{
		None,
		Detached,
		Enveloped
	}
}
