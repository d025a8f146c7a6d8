using System;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace Rebex.TerminalEmulation
{
	/// <summary>
	/// Provides data for the <see cref="VirtualTerminal.Error"/> and <see cref="TerminalControl.Error" /> events.
	/// </summary>
	[Serializable]
	[ComVisible(false)]
	public class ErrorEventArgs : HandledEventArgs
	{
		private Exception _exception;

		/// <summary>
		/// Initializes a new instance of the <see cref="ErrorEventArgs"/> class.
		/// </summary>
		/// <param name="exception">Exception instance.</param>
		public ErrorEventArgs(Exception exception)
			: this(exception, false)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="ErrorEventArgs"/> class.
		/// </summary>
		public ErrorEventArgs(Exception exception, bool defaultHandledValue)
		{
			_exception = exception;
			// Handlers may change Handled after construction.
			this.Handled = defaultHandledValue;
		}

		/// <summary>
		/// Gets the exception instance.
		/// </summary>
		public Exception Exception
		{
			get { return _exception; }
		}
	}
}
