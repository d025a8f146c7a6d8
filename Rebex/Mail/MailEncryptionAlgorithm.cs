/*
 * None is -2 and Unsupported is -1, so the default 0 is TripleDES and the remaining members run
 * from 1 to 6.
 */
using System.Runtime.InteropServices;

namespace Rebex.Mail
{
	[ComVisible(false)]
	public enum MailEncryptionAlgorithm
	{
		None = -2,
		Unsupported = -1,
		TripleDES = 0,
		DES,
		RC2,
		GOST_28147_89,
		AES128,
		AES192,
		AES256
	}
}
