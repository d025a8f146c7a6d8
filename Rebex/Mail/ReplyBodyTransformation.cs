/*
 * Three choices, 0 to 2, with None as the default.
 */
using System.Runtime.InteropServices;

namespace Rebex.Mail
{
	[ComVisible(false)]
	public enum ReplyBodyTransformation
	{
		None,
		KeepOriginal,
		Attachment
	}
}
