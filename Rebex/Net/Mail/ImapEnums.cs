using System;
using System.Runtime.InteropServices;

namespace Rebex.Net
{
	/// <summary>System flags of an IMAP message (RFC 3501, 2.3.2).</summary>
	[Flags]
	[ComVisible(false)]
	public enum ImapMessageFlags
	{
		None = 0,
		Seen = 0x1,
		Answered = 0x2,
		Flagged = 0x4,
		Deleted = 0x8,
		Draft = 0x10,
		Recent = 0x20,
		/// <summary>The message has keywords (user flags).</summary>
		Keywords = 0x40,
	}

	[ComVisible(false)]
	public enum ImapFlagAction
	{
		Add,
		Remove,
		Replace,
	}

	/// <summary>What IMAP FETCH retrieves for a message list.</summary>
	[Flags]
	[ComVisible(false)]
	public enum ImapListFields
	{
		SequenceNumber = 0x1,
		UniqueId = 0x2,
		/// <summary>Sequence number, unique id, size (0x4), flags (0x8) and received date (0x10).</summary>
		Fast = 0x1F,
		/// <summary>The ENVELOPE structure (addresses, subject, date, ids).</summary>
		Envelope = 0x11F,
		/// <summary>The envelope and the whole header.</summary>
		EnvelopeHeaders = 0x31F,
		/// <summary>The envelope, the body structure and the text parts.</summary>
		BodyPreview = 0x51F,
	}

	[ComVisible(false)]
	public enum ImapExceptionStatus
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
		ParsingError,
	}

	[ComVisible(false)]
	public enum ImapAuthentication
	{
		Auto,
		ClearText,
		Plain,
		CramMD5,
		DigestMD5,
		GssApi,
		Ntlm,
		External,
		OAuth20,
		/// <summary>SASL LOGIN (AUTHENTICATE LOGIN); ClearText is the LOGIN command.</summary>
		Login,
	}

	[ComVisible(false)]
	public enum ImapState
	{
		Disconnected,
		Connecting,
		Ready,
		Sending,
		Reading,
		Disposed,
	}

	[ComVisible(false)]
	public enum ImapMessageSetMode
	{
		None,
		SequenceNumber,
		UniqueId,
	}

	[ComVisible(false)]
	public enum ImapSetType
	{
		SequenceNumber,
		UniqueId,
	}

	[ComVisible(false)]
	public enum ImapSearchParameterType
	{
		Leaf,
		And,
		Or,
		Not,
	}

	[ComVisible(false)]
	public enum ImapTransferState
	{
		None,
		Downloading,
		Uploading,
	}

	/// <summary>Status of a tagged or untagged IMAP response.</summary>
	[ComVisible(false)]
	public enum ImapResponseCode
	{
		Unknown,
		Ok,
		No,
		Bad,
		ContinuationRequest,
		Unsolicited,
	}

	[ComVisible(false)]
	public enum ImapMessagePartKind
	{
		Text,
		Attachment,
		LinkedResource,
	}

	[Flags]
	[ComVisible(false)]
	public enum ImapOptions
	{
		None = 0,
		IgnoreUnparsableHeaders = 0x1,
		IgnoreUnparsableSignatures = 0x2,
		/// <summary>BODY.PEEK, so that getting a message does not set \Seen.</summary>
		UsePeekForGetMessage = 0x4,
	}

	/// <summary>Special use of a mailbox (RFC 6154).</summary>
	[ComVisible(false)]
	public enum ImapFolderSpecialUse
	{
		None,
		All,
		Archive,
		Drafts,
		Flagged,
		Junk,
		Sent,
		Trash,
		Important,
		Inbox,
	}

	[ComVisible(false)]
	public enum ImapFolderListMode
	{
		All,
		Subscribed,
	}

	[ComVisible(false)]
	public enum ImapMessageInfoComparerType
	{
		SequenceNumber,
		From,
		To,
		Subject,
		OriginationDate,
		ReceivedDate,
	}

	/// <summary>IMAP capabilities the client uses.</summary>
	[Flags]
	[ComVisible(false)]
	public enum ImapExtensions
	{
		None = 0,
		/// <summary>UIDPLUS (RFC 4315).</summary>
		UniqueIdPlus = 0x1,
		UidPlus = UniqueIdPlus,
		/// <summary>LITERAL+ (RFC 7888).</summary>
		LiteralPlus = 0x2,
		/// <summary>IDLE (RFC 2177).</summary>
		Idle = 0x4,
		/// <summary>STARTTLS.</summary>
		ExplicitSecurity = 0x8,
		/// <summary>COMPRESS=DEFLATE (RFC 4978).</summary>
		Compression = 0x10,
		/// <summary>XLIST (special-use folders, before RFC 6154).</summary>
		Xlist = 0x20,
		XLIST = Xlist,
	}

	[ComVisible(false)]
	public enum ImapResponseKind
	{
		Greeting,
		PostCommand,
		Continuation,
		Unsolicited,
		Generated,
	}

	internal enum ImapProtocolMode
	{
		Unknown,
		Loose,
	}

	internal enum ImapCommandKind
	{
		None,
		Fetch,
	}

	internal enum ImapSendOption
	{
		Normal,
	}

	[Obsolete("This enum is deprecated. Use SslMode instead.")]
	[ComVisible(false)]
	public enum ImapSecurity
	{
		Unsecure = 0,
		Implicit = 1,
		Explicit = 2,
		Secure = Explicit,
	}
}
