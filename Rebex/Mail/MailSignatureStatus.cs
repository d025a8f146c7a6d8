/*
 * Problem flags are bits 1 to 16, combined by OR; no member is 0, so a zero value matches none of
 * them.
 */
using System;
using System.Runtime.InteropServices;

namespace Rebex.Mail
{
	[ComVisible(false)]
	[Flags]
	public enum MailSignatureStatus
	{
		CertificateNotValid = 1,
		CertificateNotAvailable = 2,
		SignatureNotValid = 4,
		MissingSender = 8,
		SenderSignatureMissing = 0x10
	}
}
