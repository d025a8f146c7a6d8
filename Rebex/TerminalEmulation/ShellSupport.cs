using System;
using System.Collections.Generic;
using System.Text;

namespace Rebex.TerminalEmulation
{
	/// <summary>
	/// Writes text or bytes to the remote end of a shell channel.
	/// </summary>
	internal interface IShellChannelWriter
	{
		void Send(string data);

		void Send(byte[] data, int offset, int count);
	}

	/// <summary>
	/// Reads from a shell channel: waiting (Poll), reading bytes (Receive) or characters (ReadChar), putting
	/// bytes back (PutBack), the encoding (Encoding, refreshed by UpdateEncoding) and whether the channel is still connected (Connected).
	/// </summary>
	internal interface IShellChannelReader
	{
		int PendingCount { get; }

		bool Connected { get; }

		int Poll(int timeout);

		Encoding Encoding { get; }

		bool UpdateEncoding();

		bool ReadChar(out char character, out int remaining);

		int Receive(byte[] buffer, int offset, int count);

		void PutBack(byte[] buffer, int offset, int count);
	}

	/// <summary>
	/// Channel setting: whether extended data is treated as normal data.
	/// </summary>
	internal interface IShellChannelSettings
	{
		bool ForceTelnetSendEscapeCr { get; set; }
	}

	/// <summary>
	/// How bytes are decoded: SingleByteTable through a 256-entry table (single-byte encodings), Utf8 as UTF-8,
	/// EncodingDecoder with the encoding's decoder.
	/// </summary>
	internal enum DecodingMode
	{
		SingleByteTable,
		Utf8,
		EncodingDecoder,
	}

	internal static class DecodingModeHelper
	{
		/// <summary>
		/// Picks the decoding mode of the encoding; for single-byte encodings the table gets the
		/// character of every byte value.
		/// </summary>
		public static DecodingMode GetDecodingMode(Encoding encoding, char[] table)
		{
			if (encoding.CodePage == Encoding.UTF8.CodePage)
				return DecodingMode.Utf8;
			if (!encoding.IsSingleByte)
				return DecodingMode.EncodingDecoder;
			EncodingTools.GetChars(encoding, table);
			return DecodingMode.SingleByteTable;
		}
	}

	/// <summary>
	/// Terminal mode flags: ApplicationCursorKeys (application cursor keys), DosWrap (DOS-style wrapping), AutoWrap (auto-wrap), VT52 (VT52 mode).
	/// </summary>
	[Flags]
	internal enum TerminalModes
	{
		None = 0,
		ApplicationCursorKeys = 1,
		DosWrap = 2,
		AutoWrap = 4,
		VT52 = 8,
	}

	/// <summary>
	/// Recognises escape sequences (ESC, CSI and OSC, RFC-less VT100/ANSI conventions) and
	/// backspaces in shell output, one character at a time. After a character that completes a
	/// cursor movement the flags tell which: CursorUp cursor up by CursorUpCount lines, CursorForward forward by CursorForwardCount columns,
	/// CursorBack back by CursorBackCount columns. A sequence split between two reads is carried over (InSequence).
	/// </summary>
	internal class EscapeSequenceRecognizer
	{
		private const char Esc = '\x1b';

		private enum State { Text, Escape, EscapeIntermediate, Csi, Osc, OscEscape }

		private State _state;
		private readonly StringBuilder _parameters = new StringBuilder();

		public EscapeSequenceRecognizer(TerminalOptions options)
		{
		}

		public bool CursorUp { get; private set; }

		public int CursorUpCount { get; private set; }

		public bool CursorForward { get; private set; }

		public int CursorForwardCount { get; private set; }

		public bool CursorBack { get; private set; }

		public int CursorBackCount { get; private set; }

		/// <summary>
		/// True while a sequence is incomplete.
		/// </summary>
		public bool InSequence { get { return _state != State.Text; } }

		/// <summary>
		/// Forgets any incomplete sequence.
		/// </summary>
		public void Reset()
		{
			_state = State.Text;
			_parameters.Length = 0;
			CursorUp = CursorForward = CursorBack = false;
		}

		/// <summary>
		/// Takes one character; true when it belongs to a sequence (or is a backspace).
		/// </summary>
		public bool ProcessChar(char c)
		{
			CursorUp = CursorForward = CursorBack = false;
			switch (_state)
			{
				case State.Text:
					if (c == Esc)
					{
						_state = State.Escape;
						return true;
					}
					if (c == '\b')
					{
						CursorBack = true;
						CursorBackCount = 1;
						return true;
					}
					return c == '\a';

				case State.Escape:
					if (c == '[')
					{
						_state = State.Csi;
						_parameters.Length = 0;
					}
					else if (c == ']')
						_state = State.Osc;
					else if (c >= ' ' && c <= '/')
						_state = State.EscapeIntermediate;
					else
						_state = State.Text;
					return true;

				case State.EscapeIntermediate:
					if (c < ' ' || c > '/')
						_state = State.Text;
					return true;

				case State.Osc:
					if (c == '\a')
						_state = State.Text;
					else if (c == Esc)
						_state = State.OscEscape;
					return true;

				case State.OscEscape:
					_state = c == '\\' ? State.Text : State.Osc;
					return true;

				default:
					if (c >= '@' && c <= '~')
					{
						_state = State.Text;
						int count = Count();
						switch (c)
						{
							case 'A': CursorUp = true; CursorUpCount = count; break;
							case 'C': CursorForward = true; CursorForwardCount = count; break;
							case 'D': CursorBack = true; CursorBackCount = count; break;
						}
					}
					else
					{
						_parameters.Append(c);
					}
					return true;
			}
		}

		// the first numeric parameter of the CSI sequence, 1 when absent
		private int Count()
		{
			string text = _parameters.ToString();
			int end = text.IndexOf(';');
			int value;
			return int.TryParse(end < 0 ? text : text.Substring(0, end), out value) && value > 0 ? value : 1;
		}

		/// <summary>
		/// The index where text starts once the rest of a sequence left over from the previous read
		/// is skipped.
		/// </summary>
		public int SkipPendingSequence(StringBuilder data)
		{
			int i = 0;
			while (InSequence && i < data.Length)
				ProcessChar(data[i++]);
			return i;
		}

		/// <summary>
		/// The text without its escape sequences; an incomplete one at the end is kept for the next call.
		/// </summary>
		public string Strip(StringBuilder data)
		{
			return Strip(data.ToString());
		}

		public string Strip(string data)
		{
			var result = new StringBuilder(data.Length);
			foreach (char c in data)
			{
				bool backspace = _state == State.Text && c == '\b';
				if (!ProcessChar(c) || backspace)
					result.Append(c);
			}
			return result.ToString();
		}
	}

	/// <summary>
	/// Matches question prompts (e.g. "Password:") at the end of the received text.
	/// </summary>
	internal class PromptMatcher
	{
		private readonly string[] _prompts;

		private PromptMatcher(string[] prompts)
		{
			_prompts = prompts;
		}

		/// <summary>
		/// A matcher for the prompts, or null when there are none.
		/// </summary>
		public static PromptMatcher Create(TerminalOptions options, string[] prompts)
		{
			if (prompts == null || prompts.Length == 0)
				return null;
			var list = new List<string>();
			foreach (string prompt in prompts)
			{
				if (!string.IsNullOrEmpty(prompt))
					list.Add(prompt.Replace("\r", "").Replace("\n", ""));
			}
			return new PromptMatcher(list.ToArray());
		}

		/// <summary>
		/// True when the text ends with one of the prompts (trailing spaces ignored).
		/// </summary>
		public bool EndsWithPrompt(string text)
		{
			string trimmed = text.TrimEnd(' ');
			foreach (string prompt in _prompts)
			{
				if (trimmed.EndsWith(prompt.TrimEnd(' '), StringComparison.Ordinal))
					return true;
			}
			return false;
		}
	}
}
