/*
 * Defines a POP3 exception that stores a Pop3ExceptionStatus in the exception's Data dictionary
 * and mirrors it onto the inherited NetworkSessionException status. The private Status setter
 * writes the value and then maps it through UpdateBaseStatus, so every constructor that sets
 * Status also sets the base status. Keeping the value in Data means the serialization constructor,
 * which only calls the base, can still read it back.
 */
using System;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;

namespace Rebex.Net
{
	[ComVisible(false)]
	[Serializable]
	public class Pop3Exception : NetworkSessionException
	{
		private const string StatusDataKey = "Pop3Status";

		public Pop3ExceptionStatus Status
		{
			get
			{
				// A missing key or a value of another type yields UnclassifiableError, for example
				// on an exception deserialized without the key.
				object obj = base.Data[StatusDataKey];
				if (obj is Pop3ExceptionStatus)
				{
					return (Pop3ExceptionStatus)obj;
				}
				return Pop3ExceptionStatus.UnclassifiableError;
			}
			private set
			{
				base.Data[StatusDataKey] = value;
				UpdateBaseStatus();
			}
		}

		protected Pop3Exception(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}

		/// <summary>
		/// Without a message or status, the exception says "Unclassifiable POP3 error." and gets
		/// the UnclassifiableError status.
		/// </summary>
		public Pop3Exception()
			: this("Unclassifiable POP3 error.", null, Pop3ExceptionStatus.UnclassifiableError)
		{
		}

		public Pop3Exception(string message)
			: this(message, null, Pop3ExceptionStatus.UnclassifiableError)
		{
		}

		public Pop3Exception(string message, Pop3ExceptionStatus status)
			: this(message, null, status)
		{
		}

		/// <summary>
		/// Wraps another Pop3Exception with the same message. Status is set first, and its setter
		/// maps a base status; then the inner exception's own base status overwrites that mapped
		/// value, so both levels match the inner exception exactly.
		/// </summary>
		internal Pop3Exception(Pop3Exception innerPop3Exception)
			: base(innerPop3Exception.Message, innerPop3Exception)
		{
			Status = innerPop3Exception.Status;
			base.Status = ((NetworkSessionException)innerPop3Exception).Status;
		}

		public Pop3Exception(string message, Exception innerException)
			: this(message, innerException, Pop3ExceptionStatus.UnclassifiableError)
		{
		}

		public Pop3Exception(string message, Exception innerException, Pop3ExceptionStatus status)
			: base(message, innerException)
		{
			Status = status;
		}

		/// <summary>
		/// The message is built from the socket error by HostAddressHelper, and the socket
		/// exception becomes the inner exception.
		/// </summary>
		internal Pop3Exception(SocketException socketException, Pop3ExceptionStatus status)
			: this(HostAddressHelper.FormatErrorMessage(socketException), socketException, status)
		{
		}

		/// <summary>
		/// Several POP3 statuses collapse into one base status: both name-resolution kinds become
		/// NameResolutionFailure; Pending, LoginRequired and OperationFailure become
		/// OperationFailure; any value not listed becomes UnclassifiableError.
		/// </summary>
		private void UpdateBaseStatus()
		{
			switch (Status)
			{
			case Pop3ExceptionStatus.ConnectFailure:
				base.Status = NetworkSessionExceptionStatus.ConnectFailure;
				break;
			case Pop3ExceptionStatus.ConnectionClosed:
				base.Status = NetworkSessionExceptionStatus.ConnectionClosed;
				break;
			case Pop3ExceptionStatus.SocketError:
				base.Status = NetworkSessionExceptionStatus.SocketError;
				break;
			case Pop3ExceptionStatus.NameResolutionFailure:
			case Pop3ExceptionStatus.ProxyNameResolutionFailure:
				base.Status = NetworkSessionExceptionStatus.NameResolutionFailure;
				break;
			case Pop3ExceptionStatus.ProtocolError:
				base.Status = NetworkSessionExceptionStatus.ProtocolError;
				break;
			case Pop3ExceptionStatus.OperationAborted:
				base.Status = NetworkSessionExceptionStatus.OperationAborted;
				break;
			case Pop3ExceptionStatus.UnclassifiableError:
				base.Status = NetworkSessionExceptionStatus.UnclassifiableError;
				break;
			case Pop3ExceptionStatus.ServerProtocolViolation:
				base.Status = NetworkSessionExceptionStatus.ServerProtocolViolation;
				break;
			case Pop3ExceptionStatus.Timeout:
				base.Status = NetworkSessionExceptionStatus.Timeout;
				break;
			case Pop3ExceptionStatus.AsyncError:
				base.Status = NetworkSessionExceptionStatus.AsyncError;
				break;
			case Pop3ExceptionStatus.Pending:
			case Pop3ExceptionStatus.LoginRequired:
			case Pop3ExceptionStatus.OperationFailure:
				base.Status = NetworkSessionExceptionStatus.OperationFailure;
				break;
			default:
				base.Status = NetworkSessionExceptionStatus.UnclassifiableError;
				break;
			}
		}
	}
}
