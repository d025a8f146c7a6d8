using System.ComponentModel;
using System.Text;
using System.Collections.Generic;
using System.Drawing;
using System;
using System.Collections;
using Rebex.TerminalEmulation;

namespace Rebex.TerminalEmulation
{
	/// <summary>
	/// Represents the virtual terminal emulator options.
	/// </summary>
	[TypeConverter(typeof(ExpandableObjectConverter)), Serializable]
	[System.Runtime.InteropServices.ComVisible(false)]
  public sealed class TerminalOptions : ICloneable
    {
        object ICloneable.Clone()
        {
            return Clone();
        }

        /// <summary>
        /// Creates a clone of this instance.
        /// </summary>
        public TerminalOptions Clone()
        {
            // MemberwiseClone copies references, so the encoding, scheme colors and key map are
            // cloned below to keep the copy's later changes off this instance; the clone starts
            // unshared even when this instance is shared.
            TerminalOptions clone = (TerminalOptions)this.MemberwiseClone();
            clone.shared = false;
            // Encoding.Clone yields a writable copy; the cached eight-bit flag and char-to-byte
            // table are still copied by reference, which holds only while they describe the same
            // encoding.
            clone._encoding = (Encoding)this._encoding.Clone();
            clone._schemeColors = this._schemeColors == null ? null : (int[])this._schemeColors.Clone();
            clone._keyMapping = this._keyMapping == null ? null : (Hashtable)this._keyMapping.Clone();
            return clone;
        }


        /// <summary>
        /// Hands out this very instance the first time and marks it shared; every later call
        /// returns a fresh unshared clone, so at most one holder besides the owner ever works on
        /// the same object.
        /// </summary>
        internal TerminalOptions InternalClone()
        {
            // A shared instance is never handed out again, which keeps two consumers from mutating
            // one object.
            if (shared)
                return Clone();
            else
            {
                shared = true;
                return this;
            }
        }

        #region defaults

        private const string terminalNameDefault = "xterm";

        private const TerminalType terminalTypeDefault = TerminalType.Ansi;
        private const AutoWrapMode autoWrapModeDefault = AutoWrapMode.On;
        private const AutoWrapMode backspaceWrapModeDefault = AutoWrapMode.On;
        private const NewLineSequence newLineSequenceDefault = NewLineSequence.CR;
        private const BackspaceSequence backspaceSequenceDefault = BackspaceSequence.Backspace;

        private const CursorKeyMode cursorKeyModeDefault = CursorKeyMode.Normal;
        private const bool ignoreCursorKeyModeChangeDefault = false;
        private const HomeEndKeysMode homeEndKeysModeDefault = HomeEndKeysMode.Standard;
        private const FunctionKeysMode functionKeysModeDefault = FunctionKeysMode.CommonExtended;
        private const bool telnetEscapesCarriageReturnDefault = false;
        private const bool implicitCarriageReturnInLinefeedDefault = false;
        private const bool forceNondestructiveBackspaceDefault = false;
        private const bool ignoreSubstituteCharacterDefault = false;
        private const bool persistColorsOnSgrDefault = false;

        // display behavior
        private const BlinkingText blinkingTextDefault = BlinkingText.LightBackColor;
        private const SelectGraphicRendition1 selectGraphicRendition1Default = SelectGraphicRendition1.LightColor | SelectGraphicRendition1.Bold;
        private const bool useVT100LineDrawingCharactersDefault = false;
		private const ColorScheme colorSchemeDefault = ColorScheme.Color;

        private const BreakSequence breakSequenceDefault = BreakSequence.Default;
        #endregion

        private string _terminalName = terminalNameDefault;
        private string _remoteCommand;
        private int? _rows;
        private int? _colums;

        // other
        private bool _localEcho;
        private NewLineSequence _newLineSequence;
        private BackspaceSequence _backspaceSequence;

        // cursor keys and function keys
        private CursorKeyMode _cursorKeyMode;
        private bool _ignoreCursorKeyModeChange;
        private HomeEndKeysMode _homeEndKeysMode;
        private FunctionKeysMode _functionKeysMode;

        // telnet
        private bool _telnetEscapesCarriageReturn;

        // emulated terminal
        private TerminalType _terminalType;

        private bool _implicitCarriageReturnInLinefeed;

        private bool _forceNondestructiveBackspace;

        private bool _ignoreSubstituteCharacter;

        private bool _persistColorsOnSgr;

        // display behavior
        private BlinkingText _blinkingText = blinkingTextDefault;
        private SelectGraphicRendition1 _selectGraphicRendition1 = selectGraphicRendition1Default;
		private ColorScheme _colorScheme;

        TerminalModes _mode;
		
		private BreakSequence _breakSequence;


		/// <summary>
		/// Not serialized, so a deserialized instance is unshared and can be handed out once by
		/// InternalClone.
		/// </summary>
		[NonSerialized]
		private bool shared;

		private Encoding _encoding;
		/// <summary>
		/// Null means not yet computed; EncodingIsEightBit fills it lazily and the Encoding setter
		/// resets it.
		/// </summary>
		private bool? _encodingIsEightBit;
		/// <summary>
		/// Lazily built map from a char to the byte that produces it in the current encoding; null
		/// until SendChar needs it and reset whenever Encoding changes.
		/// </summary>
		private Dictionary<char, int> _charToByte;

		/// <summary>
		/// Null until first read or write of a scheme color, then filled from DefaultSchemeColors,
		/// so the defaults apply without being stored up front.
		/// </summary>
		private int[] _schemeColors;
		/// <summary>
		/// Bumped on every change to the color scheme or a scheme color, so a consumer can compare
		/// versions to tell whether cached colors are stale.
		/// </summary>
		private int _schemeVersion;

		private Hashtable _keyMapping;


        /// <summary>
        /// Initializes a new instance of the <see cref="TerminalOptions" /> class.
        /// </summary>
        public TerminalOptions()
        {
			// Setting through the properties rather than the fields keeps the TerminalModes flags in
			// step with the auto wrap and cursor key modes.
			Encoding = EncodingTools.GetEncoding("iso-8859-1");
            AutoWrapMode = AutoWrapMode.On;
            this.CursorKeyMode = CursorKeyMode.Normal;
        }

		/// <summary>
		/// Indexed by SchemeColorName; its length sets the valid range checked by SetColorIndex and
		/// GetColorIndex. The entries hold ConsoleColor values used as palette indexes.
		/// </summary>
		private static readonly int[] DefaultSchemeColors = new[] {
			(int)ConsoleColor.Black, // Background
			(int)ConsoleColor.Gray, // Foreground
			(int)ConsoleColor.Yellow, // ForegroundBold
			(int)ConsoleColor.DarkGray,
			(int)ConsoleColor.Cyan, // ForegroundBlinking
			(int)ConsoleColor.Blue, // ForegroundUnderline
			(int)ConsoleColor.Blue, // ForegroundDoubleUnderline
		};

        /// <summary>
        /// Gets or sets the terminal name.
        /// </summary>
        [DefaultValue(terminalNameDefault), Description("Gets or sets the terminal name.")]
        public string TerminalName
        {
            get { return _terminalName; }
            set {
                if (value == null)
                    throw new ArgumentNullException("value");
                _terminalName = value;
            }
        }

        /// <summary>
        /// Gets or sets the remote command to execute.
        /// (Only applies to Ssh.StartScripting(TerminalOptions) and Ssh.StartVirtualTerminal(TerminalOptions) methods.
        /// </summary>
        [DefaultValue(null), Description("Gets or sets the remote command to execute. (Only applies to Ssh.StartScripting(TerminalOptions) and Ssh.StartVirtualTerminal(TerminalOptions) methods.")]
        public string RemoteCommand
        {
            get { return _remoteCommand; }
            set { _remoteCommand = value; }
        }

        /// <summary>
        /// Gets or sets the number of character rows.
        /// (Only applies to Ssh.StartScripting(TerminalOptions) and Ssh.StartVirtualTerminal(TerminalOptions) methods.
        /// </summary>
        [DefaultValue(null), Description("Gets or sets the number of character rows. (Only applies to Ssh.StartScripting(TerminalOptions) and Ssh.StartVirtualTerminal(TerminalOptions) methods.")]
        public int? Rows
        {
            get { return _rows; }
            // A null row count is checked as 50 and the column count as 80, so only the row value
            // given here is validated.
            set
            {
#if REBEX_TERMINAL // the sizes only matter to virtual terminals
                VirtualTerminal.CheckForValidTerminalDimensions(80, value ?? 50);
#endif
                _rows = value;
            }
        }

        /// <summary>
        /// Gets or sets the number of character columns.
        /// (Only applies to Ssh.StartScripting(TerminalOptions) and Ssh.StartVirtualTerminal(TerminalOptions) methods.
        /// </summary>
        [DefaultValue(null), Description("Gets or sets the number of character columns. (Only applies to Ssh.StartScripting(TerminalOptions) and Ssh.StartVirtualTerminal(TerminalOptions) methods.")]
        public int? Columns
        {
            get { return _colums; }
            // A null column count is checked as 80 and the row count as 50, so only the column
            // value given here is validated.
            set
            {
#if REBEX_TERMINAL // the sizes only matter to virtual terminals
                VirtualTerminal.CheckForValidTerminalDimensions(value ?? 80, 50);
#endif
                _colums = value;
            }
        }

        /// <summary>
        /// Gets or sets the terminal type.
        /// </summary>
        [DefaultValue(terminalTypeDefault), Description("Gets or sets the terminal type.")]
        public TerminalType TerminalType
        {
            get { return _terminalType; }
            set { _terminalType = value; }
        }

		/// <summary>
		/// Gets or sets the encoding that is used to convert the incoming data to string.
		/// The default encoding is ISO8859 (latin1).
		/// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Encoding Encoding
        {
            get { return _encoding; }
            set {
            	if (value == null) throw new ArgumentNullException("value");
            	// Assigning the same instance returns early and keeps the cached eight-bit flag
            	// and char-to-byte table.
            	if (_encoding == value) return;
            	_encoding = value;
            	// Both caches depend on the encoding, so they are cleared here and rebuilt on next
            	// use.
            	_encodingIsEightBit = null;
				_charToByte = null;
			}
        }

        /// <summary>
        /// Gets or sets the auto wrap mode value - defines the behavior
        /// of a character received when the cursor is at the last column.
        /// </summary>
        [DefaultValue(autoWrapModeDefault), Description("Gets or sets the auto wrap mode value - defines the behavior of a character received when the cursor is at the last column.")]
        public AutoWrapMode AutoWrapMode
        {
            get { return _autoWrapMode; }
            // Keeps the mode flags in step: AutoWrap is set for On and Dos, DosWrap only for Dos. IsAutoWrap
            // and IsDosWrap read these flags, not the stored value.
            set { _autoWrapMode = value; SetModeFlag(TerminalModes.AutoWrap, value != AutoWrapMode.Off); SetModeFlag(TerminalModes.DosWrap, value == AutoWrapMode.Dos); }
        }
        /// <summary>
        /// The field initializer sets the value but not the mode flags; the constructor assigns
        /// AutoWrapMode through the setter to set them.
        /// </summary>
        AutoWrapMode _autoWrapMode = autoWrapModeDefault;

        /// <summary>
        /// Gets or sets the backspace wrap mode value - defines the behavior
        /// of backspace when the cursor is at the first column.
        /// </summary>
        [DefaultValue(backspaceWrapModeDefault), Description("Gets or sets the backspace wrap mode value - defines the behavior of backspace when the cursor is at the first column.")]
        public AutoWrapMode BackspaceWrapMode
        {
            get { return _backspaceWrapMode; }
            set { _backspaceWrapMode = value; }
        }
        AutoWrapMode _backspaceWrapMode = backspaceWrapModeDefault;

		/// <summary>
        /// Gets or sets which break sequence to use - defines the behavior
        /// of the SendBreak method.
        /// </summary>
        [DefaultValue(breakSequenceDefault), Description("Gets or sets which break sequence to use - defines the behavior of the SendBreak method.")]
        public BreakSequence BreakSequence
        {
            get { return _breakSequence; }
            set { _breakSequence = value; }
        }

		/// <summary>
		/// Color scheme.
		/// </summary>
		[DefaultValue(colorSchemeDefault), Description("Color scheme.")]
		public ColorScheme ColorScheme
		{
			get { return _colorScheme; }
			set
			{
				// Assigning the same scheme leaves the version unchanged, so caches keyed on
				// SchemeVersion stay valid.
				if (_colorScheme == value) return;
				_colorScheme = value;
				_schemeVersion++;
			}
		}

		public void SetColorIndex(SchemeColorName color, int paletteIndex)
		{
			// Ensures the array exists before the index check, so the range check is always
			// against the default length.
			if (_schemeColors == null) _schemeColors = (int[])DefaultSchemeColors.Clone();
			int idx = (int)color;
			if (idx < 0 || idx >= _schemeColors.Length) throw Tools.CreateOutOfRangeException("color", color, "Argument is out of range of valid values.");
            // Palette indexes run from 0 to 255.
            if (paletteIndex < 0 || paletteIndex >= 256) throw Tools.CreateOutOfRangeException("paletteIndex", paletteIndex, "Argument is out of range of valid values.");
			_schemeColors[idx] = paletteIndex;
			_schemeVersion++;
		}

		public int GetColorIndex(SchemeColorName color)
		{
			// Even a read allocates the array, so a plain read makes this instance own a scheme
			// color array.
			if (_schemeColors == null) _schemeColors = (int[])DefaultSchemeColors.Clone();
			int idx = (int)color;
			if (idx < 0 || idx >= _schemeColors.Length) throw Tools.CreateOutOfRangeException("color", color, "Argument is out of range of valid values.");
			return _schemeColors[idx];
		}

		internal int SchemeVersion
		{
			get { return _schemeVersion; }
		}

		/// <summary>
		/// Blink adds the styles chosen in BlinkingText on top of the italic, underline and bold
		/// attributes; flags already set are just OR-ed again.
		/// </summary>
		internal System.Drawing.FontStyle GetRealFontStyle(bool italic, ConsoleUnderline underline, bool bold, bool blink)
		{
			var fontStyle = System.Drawing.FontStyle.Regular;
			if (italic) fontStyle |= System.Drawing.FontStyle.Italic;
			if (underline != ConsoleUnderline.None) fontStyle |= System.Drawing.FontStyle.Underline;
			if (bold) fontStyle |= System.Drawing.FontStyle.Bold;
			if (blink)
			{
				if ((this.BlinkingText & BlinkingText.Italic) == BlinkingText.Italic) fontStyle |= System.Drawing.FontStyle.Italic;
				if ((this.BlinkingText & BlinkingText.Bold) == BlinkingText.Bold) fontStyle |= System.Drawing.FontStyle.Bold;
				if ((this.BlinkingText & BlinkingText.Underline) == BlinkingText.Underline) fontStyle |= System.Drawing.FontStyle.Underline;
			}
			return fontStyle;
		}

		/// <summary>
		/// Replaces both incoming indexes with scheme colors. The reverse decision is taken from
		/// the incoming colors before they are replaced.
		/// </summary>
		internal void GetRealColors(TerminalPalette accentPalette, bool italic, ConsoleUnderline underline, bool bold, bool blink, ref int foregroundIndex, ref int backgroundIndex, out System.Drawing.FontStyle fontStyle)
		{
			if (_schemeColors == null) _schemeColors = (int[])DefaultSchemeColors.Clone();

            fontStyle = GetRealFontStyle(italic, underline, bold, blink);

            Color foreground = accentPalette.GetColor(foregroundIndex), background = accentPalette.GetColor(backgroundIndex);
            // Weighted brightness with weights 100, 120 and 90. Example: white gives 255*310 =
            // 79050, black gives 0, so white text on black keeps its order and black text on white
            // is swapped.
            var vf = foreground.R * 100 + foreground.G * 120 + foreground.B * 90;
            var vb = background.R * 100 + background.G * 120 + background.B * 90;
            // When the incoming foreground is darker than its background, the scheme colors are
            // swapped at the end so inverse video still shows.
            bool reverse = vf < vb;

            if (_colorScheme == ColorScheme.Custom)
            {
                backgroundIndex = _schemeColors[(int) SchemeColorName.Background];
                foregroundIndex = _schemeColors[(int) SchemeColorName.Foreground];

                // Italic takes the ForegroundBlinking slot. Later lines override earlier ones, so
                // underline beats italic and bold beats both.
                if (italic) foregroundIndex = _schemeColors[(int) SchemeColorName.Italic];
                if (underline == ConsoleUnderline.Single) foregroundIndex = _schemeColors[(int) SchemeColorName.SingleUnderline];
                else if (underline == ConsoleUnderline.Double) foregroundIndex = _schemeColors[(int) SchemeColorName.DoubleUnderline];

                if (bold) foregroundIndex = _schemeColors[(int) SchemeColorName.Bold];
            }
            else
            {
                // Outside the custom scheme, any italic, underline or bold text is White on Black
                // and plain text is Gray on Black.
                backgroundIndex = (int) ConsoleColor.Black;
                if (italic || underline != ConsoleUnderline.None || bold)
                    foregroundIndex = (int)ConsoleColor.White;
                else
                    foregroundIndex = (int)ConsoleColor.Gray;
            }

            if (reverse)
            {
                var tmp = foregroundIndex;
                foregroundIndex = backgroundIndex;
                backgroundIndex = tmp;
            }
		}

		internal void UnregisterAllFunctionKeys()
		{
			if (_keyMapping != null) _keyMapping.Clear();
		}

		internal void RegisterFunctionKey(ConsoleKey key, ConsoleModifiers modifiers, string value)
		{
			if (_keyMapping == null) _keyMapping = new Hashtable();
			// A null value removes the mapping, so GetMappedFunctionKey returns null for that key
			// again.
			if (value == null) _keyMapping.Remove(GetKeyMapHashCode(key, modifiers));
			else _keyMapping[GetKeyMapHashCode(key, modifiers)] = value;
		}

		internal string GetMappedFunctionKey(ConsoleKey key, ConsoleModifiers modifiers)
		{
			if (_keyMapping == null) return null;
			return _keyMapping[GetKeyMapHashCode(key, modifiers)] as string;
		}

		private int GetKeyMapHashCode(ConsoleKey key, ConsoleModifiers modifiers)
		{
			// The modifiers take the low three bits, which fits Alt, Shift and Control as 1, 2 and
			// 4. Example: key 112 with Shift gives 112<<3 | 2 = 898.
			return (int)key << 3 | (int)modifiers;
		}

		/// <summary>
		/// This flag enables or disables local echo.
		/// If disabled, the feature is controlled by the server.
		/// <para>Default value: <b>false</b></para>
		/// </summary>
		[DefaultValue(false), Description("Enables or disables local echo.")]
		public bool LocalEcho
		{
			get { return _localEcho; }
			set { _localEcho = value; }
		}

		/// <summary>
		/// Gets or sets a new line sequence for outgoing data.
		/// <para>Default value: <b>Cr</b></para>
		/// </summary>
		[DefaultValue(newLineSequenceDefault), Description("Gets or sets a new line sequence for outgoing data.")]
		public NewLineSequence NewLineSequence
		{
			get { return _newLineSequence; }
			set { _newLineSequence = value; }
		} 

		/// <summary>
		/// Gets or sets a Backspace key sequence for outgoing data.
		/// <para>Default value: <b>Backspace</b></para>
		/// </summary>
		[DefaultValue(backspaceSequenceDefault), Description("Gets or sets a Backspace key sequence for outgoing data.")]
		public BackspaceSequence BackspaceSequence
		{
			get { return _backspaceSequence; }
			set { _backspaceSequence = value; }
		}

		/// <summary>
		/// Gets or sets an initial cursor key mode.
		/// <para>Default value: <b>Normal</b></para>
		/// </summary>
		[DefaultValue(cursorKeyModeDefault), Description("Gets or sets an initial cursor key mode.")]
		public CursorKeyMode CursorKeyMode
		{
			get { return _cursorKeyMode; }
			set
			{
				_cursorKeyMode = value;
				SetModeFlag(TerminalModes.ApplicationCursorKeys, value == CursorKeyMode.Application);
			}
		}

		/// <summary>
		/// This flag enables or disables processing of cursor key mode change requests
		/// from the server.
		/// <para>True to to ignore cursor key mode change requests; false to allow.</para>
		/// </summary>
		[DefaultValue(ignoreCursorKeyModeChangeDefault), Description("Specifies whether to ignore cursor key mode change requests from the server. True to ignore cursor key mode change requests; false to allow.")]
		public bool IgnoreCursorKeyModeChange
		{
			get { return _ignoreCursorKeyModeChange; }
			set { _ignoreCursorKeyModeChange = value; }
		}

		/// <summary>
		/// Gets or sets the behavior of Home and End keys.
		/// When set to HomeEndKeysMode.Standard, the actual behavior is determined
		/// by the FunctionKeysMode property.
		/// </summary>
		[DefaultValue(homeEndKeysModeDefault), Description("Gets or sets the behavior of Home and End keys. When set to HomeEndKeysMode.Standard, the actual behavior is determined by the FunctionKeysMode property.")]
		public HomeEndKeysMode HomeEndKeysMode
		{
			get { return _homeEndKeysMode; }
			set { _homeEndKeysMode = value; }
		}

		/// <summary>
		/// Gets or sets the behavior of function keys that include F1-F20, Insert, Delete, Home, End, Page Up and Page Down.
		/// The HomeEndKeysMode takes precedence for the behavior of Home and End keys unless set to HomeEndKeysMode.Standard.
		/// </summary>
		[DefaultValue(functionKeysModeDefault), Description("Gets or sets the behavior of function keys that include F1-F20, Insert, Delete, Home, End, Page Up and Page Down. The HomeEndKeysMode takes precedence for the behavior of Home and End keys unless set to HomeEndKeysMode.Standard.")]
		public FunctionKeysMode FunctionKeysMode
		{
			get { return _functionKeysMode; }
			set { _functionKeysMode = value; }
		}


		/// <summary>
		/// True to send CR as CR NUL; false to send CR alone.
		/// </summary>
		[DefaultValue(telnetEscapesCarriageReturnDefault), Description("Specifies whether to escape CR character to CR NUL during send in Telnet. True to send CR as CR NUL; false to send CR alone.")]
		public bool TelnetEscapesCarriageReturn
		{
			get { return _telnetEscapesCarriageReturn; }
			set { _telnetEscapesCarriageReturn = value; }
		}


		/// <summary>
		/// True to imply CR in LF received.
		/// Default value: <b>false</b>
		/// </summary>
		[DefaultValue(implicitCarriageReturnInLinefeedDefault), Description("Gets or sets a value indicating whether a CR character is implied in any received LF.")]
		public bool ImplicitCarriageReturnInLinefeed
		{
			get { return _implicitCarriageReturnInLinefeed; }
			set { _implicitCarriageReturnInLinefeed = value; }
		}

		/// <summary>
		/// True to treat destructive backspace as non-destructive, false to allow destructive backspace.
		/// Default value: <b>false</b>
		/// </summary>
		[DefaultValue(forceNondestructiveBackspaceDefault), Description("Gets or sets a value indicating whether to treat the incoming destructive backspace characters (7F) as non-destructive backspace (08). True to treat destructive backspace as non-destructive, false to allow destructive backspace.")]
		public bool ForceNondestructiveBackspace
		{
			get { return _forceNondestructiveBackspace; }
			set { _forceNondestructiveBackspace = value; }
		}


		/// <summary>
		/// True to ignore substitute character, false to use replace with a question mark.
		/// Default value: <b>false</b>
		/// </summary>
		[DefaultValue(ignoreSubstituteCharacterDefault), Description("Gets or sets a value indicating whether to ignore incoming substitute characters (1A) or replace them with replaced by a question mark.")]
		public bool IgnoreSubstituteCharacter
		{
			get { return _ignoreSubstituteCharacter; }
			set { _ignoreSubstituteCharacter = value; }
		}


		/// <summary>
		/// True to persist last set color; false to reset color.
		/// Default value: <b>false</b>
		/// </summary>
		[DefaultValue(persistColorsOnSgrDefault), Description("Specifies whether escape sequence of the Select Graphic Rendition also clears the color of the pen. True to persist last set color; false to reset color.")]
		public bool PersistColorsOnSgr
		{
			get { return _persistColorsOnSgr; }
			set { _persistColorsOnSgr = value; }
		}


		/// <summary>
		/// Gets or sets the blinking text appearance.
		/// </summary>
		[DefaultValue(blinkingTextDefault), Description("Gets or sets the blinking text appearance.")]
		public BlinkingText BlinkingText
		{
			get { return _blinkingText; }
			set { _blinkingText = value; }
		}

		/// <summary>
		/// Gets or sets the appearance of the sequence: CSI 1 m
		/// <para>Default value: <b>SelectGraphicRendition1.LightColor | SelectGraphicRendition1.Bold</b></para>
		/// </summary>
		[DefaultValue(selectGraphicRendition1Default), Description("Gets or sets the appearance of the sequence: CSI 1 m.")]
		public SelectGraphicRendition1 SelectGraphicRendition1
		{
			get { return _selectGraphicRendition1; }
			set { _selectGraphicRendition1 = value; }
		}

		internal void SetModeFlag(TerminalModes flag, bool value)
		{
            if (value) _mode |= flag;
            else _mode &= ~flag;
		}

		internal bool IsAutoWrap
		{
			get { return (_mode & TerminalModes.AutoWrap) != 0; }
		}

		internal bool IsDosWrap
		{
			get { return (_mode & TerminalModes.DosWrap) != 0; }
		}
		
		internal bool IsBackspaceWrap
		{
			get { return _backspaceWrapMode != AutoWrapMode.Off; }
		}
		
		internal bool IsRxvt
		{
			get { return _homeEndKeysMode == HomeEndKeysMode.Rxvt; }
		}

		bool IsVTxxx(string name)
		{
			// Matches names of exactly four characters or longer that start with "VT5", a digit,
			// and then no further digit: "vt52" and "VT52-x" match, "VT520" does not.
			if (name.Length < 4
				|| !name.StartsWith("VT5", StringComparison.OrdinalIgnoreCase)
				|| !char.IsNumber(name, 3)) return false;
			if (name.Length == 4) return true;
			return !char.IsNumber(name, 4);
		}

		internal bool IsVT52
		{
			// TerminalModes.VT52 forces VT52 whatever the type; an Ansi type also counts when the terminal name
			// is VT5 plus one digit.
			get { return ((_mode & TerminalModes.VT52) != 0) || _terminalType == TerminalType.VT52 || (_terminalType == TerminalType.Ansi && IsVTxxx(_terminalName)); }
		}

		internal bool IsVT52KeyMode
		{
			get { return (_mode & TerminalModes.VT52) != 0 || _functionKeysMode == FunctionKeysMode.VT52; }
		}

		internal bool IsCursorKeyApplication
		{
			// When mode changes are ignored, application cursor mode is reported off even if TerminalModes.ApplicationCursorKeys
			// is set.
			get { return !_ignoreCursorKeyModeChange && ((_mode & TerminalModes.ApplicationCursorKeys) != 0); }
		}

    	internal string SendCRString()
		{
			// Any sequence other than CRLF sends a lone CR.
			if (_newLineSequence == NewLineSequence.CRLF) return "\r\n";
			return "\r";
		}

		internal bool EncodingIsEightBit
		{
			get {
				if (_encodingIsEightBit == null) _encodingIsEightBit = EncodingTools.IsSupported(_encoding);
				return (bool)_encodingIsEightBit;
			}
		}

		internal int SendChar(char ch)
		{
			// For encodings that are not eight-bit the char code itself is returned, with no table
			// built.
			if (!EncodingIsEightBit) return ch;

			if (_charToByte == null)
			{
				_charToByte = new Dictionary<char, int>();
				// The table covers all 256 byte values, each decoded once with the current
				// encoding.
				var charArray = new char[256];
				EncodingTools.GetChars(_encoding, charArray);
				for (int i = 0; i < 256; i++)
				{
					var c = charArray[i];
					// Bytes that decode to the same code point need no entry; the TryGetValue
					// fallback below already returns the char itself.
					if (c == i) continue;
					// When several bytes decode to one char, the lowest byte wins.
					if (!_charToByte.ContainsKey(c)) _charToByte.Add(c, i);
				}
			}

			int value;
			// Chars with no entry are sent as their own code, which can exceed 255.
			if (!_charToByte.TryGetValue(ch, out value)) value = ch;
			return value;
		}
	}
}
