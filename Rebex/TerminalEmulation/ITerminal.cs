using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;
using System.Security;
using System.Text;
using Rebex;

namespace Rebex.TerminalEmulation
{
	#region ActionRequestEventHandler
	/// <summary>
	/// Handler type for ITerminal.ActionRequested, raised when the remote side asks the terminal to
	/// act.
	/// </summary>
	[ComVisible(false)]
	public delegate void ActionRequestEventHandler(object sender, ActionRequestEventArgs e);
	#endregion

	#region AutoWrapMode
	/// <summary>
	/// Specifies terminal auto-wrap mode.
	/// </summary>
	[ComVisible(false)]
	public enum AutoWrapMode
	{
		/// <summary>
		/// Values follow declaration order from 0. Dos is a third mode, so code must not treat this
		/// setting as a plain on/off switch.
		/// </summary>
		Off,
		On,
		Dos
	}
	#endregion

	#region CharacterIntensity
	/// <summary>
	/// One value per cell, so setting Bold replaces Faint and vice versa. The values 1 and 2 match
	/// the SGR parameters for bold and faint.
	/// </summary>
	internal enum CharacterIntensity
	{
		Normal = 0,
		Bold = 1,
		Faint = 2,
	}
	#endregion

	#region BackspaceSequence
	/// <summary>
	/// Specifies a backspace key sequence.
	/// </summary>
	[ComVisible(false)]
	public enum BackspaceSequence
	{
		/// <summary>
		/// Names the two codes a Backspace key commonly sends: BS (0x08) and DEL (0x7F).
		/// </summary>
		Backspace,
		Del
	}
	#endregion

	#region BlinkingText
	/// <summary>
	/// Behaviour of blinking text characters attribute.
	/// </summary>
	[Flags, ComVisible(false)]
	public enum BlinkingText
	{
		// Summary:
		//     Blinking text is drawn with light foreground color.
		LightColor = 1,
		//
		// Summary:
		//     Blinking text is drawn in italic.
		Italic = 2,
		//
		// Summary:
		//     Blinking text is drawn underlined.
		Underline = 4,
		//
		// Summary:
		//     Blinking text is drawn in bold.
		Bold = 8,
		//
		// Summary:
		//     Blinking text is drawn with inversed background and foreground colors.
		InverseColor = 16,
		//
		// Summary:
		//     Blinking text is drawn with light background.
		LightBackColor = 32,
	}
	#endregion

	#region BreakSequence
	/// <summary>
	/// Specifies a break sequence.
	/// </summary>
	[ComVisible(false)]
	public enum BreakSequence
	{
		// Summary:
		//     Specifies a default break sequence suitable for current kind of channel.
		Default,
		//
		// Summary:
		//     Specifies the break command defined in Telnet protocol.
		TelnetBreakCommand,
		//
		// Summary:
		//     Alternative form of <see cref="F:Rebex.TerminalEmulation.BreakSequence.TelnetBreakCommand" />.
		TelnetBreakCode,
		//
		// Summary:
		//     Specifies the break command defined in SSH protocol.
		SshBreakCommand,
		//
		// Summary:
		//     Specifies the ^C key sequence.
		ControlC,
		//
		// Summary:
		//     Specifies the ^X key sequence.
		ControlX,
		//
		// Summary:
		//     Specifies the ^Z key sequence.
		ControlZ
	}
	#endregion

	#region IRegionInvalidator
	internal interface IRegionInvalidator
	{
		void Invalidate(int left, int top, int width, int height, int lines);
	}
	#endregion

	#region ClipboardSelectionCopyMode
	/// <summary>
	/// Specifies how clipboard selection is processed.
	/// </summary>
	[ComVisible(false)]
	public enum ClipboardSelectionCopyMode
	{
		// Summary:
		//     Copies automatically selected text to clipboard.
		CopyAutomatically,
		//
		// Summary:
		//     Do not copy selected text to clipboard.
		DoNotCopy
	}
	#endregion

	#region ColorScheme
	/// <summary>
	/// Specifies terminal color scheme.
	/// </summary>
	[ComVisible(false)]
	public enum ColorScheme
	{
		// Summary:
		//     Specifies standard color mode, where one of up to 16 colors is used for each character. This mode is used for
		//     normal terminals.
		Color,
		// Summary:
		//     Specifies monochrome color mode. Text characters are displayed in one of two colors. This mode is used in some
		//     historical terminals, such as Amdek, Wyse60 and Pick.
		Monochrome,
		// Summary:
		//     Specifics a custom color scheme.
		Custom
	}
	#endregion

	#region ConsoleUnderline
	/// <summary>
	/// Single and Double exclude each other. SchemeColorName has a separate color for each.
	/// </summary>
	[ComVisible(false)]
	public enum ConsoleUnderline
	{
		None = 0,
		Single = 1,
		Double = 2,
	}
	#endregion

	#region CursorKeyMode
	/// <summary>
	/// Specifies behavior of cursor keys.
	/// </summary>
	[ComVisible(false)]
	public enum CursorKeyMode
	{
		// Summary:
		//     Specifies normal behavior of cursor keys. These keys are used for cursor navigation.
		Normal,
		//
		// Summary:
		//     Specifies cursor keys shortcut for applications. This behavior is used in some application (Midnight Commander
		//     for example).
		Application
	}
	#endregion

	#region EraseMode
	/// <summary>
	/// Values 0, 1 and 2 equal the parameter of the ECMA-48 erase-in-display and erase-in-line
	/// sequences, so a parsed parameter in that range maps directly to a member. Any other
	/// parameter has no member and must be checked before casting.
	/// </summary>
	internal enum EraseMode
	{
		ToEnd = 0,
		ToStart = 1,
		All = 2,
	}
	#endregion

	#region ITextSource
	internal interface ITextSource
	{
		bool HasText { get; }

		void GetText(StringBuilder text, StringBuilder attributes);
	}
	#endregion

	#region DataProcessingMode
	/// <summary>
	/// Specifies terminal data processing mode. Data processing mode defines how data are processed when received from channel
	/// </summary>
	/// <seealso cref="P:Rebex.TerminalEmulation.TerminalOptions.DataProcessingMode"></seealso>
	[ComVisible(false)]
	public enum DataProcessingMode
	{
		// Summary:
		//     Specifies that no processing of data is performed. Data are processed by channel as they arrive.
		None,
		//
		// Summary:
		//     Specifies that data are processed automatically, special character sequence are translated to control instructions.
		Automatic
	}
	#endregion

	#region DataReceivedEventHandler
	/// <summary>
	/// Handler type for ITerminal.DataReceived.
	/// </summary>
	[ComVisible(false)]
	public delegate void DataReceivedEventHandler(object sender, DataReceivedEventArgs e);
	#endregion

	#region ParserState
	/// <summary>
	/// States of the escape-sequence parser. Ground is plain text. Escape follows an ESC byte
	/// (0x1B). CsiEntry follows ESC [. CsiParameter is set while numeric parameters are read.
	/// OscString and DcsString collect string payloads until their terminator.
	/// </summary>
	internal enum ParserState
	{
		Ground = 0,
		Escape = 1,
		CsiEntry = 2,
		CsiParameter = 3,
		OscString = 4,
		DcsString = 5,
	}
	#endregion

	#region IChannelReader
	/// <summary>
	/// Byte-level reader over the shell channel. Character decoding follows Encoding.
	/// </summary>
	internal interface IChannelReader
	{
		bool IsConnected { get; }

		bool IsDisposed { get; }

		int Available { get; }

		int Poll(int timeout);

		int Read(byte[] buffer, int offset, int count);

		/// <summary>
		/// Pushes bytes back so that later reads return them again.
		/// </summary>
		void Unread(byte[] buffer, int offset, int count);

		/// <summary>
		/// One character can span several bytes under Encoding. byteCount reports how many bytes it
		/// took; U+00E9 takes 2 in UTF-8.
		/// </summary>
		bool TryReadChar(out char character, out int byteCount);

		/// <summary>
		/// The type is nullable so that no byte is distinct from a byte of value 0.
		/// </summary>
		int? PeekByte { get; }

		void Reset();

		bool WaitForData();

		Encoding Encoding { get; }
	}
	#endregion

	#region ErrorEventHandler
	/// <summary>
	/// Handler type for error notifications raised by the terminal.
	/// </summary>
	[ComVisible(false)]
	public delegate void ErrorEventHandler(object sender, ErrorEventArgs e);
	#endregion

	#region ScreenBuffer
	/// <summary>
	/// Main and alternate screens are separate, so content written while Alternate is current
	/// leaves Main untouched. SwitchBuffer chooses whether the target is cleared.
	/// </summary>
	internal enum ScreenBuffer
	{
		Main = 0,
		Alternate = 1,
	}
	#endregion

	#region FileTransferBlockSize
	/// <summary>
	/// Non-zero values are the block size in bytes (1024 for one kilobyte). Default is 0, meaning
	/// no fixed size, and the protocol decides.
	/// </summary>
	[ComVisible(false)]
	public enum FileTransferBlockSize
	{
		// Summary:
		//     Specifies that file transfer should use block size that is chosen by terminal automatically, depending on protocol
		//     that is used.
		Default = 0,
		//
		// Summary:
		//     Specifies that file transfer should use 1 kB blocks.
		OneKilobyte = 1024,
	}
	#endregion

	#region FileTransferProgressState
	/// <summary>
	/// Values follow the order of a transfer: the file is in progress, a block is done, a file is
	/// done, then the whole transfer is done.
	/// </summary>
	[ComVisible(false)]
	public enum FileTransferProgressState
	{
		// Summary:
		//     Values indicates that transfer is in progress and status is not finished yet.
		FileTransferring = 0,
		//
		// Summary:
		//     Values indicates that block of data was transferred.
		DataBlockTransferred = 1,
		//
		// Summary:
		//     Values indicates that single file in transfer was transferred.
		FileTransferred = 2,
		//
		// Summary:
		//     Values indicates that data transfer was finished completely.
		TransferCompleted = 3,
	}
	#endregion

	#region FunctionKey
	/// <summary>
	/// Enumerates special keys.
	/// </summary>
	[ComVisible(false)]
	public enum FunctionKey
	{
		// Summary:
		//     Escape.
		Escape = 27,
		//
		// Summary:
		//     Backspace.
		Backspace = 8,
		//
		// Summary:
		//     Tab.
		Tab = 9,
		//
		// Summary:
		//     Enter.
		Enter = 13,
		//
		// Summary:
		//     F1.
		F1 = 112,
		//
		// Summary:
		//     F2.
		F2 = 113,
		//
		// Summary:
		//     F3.
		F3 = 114,
		//
		// Summary:
		//     F4.
		F4 = 115,
		//
		// Summary:
		//     F5.
		F5 = 116,
		//
		// Summary:
		//     F6.
		F6 = 117,
		//
		// Summary:
		//     F7.
		F7 = 118,
		//
		// Summary:
		//     F8.
		F8 = 119,
		//
		// Summary:
		//     F9.
		F9 = 120,
		//
		// Summary:
		//     F10.
		F10 = 121,
		//
		// Summary:
		//     F11.
		F11 = 122,
		//
		// Summary:
		//     F12.
		F12 = 123,
		//
		// Summary:
		//     F13.
		F13 = 124,
		//
		// Summary:
		//     F14.
		F14 = 125,
		//
		// Summary:
		//     F15.
		F15 = 126,
		//
		// Summary:
		//     F16.
		F16 = 127,
		//
		// Summary:
		//     F17.
		F17 = 128,
		//
		// Summary:
		//     F18.
		F18 = 129,
		//
		// Summary:
		//     F19.
		F19 = 130,
		//
		// Summary:
		//     F20.
		F20 = 131,
		//
		// Summary:
		//     Insert.
		Insert = 45,
		//
		// Summary:
		//     Delete.
		Delete = 46,
		//
		// Summary:
		//     Home.
		Home = 36,
		//
		// Summary:
		//     End.
		End = 35,
		//
		// Summary:
		//     Page up.
		PageUp = 33,
		//
		// Summary:
		//     Page down.
		PageDown = 34,
		//
		// Summary:
		//     Left arrow.
		LeftArrow = 37,
		//
		// Summary:
		//     Right arrow.
		RightArrow = 39,
		//
		// Summary:
		//     Up arrow.
		UpArrow = 38,
		//
		// Summary:
		//     Down arrow.
		DownArrow = 40
	}
	#endregion

	#region FunctionKeysMode
	/// <summary>
	/// Specifies mode of function keys.
	/// </summary>
	[ComVisible(false)]
	public enum FunctionKeysMode
	{
		/// <summary>
		/// Values are implicit, 0 to 13 in declaration order, so CommonExtended is the value of an
		/// unset field. Inserting a member shifts every later value.
		/// </summary>
		CommonExtended,
		Common,
		Linux,
		XtermR6,
		VT400,
		VT100Plus,
		Sco,
		CommonAlternative,
		VT52,
		LinuxAlternative,
		ScoAlternative,
		Wyse60,
		HpUx,
		Pick
	}
	#endregion

	#region ResizeFlags
	/// <summary>
	/// All must stay equal to Width | Height | History (1 | 2 | 4 = 7). A new flag must also be
	/// added to All.
	/// </summary>
	[Flags]
	internal enum ResizeFlags
	{
		None = 0,
		Width = 1,
		Height = 2,
		History = 4,
		All = 7,
	}
	#endregion

	#region IFileSendingHandler
#if REBEX_TERMINAL // needs the terminal emulation engine (see Rebex.csproj)
	/// <summary>
	/// Callback raised before a file is sent.
	/// </summary>
	internal interface IFileSendingHandler
	{
		void OnFileSending(FileSendingEventArgs e);
	}
#endif
	#endregion

	#region HomeEndKeysMode
	/// <summary>
	/// Specifies mode of Home and End keys.
	/// </summary>
	[ComVisible(false)]
	public enum HomeEndKeysMode
	{
		/// <summary>
		/// Rxvt selects the Home and End key codes used by rxvt-style terminals instead of the
		/// standard ones.
		/// </summary>
		Standard = 0,
		Rxvt = 1,
	}
	#endregion

	#region BlinkMode
	/// <summary>
	/// Slow and Rapid correspond to SGR 5 and SGR 6. A cell holds only one of them.
	/// </summary>
	internal enum BlinkMode
	{
		None = 0,
		Slow = 1,
		Rapid = 2,
	}
	#endregion

	#region IShellChannelFactory
	/// <summary>
	/// Provides a mechanism for factories to create shell channel objects.
	/// </summary>
	/// <remarks>
	/// Factory objects use the <see cref="M:Rebex.TerminalEmulation.IShellChannelFactory.CreateShellChannel(Rebex.TerminalEmulation.TerminalOptions,System.Int32,System.Int32)" />
	/// method to create a new shell channel.
	/// </remarks>
	[ComVisible(false)]
	public interface IShellChannelFactory
	{
		// Summary:
		//     When overridden in a derived class, creates new shell channel object.
		//
		// Parameters:
		//   options:
		//     Terminal options.
		//
		//   columns:
		//     Width of terminal.
		//
		//   rows:
		//     Height of terminal.
		//
		// Returns:
		//     Newly created shell channel allocated to given terminal.
		ShellChannel CreateShellChannel(TerminalOptions options, int columns, int rows);
	}
	#endregion

	#region ITerminal
#if REBEX_TERMINAL // needs the terminal emulation engine (see Rebex.csproj)
	/// <summary>
	/// Represents the interface that provides basic operations for a terminal emulator.
	/// </summary>
	[ComVisible(false)]
	public interface ITerminal : IDisposable
	{
		// Summary:
		//     Occurs when the remote side changes the size of the terminal window.
		event RemoteResizeEventHandler RemoteResize;
		//
		// Summary:
		//     Occurs when the remote side requests that the terminal perform the requested action.
		event ActionRequestEventHandler ActionRequested;
		//
		// Summary:
		//     Occurs when the terminal is disconnected.
		event EventHandler Disconnected;
		//
		// Summary:
		//     Occurs when the terminal receives additional data from the remote host.
		event DataReceivedEventHandler DataReceived;

		// Summary:
		//     Gets a value indicating whether this object has been disposed.
		bool IsDisposed { get; }
		//
		// Summary:
		//     Gets height and width of terminal screen cell.
		Size CellSize { get; }
		//
		// Summary:
		//     Gets managed terminal screen object.
		//
		TerminalScreen Screen { get; }
		//
		// Summary:
		//     Gets scripting interface for terminal communication.
		//
		Scripting Scripting { get; }
		//
		// Summary:
		//     Allows to access file transfers.
		//
		FileTransfers Transfers { get; }
		//
		// Summary:
		//     Gets or sets font used in terminal screen.
		//
		TerminalFont TerminalFont { get; set; }
		//
		// Summary:
		//     Gets or sets color palette used by terminal screen.
		//
		TerminalPalette Palette { get; set; }
		//
		// Summary:
		//     Gets or sets terminal options.
		//
		TerminalOptions Options { get; set; }
		//
		// Summary:
		//     Gets or sets a System.IO.TextWriter where terminal session is recorded.
		//
		TextWriter Recorder { get; set; }
		//
		// Summary:
		//     Gets number of lines in screen history bufer.
		//
		int HistoryLength { get; }

		// Summary:
		//     Sets dimensions of terminal window.
		//
		// Parameters:
		//   columns:
		//     The number of columns to display.
		//
		//   rows:
		//     The number of rows to display.
		void SetScreenSize(int columns, int rows);
		//
		// Summary:
		//     Binds terminal emulator with a shell channel created by the specified factory.
		//
		// Parameters:
		//   factory:
		//     Interface of shell channel factory.
		void Bind(IShellChannelFactory factory);
		//
		// Summary:
		//     Releases a underlying shell channel.
		void Unbind();
		//
		// Summary:
		//     Sends a value representing a key.
		[EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
		[Obsolete("SendToServer is deprecated, please use Scripting.Send instead.")]
		void SendToServer(ConsoleKeyInfo key);
		//
		// Summary:
		//     Sends a value representing a key, extended with modifiers.
		[EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
		[Obsolete("SendToServer is deprecated, please use Scripting.Send instead.")]
		void SendToServer(FunctionKey key, ConsoleModifiers modifiers);
		//
		// Summary:
		//     Sends a value representing a function key.
		[EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
		[Obsolete("SendToServer is deprecated, please use Scripting.Send instead.")]
		void SendToServer(FunctionKey key);
		//
		// Summary:
		//     Sends the specified string to the connected host.
		[EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
		[Obsolete("SendToServer is deprecated, please use Scripting.Send instead.")]
		void SendToServer(string text);
		//
		// Summary:
		//     Sends the specified data to the connected host.
		[EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
		[Obsolete("SendToServer is deprecated, please use Scripting.Send instead.")]
		void SendToServer(byte[] data, int offset, int count);
		//
		// Summary:
		//     Saves rendered image from terminal screen to specified file path.
		//
		// Parameters:
		//   path:
		//     The path to the file.
		//
		//   format:
		//     Format of saved file.
		//
		// Exceptions:
		//   T:System.ArgumentException:
		//     The format is not supported.
		[SecuritySafeCritical]
		void Save(string path, TerminalCaptureFormat format);

		// Summary:
		//     Saves rendered image from terminal screen to specified output stream.
		//
		// Parameters:
		//   output:
		//     Output target stream.
		//
		//   format:
		//     Format of saved file.
		//
		// Exceptions:
		//   T:System.ArgumentException:
		//     The format is not supported.
		[SecuritySafeCritical]
		void Save(Stream output, TerminalCaptureFormat format);
		//
		// Summary:
		//     Saves captured image from terminal screen, using specified options, to specified file path.
		//
		// Parameters:
		//   path:
		//     The path to the file.
		//
		//   format:
		//     Format of saved file.
		//
		//   options:
		//     Capture options.
		//
		// Exceptions:
		//   T:System.ArgumentException:
		//     The format is not supported.
		[SecuritySafeCritical]
		void Save(string path, TerminalCaptureFormat format, TerminalCaptureOptions options);

		// Summary:
		//     Saves captured image from terminal screen, using specified options, to specified output stream.
		//
		// Parameters:
		//   output:
		//     Output target stream.
		//
		//   format:
		//     Format of saved file.
		//
		//   options:
		//     Capture options.
		//
		// Exceptions:
		//   T:System.ArgumentException:
		//     The format is not supported.
		[SecuritySafeCritical]
		void Save(Stream output, TerminalCaptureFormat format, TerminalCaptureOptions options);
	}
#endif
	#endregion

	#region ITerminalDisplay
	/// <summary>
	/// Display surface driven by the control-sequence interpreter: cursor, current rendition,
	/// margins and buffer operations.
	/// </summary>
	internal interface ITerminalDisplay
	{
		ScreenBuffer CurrentBuffer { get; }

		int CursorColumn { get; set; }

		int CursorRow { get; set; }

		ConsoleUnderline Underline { get; set; }

		BlinkMode Blink { get; set; }

		CharacterIntensity Intensity { get; set; }

		bool Inverse { get; set; }

		bool Hidden { get; set; }

		/// <summary>
		/// Several TextDecorations can be held in one value because its members are distinct bits.
		/// </summary>
		TextDecorations Decorations { get; set; }

		int ScreenWidth { get; }

		int ScreenHeight { get; }

		int ScrollTop { get; }

		int ScrollBottom { get; }

		int LeftMargin { get; }

		int RightMargin { get; }

		int HistoryCount { get; }

		/// <summary>
		/// Limits scrolling to rows top through bottom. ScrollTop and ScrollBottom report the
		/// region in force.
		/// </summary>
		void SetScrollRegion(int top, int bottom);

		void SetMargins(int left, int right);

		void Write(char character);

		void ClearArea(int left, int top, int width, int height);

		void CopyArea(int sourceLeft, int sourceTop, int targetLeft, int targetTop, int width, int height);

		void EraseDisplay(EraseMode mode);

		/// <summary>
		/// clear chooses whether the target buffer is emptied when it becomes current.
		/// </summary>
		void SwitchBuffer(ScreenBuffer buffer, bool clear);

		void RequestAction(ActionRequestEventArgs e);

		/// <summary>
		/// Sends the reply to a terminal query, selected by TerminalReport.
		/// </summary>
		void SendReport(TerminalReport report);
	}
	#endregion

	#region TerminalFeature
	internal enum TerminalFeature
	{
		None = 0,
	}
	#endregion

	#region FileTransferMessages
	/// <summary>
	/// Message texts shared by file transfer status and errors. Being const, they are copied into
	/// each place that uses them.
	/// </summary>
	internal static class FileTransferMessages
	{
		public const string AlreadyFinished = "File transfer is already finished.";
		public const string Cancelled = "The file transfer was cancelled.";
		public const string SenderClosed = "Remote sender closed the connection.";
		public const string ReceiverClosed = "Remote receiver closed the connection.";
	}
	#endregion

	#region TerminalReport
	/// <summary>
	/// Internal identifiers, not the request parameters. For example, a cursor position report is
	/// requested with parameter 6 but is value 2 here.
	/// </summary>
	internal enum TerminalReport
	{
		Status = 1,
		CursorPosition = 2,
		DeviceAttributes = 3,
		SecondaryDeviceAttributes = 4,
	}
	#endregion

	#region CharacterWidth
	/// <summary>
	/// Wide marks a character that occupies two columns.
	/// </summary>
	internal enum CharacterWidth
	{
		Narrow = 0,
		Wide = 1,
	}
	#endregion

	#region IKeyTranslator
	/// <summary>
	/// Output depends on Options, so the same key can translate differently after Options change.
	/// </summary>
	internal interface IKeyTranslator
	{
		TerminalOptions Options { get; set; }

		string Translate(ConsoleKeyInfo key);

		string Translate(string text);
	}
	#endregion

	#region IChannelWriter
	/// <summary>
	/// Byte and text writer to the shell channel. Flush pushes out anything still held.
	/// </summary>
	internal interface IChannelWriter
	{
		bool IsConnected { get; }

		bool IsDisposed { get; }

		void Write(string text);

		void Write(byte[] buffer, int offset, int count);

		void WriteByte(int value);

		void Flush();
	}
	#endregion

	#region NewLineSequence
	/// <summary>
	/// Specifies a new line sequence.
	/// </summary>
	[ComVisible(false)]
	public enum NewLineSequence
	{
		/// <summary>
		/// CR sends byte 13. CRLF sends bytes 13 then 10.
		/// </summary>
		CR = 0,
		CRLF = 1,
	}
	#endregion

	#region KeyTranslationFlags
	[Flags]
	internal enum KeyTranslationFlags
	{
		None = 0,
		ApplicationMode = 1,
	}
	#endregion

	#region ScrollDirection
	internal enum ScrollDirection
	{
		Up = 0,
		Down = 1,
	}
	#endregion

	#region ITransferStatus
	internal interface ITransferStatus
	{
		bool IsFinished { get; }
	}
	#endregion

	#region PollResult
	/// <summary>
	/// Specifies a result of polling the channel.
	/// </summary>
	[ComVisible(false)]
	public enum PollResult
	{
		/// <summary>
		/// Closed is distinct from NoData so that callers stop waiting instead of polling again.
		/// </summary>
		NoData = 0,
		DataAvailable = 1,
		Closed = 2,
	}
	#endregion

	#region IPromptDetector
	/// <summary>
	/// Characters are fed one at a time through Process. IsPromptDetected and Prompt reflect the
	/// input seen so far.
	/// </summary>
	internal interface IPromptDetector
	{
		TerminalOptions Options { get; set; }

		bool IsPromptDetected { get; }

		string Prompt { get; }

		void Process(char character);
	}
	#endregion

	#region ITerminalScreenBuffer
	/// <summary>
	/// SyncRoot is the lock shared by readers and writers of the buffer. BeginUpdate and EndUpdate
	/// are used in pairs around batched changes.
	/// </summary>
	internal interface ITerminalScreenBuffer : ITerminalDisplay
	{
		int VisibleWidth { get; }

		int VisibleHeight { get; }

		object SyncRoot { get; }

		IScreenHost Host { get; set; }

		event EventHandler Changed;

		event EventHandler Resized;

		TerminalCell[] CurrentLine { get; }

		TerminalCell[] GetRow(int row);

		void Write(string text);

		void GetText(int row, int start, int count, StringBuilder output);

		void Reset();

		void Clear();

		void SaveCursor();

		void RestoreCursor();

		void BeginUpdate();

		void EndUpdate();
	}
	#endregion

	#region IScreenHost
	/// <summary>
	/// AdjustSize takes the size by ref, so the host may change the requested columns and rows.
	/// Callers must use the values after the call.
	/// </summary>
	internal interface IScreenHost
	{
		void Invalidate();

		void RingBell();

		void OnActionRequested(ActionRequestEventArgs e);

		void OnDisconnected();

		void AdjustSize(ref int columns, ref int rows);
	}
	#endregion

	#region RemoteResizeEventHandler
	/// <summary>
	/// Handler type for ITerminal.RemoteResize.
	/// </summary>
	[ComVisible(false)]
	public delegate void RemoteResizeEventHandler(object sender, RemoteResizeEventArgs e);
	#endregion

	#region RequestedAction
	/// <summary>
	/// Specifies action types that can be requested by remote side.
	/// </summary>
	[ComVisible(false)]
	public enum RequestedAction
	{
		/// <summary>
		/// Values are implicit in declaration order, so DisconnectRequest is 0.
		/// </summary>
		DisconnectRequest,
		RingBell,
		ResizeScreen,
		ExecuteCommand,
		IconName,
		WindowTitle
	}
	#endregion

	#region SelectionState
	internal enum SelectionState
	{
		None = 0,
		Selecting = 1,
	}
	#endregion

	#region CellStyle
	/// <summary>
	/// Bits match BlinkingText member for member (1, 2, 4, 8, 16, 32). LightColor 1 and Bold 8 also
	/// match SelectGraphicRendition1. Keep them aligned so these values can be converted by
	/// casting.
	/// </summary>
	[Flags]
	internal enum CellStyle
	{
		LightColor = 1,
		Italic = 2,
		Underline = 4,
		Bold = 8,
		Inverse = 16,
		LightBackground = 32,
	}
	#endregion

	#region ILocalEchoSource
	/// <summary>
	/// When LocalEcho is set, typed characters are shown locally instead of waiting for the remote
	/// echo.
	/// </summary>
	internal interface ILocalEchoSource
	{
		bool LocalEcho { get; set; }
	}
	#endregion

	#region SchemeColor
	/// <summary>
	/// Specifies type of color used by terminal screen component.
	/// </summary>
	[ComVisible(false)]
	public enum SchemeColorName
	{
		// Summary:
		//     Background color of terminal screen component.
		Background,
		//
		// Summary:
		//     Foreground color of terminal screen component.
		Foreground,
		//
		// Summary:
		//     Color of bold character spotted in terminal screen.
		Bold,
		//
		// Summary:
		//     Color of faint character spotted in terminal screen.
		Faint,
		//
		// Summary:
		//     Color of italic character spotted in terminal screen.
		Italic,
		//
		// Summary:
		//     Color of single underlined character spotted in terminal screen.
		SingleUnderline,
		//
		// Summary:
		//     Color of double underlined character spotted in terminal screen.
		DoubleUnderline,
	}
	#endregion

	#region SelectGraphicRendition
	/// <summary>
	/// Enumerates color graphical renditions that can be set with SGR command.
	/// </summary>
	[ComVisible(false), Flags]
	public enum SelectGraphicRendition1
	{
		// Summary:
		//     Light color setting.
		LightColor = 1,
		//
		// Summary:
		//     Bold setting.
		Bold = 8,
	}
	#endregion

	#region ShellChannelOptions
	/// <summary>
	/// Specifies shell channel options.
	/// </summary>
	[ComVisible(false), Flags]
	public enum ShellChannelOptions
	{
		/// <summary>
		/// Flags combine; Shell | Terminal = 3.
		/// </summary>
		Shell = 1,
		Terminal = 2,
		RemoteExecute = 4,
		AwaitingPrompt = 8,
	}
	#endregion

	#region ShellChannelState
	/// <summary>
	/// Specifies a state of the associated terminal emulator.
	/// </summary>
	[ComVisible(false)]
	public enum ShellChannelState
	{
		// Summary:
		//     There is no shell channel associated.
		NotConnected = 0,
		//
		// Summary:
		//     Shell channel is connected.
		Connected = 1
	}
	#endregion

	#region ShellMode
	/// <summary>
	/// Specifies interaction model available at Shell and SshShell channels.
	/// </summary>
	[ComVisible(false)]
	public enum ShellMode
	{
		// Summary:
		//     Generic prompt-based interaction.
		Prompt = 0,
		//
		// Summary:
		//     Specifies that client is running a well-known shell on remote server.
		WellKnownShell = 1
	}
	#endregion

	#region TerminaProcessingMode
	/// <summary>
	/// Values match DataProcessingMode (None = 0, Automatic = 1), so a cast between the two keeps
	/// the meaning.
	/// </summary>
	[ComVisible(false)]
	public enum TerminaProcessingMode
	{
		None = 0,
		Automatic = 1,
	}
	#endregion

	#region TerminalCaptureFormat
	/// <summary>
	///  Specifies format of captured terminal image file.
	/// </summary>
	[ComVisible(false)]
	public enum TerminalCaptureFormat
	{
		//
		// Summary:
		//     Represents text file format.
		Text = 0,
		//
		// Summary:
		//     Represents ANSI file format.
		Ansi = 1,
		//
		// Summary:
		//     Represents HTML file format.
		Html = 2,
		//
		// Summary:
		//     Represents the Windows bitmap (BMP) image format.
		Bmp = 20,
		//
		// Summary:
		//     JPEG compressed image format.
		Jpeg = 21,
		//
		// Summary:
		//     Represents the Portable Network Graphics (PNG) file format.
		Png = 22,
		//
		// Summary:
		//     Represents the graphics interchange format.
		Gif = 23,
		//
		// Summary:
		//     Represents the tag image file format.
		Tiff = 24,
	}
	#endregion

	#region TerminalCaptureOptions
	/// <summary>
	/// Specifies options of capturing terminal screen.
	/// </summary>
	[ComVisible(false), Flags]
	public enum TerminalCaptureOptions
	{
		/// <summary>
		/// Flags combine; SaveTerminalResolution | SaveHistory = 6.
		/// </summary>
		None = 0,
		DoNotHideCursor = 1,
		SaveTerminalResolution = 2,
		SaveHistory = 4,
	}
	#endregion

	#region TerminalColor
	/// <summary>
	/// Provides indexes of standard terminal colors.
	/// </summary>
	[ComVisible(false)]
	public static class TerminalColor
	{
		/// <summary>
		/// Indices 0 to 7 follow the ANSI SGR color order (foreground 30 to 37, background 40 to
		/// 47). Indices 8 to 15 are the light variants at base + 8; Red 1 becomes LightRed 9.
		/// </summary>
		public const int Black = 0;
		public const int Red = 1;
		public const int Green = 2;
		public const int Yellow = 3;
		public const int Blue = 4;
		public const int Magenta = 5;
		public const int Cyan = 6;
		public const int LightGray = 7;
		public const int DarkGray = 8;
		public const int LightRed = 9;
		public const int LightGreen = 10;
		public const int LightYellow = 11;
		public const int LightBlue = 12;
		public const int LightMagenta = 13;
		public const int LightCyan = 14;
		public const int White = 15;
	}
	#endregion

	#region TerminalExceptionStatus
	/// <summary>
	/// Specifies the error condition with <see cref="T:Rebex.TerminalEmulation.TerminalException" />.
	/// </summary>
	[ComVisible(false)]
	public enum TerminalExceptionStatus
	{
		// Summary:
		//     The error can't be classified with any of the known terminal exceptions.
		UnclassifiableError = 0,
		//
		// Summary:
		//     Failed to execute an operation.
		OperationFailure = 1,
		//
		// Summary:
		//     Failed to receive some input.
		ReceivingError = 2,
		//
		// Summary:
		//     Error occurred while performing some input/output operation.
		ProcessingError = 3,
		//
		// Summary:
		//     Input operation timeout.
		Timeout = 4,
	}
	#endregion

	#region TerminalFontStyles
	/// <summary>
	/// Specifies the style of font in terminal screen.
	/// </summary>
	[ComVisible(false), Flags]
	public enum TerminalFontStyles
	{
		// Summary:
		//     Regular style.
		Regular = 0,
		//
		// Summary:
		//     Bold style.
		Bold = 1,
		//
		// Summary:
		//     Italic style.
		Italic = 2,
	}
	#endregion

	#region TerminalState
	/// <summary>
	/// Represents a state of terminal.
	/// </summary>
	[ComVisible(false)]
	public enum TerminalState
	{
		// Summary:
		//     Some data was received from server channel.
		DataReceived = 0,
		//
		// Summary:
		//     There is no data to be processed.
		NoDataAvailable = 1,
		//
		// Summary:
		//     Underlying shell channel get disconnected.
		Disconnected = 2
	}
	#endregion

	#region TerminalType
	/// <summary>
	/// Specifies type of terminal. Terminal type defines terminal's instruction set and behavior.
	/// </summary>
	/// <seealso cref="P:Rebex.TerminalEmulation.TerminalOptions.TerminalType">TerminalOptions.TerminalType</seealso>
	[ComVisible(false)]
	public enum TerminalType
	{
		// Summary:
		//     Specifies standard ANSI terminal.
		Ansi,
		// Summary:
		//     Specifies Wyse60 terminal. Use this option if remote application cannot be used with ANSI terminal.
		Wyse60,
		// Summary:
		//     Specifies Pick terminal. Use this option if remote application cannot be used with Wyse60 or ANSI terminal.
		Pick,
		// Summary:
		//     Specifies TerminalType.VT52 terminal. Use this option if remote application cannot be used with ANSI, Wyse60 or
		//     Pick terminal.
		VT52
	}
	#endregion

	#region TextSelectionMode
	/// <summary>
	/// Specifies terminal selection mode.
	/// </summary>
	[ComVisible(false)]
	public enum TextSelectionMode
	{
		// Summary:
		//     Specifies standard selection mode, where all characters between start and end of selection are selected, including
		//     whitespace characters and newline characters when the selection spans multiple lines.
		Standard,
		//
		// Summary:
		//     Specifies rectangular selection mode. Characters between start and end of selection are selected, including whitespace
		//     characters. Newline characters are not inserted.
		Block
	}
	#endregion

	#region CursorStyle
	/// <summary>
	/// Shape used to draw the cursor.
	/// </summary>
	internal enum CursorStyle
	{
		Block = 0,
		Underline = 1,
		Bar = 2,
	}
	#endregion

	#region CharacterSetKind
	/// <summary>
	/// DecGraphics is the DEC Special Graphics line-drawing set. UnitedKingdom differs from Ascii
	/// in showing '£' in place of '#'.
	/// </summary>
	internal enum CharacterSetKind
	{
		Ascii = 0,
		DecGraphics = 1,
		UnitedKingdom = 2,
	}
	#endregion

	#region ITerminalCore
#if REBEX_TERMINAL // needs the terminal emulation engine (see Rebex.csproj)
	/// <summary>
	/// Adds error and disconnect notification and logging to ITerminal. One Log overload records a
	/// byte range (offset, count); the other takes a format string with arguments.
	/// </summary>
	internal interface ITerminalCore : ITerminal, IDisposable
	{
		void OnError(Exception error);

		void OnDisconnect();

		ILogWriterProvider LogWriterProvider { get; }

		void Log(LogLevel level, string area, string message, byte[] data, int offset, int count);

		void Log(LogLevel level, string area, string format, params object[] args);
	}
#endif
	#endregion

	#region ICharacterMeasurer
	/// <summary>
	/// Returns a fractional size, while ITerminal.CellSize is a whole-pixel Size.
	/// </summary>
	internal interface ICharacterMeasurer
	{
		SizeF MeasureCharacter();
	}
	#endregion

	#region LineAttribute
	/// <summary>
	/// A double-width line shows half as many columns; an 80-column screen holds 40 characters on
	/// such a line.
	/// </summary>
	internal enum LineAttribute
	{
		Single = 0,
		DoubleWidth = 1,
		DoubleHeight = 2,
	}
	#endregion

	#region IReceiveBuffer
	internal interface IReceiveBuffer
	{
		bool HasData { get; }

		int Receive(int timeout);

		void Clear();
	}
	#endregion

	#region ControlCommand
	/// <summary>
	/// Internal identifiers 1 to 19, not the final bytes of the sequences. For example, cursor up
	/// is CSI A but value 1 here.
	/// </summary>
	internal enum ControlCommand
	{
		CursorUp = 1,
		CursorDown = 2,
		CursorForward = 3,
		CursorBack = 4,
		NextLine = 5,
		PreviousLine = 6,
		HorizontalAbsolute = 7,
		CursorPosition = 8,
		EraseInDisplay = 9,
		EraseInLine = 10,
		ScrollUp = 11,
		ScrollDown = 12,
		InsertLine = 13,
		DeleteLine = 14,
		InsertCharacter = 15,
		DeleteCharacter = 16,
		EraseCharacter = 17,
		SetMode = 18,
		ResetMode = 19,
	}
	#endregion

	#region TextDecorations
	/// <summary>
	/// Distinct bits, so decorations combine; Italic | Framed = 5.
	/// </summary>
	internal enum TextDecorations
	{
		Italic = 1,
		CrossedOut = 2,
		Framed = 4,
		Encircled = 8,
	}
	#endregion

	#region IFileReceivingHandler
#if REBEX_TERMINAL // needs the terminal emulation engine (see Rebex.csproj)
	/// <summary>
	/// Callback raised before a file is received.
	/// </summary>
	internal interface IFileReceivingHandler
	{
		void OnFileReceiving(FileReceivingEventArgs e);
	}
#endif
	#endregion
}
