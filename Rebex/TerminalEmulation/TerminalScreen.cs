using System;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Text;

namespace Rebex.TerminalEmulation
{
	/// <summary>
	///	Represents a character screen.
	/// </summary>
	/// <remarks>
	///	Character screen consists of cells. Each cell can hold one character, foreground and 
	/// background colors and other attributes.
	/// </remarks>
	[ComVisible(false)]
	public class TerminalScreen
	{
		#region Hidden

		private readonly TerminalBuffer buffer;
		private readonly TerminalBase terminalBase;
		private readonly TerminalEncoder encoder;

		/// <summary>
		/// The encoder writes to an EncoderTarget whose members do nothing. Text written through
		/// this screen therefore reaches the terminal only through terminalBase, not through any
		/// channel.
		/// </summary>
		internal TerminalScreen(TerminalBuffer buffer, TerminalBase terminalBase)
		{
			this.buffer = buffer;
			this.terminalBase = terminalBase;
			encoder = new TerminalEncoder(this.terminalBase, new EncoderTarget());
		}

		internal void SetOptions(TerminalOptions options)
		{
			encoder.TerminalOptions = options;
		}

		#endregion

		/// <summary>
		/// Gets the number of columns in a terminal.
		/// </summary>
		/// <value>The number of columns in the terminal.</value>
		/// <example>
		/// This example demonstrates how to use the <c>Columns</c> property.
		/// <code>
		///		Console.WriteLine("rows=" + screen.Rows);
		///		Console.WriteLine("columns=" + screen.Columns);
		/// </code>
		/// </example>
		public int Columns
		{
			get { return buffer.width; }
		}

		/// <summary>
		/// Gets the number of rows in a terminal.
		/// </summary>
		/// <value>The number of rows in the terminal.</value>
		/// <example>
		/// This example demonstrates how to use the <c>Rows</c> property.
		/// <code>
		///		Console.WriteLine("rows=" + screen.Rows);
		///		Console.WriteLine("columns=" + screen.Columns);
		/// </code>
		/// </example>
		public int Rows
		{
			get { return buffer.height; }
		}

		/// <summary>
		/// Gets the column position of the cursor.
		/// </summary>
		/// <value>The current position of the cursor on the horizontal axis.</value>
		/// <example>
		/// This example demonstrates how to read the position of the cursor.
		/// <code>
		///		Console.WriteLine("Column=" + screen.CursorLeft);
		///		Console.WriteLine("Row=" + screen.CursorTop);
		/// </code>
		/// </example>
		public int CursorLeft
		{
			// The value is read before ContinueOperation is called, so the caller gets the
			// position as it was at the time of the call.
			get
			{
				int column = terminalBase.cursorX;
				terminalBase.ContinueOperation();
				return column;
			}
		}

		/// <summary>
		/// Gets the row position of the cursor.
		/// </summary>
		/// <value>The current position of the cursor on the vertical axis.</value>
		/// <example>
		/// This example demonstrates how to read the position of the cursor.
		/// <code>
		///		Console.WriteLine("Column=" + screen.CursorLeft);
		///		Console.WriteLine("Row=" + screen.CursorTop);
		/// </code>
		/// </example>
		public int CursorTop
		{
			get
			{
				int row = terminalBase.cursorY;
				terminalBase.ContinueOperation();
				return row;
			}
		}

		/// <summary>
		/// Checks a single cell position against the visible screen and returns the buffer width,
		/// which callers use as the row stride.
		/// </summary>
		private int CheckArgs(int column, int row)
		{
			int width = buffer.width;
			int height = buffer.height;
			if (column < 0 || column >= width)
			{
				throw ExceptionHelper.ArgumentOutOfRangeException("column", column, "Argument is out of range of valid values.");
			}
			if (row < 0 || row >= height)
			{
				throw ExceptionHelper.ArgumentOutOfRangeException("row", row, "Argument is out of range of valid values.");
			}
			return width;
		}

		/// <summary>
		/// width and height may be 0, which allows an empty area. The sums with column and row keep
		/// the whole area inside the visible screen.
		/// </summary>
		private int CheckArgs(int column, int row, int width, int height)
		{
			int bufferWidth = CheckArgs(column, row);
			if (width < 0)
			{
				throw ExceptionHelper.ArgumentOutOfRangeException("width", width, "Argument is out of range of valid values.");
			}
			if (height < 0)
			{
				throw ExceptionHelper.ArgumentOutOfRangeException("height", height, "Argument is out of range of valid values.");
			}
			if (column + width > bufferWidth)
			{
				throw ExceptionHelper.ArgumentOutOfRangeException("width", width, "Sum of the column and width refers beyond the screen border.");
			}
			if (row + height > buffer.height)
			{
				throw ExceptionHelper.ArgumentOutOfRangeException("height", height, "Sum of the row and height refers beyond the screen border.");
			}
			return bufferWidth;
		}

		/// <summary>
		/// Same as the visible-screen check, except that row may be negative, down to
		/// -historyLength, to reach scrollback lines. For example, with 100 history lines, rows
		/// -100 to -1 are history and 0 onward is the screen.
		/// </summary>
		private int CheckArgsHistory(int column, int row, int width, int height)
		{
			int bufferWidth = buffer.width;
			int bufferHeight = buffer.height;
			if (column < 0 || column >= bufferWidth)
			{
				throw ExceptionHelper.ArgumentOutOfRangeException("column", column, "Argument is out of range of valid values.");
			}
			if (row >= bufferHeight)
			{
				throw ExceptionHelper.ArgumentOutOfRangeException("row", row, "Argument is out of range of valid values.");
			}
			if (width < 0)
			{
				throw ExceptionHelper.ArgumentOutOfRangeException("width", width, "Argument is out of range of valid values.");
			}
			if (height < 0)
			{
				throw ExceptionHelper.ArgumentOutOfRangeException("height", height, "Argument is out of range of valid values.");
			}
			if (row < -buffer.historyLength)
			{
				throw ExceptionHelper.ArgumentOutOfRangeException("row", row, "Argument is out of range of valid values.");
			}
			if (column + width > bufferWidth)
			{
				throw ExceptionHelper.ArgumentOutOfRangeException("width", width, "Sum of the column and width refers beyond the screen border.");
			}
			if (row + height > bufferHeight)
			{
				throw ExceptionHelper.ArgumentOutOfRangeException("height", height, "Sum of the row and height refers beyond the screen border.");
			}
			return bufferWidth;
		}

		/// <summary>
		/// Copies a specified source screen area to a specified destination area.
		/// </summary>
		/// <param name="sourceLeft">The leftmost column of the source area.</param>
		/// <param name="sourceTop">The topmost row of the source area.</param>
		/// <param name="sourceWidth">The number of columns in the source area.</param>
		/// <param name="sourceHeight">The number of rows in the source area.</param>
		/// <param name="targetLeft">The leftmost column of the target area.</param>
		/// <param name="targetTop">The topmost row of the target area.</param>
		/// <exception cref="System.ArgumentOutOfRangeException">If any argument is out of range or if the operation goes beyond the border of the screen.</exception>
		public void MoveBufferArea(int sourceLeft, int sourceTop, int sourceWidth, int sourceHeight, int targetLeft, int targetTop)
		{
			// Both the source and the target rectangle must fit on the visible screen. The target
			// is checked with the source size.
			CheckArgs(sourceLeft, sourceTop, sourceWidth, sourceHeight);
			int width = CheckArgs(targetLeft, targetTop, sourceWidth, sourceHeight);

			terminalBase.MoveBufferArea(sourceLeft, sourceTop, sourceWidth, sourceHeight, targetLeft, targetTop);
			terminalBase.ContinueOperation();
		}

		/// <summary>
		/// Clears the terminal screen.
		/// </summary>
		public void Clear()
		{
			terminalBase.ClearScreen(ClearScreenType.Screen);
			terminalBase.ContinueOperation();
		}

		/// <summary>
		/// Clears the terminal and optionally the scrollback buffer.
		/// </summary>
		/// <param name="clearHistory">If set to <c>true</c> the scrollback buffer is cleared too.</param>
		/// <example>
		/// This example demonstrates how to call the <c>Clear</c> method.
		/// <code>
		///		screen.Clear(true);
		/// </code>
		/// </example>
		public void Clear(bool clearHistory)
		{
			ClearScreenType ct = clearHistory ? ClearScreenType.All : ClearScreenType.Screen;
			terminalBase.ClearScreen(ct);
			terminalBase.ContinueOperation();
		}

		/// <summary>
		/// Sets the position of the cursor.
		/// </summary>
		/// <param name="column">The column position of the cursor.</param>
		/// <param name="row">The row position of the cursor.</param>
		/// <example>
		/// This example demonstrates how to set the position of the cursor.
		/// <code>
		///		screen.SetCursorPosition(2, 3);
		/// </code>
		/// </example>
		/// <exception cref="System.ArgumentOutOfRangeException">If any argument is out of range values.</exception>
		public void SetCursorPosition(int column, int row)
		{
			// check args
			CheckArgs(column, row);

			// set position
			terminalBase.SetCursorPosition(column, row);
			terminalBase.ContinueOperation();
		}

		/// <summary>
		/// Gets the <see cref="TerminalCell"/> at the specified column and row in the screen buffer.
		/// </summary>
		/// <param name="column">Column position (0-based).</param>
		/// <param name="row">Row position (0-based).</param>
		/// <returns><see cref="TerminalCell"/> for specified character cell.</returns>
		/// <exception cref="System.ArgumentOutOfRangeException">If either column or row are out of range.</exception>
		public TerminalCell GetCell(int column, int row)
		{
			CheckArgs(column, row);
			// Cells are stored row-major, so index = row * width + column. For example, in an
			// 80-column buffer, column 5 of row 2 is index 165.
			TerminalCell cell = buffer.cells[row * buffer.width + column];
			return cell;
		}

		/// <summary>
		/// Returns character and attribute screen region from the terminal's
		/// buffer.
		/// </summary>
		/// <param name="column">The leftmost column of the first character cell to
		/// be copied to the screen region.</param>
		/// <param name="row">The topmost row of the first character cell to be copied
		/// to the screen region.</param>
		/// <param name="width">This width of the screen buffer region to create, in character cells.</param>
		/// <param name="height">This height of the screen buffer region to create, in character cells.</param>
		/// <returns>A <see cref="TerminalScreenRegion"/> object that represents a
		/// section of the terminal's buffer area specified by the <i>column</i>,
		/// <i>row</i>, <i>width</i>, and <i>height</i> parameters.</returns>
		/// <seealso cref="TerminalScreenRegion"/>
		/// <seealso cref="System.ArgumentOutOfRangeException"/>
		/// <exception cref="System.ArgumentOutOfRangeException">If any argument is out of range values.</exception>
		public TerminalScreenRegion GetRegion(int column, int row, int width, int height)
		{
			// check args
			int bufferWidth = CheckArgs(column, row, width, height);

			// fetch region
			TerminalScreenRegion reg = new TerminalScreenRegion(width, height);
			for (int i = 0; i < height; i++)
			{
				// Copies one row at a time because the region's rows are contiguous with stride
				// width, while the buffer's stride is bufferWidth.
				Array.Copy(buffer.cells, (row + i) * bufferWidth + column, reg.Cells, i * width, width);
			}

			return reg;
		}

		/// <summary>
		/// Returns text screen region from the terminal's
		/// buffer.
		/// </summary>
		/// <param name="column">The leftmost column of the first character cell to
		/// be copied to the screen region.</param>
		/// <param name="row">The topmost row of the first character cell to be copied
		/// to the screen region.</param>
		/// <param name="width">This width of the screen buffer region to create, in character cells.</param>
		/// <param name="height">This height of the screen buffer region to create, in character cells.</param>
		/// <returns>An array of <see cref="System.String"/> objects that represents a
		/// section of the terminal's buffer area specified by the <i>column</i>,
		/// <i>row</i>, <i>width</i>, and <i>height</i> parameters.</returns>
		/// <exception cref="System.ArgumentOutOfRangeException">If any argument is out of range values.</exception>
		public string[] GetRegionText(int column, int row, int width, int height)
		{
			// check args
			int bufferWidth = CheckArgsHistory(column, row, width, height);

			// allocate stringbuilder
			StringBuilder result = new StringBuilder();
			string[] lines = new string[height];

			for (int i = row; i < row + height; i++)
			{
				TerminalCell[] history = null;
				if (i < 0)
				{
					// Row -1 maps to history line 0, row -2 to line 1, and so on.
					history = buffer.GetHistoryLine(-i - 1);
				}
				result.Length = 0;
				for (int j = column; j < column + width; j++)
				{
					if (i >= 0)
					{
						result.Append(this.buffer.cells[i * bufferWidth + j].Character);
					}
					else if (history != null)
					{
						// History lines can be shorter than the screen width, so any missing
						// columns are padded with spaces.
						if (j < history.Length)
						{
							result.Append(history[j].Character);
						}
						else
						{
							result.Append(' ');
						}
					}
					else
					{
						// When GetHistoryLine returns null, the line ends up empty instead of
						// width characters long.
						break;
					}
				}
				// The result array is indexed from 0 even when row is negative, so entry 0 always
				// matches the requested top row.
				lines[i - row] = result.ToString();
			}

			return lines;
		}

		/// <summary>
		/// Sets the specified terminal cell into the screen buffer.
		/// </summary>
		/// <param name="column">Column position (0-based).</param>
		/// <param name="row">Row position (0-based).</param>
		/// <param name="cell">Cell to be stored.</param>
		/// <exception cref="System.ArgumentOutOfRangeException">If any argument is out of range values.</exception>
		public void SetCell(int column, int row, TerminalCell cell)
		{
			// check args
			int width = CheckArgs(column, row);

			// check for control character
			char ch = cell.Character;
			// C0 controls, DEL and parts of the C1 range are stored as spaces. Note that 0x80-0x83
			// and 0x98-0x9a are left untouched.
			if (ch < 32 || ch == 127 || (ch >= 0x84 && ch <= 0x97) || (ch >= 0x9b && ch <= 0x9f))
			{
				// control character - change to space
				cell.Character = ' ';
			}

			// Cells are written directly into the buffer without going through terminalBase or
			// calling ContinueOperation, unlike the cursor and clear operations.
			buffer.cells[row * width + column] = cell;
		}

		/// <summary>
		/// Writes a terminating line to the current position.
		/// </summary>
		/// <param name="value">The value to be written.</param>
		/// <example>
		/// This example demonstrates how to use the <c>WriteLine(string)</c> method.
		/// <code>
		///		terminal.WriteLine("Command:");
		///		terminal.WriteLine("ls");
		/// </code>
		/// </example>
		public void WriteLine(string value)
		{
			StringBuilder builder = new StringBuilder();
			if (value != null)
			{
				builder.Append(value);
			}
			// CR LF is always appended, so a null value writes just the line break.
			builder.Append("\r\n");
			this.Write(builder);
		}

		/// <summary>
		/// Writes a string to the current position.
		/// </summary>
		/// <param name="value">The string to be written.</param>
		/// <example>
		/// This example demonstrates how to use the <c>Write(string)</c> method.
		/// <code>
		///		terminal.Write("test data");
		/// </code>
		/// </example>
		public void Write(string value)
		{
			if (value == null)
			{
				return;
			}
			StringBuilder builder = new StringBuilder(value);
			Write(builder);
		}

		/// <summary>
		/// Feeds characters to the encoder one at a time and flushes once at the end, so the whole
		/// string is processed before control returns.
		/// </summary>
		private void Write(StringBuilder builder)
		{
			// write all characters from the stringbuilder
			for (int i = 0; i < builder.Length; i++)
			{
				this.encoder.Write(builder[i]);
			}

			// flush encoder
			terminalBase.FlushEncoder();
		}

		/// <summary>
		/// Writes a formatted string value to the current position using the
		/// same semantics as the <see cref="System.String.Format(IFormatProvider, String, Object[])"/> method.
		/// </summary>
		/// <param name="format">A <see cref="String"/> containing zero or more format items.</param>
		/// <param name="args">An object array containing zero or more objects to format.</param>
		/// <example>
		/// This example demonstrates how to use the <c>Write(string, parameters object[])</c> method.
		/// <code>
		///		terminal.Write("{0}", "test data");
		/// </code>
		/// </example>
		public void Write(string format, params object[] args)
		{
			if (format == null)
			{
				throw new ArgumentNullException("format");
			}
			if (args == null)
			{
				throw new ArgumentNullException("args");
			}
			// Formatting uses the current culture, not the invariant culture.
			Write(string.Format(CultureInfo.CurrentCulture, format, args));
		}

		/// <summary>
		/// Writes a formatted string value to the current position, followed by the terminating line,
		/// using the same semantics as the <see cref="System.String.Format(IFormatProvider, String, Object[])"/> method.
		/// </summary>
		/// <param name="format">A <see cref="String"/> containing zero or more format items.</param>
		/// <param name="args">An object array containing zero or more objects to format.</param>
		/// <example>
		/// This example demonstrates how to use the <c>WriteLine(string, parameters object[])</c> method.
		/// <code>
		///		terminal.WriteLine("{0}", "test data");
		/// </code>
		/// </example>
		public void WriteLine(string format, params object[] args)
		{
			if (format == null)
			{
				throw new ArgumentNullException("format");
			}
			if (args == null)
			{
				throw new ArgumentNullException("args");
			}
			WriteLine(string.Format(CultureInfo.CurrentCulture, format, args));
		}

		/// <summary>
		/// Writes a <see cref="System.Object"/> to the current position by calling ToString on that
		/// <see cref="System.Object"/>.
		/// </summary>
		/// <param name="value">The <see cref="System.Object"/> to be written.</param>
		/// <remarks>
		/// If the value of the parameter <i>value</i> is <c>null</c>, nothing is written to terminal.
		/// </remarks>
		/// <example>
		/// This example demonstrates how to use the <c>Write(object)</c> method.
		/// <code>
		///		terminal.Write(myObject);
		/// </code>
		/// </example>
		public void Write(object value)
		{
			if (value != null)
			{
				Write(value.ToString());
			}
		}

		/// <summary>
		/// Writes a <see cref="System.Object"/> to the current position, followed by the terminating line, by
		/// calling ToString on the <see cref="System.Object"/>.
		/// </summary>
		/// <param name="value">The <see cref="System.Object"/> to be written.</param>
		/// <remarks>
		/// If the value of the parameter <i>value</i> is <c>null</c>, only the terminating line is written.
		/// </remarks>
		/// <example>
		/// This example demonstrates how to use the <c>WriteLine(object)</c> method.
		/// <code>
		///		terminal.WriteLine(myObject);
		/// </code>
		/// </example>
		public void WriteLine(object value)
		{
			if (value == null)
			{
				WriteLine();
				return;
			}
			WriteLine(value.ToString());
		}

		/// <summary>
		/// Writes a terminating line to the current position.
		/// </summary>
		/// <example>
		/// This example demonstrates how to use the <c>WriteLine()</c> method.
		/// <code>
		///		terminal.WriteLine();
		/// </code>
		/// </example>
		public void WriteLine()
		{
			WriteLine("");
		}

		#region Nested type: EncoderTarget

		/// <summary>
		/// Every output member is empty, and IsClosed reports true, so nothing the encoder produces
		/// is sent anywhere through this target.
		/// </summary>
		private class EncoderTarget : ITerminalEncoderTarget
		{
			public EncoderTarget()
			{
			}

			#region ITerminalEncoderTarget Members

			void ITerminalEncoderTarget.WriteString(String str)
			{
			}

			void ITerminalEncoderTarget.WriteBytes(byte[] data, int offset, int length)
			{
			}

			void ITerminalEncoderTarget.WriteGeneralCommand(int cmd)
			{
			}

			void ITerminalEncoderTarget.WriteReport()
			{
			}

			bool ITerminalEncoderTarget.IsSynchronous
			{
				get { return true; }
			}

			bool ITerminalEncoderTarget.IsClosed
			{
				get { return true; }
			}

			#endregion
		}
		#endregion
	}
}
