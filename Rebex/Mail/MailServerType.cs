/*
 * None is 0 and the default, and Iis is 1.
 */
using System.Runtime.InteropServices;

namespace Rebex.Mail
{
	[ComVisible(false)]
	public enum MailServerType
	{
		None,
		Iis
	}
}
