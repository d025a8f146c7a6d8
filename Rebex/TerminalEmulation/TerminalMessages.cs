/*
 * Holds the fixed English texts for the terminal emulation's exceptions and error reports, plus
 * the format provider to use with them. Most entries are complete sentences, but a few are
 * composite format strings with placeholders ({0}, {1}, {0:X2}) that must go through String.Format
 * before display. The palette code in this document passes PaletteIndexOutOfRange and
 * ReadOnlyPalette straight into the exceptions it throws.
 */
using System;
using System.Globalization;

namespace Rebex.TerminalEmulation
{
	/// <summary>
	/// A holder of constants only: it has no instance state, and the private constructor below
	/// keeps it from being created.
	/// </summary>
	internal class TerminalMessages
	{
		public const string AlreadyBound = "The terminal is already bound to a channel.";
		public const string ConnectionClosed = "Connection closed.";
		public const string NotBoundToChannel = "Cannot send data because the terminal is not bound to a channel.";
		public const string SendChannelNotConnected = "Cannot send data because the underlying channel is not connected.";
		public const string ChannelNotConnected = "The underlying channel is not connected.";
		/// <summary>
		/// The 0 to 255 range stated here matches the bound checks in TerminalPalette.GetColor and
		/// SetColor, so if the palette size changes, change this text too.
		/// </summary>
		public const string PaletteIndexOutOfRange = "Palette index must be greater or equal than 0 and less than 256.";
		public const string UnrecognizedFontFormat = "Unrecognized font format.";
		public const string ScreenNotLocked = "Cannot perform the operation because the screen buffer is not locked.";
		public const string ScreenLocked = "Cannot perform the operation because the screen buffer is locked.";
		public const string InvalidScrollArea = "Invalid scroll area.";
		public const string UnknownCaptureFormat = "Unknown capture format.";
		public const string RemoteExecNotSupported = "Remote exec in terminal mode is not supported.";
		public const string EchoNotSupported = "Unsupported shell - echo command not supported.";
		public const string UnexpectedEchoOutput = "Unsupported shell - unexpected echo command output.";
		public const string DosLikeWithoutExitCode = "Unsupported shell - looks DOS-like but does not report exit code.";
		public const string ExitCodeUnknown = "Unsupported shell - unable to determine exit code.";
		public const string UnableToReadResponse = "Unsupported shell - unable read response.";
		/// <summary>
		/// Needs String.Format with the shell name as argument 0; used as it stands, the literal
		/// "{0}" would appear in the message.
		/// </summary>
		public const string UnsupportedShell = "Unsupported shell '{0}'.";
		public const string CommandRunning = "Cannot send command while running (response of previous command or welcome message has not been read - call ReadAll method first).";
		public const string NoCommandRunning = "Cannot read response when no command is running.";
		public const string UnableToProcessCommand = "Unable to process command.";
		public const string UnableToProcessResponse = "Unable to process response.";
		public const string UnableToDetectPrompt = "Unable to detect prompt.";
		public const string ResponseTimedOut = "Response reading timed out.";
		/// <summary>
		/// Argument 0 is inserted as it is formatted; the text itself gives no rule for the state
		/// value.
		/// </summary>
		public const string InvalidDecoderState = "Invalid decoder state ({0}).";
		/// <summary>
		/// X2 prints argument 0 as at least two uppercase hex digits, and argument 1 is the
		/// position, so (7, 5) gives "Command contains invalid character 0x07 at position 5.".
		/// </summary>
		public const string InvalidCommandCharacter = "Command contains invalid character 0x{0:X2} at position {1}.";
		public const string InvalidPromptCharacter = "Prompt contains invalid character 0x{0:X2} at position {1}.";
		public const string OperationPending = "Another operation is pending.";
		public const string UnsupportedFontFamily = "Unsupported font family.";
		public const string FontFamilyNotFound = "Font family not found.";
		public const string AutomaticProcessingMode = "Cannot receive and process data while in 'automatic' processing mode. Use TerminalControl.SetDataProcessingMode method to disable automatic processing first.";
		/// <summary>
		/// Thrown by TerminalPalette.SetColor when the instance was built read-only, as the
		/// predefined palettes are.
		/// </summary>
		public const string ReadOnlyPalette = "Cannot change read-only palette. Create a new palette to change colors.";
		public const string PromptNotSpecified = "Cannot perform operation, please specify the Prompt property first.";
		public const string UnableToStartProcessing = "Unable to start background data processing.";
		public const string UnableToStopProcessing = "Unable to stop background data processing.";
		public const string UnableToInvokeOnMainThread = "Unable to invoke action on the main thread.";
		public const string FileTransferInProgress = "Cannot start file transfer while another file transfer is still in progress.";
		public const string FileTransferDataPending = "Cannot start file transfer, make sure you processed all incoming data first.";

		/// <summary>
		/// The private constructor stops anyone from creating an instance, since every member is
		/// static or const.
		/// </summary>
		private TerminalMessages()
		{
		}

		/// <summary>
		/// CurrentCulture is read once, when the type is first initialized, so later changes to the
		/// thread culture do not reach this field.
		/// </summary>
		public static readonly IFormatProvider FormatProvider = CultureInfo.CurrentCulture;
	}
}
