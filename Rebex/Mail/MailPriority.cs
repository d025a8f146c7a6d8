/*
 * Values are -1, 0 and 1, so Normal is the default and comparing values orders them by priority.
 */
using System.Runtime.InteropServices;

namespace Rebex.Mail
{
	[ComVisible(false)]
	public enum MailPriority
	{
		Low = -1,
		Normal = 0,
		High = 1
	}
}
