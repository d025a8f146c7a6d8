using System;
using System.Runtime.InteropServices;

namespace Rebex.TerminalEmulation
{
	/// <summary>
	/// Provides data for the <see cref="VirtualTerminal.DataReceived"/> and <see cref="TerminalControl.DataReceived" /> events.
	/// </summary>
	[Serializable]
	[ComVisible(false)]
	public class DataReceivedEventArgs : EventArgs
	{
		private string _rawData;
		private string _strippedData;

		/// <summary>
		/// Both strings are kept as given; the stripped form is computed by the caller.
		/// </summary>
		internal DataReceivedEventArgs(string rawData, string strippedData)
		{
			_rawData = rawData;
			_strippedData = strippedData;
		}

		/// <summary>
		/// Gets the raw received data (with control characters).
		/// </summary>
		public string RawData
		{
			get { return _rawData; }
		}

		/// <summary>
		/// Gets the received data (control characters are processed).
		/// </summary>
		public string StrippedData
		{
			get { return _strippedData; }
		}
	}
}
