using System;
using System.Runtime.InteropServices;

namespace Rebex.TerminalEmulation
{
	/// <summary>
	/// Provides data for the <see cref="VirtualTerminal.ScreenResized"/> and <see cref="TerminalControl.ScreenResized" />.
	/// </summary>
	[Serializable]
	[ComVisible(false)]
	public class ScreenResizeEventArgs : EventArgs
	{
	}
}
