using System;
using System.Text;
using Rebex.Mime.Headers;

namespace Rebex.Mime.Util
{
	/// <summary>
	/// Reads a header value character by character (the base of the header value parsers).
	/// </summary>
	internal class HeaderValueReader
	{
		private readonly string _text;
		private int _index;

		internal HeaderValueReader(string text)
		{
			_text = text ?? "";
		}

		internal string Text => _text;

		/// <summary>Gets or sets the position in the value.</summary>
		public int Index
		{
			get => _index;
			set => _index = Math.Max(0, Math.Min(value, _text.Length));
		}

		/// <summary>True when the whole value has been read.</summary>
		public bool IsFinished => _index >= _text.Length;

		/// <summary>The current character, or '\0' at the end.</summary>
		public char Char => _index < _text.Length ? _text[_index] : '\0';

		/// <summary>True when the whole value has been read.</summary>
		public bool IsAtEnd => IsFinished;

		/// <summary>Reads the current character.</summary>
		public char ReadChar()
		{
			return _index < _text.Length ? _text[_index++] : '\0';
		}

		/// <summary>Skips whitespace.</summary>
		public void SkipWhitespace()
		{
			while (_index < _text.Length && IsWhite(_text[_index])) _index++;
		}

		internal static bool IsWhite(char c) => c == ' ' || c == '\t' || c == '\r' || c == '\n';
	}

	/// <summary>
	/// Parser of structured header values (RFC 5322): words, quoted strings, comments, encoded words.
	/// </summary>
	internal class StringParser : HeaderValueReader
	{
		public StringParser(string text) : base(text)
		{
		}

		/// <summary>Skips whitespace, comments and any of the given characters.</summary>
		public void SkipWhite(params char[] extra)
		{
			while (!IsFinished)
			{
				char c = Char;
				if (IsWhite(c) || (extra != null && Array.IndexOf(extra, c) >= 0))
					Index++;
				else if (c == '(')
					GetCommentValue();
				else
					break;
			}
		}

		/// <summary>Reads a comment, with its parentheses, allowing nested comments and escapes.</summary>
		public string GetCommentValue()
		{
			int start = Index;
			int depth = 0;
			while (!IsFinished)
			{
				char c = ReadChar();
				if (c == '\\') { ReadChar(); continue; }
				if (c == '(') depth++;
				else if (c == ')' && --depth == 0) break;
			}
			return Text.Substring(start, Index - start);
		}

		/// <summary>Reads one character that cannot start a word (a special).</summary>
		public string ReadSpecial()
		{
			return IsFinished ? "" : ReadChar().ToString();
		}

		/// <summary>
		/// Reads a word: a quoted string, an encoded word (adjacent encoded words separated by
		/// whitespace only are joined, RFC 2047) or an atom (dots included).
		/// </summary>
		public Word ParseWord()
		{
			if (Char == '"')
				return new QuotedString(ReadQuoted());

			if (Char == '=' && Index + 1 < Text.Length && Text[Index + 1] == '?')
			{
				string decoded = TryReadEncodedWord();
				if (decoded != null)
				{
					var sb = new StringBuilder(decoded);
					while (true)
					{
						int save = Index;
						while (!IsFinished && (Char == ' ' || Char == '\t')) Index++;
						string next = Char == '=' ? TryReadEncodedWord() : null;
						if (next == null) { Index = save; break; }
						sb.Append(next);
					}
					return new Atom(sb.ToString());
				}
			}

			int start = Index;
			while (!IsFinished && (MailCharsOctets.IsAtext(Char) || Char == '.' || Char >= 128))
				Index++;
			if (Index == start) Index++;
			return new Atom(Text.Substring(start, Index - start));
		}

		/// <summary>Reads a quoted string and returns its unescaped content.</summary>
		protected string ReadQuoted()
		{
			var sb = new StringBuilder();
			ReadChar();
			while (!IsFinished)
			{
				char c = ReadChar();
				if (c == '"') break;
				if (c == '\\' && !IsFinished) c = ReadChar();
				if (c == '\r' || c == '\n') continue;
				sb.Append(c);
			}
			return sb.ToString();
		}

		private string TryReadEncodedWord()
		{
			int end;
			string decoded = StringHelpers.DecodeEncodedWord(Text, Index, out end);
			if (decoded != null) Index = end;
			return decoded;
		}
	}

	/// <summary>
	/// Parser of a header value that also keeps the raw (folded) value for headers stored as they are.
	/// </summary>
	internal class ColumnSeparatedSourceTextReader : StringParser
	{
		private readonly string _raw;

		public ColumnSeparatedSourceTextReader(string raw) : base(StringHelpers.Unfold(raw))
		{
			_raw = raw ?? "";
		}

		/// <summary>The raw value as it stood in the header, with its folding.</summary>
		public string SourceReader => _raw;

		public bool EOF => IsFinished;

		public char NextChar => Char;

		public char GetChar() => ReadChar();

		public void GoToNonWhiteSpace() => SkipWhitespace();

		public Word GetNextWord() => ParseWord();

		/// <summary>The rest of the value with its encoded words decoded.</summary>
		public string EntireLine
		{
			get
			{
				string rest = Text.Substring(Index);
				Index = Text.Length;
				return StringHelpers.DecodeWords(rest);
			}
		}
	}
}
