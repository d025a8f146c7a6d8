using System;

namespace Rebex.Mime
{
	/// <summary>
	/// Error of the MIME code: a message that can't be parsed or an operation that is not allowed.
	/// </summary>
	[Serializable]
	[System.Runtime.InteropServices.ComVisible(false)]
	public class MimeException : Exception
	{
		private readonly MimeExceptionStatus _status;

		public MimeException(string message, MimeExceptionStatus status) : base(message)
		{
			_status = status;
		}

		public MimeException(string message, MimeExceptionStatus status, Exception innerException) : base(message, innerException)
		{
			_status = status;
		}

		public MimeExceptionStatus Status => _status;

		internal static MimeException Create(MimeExceptionStatus status, string message)
		{
			return new MimeException(message, status);
		}
	}
}
