using System;
using System.Runtime.InteropServices;

namespace Rebex.TerminalEmulation
{
	/// <summary>
	/// Provides data for the <see cref="VirtualTerminal.CursorColorChangeRequest"/> and <see cref="TerminalControl.CursorColorChangeRequest" />.
	/// </summary>
	[Serializable]
	[ComVisible(false)]
	public class CursorColorEventArgs : EventArgs
	{
		internal CursorColorEventArgs(bool noBlink, int cellForeColor, int cellBackColor, int foreColor, int backColor)
		{
			// Stored inverted, so callers pass whether blinking is off.
			Blink = !noBlink;
			CellForeColor = cellForeColor;
			CellBackColor = cellBackColor;
			// Cursor colors are settable so handlers can return the colors to use; the cell colors
			// are read-only.
			ForeColor = foreColor;
			BackColor = backColor;
		}

		/// <summary>
		/// Gets whether the cursor should blink or not.
		/// </summary>
		public bool Blink { get; private set; }

		/// <summary>
		/// Gets the foreground color of the cell containing cursor.
		/// </summary>
		public int CellForeColor { get; private set; }

		/// <summary>
		/// Gets the background color of the cell containing cursor.
		/// </summary>
		public int CellBackColor { get; private set; }

		/// <summary>
		/// Gets or sets the foreground color of the cursor.
		/// </summary>
		public int ForeColor { get; set; }

		/// <summary>
		/// Gets or sets the background color of the cursor.
		/// </summary>
		public int BackColor { get; set; }
	}
}
