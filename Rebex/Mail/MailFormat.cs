/*
 * Mime is 0 and the default, and OutlookMsg is 1.
 */
using System.Runtime.InteropServices;

namespace Rebex.Mail
{
	[ComVisible(false)]
	public enum MailFormat
	{
		Mime,
		OutlookMsg
	}
}
