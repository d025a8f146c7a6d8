using System;
using System.ComponentModel;
using System.IO;
using System.Runtime.InteropServices;

namespace Rebex.Net
{
	#region Event Arguments

	/// <summary>
	/// Arguments of <see cref="Smtp.ResponseRead"/> event.
	/// </summary>
	[Serializable]
	[ComVisible(false)]
	public class SmtpResponseReadEventArgs : EventArgs
	{
		string _response;

		/// <summary>
		/// Initializes new instance of <see cref="SmtpResponseReadEventArgs"/>.
		/// </summary>
		public SmtpResponseReadEventArgs(string response)
		{
			_response = response;
		}

		/// <summary>
		/// Gets last response from SMTP server.
		/// </summary>
		public string Response
		{
			get { return _response; }
		}
	}

	/// <summary>
	/// Arguments of <see cref="Smtp.CommandSent"/> event.
	/// </summary>
	[Serializable]
	[ComVisible(false)]
	public class SmtpCommandSentEventArgs : EventArgs
	{
		private string _command;

		/// <summary>
		/// Initializes new instance of <see cref="SmtpCommandSentEventArgs"/>.
		/// </summary>
		public SmtpCommandSentEventArgs(string command)
		{
			_command = command;
		}

		/// <summary>
		/// Gets command that was last sent to SMTP server.
		/// </summary>
		public string Command
		{
			get { return _command; }
		}
	}

	/// <summary>
	/// Arguments of <see cref="Smtp.StateChanged"/> event.
	/// </summary>
	[Serializable]
	[ComVisible(false)]
	public class SmtpStateChangedEventArgs : EventArgs
	{
		SmtpState _oldState;
		SmtpState _newState;

		/// <summary>
		/// Initializes new instance of <see cref="SmtpStateChangedEventArgs"/>.
		/// </summary>
		public SmtpStateChangedEventArgs(SmtpState oldState, SmtpState newState)
		{
			_oldState = oldState;
			_newState = newState;
		}

		/// <summary>
		/// Gets old (previous) state.
		/// </summary>
		public SmtpState OldState
		{
			get { return _oldState; }
		}

		/// <summary>
		/// Gets new state.
		/// </summary>
		public SmtpState NewState
		{
			get { return _newState; }
		}
	}

	/// <summary>
	/// Arguments of <see cref="Smtp.TransferProgressChanged"/> event.
	/// </summary>
	[Serializable]
	[ComVisible(false)]
	public class SmtpTransferProgressEventArgs : EventArgs
	{
		SmtpTransferState _state;
		long _bytesTransferred;
		int _bytesSinceLastEvent;
		long _totalBytes;
		byte[] _buffer;
		int _offset;

		/// <summary>
		/// Initializes new instance of <see cref="SmtpTransferProgressEventArgs"/> class.
		/// </summary>
		public SmtpTransferProgressEventArgs(SmtpTransferState state, long bytesTransferred, int bytesSinceLastEvent)
			: this(state, bytesTransferred, bytesSinceLastEvent, 0, null, 0)
		{
		}

		/// <summary>
		/// Initializes new instance of <see cref="SmtpTransferProgressEventArgs"/> class.
		/// </summary>
		/// <param name="state">State of the transfer.</param>
		/// <param name="bytesTransferred">Number of bytes transferred.</param>
		/// <param name="bytesSinceLastEvent">Number of bytes transferred since the last event was raised.</param>
		/// <param name="totalBytes">Total number of bytes to transfer (if known, otherwise 0).</param>
		public SmtpTransferProgressEventArgs(SmtpTransferState state, long bytesTransferred, int bytesSinceLastEvent, long totalBytes)
			: this(state, bytesTransferred, bytesSinceLastEvent, totalBytes, null, 0)
		{
		}

		/// <summary>
		/// The buffer and offset are kept whatever the state is. The public constructors pass a
		/// null buffer, so GetData returns null for them.
		/// </summary>
		internal SmtpTransferProgressEventArgs(SmtpTransferState state, long bytesTransferred, int bytesSinceLastEvent, long totalBytes, byte[] buffer, int offset)
		{
			_buffer = buffer;
			_offset = offset;

			_state = state;
			// When the state is None, all three counters stay 0 and the passed values are dropped.
			// For example, None with bytesTransferred 500 still gives BytesTransferred 0.
			if (state != SmtpTransferState.None)
			{
				_bytesTransferred = bytesTransferred;
				_bytesSinceLastEvent = bytesSinceLastEvent;
				_totalBytes = totalBytes;
			}
		}

		/// <summary>
		/// Gets the state of the transfer.
		/// </summary>
		public SmtpTransferState State
		{
			get { return _state; }
		}

		/// <summary>
		/// Gets number of bytes transferred.
		/// </summary>
		public long BytesTransferred
		{
			get { return _bytesTransferred; }
		}

		/// <summary>
		/// Gets the number of bytes transferred since the last event was raised.
		/// </summary>
		public long BytesSinceLastEvent
		{
			get { return _bytesSinceLastEvent; }
		}

		/// <summary>
		/// Gets total number of bytes to transfer (if known, otherwise 0).
		/// </summary>
		public long TotalBytes
		{
			get { return _totalBytes; }
		}

		/// <summary>
		/// Gets data that were transferred since the last event was raised as byte array.
		/// </summary>
		/// <returns>Data transferred since the last event, or null if no buffer is available.</returns>
		public byte[] GetData()
		{
			if (_buffer == null)
				return null;

			// A non-null buffer with zero counters, for example in the None state, yields an empty
			// array rather than null.
			byte[] data = new byte[_bytesSinceLastEvent];
			// The buffer must hold offset + bytesSinceLastEvent bytes, or Array.Copy throws. For
			// example, offset 16 with 100 bytes copies buffer[16..115]. Each call returns a new
			// copy, so callers cannot change the sender's buffer.
			Array.Copy(_buffer, _offset, data, 0, data.Length);

			return data;
		}
	}

	/// <summary>
	/// Arguments of <see cref="Smtp.RejectedRecipient"/> event.
	/// </summary>
	[Serializable]
	[ComVisible(false)]
	public class SmtpRejectedRecipientEventArgs : EventArgs
	{
		string _recipient;
		SmtpResponse _response;
		bool _ignore;


		/// <summary>
		/// Initializes new instance of <see cref="SmtpRejectedRecipientEventArgs"/>.
		/// </summary>
		public SmtpRejectedRecipientEventArgs(string recipient, SmtpResponse response, bool ignore)
		{
			_recipient = recipient;
			_response = response;
			_ignore = ignore;
		}

		/// <summary>
		/// Gets rejected recipient.
		/// </summary>
		public string Recipient
		{
			get { return _recipient; }
		}

		/// <summary>
		/// Gets response returned by the server.
		/// </summary>
		public SmtpResponse Response
		{
			get { return _response; }
		}

		/// <summary>
		/// Gets a value indicating whether send process should continue.
		/// </summary>
		public bool Ignore
		{
			get { return _ignore; }
			// The constructor value is only a starting point. An event handler may overwrite it.
			set { _ignore = value; }
		}
	}

#if REBEX_MIME // needs Rebex.Mime.MimeMessage (see Rebex.csproj)
	/// <summary>
	/// Arguments of <see cref="Smtp.SendingMessage"/> event.
	/// </summary>
	[Serializable]
	[ComVisible(false)]
	public class SmtpSendingMessageEventArgs : EventArgs
	{
		private Rebex.Mime.MimeMessage _message;
		private Stream _stream;

		internal SmtpSendingMessageEventArgs(Rebex.Mime.MimeMessage message,
			Stream stream)
		{
			_message = message;
			_stream = stream;
		}


		/// <summary>
		/// Stream with the messa or null, if it is not seekable stream.
		/// </summary>
		public Stream Stream
		{
			get
			{
				// A stream that cannot seek is reported as null, so a handler only ever gets a
				// stream it can reposition. The constructor must be given a non-null stream,
				// because this getter dereferences it.
				if (_stream.CanSeek)
					return _stream;

				return null;
			}
		}

		/// <summary>
		/// The <see cref="Rebex.Mime.MimeMessage"/> that is being sent.
		/// </summary>
		public Rebex.Mime.MimeMessage Message
		{
			get { return _message; }
		}
	}
#endif
	#endregion

	/// <summary>
	/// Detailed description of a recipient rejected by the <see cref="Smtp"/> class.
	/// </summary>
	[Serializable]
	[ComVisible(false)]
	public class SmtpRejectedRecipient
	{
		private readonly string _address;
		private readonly SmtpResponse _response;
		private readonly Exception _error;

		internal SmtpRejectedRecipient(string address, Exception exception)
		{
			_address = address;
			// This builds a 550 response from the exception's message, so the exception must not
			// be null. Only this constructor sets Error.
			_response = new SmtpResponse(
				550, exception.Message, "550 Error generated by Rebex Mail.");
			_error = exception;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="SmtpRejectedRecipient" /> class.
		/// </summary>
		/// <param name="address">The recipient address.</param>
		/// <param name="response">Response from the server.</param>
		public SmtpRejectedRecipient(string address, SmtpResponse response)
		{
			// Error stays null for server rejects created this way.
			_address = address;
			_response = response;
		}

		/// <summary>
		/// Gets the address of the rejected recipient.
		/// </summary>
		/// <value>The recipient address.</value>
		public string Address
		{
			get { return _address; }
		}

		/// <summary>
		/// Gets the response.
		/// </summary>
		/// <value>The response.</value>
		public SmtpResponse Response
		{
			get { return _response; }
		}

		/// <summary>
		/// Gets exception object associated with this reject
		/// </summary>
		public Exception Error
		{
			get { return _error; }
		}
	}

	/// <summary>
	/// State of the connection with the server.
	/// </summary>
	[Serializable]
	[ComVisible(false)]
	public class SmtpConnectionState
	{
		/// <summary>
		/// One shared instance is safe to reuse because its fields are readonly. It means connected
		/// with no error code.
		/// </summary>
		internal static readonly SmtpConnectionState ConnectedState =
			new SmtpConnectionState(true, 0);

		private readonly bool _connected;
		private readonly int _errorCode;

		/// <summary>
		/// An errorCode of 0 means there is no error. NativeErrorCode returns it unchanged.
		/// </summary>
		internal SmtpConnectionState(bool connected, int errorCode)
		{
			_connected = connected;
			_errorCode = errorCode;
		}

		/// <summary>
		/// Gets a value indicating whether connection with the server is open.
		/// </summary>
		/// <returns>true if connection is open; false if connection was lost or could not be opened.</returns>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		public bool Connection { get { return _connected; } }

		/// <summary>
		/// Gets a value indicating whether connection with the server is open.
		/// </summary>
		/// <returns>true if connection is open; false if connection was lost or could not be opened.</returns>
		public bool Connected { get { return _connected; } }
		/// <summary>
		/// Gets error code (number) of the connection.
		/// </summary>
		/// <returns>The error code, or 0 if there is none.</returns>
		public int NativeErrorCode
		{
			get { return _errorCode; }
		}
	}
}
