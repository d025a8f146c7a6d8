using System;
using System.Runtime.InteropServices;

namespace Rebex.TerminalEmulation
{
	/// <summary>
	/// Single character on terminal display.
	/// </summary>
	[Serializable]
	[ComVisible(false)]
	public struct TerminalCell
	{
		/// <summary>
		/// Being a struct, a cell is copied on each read, so changes to a returned cell do not
		/// reach the region's array.
		/// </summary>
		private char _char;
		/// <summary>
		/// Colors are plain integers; this type places no range on them.
		/// </summary>
		private int _fore;
		private int _back;
		private ConsoleUnderline _underline;
		private bool _italic;
		private bool _bold;
		private bool _blink;
		/// <summary>
		/// Set only by internal code; a default cell has it false, like every other flag.
		/// </summary>
		private bool _ignoreEndOfLine;

		/// <summary>
		/// Gets or sets the character to display.
		/// </summary>
		public char Character
		{
			get { return _char; }
			set { _char = value; }
		}

		/// <summary>
		/// Gets or sets the foreground color.
		/// </summary>
		public int ForeColor
		{
			get { return _fore; }
			set { _fore = value; }
		}

		/// <summary>
		/// Gets or sets the background color.
		/// </summary>
		public int BackColor
		{
			get { return _back; }
			set { _back = value; }
		}

		/// <summary>
		/// Gets or sets the type of underline to draw below single character.
		/// </summary>
		/// <seealso cref="ConsoleUnderline"/>
		public ConsoleUnderline Underline
		{
			get { return _underline; }
			set { _underline = value; }
		}

		/// <summary>
		/// Gets or sets the value indicating whether this character is italic.
		/// </summary>
		public bool Italic
		{
			get { return _italic; }
			set { _italic = value; }
		}

		/// <summary>
		/// Gets or sets the value indicating whether this character is bold.
		/// </summary>
		public bool Bold
		{
			get { return _bold; }
			set { _bold = value; }
		}

		/// <summary>
		/// Gets or sets the value indicating whether this character is blinking.
		/// </summary>
		public bool Blink
		{
			get { return _blink; }
			set { _blink = value; }
		}

		/// <summary>
		/// A flag indicating whether this character should ignore the end of line.
		/// </summary>
		internal bool IgnoreEndOfLine
		{
			get { return _ignoreEndOfLine; }
			set { _ignoreEndOfLine = value; }
		}

		/// <summary>
		/// Returns the <see cref="String"/> that represents current character.
		/// </summary>
		public override string ToString()
		{
			// Only the character is returned; colors and attributes are not part of the text.
			return _char.ToString();
		}
	}
}
