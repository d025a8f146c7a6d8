using System;
using System.Runtime.InteropServices;

namespace Rebex.TerminalEmulation
{
	/// <summary>
	/// Provides data for the <see cref="VirtualTerminal.ActionRequest"/> and <see cref="TerminalControl.ActionRequest" /> events.
	/// </summary>
	[Serializable]
	[ComVisible(false)]
	public class ActionRequestEventArgs : EventArgs
	{
		private RequestedAction _action;
		private string _text;
		private int _number;
		private int _number2;

		/// <summary>
		/// Text stays null and both numbers stay zero unless a longer constructor is used.
		/// </summary>
		internal ActionRequestEventArgs(RequestedAction action)
		{
			_action = action;
		}

		internal ActionRequestEventArgs(RequestedAction action, string text)
			: this (action)
		{
			_text = text;
		}

		/// <summary>
		/// Meaning of the two numbers depends on the action; unused ones are left at zero.
		/// </summary>
		internal ActionRequestEventArgs(RequestedAction action, string text, int number, int number2)
			: this(action)
		{
			_text = text;
			_number = number;
			_number2 = number2;
		}

		/// <summary>
		/// Gets the requested action.
		/// </summary>
		public RequestedAction Action
		{
			get { return _action; }
		}

		/// <summary>
		/// Gets the text of specified action. May be <c>null</c>.
		/// </summary>
		public string Text
		{
			get { return _text; }
		}

		/// <summary>
		/// Gets the number value of specified action. May be zero.
		/// </summary>
		public int Number
		{
			get { return _number; }
		}

		/// <summary>
		/// Gets the second number value of specified action. May be zero.
		/// </summary>
		public int Number2
		{
			get { return _number2; }
		}
	}
}
