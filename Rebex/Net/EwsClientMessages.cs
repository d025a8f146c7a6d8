/*
 * Holds the text of error and trace messages. The {0} and {1} placeholders are composite-format
 * slots, filled with values such as a method name and an error text.
 */
namespace Rebex.Net
{
	static class EwsClientMessages
	{
		public const string ErrorDisposed = "Ews object was disposed.";
		public const string ArgumentSearchEmpty = "At least one search parameter must be specified.";
		public const string ArgumentBoundsIncorrect = "Lower bound is greater that upper bound.";

		/// <summary>
		/// Takes two arguments: the failing method's name first, then the failure text.
		/// </summary>
		public const string MethodException = "{0} failed: {1}";

		public const string TraceExecutingMethod = "Executing {0} method.";
		public const string TraceMethodSucceeded = "{0} succeeded.";

		public const string TraceNotTokenAuthentication = "Authentication method {0} is not token-based.";
	}
}
