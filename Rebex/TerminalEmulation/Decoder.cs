using System;
using System.Text;
using System.Globalization;

namespace Rebex.TerminalEmulation
{
	/// <summary>
	/// Handles the removal of control sequences from input stream.
	/// </summary>
	internal class Decoder
	{
		private const char NUL = '\x00';
		private const char ETX = '\x03';
		private const char EOT = '\x04';
		private const char ENQ = '\x05';
		private const char ACK = '\x06';
		private const char BEL = '\x07';
		private const char BS = '\x08';
		private const char TAB = '\x09';
		private const char LF = '\x0A';
		private const char VT = '\x0B';
		private const char FF = '\x0C';
		private const char CR = '\x0D';
		private const char SO = '\x0E';
		private const char SI = '\x0F';
		private const char DC1 = '\x11';
		private const char DC3 = '\x13';
		private const char CAN = '\x18';
		private const char SUB = '\x1A';
		private const char ESC = '\x1B';
		private const char DEL = '\x7F';
		private const char CSI = '\x9B';
		private const char CSIc1 = '[';
		private const char OSC = '\x9D';
		private const char OSCc1 = ']';
		private const char SS2 = '\x8E';
		private const char SS2c1 = 'N';
		private const char SS3 = '\x8F';
		private const char SS3c1 = 'O';
		private const char IND = '\x84';
		private const char INDc1 = 'D';
		private const char NEL = '\x85';
		private const char NELc1 = 'E';
		private const char HTS = '\x88';
		private const char HTSc1 = 'H';
		private const char RI = '\x8D';
		private const char RIc1 = 'M';
		private const char DCS = '\x90';
		private const char DCSc1 = 'P';
		private const char ST = '\x9C';
		private const char STc1 = '\\';

		/// <summary>
		/// End characters for the Wyse ESC z sequence: DEL or CR ends the awaited text.
		/// </summary>
		private static readonly char[] _specialCharTable = { DEL, CR };

		/// <summary>
		/// Decoder state.
		/// </summary>
		private enum DecoderState
		{
			/// <summary>
			/// Data state.
			/// </summary>
			Data = 0,

			/// <summary>
			/// Escape prefix character received. Awaiting control sequence type identifier.
			/// </summary>
			AwaitingControlFunction = 1,

			/// <summary>
			/// Intermediate character received. Awaiting final character.
			/// </summary>
			AwaitingFinalCharacter = 2,

			/// <summary>
			/// Control sequence introducer received.
			/// </summary>
			ControlSequenceString = 3,

			/// <summary>
			/// Operating System Command.
			/// </summary>
			OperatingSystem = 4,

			/// <summary>
			/// Device control string state.
			/// </summary>
			DeviceControl = 6,

			/// <summary>
			/// Operating System Command or device control string. Awaiting ST part.
			/// </summary>
			OperatingSystemST = 7,

			/// <summary>
			/// Awaiting the terminating character stored in <see cref="_special"/>.
			/// </summary>
			AwaitingSpecial = 10,

			/// <summary>
			/// Awaiting any of the terminating characters stored in <see cref="_specials"/>.
			/// </summary>
			AwaitingSpecials = 11,

			/// <summary>
			/// Awaiting a number of parameter characters.
			/// </summary>
			AwaitingMore = 12,
		}

		/// <summary>
		/// Current decoder state.
		/// </summary>
		private DecoderState _state;

		/// <summary>
		/// Options controling decoder behavior.
		/// </summary>
		private TerminalOptions _options;

		/// <summary>
		/// Whether control characters are displayed instead of processed (set by SGR 11 and 12, cleared by SGR 10).
		/// </summary>
		private bool _showControlCharacters = false;

		/// <summary>
		/// Sequence parameter.
		/// </summary>
		private StringBuilder _sequenceBuilder = new StringBuilder();


		/// <summary>
		/// Terminating character awaited in the <c>DecoderState.AwaitingSpecial</c> state.
		/// </summary>
		private char _special;

		/// <summary>
		/// Terminating characters awaited in the <c>DecoderState.AwaitingSpecials</c> state.
		/// </summary>
		private char[] _specials;

		/// <summary>
		/// Parameter required to leave the first awaiting state.
		/// </summary>
		private int _parametersLeft;

		/// <summary>
		/// A flag indicating the decoder has processed single character and needs to clear the <see cref="_sequenceBuilder"/> the next time it processes a character.
		/// </summary>
		private bool _sequenceBuilderDirty;

		private readonly StringBuilder _outputText = new StringBuilder();

		/// <summary>
		/// Initializes a new instance of the <see cref="Decoder"/> class.
		/// </summary>
		/// <param name="options">Options controling decoder behavior.</param>
		public Decoder(TerminalOptions options)
		{
			_options = options;
		}

		/// <summary>
		/// Gets whether decoder is waiting for more data.
		/// </summary>
		public bool IsStateAwaitingMore
		{
			// Any state other than Data means a sequence is only partly read, so the next chunk
			// continues it.
			get { return _state != DecoderState.Data; }
		}

		/// <summary>
		/// Tests whether sequence is about cursor moving and whether cursor will move up.
		/// </summary>
		public bool IsSequenceCursorMoveUp
		{
			get
			{
				if (_sequenceBuilder.Length > 0)
					if (_sequenceBuilder[_sequenceBuilder.Length - 1] == 'A') // move cursor up
						return true;
				return false;
			}
		}

		/// <summary>
		/// Gets cursor move up distance.
		/// </summary>
		/// <returns>The cursor move up distance. Return -1 if not a cursor move up sequence.</returns>
		public int SequenceCursorMoveUpValue
		{
			get
			{
				// A cursor-up sequence is recognised by its final byte only, so the builder must
				// still hold the last finished sequence.
				if (_sequenceBuilder.Length == 0 || _sequenceBuilder[_sequenceBuilder.Length - 1] != 'A')
					return -1;

				return GetSingleParameterSequence();
			}
		}

		/// <summary>
		/// Tests whether sequence is about cursor moving and whether cursor will move forward.
		/// </summary>
		public bool IsSequenceCursorMoveForward
		{
			get
			{
				return _sequenceBuilder.Length > 0
					   && _sequenceBuilder[_sequenceBuilder.Length - 1] == 'C';
			}
		}

		/// <summary>
		/// Gets cursor move forward distance.
		/// </summary>
		/// <returns>The cursor move forward distance. Return -1 if this sequence is not about cursor moving.</returns>
		public int SequenceCursorMoveForwardValue
		{
			get
			{
				if (_sequenceBuilder.Length == 0 || _sequenceBuilder[_sequenceBuilder.Length - 1] != 'C')
					return -1;

				return GetSingleParameterSequence();
			}
		}

		/// <summary>
		/// Tests whether sequence is about cursor moving and whether the cursor will move back.
		/// </summary>
		public bool IsSequenceCursorMoveBack
		{
			get
			{
				if (_sequenceBuilder.Length > 0)
					if (_sequenceBuilder[_sequenceBuilder.Length - 1] == 'D') // cursor goes back
						return true;
				return false;
			}
		}

		/// <summary>
		/// Gets cursor move back distance.
		/// </summary>
		/// <returns>The cursor move back distance. Return -1 if not cursor move back sequence.</returns>
		public int SequenceCursorMoveBackValue
		{
			get
			{
				if (_sequenceBuilder.Length == 0 || _sequenceBuilder[_sequenceBuilder.Length - 1] != 'D')
					return -1;

				return GetSingleParameterSequence();
			}
		}

		/// <summary>
		/// Gets the parameter from a two byte sequence, or 1 if no parameter was specified.
		/// </summary>
		private int GetSingleParameterSequence()
		{
			// A lone final byte such as "A" has no parameter, which means a move of 1.
			if (_sequenceBuilder.Length == 1)
				return 1;

			int startIndex = 0;
			int length = _sequenceBuilder.Length - 1;
			// Drops the final byte, and one more character if the one before it is not a digit.
			if (_sequenceBuilder[length - 1] < '0' || _sequenceBuilder[length - 1] > '9')
				length--;
			// A leading non-digit, such as a ';' or private marker, is skipped; "?5C" parses as 5.
			if (_sequenceBuilder[0] < '0' || _sequenceBuilder[0] > '9') // "CSI ;15C" something's gone very bad here, but let's pretend it's ok
			{
				startIndex = 1;
				length--;
			}

			try
			{
				int move = int.Parse(_sequenceBuilder.ToString(startIndex, length), CultureInfo.InvariantCulture);
				// Zero and negative values count as 1.
				return move < 1 ? 1 : move; // "CSI" and "CSI0" means CSI1, also negative values should be treated as 1			
			}
			catch (FormatException)
			{
				// parameter is not a number... so just return 1
				return 1;
			}
			catch (OverflowException)
			{
				return 1;
			}
			catch (ArgumentOutOfRangeException)
			{
				return 1;
			}
		}

		/// <summary>
		/// Resets the decoder to initial state.
		/// </summary>
		public void Reset()
		{
			_state = DecoderState.Data;
			// _parametersLeft and _showControlCharacters are not cleared here.
			_sequenceBuilder.Length = 0;
		}

		/// <summary>
		/// Processes single character through decoder.
		/// </summary>
		/// <param name="c">The character to process.</param>
		/// <returns><c>true</c> if character is consumed by the decoder and should not be shown, <c>false</c> otherwise.</returns>
		public bool ProcessChar(char c)
		{
			if (_options.TerminalType == TerminalType.Wyse60)
				return ProcessWyseChar(c);

			return ProcessAnsiChar(c);
		}

		/// <summary>
		/// Processes single character for terminals other than Wyse 60.
		/// </summary>
		private bool ProcessAnsiChar(char c)
		{
			// The last finished sequence stays readable until the next character arrives, so the
			// cursor-move properties can still inspect it.
			if (_sequenceBuilderDirty)
			{
				_sequenceBuilderDirty = false;
				_sequenceBuilder.Length = 0;
			}

			// Each parameter character is swallowed without any check on its value, so even ESC
			// inside the count is taken as a parameter.
			if (_state == DecoderState.AwaitingMore && _parametersLeft > 0)
			{
				_parametersLeft--;
				if (_parametersLeft == 0)
					_state = DecoderState.Data;
				return true;
			}

			// control characters are shown as they are, only escape sequences are processed
			if (_showControlCharacters)
			{
				// In display mode, plain-data characters other than ESC are shown, while sequences
				// still in progress are decoded normally.
				if (_state == DecoderState.Data && c != ESC)
					return false;
			}

			// CAN and SUB breaks escape sequence processing
			switch (c)
			{
				// NUL is always dropped, even in the middle of a sequence; it only ends a wait for NUL.
				case '\x0':
					if (_state == DecoderState.AwaitingSpecial && _special == NUL)
						_state = DecoderState.Data;
					return true;
				case CAN:
				case SUB:
					_state = DecoderState.Data;
					return true;
				case ESC:
					// ESC inside an OSC or DCS string may start the ST terminator, so it is
					// remembered rather than starting a new sequence.
					if (_state == DecoderState.DeviceControl || _state == DecoderState.OperatingSystem)
						_state = DecoderState.OperatingSystemST;
					else
						_state = DecoderState.AwaitingControlFunction;
					return true;
				default:
					switch (_state)
					{
						case DecoderState.Data:
							switch (c)
							{
								case ENQ:
								case SO:
								case SI:
								case IND:
								case NEL:
								case RI:
								case SS2:
								case SS3:
									return true;
								case BS:
									// Backspace is stored as a one-step cursor-back sequence so
									// IsSequenceCursorMoveBack sees it.
									_sequenceBuilder.Append('D');
									_sequenceBuilderDirty = true;
									return true;
								case CSI:
									_state = DecoderState.ControlSequenceString;
									return true;
								case OSC:
									_state = DecoderState.OperatingSystem;
									return true;
								case DCS:
									_state = DecoderState.DeviceControl;
									return true;
							}
							return false;
						case DecoderState.AwaitingControlFunction:
							return ProcessControlFunction(c);
						case DecoderState.AwaitingFinalCharacter:
							_state = DecoderState.Data;
							return true;
						case DecoderState.ControlSequenceString:
							_sequenceBuilder.Append(c);
							// Bytes '@' through '~' end a CSI sequence; parameter and intermediate
							// bytes keep it open.
							if (c >= '@' && c < (char) 0x7F)
							{
								if (c == 'm')
								{
									// Only SGR parameters 10, 11 and 12 are inspected here; a
									// combined list such as "1;11m" still turns display mode on.
									string[] seq = _sequenceBuilder.ToString().Split(';');
									for (int i = 0; i < seq.Length; i++)
									{
										if (seq[i] == "10")
											_showControlCharacters = false;
										if (seq[i] == "11" || seq[i] == "12")
											_showControlCharacters = true;
									}
								}

								_state = DecoderState.Data;
								_sequenceBuilderDirty = true;
								return true;
							}
							else if (c < 0x20 || c >= 0x7F)
							{
								_state = DecoderState.Data;
								_sequenceBuilderDirty = true;
								return false;
							}

							return true;
						case DecoderState.OperatingSystem:
						case DecoderState.DeviceControl:
							// BEL or the 8-bit ST ends the string; every other character is
							// swallowed as string content.
							if (c == BEL || c == ST)
							{
								_state = DecoderState.Data;
								return true;
							}
							return true;
						case DecoderState.OperatingSystemST:
							if (c=='\\') // done with OS command
							{
								_state=DecoderState.Data;
								return true;
							}
							else // send ESC from previous state
							{
								// Not a terminator, so the ESC stays in effect and this character
								// is handled as the start of a new escape sequence.
								_state=DecoderState.AwaitingControlFunction;
								return ProcessControlFunction(c);
							}
						case DecoderState.AwaitingSpecial:
							_state = DecoderState.Data;
							return true;
						default:
							throw new TerminalException(TerminalExceptionStatus.InternalError, string.Format(CultureInfo.InvariantCulture, "Invalid decoder state ({0}).", 500));
					}
			}
		}

		/// <summary>
		/// Process two byte control functions.
		/// </summary>
		private bool ProcessControlFunction(char ch)
		{
			if (_options.TerminalType == TerminalType.Pick)
			{
				switch (ch) //two character parameters
				{
					case ETX:
						// Waits for a NUL or one more character, which ends the sequence.
						_special = '\x0'; // this will cause the decoder to wait for one more parameter
						_state = DecoderState.AwaitingSpecial;
						return true;
					case EOT:
					case BS:
					// Pick parameter bytes are counted, not read; ESC * takes the next character
					// unseen.
					case '*': // punsigned sequence, wait for one parameter
						_parametersLeft = 1;
						_state = DecoderState.AwaitingMore;
						return true;
					case '='://punsigned sequence, wait for two parameters
						_parametersLeft = 2;
						_state = DecoderState.AwaitingMore;
						return true;
				}
			}
			else if (_options.IsVT52)
			{
				switch (ch)
				{
					case 'Y': // punsigned sequence, wait for two parameters
						_parametersLeft = 2;
						_state = DecoderState.AwaitingMore;
						return true;
					case 'b': // punsigned sequence, wait for one parameter
					case 'c':
						_parametersLeft = 1;
						_state = DecoderState.AwaitingMore;
						return true;
						// others ignored
					default:
						_state = DecoderState.Data;
						return true;
				}
			}
			else
			{
				// Intermediate bytes 0x20 to 0x2F mean one more character ends the escape
				// sequence.
				if (ch >= ' ' && ch <= '/') // this is intermediate bytes range, wait for one more parameter
				{
					_state = DecoderState.AwaitingFinalCharacter;
					return true;
				}
			}
	
			// Pick ends up here for control functions it does not list; VT52 always returns
			// earlier.
			switch (ch)
			{
				case CSIc1:
					_state = DecoderState.ControlSequenceString;
					return true;

				case OSCc1:
					_state = DecoderState.OperatingSystem;
					return true;

				case DCSc1:
					_state = DecoderState.DeviceControl;
					return true;

				default:
					_state = DecoderState.Data;
					return true;
			}
		}

		/// <summary>
		/// Processes single character for the Wyse 60 terminal.
		/// </summary>
		private bool ProcessWyseChar(char c)
		{
			// NUL is dropped in every Wyse state, so it never counts as a parameter.
			if (c == NUL)
				return true;

			switch (_state)
			{
				case DecoderState.Data:
					switch (c)
					{
						case ENQ:
						case SO:
						case SI:
						case IND:
						case NEL:
						case RI:
						case SS2:
						case SS3:
							return true;
						case ESC:
							_state = DecoderState.AwaitingControlFunction;
							return true;
					}
					return false;
				case DecoderState.AwaitingControlFunction:
					switch (c)
					{
						// A repeated ESC keeps waiting for the control function.
						case ESC:
							return true;
						case '-':
						case 'C':
						case 'D':
							// These Wyse commands take three parameter characters, which are
							// swallowed without being read.
							_parametersLeft = 3;
							_state = DecoderState.AwaitingMore;
							return true;
						case '.':
						case 'G':
						case 'H':
						case '^':
						case '`':
						case 'c':
						case 'd':
						case 'e':
						case 'w':
						case 'x':
						case '~':
							_parametersLeft = 1;
							_state = DecoderState.AwaitingMore;
							return true;
						case '=':
						case 'A':
						case 'Z':
							_parametersLeft = 2;
							_state = DecoderState.AwaitingMore;
							return true;
						case 'F':
							// ESC F text runs up to the next CR.
							_special = CR;
							_state = DecoderState.AwaitingSpecial;
							return true;
						case 'a':
							_special = 'C';
							_state = DecoderState.AwaitingSpecial;
							return true;
						case 'z':
							// Shares the static table, so the array must not be modified.
							_specials = _specialCharTable;
							_state = DecoderState.AwaitingSpecials;
							return true;
						default:
							_state = HandleAwaitedControlFunctionParameter(c);
							return true;
					}
				case DecoderState.AwaitingMore:
					// In Wyse mode the counter ends the state when it reaches zero.
					_parametersLeft--;
					if (_parametersLeft == 0)
						_state = HandleAwaitedCuaParameter();
					return true;
				case DecoderState.AwaitingSpecial:
					if (_special == c)
						_state = HandleAwaitedXParameter(c);
					return true;
				case DecoderState.AwaitingSpecials:
					if (Array.IndexOf(_specials, c) >= 0)
						_state = HandleAwaitedXParameter(c);
					return true;
				default:
					throw new TerminalException(TerminalExceptionStatus.InternalError, string.Format(CultureInfo.InvariantCulture, "Invalid decoder state ({0}).", 501));
			}
		}

		/// <summary>
		/// Leaves the state awaiting a number of parameter characters.
		/// </summary>
		private DecoderState HandleAwaitedCuaParameter()
		{
			throw new NotSupportedException();
		}

		/// <summary>
		/// Leaves the state awaiting a terminating character.
		/// </summary>
		private DecoderState HandleAwaitedXParameter(char ch)
		{
			throw new NotSupportedException();
		}

		/// <summary>
		/// Handles a control function that awaits no parameters.
		/// </summary>
		private DecoderState HandleAwaitedControlFunctionParameter(char ch)
		{
			throw new NotSupportedException();
		}

		/// <summary>
		/// Processes the input stream string. Decoder may skip control characters or sequences.
		/// </summary>
		/// <param name="text">The string to process.</param>
		/// <returns>Processed string.</returns>
		public string ProcessString(string text)
		{
			// The output buffer is reused, so each call returns only this call's visible text;
			// decoder state carries over between calls.
			_outputText.Length = 0;

			for (int i = 0; i < text.Length; i++)
			{
				// A true result means the character was consumed by a sequence and is left out of
				// the output.
				if (!ProcessChar(text[i]))
					_outputText.Append(text[i]);
			}

			return _outputText.ToString();
		}

		/// <summary>
		/// Processes the input stream string. Decoder may skip control characters or sequences.
		/// </summary>
		/// <param name="text">The string to process.</param>
		/// <returns>Processed string.</returns>
		public string ProcessString(StringBuilder text)
		{
			_outputText.Length = 0;

			for (int i = 0; i < text.Length; i++)
			{
				if (!ProcessChar(text[i]))
					_outputText.Append(text[i]);
			}

			return _outputText.ToString();
		}

		/// <summary>
		/// Finds the position in the input buffer where a character suitable for output resides.
		/// </summary>
		/// <param name="buffer">The buffer.</param>
		public int FindVisiblePosition(StringBuilder buffer)
		{
			for (int i = 0; i < buffer.Length; i++)
			{
				// Characters before the returned index are fed through the decoder and its state
				// changes; buffer.Length means nothing is visible.
				if (!ProcessChar(buffer[i]))
					return i;
			}

			return buffer.Length;
		}
	}
}
