using System;
using System.Runtime.InteropServices;

namespace Rebex.Net
{
	/// <summary>
	/// SMTP service extensions (RFC 5321 EHLO keywords) the client may use when the server offers them.
	/// </summary>
	[Flags]
	[ComVisible(false)]
	public enum SmtpExtensions
	{
		None = 0,
		/// <summary>8BITMIME (RFC 6152): 8bit message bodies.</summary>
		EightBitMime = 0x1,
		/// <summary>BINARYMIME (RFC 3030): binary message bodies (with CHUNKING).</summary>
		BinaryMime = 0x2,
		/// <summary>PIPELINING (RFC 2920).</summary>
		Pipelining = 0x4,
		/// <summary>CHUNKING (RFC 3030): BDAT instead of DATA.</summary>
		ChunkingBdat = 0x8,
		/// <summary>STARTTLS (RFC 3207).</summary>
		StartTls = 0x10000,
		/// <summary>DSN (RFC 3461).</summary>
		DeliveryStatusNotification = 0x20000,
		/// <summary>AUTH (RFC 4954).</summary>
		Authentication = 0x40000,
		/// <summary>ENHANCEDSTATUSCODES (RFC 2034).</summary>
		EnhancedStatusCodes = 0x80000,
		/// <summary>SIZE (RFC 1870).</summary>
		MessageSize = 0x100000,
		/// <summary>SMTPUTF8 (RFC 6531): UTF-8 addresses in MAIL FROM and RCPT TO.</summary>
		Utf8SenderAndRecipient = 0x200000,
		/// <summary>Raw UTF-8 header values with SMTPUTF8 (else they are sent as encoded words).</summary>
		Utf8Headers = 0x400000,
		/// <summary>A raw UTF-8 subject with SMTPUTF8 (else it is sent as encoded words).</summary>
		Utf8Subjects = 0x800000,
		All = EightBitMime | BinaryMime | Pipelining | ChunkingBdat | StartTls | DeliveryStatusNotification | Authentication | EnhancedStatusCodes | MessageSize | Utf8SenderAndRecipient | Utf8Headers | Utf8Subjects,
	}

	/// <summary>SASL mechanisms of SMTP AUTH (RFC 4954).</summary>
	[ComVisible(false)]
	public enum SmtpAuthentication
	{
		/// <summary>The first of CRAM-MD5, PLAIN and LOGIN that the server offers.</summary>
		Auto,
		Plain,
		Login,
		CramMD5,
		/// <summary>GSSAPI (RFC 4752) over SSPI, Kerberos or NTLM as Negotiate chooses; Windows only.</summary>
		GssApi,
		/// <summary>NTLM over SSPI; Windows only.</summary>
		Ntlm,
		/// <summary>XOAUTH2 with an OAuth 2.0 token.</summary>
		OAuth20,
		/// <summary>SASL DIGEST-MD5 (RFC 2831).</summary>
		DigestMD5,
	}

	[ComVisible(false)]
	public enum SmtpExceptionStatus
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
	}
}
