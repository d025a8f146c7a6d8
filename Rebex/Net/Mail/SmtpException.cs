using System;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;

namespace Rebex.Net
{
	/// <summary>
	/// Error of the SMTP client; for a server reject it holds the reply.
	/// </summary>
	[Serializable]
	[ComVisible(false)]
	public class SmtpException : NetworkSessionException
	{
		private readonly SmtpResponse _response;
		private readonly SmtpExceptionStatus _status;
		private readonly SmtpRejectedRecipient[] _rejected;

		protected SmtpException(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}

		public SmtpException(string message) : this(message, SmtpExceptionStatus.UnclassifiableError)
		{
		}

		public SmtpException(string message, Exception innerException) : base(message, innerException)
		{
			_status = SmtpExceptionStatus.UnclassifiableError;
			base.Status = NetworkSessionExceptionStatus.UnclassifiableError;
		}

		public SmtpException(string message, SmtpExceptionStatus status) : this(message, status, null, null, null)
		{
		}

		internal SmtpException(string message, SmtpExceptionStatus status, SmtpRejectedRecipient[] rejected) : this(message, status, null, rejected, null)
		{
		}

		internal SmtpException(string message, SmtpExceptionStatus status, Exception innerException) : this(message, status, null, null, innerException)
		{
		}

		internal SmtpException(string message, Exception innerException, SmtpExceptionStatus status) : this(message, status, null, null, innerException)
		{
		}

		/// <summary>A reject by the server: the message is the text of the reply.</summary>
		internal SmtpException(SmtpResponse response) : this(response.Description, SmtpExceptionStatus.ProtocolError, response, null, null)
		{
		}

		private SmtpException(string message, SmtpExceptionStatus status, SmtpResponse response, SmtpRejectedRecipient[] rejected, Exception innerException)
			: base(message, innerException)
		{
			_status = status;
			_response = response;
			_rejected = rejected;
			// The statuses share their first values, so the base status is the same name.
			base.Status = (NetworkSessionExceptionStatus)(int)status;
			if (response != null)
			{
				ProtocolCode = response.Code.ToString(System.Globalization.CultureInfo.InvariantCulture);
				ProtocolMessage = response.Description;
			}
		}

		public new SmtpExceptionStatus Status => _status;

		/// <summary>The server reply that caused the error, or null.</summary>
		public SmtpResponse Response => _response;

		/// <summary>The recipients the server rejected (empty when none).</summary>
		public SmtpRejectedRecipient[] GetRejectedRecipients()
		{
			return _rejected == null ? new SmtpRejectedRecipient[0] : (SmtpRejectedRecipient[])_rejected.Clone();
		}
	}
}
