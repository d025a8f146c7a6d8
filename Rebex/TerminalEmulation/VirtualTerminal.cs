using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Drawing;
using System.IO;
using System.Security;
using System.Runtime.InteropServices;
using System.Threading.Tasks;

namespace Rebex.TerminalEmulation
{
	/// <summary>
	/// Implements a virtual in-memory terminal engine.
	/// </summary>
	[ComVisible(false)]
	public class VirtualTerminal : IChannelHost, ITerminal, IDisposable, IScreenOwner
	{
		/// <summary>
		/// Each event keeps its own delegate field so that the add and remove accessors can swap it
		/// without a lock.
		/// </summary>
		private RemoteResizeEventHandler m_remoteResize;
		private ActionRequestEventHandler m_actionRequested;
		private EventHandler m_disconnected;

		/// <summary>
		/// Held by BindInternal and Unbind, so binding and unbinding never overlap on one instance.
		/// </summary>
		private readonly object m_syncRoot;

		private bool m_disposed;

		/// <summary>
		/// One channel serves the scripting engine and the transfer engine. It is also the sender,
		/// receiver and host argument of FileTransfers.
		/// </summary>
		private readonly VirtualChannel m_channel;
		private readonly ScreenEngine m_screenEngine;
		private readonly Scripting m_scriptingInterface;
		private readonly FileTransfers m_transfers;
		private readonly TerminalScreen m_screen;

		/// <summary>
		/// Holds processed text that has been received but not yet handed to a caller.
		/// MatchRegexOrString puts the text after a match back here, so the next call sees it
		/// first.
		/// </summary>
		private readonly StringBuilder m_buffer;

		// DEPRECATED
		private string m_receivedData;

		/// <summary>
		/// Never null. The constructor sets a default and the setter rejects null, so CellSize can
		/// read its width and height without a check.
		/// </summary>
		private TerminalFont m_terminalFont;
		/// <summary>
		/// Holds a private clone of the caller's options, so later changes to the caller's object
		/// are not applied.
		/// </summary>
		private TerminalOptions m_options;
		private TextWriter m_recorder;
		/// <summary>
		/// Set only while bound, and only when the factory also provides logging. Unbind resets it
		/// to null, so logging stops after disconnect.
		/// </summary>
		private ILogWriterProvider m_provider;

		/// <summary>
		/// Initializes a new instance of a <see cref="VirtualTerminal"/> class.
		/// </summary>
		/// <param name="columns">Number of columns in a terminal screen (must be in range 1 to 1023).</param>
		/// <param name="rows">Number of rows in a terminal screen (must be in range 1 to 1023).</param>
		public VirtualTerminal(int columns, int rows)
			: this(columns, rows, 0) { }

		// successful match returned when a fixed string is found
		private readonly Match m_regexSample = new Regex("1").Match("1");

		/// <summary>
		/// Initializes a new instance of a <see cref="VirtualTerminal"/> class
		/// </summary>
		/// <param name="columns">Number of columns in a terminal screen (must be in range 1 to 1023).</param>
		/// <param name="rows">Number of rows in a terminal screen (must be in range 1 to 1023).</param>
		/// <param name="historyMaxLength">Maximum number of lines in terminal screen history (0 to 1000).</param>
		public VirtualTerminal(int columns, int rows, int historyMaxLength)
		{
			// Columns and rows must each be 1 to 1023, because 32 * 32 is 1024 and is excluded.
			CheckForValidTerminalDimensions(columns, rows);

			// A negative history length is rejected, but a value above 1000 is quietly capped. For
			// example, 5000 becomes 1000.
			if (historyMaxLength < 0)
			{
				throw Exceptions.CreateArgumentOutOfRangeException("historyMaxLength", historyMaxLength, "Argument is out of range of valid values.");
			}

			if (historyMaxLength > 1000)
			{
				historyMaxLength = 1000;
			}

			// This must exist before any Bind or Unbind call can take the lock.
			m_syncRoot = new object();

			// creates screen engine
			m_screenEngine = new ScreenEngine(Core.Instance, null, this, columns, rows, null);
			// The cap has to be applied before any data arrives, so that history never grows past
			// it.
			m_screenEngine.HistoryMaximumLength = historyMaxLength;

			// creates virtual channel
			m_channel = new VirtualChannel();

			// creates event engine
			m_scriptingInterface = new Scripting(m_channel, this, m_screenEngine);

			// creates file transfer engine
			m_transfers = new FileTransfers(this, m_channel, m_channel, m_channel);

			// creates buffer
			m_buffer = new StringBuilder();

			// create wrapper objects
			m_screen = new TerminalScreen(m_screenEngine, m_scriptingInterface.Engine.ReceiveExceptionHandler);

			// Goes through the Options setter rather than the field, so the scripting engine,
			// channel, screen engine and screen wrapper all get the same cloned options. This
			// needs every one of them to be created first.
			Options = new TerminalOptions();
			// Set after Options, because nothing in the setter chain reads the font.
			m_terminalFont = TerminalFont.ConsoleDefault;
		}

		public event RemoteResizeEventHandler RemoteResize
		{
			add
			{
				// Lock-free add. The combined delegate is stored only if the field still holds the
				// delegate it was built from. Otherwise it is rebuilt from the newer value, so a
				// handler added at the same time on another thread is never lost.
				RemoteResizeEventHandler handler = m_remoteResize;
				RemoteResizeEventHandler original;
				do
				{
					original = handler;
					RemoteResizeEventHandler newHandler = (RemoteResizeEventHandler)Delegate.Combine(original, value);
					handler = Interlocked.CompareExchange(ref m_remoteResize, newHandler, original);
				}
				while (!ReferenceEquals(handler, original));
			}
			remove
			{
				// Lock-free remove, with the same retry loop as add, so removing a handler that is
				// not subscribed leaves the field unchanged.
				RemoteResizeEventHandler handler = m_remoteResize;
				RemoteResizeEventHandler original;
				do
				{
					original = handler;
					RemoteResizeEventHandler newHandler = (RemoteResizeEventHandler)Delegate.Remove(original, value);
					handler = Interlocked.CompareExchange(ref m_remoteResize, newHandler, original);
				}
				while (!ReferenceEquals(handler, original));
			}
		}

		public event ActionRequestEventHandler ActionRequested
		{
			add
			{
				// Same compare-and-swap loop as RemoteResize.
				ActionRequestEventHandler currentHandler = m_actionRequested;
				ActionRequestEventHandler originalHandler;
				do
				{
					originalHandler = currentHandler;
					ActionRequestEventHandler combinedHandler = (ActionRequestEventHandler)Delegate.Combine(originalHandler, value);
					currentHandler = Interlocked.CompareExchange(ref m_actionRequested, combinedHandler, originalHandler);
				}
				while (!ReferenceEquals(currentHandler, originalHandler));
			}
			remove
			{
				ActionRequestEventHandler currentHandler = m_actionRequested;
				ActionRequestEventHandler originalHandler;
				do
				{
					originalHandler = currentHandler;
					ActionRequestEventHandler updatedHandler = (ActionRequestEventHandler)Delegate.Remove(originalHandler, value);
					currentHandler = Interlocked.CompareExchange(ref m_actionRequested, updatedHandler, originalHandler);
				}
				while (!ReferenceEquals(currentHandler, originalHandler));
			}
		}

		/// <summary>
		/// A resize request raises both events. RemoteResize gets the new columns and rows first,
		/// then ActionRequested sees the same request along with every other action.
		/// </summary>
		void IScreenOwner.OnActionRequested(ActionRequestEventArgs e)
		{
			// remote resize
			if (e.Action == RequestedAction.ResizeScreen)
			{
				// The field is copied to a local first, so a handler removed on another thread
				// between the null check and the call cannot cause a null call.
				RemoteResizeEventHandler eventDelegate = this.m_remoteResize;
				if (eventDelegate != null)
				{
					eventDelegate(this, new RemoteResizeEventArgs(e.Number, e.Number2));
				}
			}

			ActionRequestEventHandler eventDelegate2 = this.m_actionRequested;
			if (eventDelegate2 != null)
			{
				eventDelegate2(this, e);
			}
		}

		/// <summary>
		/// These owner callbacks do nothing here because this terminal has no visible view.
		/// </summary>
		void IScreenOwner.AddErrorText()
		{
		}

		void IScreenOwner.RemoveErrorText()
		{
		}

		void IScreenOwner.SetNormalForeground()
		{
		}

		/// <summary>
		/// Only the foreground value 3 is treated differently. Every other input maps to the same
		/// pair, and the background is always set to 0.
		/// </summary>
		void IScreenOwner.SetErrorForeground(ref int background, ref int foreground)
		{
			if (foreground != 3)
			{
				foreground = 10;
				background = 0;
			}
			else
			{
				foreground = 11;
				background = 0;
			}
		}

		/// <summary>
		/// Occurs when new data is received withing defined timeout. Data will be available through Scripting.ReceiveData method.
		/// </summary>
		public event DataReceivedEventHandler DataReceived
		{
			add
			{
				// Forwarded to the scripting engine, so handlers attached here are stored there
				// and not in this class.
				m_scriptingInterface.DataReceived += value;
			}
			remove
			{
				m_scriptingInterface.DataReceived -= value;
			}
		}

		/// <summary>
		/// Occurs when channel is disconnected from the remote host.
		/// </summary>
		public event EventHandler Disconnected
		{
			add
			{
				// Same compare-and-swap loop as RemoteResize.
				EventHandler currentHandler = m_disconnected;
				EventHandler originalHandler;
				do
				{
					originalHandler = currentHandler;
					EventHandler combinedHandler = (EventHandler)Delegate.Combine(originalHandler, value);
					currentHandler = Interlocked.CompareExchange(ref m_disconnected, combinedHandler, originalHandler);
				}
				while (!ReferenceEquals(currentHandler, originalHandler));
			}
			remove
			{
				EventHandler currentHandler = m_disconnected;
				EventHandler originalHandler;
				do
				{
					originalHandler = currentHandler;
					EventHandler updatedHandler = (EventHandler)Delegate.Remove(originalHandler, value);
					currentHandler = Interlocked.CompareExchange(ref m_disconnected, updatedHandler, originalHandler);
				}
				while (!ReferenceEquals(currentHandler, originalHandler));
			}
		}

		internal void RaiseDisconnectedEvent(EventArgs e)
		{
			// The field is read once, so the call uses a single snapshot of the handler list.
			EventHandler eventDelegate = this.m_disconnected;
			if (eventDelegate != null)
			{
				eventDelegate(this, e);
			}
		}

		void IChannelHost.OnDisconnected()
		{
			RaiseDisconnectedEvent(EventArgs.Empty);
		}

		void IChannelHost.OnException(Exception e)
		{
			// Any channel failure is rethrown to whoever is driving the channel at that moment.
			throw e;
		}

		/// <summary>
		/// Checks terminal width and height, throws exception if it is not valid.
		/// </summary>
		internal static void CheckForValidTerminalDimensions(int columns, int rows)
		{
			// The upper bound is exclusive, so the valid range is 1 to 1023.
			if (columns <= 0 || columns >= 32 * 32)
			{
				throw Exceptions.CreateArgumentOutOfRangeException("columns", columns, "Argument is out of range of valid values.");
			}
			if (rows <= 0 || rows >= 32 * 32)
			{
				throw Exceptions.CreateArgumentOutOfRangeException("rows", rows, "Argument is out of range of valid values.");
			}
		}

		/// <summary>
		/// Checks object state, throws exception if it was disposed.
		/// </summary>
		private void CheckForDisposed()
		{
			// Public members call this before they touch the engines. Dispose does not null them,
			// so without this check they would run against a closed channel.
			if (m_disposed)
			{
				throw new ObjectDisposedException("VirtualTerminal");
			}
		}

		#region ITerminal Members

		/// <summary>
		/// Gets a value indicating whether this instance of the <see cref="VirtualTerminal"/> class has been disposed.
		/// </summary>
		public bool IsDisposed
		{
			get { return m_disposed; }
		}

		/// <summary>
		/// Releases all resources used by <see cref="VirtualTerminal"/> class.
		/// </summary>
		public void Dispose()
		{
			// Repeat calls skip the cleanup, so Dispose can be called any number of times. It
			// takes no lock, so it is not synchronized with Bind or Unbind.
			if (!m_disposed)
			{
				// The flag is set before cleanup, so a call that re-enters during cleanup sees the
				// object as disposed.
				m_disposed = true;

				// release view references
				m_screenEngine.ReleaseViewReferences();

				// disconnect from channel
				m_channel.CloseConnection();
			}

			// Called on every Dispose, even though this class declares no finalizer.
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// Gets length of history buffer.
		/// </summary>
		[Description("History buffer length (0..HistoryMaxLength).")]
		public int HistoryLength
		{
			get
			{
				// Ranges from 0 up to the history maximum set in the constructor, which is at most
				// 1000.
				return m_screenEngine.HistoryActualLength;
			}
		}

		public Size CellSize
		{
			get { return new Size(m_terminalFont.Width, m_terminalFont.Height); }
		}

		/// <summary>
		/// Gets terminal screen wrapper.
		/// </summary>
		public TerminalScreen Screen
		{
			get
			{
				return m_screen;
			}
		}

		/// <summary>
		/// Gets terminal event engine interface.
		/// </summary>
		public Scripting Scripting
		{
			get
			{
				return m_scriptingInterface;
			}
		}

		/// <summary>
		/// Gets terminal file transfer interface.
		/// </summary>
		public FileTransfers Transfers
		{
			get
			{
				return m_transfers;
			}
		}

		/// <summary>
		/// Gets or sets the font used in this instance of the <see cref="VirtualTerminal"/> class.
		/// </summary>
		public TerminalFont TerminalFont
		{
			get { return m_terminalFont; }
			set
			{
				// The null check comes before the disposed check, so a null argument reports
				// ArgumentNullException even on a disposed terminal.
				if (value == null) { throw new ArgumentNullException("value"); }
				CheckForDisposed();
				m_terminalFont = value;
			}
		}

		/// <summary>
		/// Gets or sets the pallate used in this instance of the <see cref="VirtualTerminal"/> class.
		/// </summary>
		public TerminalPalette Palette
		{
			get { return m_screenEngine.TerminalPalette; }
			set
			{
				if (value == null) { throw new ArgumentNullException("value"); }
				CheckForDisposed();
				m_screenEngine.TerminalPalette = value;
			}
		}

		/// <summary>
		/// Gets or sets the options used in this instance of the <see cref="VirtualTerminal"/> class.
		/// </summary>
		public TerminalOptions Options
		{
			get
			{
				return m_options;
			}
			set
			{
				if (value == null) { throw new ArgumentNullException("value"); }
				CheckForDisposed();

				// Assigning the same instance again is skipped, even if the caller changed it
				// since the last assignment. To apply changes, pass a different instance.
				if (value == m_options)
				{
					return;
				}

				// All four components receive this one clone, so they always share the same
				// settings.
				m_options = value.Clone();

				// apply options on managed objects
				m_scriptingInterface.SetTerminalOptions(m_options);
				m_channel.ApplyTerminalOptions(m_options);
				m_screenEngine.SetTerminalOptions(m_options);
				m_screen.SetTerminalOptions(m_options);
			}
		}

		/// <summary>
		/// Gets or sets the writer to record console data to.
		/// </summary>
		public TextWriter Recorder
		{
			get { return m_recorder; }
			set
			{
				// May be null. The value is passed through to the scripting engine without a
				// check.
				m_recorder = value;
				m_scriptingInterface.SetRecordedData(value);
			}
		}

		/// <summary>
		/// Connects virtual terminal screen to given screen. Data will be copied to the given screen when written to the terminal.
		/// </summary>
		internal void ConnectScreen(Interop.IScreen screen)
		{
			// The target screen is sized to match this terminal before it is attached, so mirrored
			// writes fit its grid.
			screen.Resize(m_screenEngine.ColumnsCount, m_screenEngine.RowsCount);
			m_screenEngine.RealScreen = screen;
		}

		/// <summary>
		/// Gets the lastly received data. Valid just after Process and BeginReceive method.
		/// </summary>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Obsolete("ReceivedData is deprecated, please use Scripting.ReceivedData instead.", false)]
		public string ReceivedData
		{
			get { return m_receivedData; }
		}

		/// <summary>
		/// Re-sizes terminal screen to the specified number of columns and rows.
		/// </summary>
		/// <param name="columns">Number of columns in a terminal screen (must be in range 1 to 1023).</param>
		/// <param name="rows">Number of rows in a terminal screen (must be in range 1 to 1023).</param>
		public void SetScreenSize(int columns, int rows)
		{
			// Same range rule as CheckForValidTerminalDimensions: 1 to 1023.
			if (columns <= 0 || columns >= 32 * 32)
			{
				throw Exceptions.CreateArgumentOutOfRangeException("columns", columns, "Argument is out of range of valid values.");
			}
			if (rows <= 0 || rows >= 32 * 32)
			{
				throw Exceptions.CreateArgumentOutOfRangeException("rows", rows, "Argument is out of range of valid values.");
			}

			CheckForDisposed();
			m_screenEngine.Resize(columns, rows);
		}

		// HELPERS
		ILogWriterProvider IChannelHost.LogWriterProvider
		{
			get { return m_provider; }
		}
		void IChannelHost.WriteLogLine(LogLevel level, string typeName, string message, byte[] buffer, int index, int count)
		{
			// The provider is copied to a local, so an Unbind on another thread that clears the
			// field cannot cause a null access partway through.
			ILogWriterProvider provider = m_provider;
			ILogWriter logger = null;

			if (provider != null)
			{
				logger = provider.LogWriter;
			}

			if (logger != null)
			{
				// Only messages at or above the logger's level are written.
				if (logger.Level <= level)
				{
					logger.Write(level, GetType(), 0, typeName, message, buffer, index, count);
				}
			}
		}
		void IChannelHost.WriteLogLine(LogLevel level, string typeName, string message, params object[] args)
		{
			ILogWriterProvider provider = m_provider;
			ILogWriter logger = null;

			if (provider != null)
			{
				logger = provider.LogWriter;
			}

			if (logger != null)
			{
				if (logger.Level <= level)
				{
					string text;

					// With no arguments the message is written unformatted, so braces in it cannot
					// make String.Format throw.
					if (args == null || args.Length == 0)
					{
						text = message;
					}
					else
					{
						text = String.Format(message, args);
					}

					logger.Write(level, GetType(), 0, typeName, text);
				}
			}
		}
		#endregion

		#region Bind/Unbind Members

		/// <summary>
		/// Connects virtual terminal to the SSH protocol.
		/// </summary>
		/// <param name="factory">The object used to create a <see cref="ShellChannel"/> object for SSH transport.</param>
		[AsyncMethod(BothStyles = true)]
		public void Bind(IShellChannelFactory factory)
		{
			if (factory == null)
			{
				throw new ArgumentNullException("factory");
			}

			CheckForDisposed();

			// This early check gives callers a quick error. BindInternal checks again under the
			// lock, because another thread may bind between the two checks.
			if (m_channel.IsConnected)
			{
				throw new TerminalException(TerminalExceptionStatus.OperationFailure,
					"The terminal is already bound to a channel.");
			}

			BindInternal(factory);
		}

		/// <summary>
		/// Connects virtual terminal to the SSH server.
		/// </summary>
		/// <param name="factory">The object used to create <see cref="ShellChannel"/> for SSH transport.</param>
		private void BindInternal(IShellChannelFactory factory)
		{
			bool lockTaken = false;
			try
			{
				// The lockTaken flag makes sure the finally block releases the lock only if it was
				// actually acquired.
				Monitor.Enter(m_syncRoot, ref lockTaken);

				CheckForDisposed();

				if (m_channel.IsConnected)
				{
					throw new TerminalException(TerminalExceptionStatus.OperationFailure,
							"The terminal is already bound to a channel.");
				}

				// The new shell channel is sized from the screen's current columns and rows, so
				// the remote side starts with matching dimensions.
				var client = factory.CreateShellChannel(m_options, m_screenEngine.ColumnsCount, m_screenEngine.RowsCount);
				m_channel.Connect(client);
				// Set after Connect succeeds. If Connect throws, the provider stays as it was.
				this.m_provider = factory as ILogWriterProvider;
			}
			finally
			{
				if (lockTaken) Monitor.Exit(m_syncRoot);
			}
		}

		/// <summary>
		/// Disconnects virtual terminal from a remote host.
		/// </summary>
		public void Unbind()
		{
			bool lockTaken = false;
			try
			{
				Monitor.Enter(m_syncRoot, ref lockTaken);

				CheckForDisposed();

				// Unbinding a terminal that is not connected does nothing except clear the
				// provider.
				if (m_channel.IsConnected)
				{
					m_channel.CloseConnection();
				}

				this.m_provider = null;
			}
			finally
			{
				if (lockTaken) Monitor.Exit(m_syncRoot);
			}
		}

		#endregion

		#region (Legacy) ConsolePal Members

		/// <summary>
		/// Reads data until it find a given <var>response</var> given timeout expires.
		/// </summary>
		/// <param name="response">Pattern to be searched in received console data.</param>
		/// <param name="maximumWaitTime">Amount of time to wait for <var>response</var> (miliseconds).</param>
		/// <returns><see langword="true"/> if the specified response was received within a timeout; otherwise, <see langword="false"/>.</returns>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Obsolete("Expect is deprecated, please use Scripting.WaitFor with ScriptEvents.FromString instead.", false)]
		public bool Expect(string response, int maximumWaitTime)
		{
			if (response == null)
			{
				throw new ArgumentNullException("response", "String cannot be null.");
			}
			// An empty string would match at index 0 at once, so it is rejected.
			if (response.Length == 0)
			{
				throw new ArgumentException("String cannot have zero length.", "response");
			}
			// For a string match only Success matters. The returned Match is a fixed sample, not
			// the actual position.
			return AwaitForCaptionInternal(response, null, maximumWaitTime).Success;
		}

		/// <summary>
		/// Reads data until it find a given <var>response</var> given timeout expires.
		/// </summary>
		/// <param name="pattern">Regular expression pattern to be searched in received console data.</param>
		/// <param name="maximumWaitTime">Amount of time to wait for <var>response</var> (miliseconds).</param>
		/// <returns>Response match if the specified response was received within a timeout; otherwise, <see cref="Match.Empty"/>.</returns>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Obsolete("Expect is deprecated, please use Scripting.WaitFor with ScriptEvents.FromRegex instead.", false)]
		public Match Expect(Regex pattern, int maximumWaitTime)
		{
			if (pattern == null)
			{
				throw new ArgumentNullException("pattern");
			}
			return AwaitForCaptionInternal(null, pattern, maximumWaitTime);
		}

		/// <summary>
		/// Reads data until it find a given <var>text</var> given timeout expires.
		/// </summary>
		/// <param name="text">The string to be searched, or null to use <paramref name="regex"/>.</param>
		/// <param name="maximumWaitTime">Amount of time to wait for <var>text</var> (miliseconds).</param>
		/// <returns>Response match if the specified caption was received within a timeout; otherwise, <see cref="Match.Empty"/>.</returns>
		private Match AwaitForCaptionInternal(string text, Regex regex, int maximumWaitTime)
		{
			// m_receivedData is reset on every call, so only text from this wait, plus the text
			// left after an earlier match, is searched.
			CheckForDisposed();

			// clean up data holder
			m_receivedData = String.Empty;

			// checks whether the caption has already been received
			Match response = MatchRegexOrString(text, regex, false);

			if (response.Success)
			{
				return response;
			}

			// When disconnected, nothing more can arrive, so a text that has not already been
			// received can never match.
			if (!m_channel.IsConnected)
			{
				return Match.Empty;
			}

			// makes sure that the timeout is not negative
			if (maximumWaitTime < 0) { maximumWaitTime = 0; }

			// deadline = now + timeout
			int endTicks = Environment.TickCount + maximumWaitTime;

			do
			{
				// calculates the remaining amount of time to wait
				int waitTime = endTicks - Environment.TickCount;
				if (waitTime < 0)
				{
					return Match.Empty;
				}

				// otherwise waits for a data block to be received
				int operationResult = m_scriptingInterface.WaitForActivity(waitTime);
				// Zero or a negative value ends the wait with no match, even if part of the text
				// has already been gathered.
				if ((operationResult <= 0) || /* wait failed or timeout expired */
					(operationResult == 0)) /* no activity (socket timeout) */
				{
					return Match.Empty;
				}

				// retrieves and processes incoming data
				m_scriptingInterface.ProcessReceivedData(0, m_buffer);

				// evalautes whether we received the expected string

				// note that we must always call the method because we cannot
				// know whether the buffer is empty or not
				response = MatchRegexOrString(text, regex, true);

			} while (!response.Success);

			return response;
		}

		/// <summary>
		/// Matches given regexp or string with <see cref="m_receivedData"/> and copies remaining data to the <see cref="m_buffer"/> stack.
		/// </summary>
		/// <param name="text">Text to be searched in <see cref="m_receivedData"/>, use null to use regular expression.</param>
		/// <param name="regex">Regular expression to be searched in <see cref="m_receivedData"/>, use null to use text.</param>
		/// <param name="exitIfNoData"><c>True</c> if no data are in buffer, function returns immediately. False must be set if buffer has been already processed.</param>
		private Match MatchRegexOrString(string text, Regex regex, bool exitIfNoData)
		{
			// break if there is nothing to check
			if (m_buffer.Length > 0)
			{
				// makes sure that all the new data go to the received data buffer
				m_receivedData += m_buffer.ToString();
				// The buffer is emptied after its contents move, so no text is counted twice.
				m_buffer.Length = 0;
			}
			else if (exitIfNoData)
			{
				return Match.Empty; // nothing to process
			}

			// Exactly one of text or regex is expected to be non-null. Text is checked first.
			if (text != null)
			{
				// the response is a fixed string -- tries to match it against the incoming data
				int index = m_receivedData.IndexOf(text);
				if (index >= 0)
				{
					// Everything after the match goes back to m_buffer, and m_receivedData keeps
					// only the text up to the end of the match. For example, with "abcXYZ" and the
					// text "abc", "XYZ" is kept for the next read.
					int keepIndex = index + text.Length;
					if (keepIndex < m_receivedData.Length)
					{
						m_buffer.Append(m_receivedData.Substring(keepIndex));
						m_receivedData = m_receivedData.Remove(keepIndex, m_receivedData.Length - keepIndex);
					}

					// a sample
					return m_regexSample;
				}

				return Match.Empty;
			}
			else
			{
				// the response is a regular expression -- evaluates whether
				// the incoming data match
				Match match = regex.Match(m_receivedData);
				if (match.Success)
				{
					// Same split as the string case, using the regex match's end position.
					int keepIndex = match.Index + match.Length;
					if (keepIndex < m_receivedData.Length)
					{
						m_buffer.Append(m_receivedData.Substring(keepIndex));
						m_receivedData = m_receivedData.Remove(keepIndex, m_receivedData.Length - keepIndex);
					}
				}
				return match;
			}
		}

		/// <summary>
		/// Processes all received data and returns <see cref="TerminalState"/>. Immeadetly returns NoDataAvailabe if there are no data received.
		/// </summary>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Obsolete("Process is deprecated, please use Scripting.Process instead.", false)]
		public TerminalState Process()
		{
			return Process(0);
		}

		/// <summary>
		/// Processes all received data and returns <see cref="TerminalState"/>.
		/// </summary>
		/// <param name="maximumWaitTime">Maximum amount of time to wait for the input (miliseconds).</param>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Obsolete("Process is deprecated, please use Scripting.Process instead.", false)]
		public TerminalState Process(int maximumWaitTime)
		{
			CheckForDisposed();

			// clean up buffer and data holders
			m_receivedData = String.Empty;

			// checks if there is data that has already been received
			if (m_buffer.Length > 0)
			{
				m_receivedData += m_buffer.ToString();
				m_buffer.Length = 0; // clear buffer

				return TerminalState.DataReceived;
			}

			// nothing more to do if not connected
			if (!m_channel.IsConnected)
			{
				return TerminalState.Disconnected;
			}

			// receive some data over network
			int activity = m_scriptingInterface.WaitForActivity(maximumWaitTime);
			// A positive result means data was processed. Zero means a timeout, and a negative
			// value means the connection was lost.
			if (activity > 0)
			{
				// process received data
				TerminalState result = m_scriptingInterface.ProcessReceivedData(0, m_buffer);

				if (m_buffer.Length > 0)
				{
					// The processed output replaces the earlier m_receivedData.
					m_receivedData += m_buffer.ToString();
					m_buffer.Length = 0; // clear buffer
				}
				return TerminalState.DataReceived;
			}

			// tests whether the connection has been aborted
			if (activity < 0)
			{
				return TerminalState.Disconnected;
			}

			return TerminalState.NoDataAvailable;
		}

		/// <summary>
		/// Processes all received data and returns <see cref="TerminalState"/>.
		/// </summary>
		/// <param name="maximumWaitTime">Maximum amount of time to wait for the input (at most one hour).</param>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Obsolete("Process is deprecated, please use Scripting.Process instead.", false)]
		public TerminalState Process(TimeSpan maximumWaitTime)
		{
			double msTimeout = maximumWaitTime.TotalMilliseconds;

			int msTimeoutInt;

			// The timeout is clamped to 0 to 3600000 ms, which is one hour, before it is converted
			// to int. For example, 2 hours becomes 3600000, and -5 s becomes 0.
			if (msTimeout >= 3600000)
				msTimeoutInt = 3600000;
			else if (msTimeout <= 0)
				msTimeoutInt = 0;
			else
				msTimeoutInt = (int)msTimeout;

			return Process(msTimeoutInt);
		}

		/// <summary>
		/// Sends a specified key to connected host.
		/// </summary>
		/// <param name="key">Contains the key being translated and its encoding.</param>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Obsolete("SendToServer is deprecated, please use Scripting.Send instead.", false)]
		public void SendToServer(ConsoleKeyInfo key)
		{
			CheckForDisposed();
			m_scriptingInterface.Send(key);
		}

		/// <summary>
		/// Sends a specified Function Key to connected host.
		/// </summary>
		/// <param name="key">Function key being pressed.</param>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Obsolete("SendToServer is deprecated, please use Scripting.Send instead.", false)]
		public void SendToServer(FunctionKey key)
		{
			CheckForDisposed();
			m_scriptingInterface.Send(key, 0);
		}

		/// <summary>
		/// Sends a specified Function Key to connected host.
		/// </summary>
		/// <param name="key">Function key being pressed.</param>
		/// <param name="modifiers">One or more of the <see cref="ConsoleModifiers"/> values that indicates which combination of Alt, Ctrl, and Shift were pressed at the same time as <paramref name="key"/>.</param>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Obsolete("SendToServer is deprecated, please use Scripting.Send instead.", false)]
		public void SendToServer(FunctionKey key, ConsoleModifiers modifiers)
		{
			CheckForDisposed();
			// The function key is cast directly to ConsoleKey, so the two enums are assumed to
			// share values. The character is '\0' because the key itself carries the meaning.
			m_scriptingInterface.Send(new ConsoleKeyInfo('\0', (ConsoleKey)key, ((ConsoleModifiers.Shift & modifiers) == ConsoleModifiers.Shift), ((ConsoleModifiers.Alt & modifiers) == ConsoleModifiers.Alt), ((ConsoleModifiers.Control & modifiers) == ConsoleModifiers.Control)));
		}

		/// <summary>
		/// Sends specified string to connected host.
		/// </summary>
		/// <param name="text">Text to be sent to the channel (string to be sent).</param>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Obsolete("SendToServer is deprecated, please use Scripting.Send instead.", false)]
		public void SendToServer(string text)
		{
			CheckForDisposed();
			m_scriptingInterface.Send(text);
		}

		/// <summary>
		/// Sends specified data to connected host.
		/// </summary>
		/// <param name="data">Array of bytes from which the data will come.</param>
		/// <param name="offset">Zero-based offset in <paramref name="data"/> indicating the position in the array where the sent data begin.</param>
		/// <param name="count">Number of bytes to send.</param>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Obsolete("SendToServer is deprecated, please use Scripting.SendData instead.", false)]
		public void SendToServer(byte[] data, int offset, int count)
		{
			if (data == null)
			{
				throw new ArgumentNullException("data");
			}

			if (offset < 0)
			{
				throw new ArgumentOutOfRangeException("offset");
			}

			if (count < 0)
			{
				throw new ArgumentOutOfRangeException("count");
			}

			// Checked after the separate sign checks, so both values are non-negative here.
			if (offset + count > data.Length)
			{
				throw new ArgumentException("The sum of offset and count is larger than the buffer length.");
			}

			CheckForDisposed();
			m_scriptingInterface.SendData(data, offset, count);
		}

		/// <summary>
		/// Sends break.
		/// </summary>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Obsolete("SendBreak is deprecated, please use Scripting.SendBreak instead.", false)]
		public void SendBreak(int breakLength)
		{
			CheckForDisposed();
			m_scriptingInterface.SendBreak(breakLength);
		}

		#endregion

		#region Capture Members

		/// <summary>
		/// Saves console screen to the specified file.
		/// </summary>
		/// <param name="output">The stream to save output to.</param>
		/// <param name="format">One of the <see cref="TerminalCaptureFormat"/> values specifying the export format.</param>
		/// <param name="options"><see cref="TerminalCaptureOptions"/> that specifies export options.</param>
		[SecuritySafeCritical]
		public void Save(Stream output, TerminalCaptureFormat format, TerminalCaptureOptions options)
		{
			if (output == null) { throw new ArgumentNullException("output"); }
			CheckForDisposed();

			// The capture always uses the root locale, so output does not change with the current
			// culture.
			m_screenEngine.Save(output, format, options, m_terminalFont, Locale.Root);
		}

		/// <summary>
		/// Saves console screen to the specified file.
		/// </summary>
		/// <param name="path">The file path to save output in.</param>
		/// <param name="format">One of the <see cref="TerminalCaptureFormat"/> values specifying the export format.</param>
		/// <param name="options"><see cref="TerminalCaptureOptions"/> that specifies export options.</param>
		[SecuritySafeCritical]
		public void Save(string path, TerminalCaptureFormat format, TerminalCaptureOptions options)
		{
			if (path == null) { throw new ArgumentNullException("path"); }
			CheckForDisposed();

			// The using block closes the created file even if Save throws.
			using (Stream output = StreamHelper.CreateFile(path))
			{
				Save(output, format, options);
			}
		}

		/// <summary>
		/// Saves console screen to the specified file.
		/// </summary>
		/// <param name="output">The stream to save output to.</param>
		/// <param name="format">One of the <see cref="TerminalCaptureFormat"/> values specifying the export format.</param>
		[SecuritySafeCritical]
		public void Save(Stream output, TerminalCaptureFormat format)
		{
			Save(output, format, TerminalCaptureOptions.None);
		}

		/// <summary>
		/// Saves console screen to the specified file.
		/// </summary>
		/// <param name="path">The file path to save output in.</param>
		/// <param name="format">One of the <see cref="TerminalCaptureFormat"/> values specifying the export format.</param>
		[SecuritySafeCritical]
		public void Save(string path, TerminalCaptureFormat format)
		{
			Save(path, format, TerminalCaptureOptions.None);
		}

		#endregion

		#region Async: Bind


		private static IAsyncResult BeginAsyncOperation(bool reflection, VirtualTerminal c, AsyncOperation m, AsyncCallback callback, object state, params object[] p)
		{
			// The reflection flag is true for the Task path and false for Begin/End.
			var operation = new AsyncHelper(reflection, new AsyncHelper.Run(VirtualTerminal.RunAsyncOperation), c, m, null, callback, state, p);
			operation.Start();
			return operation;
		}

		private static object EndAsyncOperation(IAsyncResult r, VirtualTerminal c, string caller, out Exception exception, params Enum[] expected)
		{
			var operation = AsyncHelper.Check(r, c, caller, expected);
			exception = operation.Exception;
			return operation.OutValue;
		}

		private static object EndAsyncOperation(IAsyncResult r, VirtualTerminal c, string caller, params Enum[] expected)
		{
			Exception ex;
			object result = EndAsyncOperation(r, c, caller, out ex, expected);
			// The Begin/End path rethrows the operation's exception to the EndBind caller.
			if (ex != null) { throw ex; }
			return result;
		}

		/// <summary>
		/// Always false, so tasks created here do not read their exception at completion.
		/// </summary>
		private static bool RaiseEventAsync(object c, AsyncOperation operation)
		{
			return false;
		}

		private static object RunAsyncOperation(object c, Enum operation, object[] p)
		{
			var cs = (VirtualTerminal)c;

			var operationEx = (AsyncOperation)operation;
			switch (operationEx)
			{
				case AsyncOperation.Bind:
					cs.BindInternal((IShellChannelFactory)p[0]);
					return null;
			}

			// Only Bind is dispatched. Any other value means the operation enum and this switch
			// are out of step.
			throw new InvalidOperationException("Invalid asynchronous method.");
		}



		private static Task<TOut> CreateEapTask<TOut, TIn>(VirtualTerminal c, AsyncOperation operation, ResultProjection<TOut, TIn> t, object state, params object[] p)
		{
			// Create the task object to be used and the completion source that will support it.
			UnityTask<TOut, TIn> eapTask = new UnityTask<TOut, TIn>();
			eapTask.Owner = c;
			eapTask.Operation = operation;
			eapTask.Projection = t;
			eapTask.Completion = new TaskCompletionSource<TOut>(state);

			// Start the async operation.
			eapTask.ObserveException = RaiseEventAsync(eapTask.Owner, eapTask.Operation);
			// Completion is signaled through OnCompleted, which moves the operation's result or
			// error into the task.
			AsyncCallback callback = new AsyncCallback(eapTask.OnCompleted);
			IAsyncResult result = BeginAsyncOperation(true, eapTask.Owner, eapTask.Operation, callback, state, p);

			// Return the task to the caller.
			return eapTask.Completion.Task;
		}

		private static Task<TOut> CreateEapTask<TOut>(VirtualTerminal c, AsyncOperation operation, object state, params object[] p)
		{
			// With no projection, the raw result is cast straight to TOut.
			return CreateEapTask<TOut, TOut>(c, operation, null, state, p); // t == null, no projection, return result
		}

		/// <summary>
		/// Initiates an asynchronous operation to bind virtual terminal to the SSH server.
		/// </summary>
		/// <param name="factory">The object used to create <see cref="ShellChannel"/> for SSH transport.</param>
		/// <param name="callback">The callback to be called by the .NET Framework when the asynchronous operation completes.</param>
		/// <param name="state">A user-provided object that distinguishes this particular asynchronous read request from other requests.</param>
		/// <returns>Returns a System.IAsyncResult that references the asynchronous operation.</returns>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		public IAsyncResult BeginBind(IShellChannelFactory factory, AsyncCallback callback, object state)
		{
			if (factory == null)
			{
				throw new ArgumentNullException("factory");
			}

			CheckForDisposed();

			// Checked before the async start so that the error is thrown at the call site.
			// BindInternal checks again under the lock.
			if (m_channel.IsConnected)
			{
				throw new TerminalException(TerminalExceptionStatus.OperationFailure,
					"The terminal is already bound to a channel.");
			}

			return BeginAsyncOperation(false, this, AsyncOperation.Bind, callback, state, factory);
		}

		/// <summary>
		/// Initiates an asynchronous operation to bind virtual terminal to the SSH server.
		/// </summary>
		/// <param name="factory">The object used to create <see cref="ShellChannel"/> for SSH transport.</param>
		/// <param name="state">A user-provided object that distinguishes this particular asynchronous read request from other requests.</param>
		/// <returns>Returns a <see cref="Task"/> that references the asynchronous operation.</returns>
		public Task BindAsync(IShellChannelFactory factory, object state = null)
		{
			if (factory == null)
			{
				throw new ArgumentNullException("factory");
			}

			CheckForDisposed();

			if (m_channel.IsConnected)
			{
				throw new TerminalException(TerminalExceptionStatus.OperationFailure,
					"The terminal is already bound to a channel.");
			}

			// The factory is passed as p[0], which RunAsyncOperation reads back for Bind.
			return CreateEapTask<object>(this, AsyncOperation.Bind, state, factory);
		}

		/// <summary>
		/// Ends an asynchronous operation to bind virtual terminal to the SSH server.
		/// </summary>
		/// <param name="asyncResult">An <see cref="IAsyncResult"/> object returned by the <see cref="BeginBind"/> method.</param>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public void EndBind(IAsyncResult asyncResult)
		{
			// Called only to rethrow any exception from the bind. Bind has no result.
			object result = EndAsyncOperation(asyncResult, this, "Bind", AsyncOperation.Bind);
		}

		private sealed class UnityTask<T0, T1>
		{
			/// <summary>
			/// Sets the final results of <see cref="UnityTask{T0,T1}.Completion"/> when operation is completed.
			/// </summary>
			public void OnCompleted(IAsyncResult r)
			{
				try
				{
					Exception ex;
					// The out overload is used so that failures complete the task instead of being
					// thrown from the callback.
					object operation = VirtualTerminal.EndAsyncOperation(r, this.Owner, null, out ex, this.Operation);

					if (ex == null)
					{
						T0 value;

						if (this.Projection != null)
						{
							value = this.Projection((T1)operation);
						}
						else
						{
							value = (T0)operation;
						}

						this.Completion.TrySetResult(value);
					}
					else if (ex is OperationCanceledException)
					{
						this.Completion.TrySetCanceled();
					}
					else
					{
						this.Completion.TrySetException(ex);
					}
				}
				catch (OperationCanceledException)
				{
					this.Completion.TrySetCanceled();
				}
				catch (Exception e)
				{
					this.Completion.TrySetException(e);
				}

				// Reading Exception marks it as observed, so a faulted task that is never awaited
				// does not raise UnobservedTaskException.
				if (this.ObserveException)
				{
					AggregateException exception = this.Completion.Task.Exception; // suppress UnobservedTaskException event
				}
			}

			public TaskCompletionSource<T0> Completion;
			public bool ObserveException;
			public VirtualTerminal Owner;
			public AsyncOperation Operation;
			public ResultProjection<T0, T1> Projection;
		}

		private enum AsyncOperation
		{
			Bind,
		}

		private delegate TResult ResultProjection<out TResult, TSource>(TSource source);

		#endregion
	}
}
