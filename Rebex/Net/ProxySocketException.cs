using System;
using System.Net.Sockets;
using System.Runtime.Serialization;

namespace Rebex.Net
{
	public enum ProxySocketExceptionStatus
	{
		UnclassifiableError,
		ConnectFailure,
		ConnectionClosed,
		NameResolutionFailure,
		ProxyNameResolutionFailure,
		Timeout,
		AsyncError,
		SocketError,
	}

	/// <summary>
	/// A failure to connect, directly or through a proxy.
	/// </summary>
	[Serializable]
	public class ProxySocketException : SocketException
	{
		private readonly string _message;

		protected ProxySocketException(SerializationInfo info, StreamingContext context) : base(10004) { }

		public ProxySocketException(string message, ProxySocketExceptionStatus status)
			: this(message, status, 0, null)
		{
		}

		public ProxySocketException(string message, ProxySocketExceptionStatus status, Exception innerException)
			: this(message, status, (innerException as SocketException)?.ErrorCode ?? 0, innerException)
		{
		}

		public ProxySocketException(SocketException socketException)
			: this(socketException, ProxySocketExceptionStatus.SocketError)
		{
		}

		public ProxySocketException(SocketException socketException, ProxySocketExceptionStatus status)
			: this(DnsHelper.FormatErrorMessage(socketException), status, socketException.ErrorCode, socketException)
		{
		}

		public ProxySocketException(string message, ProxySocketExceptionStatus status, int errorCode, Exception innerException)
			: base(errorCode)
		{
			_message = message;
			Status = status;
			if (innerException != null)
				Data["InnerException"] = innerException;
		}

		public override string Message { get { return _message; } }

		public ProxySocketExceptionStatus Status { get; private set; }
	}
}
