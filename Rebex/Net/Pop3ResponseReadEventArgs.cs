/*
 * Carries the text of a POP3 server response as read-only event data.
 */
using System;
using System.Runtime.InteropServices;

namespace Rebex.Net
{
	[ComVisible(false)]
	[Serializable]
	public class Pop3ResponseReadEventArgs : EventArgs
	{
		private string _response;

		public string Response => _response;

		public Pop3ResponseReadEventArgs(string response)
		{
			_response = response;
		}
	}
}
