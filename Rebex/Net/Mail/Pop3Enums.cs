using System;
using System.Runtime.InteropServices;

namespace Rebex.Net
{
	[ComVisible(false)]
	public enum Pop3ExceptionStatus
	{
		UnclassifiableError,
		ConnectFailure,
		ConnectionClosed,
		SocketError,
		NameResolutionFailure,
		ProtocolError,
		OperationAborted,
		OperationFailure,
		Timeout,
		ServerProtocolViolation,
		Pending,
		AsyncError,
		ProxyNameResolutionFailure,
		LoginRequired,
	}

	[ComVisible(false)]
	public enum Pop3Authentication
	{
		Auto,
		/// <summary>USER and PASS.</summary>
		ClearText,
		/// <summary>APOP (RFC 1939, 7).</summary>
		APop,
		Plain,
		Login,
		CramMD5,
		DigestMD5,
		GssApi,
		Ntlm,
	}

	[ComVisible(false)]
	public enum Pop3State
	{
		Disconnected,
		Connecting,
		Ready,
		// The session stays Ready after a login: a logged-in (authorized) session is a Ready one.
		Authorized = Ready,
		Sending,
		Reading,
		Downloading,
		Disposed,
	}

	/// <summary>What a POP3 message list retrieves.</summary>
	[Flags]
	[ComVisible(false)]
	public enum Pop3ListFields
	{
		None = 0,
		SequenceNumber = 0x1,
		UniqueId = 0x2,
		Length = 0x4,
		/// <summary>Sequence number, unique id and length.</summary>
		Fast = 0x7,
		/// <summary>The fast fields and all headers (TOP n 0).</summary>
		FullHeaders = 0x17,
	}

	[ComVisible(false)]
	public enum Pop3TransferState
	{
		None,
		Downloading,
	}

	[Flags]
	[ComVisible(false)]
	public enum Pop3Options
	{
		None = 0,
		IgnoreUnparsableHeaders = 0x1,
		IgnoreUnparsableSignatures = 0x2,
		DoNotParseMessageHeaders = 0x4,
		IgnoreInvalidEndings = 0x8,
		DoNotAllowDuplicateUniqueIds = 0x10,
		DisableGmailRetrieveWorkaround = 0x20,
	}

	[ComVisible(false)]
	public enum Pop3MessageInfoComparerType
	{
		SequenceNumber,
		From,
		To,
		Subject,
		OriginationDate,
	}

	/// <summary>POP3 capabilities the client uses.</summary>
	[Flags]
	[ComVisible(false)]
	public enum Pop3Extensions
	{
		None = 0,
		/// <summary>APOP.</summary>
		APop = 0x1,
		/// <summary>STLS (RFC 2595).</summary>
		ExplicitSecurity = 0x2,
	}

	[Obsolete("This enum is deprecated. Use SslMode instead.")]
	[ComVisible(false)]
	public enum Pop3Security
	{
		Unsecure = 0,
		Implicit = 1,
		Explicit = 2,
		Secure = Explicit,
	}

	[ComVisible(false)]
	public delegate void Pop3TransferProgressEventHandler(object sender, Pop3TransferProgressEventArgs e);

	[ComVisible(false)]
	public delegate void Pop3StateChangedEventHandler(object sender, Pop3StateChangedEventArgs e);

	[ComVisible(false)]
	public delegate void Pop3ResponseReadEventHandler(object sender, Pop3ResponseReadEventArgs e);

	[ComVisible(false)]
	public delegate void Pop3CommandSentEventHandler(object sender, Pop3CommandSentEventArgs e);
}
