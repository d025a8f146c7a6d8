/*
 * An exception that carries a TerminalExceptionStatus and keeps it across serialization:
 * GetObjectData stores it under the "status" key, and the protected serialization constructor
 * reads it back. Only the internal constructors set a status; the public ones leave it at the
 * enum's default value.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security;

namespace Rebex.TerminalEmulation
{
	[Serializable]
	[ComVisible(false)]
	public class TerminalException : Exception
	{
		private readonly TerminalExceptionStatus _status;

		protected TerminalException(SerializationInfo info, StreamingContext context) : base(info, context)
		{
			if (info == null)
			{
				throw new ArgumentNullException("info");
			}

			// Reads the key that GetObjectData writes, so renaming either side breaks the round
			// trip.
			_status = (TerminalExceptionStatus)info.GetValue("status", typeof(TerminalExceptionStatus));
		}

		internal TerminalException(TerminalExceptionStatus status, string message) : this(status, message, null)
		{
		}

		internal TerminalException(TerminalExceptionStatus status, string message, Exception inner) : base(message, inner)
		{
			_status = status;
		}

		public TerminalException()
		{
		}

		public TerminalException(string message) : base(message)
		{
		}

		public TerminalException(string message, Exception inner) : base(message, inner)
		{
		}

		public TerminalExceptionStatus Status
		{
			get { return _status; }
		}

		[SecurityCritical]
		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			if (info == null)
			{
				throw new ArgumentNullException("info");
			}

			// The base data is stored first, so the message and inner exception survive as well.
			base.GetObjectData(info, context);
			info.AddValue("status", _status);
		}
	}
}
