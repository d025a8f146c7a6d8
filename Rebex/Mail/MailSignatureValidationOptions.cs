/*
 * Options are flags 1, 2 and 4, combinable by OR; with none set the value is 0, which no member
 * names.
 */
using System;
using System.Runtime.InteropServices;

namespace Rebex.Mail
{
	[ComVisible(false)]
	[Flags]
	public enum MailSignatureValidationOptions
	{
		SkipHeaderCheck = 1,
		SkipCertificateCheck = 2,
		IgnoreMissingNonSenderOriginators = 4
	}
}
