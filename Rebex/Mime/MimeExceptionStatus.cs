/*
 * UnknownError is an alias for UnspecifiedError at 0, so the remaining members are 1 to 3.
 */
using System.Runtime.InteropServices;

namespace Rebex.Mime
{
	[ComVisible(false)]
	public enum MimeExceptionStatus
	{
		UnspecifiedError,
		UnknownError = UnspecifiedError,
		MessageParserError,
		HeaderParserError,
		OperationError
	}
}
