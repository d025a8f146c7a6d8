using System;
using System.Text.RegularExpressions;
using System.Net;
using System.Net.Sockets;
using Rebex.Mime.Headers;
using System.Threading;
using Rebex.Mime;
using System.Globalization;
using System.ComponentModel;

namespace Rebex.Net
{
	/// <summary>
	/// Message info.
	/// </summary>
	[Serializable]
	[System.Runtime.InteropServices.ComVisible(false)]
	public sealed class Pop3MessageInfo
	{
		#region Fields

		private int _number;
		private long _length;
		private string _uid;

		private MimeMessage _headers;
		private bool _headersParsed;
		private Exception _error;

		#endregion

		#region Construction

		internal Pop3MessageInfo(int number, string uid, long length)
		{
			_number = number;
			_length = length;
			_uid = uid;
			// No headers were supplied, so an empty MimeMessage keeps the header properties usable
			// while HeadersParsed stays false.
			_headers = new MimeMessage();
		}

		internal Pop3MessageInfo(int number, string uid, long length, MimeMessage headers, Exception error)
		{
			_number = number;
			_length = length;
			_uid = uid;

			// HeadersParsed is true only when a header set was passed in. The error is kept in
			// either case.
			if (headers != null)
			{
				_headers = headers;
				_headersParsed = true;
			}
			else
			{
				// to avoid NRE, create empty header collection
				_headers = new MimeMessage();
			}

			_error = error;
		}

		#endregion

		#region Public Properties

		/// <summary>
		/// Gets a message sequence number.
		/// </summary>
		public int SequenceNumber
		{
			get { return _number; }
		}

		/// <summary>
		/// Gets a size of message in bytes.
		/// </summary>
		public long Length
		{
			get { return _length; }
		}

		/// <summary>
		/// Gets a unique id of message.
		/// </summary>
		public string UniqueId
		{
			get { return _uid; }
		}

		/// <summary>
		/// Returns whether the header fields exist.
		/// </summary>
		public bool HeadersParsed
		{
			get { return _headersParsed; }
		}

		/// <summary>
		/// Returns an error which occurred while parsing message headers.
		/// </summary>
		public Exception HeadersParsingError
		{
			get { return _error; }
		}

		#endregion

		internal void VerifyCollected(Pop3ListFields collectedFields)
		{
			// Fields that were not collected are reset, so they are never mistaken for server
			// values. A missing uid reads as null, and a missing number or length reads as 0.
			if ((collectedFields & Pop3ListFields.UniqueId) != Pop3ListFields.UniqueId)
				_uid = null;

			if ((collectedFields & Pop3ListFields.SequenceNumber) != Pop3ListFields.SequenceNumber)
				_number = 0;

			if ((collectedFields & Pop3ListFields.Length) != Pop3ListFields.Length)
				_length = 0;
		}

		#region Helper Properties

		/// <summary>
		/// Gets a date and time when the message was sent by the originator of the message. 
		/// </summary>
		/// <remarks>
		/// This property is created from the "Date" header of the message.
		/// The internal value is per RFC 2822.
		/// When date is not specified, "1.1.1970 00:00:00 UTC" is returned.
		/// </remarks>
		public MailDateTime Date
		{
			get { return _headers.Date; }
		}

		/// <summary>
		/// Gets a list of originators of the message, as presented in the message headers.
		/// </summary>
		/// <remarks>
		/// This property is created from the "From" header of the message.
		/// The internal list is allowed to be empty per RFC 2822.
		/// </remarks>
		public MailAddressCollection From
		{
			get { return _headers.From; }
		}

		/// <summary>
		/// Gets an address of the person who actually sent this message.
		/// </summary>
		/// <remarks>
		/// This property is created from the "Sender" header of the message.
		/// When this header is missing, null is returned.
		/// </remarks>
		public MailAddress Sender
		{
			get { return _headers.Sender; }
		}

		/// <summary>
		/// Gets list of addresses to which replies should be addressed.
		/// </summary>
		/// <remarks>
		/// This property is created from the "Reply-To" header of the message.
		/// When this header is missing, <see cref="MailAddressCollection.Empty"/> is returned.
		/// </remarks>
		public MailAddressCollection ReplyTo
		{
			get { return _headers.ReplyTo; }
		}

		/// <summary>
		/// Gets primary recipients of the message, as presented in the message headers.
		/// </summary>
		/// <remarks>
		/// This property is created from the "To" header of the message.
		/// When this header is missing, <see cref="MailAddressCollection.Empty"/> is returned.
		/// </remarks>
		public MailAddressCollection To
		{
			get { return _headers.To; }
		}

		/// <summary>
		/// Gets secondary recipients of the message, as presented in the message headers.
		/// </summary>
		/// <remarks>
		/// This property is created from the "Cc" header of the message.
		/// When this header is missing, <see cref="MailAddressCollection.Empty"/> is returned.
		/// </remarks>
		public MailAddressCollection CC
		{
			get { return _headers.CC; }
		}

		/// <summary>
		/// Gets a globally unique identifier for this message.
		/// </summary>
		/// <remarks>
		/// This property is created from "Message-ID" header of the message.
		/// </remarks>
		public MessageId MessageId
		{
			get { return _headers.MessageId; }
		}

		/// <summary>
		/// Gets an identification of the message or messages to which the message is a reply.
		/// </summary>
		/// <remarks>
		/// This property is created from the "In-Reply-To" header of the message.
		/// When this header is missing, <see cref="MessageIdCollection.Empty"/> is returned.
		/// </remarks>
		public MessageIdCollection InReplyTo
		{
			get { return _headers.InReplyTo; }
		}

		/// <summary>
		/// Gets a short string identifying the topic of the message.
		/// </summary>
		/// <remarks>
		/// This property is created from the Subject header of the message.
		/// </remarks>
		public string Subject
		{
			get { return _headers.Subject; }
		}

		/// <summary>
		/// Gets a set of all headers.
		/// </summary>
		public MimeHeaderCollection Headers
		{
			get { return _headers.Headers; }
		}

		#endregion

		#region Other helper properties

		/// <summary>
		/// Gets a date and time when this message was received by the mail store. 
		/// </summary>
		/// <remarks>
		/// This value is based on Received header. If it isn't available or
		/// parsing failed, <see cref="MailDateTime.Empty"/> is returned.
		/// </remarks>
		public MailDateTime ReceivedDate
		{
			get { return Pop3MessageInfoUtils.GetReceivedDate(_headers.Headers); }
		}

		#endregion
	}
}

namespace Rebex.Net
{
	/// <summary>
	/// Represents comparison strategy used for comparing of two Pop3MessageInfo objects.
	/// </summary>
	/// <seealso cref="Pop3MessageInfoComparer"/>
	[System.Runtime.InteropServices.ComVisible(false)]
	public class Pop3MessageInfoComparer : System.Collections.IComparer
	{
		#region Construction and Destruction

		/// <summary>
		/// Creates Pop3MessageInfoComparer with Pop3MessageInfoComparerType.SequenceNumber comparison strategy.
		/// </summary>
		public Pop3MessageInfoComparer() : this(Pop3MessageInfoComparerType.SequenceNumber)
		{
		}

		/// <summary>
		/// Creates Pop3MessageInfoComparer with specified comparison strategy.
		/// </summary>
		/// <param name="comparerType">Specified comparison strategy.</param>
		public Pop3MessageInfoComparer(Pop3MessageInfoComparerType comparerType) :
			this(comparerType, SortingOrder.Ascending)
		{
		}

		/// <summary>
		/// Creates Pop3MessageInfoComparer with specified comparison strategy and order.
		/// </summary>
		/// <param name="comparerType">Specified comparison strategy.</param>
		/// <param name="sortOrder">Sorting order.</param>
		public Pop3MessageInfoComparer(Pop3MessageInfoComparerType comparerType, SortingOrder sortOrder)
		{
			this.comparerType = comparerType;
			this.sortOrder = sortOrder;
		}

		private readonly Pop3MessageInfoComparerType comparerType;
		private readonly SortingOrder sortOrder;
		#endregion

		/// <summary>
		/// Compares two Pop3MessageInfo objects using the specified comparison strategy.
		/// </summary>
		/// <param name="x">First object to compare. It must be &lt;see cref="Pop3MessageInfo"/> instance.</param>
		/// <param name="y">Second object to compare. It must be &lt;see cref="Pop3MessageInfo"/> instance.</param>
		/// <returns>A negative number if x is less than y, a positive number if y is less than x, else 0.</returns>
		public int Compare(object x, Object y)
		{
			Pop3MessageInfo xinfo, yinfo;
			switch (this.sortOrder)
			{
				// Descending order swaps the operands, so every strategy below only has to compare
				// in ascending order.
				case SortingOrder.Ascending:
					xinfo = x as Pop3MessageInfo;
					yinfo = y as Pop3MessageInfo;
					break;

				case SortingOrder.Descending:
					xinfo = y as Pop3MessageInfo;
					yinfo = x as Pop3MessageInfo;
					break;

				default:
					throw new InvalidOperationException(string.Format("Unsupported SortOrder type '{0}'.", this.sortOrder));
			}

			if (xinfo == null)
			{
				throw new ArgumentException("x is null or not an Pop3MessageInfo object.");
			}

			if (yinfo == null)
			{
				throw new ArgumentException("y is null or not an Pop3MessageInfo object.");
			}
			
			switch (this.comparerType)
			{
				case Pop3MessageInfoComparerType.From:
					// From and To are ordered by their string form, using the culture-sensitive
					// string.CompareTo.
					return xinfo.From.ToString().CompareTo(yinfo.From.ToString());

				case Pop3MessageInfoComparerType.OriginationDate:
					// Both dates are compared in UTC, so messages from different time zones are
					// ordered by the actual instant.
					DateTime xdt = xinfo.Date.UniversalTime;
					DateTime ydt = yinfo.Date.UniversalTime;
					return xdt.CompareTo(ydt);

				case Pop3MessageInfoComparerType.SequenceNumber:
					int xseq = xinfo.SequenceNumber;
					int yseq = yinfo.SequenceNumber;
					return xseq.CompareTo(yseq);

				case Pop3MessageInfoComparerType.Subject:
					return string.Compare(xinfo.Subject, yinfo.Subject);

				case Pop3MessageInfoComparerType.To:
					return xinfo.To.ToString().CompareTo(yinfo.To.ToString());

				default:
					throw new InvalidOperationException(string.Format("Unsupported Pop3MessageInfo comparison type '{0}'.", this.comparerType));
			}
		}
	}
}

namespace Rebex.Net
{
	/// <summary>
	/// Represents settings of <see cref="Pop3"/>.
	/// </summary>
	[Serializable]
	[System.Runtime.InteropServices.ComVisible(false)]
	public class Pop3Settings : SslSettings
	{
		#region Fields

		private Pop3Options _options;

		/// <exclude/>
		[NonSerialized]
		internal int TemplateLockCount;

		/// <summary>Number of times this object was assigned to Pop3.Settings.</summary>
		[NonSerialized]
		internal int version;

		#endregion

		#region Construction and Destruction

		/// <summary>
		/// Creates Pop3Settings instance with default values.
		/// </summary>
		public Pop3Settings()
		{
			// By default only TLS 1.0, 1.1 and 1.2 are allowed.
			SslAllowedVersions = TlsVersion.TLS10 | TlsVersion.TLS11 | TlsVersion.TLS12;
		}

		#endregion

		/// <exclude/>
		internal TlsParameters GetTlsParameters()
		{
			return ToParameters();
		}

		internal Pop3Options GetOptions()
		{
			return _options;
		}

		internal void SetOptions(Pop3Options options)
		{
			_options = options;
		}

		private bool GetOptionsFlag(Pop3Options flag)
		{
			// True only when every bit of flag is set.
			return (_options & flag) == flag;
		}

		private void SetOptionsFlag(Pop3Options flag, bool value)
		{
			if (value)
			{
				_options |= flag;
			}
			else
			{
				_options &= ~flag;
			}
		}

		#region Public Methods

		/// <summary>
		/// Creates a new instance of <see cref="Pop3Settings"/> copying all values.
		/// </summary>
		/// <returns>New <see cref="Pop3Settings"/> instance with copy of all values.</returns>
		public Pop3Settings Clone()
		{
			Pop3Settings clone = (Pop3Settings)this.MemberwiseClone();
			// MemberwiseClone is shallow, so any reference-type fields are shared with the source.
			// The count is reset so the clone starts at zero instead of inheriting the source's
			// value.
			clone.TemplateLockCount = 0;
			return clone;
		}
		#endregion

		#region Public Properties

		/// <summary>
		/// Gets or sets a bool value which indicates whether to ignore unparsable headers at retrieve operations.
		/// </summary>
		/// <remarks>
		/// Messages (or in another words theirs RFC822 headers) which fail to parse are returned when using <see cref="Pop3Options.DoNotParseMessageHeaders"/>,
		/// otherwise exception is thrown during the operation.
		/// </remarks>
		public bool IgnoreUnparsableHeaders
		{
			get { return GetOptionsFlag(Pop3Options.IgnoreUnparsableHeaders); }
			set { SetOptionsFlag(Pop3Options.IgnoreUnparsableHeaders, value); }
		}

		/// <summary>
		/// Gets or sets a bool value which indicates whether to ignore unparsable DKIM signatures at retrieve operations.
		/// </summary>
		public bool IgnoreUnparsableSignatures
		{
			get { return GetOptionsFlag(Pop3Options.IgnoreUnparsableSignatures); }
			set { SetOptionsFlag(Pop3Options.IgnoreUnparsableSignatures, value); }
		}

		/// <summary>
		/// Gets or sets a bool value which indicates whether duplicate <see cref="Pop3MessageInfo.UniqueId"/>-s should be considered as error while using UIDL or not.
		/// </summary>
		public bool DoNotAllowDuplicateUniqueIds
		{
			get { return GetOptionsFlag(Pop3Options.DoNotAllowDuplicateUniqueIds); }
			set { SetOptionsFlag(Pop3Options.DoNotAllowDuplicateUniqueIds, value); }
		}

		/// <summary>
		/// Gets or sets a bool value which indicates whether <see cref="Pop3"/> should ignore
		/// messages with invalid UIDs and sequence numbers from the server or produce an exception.
		/// </summary>
		/// <remarks>
		/// This setting applies when retrieving lists of messages and contents of individual messages.
		/// POP3 servers are required to return an <code>-ERR message does not exist</code> for every message that implementing agent
		/// views as deleted. This requirement seems to be frequently ignored with various messages
		/// either returned in full (but 0 bytes long and without headers) or not returned at all (or both).
		/// </remarks>
		public bool IgnoreInvalidEndings
		{
			get { return GetOptionsFlag(Pop3Options.IgnoreInvalidEndings); }
			set { SetOptionsFlag(Pop3Options.IgnoreInvalidEndings, value); }
		}

		/// <summary>
		/// Gets or sets a bool value which indicates if workaround for querying Gmail is disabled.
		/// </summary>
		/// <remarks>
		/// Gmail sets internal "deleted" flag on all messages that are beyond the fetch quota,
		/// forcing all programs but Gmail's Web interface to report incorrect count of messages.
		/// In order to overcome this issue, Retrieve displays each message on the server separately
		/// until it fails because it has been deleted (according to the flag).
		/// <para>This option disables this behavior.</para>
		/// </remarks>
		public bool DisableGmailRetrieveWorkaround
		{
			get { return GetOptionsFlag(Pop3Options.DisableGmailRetrieveWorkaround); }
			set { SetOptionsFlag(Pop3Options.DisableGmailRetrieveWorkaround, value); }
		}

		/// <summary>
		/// Gets or sets whether the events of the <see cref="Pop3"/> object should be raised
		/// from the thread which is communicating with the server or from the user thread instead.
		/// </summary>
		/// <remarks>
		/// By default, events are raised from the communicatig thread.
		/// <para>If set to <b>true</b>, events are raised on other threads than the user thread.
		/// In this case, the access to UI controls is not allowed within the event handler.</para>
		/// <para>If set to <b>false</b>, events are raised on the communicating thread
		/// blocking other activities.</para></remarks>
		public bool RaiseEventsFromCurrentThread { get; set; }

		/// <summary>
		/// Gets or sets a bool indicating if Pop3 should disable the use of APOP authentication method.
		/// </summary>
		public bool DisableApopAuthentication { get; set; }

		#endregion
	}
}

namespace Rebex.Net
{
	internal sealed class Pop3ResponseParser
	{
		private Pop3ResponseParser()
		{
		}

		#region Methods

		/// <summary>
		/// The number takes 1 to 9 digits, so it always fits in int. The size takes up to 18
		/// digits, so it always fits in long. Neither pattern is anchored, so the first match
		/// anywhere in the input is used; "3 1200" yields 3 and 1200.
		/// </summary>
		private static Regex _numberAndSizePattern = new Regex(@"([0-9]{1,9})\s{1,8}([0-9]{1,18})");
		/// <summary>
		/// \S* can match nothing, so "5 " parses as number 5 with an empty uid.
		/// </summary>
		private static Regex _numberAndUidPattern = new Regex(@"([0-9]{1,9})\s{1,8}(\S*)");

		public static void ParseNumberAndSize(string input, out int number, out long size)
		{
			Match m = _numberAndSizePattern.Match(input);
			if (!m.Success)
			{
				throw new Pop3Exception("Unable to parse server response.", Pop3ExceptionStatus.ServerProtocolViolation);
			}

			number = Convert.ToInt32(m.Groups[1].Value, CultureInfo.InvariantCulture);
			size = Convert.ToInt64(m.Groups[2].Value, CultureInfo.InvariantCulture);
		}

		public static void ParseNumberAndUid(string input, out int number, out string uid)
		{
			Match m = _numberAndUidPattern.Match(input);
			if (!m.Success)
			{
				throw new Pop3Exception("Unable to parse server response.", Pop3ExceptionStatus.ServerProtocolViolation);
			}

			number = Convert.ToInt32(m.Groups[1].Value, CultureInfo.InvariantCulture);
			uid = m.Groups[2].Value;
		}
		#endregion
	}

	/// <summary>
	/// Represents the state of connection and authentication.
	/// </summary>
	[Serializable]
	[System.Runtime.InteropServices.ComVisible(false)]
	public class Pop3ConnectionState
	{
		#region Construction and Destruction

		internal Pop3ConnectionState(bool connected, int errorCode)
		{
			_connected = connected;
			_errorCode = errorCode;
		}
		#endregion

		internal readonly static Pop3ConnectionState Closed = new Pop3ConnectionState(true, 0);

		#region Public Properties

		/// <exclude/>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public bool Connection => _connected;

		/// <summary>
		/// Returns true if the object is connected to the server or was connected last time.
		/// </summary>
		/// <remarks>
		/// Returns false if the object has never been connected to the server
		/// and also if the Pop3 object has been disposed or closed.
		/// </remarks>
		public bool Connected => _connected;

		/// <summary>
		/// Gets code of network-specific error that caused <see cref="Pop3"/>
		/// to enter this state.
		/// </summary>
		public int NativeErrorCode => _errorCode;

		#endregion

		private readonly bool _connected;
		private readonly int _errorCode;
	}

	/// <summary>
	/// POP3 connection socket wrapper.
	/// </summary>
	internal class Pop3Channel
	{
		/// <summary>
		/// The single read buffer. Its size also caps one response line at 4096 bytes, including
		/// CRLF.
		/// </summary>
		private const int BUFFER_SIZE = 0x1000;
		private const int SLEEP_TIME = 1;
		/// <summary>
		/// Poll timeouts are in microseconds, so this value is one second.
		/// </summary>
		private const int MICROSECONDS_MULTIPLIER = 1000000;
		private const string LOG_SRC = "Info";

		// socket
		private bool _closed;
		private ISocket _socket;
		private EndPoint _remoteEndPoint;

		// read buffer
		private byte[] _buffer = new byte[BUFFER_SIZE];
		/// <summary>
		/// Count of unread bytes at the start of _buffer, shared by ReceiveLine and
		/// ReceiveDataBlock.
		/// </summary>
		private int _length;

		// owner
		private Pop3 pop3;

		// TLS
		private TlsSocket _tls;
		private TlsDebugEventHandler _tlsDebugHandler;
		private TlsDebugEventHandler _tlsUserDebugHandler;
		private TlsDebugLevel _tlsDebugLevel = TlsDebugLevel.Important;

		#region Construction and Destruction

		public Pop3Channel(Pop3 pop3, ISocketFactory socketFactory, string host, int port)
		{
			socketFactory = LoggingSocketFactory.Create(socketFactory, pop3.LogWriter);
			this.pop3 = pop3;

			// establish the connection
			ISocket socket = socketFactory.CreateSocket();
			IAsyncResult ar = socket.BeginConnect(host, port, null, null);

			try
			{
				WaitForSocket(ar);
				socket.EndConnect(ar);
				_remoteEndPoint = socket.RemoteEndPoint;
				// _socket is assigned only after a successful connect. On any failure the new
				// socket is closed and the exception rethrown, so a failed constructor leaves no
				// open socket behind.
				_socket = socket;
			}
			catch
			{
				socket.Close();
				throw;
			}

			// stream created
			this.pop3.WriteLog(LogLevel.Debug, LOG_SRC, "Connection succeeded.");
		}

		#endregion

		#region Public Properties

		public ISocket Socket
		{
			get { return _socket; }
		}

		public EndPoint LocalEndPoint
		{
			get { return _socket.LocalEndPoint; }
		}

		public EndPoint RemoteEndPoint
		{
			get { return _remoteEndPoint; }
		}

		public TlsSocket SecureSocket
		{
			get { return _tls; }
		}
		#endregion

		#region Public Methods

		public void Close()
		{
			// prevent multiple closing
			if (_closed) return;

			// decide what channel to close
			if (_tls != null)
            {
				// When TLS is active, only _tls is closed here; _socket is not closed directly.
				// _closed is set after the close call, so if that call throws, a later Close tries
				// again.
				_tls.Close();
				_closed = true;

				// we do not need Dispose to be called by garbage collector
				// removing the object from the "to be disposed" list will make
				// the object faster
				GC.SuppressFinalize(this);
				return;
			}

			// close the socket
			_socket.Close();
			_closed = true;

			// we do not need Dispose to be called by garbage collector
			// removing the object from the "to be disposed" list will make
			// the object faster
			GC.SuppressFinalize(this);
		}

		public void SetDebugLevel(TlsDebugLevel tlsDebugLevel, TlsDebugEventHandler tlsDebugHandler)
		{
			// The values are stored before the null check below so that UpgradeToTls can apply
			// them later. A non-null _tlsDebugHandler means OnDebugTls is subscribed to
			// _tls.Debug.
			_tlsUserDebugHandler = tlsDebugHandler;
			_tlsDebugLevel = tlsDebugLevel;

			// TLS/SSL not activated yet, cannot do anything
			if (_tls == null) return;

			// we do not handle the events yet
			if (_tlsDebugHandler == null)
			{
				// is there something to handle? nothing to do
				if (tlsDebugHandler == null) return;

				// remember what we will handle
				_tlsDebugHandler = OnDebugTls;

				// start receiving TLS debug statements
				_tls.DebugLevel = tlsDebugLevel;
				_tls.Debug += _tlsDebugHandler;
			}
			else
			{
				// is there something to handle?
				if (tlsDebugHandler != null)
				{
					_tls.DebugLevel = tlsDebugLevel;
				}
				else
				{
					// stop receiving TLS debug statements
					_tls.DebugLevel = TlsDebugLevel.None;
					_tls.Debug -= _tlsDebugHandler;

					// forget what we were handling
					_tlsDebugHandler = null;
				}
			}
		}

		/// <summary>
		/// Passes TLS debug events to the user handler, with the owning Pop3 object as sender
		/// rather than the TLS socket.
		/// </summary>
		private void OnDebugTls(object sender, TlsDebugEventArgs e)
		{
			// it is user's interval splitter
			if (_tlsUserDebugHandler == null) return;

			// fire
			_tlsUserDebugHandler(pop3, e);
		}

		public void UpgradeToTls(TlsParameters parameters)
		{
			pop3.WriteLog(LogLevel.Debug, LOG_SRC, "Upgrading connection to TLS/SSL.");

			// create TLS/SSL socket
			_tls = new TlsSocket(_socket);
			// Applies debug settings stored by an earlier SetDebugLevel call, which could not take
			// effect while _tls was null.
			SetDebugLevel(_tlsDebugLevel, _tlsUserDebugHandler);

			_tls.Parameters = parameters;
			_tls.Timeout = pop3.Timeout;

			ILogWriter logWriter = pop3.LogWriter;

			if (logWriter != null)
			{
				_tls.LogWriter = new NestedLogWriter(logWriter, pop3.GetType(), pop3.InstanceId, null);
			}

			// do the first step and check validation result
			try
			{
				_tls.Negotiate();
			}
			catch
			{
				_tls.Close();
				// After a failed handshake _tls is cleared, so Send, Receive, Poll and Close use
				// the plain socket again.
				_tls = null;
				throw;
			}

			pop3.WriteLog(LogLevel.Debug, LOG_SRC, "Connection upgraded to TLS/SSL.");
		}

		#endregion

		#region Private Methods

		/// <summary>
		/// Checks the pending operation every millisecond and calls pop3.ResetTimeout on each tick.
		/// It returns only when the operation completes or that call throws.
		/// </summary>
		private void WaitForSocket(IAsyncResult result)
		{
			while (!result.IsCompleted)
			{
				pop3.CheckTimeout();
				Thread.Sleep(SLEEP_TIME);
			}
		}

		/// <summary>
		/// Informs about readiness of the stream for read or write operations.
		/// </summary>
		/// <param name="microseconds">Time out in microseconds. -1 for infinite.</param>
		/// <returns></returns>
		internal bool Poll(int microseconds)
		{
			ISocket socket = _socket;
			// Once TLS is active, reads go through _tls, so readiness is polled there too.
			if (_tls != null) socket = _tls;

			return socket.Poll(microseconds, SocketSelectMode.SelectRead);
		}
		#endregion

		#region I/O methods

		/// <summary>
		/// Receives a block of data and writes it to the data stream.
		/// </summary>
		/// <param name="output">The data stream to write to.</param>
		/// <param name="ignoreInvalidEndings">Whether to tolerate invalid data endings.</param>
		/// <returns>Number of bytes accepted by the data stream.</returns>
		public int ReceiveDataBlock(Pop3DataStream output, bool ignoreInvalidEndings)
		{
			int received;

			// use the data remaining in the buffer first
			if (_length > 0)
			{
				// Bytes already buffered, such as those ReceiveLine read past the status line,
				// belong to this block. They must be handed on before the socket is read again.
				received = _length;
				_length = 0;
			}
			else
			{
				// The buffer holds no pending bytes here, so the read fills it from offset 0.
				received = ReceiveData(_buffer, 0, _buffer.Length);
			}

			long before = output.ProcessedLength;
			output.Write(_buffer, 0, received);
			// The return value is what the stream accepted, measured through ProcessedLength. This
			// can be fewer bytes than were written.
			received = (int)(output.ProcessedLength - before);

			if (output.IsFinished)
			{
				// is there more data after the end of data?
				if (Poll(10000))
				{
					// Poll takes microseconds, so 10000 waits 10 ms. Data that arrives after the
					// stream reports its end is a protocol violation. When invalid endings are
					// tolerated, the block is ended instead.
					if (!ignoreInvalidEndings)
					{
						throw new Pop3Exception(Pop3ErrorMessages.UNEXPECTED_DATA_FOLLOWING_END_OF_DATA, Pop3ExceptionStatus.ServerProtocolViolation);
					}

					output.ForceEnd();
				}
			}
			else if (ignoreInvalidEndings)
			{
				// With tolerant endings, a stream that could end here is ended if nothing more
				// arrives within 10 ms; otherwise reading continues.
				bool dataAvailable = Poll(10000);
				if (output.EndPossible && !dataAvailable)
				{
					output.ForceEnd();
				}
			}

			return received;
		}

		/// <summary>
		/// Receives response from the server.
		/// </summary>
		/// <param name="detail">Detail of the response.</param>
		/// <returns>Response without CRLF.</returns>
		public string ReceiveLine(out int detail)
		{
			// there was more than one line in the buffer?
			detail = 0;
			// Bytes left over from a previous read may already hold a whole line, so the buffer is
			// searched before the socket is read. detail counts only the bytes newly received by
			// this call.
			int eol = FindEol(_buffer, 0, _length);
			int returned;

			// no, so ask server for next line
			while (eol < 0)
			{
				returned = ReceiveData(_buffer, _length, _buffer.Length - _length);
				// ReceiveData returns at least one byte or throws, so each round grows _length
				// until a CRLF appears or the buffer fills.
				_length += returned;
				detail += returned;

				// decide stop or continue
				eol = FindEol(_buffer, 0, _length);
				if (eol >= 0) break;

				// is there space in the buffer?
				if (_length >= _buffer.Length)
				{
					// The buffer is full and holds no CRLF, so the line can never be completed.
					// Any response line longer than 4096 bytes, including its terminator, is
					// rejected here.
					throw new Pop3Exception(Pop3ErrorMessages.POP3_RESPONSE_IS_TOO_LONG, Pop3ExceptionStatus.ServerProtocolViolation);
				}
			}

			// eol is the index just past LF, so eol - 2 drops the CRLF. For example, "+OK\r\n" has
			// LF at 4, so eol is 5 and the line is 3 bytes. The bytes after the line are moved to
			// the front and stay counted in _length for the next read.
			string result = pop3.Encoding.GetString(_buffer, 0, eol - 2);
			_length -= eol;
			Array.Copy(_buffer, eol, _buffer, 0, _length);

			return result;
		}

		#endregion

		#region Private Methods

		/// <summary>
		/// Receives set of data from the stream.
		/// </summary>
		/// <param name="buffer">The buffer to store data.</param>
		/// <param name="offset">The offset of the first byte of data, to be written into buffer.</param>
		/// <param name="length">Maximum number of bytes to be read.</param>
		/// <returns>Returns the number of bytes written to the buffer.</returns>
		private int ReceiveData(byte[] buffer, int offset, int length)
		{
			// wait for some data
			while (true)
			{
				// user cancelled transfer
				if (pop3.IsAbortRequested)
					pop3.CheckTimeout();

				// wait for some data or timeout
				if (Poll(MICROSECONDS_MULTIPLIER))
				{
					// Only readable data breaks this loop. Each Poll waits one second, and
					// pop3.ResetTimeout runs after every idle second. The only other way out is an
					// exception from a call into pop3.
					break;
				}

				// user cancelled transfer
				pop3.CheckTimeout();
			}

			// there is some data, read them
			int returned;

			// basic or TLS socket?
			if (_tls != null)
			{
				returned = _tls.Receive(buffer, offset, length, SocketFlags.None);
			}
			else
			{
				returned = _socket.Receive(buffer, offset, length, SocketFlags.None);
			}

			// socket closed, error
			if (returned == 0)
			{
				// Poll reported the socket readable, so a zero-byte Receive means the peer closed
				// the connection. It is raised as ConnectionClosed rather than returned as an
				// empty read.
				pop3.WriteLog(LogLevel.Debug, LOG_SRC, "Connection closed.");
				throw new Pop3Exception(Pop3ErrorMessages.SERVER_CLOSED_CONNECTION, Pop3ExceptionStatus.ConnectionClosed);
			}

			pop3.WriteLog(LogLevel.Verbose, LOG_SRC, "Received data: ", buffer, offset, returned);
			return returned;
		}

		public void SendData(byte[] bytesToSend)
		{
			byte[] buffer = bytesToSend;
			int offset = 0;
			int length = buffer.Length;

			while (length > 0)
			{
				// send the bytes
				int dataSent;

				// basic or TLS socket?
				if (_tls != null)
				{
					dataSent = _tls.Send(buffer, offset, length, SocketFlags.None);
				}
				else
				{
					dataSent = _socket.Send(buffer, offset, length, SocketFlags.None);
				}

				// debug message
				pop3.WriteLog(LogLevel.Verbose, LOG_SRC, "Sent data: ", buffer, offset, dataSent);

				// continue
				offset += dataSent;
				// Send may accept fewer bytes than offered, so the loop sends the remainder until
				// every byte has gone. An empty array sends nothing.
				length -= dataSent;
			}
		}

		/// <summary>
		/// Finds the EOL in the given byte buffer.
		/// </summary>
		/// <param name="buffer">Buffer to search in.</param>
		/// <param name="offset">Offset to start searching on.</param>
		/// <param name="length">Length of data to check.</param>
		/// <returns>Offset of line end, or -1 in case it was not found.</returns>
		private static int FindEol(byte[] buffer, int offset, int length)
		{
			// adjust length to prevent IndexOutOfRangeExceptions
			length += offset;

			// search for CRLF
			for (int i = offset + 1; i < length; i++)
			{
				// Returns the position after LF, not the LF itself. The loop starts at offset + 1,
				// so buffer[i - 1] never reads before offset. A lone LF, or a CR as the last byte,
				// is not an end of line.
				if (buffer[i] == 0x0A && buffer[i - 1] == 0x0D)
				{
					return i + 1;
				}
			}

			// not found
			return -1;
		}
		#endregion
	}

	/// <summary>
	/// Error messages used by the POP3 classes.
	/// </summary>
	internal sealed class Pop3ErrorMessages
	{
		// Pop3MessageCollection already contains message with unique ID '{0}'.
		public const string COLLECTION_CONTAINS_UNIQUE_ID = "Pop3MessageCollection already contains message with unique ID '{0}'.";

		// Pop3MessageCollection already contains message with sequence number '{0}'.
		public const string COLLECTION_CONTAINS_SEQUENCE_NUMBER = "Pop3MessageCollection already contains message with sequence number '{0}'.";

		// Pop3MessageCollection does not contain the message.
		public const string COLLECTION_DOES_NOT_CONTAIN_MESSAGE = "Pop3MessageCollection does not contain the message.";

		// Specified sequence number is out of range.
		public const string SEQUENCE_NUMBER_OUT_OF_RANGE = "Specified sequence number is out of range. Must be greater than 0 and less than Int32.MaxValue.";

		// No fields specified.
		public const string NO_FIELDS_SPECIFIED = "No fields specified.";

		// POP3 message list contains more than one message with an identical sequence number '{0}'.
		public const string DUPLICATE_SEQUENCE_NUMBER_IN_LIST = "POP3 message list contains more than one message with an identical sequence number '{0}'.";

		// POP3 message list contains more than one message with an identical unique ID '{0}'.
		public const string DUPLICATE_UNIQUE_ID_IN_LIST = "POP3 message list contains more than one message with an identical unique ID '{0}'.";

		// POP3 response is too long.
		public const string POP3_RESPONSE_IS_TOO_LONG = "POP3 response is too long.";

		// Invalid POP3 response.
		public const string INVALID_POP3_RESPONSE = "Invalid POP3 response.";


		// Pop3 object was disposed while an operation was in progress.
		public const string POP3_DISPOSE_DURING_OPERATION = "Pop3 object was disposed while an operation was in progress.";

		// Pop3 object was disposed.
		public const string POP3_DISPOSED = "Pop3 object was disposed.";

		// Abort timeout exceeded.
		public const string ABORT_TIMEOUT_EXCEEDED = "Abort timeout exceeded.";

		// Timeout exceeded.
		public const string TIMEOUT_EXCEEDED = "Timeout exceeded.";

		// The operation was aborted.
		public const string OPERATION_ABORTED = "The operation was aborted.";

		// Invalid transfer type.
		public const string INVALID_TRANSFER_TYPE = "Invalid transfer type.";

		// Invalid item type.
		public const string INVALID_ITEM_TYPE = "Invalid item type.";

		// Invalid proxy type.
		public const string INVALID_PROXY_TYPE = "Invalid proxy type.";

		// Not connected to the server.
		public const string NOT_CONNECTED = "Not connected to the server.";

		// Already connected to the server.
		public const string ALREADY_CONNECTED = "Already connected to the server.";
		/// <summary>
		/// {0} is filled in with the object's state when the message is formatted.
		/// </summary>
		public const string FLUSH_DURING_CLOSE_OR_DISPOSE = "Cannot flush control connection because the Pop3 object is {0}.";

		// Cannot send command to the server because the response for previous one was not received.
		public const string CONTROL_CONNECTION_WAITING_FOR_RESPONSE = "Cannot send command to the server because the response for previous one was not received.";

		// Local path is not a file path or you do not have permission to access it.
		public const string LOCAL_PATH_IS_DIR = "Local path is not a file path or you do not have permission to access it.";

		// Message number mismatch.
		public const string MESSAGE_NUMBER_MISMATCH = "Message number mismatch.";

		// Pop3 object is not locked.
		public const string TEMPLATE_NOT_LOCKED = "Pop3 object is not locked.";

		// Invalid transfer type.
		public const string INVALID_TRANSFER_TYPE2 = "Invalid transfer type.";

		// Unable to parse server response.
		public const string UNABLE_TO_PARSE_SERVER_RESPONSE = "Unable to parse server response.";

		// Unclassifiable POP3 error.
		public const string UNKNOWN_POP3_ERROR = "Unclassifiable POP3 error.";

		// The server has closed the connection.
		public const string SERVER_CLOSED_CONNECTION = "The server has closed the connection.";

		// Error while receiving response from the server.
		public const string ERROR_RECEIVING_RESPONSE = "Error while receiving response from the server.";

		// Error while sending request to the server.
		public const string ERROR_SENDING_REQUEST = "Error while sending request to the server.";

		// Error while transferring data.
		public const string ERROR_TRANSFERING_DATA = "Error while transferring data.";

		// The operation cannot be performed before a successful login.
		public const string NOT_AUTHENTICATED = "The operation cannot be performed before a successful login.";


		// Authentication method '{0}' is not supported by the server. Consider using 'Auto' or use another method from the list returned by GetSupportedAuthenticationMethods.
		public const string METHOD_NOT_SUPPORTED = "Authentication method '{0}' is not supported by the server. Consider using 'Auto' or use another method from the list returned by GetSupportedAuthenticationMethods.";

		// Unknown authentication method.
		public const string UNKNOWN_METHOD = "Unknown authentication method.";

		// Not awaiting response.
		public const string NO_RESPONSE_AWAITED = "Not awaiting response.";

		// Unexpected data following end of data.
		public const string UNEXPECTED_DATA_FOLLOWING_END_OF_DATA = "Unexpected data following end of data.";

		// Already authenticated.
		public const string ALREADY_AUTHENTICATED = "Already authenticated.";

		// You have to specify username and password for '{0}' authentication method.
		public const string USERNAME_PASSWORD_FOR_METHOD_REQUIRED = "You have to specify username and password for '{0}' authentication method.";

		// Stream is not writable.
		public const string STREAM_IS_NOT_WRITABLE = "Stream is not writable.";

		// Bad DIGEST-MD5 response was received from the server.
		public const string BAD_DIGEST_MD5 = "Bad DIGEST-MD5 response was received from the server.";

		private Pop3ErrorMessages()
		{
		}
	}
}

namespace Rebex.Net
{
	/// <summary>
	/// Represents a protocol extension.
	/// </summary>
	internal class ProtocolExtension : IComparable
	{
		private int _id;
		private string _keyword;

		public ProtocolExtension(int id, string keyword)
		{
			if (keyword == null)
				throw new ArgumentNullException("exchange");

			_id = id;
			_keyword = keyword;
		}

		public int Id
		{
			get { return _id; }
		}

		public string Keyword
		{
			get { return _keyword; }
		}

		public override string ToString()
		{
			// Invariant culture keeps the number format fixed; keyword "STLS" with id 5 gives
			// "STLS (5)".
			return string.Format(CultureInfo.InvariantCulture, "{0} ({1})", _keyword, _id);
		}

		/// <summary>
		/// Orders by Id only; the keyword is ignored. This instance sorts before null or any object
		/// that is not a ProtocolExtension.
		/// </summary>
		public int CompareTo(object obj)
		{
			ProtocolExtension other = obj as ProtocolExtension;
			if (other == null)
				return -1;

			return _id.CompareTo(other.Id);
		}
	}
}
