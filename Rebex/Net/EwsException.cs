using System;
using System.Collections.Generic;

namespace Rebex.Net
{
	/// <summary>
	/// The exception that is thrown when an Ews function fails.
	/// </summary>
	[Serializable]
	[System.Runtime.InteropServices.ComVisible(false)]
	public class EwsException : NetworkSessionException
	{
		/// <summary>
		/// Status and Properties live in Exception.Data so they travel with the exception and are
		/// copied by the wrapping constructor.
		/// </summary>
		private const string EwsStatusDataKey = "EwsStatus";
		private const string EwsPropertiesDataKey = "EwsProperties";

		/// <summary>
		/// True by default; only the wrapping constructor turns it off.
		/// </summary>
		bool _logException = true;

		/// <summary>
		/// Initializes a new instance of the EwsException class with a specified error message.
		/// </summary>
		/// <param name="message">The message that describes the error.</param>
		public EwsException(string message)
			: base(message)
		{
		}

		/// <summary>
		/// Initializes a new instance of the EwsException class with a specified error
		/// message and a reference to the inner exception that is the cause of this
		/// exception.
		/// </summary>
		/// <param name="message">The message that describes the error.</param>
		/// <param name="innerException">
		/// The exception that is the cause of the current exception, 
		/// or a <c>null</c> reference if no inner exception is specified.
		/// </param>
		public EwsException(string message, Exception innerException)
			: base(message, innerException)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="EwsException" /> class.
		/// </summary>
		/// <param name="message">The message that describes the error.</param>
		/// <param name="status">The Ews specific error category.</param>
		public EwsException(string message, EwsExceptionStatus status)
			: this(message, null, status)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="EwsException" /> class.
		/// </summary>
		/// <param name="message">The message that describes the error.</param>
		/// <param name="innerException">
		/// The exception that is the cause of the current exception, or a null 
		/// if no inner exception is specified.
		/// </param>
		/// <param name="status">The Ews specific error category.</param>
		public EwsException(string message, Exception innerException, EwsExceptionStatus status)
			: this(message, innerException, status, null)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="EwsException" /> class.
		/// </summary>
		/// <param name="message">The message that describes the error.</param>
		/// <param name="status">The Ews specific error category.</param>
		/// <param name="protocolCode">The Ews protocol code.</param>
		public EwsException(string message, EwsExceptionStatus status, string protocolCode)
			: this(message, null, status, protocolCode)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="EwsException" /> class.
		/// </summary>
		/// <param name="message">The message that describes the error.</param>
		/// <param name="innerException">
		/// The exception that is the cause of the current exception, 
		/// or a <c>null</c> reference if no inner exception is specified.
		/// </param>
		/// <param name="status">The Ews specific error category.</param>
		/// <param name="protocolCode">The Ews protocol code.</param>
		public EwsException(string message, Exception innerException,
			EwsExceptionStatus status, string protocolCode)
			: base(message, innerException)
		{
			// Setting Status also updates the base status through MapStatus.
			this.Status = status;
			this.ProtocolCode = protocolCode;
		}

		/// <summary>
		/// Wraps another EWS exception, keeping its message and Data entries; LogException is
		/// cleared for the wrapper.
		/// </summary>
		internal EwsException(EwsException other)
			: this(other.Message, other)
		{
			_logException = false;

			var enumerator = other.Data.GetEnumerator();
			while (enumerator.MoveNext())
			{
				// Data.Add throws on a duplicate key; this instance's Data is still empty here
				// because only the base constructor ran.
				this.Data.Add(enumerator.Key, enumerator.Value);
			}
		}

		/// <summary>
		/// Gets or sets a value indicating the type of Ews exception that has occurred.
		/// </summary>
		public new EwsExceptionStatus Status
		{
			get
			{
				object value = this.Data[EwsStatusDataKey];
				// A missing or non-status entry reads as UnclassifiableError, as for the
				// constructors that never set a status.
				return value as EwsExceptionStatus? ?? EwsExceptionStatus.UnclassifiableError;
			}
			private set
			{
				this.Data[EwsStatusDataKey] = value;
				MapStatus();
			}
		}

		/// <summary>
		/// Gets a value indicating list of persistable properties associated with item that caused error, or <c>null</c>.
		/// </summary>
		public IList<string> Properties
		{
			get { return this.Data[EwsPropertiesDataKey] as IList<string>; }
			internal set { this.Data[EwsPropertiesDataKey] = value; }
		}

		internal bool LogException
		{
			get { return this._logException; }
			set { this._logException = value; }
		}

		/// <summary>
		/// Folds the EWS status onto the coarser base status; several EWS values share one base
		/// value.
		/// </summary>
		private void MapStatus()
		{
			NetworkSessionExceptionStatus value;
			switch (this.Status)
			{
				case EwsExceptionStatus.ConnectFailure:
					value = NetworkSessionExceptionStatus.ConnectFailure;
					break;
				case EwsExceptionStatus.ConnectionClosed:
					value = NetworkSessionExceptionStatus.ConnectionClosed;
					break;
				case EwsExceptionStatus.SocketError:
					value = NetworkSessionExceptionStatus.SocketError;
					break;
				case EwsExceptionStatus.NameResolutionFailure:
				case EwsExceptionStatus.ProxyNameResolutionFailure:
					value = NetworkSessionExceptionStatus.NameResolutionFailure;
					break;
				case EwsExceptionStatus.ProtocolError:
					value = NetworkSessionExceptionStatus.ProtocolError;
					break;
				case EwsExceptionStatus.UnclassifiableError:
					value = NetworkSessionExceptionStatus.UnclassifiableError;
					break;
				case EwsExceptionStatus.ServerProtocolViolation:
				// A parsing error is reported to base callers as a server protocol violation.
				case EwsExceptionStatus.ParsingError:
					value = NetworkSessionExceptionStatus.ServerProtocolViolation;
					break;
				case EwsExceptionStatus.Timeout:
					value = NetworkSessionExceptionStatus.Timeout;
					break;
				case EwsExceptionStatus.AsyncError:
					value = NetworkSessionExceptionStatus.AsyncError;
					break;
				case EwsExceptionStatus.Pending:
				case EwsExceptionStatus.LoginRequired:
				// Pending and LoginRequired have no base counterpart and count as operation
				// failures.
				case EwsExceptionStatus.OperationFailure:
					value = NetworkSessionExceptionStatus.OperationFailure;
					break;
				// Any status without its own case falls back to UnclassifiableError.
				default:
					value = NetworkSessionExceptionStatus.UnclassifiableError;
					break;
			}
			base.Status = value;
		}
	}
}
