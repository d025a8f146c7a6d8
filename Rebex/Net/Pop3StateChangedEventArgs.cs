/*
 * Carries the previous and new Pop3State of a session as read-only event data, captured once at
 * construction.
 */
using System;
using System.Runtime.InteropServices;

namespace Rebex.Net
{
	[ComVisible(false)]
	[Serializable]
	public class Pop3StateChangedEventArgs : EventArgs
	{
		private Pop3State _oldState;

		private Pop3State _newState;

		public Pop3State OldState => _oldState;

		public Pop3State NewState => _newState;

		public Pop3StateChangedEventArgs(Pop3State oldState, Pop3State newState)
		{
			_oldState = oldState;
			_newState = newState;
		}
	}
}
