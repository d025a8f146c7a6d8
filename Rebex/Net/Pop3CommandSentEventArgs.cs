/*
 * Carries the text of a POP3 command as event data, stored once and exposed read-only.
 */
using System;
using System.Runtime.InteropServices;

namespace Rebex.Net
{
	[ComVisible(false)]
	[Serializable]
	public class Pop3CommandSentEventArgs : EventArgs
	{
		private string _command;

		public string Command => _command;

		public Pop3CommandSentEventArgs(string command)
		{
			_command = command;
		}
	}
}
