global using SSO = Rebex.Net.SshExceptionCode;
global using SshErrors = Rebex.Net.SshExceptionCode;
using System;
using System.Globalization;
using System.Runtime.Serialization;

namespace Rebex.Net
{
	/// <summary>
	/// SSH disconnect reason codes (RFC 4253 section 11.1); the short names are the ones the
	/// packet coders use.
	/// </summary>
	internal enum SshExceptionCode
	{
		Unknown = 0,
		HostNotAllowedToConnect = 1,
		ProtocolError = 2,
		Q = ProtocolError,
		A = ProtocolError,
		KeyExchangeFailed = 3,
		KeyExchangeMismatch = KeyExchangeFailed,
		Reserved = 4,
		MacError = 5,
		R = MacError,
		CompressionError = 6,
		C = CompressionError,
		ServiceNotAvailable = 7,
		ProtocolVersionNotSupported = 8,
		HostKeyNotVerifiable = 9,
		ConnectionLost = 10,
		Z = ConnectionLost,
		ByApplication = 11,
		TooManyConnections = 12,
		AuthCancelledByUser = 13,
		NoMoreAuthMethodsAvailable = 14,
		IllegalUserName = 15,
	}

	/// <summary>
	/// The exception thrown by the SSH components.
	/// </summary>
	[Serializable]
	public class SshException : NetworkSessionException
	{
		private const string StatusKey = "SshStatus";

		protected SshException(SerializationInfo info, StreamingContext context) : base(info, context) { }

		public SshException(string message) : this(message, null, SshExceptionStatus.UnclassifiableError) { }

		public SshException(string message, Exception innerException)
			: this(message, innerException, (innerException as SshException)?.Status ?? SshExceptionStatus.UnclassifiableError)
		{
			var inner = innerException as SshException;
			if (inner != null)
			{
				Data["SshRemote"] = inner.Data["SshRemote"];
				ProtocolCode = inner.ProtocolCode;
			}
		}

		public SshException(string message, Exception innerException, SshExceptionStatus status)
			: base(message, innerException)
		{
			Status = status;
			Data["SshRemote"] = false;
		}

		internal SshException(SshExceptionCode reason, string message) : this(reason, false, message, null) { }

		internal SshException(SshExceptionCode reason, string message, Exception innerException) : this(reason, false, message, innerException) { }

		/// <summary>
		/// An error with a disconnect reason; remote tells it came from the server's disconnect message.
		/// </summary>
		internal SshException(SshExceptionCode reason, bool remote, string message, Exception innerException)
			: base(message, innerException)
		{
			Status = SshExceptionStatus.ProtocolError;
			Data["SshRemote"] = remote;
			ProtocolCode = ((int)reason).ToString(CultureInfo.InvariantCulture);
		}

		public new SshExceptionStatus Status
		{
			get { return Data[StatusKey] is SshExceptionStatus ? (SshExceptionStatus)Data[StatusKey] : SshExceptionStatus.UnclassifiableError; }
			private set { Data[StatusKey] = value; }
		}

		internal SshExceptionCode Reason
		{
			get
			{
				int code;
				return int.TryParse(ProtocolCode, NumberStyles.Integer, CultureInfo.InvariantCulture, out code) ? (SshExceptionCode)code : SshExceptionCode.Unknown;
			}
		}

		internal bool Remote { get { return Data["SshRemote"] is bool && (bool)Data["SshRemote"]; } }

		/// <summary>
		/// Names the part that caused the error (read by the connect retry logic).
		/// </summary>
		internal string Cause
		{
			get { return Data["SshCause"] as string; }
			set { Data["SshCause"] = value; }
		}
	}
}
