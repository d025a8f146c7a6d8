/*
 * Default is 0 and so is also the zero value; TreatAsAttachment is 1 and Legacy is 2.
 */
using System.Runtime.InteropServices;

namespace Rebex.Mail
{
	[ComVisible(false)]
	public enum RtfProcessingMode
	{
		Default,
		TreatAsAttachment,
		Legacy
	}
}
