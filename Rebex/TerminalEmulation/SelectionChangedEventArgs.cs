using System;
using System.Runtime.InteropServices;

namespace Rebex.TerminalEmulation
{
	/// <summary>
	/// Provides data for the <see cref="VirtualTerminal.SelectionChanged" /> and <see cref="TerminalControl.SelectionChanged" /> events.
	/// </summary>
	[Serializable]
	[ComVisible(false)]
	public class SelectionChangedEventArgs : EventArgs
	{
	}
}
