/*
 * Fixed English texts for SMTP errors, kept as constants; being const, they are compiled into each
 * call site, so a change reaches other assemblies only when those are rebuilt. Texts containing
 * placeholders are meant for string.Format.
 */
namespace Rebex.Net
{
	internal sealed class SmtpMessages
	{
		public const string ResponseTooLong = "SMTP response is too long.";

		public const string InvalidResponse = "Invalid SMTP response.";

		public const string InvalidCode = "Invalid SMTP code.";

		public const string DisposedDuringOperation = "Smtp object was disposed while an operation was in progress.";

		public const string Disposed = "Smtp object was disposed.";

		public const string AbortTimeoutExceeded = "Abort timeout exceeded.";

		public const string TimeoutExceeded = "Timeout exceeded.";

		public const string OperationAborted = "The operation was aborted.";

		public const string InvalidProxyType = "Invalid proxy type.";

		/// <summary>
		/// The same text appears as a literal in SystemSmtpClientSender.ConvertException, as do
		/// ConnectionClosed and UnableToResolveDomain, so an edit here needs the matching edit
		/// there.
		/// </summary>
		public const string NotConnected = "Not connected to the server.";

		public const string AlreadyConnected = "Already connected to the server.";

		/// <summary>
		/// {0} completes the sentence after "the Smtp object is".
		/// </summary>
		public const string CannotFlush = "Cannot flush control connection because the Smtp object is {0}.";

		public const string PreviousResponseNotReceived = "Cannot send command to the server because the response for previous one was not received.";

		public const string NoResponseExpected = "No response from the server is expected.";

		public const string NotLocked = "Smtp object is not locked.";

		public const string UnclassifiableError = "Unclassifiable SMTP error.";

		public const string ConnectionClosed = "The server has closed the connection.";

		public const string ReceiveError = "Error while receiving response from the server.";

		public const string SendError = "Error while sending request to the server.";

		/// <summary>
		/// Repeated word for word as a literal in SystemSmtpClientSender.Send.
		/// </summary>
		public const string RecipientsRejected = "One or more recipients rejected. Call SmtpException.GetRejectedRecipients() to get a collection of rejected email addresses.";

		public const string NoAuthenticationMethodAccepted = "None of the supported authentication methods is accepted by the server.";

		/// <summary>
		/// {0} takes the method name; the text points the user to Auto or to
		/// GetSupportedAuthenticationMethods.
		/// </summary>
		public const string AuthenticationMethodNotSupported = "Authentication method '{0}' is not supported by the server. Consider using 'Auto' or use another method from the list returned by GetSupportedAuthenticationMethods.";

		public const string UnknownAuthenticationMethod = "Unknown authentication method.";

		/// <summary>
		/// In this and the two credential texts below, {0} takes the authentication method name.
		/// </summary>
		public const string NotTokenBased = "Authentication method {0} is not token-based.";

		public const string AlreadyAuthenticated = "Already authenticated.";

		public const string CredentialsRequired = "You have to specify username and password for '{0}' authentication method.";

		public const string TokenRequired = "You have to specify token for '{0}' authentication method.";

		public const string NoRecipients = "No recipients found in the message.";

		public const string NoSenderInMessage = "No sender found in the message.";

		public const string NoSender = "No sender specified.";

		public const string BadDigestResponse = "Bad DIGEST-MD5 response was received from the server.";

		public const string InvalidMailbox = "A specified mailbox is invalid.";

		/// <summary>
		/// Two placeholders: {0} names what is being set and {1} the value, giving for example
		/// "Invalid port value: -1".
		/// </summary>
		public const string InvalidValue = "Invalid {0} value: {1}";

		public const string UnsupportedEncoding = "Unsupported MIME message encoding.";

		public const string TransferEncodingNotAccepted = "A message part uses a content-transfer-encoding which is not accepted by the server and cannot be changed.";

		public const string StreamNotSeekable = "MIME message stream is not seekable.";

		public const string NoDnsServers = "Unable to determine DNS servers.";

		public const string DnsResolveFailed = "Unable to resolve DNS records.";

		public const string DnsMxQueryTimeout = "DNS MX query timed out.";

		public const string DnsQueryTimeout = "DNS query timed out.";

		public const string InvalidMxAnswer = "Invalid answer for DNS MX query.";

		public const string MxInvalidPointer = "DNS MX record contains invalid pointer.";

		public const string MxEndsPrematurely = "DNS MX record ends prematurely.";

		public const string MxUnsupportedRecordType = "DNS MX record contains an unsupported record type.";

		public const string UnableToResolveDomain = "Unable to resolve domain.";

		public const string ExplicitTlsNotSupported = "Explicit TLS/SSL is not supported by the SMTP server.";

		public const string ExplicitTlsDisabled = "Explicit TLS/SSL is supported by the server, but was disabled at the client.";

		/// <summary>
		/// The private constructor stops instantiation, so the class serves only its constants.
		/// </summary>
		private SmtpMessages()
		{
		}
	}
}
