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
		void DC(string data);

		void DC(byte[] data, int offset, int count);
	}

	/// <summary>
	/// Reads from a shell channel: waiting (AC), reading bytes (TC) or characters (RC), putting
	/// bytes back (JC), the encoding (GC) and whether the channel is bound (M) or still open (UC).
	/// </summary>
	internal interface IShellChannelReader
	{
		int OC { get; }

		bool M { get; }

		int AC(int timeout);

		Encoding GC { get; }

		bool UC();

		bool RC(out char character, out int remaining);

		int TC(byte[] buffer, int offset, int count);

		void JC(byte[] buffer, int offset, int count);
	}

	/// <summary>
	/// Channel setting: whether extended data is treated as normal data.
	/// </summary>
	internal interface IShellChannelSettings
	{
		bool LC { get; set; }
	}

	/// <summary>
	/// How bytes are decoded: D through a 256-entry table (single-byte encodings), C as UTF-8,
	/// O with the encoding's decoder.
	/// </summary>
	internal enum DecodingMode
	{
		D,
		C,
		O,
	}

	internal static class DecodingModeHelper
	{
		/// <summary>
		/// Picks the decoding mode of the encoding; for single-byte encodings the table gets the
		/// character of every byte value.
		/// </summary>
		public static DecodingMode N(Encoding encoding, char[] table)
		{
			if (encoding.CodePage == Encoding.UTF8.CodePage)
				return DecodingMode.C;
			if (!encoding.IsSingleByte)
				return DecodingMode.O;
			EncodingTools.GetChars(encoding, table);
			return DecodingMode.D;
		}
	}

	/// <summary>
	/// Terminal mode flags: A application cursor keys, C DOS-style wrapping, D auto-wrap, O VT52.
	/// </summary>
	[Flags]
	internal enum TerminalModes
	{
		None = 0,
		A = 1,
		C = 2,
		D = 4,
		O = 8,
	}

	/// <summary>
	/// Recognises escape sequences (ESC, CSI and OSC, RFC-less VT100/ANSI conventions) and
	/// backspaces in shell output, one character at a time. After a character that completes a
	/// cursor movement the flags tell which: KW cursor up by UW lines, GW forward by LW columns,
	/// NW back by EW columns. A sequence split between two reads is carried over (QW).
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

		public bool KW { get; private set; }

		public int UW { get; private set; }

		public bool GW { get; private set; }

		public int LW { get; private set; }

		public bool NW { get; private set; }

		public int EW { get; private set; }

		/// <summary>
		/// True while a sequence is incomplete.
		/// </summary>
		public bool QW { get { return _state != State.Text; } }

		/// <summary>
		/// Forgets any incomplete sequence.
		/// </summary>
		public void VW()
		{
			_state = State.Text;
			_parameters.Length = 0;
			KW = GW = NW = false;
		}

		/// <summary>
		/// Takes one character; true when it belongs to a sequence (or is a backspace).
		/// </summary>
		public bool ZW(char c)
		{
			KW = GW = NW = false;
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
						NW = true;
						EW = 1;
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
							case 'A': KW = true; UW = count; break;
							case 'C': GW = true; LW = count; break;
							case 'D': NW = true; EW = count; break;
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
		public int MW(StringBuilder data)
		{
			int i = 0;
			while (QW && i < data.Length)
				ZW(data[i++]);
			return i;
		}

		/// <summary>
		/// The text without its escape sequences; an incomplete one at the end is kept for the next call.
		/// </summary>
		public string XW(StringBuilder data)
		{
			return XW(data.ToString());
		}

		public string XW(string data)
		{
			var result = new StringBuilder(data.Length);
			foreach (char c in data)
			{
				bool backspace = _state == State.Text && c == '\b';
				if (!ZW(c) || backspace)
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
		public static PromptMatcher O(TerminalOptions options, string[] prompts)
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
		public bool A(string text)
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
