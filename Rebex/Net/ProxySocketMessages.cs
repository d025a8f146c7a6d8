/*
 * Holds fixed English message texts for proxy socket code, grouped into general socket state
 * errors, SOCKS4 and SOCKS5 failures, HTTP proxy failures and a timeout. Two entries are composite
 * format strings whose placeholders the caller fills in.
 */
namespace Rebex.Net
{
	internal class ProxySocketMessages
	{
		/// <summary>
		/// The control socket texts here and below cover a second socket that must match this one's
		/// type and settings.
		/// </summary>
		public const string ControlSocketNotConnected = "Control socket is not connected.";

		public const string SocketNotConnected = "Socket is not connected.";

		public const string SocketAlreadyConnectedOrListening = "The socket is already connected or listening.";

		public const string UnsupportedProtocol = "Unsupported protocol.";

		public const string SocketAlreadyConnected = "Socket is already connected.";

		public const string OperationNotAllowedInState = "Operation is not allowed in the current state.";

		public const string UnableToResolveHostname = "Unable to resolve hostname.";

		public const string ControlSocketTypeMismatch = "A socket of a same socket type and settings must be used as a control socket.";

		public const string OnlyStreamSocketsSupported = "Only stream sockets are supported.";

		public const string NonBlockingSocketsNotSupported = "Non-blocking sockets are not supported.";

		public const string OnlyTcpSocketsSupported = "Only TCP sockets are supported.";

		public const string ProxyConnectionClosed = "Proxy connection closed.";

		public const string SocksNoIPv6 = "Socks4/Socks5 does not support IPv6 protocol.";

		/// <summary>
		/// Composite format string; for example, string.Format with 91 yields "Socks4 request
		/// failed with code 91."
		/// </summary>
		public const string Socks4RequestFailed = "Socks4 request failed with code {0}.";

		/// <summary>
		/// These eight texts follow the order of the SOCKS5 reply failure codes 1 through 8.
		/// </summary>
		public const string Socks5GeneralFailure = "General server failure.";

		public const string Socks5ConnectionNotAllowed = "Connection not allowed by ruleset.";

		public const string Socks5NetworkUnreachable = "Network unreachable.";

		public const string Socks5HostUnreachable = "Host unreachable.";

		public const string Socks5ConnectionRefused = "Connection refused.";

		public const string Socks5TtlExpired = "TTL expired.";

		public const string Socks5CommandNotSupported = "Command not supported.";

		public const string Socks5AddressTypeNotSupported = "Address type not supported.";

		public const string Socks5UnknownError = "Unknown error.";

		/// <summary>
		/// Texts for SOCKS5 reply address types other than IPv4: a domain name, IPv6, or any other
		/// type.
		/// </summary>
		public const string Socks5DomainAddressReturned = "Server returned domain name, but IPv4 address was expected.";

		public const string Socks5IPv6AddressReturned = "Server returned IPv6 address, which is not supported yet.";

		public const string Socks5UnknownAddressType = "Unknown address type.";

		public const string Socks5InvalidResponse = "Invalid Socks5 response.";

		public const string Socks5AuthenticationFailed = "Authentication failed.";

		public const string Socks5NoAcceptableAuthMethod = "No acceptable authentication method found.";

		public const string Socks5NotSupported = "Socks5 not supported by the Socks server.";

		public const string HttpProxyMethodNotSupported = "This method is not supported by a HTTP proxy.";

		public const string HttpInvalidResponse = "Invalid HTTP response.";

		/// <summary>
		/// Placeholders run in reverse, so the second argument is printed first and the first goes
		/// in parentheses; for example, arguments ("Forbidden", 403) give "Error 403 returned by a
		/// HTTP proxy (Forbidden)."
		/// </summary>
		public const string HttpProxyConnectFailed = "Error {1} returned by a HTTP proxy ({0}).";

		public const string IncompleteBlockSent = "An incomplete block of data was sent.";

		public const string OperationTimedOut = "An operation timed out.";
	}
}
