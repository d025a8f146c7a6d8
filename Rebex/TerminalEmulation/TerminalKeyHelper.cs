/*
 * Turns console key presses and text bound for the host into the character sequences a remote
 * terminal expects. Each sequence is chosen from the terminal type, the function-key mode and the
 * cursor/keypad modes held in TerminalOptions. GetEscSequence(ConsoleKeyInfo) is the entry point
 * for keys: it sends F1–F20 to FunctionKeyToEscape and the six editing keys to OtherKeys, builds
 * arrows from ArrowChar, and passes other characters through the Ctrl translation and the Alt
 * prefix. The text overload rewrites line breaks and DEL characters. Options must be assigned
 * before either overload is called, because the field starts as null and both overloads read it.
 */
using System;
using System.Text;

namespace Rebex.TerminalEmulation
{
	/// <summary>
	/// Responsible for emulator <see cref="T:System.ConsoleKey"/> output.
	/// </summary>
	/// <exclude/>
	internal class TerminalKeyHelper : NMO
	{
		/// <summary>
		/// Holds 48 characters, one for each Sco function-key code 0–47 (F1–F12 plus 12 for Shift
		/// and 24 for Ctrl), so the highest code, Shift+Ctrl+F12 = 11 + 12 + 24 = 47, is the last
		/// index.
		/// </summary>
		private const string DIGIT_KEYPAD_SEQUENCE = "MNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz@[\\]^_`{";

		#region Field descriptors - all constants are listed here.
		/// <summary>
		/// Escape character.
		/// </summary>
		private const string ESC = "\u001b";

		/// <summary>
		/// Control sequence introducer.
		/// </summary>
		private const string CSI = "\u001b[";

		/// <summary>
		/// Operating system command introducer.
		/// </summary>
		private const string OSC = "\u001b]";

		/// <summary>
		/// Single shift three.
		/// </summary>
		private const string SS3 = "\u001bO";

		/// <summary>
		/// Cursor to left sequence.
		/// </summary>
		private const string B_DESTR = "\b";
		/// <summary>
		/// Holds the DEL character, 0x7F.
		/// </summary>
		private const string B_NON_DESTR = "\u007f";

		/// <summary>
		/// The NUL character; it is the Ctrl result for the digit 2 in KeyPad0Shift.
		/// </summary>
		private const char ID = '\0';

		/// <summary>
		/// Start of heading.
		/// </summary>
		private const char SOH = '\u0001';

		/// <summary>
		/// The carriage return character.
		/// </summary>
		private const char CR = '\r';

		/// <summary>
		/// Flow control XON.
		/// </summary>
		private const char XON = '\u0011';

		private const char DEL = '\u007f';

		internal const char KeyPadApplicationMode = '\uffff';
		#endregion

		/// <summary>
		/// The emulator options.
		/// </summary>
		private TerminalOptions options = null;

		internal static readonly char[] KeyPad0Shift = { '\uffff', '\uffff', ID, '\u001b', '\u001c', '\u001d', '\u001e', '\u001f', DEL, '\uffff' };
		/// <summary>
		/// Indexed by digit value, so index 1 holds '!' and index 0 holds ')'.
		/// </summary>
		internal static readonly char[] KeyPad0 = { ')', '!', '@', '#', '$', '%', '^', '&', '*', '(' };

		/// <summary>
		/// Initializes a new instance of the TerminalKeyHelper class.
		/// </summary>
		public TerminalKeyHelper()
		{
		}

		/// <summary>
		/// Gets or sets <see cref="TerminalOptions"/>.
		/// </summary>
		public TerminalOptions Options
		{
			get { return options; }
			set
			{
				// Only assignment is checked for null; the field itself starts as null, so reading
				// sequences before a value is set fails on dereference.
				if (value == null) throw new ArgumentNullException("value");
				options = value;
			}
		}

		/// <summary>
		/// Gets escape sequence for input <paramref name="text"/>.
		/// Carriage returns and line feeds are replaced by the new line output of the options
		/// and DEL characters by the backspace output.
		/// </summary>
		/// <param name="text">Host output text.</param>
		/// <returns>String with included escape sequences.</returns>
		public string GetEscSequence(string text)
		{
			if (text == null) throw new ArgumentNullException("text");

			string newLineOutput = options.VC();
			// The choice depends only on ForceNondestructiveBackspace; it is made once here and
			// used for every DEL in the text.
			string deleteOutput = (options.ForceNondestructiveBackspace) ? B_DESTR : B_NON_DESTR;

			StringBuilder sb = new StringBuilder();
			for (int i = 0; i < text.Length; i++)
			{
				if (text[i] == CR)
				{
					sb.Append(newLineOutput);
				}
				else if (text[i] == '\n')
				{
					// A line feed right after a carriage return is dropped, so "a\r\nb" yields a,
					// one new-line output, then b, while a lone "\n" still yields one new-line
					// output.
					if (i == 0 || text[i - 1] != CR)
						sb.Append(newLineOutput);
				}
				else if (text[i] == DEL)
				{ // Backspace
					sb.Append(deleteOutput);
				}
				else
				{
					sb.Append(text[i]);
				}
			}

			return sb.ToString();
		}

		/// <summary>
		/// Gets escape sequence for the given <see cref="ConsoleKeyInfo"/> object.
		/// </summary>
		/// <param name="key">User input.</param>
		/// <returns>Escape sequence.</returns>
		public string GetEscSequence(ConsoleKeyInfo key)
		{
			string sequence;

			// For Wyse60 terminals the result of Options.LC takes priority; a null result falls
			// through to the generic handling below.
			if (Options.TerminalType == TerminalType.Wyse60)
			{
				sequence = Options.LC(key.Key, key.Modifiers);
				if (sequence != null)
				{
					return sequence;
				}
			}

			// Function keys are checked before the Pick block, so in Pick mode they still go
			// through FunctionKeyToEscape.
			if (key.Key >= ConsoleKey.F1 && key.Key <= ConsoleKey.F20)
			{
				return FunctionKeyToEscape(key);
			}

			// In Pick mode only the keys listed here are replaced; any other key falls through to
			// the generic switch.
			if (Options.FunctionKeysMode == FunctionKeysMode.Pick)
			{
				switch (key.Key)
				{
					case ConsoleKey.LeftArrow:
						return "\u0015";
					case ConsoleKey.RightArrow:
						return "\u0006";
					case ConsoleKey.UpArrow:
						return "\u001a";
					case ConsoleKey.DownArrow:
						return "\u000b";
					case ConsoleKey.Delete:
						return "\ue084";
					case ConsoleKey.Insert:
						return "\ue083";
					case ConsoleKey.Home:
						return "\ue085";
					case ConsoleKey.End:
						return "\ue086";
					case ConsoleKey.PageUp:
						return "\ue087";
					case ConsoleKey.PageDown:
						return "\ue088";
				}
			}
			switch (key.Key)
			{
				case ConsoleKey.Enter:
					return AddEscape(key.Modifiers, Options.VC());
				case ConsoleKey.Escape:
					return ESC;
				case ConsoleKey.Tab:
					return (HasModifier(key.Modifiers, ConsoleModifiers.Shift)) ? CSI + 'Z' : "\t";
				case ConsoleKey.Backspace:
					// The XOR lets Shift invert the configured choice: with the Del setting,
					// Backspace sends DEL and Shift+Backspace sends BS; without it the two are
					// swapped.
					return ((Options.BackspaceSequence == BackspaceSequence.Del) ^ HasModifier(key.Modifiers, ConsoleModifiers.Shift))
							? B_NON_DESTR : B_DESTR;
				case ConsoleKey.PageUp:
				case ConsoleKey.PageDown:
				case ConsoleKey.End:
				case ConsoleKey.Home:
				case ConsoleKey.Insert:
				case ConsoleKey.Delete:
					return OtherKeys(key);
				case ConsoleKey.LeftArrow:
					// The prefix comes from ArrowChar, so Left is ESC [ D in normal mode, ESC O D
					// in cursor-key application mode and ESC D in VT52 key mode.
					return ArrowChar + 'D';
				case ConsoleKey.RightArrow:
					return ArrowChar + 'C';
				case ConsoleKey.UpArrow:
					return ArrowChar + 'A';
				case ConsoleKey.DownArrow:
					return ArrowChar + 'B';
				default:
					char keyChar = key.KeyChar;
					// When KeyChar carries no character for a letter or digit key, the ConsoleKey
					// value is used, because A–Z and D0–D9 share their codes with the characters
					// 'A'–'Z' and '0'–'9'.
					if (keyChar == char.MaxValue && ((key.Key >= ConsoleKey.A && key.Key <= ConsoleKey.Z) || (key.Key >= ConsoleKey.D0 && key.Key <= ConsoleKey.D9)))
					{
						keyChar = (char)key.Key;
					}
					keyChar = TranslateCtrlKeys(key.Modifiers, keyChar);
					if (keyChar == char.MaxValue)
					{
						return string.Empty;
					}
					return AddEscape(key.Modifiers, keyChar.ToString());
			}
		}

		private string AddEscape(ConsoleModifiers keyModifiers, string sequence)
		{
			// The ESC prefix for Alt is added only for Ansi and VT52 terminal types; for other
			// types Alt is ignored here.
			bool escapePrefixMode = Options.TerminalType == TerminalType.Ansi || Options.TerminalType == TerminalType.VT52;
			if (escapePrefixMode && HasModifier(keyModifiers, ConsoleModifiers.Alt))
			{
				return ESC + sequence;
			}
			return sequence;
		}

		private char TranslateCtrlKeys(ConsoleModifiers keyModifiers, char keyChar)
		{
			if (HasModifier(keyModifiers, ConsoleModifiers.Control))
			{
				return KeyPadToCtrlKey(keyChar);
			}
			return keyChar;
		}

		internal static char KeyPadToCtrlKey(char c)
		{
			if (c >= '0' && c <= '9')
			{
				return KeyPad0Shift[c - '0'];
			}
			if ((c >= 'a' && c <= 'z') || (c >= 'A' && c <= 'Z'))
			{
				// Masking with 31 maps upper- and lower-case letters to the same control code: 'c'
				// (0x63) and 'C' (0x43) both give 3.
				return (char)(c & 31);
			}

			return c;
		}

		private string ArrowChar
		{
			get
			{
				// VT52 key mode takes precedence over cursor-key application mode.
				if (Options.IsVT52KeyMode) return ESC;
				return Options.IsCursorKeyApplication ? SS3 : CSI;
			}
		}

		/// <summary>
		/// Determines whether the specific modifier is pressed.
		/// </summary>
		private static bool HasModifier(ConsoleModifiers keyModifiers, ConsoleModifiers modifier)
		{
			// True if any bit of the given modifier is set in the flags.
			return (keyModifiers & modifier) > 0;
		}

		/// <summary>
		/// Gets escape sequence for the Home, End, Insert, Delete, PageUp and PageDown keys.
		/// </summary>
		private string OtherKeys(ConsoleKeyInfo key)
		{
			// In Rxvt mode only Home and End get their own sequences; the other four keys continue
			// to the modes below or to the default digits.
			if (Options.IsRxvt)
			{
				switch (key.Key)
				{
					case ConsoleKey.Home:
						return CSI + 'H';
					case ConsoleKey.End:
						return SS3 + 'w';
				}
			}
			// Stays zero unless a mode below picks a digit; zero means the default digit table at
			// the end is used.
			char escapeKey = (char)0;

			if (Options.IsVT52KeyMode)
			{
				switch (key.Key)
				{
					case ConsoleKey.Home:
						return ESC + 'H';
					case ConsoleKey.End:
						return ESC + 'E';
					case ConsoleKey.Insert:
						return ESC + 'L';
					case ConsoleKey.Delete:
						return ESC + 'M';
					case ConsoleKey.PageUp:
						return ESC + 'I';
					case ConsoleKey.PageDown:
						return ESC + 'G';
				}
			}
			else
			{
				if (Options.FunctionKeysMode == FunctionKeysMode.Wyse60)
				{
					if (HasModifier(key.Modifiers, ConsoleModifiers.Shift))
					{
						switch (key.Key)
						{
							case ConsoleKey.Home:
								return ESC + '{';
							case ConsoleKey.End:
								return ESC + 'T';
							case ConsoleKey.Insert:
								return ESC + 'Q';
							case ConsoleKey.Delete:
								return ESC + 'R';
							case ConsoleKey.PageUp:
								return ESC + 'J';
							case ConsoleKey.PageDown:
								return ESC + 'K';
						}
					}
					else
					{
						switch (key.Key)
						{
							case ConsoleKey.Home:
								return "\u001e";
							case ConsoleKey.End:
								return ESC + 'T';
							case ConsoleKey.Insert:
								return ESC + 'E';
							case ConsoleKey.Delete:
								return ESC + 'W';
							case ConsoleKey.PageUp:
								return ESC + 'J';
							case ConsoleKey.PageDown:
								return ESC + 'K';
						}
					}
				}
				else if (Options.FunctionKeysMode == FunctionKeysMode.Sco)
				{
					switch (key.Key)
					{
						case ConsoleKey.Home:
							return CSI + 'H';
						case ConsoleKey.End:
							return CSI + 'F';
						case ConsoleKey.Insert:
							return CSI + 'L';
						case ConsoleKey.Delete:
							return DEL + "";
						case ConsoleKey.PageUp:
							return CSI + 'I';
						case ConsoleKey.PageDown:
							return CSI + 'G';
					}
				}
				else if (Options.FunctionKeysMode == FunctionKeysMode.XtermR6)
				{
					switch (key.Key)
					{
						case ConsoleKey.Home:
							return CSI + 'H';
						case ConsoleKey.End:
							return CSI + 'F';
					}
				}
				else if (Options.FunctionKeysMode == FunctionKeysMode.VT400)
				{
					switch (key.Key)
					{
						case ConsoleKey.Home:
							// VT400 uses its own digits for these keys, for example Home becomes
							// ESC [ 2 ~ instead of the default ESC [ 1 ~.
							escapeKey = '2';
							break;
						case ConsoleKey.End:
							escapeKey = '5';
							break;
						case ConsoleKey.Insert:
							escapeKey = '1';
							break;
						case ConsoleKey.Delete:
							escapeKey = '4';
							break;
						case ConsoleKey.PageUp:
							escapeKey = '3';
							break;
						case ConsoleKey.PageDown:
							escapeKey = '6';
							break;
					}
				}
				else if (Options.FunctionKeysMode == FunctionKeysMode.HpUx)
				{
					switch (key.Key)
					{
						case ConsoleKey.PageUp:
							return SS3 + 'Q';
						case ConsoleKey.PageDown:
							return SS3 + 'S';
					}
				}
			}

			// Reached for modes with no entry for the key; for example, Sco or XtermR6 Insert
			// gives ESC [ 2 ~.
			if (escapeKey == 0)
			{
				switch (key.Key)
				{
					case ConsoleKey.Home:
						escapeKey = '1';
						break;
					case ConsoleKey.End:
						escapeKey = '4';
						break;
					case ConsoleKey.Insert:
						escapeKey = '2';
						break;
					case ConsoleKey.Delete:
						escapeKey = '3';
						break;
					case ConsoleKey.PageUp:
						escapeKey = '5';
						break;
					case ConsoleKey.PageDown:
						escapeKey = '6';
						break;
				}
			}

			return CSI + escapeKey + '~';
		}

		/// <summary>
		/// Gets the escape sequence corresponding to the given function key.
		/// </summary>
		/// <param name="key">A system-specific function key value.</param>
		/// <returns>The escape sequence for the function key, or an empty string
		/// if the key has none in the current mode.</returns>
		private string FunctionKeyToEscape(ConsoleKeyInfo key)
		{
			ConsoleKey consoleKey = key.Key;

			// Offset that skips gaps in the numeric codes; only the HpUx branch and the final
			// formula change it.
			int shift = 0;
			string escModifiers = "";
			if (Options.FunctionKeysMode == FunctionKeysMode.HpUx)
			{
				if (consoleKey <= ConsoleKey.F12)
				{
					if (HasModifier(key.Modifiers, ConsoleModifiers.Control))
					{
						if (consoleKey <= ConsoleKey.F10)
						{
							if (consoleKey >= ConsoleKey.F5) shift++;
							if (consoleKey >= ConsoleKey.F7) shift++;
						}
						else
						{
							// F11 and F12 are moved back by ten, so Ctrl+F11 is built from the F1
							// position and gives ESC [ 23 ~, the same as Ctrl+F1.
							consoleKey -= 10;
						}
						// Ctrl example: F5 has shift 1, so 23 + 1 + 4 = 28 gives ESC [ 28 ~.
						return CSI + (23 + shift + (consoleKey - ConsoleKey.F1)) + '~';
					}
					else
					{
						if (consoleKey >= ConsoleKey.F6) shift++;
						if (consoleKey >= ConsoleKey.F10) shift++;
						if (consoleKey >= ConsoleKey.F12) shift++;
						// Unmodified example: F6 has shift 1, so 17 + 1 + 5 = 23; F12 has shift 3,
						// so 17 + 3 + 11 = 31.
						return CSI + (17 + shift + (consoleKey - ConsoleKey.F1)) + '~';
					}
				}
				return "";
			}
			else if (Options.FunctionKeysMode == FunctionKeysMode.Sco)
			{
				// Only F1–F12 are looked up in the table; Sco F13 and above fall through to the
				// final numeric formula.
				if (consoleKey <= ConsoleKey.F12)
				{
					int keyCode = consoleKey - ConsoleKey.F1;
					if (HasModifier(key.Modifiers, ConsoleModifiers.Shift))
					{
						keyCode += 12;
					}
					if (HasModifier(key.Modifiers, ConsoleModifiers.Control))
					{
						keyCode += 24;
					}
					return CSI + DIGIT_KEYPAD_SEQUENCE[keyCode];
				}
			}
			else if (Options.FunctionKeysMode == FunctionKeysMode.XtermR6 ||
					 Options.FunctionKeysMode == FunctionKeysMode.ScoAlternative)
			{
				// Builds the modifier parameter so that Shift=2, Alt=3, Ctrl=5, Shift+Alt=4,
				// Shift+Ctrl=6, Alt+Ctrl=7 and all three=8; each extra modifier subtracts one
				// before adding its own value.
				int modifierNumber = 0;
				if (HasModifier(key.Modifiers, ConsoleModifiers.Shift))
				{
					modifierNumber += 2;  // Shift
				}
				if (HasModifier(key.Modifiers, ConsoleModifiers.Alt))
				{
					if (modifierNumber > 0) modifierNumber--;
					modifierNumber += 3;  // Alt ~ Meta
				}
				if (HasModifier(key.Modifiers, ConsoleModifiers.Control))
				{
					if (modifierNumber > 0) modifierNumber--;
					modifierNumber += 5;  // Ctrl
				}

				if (modifierNumber > 0)
				{
					escModifiers = ";" + modifierNumber;
				}
				if (Options.FunctionKeysMode == FunctionKeysMode.XtermR6 &&
					consoleKey <= ConsoleKey.F4)
				{
					// XtermR6 F1–F4 return here with any modifier suffix; for example, Ctrl+F1
					// gives ESC O P;5.
					return SS3 + ((char)(80 + (consoleKey - ConsoleKey.F1))) + escModifiers;
				}
			}
			else if (Options.FunctionKeysMode == FunctionKeysMode.Wyse60)
			{
				if (consoleKey <= ConsoleKey.F16)
				{
					if (HasModifier(key.Modifiers, ConsoleModifiers.Shift))
					{
						// Shift selects characters from 96 upward instead of 64, so F1 becomes
						// SOH, '`', CR and Shift+F1 becomes SOH, 'a' wait: F1 becomes SOH '@' CR
						// and Shift+F1 becomes SOH '`' CR.
						return string.Format("{0}{1}{2}", SOH, (char)(96 + (consoleKey - ConsoleKey.F1)), CR);
					}
					return string.Format("{0}{1}{2}", SOH, (char)(64 + (consoleKey - ConsoleKey.F1)), CR);
				}
			}
			else if (Options.FunctionKeysMode == FunctionKeysMode.Pick)
			{
				// Unshifted F1–F12 return from the table below; shifted keys and F13 and above use
				// the second Pick table that follows.
				if (consoleKey >= ConsoleKey.F1 &&
					consoleKey <= ConsoleKey.F12 &&
					!HasModifier(key.Modifiers, ConsoleModifiers.Shift))
				{
					switch (consoleKey)
					{
						case ConsoleKey.F1:
							return "\u0001\u0006";
						case ConsoleKey.F2:
							return "\u0001\u0004";
						case ConsoleKey.F3:
							return "\u0001\u0003";
						case ConsoleKey.F4:
							return "\u0001\u0005";
						case ConsoleKey.F5:
							return "\u0001\u0012";
						case ConsoleKey.F6:
							return "\u0001\u0017";
						case ConsoleKey.F7:
							return "\u0001\u0014";
						case ConsoleKey.F8:
							return "\u0001\u000c";
						case ConsoleKey.F9:
							return "\u0001\u0009";
						case ConsoleKey.F10:
							return "\u0001\u000f";
						case ConsoleKey.F11:
							return "\u0001\u0010";
						case ConsoleKey.F12:
							return "\u0001\u000e";
					}
				}
			}

			if (Options.FunctionKeysMode == FunctionKeysMode.Pick)
			{
				switch (consoleKey)
				{
					case ConsoleKey.F1:
						return "\u0011p";
					case ConsoleKey.F2:
						return "\u0011q";
					case ConsoleKey.F3:
					case ConsoleKey.F13:
						return "\u0011r";
					case ConsoleKey.F4:
					case ConsoleKey.F14:
						return "\u0011s";
					case ConsoleKey.F5:
					case ConsoleKey.F15:
						return "\u0011t";
					case ConsoleKey.F6:
					case ConsoleKey.F16:
						return "\u0011u";
					case ConsoleKey.F7:
					case ConsoleKey.F17:
						return "\u0001\u0016";
					case ConsoleKey.F8:
					case ConsoleKey.F18:
						return "\u0001\u0002";
					case ConsoleKey.F9:
					case ConsoleKey.F19:
						return "\u0001\u0018";
					case ConsoleKey.F10:
					case ConsoleKey.F20:
						return "\u0011y";
					case ConsoleKey.F11:
						return "\u0011z";
					case ConsoleKey.F12:
						return "\u0001\u000b";
				}
			}

			// LinuxAlternative sends nothing for Ctrl, maps Shift+F1–F8 to F13–F20 and sends
			// nothing for Shift+F9 and above.
			if (Options.FunctionKeysMode == FunctionKeysMode.LinuxAlternative)
			{
				if (HasModifier(key.Modifiers, ConsoleModifiers.Control))
				{
					return "";
				}
				if (HasModifier(key.Modifiers, ConsoleModifiers.Shift))
				{
					if (consoleKey <= ConsoleKey.F8)
					{
						consoleKey += 12;
					}
					else
					{
						return "";
					}
				}
			}
			else if (escModifiers.Length == 0)
			{
				if (HasModifier(key.Modifiers, ConsoleModifiers.Shift) && consoleKey >= ConsoleKey.F1 && consoleKey <= ConsoleKey.F10)
				{
					consoleKey += 10;
				}
			}

			if (Options.FunctionKeysMode == FunctionKeysMode.CommonAlternative)
			{
				if (consoleKey == ConsoleKey.F10)
				{
					return ESC + '0';
				}
				if (consoleKey >= ConsoleKey.F1 && consoleKey <= ConsoleKey.F9)
				{
					// F1 to F9 become ESC followed by the digit characters '1' to '9'.
					return ESC + (char)('1' + (consoleKey - ConsoleKey.F1));
				}
			}
			else
			{
				if ((Options.FunctionKeysMode == FunctionKeysMode.VT100Plus || Options.IsVT52KeyMode) &&
				consoleKey <= ConsoleKey.F12)
				{
					if (Options.FunctionKeysMode == FunctionKeysMode.VT100Plus)
					{
						// shift is always zero here, so F1 gives ESC O P and Shift+F1, already
						// moved to F11, gives ESC O Z.
						return SS3 + ((char)(80 + (consoleKey - ConsoleKey.F1 - shift)));
					}
					return ESC + ((char)(80 + (consoleKey - ConsoleKey.F1 - shift)));
				}

				if ((Options.FunctionKeysMode == FunctionKeysMode.Linux ||
					 Options.FunctionKeysMode == FunctionKeysMode.LinuxAlternative) &&
					 consoleKey <= ConsoleKey.F5)
				{
					// Linux F1–F5 give CSI followed by a second '[' and a letter, so F1 becomes
					// ESC [ [ A.
					return CSI + '[' + ((char)(65 + (consoleKey - ConsoleKey.F1)));
				}

				if (Options.FunctionKeysMode == FunctionKeysMode.XtermR6 &&
					 consoleKey <= ConsoleKey.F4)
				{
					return SS3 + ((char)(80 + (consoleKey - ConsoleKey.F1)));
				}
			}

			// The increments skip unused numbers: F1 gives 11, F6 gives 11 + 1 + 5 = 17, F11 gives
			// 23, F15 gives 28, F17 gives 31 and F20 gives 34.
			if (consoleKey >= ConsoleKey.F6) shift++;
			if (consoleKey >= ConsoleKey.F11) shift++;
			if (consoleKey >= ConsoleKey.F15) shift++;
			if (consoleKey >= ConsoleKey.F17) shift++;

			if (consoleKey <= ConsoleKey.F20)
			{
				// The modifier suffix sits before '~', so XtermR6 Ctrl+F5 gives ESC [ 15;5 ~.
				return CSI + (11 + shift + (consoleKey - ConsoleKey.F1)) + escModifiers + '~';
			}
			return "";
		}
	}
}
