/*
 * Five entity kinds, numbered 0 to 4, with Body as the default.
 */
using System.Runtime.InteropServices;

namespace Rebex.Mime
{
	[ComVisible(false)]
	public enum MimeEntityKind
	{
		Body,
		Multipart,
		Message,
		Signed,
		Enveloped
	}
}
