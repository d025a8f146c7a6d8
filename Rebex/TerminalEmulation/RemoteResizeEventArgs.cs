using System;
using System.Runtime.InteropServices;

namespace Rebex.TerminalEmulation
{
	/// <summary>
	/// Provides data for the <see cref="VirtualTerminal.RemoteResizeRequest"/> and <see cref="TerminalControl.RemoteResizeRequest" />.
	/// </summary>
	[Serializable]
	[ComVisible(false)]
	public class RemoteResizeEventArgs : EventArgs
	{
		private int _columns;
		private int _rows;

		/// <summary>
		/// Initializes a new instance of the <see cref="RemoteResizeEventArgs"/> class.
		/// </summary>
		/// <param name="columns">The width in columns.</param>
		/// <param name="rows">The height in rows.</param>
		public RemoteResizeEventArgs(int columns, int rows)
		{
			_columns = columns;
			_rows = rows;
		}

		/// <summary>
		/// Gets or sets the width in columns.
		/// </summary>
		public int Columns
		{
			get { return _columns; }
			set { _columns = value; }
		}

		/// <summary>
		/// Gets or sets the height in rows.
		/// </summary>
		public int Rows
		{
			get { return _rows; }
			set { _rows = value; }
		}
	}
}
