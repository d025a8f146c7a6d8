using System.IO;
using System.Text;

namespace Rebex.Mime.Util
{
	/// <summary>
	/// Writer of one header line that knows its column, so that long values can be folded.
	/// </summary>
	internal class HeaderLineWriter : TextWriter
	{
		private readonly TextWriter _inner;
		private readonly Encoding _charset;
		private int _column;
		private bool _valueStart;

		/// <param name="inner">the output</param>
		/// <param name="charset">the preferred charset of encoded words (null: chosen per value)</param>
		/// <param name="column">the column where the value starts (after "Name: ")</param>
		public HeaderLineWriter(TextWriter inner, Encoding charset, int column)
		{
			_inner = inner;
			_charset = charset;
			_column = column;
			_valueStart = true;
		}

		public override Encoding Encoding => _inner.Encoding;

		/// <summary>The current column.</summary>
		public int Column => _column;

		/// <summary>True while nothing of the value has been written: the value may still move to a new line.</summary>
		public bool AtValueStart => _valueStart && _column > 0;

		/// <summary>The preferred charset of encoded words.</summary>
		public Encoding Charset => _charset;

		/// <summary>Moves the value to a new line.</summary>
		public void MoveToNewLine()
		{
			Fold('\t');
		}

		/// <summary>Folds: a line break followed by the given whitespace.</summary>
		public void Fold(char white)
		{
			_inner.Write("\r\n");
			_inner.Write(white);
			_column = 1;
		}

		/// <summary>Writes a space, or folds when the line is already long.</summary>
		public void WriteSpaceOrFold(char space, char foldWhite)
		{
			if (_column >= 76)
				Fold(foldWhite);
			else
				Write(space);
		}

		public override void Write(char value)
		{
			_valueStart = false;
			_inner.Write(value);
			if (value == '\n')
				_column = 0;
			else
				_column++;
		}

		public override void Write(string value)
		{
			if (value == null) return;
			foreach (char c in value) Write(c);
		}

		public override void Flush() => _inner.Flush();
	}
}
