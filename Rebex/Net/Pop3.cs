using System;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Globalization;
using System.Threading;
using System.Threading.Tasks;
using System.Collections;
using System.Security.Cryptography;

using Rebex.Mime;
using Rebex.Mail;

namespace Rebex.Net
{
	/// <summary>
	/// Implements POP3 client (RFC 1939).
	/// </summary>
	[System.Runtime.InteropServices.ComVisible(false)]
	public class Pop3 : NetworkSession, ISslNetworkSession, IDisposable
	{
		/// <summary>
		/// Port number officially assigned to POP3 service.
		/// </summary>
		/// <remarks>
		/// This constant is equal to 110.
		/// </remarks>
		public const int DefaultPort = 110;

		/// <summary>
		/// Port number officially assigned to POP3-over-Implicit-SSL service.
		/// </summary>
		/// <remarks>
		/// This constant is equal to 995.
		/// </remarks>
		public const int DefaultImplicitSslPort = 995;

		internal const string ClassName = "Pop3";


		// --------
		// settings
		// --------
		private Pop3Settings settings;                // session settings
		private ISocketFactory socketFactory;         // socket factory (proxy)


		// -------
		// network
		// -------
		private Pop3Channel session;			// connection with server
		private Pop3State state;                    // current POP3 session state
		private Pop3TransferState xferState;		// current transfer state
		private IAsyncResultNoResult asyncResult;	// current async operation
		private Rebex.Threading.ActionDispatcher syncContext;		// = null if in synchronous operation; otherwise: context to be used for event firing
		private bool busy;                          // object is busy while command is being processed
		private bool abortRequested;				// true when abort was requested


		// --------------
		// current status
		// --------------
		private int lastOperationTime;              // =Environment.TickCount last time when socket operation occurred
		private bool isConnected;                   // true if connected to a server
		private bool isAuthenticated;               // true if password is correct
		private string capabilities;                // capabilities reported by the server (one per line)
		private Pop3Extensions extensions;          // supported extensions
		private Pop3Authentication[] authMethods;   // supported authentication methods
		private Pop3Authentication[] clientAuthMethods; // copy of supported authentication methods returned to the caller


		// -------
		// details
		// -------
		private string serverInitialResponse;		// initial server response when connected
		private string apopKey;                     // key for APOP authentication
		private bool isExchange;                    // true if server seems to be Microsoft Exchange POP3 server
		private bool isExchange2000;				// true if server seems to be Microsoft Exchange 2000 POP3 server
		private bool isIES;							// true if server seems to be I&ES POP3 server
		private bool isSecured;                     // true if the connection is secured by TLS


		// ------------
		// message list
		// ------------
		private ArrayList messageList;              // list of messages available on the server (all of them)
		private ArrayList uidlList;                 // list of messages (containing their Unique IDs) available on the server (all of them)
		private Hashtable messageTable;             // sequence number -> message info table (may not be filled - depends on circumstances)
		private int listedMessageCount;             // cached number of messages
		private long listedMailboxSize;             // cached total size of mailbox


		// ------------------
		// custom commands
		// ------------------
		private int responseMode;                   // -1 = not awaiting response, 0 = single line, 1 = first line of multiline, 2 = multiline data, 3 = multiline error
		private long responseBytes;                 // bytes of multiline data read so far


		// ------
		// events	(event handler referenced by
		//			 non-null xxxEventHandler fields)
		// ------
		private TlsDebugEventHandler tlsDebugEventHandler;					// TLS debug
		private Pop3ResponseReadEventHandler responseReadEventHandler;		// command response received
		private Pop3CommandSentEventHandler commandSentEventHandler;		// command sent
		private Pop3StateChangedEventHandler stateChangedEventHandler;		// state changed
		private Pop3TransferProgressEventHandler transferProgressEventHandler;	// transfer progress reported
		private EventHandler<SslCertificateValidationEventArgs> certificateValidationEventHandler;	// peer certificate needs to be validated


		// -----
		// other
		// -----
		private Encoding encoding = Encoding.UTF8;
		private int timeout = 60000;
		private int abortTimeout = 3000;
		private object syncRoot = new object();
		private TlsDebugLevel tlsDebugLevel = TlsDebugLevel.Important;


		/// <summary>
		/// Initializes a new instance of the <see cref="Pop3"/> class.
		/// </summary>
		public Pop3()
		{
			ComponentInfo.EnsureInitialized();
			InitializeVariables();
			Settings = new Pop3Settings();
		}

		internal int ObjectId
		{
			get { return InstanceId; }
		}

		// ------
		// events
		// ------

		/// <summary>
		/// Occurs when response to command is received.
		/// </summary>
		/// <remarks>
		/// The <b>ResponseRead</b> event occurs when response to POP3 command is
		/// received. You can use <see cref="Pop3.ResponseRead"/> event
		/// handler to handle this event.
		///  
		/// <para>The <i>sender</i> parameter supplies the
		/// <see cref="Pop3"/> object that fired the event.</para>
		///  
		/// <para>The <i>e</i> parameter supplies an instance of
		/// <see cref="Pop3ResponseReadEventArgs"/> which contains the
		/// detail about the event.</para>
		/// </remarks>
		public event Pop3ResponseReadEventHandler ResponseRead
		{
			add { responseReadEventHandler += value; }
			remove { responseReadEventHandler -= value; }
		}


		/// <summary>
		/// Occurs after command was sent to the server.
		/// </summary>
		/// <remarks>
		/// The <b>CommandSent</b> event occurs after POP3 command was sent to
		/// the server, but it has not been parsed yet. You can use
		/// <see cref="Pop3.CommandSent"/> event handler to handle this event.
		///  
		/// <para>The <i>sender</i> parameter supplies the
		/// <see cref="Pop3"/> object that fired the event.</para>
		///  
		/// <para>The <i>e</i> parameter supplies an instance of
		/// <see cref="Pop3CommandSentEventArgs"/> which contains the
		/// detail about the event.</para>
		/// </remarks>
		public event Pop3CommandSentEventHandler CommandSent
		{
			add { commandSentEventHandler += value; }
			remove { commandSentEventHandler -= value; }
		}

		/// <summary>
		/// Occurs after session state has changed.
		/// </summary>
		/// <remarks>
		/// The <b>StateChanged</b> event occurs after session state has changed.
		/// You can use <see cref="Pop3.StateChanged"/> event handler to handle this event.
		///  
		/// <para>The <i>sender</i> parameter supplies the
		/// <see cref="Pop3"/> object that fired the event.</para>
		///  
		/// <para>The <i>e</i> parameter supplies an instance of
		/// <see cref="Pop3StateChangedEventArgs"/> which contains the
		/// detail about the event.</para>
		/// </remarks>
		/// <example>
		/// <code>
		/// class Sample
		/// {
		///     static void Main()
		///     {
		///         Pop3 pop3 = new Pop3();
		///         pop3.StateChanged += new Pop3StateChangedEventHandler(pop3_StateChanged);
		///     }
		/// 
		///     static void pop3_StateChanged(object sender, Pop3StateChangedEventArgs e)
		///     {
		///         Pop3 pop3 = (Pop3)sender;
		///         Console.WriteLine("Connection state: " + pop3.State.ToString());
		///     }
		/// }
		/// </code>
		/// </example>
		/// <seealso cref="Pop3State"/>
		/// <seealso cref="Pop3TransferState"/>
		/// <seealso cref="Pop3StateChangedEventArgs"/>
		/// <seealso cref="Pop3.StateChanged"/>
		public event Pop3StateChangedEventHandler StateChanged
		{
			add { stateChangedEventHandler += value; }
			remove { stateChangedEventHandler -= value; }
		}


		/// <summary>
		/// Occurs when message data transfer progress is reported.
		/// </summary>
		/// <remarks>
		/// <para>You can use <see cref="Pop3.TransferProgress"/> event
		/// handler to handle this event.</para>
		///  
		/// <para>The <i>sender</i> parameter supplies the
		/// <see cref="Pop3"/> object that fired the event.</para>
		///  
		/// <para>The <i>e</i> parameter supplies an instance of
		/// <see cref="Pop3TransferProgressEventArgs"/> which contains the
		/// transfer state, count of downloaded and total bytes.</para>
		/// </remarks>
		/// <example>
		/// <code>
		/// class Sample
		/// {
		///     static void Main()
		///     {
		///         Pop3 pop3 = new Pop3();
		///         pop3.TransferProgress += new Pop3TransferProgressEventHandler(pop3_TransferProgress);
		///     }
		/// 
		///     static void pop3_TransferProgress(object sender, Pop3TransferProgressEventArgs e)
		///     {
		///         Pop3 pop3 = (Pop3)sender;
		///         if (e.TransferState == Pop3TransferState.Downloading &amp;&amp; e.TransferredBytes == 0)
		///             Console.Write("opening");
		///         else
		///             Console.Write(".");
		///     }
		/// }
		/// </code>
		/// </example>
		/// <seealso cref="Pop3TransferState"/>
		/// <seealso cref="Pop3TransferProgressEventArgs"/>
		/// <seealso cref="Pop3.TransferProgress"/>
		public event Pop3TransferProgressEventHandler TransferProgress
		{
			add { transferProgressEventHandler += value; }
			remove { transferProgressEventHandler -= value; }
		}

		/// <summary>
		/// Occurs when remote certificate is received during TLS negotiation.
		/// </summary>
		/// <remarks>
		/// <para>You can use <see cref="Pop3.ValidatingCertificate"/> event
		/// handler to handle this event.</para>
		///  
		/// <para>The <i>sender</i> parameter supplies the
		/// <see cref="Pop3"/> object that fired the event.</para>
		///  
		/// <para>The <i>e</i> parameter supplies an instance of
		/// <see cref="SslCertificateValidationEventArgs"/> which contains a
		/// certificate that needs to be validated and providing a result.</para>
		/// 
		/// <para>The server certificate has to be validated before the authentication proceeds.
		/// Check the certificate, then set <see cref="SslCertificateValidationEventArgs.ValidationResult"/>
		/// of the <paramref name="e"/> parameter.</para>
		/// </remarks>
		/// <example>
		/// <code>
		/// class Sample
		/// {
		///     static void Main()
		///     {
		///         Pop3 pop3 = new Pop3();
		///         pop3.ValidatingCertificate += new EventHandler&lt;SslCertificateValidationEventArgs&gt;(pop3_ValidatingCertificate);
		///     }
		/// 
		///     static void pop3_ValidatingCertificate(object sender, SslCertificateValidationEventArgs e)
		///     {
		///         // perform certificate validation here
		///         // ...
		/// 
		///         // accept this certificate
		///         e.ValidationResult = X509CertificateValidationResult.Trusted;
		///     }
		/// }
		/// </code>
		/// </example>
		public event EventHandler<SslCertificateValidationEventArgs> ValidatingCertificate
		{
			add { certificateValidationEventHandler += value; }
			remove { certificateValidationEventHandler -= value; }
		}


		/// <summary>
		/// Fires the specified event, taking care of synchronization.
		/// </summary>
		void FireEvent<TEventArgs>(Rebex.Threading.EventHandler<TEventArgs> method, TEventArgs eventArgs)
		{
			// Without a captured context, or when RaiseEventsFromCurrentThread is set, handlers
			// run on the calling thread. Otherwise they are posted without waiting.
			if (syncContext == null || Settings.RaiseEventsFromCurrentThread)
				method(eventArgs);
			else
				syncContext.BeginInvoke(method, eventArgs);
		}

		/// <summary>
		/// Fires the specified event synchronously, even if the default is asynchronous, taking care of synchronization.
		/// </summary>
		void FireEventSynchronously<TEventArgs>(Rebex.Threading.EventHandler<TEventArgs> method, TEventArgs eventArgs)
		{
			// Certificate validation must finish before the handshake goes on, so here the handler
			// is sent and waited for, not posted.
			if (syncContext == null || Settings.RaiseEventsFromCurrentThread)
				method(eventArgs);
			else
				syncContext.Invoke(method, eventArgs);
		}

		/// <summary>
		/// Raises the <see cref="ResponseRead"/> event.
		/// </summary>
		/// <param name="e">A <see cref="Pop3ResponseReadEventArgs"/> that contains the event data.</param>
		protected virtual void OnResponseRead(Pop3ResponseReadEventArgs e)
		{
			if (responseReadEventHandler != null)
				responseReadEventHandler(this, e);
		}


		/// <summary>
		/// Raises the <see cref="CommandSent"/> event.
		/// </summary>
		/// <param name="e">A <see cref="Pop3CommandSentEventArgs"/> that contains the event data.</param>
		protected virtual void OnCommandSent(Pop3CommandSentEventArgs e)
		{
			if (commandSentEventHandler != null)
				commandSentEventHandler(this, e);
		}

		/// <summary>
		/// Raises the <see cref="StateChanged"/> event.
		/// </summary>
		/// <param name="e">A <see cref="Pop3StateChangedEventArgs"/> that contains the event data.</param>
		protected virtual void OnStateChanged(Pop3StateChangedEventArgs e)
		{
			if (stateChangedEventHandler != null)
				stateChangedEventHandler(this, e);
		}

		/// <summary>
		/// Fires event about state change.
		/// </summary>
		/// <param name="oldState">Previous state.</param>
		/// <param name="newState">New state.</param>
		void FireStateChanged(Pop3State oldState, Pop3State newState)
		{
			if (LogWriter != null)
				WriteLog(LogLevel.Debug, "Info", "State changed from '{0}' to '{1}'.", oldState, newState);

			if (stateChangedEventHandler != null)
				FireEvent(OnStateChanged, new Pop3StateChangedEventArgs(oldState, newState));
		}


		/// <summary>
		/// Raises the <see cref="TransferProgress"/> event.
		/// </summary>
		/// <param name="e">A <see cref="Pop3TransferProgressEventArgs"/> object that contains the download progress information.</param>
		protected virtual void OnTransferProgress(Pop3TransferProgressEventArgs e)
		{
			if (transferProgressEventHandler != null)
				transferProgressEventHandler(this, e);
		}

		/// <summary>
		/// Fires event about new bytes being read.
		/// </summary>
		/// <param name="byteCount">Total byte count read.</param>
		/// <param name="increment">Bytes read during single socket read operation.</param>
		void FireTransferProgress(long byteCount, int increment)
		{
			if (transferProgressEventHandler != null)
				FireEvent(OnTransferProgress, new Pop3TransferProgressEventArgs(xferState, byteCount, increment));
		}


		/// <summary>
		/// Fires the <see cref="CommandSent"/> event and log.
		/// </summary>
		/// <param name="cmd">POP3 command.</param>
		void FireCommandSent(string cmd)
		{
			if (LogWriter != null)
				WriteLog(LogLevel.Info, "Command", cmd);

			if (commandSentEventHandler != null) // savings
				FireEvent(OnCommandSent, new Pop3CommandSentEventArgs(cmd));
		}


		/// <summary>
		/// Fires the <see cref="ResponseRead"/> event and log.
		/// </summary>
		/// <param name="response">Response from the server.</param>
		internal void FireResponseRead(string response)
		{
			if (LogWriter != null)
				WriteLog(LogLevel.Info, "Response", response);

			if (responseReadEventHandler != null) // savings
				FireEvent(OnResponseRead, new Pop3ResponseReadEventArgs(response));
		}

		bool ISslNetworkSession.HasValidationHandler
		{
			get { return certificateValidationEventHandler != null; }
		}

		void OnValidatingCertificate(SslCertificateValidationEventArgs ea)
		{
			EventHandler<SslCertificateValidationEventArgs> eh = certificateValidationEventHandler;
			if (eh != null) eh(this, ea);
		}

		void ISslNetworkSession.FireValidatingCertificate(SslCertificateValidationEventArgs validationArgs)
		{
			// The event is raised only if a handler is attached. Without one, the verifier decides
			// on its own.
			if (((ISslNetworkSession)this).HasValidationHandler)
				FireEventSynchronously(OnValidatingCertificate, validationArgs);
		}

		/// <summary>
		/// Writes binary data to the log.
		/// </summary>
		internal void WriteLog(LogLevel level, string area, string message, byte[] data, int offset, int count)
		{
			if (LogWriter != null)
			{
				if (LogWriter.Level <= level)
					LogWriter.Write(level, GetType(), InstanceId, area, message, data, offset, count);
			}
		}

		/// <summary>
		/// Writes a message to the log, formatting it with the arguments if any are given.
		/// </summary>
		internal void WriteLog(LogLevel level, string area, string message, params object[] args)
		{
			if (LogWriter != null)
			{
				if (LogWriter.Level <= level)
				{
					string text;
					if (args == null || args.Length == 0)
						text = message;
					else
						text = string.Format(message, args);
					LogWriter.Write(level, GetType(), InstanceId, area, text);
				}
			}
		}

		/// <summary>
		/// Indicates that this object should log some information to an external logger.
		/// </summary>
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		[System.ComponentModel.Browsable(false)]
		public TlsDebugLevel TlsDebugLevel
		{
			get { return tlsDebugLevel; }
			set
			{
				// The debug level and handler are applied to an existing session immediately, so a
				// change takes effect during a connection.
				lock (this)
				{
					this.tlsDebugLevel = value;

					if (session != null)
						session.SetDebugLevel(value, this.tlsDebugEventHandler);
				}
			}
		}

		/// <summary>
		/// Occurs periodically during the connection.
		/// </summary>
		[System.ComponentModel.Browsable(false)]
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		[Obsolete("This event is deprecated. Use LogWriter instead.", false)]
		public event TlsDebugEventHandler TlsDebug
		{
			add
			{
				lock (this)
				{
					this.tlsDebugEventHandler += value;
					if (session != null)
						session.SetDebugLevel(this.tlsDebugLevel, this.tlsDebugEventHandler);
				}
			}
			remove
			{
				lock (this)
				{
					this.tlsDebugEventHandler -= value;
					if (session != null)
						session.SetDebugLevel(this.tlsDebugLevel, this.tlsDebugEventHandler);
				}
			}
		}


		/// <summary>
		/// Fires the <see cref="TlsDebug"/> event.
		/// </summary>
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		[System.ComponentModel.Browsable(false)]
		[System.Obsolete("This method is deprecated and never called. Use LogWriter instead.", false)]
		protected virtual void OnTlsDebug(TlsDebugEventArgs e)
		{
			TlsDebugEventHandler eh = this.tlsDebugEventHandler;
			if (eh != null)
				eh(this, e);
		}


		// get exclusive access to this object (to prevent calling one method from
		// two different threads at the same time)
		void Lock()
		{
			// Re-entry from the thread that owns the pending asynchronous call is allowed, so an
			// operation running asynchronously can call other public methods. Any other caller
			// gets a Pending error.
			lock (syncRoot)
			{
				// some operation can be pending
				if (asyncResult != null)
				{
					if (asyncResult.CallerThreadId == Thread.CurrentThread.ManagedThreadId)
						return;	// part of the asynchronous call

					WriteLog(LogLevel.Error, "Info", "Another operation is pending.");

					// throw exception
					throw new Pop3Exception("Another operation is pending.", Pop3ExceptionStatus.Pending);
				}

				// busy flag is set
				else if (this.busy)
				{
					WriteLog(LogLevel.Error, "Info", "Another operation is pending.");

					// throw exception
					throw new Pop3Exception("Another operation is pending.", Pop3ExceptionStatus.Pending);
				}

				// disposed object
				if (state == Pop3State.Disposed)
					throw new ObjectDisposedException(ClassName, "Pop3 object was disposed.");

				// ok, now we are busy with our own matters
				this.busy = true;
			}
		}

		// if not async, release busy flag
		void ReleaseBusyFlag()
		{
			lock (syncRoot)
			{
				// return immediately if async operating
				if (asyncResult != null)
					return;

				// generate exception if not busy (not after Lock())
				if (busy == false && state != Pop3State.Disconnected)
				{
					WriteLog(LogLevel.Error, "Info", "Pop3 object is not locked.");
					throw new InvalidOperationException("Pop3 object is not locked.");
				}

				// release busy flag
				this.busy = false;
				// The abort request ends with the operation, so an Abort aimed at one call does
				// not affect the next.
				this.abortRequested = false;
			}
		}


		// sets session transfer state (and fires an event)
		void SetTransferState(Pop3TransferState newState)
		{
			// Setting the same transfer state again fires no event. A real change fires a progress
			// event with zero bytes.
			if (xferState == newState) return;

			lock (syncRoot)
			{
				// new state
				this.xferState = newState;
			}

			// fire event
			FireTransferProgress(0, 0);
		}


		// set new state and fire event
		void SetState(Pop3State newState)
		{
			// Allowed transitions: from Disconnected only to Connecting or Disposed. Nothing
			// leaves Disposed. Once connected, Connecting is refused, and Sending is allowed only
			// from Ready.
			if (state == newState) return;

			Pop3State oldState = this.state;

			switch (oldState)
			{
				case Pop3State.Disconnected:
					if (newState != Pop3State.Connecting && newState != Pop3State.Disposed)
						throw new InvalidOperationException("Not connected to the server.");
					this.state = newState;
					FireStateChanged(oldState, newState);
					break;

				case Pop3State.Disposed:
					throw new ObjectDisposedException(ClassName);

				default:
					switch (newState)
					{
						case Pop3State.Connecting:
							throw new InvalidOperationException("Already connected to the server.");

						case Pop3State.Sending:
							if (oldState != Pop3State.Ready)
								throw new InvalidOperationException("Cannot send command to the server because the response for previous one was not received.");
							goto default;

						default:
							// all others: accept
							this.state = newState;
							FireStateChanged(oldState, newState);
							break;
					}

					break;
			}
		}


		// check if object is connected
		void CheckIsConnected()
		{
			if (isConnected == false)
				throw new InvalidOperationException("Not connected to the server.");
		}


		// check if connected and logged in (otherwise raise an exception)
		void CheckConnectedAndLoggedIn()
		{
			CheckIsConnected();

			if (isAuthenticated == false)
				throw new Pop3Exception("The operation cannot be performed before a successful login.", Pop3ExceptionStatus.LoginRequired);
		}


		/// <summary>
		/// Destroys all objects associated with this instance.
		/// </summary>
		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// Called from <see cref="Dispose()"/> and destructor. Releases unmanaged and optionally managed resources.
		/// </summary>
		/// <param name="disposing">If true, method is called from <see cref="Dispose()"/> - otherwise it's called from destructor.</param>
		protected virtual void Dispose(bool disposing)
		{
			lock (syncRoot)
			{
				if (state != Pop3State.Disposed)
				{
					Pop3State oldState = state;
					state = Pop3State.Disposed;
					if (disposing)
						FireStateChanged(oldState, Pop3State.Disposed);
				}
			}
			// Explicit disposal closes the connection and raises StateChanged. Finalization only
			// clears fields, because other managed objects may already be finalized.
			if (disposing) ReleaseResources();
			else InitializeVariables();
		}

		/// <summary>
		/// Clears internal lists, reinitializes state.
		/// </summary>
		private void ReleaseResources()
		{
			// The socket is read into a local before Abort, so a concurrent reset of the field
			// cannot cause a null dereference here.
			var socket = this.session;
			if (socket != null)
				socket.Close();

			isConnected = false;
			SetTransferState(Pop3TransferState.None);

			// After disposal, the state is not moved back to Disconnected and the fields keep
			// their values.
			if (state != Pop3State.Disposed)
			{
				SetState(Pop3State.Disconnected);

				// initialize variables
				InitializeVariables();
			}
		}

		/// <summary>
		/// Initializes all private variables out of constructor.
		/// </summary>
		private void InitializeVariables()
		{
			lock (syncRoot)
			{
				// dispose synchronization context
				if (syncContext != null)
					syncContext.Dispose();

				// networking
				session = null;
				asyncResult = null;
				syncContext = null;
				busy = false;
				abortRequested = false;

				// status
				lastOperationTime = 0;
				isConnected = false;
				isAuthenticated = false;
				capabilities = null;
				extensions = Pop3Extensions.None;
				// An empty method array, not null, keeps Array.IndexOf calls in the login paths
				// valid before a connection exists.
				authMethods = new Pop3Authentication[] { };
				clientAuthMethods = this.authMethods;

				// details
				apopKey = null;
				isExchange = false;
				isExchange2000 = false;
				isIES = false;

				// message list
				messageList = null;
				uidlList = null;
				messageTable = null;
				// -1 marks the STAT results as not yet fetched, because zero is a valid message
				// count and mailbox size.
				listedMessageCount = -1;
				listedMailboxSize = -1;

				// custom commands
				responseMode = -1;
				responseBytes = 0;

				// session parameters
				this.ServerName = null;
				this.ServerPort = 0;
				this.UserName = null;
				this.serverInitialResponse = null;

				// other
				this.isSecured = false;
			}
		}


		/// <summary>
		/// Releases the unmanaged resources used by the <see cref="Pop3"/> object and optionally releases the managed resources.
		/// </summary>
		~Pop3()
		{
			Dispose(false);
		}


		private void UpdateLastOperationTime()
		{
			// While an abort is pending, the timestamp is frozen at the moment of Abort, so the
			// abort deadline cannot be pushed back by more traffic.
			if (!abortRequested)
				lastOperationTime = Environment.TickCount;
		}


		// check for timeout
		internal void CheckTimeout()
		{
			lock (syncRoot)
			{
				// The unchecked subtraction stays correct when Environment.TickCount wraps, about
				// every 24.9 days. For example, from int.MaxValue - 10 to int.MinValue + 20, the
				// difference comes out as 31 ms.
				int timeWaiting = unchecked(Environment.TickCount - lastOperationTime);
				// A timeout of -1 (infinite) skips this check. The abort check below still
				// applies.
				if (timeout > 0)
				{
					// check Timeout
					if (timeWaiting > timeout)
						throw new Pop3Exception("Timeout exceeded.", Pop3ExceptionStatus.Timeout);
				}

				// check abortRequested, abortTimeout
				if (abortRequested && abortTimeout > 0)
				{
					// check AbortTimeout
					if (timeWaiting > abortTimeout)
						throw new Pop3Exception("The operation was aborted.", Pop3ExceptionStatus.OperationAborted);
				}
			}
		}


		internal bool IsAbortRequested
		{
			get { return this.abortRequested; }
		}

		// check for timeout
		internal void CheckTimeout(IAsyncResult ar)
		{
			// Waits in 50 ms slices, so timeout and abort are checked while an asynchronous result
			// is outstanding.
			while (!ar.AsyncWaitHandle.WaitOne(50, true))
				CheckTimeout();
		}



		private void FilterException(Exception e)
		{
			// log the exception
			if (LogWriter != null)
				WriteLog(LogLevel.Error, "Info", e.ToString());

			// throw exception
			if (state == Pop3State.Disposed && !(e is ObjectDisposedException))
				throw new Pop3Exception("Pop3 object was disposed while an operation was in progress.", e, Pop3ExceptionStatus.OperationFailure);
		}


		static IAsyncResult BeginInvokeCore(bool isInternal, Pop3 pop3, OPERATION operation, AsyncCallback callback, object state, params object[] args)
		{
			// allow final method to call sub-methods synchronously
			if (pop3 != null)
				return pop3.BeginInvokeCore(isInternal, operation, callback, state, args);

			var result = new IAsyncResultNoResult(isInternal, DoOperation, null, operation, null, callback, state, args);
			result.Execute();
			return result;
		}

		// check busyness, remember async state
		IAsyncResult BeginInvokeCore(bool isInternal, OPERATION operation, AsyncCallback callback, object state, params object[] args)
		{
			lock (syncRoot)
			{
				// some operation can be pending
				if (asyncResult != null || busy)
				{
					// throw exception
					throw new Pop3Exception("Another operation is pending.", Pop3ExceptionStatus.Pending);
				}

				// object has been disposed
				if (this.state == Pop3State.Disposed)
					throw new ObjectDisposedException(ClassName, "Pop3 object was disposed.");

				try
				{
					// create new asynchronous result
					var ar = new IAsyncResultNoResult(isInternal, DoOperation, this, operation, null, callback, state, args);
					this.busy = true;

					asyncResult = ar;
					this.syncContext = new Rebex.Threading.ActionDispatcher();

					ar.Execute();
					return ar;
				}
				catch
				{
					// If the start fails, the context is cleared and the exception propagates.
					this.syncContext = null;
					throw;
				}
			}
		}

		// checks asynchronous operation result and releases internal variables
		static object EndInvokeCore(IAsyncResult iar, Pop3 pop3, string functionName, out Exception asyncEx, params Enum[] operations)
		{
			IAsyncResultNoResult ar = IAsyncResultNoResult.Unwrap(iar, pop3, functionName, operations);

			if (pop3 != null)
			{
				lock (pop3.syncRoot)
				{
					// EndInvokeCore clears busy, abort and async state for the whole operation,
					// including the nested calls that ReleaseBusyFlag skipped.
					if (pop3.syncContext != null) pop3.syncContext.Dispose();
					pop3.asyncResult = null;
					pop3.busy = false;
					pop3.abortRequested = false;
					pop3.syncContext = null;
				}
			}

			asyncEx = ar.AsyncException;
			return ar.AsyncResult;
		}


		// checks asynchronous operation result and releases internal variables
		static object EndInvokeCore(IAsyncResult iar, Pop3 pop3, string functionName, params Enum[] operations)
		{
			Exception asyncEx;
			var retVal = EndInvokeCore(iar, pop3, functionName, out asyncEx, operations);

			// raise exception if some has occurred in async call
			if (asyncEx != null)
			{
				// pass clone of Pop3Exception (do not preserve stack trace)
				var pae = asyncEx as Pop3Exception;
				// A Pop3Exception is rethrown as a copy so that its status is kept. Any other
				// exception is wrapped with AsyncError status.
				if (pae != null)
					throw new Pop3Exception(pae);

				// other exceptions, wrap it up into Pop3Exception
				throw new Pop3Exception("Asynchronous call exception.", asyncEx, Pop3ExceptionStatus.AsyncError);
			}

			return retVal;
		}

		static bool IsRunContinuationsAsynchronously(object pop3, OPERATION operation)
		{
			return false;
		}


		/// <summary>
		/// Requests the pending operation to be aborted.
		/// </summary>
		public void Abort()
		{
			lock (syncRoot)
			{
				// Abort only flags the running operation. The operation sees the flag through
				// CheckTimeout or the explicit checks and then fails with OperationAborted.
				if (!busy)
				{
					WriteLog(LogLevel.Info, "Info", "Not aborting operation, nothing to abort.");
					return;
				}

				if (abortRequested)
				{
					WriteLog(LogLevel.Info, "Info", "Already aborting operation.");
					return;
				}

				WriteLog(LogLevel.Info, "Info", "Aborting operation.");
				// The timestamp is refreshed before the flag is set, so AbortTimeout is counted
				// from this call.
				UpdateLastOperationTime();
				abortRequested = true;
			}
		}


		// sends a command and reads the status line of the response
		private string SendCommandReadResponse(string command, bool multiline, bool allowError)
		{
			SendCommandLine(command, null);
			string status;
			return ReadStatusResponse(multiline, allowError, out status);
		}

		private string SendCommandReadResponse(string command, bool multiline)
		{
			SendCommandLine(command, null);
			string status;
			return ReadStatusResponse(multiline, false, out status);
		}

		// sends a command that is logged as logText and reads the status line of the response
		private string SendCommandReadResponse(string command, string logText, bool multiline)
		{
			SendCommandLine(command, logText);
			string status;
			return ReadStatusResponse(multiline, false, out status);
		}

		private static void CheckCommandArgument(string value, string paramName)
		{
			// CR or LF inside an argument would let one call send several protocol commands, so
			// such values are refused.
			if (value != null && value.IndexOfAny(new char[] { '\r', '\n' }) >= 0)
				throw new ArgumentException("Value cannot contain line breaks.", paramName);
		}

		// sends a command line to the server
		private void SendCommandLine(string command, string logText)
		{
			try
			{
				// Switching to Sending throws unless the state is Ready, which prevents a second
				// command before the previous reply was read.
				SetState(Pop3State.Sending);
				UpdateLastOperationTime();

				// Every command ends with CRLF and is encoded with the current Encoding, which
				// also applies to user names and passwords.
				byte[] data = encoding.GetBytes(command + "\r\n");
				session.SendData(data);

				// When logText is given it replaces the command in logs and events, so secrets
				// never reach them.
				if (logText != null)
					FireCommandSent(logText);
				else
					FireCommandSent(command);

				SetState(Pop3State.Reading);
			}
			catch (Pop3Exception ex)
			{
				// Only a closed connection releases the session. Other protocol errors leave it
				// usable.
				if (ex.Status == Pop3ExceptionStatus.ConnectionClosed)
					ReleaseResources();
				throw;
			}
			catch (SocketException ex)
			{
				ReleaseResources();
				throw new Pop3Exception(ex.Message, ex, Pop3ExceptionStatus.SocketError);
			}
		}

		// reads a single line from the server
		private string ReadLine()
		{
			try
			{
				if (state == Pop3State.Disposed)
					throw new ObjectDisposedException(ClassName);

				UpdateLastOperationTime();

				int bytesRead;
				string line = session.ReceiveLine(out bytesRead);
				return line;
			}
			catch (Pop3Exception ex)
			{
				if (ex.Status == Pop3ExceptionStatus.ConnectionClosed)
					ReleaseResources();
				throw;
			}
			catch (SocketException ex)
			{
				ReleaseResources();
				throw new Pop3Exception(ex.Message, ex, Pop3ExceptionStatus.SocketError);
			}
		}

		// reads a status line (+OK, + or -ERR) and returns the text following the status
		private string ReadStatusResponse(bool multiline, bool allowError, out string status)
		{
			string response = ReadLine();
			FireResponseRead(response);

			// A status line needs at least two characters, because a "+" reply must be followed by
			// a space. Shorter replies are protocol violations.
			if (response.Length < 2)
				throw new Pop3Exception("Invalid POP3 response.", Pop3ExceptionStatus.ServerProtocolViolation);

			if (response[0] == '+')
			{
				// "+OK" is returned without its prefix and trimmed. A bare "+ " is a SASL
				// continuation, and its remainder, such as a base64 challenge, is returned. For "+
				// PDEyMz4=", the result is "PDEyMz4=".
				if (response.StartsWith("+OK"))
				{
					status = "+OK";
					response = response.Substring(3);
				}
				else if (response[1] == ' ')
				{
					status = "+";
					response = response.Substring(2);
				}
				else
				{
					throw new Pop3Exception("Invalid POP3 response.", Pop3ExceptionStatus.ServerProtocolViolation);
				}

				// A multiline reply moves the state to Downloading. Only reading the terminating
				// dot returns it to Ready.
				if (!multiline)
					SetState(Pop3State.Ready);
				else
					SetState(Pop3State.Downloading);

				return response.Trim();
			}

			if (response.StartsWith("-ERR"))
			{
				response = response.Substring(4).Trim();
				// An empty -ERR text is replaced, so the exception message is never blank.
				if (response.Length == 0)
					response = "Unknown error.";

				// The state returns to Ready before the error is returned or thrown, so the
				// session can send the next command.
				SetState(Pop3State.Ready);

				if (allowError)
				{
					status = "-ERR";
					// With allowError, -ERR produces null instead of an exception.
					// ReadCapabilities uses this to treat a rejected CAPA as "no capabilities".
					return null;
				}

				throw new Pop3Exception(response, Pop3ExceptionStatus.ProtocolError);
			}

			throw new Pop3Exception("Invalid POP3 response.", Pop3ExceptionStatus.ServerProtocolViolation);
		}

		// reads a line of multiline response; returns null at the terminating line
		private string ReadDataLine(out int bytesRead)
		{
			if (state == Pop3State.Disposed)
				throw new ObjectDisposedException(ClassName);

			UpdateLastOperationTime();

			string line;
			try
			{
				line = session.ReceiveLine(out bytesRead);
				WriteLog(LogLevel.Debug, "Response", "{0}", line);
			}
			catch (Pop3Exception ex)
			{
				if (ex.Status == Pop3ExceptionStatus.ConnectionClosed)
					ReleaseResources();
				throw;
			}
			catch (SocketException ex)
			{
				ReleaseResources();
				throw new Pop3Exception(ex.Message, ex, Pop3ExceptionStatus.SocketError);
			}

			// A data line is never empty, since even a blank body line carries at least its CRLF
			// through session.ReadLine. An empty result means the framing broke.
			if (line.Length == 0)
				throw new Pop3Exception("Invalid POP3 response.", Pop3ExceptionStatus.ServerProtocolViolation);

			// Dot-stuffing rule: a lone "." ends the data and the state returns to Ready. Any
			// other leading dot is removed, so "..x" is returned as ".x".
			if (line[0] == '.')
			{
				if (line.Length == 1)
				{
					SetState(Pop3State.Ready);
					return null;
				}

				return line.Substring(1);
			}

			return line;
		}

		// reads multiline message data into the output stream
		private long ReadMessageData(Stream output)
		{
			try
			{
				SetTransferState(Pop3TransferState.Downloading);

				Pop3DataStream stream = new Pop3DataStream(output);
				stream.IsExchange2000 = isExchange2000;

				long byteCount = 0;
				do
				{
					if (state == Pop3State.Disposed)
						throw new ObjectDisposedException(ClassName);

					UpdateLastOperationTime();

					// Invalid line endings are tolerated for Exchange servers or when the setting
					// asks for it.
					int bytesRead = session.ReceiveDataBlock(stream, isExchange || Settings.IgnoreInvalidEndings);
					byteCount += bytesRead;
					// Progress is reported only when bytes arrived, and carries the running total
					// and the size of this read.
					if (bytesRead > 0)
						FireTransferProgress(byteCount, bytesRead);
				}
				while (!stream.IsComplete);

				// Transfer and session states are restored before the stream is flushed and
				// finished, so an error in the output stream comes after the session is back in
				// Ready.
				SetTransferState(Pop3TransferState.None);
				SetState(Pop3State.Ready);

				stream.Flush();
				stream.Finish();
				return byteCount;
			}
			catch (Pop3Exception ex)
			{
				if (ex.Status == Pop3ExceptionStatus.ConnectionClosed)
					ReleaseResources();
				// The transfer state is reset even when the connection stays open, so a failed
				// download does not leave Downloading set.
				SetTransferState(Pop3TransferState.None);
				throw;
			}
			catch (SocketException ex)
			{
				ReleaseResources();
				throw new Pop3Exception(ex.Message, ex, Pop3ExceptionStatus.SocketError);
			}
			catch
			{
				SetTransferState(Pop3TransferState.None);
				throw;
			}
		}


		/// <summary>
		/// Establishes the session with the intended POP3 server.
		/// </summary>
		/// <param name="serverName">POP3 server name.</param>
		/// <returns>Server greeting.</returns>
		[AsyncMethod]
		public string Connect(string serverName)
		{
			return ConnectCore(serverName, DefaultPort, null, SslMode.None);
		}

		/// <summary>
		/// Establishes the session with the intended POP3 server.
		/// </summary>
		/// <param name="serverName">POP3 server name.</param>
		/// <param name="serverPort">POP3 server listening port.</param>
		/// <returns>Server greeting.</returns>
		[AsyncMethod]
		public string Connect(string serverName, int serverPort)
		{
			return ConnectCore(serverName, serverPort, null, SslMode.None);
		}

		[System.ComponentModel.Browsable(false)]
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		[System.Obsolete("This overload of the Connect method is deprecated. Please use another variant and specify parameters using Settings object instead.", false)]
		[AsyncMethod(OldStyleOnly = true)]
		public string Connect(string serverName, int serverPort, TlsParameters parameters, Pop3Security security)
		{
			return ConnectCore(serverName, serverPort, parameters, (SslMode)security);
		}

		/// <summary>
		/// Establishes the session with the intended POP3 server.
		/// </summary>
		/// <param name="serverName">POP3 server name.</param>
		/// <param name="security"><see cref="SslMode"/> to use.</param>
		/// <returns>Server greeting.</returns>
		[AsyncMethod]
		public string Connect(string serverName, SslMode security)
		{
			return ConnectCore(serverName, 0, null, security);
		}

		/// <summary>
		/// Establishes the session with the intended POP3 server.
		/// </summary>
		/// <param name="serverName">POP3 server name.</param>
		/// <param name="serverPort">POP3 server listening port.</param>
		/// <param name="security"><see cref="SslMode"/> to use.</param>
		/// <returns>Server greeting.</returns>
		[AsyncMethod]
		public string Connect(string serverName, int serverPort, SslMode security)
		{
			return ConnectCore(serverName, serverPort, null, security);
		}

		[AsyncMethod]
		internal string ConnectCore(string serverName, int serverPort, TlsParameters parameters, SslMode security)
		{
			// check serverName parameter
			if (serverName == null)
				throw new ArgumentNullException("serverName");

			// check serverName string
			serverName = serverName.Trim();
			// The host name is trimmed first, so a name made of spaces is reported as empty.
			if (serverName.Length == 0)
				throw new ArgumentException("Hostname cannot be empty.", "serverName");

			// use default port if not specified
			if (serverPort == 0)
				serverPort = security != SslMode.Implicit ? DefaultPort : DefaultImplicitSslPort;

			// check serverName string validity
			if (!ProxySocket.IsValidHost(serverName))
				throw new ArgumentException("Hostname is invalid.", "serverName");

			// check serverPort parameter
			if (serverPort < IPEndPoint.MinPort + 1 || serverPort > IPEndPoint.MaxPort)
				throw Utils.CreateOutOfRangeException("serverPort", serverPort, "Port is out of range of valid values.");

			return InternalConnect(serverName, serverPort, parameters, security);
		}

		private string InternalConnect(string serverName, int serverPort, TlsParameters parameters, SslMode security)
		{
			Lock();
			try
			{
				try
				{
					SetState(Pop3State.Connecting);
					UpdateLastOperationTime();

					WriteLog(LogLevel.Info, "Info", "Connecting to {0}:{1} using {2} {3}.", serverName, serverPort, ClassName, ComponentInfo.GetVersion(GetType()));

					if (socketFactory != null)
						WriteLog(LogLevel.Info, "Info", "Using proxy {0}.", socketFactory);

					ServerName = serverName;
					ServerPort = serverPort;

					// With no proxy or a SOCKS4 proxy, some host names are resolved to several
					// addresses up front, so each one can be tried in turn. In every other case
					// the single host name is passed through unchanged.
					IList<string> addresses = GetConnectAddresses(socketFactory, serverName, serverPort);
					int index = 0;
					bool connected = false;
					do
					{
						string address = addresses[index];
						if (addresses.Count > 0)
						{
							if (index == 0)
								WriteLog(LogLevel.Info, "Info", "Connecting to {0}.", address);
							else
								WriteLog(LogLevel.Info, "Info", "Reconnecting to {0}.", address);
						}

						// Each attempt gets a fresh Pop3Channel. The field always points at
						// the attempt in progress, and a server that closed one connection does
						// not affect the next.
						session = new Pop3Channel(this, socketFactory, address, serverPort);
						index++;
						// Only the last address lets a "connection closed" failure escape. Earlier
						// addresses swallow that status and fall through to the next address.
						bool isLastAddress = index == addresses.Count;

						// SecureImplicitly returns false only when the server closed the
						// connection during the handshake and another address remains. In that
						// case the loop goes on without reading a greeting.
						if (security == SslMode.Implicit && !SecureImplicitly(parameters, isLastAddress))
						{
							WriteLog(LogLevel.Info, "Info", "Connection closed by the server.");
						}
						else
						{
							// Polls in one-second steps, with the argument in microseconds, so
							// CheckTimeout can enforce Timeout and AbortTimeout while the greeting
							// is awaited.
							while (!session.Poll(1000000))
								CheckTimeout();

							try
							{
								SetState(Pop3State.Reading);
								string status;
								serverInitialResponse = ReadStatusResponse(false, false, out status);
								connected = true;
							}
							catch (Pop3Exception ex)
							{
								// The "continue" here returns to the do-while condition. Since
								// connected is still false, the loop moves to the next address.
								if (!isLastAddress && ex.Status == Pop3ExceptionStatus.ConnectionClosed)
									continue;
								throw;
							}
						}
					}
					while (!connected);

					// The server type is guessed from the greeting text alone. isExchange makes
					// message reads tolerate invalid line endings, isExchange2000 is passed to the
					// data stream, and isIES changes the line count sent with TOP. A greeting that
					// merely mentions these names turns on the same behaviour.
					isExchange = serverInitialResponse.IndexOf("Exchange Server") >= 0;
					isExchange2000 = serverInitialResponse.IndexOf("Exchange 2000") >= 0;
					isIES = serverInitialResponse.IndexOf("I&ES Mail Server") >= 0;

					// The first angle-bracketed token in the greeting becomes the APOP key,
					// brackets included, because APOP hashes the key exactly as the server sent
					// it. For example, in "+OK ready <123.456@host>" the key is "<123.456@host>".
					Regex regex = new Regex("(<[^>]+>)");
					Match match = regex.Match(serverInitialResponse);
					if (match.Success && match.Groups.Count == 2)
					{
						apopKey = match.Groups[1].Value;
						// A key of two characters or fewer can only be "<" plus ">" with nothing
						// inside. Treating it as absent means APOP is not offered on an empty
						// timestamp.
						if (apopKey.Length <= 2)
							apopKey = null;
					}

					// Capabilities must be read before isConnected is set and before STLS is sent.
					// StartTls reads them again after the handshake, because a server may
					// advertise different methods once the link is encrypted.
					ReadCapabilities();
					isConnected = true;

					if (security == SslMode.Explicit)
						StartTls(parameters);

					// On success the busy flag is released here. Every failure path goes through
					// ReleaseResources, which resets it.
					ReleaseBusyFlag();
					return serverInitialResponse;
				}
				catch (ProxySocketException ex)
				{
					ReleaseResources();

					Pop3ExceptionStatus status;
					// Proxy failure causes map to Pop3 statuses. Unknown causes become
					// SocketError.
					switch (ex.Status)
					{
						case ProxySocketExceptionStatus.ConnectFailure:
							status = Pop3ExceptionStatus.ConnectFailure;
							break;
						case ProxySocketExceptionStatus.NameResolutionFailure:
							status = Pop3ExceptionStatus.NameResolutionFailure;
							break;
						case ProxySocketExceptionStatus.ProxyNameResolutionFailure:
							status = Pop3ExceptionStatus.ProxyNameResolutionFailure;
							break;
						case ProxySocketExceptionStatus.ConnectionClosed:
							status = Pop3ExceptionStatus.ConnectionClosed;
							break;
						default:
							status = Pop3ExceptionStatus.SocketError;
							break;
					}

					throw new Pop3Exception(ex.Message, ex, status);
				}
				catch (SocketException ex)
				{
					ReleaseResources();
					throw new Pop3Exception(ex.Message, ex, Pop3ExceptionStatus.SocketError);
				}
				catch
				{
					ReleaseResources();
					throw;
				}
			}
			catch (Exception ex)
			{
				FilterException(ex);
				throw;
			}
		}

		// gets the list of addresses to try when connecting
		private static string[] GetConnectAddresses(ISocketFactory factory, string serverName, int serverPort)
		{
			Proxy proxy = factory as Proxy;

			bool resolve;
			if (factory == null || (proxy != null && (proxy.ProxyType == ProxyType.None || proxy.ProxyType == ProxyType.Socks4)))
			{
				// Resolution is keyed purely on the host name. A name containing "office365." or
				// ending in "outlook.com" is expanded into its resolved address list. For
				// "outlook.office365.com", every address that NetworkHelper returns is tried in
				// order.
				resolve = serverName.IndexOf("office365.", StringComparison.OrdinalIgnoreCase) >= 0
					|| serverName.EndsWith("outlook.com", StringComparison.OrdinalIgnoreCase);
			}
			else
			{
				resolve = false;
			}

			if (!resolve)
				return new string[] { serverName };

			// The result may contain several addresses. Callers index it from 0 and compare the
			// index with Count to detect the last address.
			IList<IPAddress> addresses = NetworkHelper.ResolveHostAddresses(serverName, serverPort);
			string[] result = new string[addresses.Count];
			for (int i = 0; i < result.Length; i++)
				result[i] = addresses[i].ToString();

			return result;
		}

		// negotiates TLS right after connecting; returns false if the server closed the connection and another address can be tried
		private bool SecureImplicitly(TlsParameters parameters, bool isLastAddress)
		{
			// The debug handler is set before negotiation so that handshake messages are already
			// reported to it.
			session.SetDebugLevel(tlsDebugLevel, tlsDebugEventHandler);
			parameters = PrepareTlsParameters(parameters);

			try
			{
				session.UpgradeToTls(parameters);
			}
			catch (TlsException ex)
			{
				// The exception is rethrown as a new TlsException that wraps the original, so the
				// connect loop sees one consistent exception type.
				if (!isLastAddress && ex.Status == NetworkSessionExceptionStatus.ConnectionClosed)
					return false;

				throw new TlsException(ex.Message, ex);
			}

			isSecured = true;
			return true;
		}

		/// <summary>
		/// Terminates connection with POP3 server.
		/// </summary>
		/// <param name="rollbackChanges">Indicates whether to send 'RSET' command before 'QUIT' command.</param>
		/// <returns>Server reply.</returns>
		[AsyncMethod]
		public string Disconnect(bool rollbackChanges)
		{
			return InternalDisconnect(rollbackChanges);
		}

		private string InternalDisconnect(bool rollbackChanges)
		{
			Lock();
			try
			{
				// Disconnect on an already disconnected object returns an empty string and sends
				// nothing.
				if (state == Pop3State.Disconnected)
				{
					ReleaseBusyFlag();
					return "";
				}

				try
				{
					try
					{
						// QUIT is sent only from Ready. In the middle of a transfer the connection
						// is simply closed.
						if (state == Pop3State.Ready)
						{
							// RSET is sent only when requested and only after a login, because the
							// protocol accepts it only in the transaction state.
							if (rollbackChanges && isAuthenticated)
								SendCommandReadResponse("RSET", false);

							return SendCommandReadResponse("QUIT", true);
						}
					}
					catch (InvalidOperationException)
					{
					}
					catch (Pop3Exception)
					{
					}
				}
				finally
				{
					// The connection is always released, whether QUIT succeeded, failed or was
					// skipped.
					ReleaseResources();
				}

				return "";
			}
			catch (Exception ex)
			{
				FilterException(ex);
				throw;
			}
		}

		// gets the argument of the specified capability or null if not supported
		private string GetCapability(string name)
		{
			// The pattern is anchored per line (Multiline) and matched case-insensitively. For the
			// line "SASL PLAIN LOGIN", GetCapability("SASL") returns "PLAIN LOGIN". A bare "STLS"
			// line yields an empty string, not null, so a capability without arguments still
			// counts as present.
			string pattern = string.Format(CultureInfo.InvariantCulture, "^{0}(?:\\x20(.*))?$", name);
			Regex regex = new Regex(pattern, RegexOptions.IgnoreCase | RegexOptions.Multiline);
			Match match = regex.Match(capabilities);
			if (!match.Success)
				return null;

			// "$1" is empty when the optional group did not match. Only a missing line produces
			// null.
			return match.Result("$1");
		}

		// reads server capabilities and determines supported authentication methods
		private void ReadCapabilities()
		{
			string response = SendCommandReadResponse("CAPA", true, true);

			ArrayList methods = new ArrayList();
			// ClearText (USER/PASS) is always listed, so even a server without CAPA yields at
			// least one method.
			methods.Add(Pop3Authentication.ClearText);

			bool disableApop = settings.DisableApopAuthentication;
			// When CAPA is rejected, APOP is also suppressed for greetings that end in ">" or
			// start with the listed server banners. In those cases a timestamp in the greeting is
			// not treated as proof of APOP support.
			disableApop |= response == null && serverInitialResponse.EndsWith(">");
			disableApop |= response == null && serverInitialResponse.StartsWith("Microsoft Windows POP3 Service");
			disableApop |= response == null && serverInitialResponse.StartsWith("Lotus Notes POP3 server version X2.0");

			if (response == null)
			{
				capabilities = "";
			}
			else
			{
				long byteCount = 0;
				StringBuilder sb = new StringBuilder();
				int bytesRead;
				string line;
				while ((line = ReadDataLine(out bytesRead)) != null)
				{
					if (bytesRead > 0)
					{
						byteCount += bytesRead;
						FireTransferProgress(byteCount, bytesRead);
					}

					sb.Append(line);
					sb.Append('\n');
				}

				capabilities = sb.ToString();

				if (GetCapability("STLS") != null)
					extensions |= Pop3Extensions.ExplicitSecurity;

				string implementation = GetCapability("IMPLEMENTATION");
				string sasl = GetCapability("SASL");

				if (implementation == "QuarkMail Server")
					disableApop = true;

				if (sasl != null)
				{
					// Padding with spaces on both sides lets each mechanism be matched as a whole
					// word. " PLAIN " therefore does not match inside a longer name such as
					// "XPLAIN".
					sasl = " " + sasl.ToUpper(CultureInfo.InvariantCulture) + " ";

					if (sasl.IndexOf(" CRAM-MD5 ") >= 0)
						methods.Add(Pop3Authentication.CramMD5);

					if (sasl.IndexOf(" DIGEST-MD5 ") >= 0)
						methods.Add(Pop3Authentication.DigestMD5);

					// PLAIN and LOGIN are not offered when IMPLEMENTATION equals this exact
					// string, even if SASL advertises them.
					if (sasl.IndexOf(" PLAIN ") >= 0 && implementation != "Ipswitch_IMail_8.0")
						methods.Add(Pop3Authentication.Plain);

					if (sasl.IndexOf(" LOGIN ") >= 0 && implementation != "Ipswitch_IMail_8.0")
						methods.Add(Pop3Authentication.Login);

					if (sasl.IndexOf(" NTLM ") >= 0)
						methods.Add(Pop3Authentication.Ntlm);

					if (sasl.IndexOf(" GSSAPI ") >= 0)
						methods.Add(Pop3Authentication.GssApi);
				}
			}

			if (apopKey != null && !disableApop)
			{
				// APOP is inserted at index 0, ahead of every SASL method, so it is listed first
				// in the supported methods.
				methods.Insert(0, Pop3Authentication.APop);
				extensions |= Pop3Extensions.APop;
			}

			authMethods = (Pop3Authentication[])methods.ToArray(typeof(Pop3Authentication));
			// Callers receive a clone, so changes to the returned array cannot alter authMethods,
			// which login decisions read.
			clientAuthMethods = (Pop3Authentication[])authMethods.Clone();
		}

		[AsyncMethod(OldStyleOnly = true)]
		[System.Obsolete("This overload of the Secure method is deprecated. Please use another variant and specify parameters using Settings object instead.", false)]
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		[System.ComponentModel.Browsable(false)]
		public void Secure(TlsParameters parameters)
		{
			InternalSecure(parameters);
		}

		private void InternalSecure(TlsParameters parameters)
		{
			Lock();
			try
			{
				try
				{
					CheckIsConnected();
					StartTls(parameters);
				}
				catch (Exception ex)
				{
					FilterException(ex);
					throw;
				}
			}
			finally
			{
				ReleaseBusyFlag();
			}
		}

		/// <summary>
		/// Switches existing connection to secure connection by using TLS (if server supports it).
		/// </summary>
		[AsyncMethod]
		public void Secure()
		{
			InternalSecure(null);
		}

		private TlsParameters PrepareTlsParameters(TlsParameters parameters)
		{
			// Caller-supplied parameters are cloned before the common name and verifier are
			// changed, so the caller's object is never modified.
			if (parameters == null)
				parameters = settings.GetTlsParameters();
			else
				parameters = parameters.Clone();

			NetworkHelper.CheckTlsParameters<Pop3Exception>(parameters, Pop3ExceptionStatus.OperationFailure);

			// When no common name is given, the host name passed to Connect is used to validate
			// the server certificate.
			if (parameters.CommonName == null || parameters.CommonName.Length == 0)
				parameters.CommonName = ServerName;

			// The verifier is wrapped so that certificate validation can be routed through the
			// ValidatingCertificate event of this object.
			parameters.CertificateVerifier = new CertificateVerifierWrapper(this, parameters.CertificateVerifier);
			return parameters;
		}

		// upgrades the connection to TLS using the STLS command
		private void StartTls(TlsParameters parameters)
		{
			// Parameters are prepared before STLS is sent, so a validation error in them is raised
			// without changing the protocol state.
			parameters = PrepareTlsParameters(parameters);
			session.SetDebugLevel(tlsDebugLevel, tlsDebugEventHandler);

			// STLS must succeed before negotiation starts. Its -ERR reply throws, and in that case
			// no handshake is attempted.
			SendCommandReadResponse("STLS", false, false);
			session.UpgradeToTls(parameters);

			ReadCapabilities();
			isSecured = true;
		}

		// computes APOP digest of the key followed by the password
		private static string ComputeApopDigest(byte[] password, byte[] key)
		{
			// The APOP digest covers key bytes followed by password bytes and is written as
			// lowercase hex. For key "<1.2@h>" and password "pw", MD5 runs over "<1.2@h>pw",
			// giving a 32-character hex string.
			byte[] data = new byte[key.Length + password.Length];
			Array.Copy(key, 0, data, 0, key.Length);
			Array.Copy(password, 0, data, key.Length, password.Length);

			using (MD5 md5 = MD5.Create())
			{
				byte[] hash = md5.ComputeHash(data);
				return BitConverter.ToString(hash).Replace("-", "").ToLower(CultureInfo.InvariantCulture);
			}
		}

		private void Authenticate(string userName, string password, Pop3Authentication method, GssApiProvider provider)
		{
			string user = userName;
			string response;

			switch (method)
			{
				case Pop3Authentication.APop:
					{
						CheckCommandArgument(user, "userName");

						string digest;
						// Without a key, "-" is sent in place of a digest, so the server rejects
						// the login instead of receiving a hash of nothing.
						if (apopKey == null)
							digest = "-";
						else
							digest = ComputeApopDigest(encoding.GetBytes(password), encoding.GetBytes(apopKey));

						SendCommandReadResponse("APOP " + user + " " + digest, false, false);
						break;
					}

				case Pop3Authentication.Plain:
					{
						SendCommandReadResponse("AUTH PLAIN", false, false);
						// The SASL PLAIN form is an empty authorization id, then NUL, user, NUL,
						// password, all base64-encoded. For user "a" and password "b", the bytes
						// "\0a\0b" encode to "AGEAYg==".
						string plain = "\0" + user + "\0" + password;
						byte[] plainBytes = encoding.GetBytes(plain);
						plain = Convert.ToBase64String(plainBytes, 0, plainBytes.Length);
						// The log and the CommandSent event show asterisks of the same length as
						// the encoded secret, never the secret itself.
						SendCommandReadResponse(plain, "".PadRight(plain.Length, '*'), false);
						break;
					}

				case Pop3Authentication.Login:
					{
						SendCommandReadResponse("AUTH LOGIN", false, false);

						byte[] userBytes = encoding.GetBytes(user);
						user = Convert.ToBase64String(userBytes, 0, userBytes.Length);
						SendCommandReadResponse(user, "".PadRight(user.Length, '*'), false);

						byte[] passwordBytes = encoding.GetBytes(password);
						password = Convert.ToBase64String(passwordBytes, 0, passwordBytes.Length);
						SendCommandReadResponse(password, "".PadRight(password.Length, '*'), false);
						break;
					}

				case Pop3Authentication.DigestMD5:
					try
					{
						response = SendCommandReadResponse("AUTH DIGEST-MD5", false, false);
						Rebex.Security.Cryptography.DigestMD5Authentication digestAuth = new Rebex.Security.Cryptography.DigestMD5Authentication(response, "pop3");
						string reply = digestAuth.GetResponse(user, password);
						reply = SendCommandReadResponse(reply, false);
						// The server's rspauth is checked before the final empty line is sent, so
						// a server that cannot prove it knows the password fails the login.
						if (!digestAuth.VerifyServerResponse(reply))
							throw new Pop3Exception("Bad DIGEST-MD5 response was received from the server.", Pop3ExceptionStatus.OperationFailure);

						// DIGEST-MD5 ends with an empty client line, which answers the server's
						// second challenge.
						SendCommandReadResponse("", false);
					}
					catch (CryptographicException ex)
					{
						throw new Pop3Exception(ex.Message, ex, Pop3ExceptionStatus.OperationFailure);
					}
					break;

				case Pop3Authentication.CramMD5:
					{
						// CRAM-MD5 is refused when only FIPS algorithms are allowed, because it
						// depends on HMAC-MD5.
						if (Rebex.Security.Cryptography.CryptoHelper.UseFipsAlgorithmsOnly)
							throw new Pop3Exception("CramMD5 not supported in FIPS-compliant mode.", Pop3ExceptionStatus.OperationFailure);

						response = SendCommandReadResponse("AUTH CRAM-MD5", false, false);
						// The CRAM-MD5 challenge arrives base64-encoded after "+ ". Invalid base64
						// raises a FormatException that is not converted into a Pop3Exception.
						byte[] challenge = Convert.FromBase64String(response);
						Rebex.Security.Cryptography.HMACMD5Managed hmac = new Rebex.Security.Cryptography.HMACMD5Managed(encoding.GetBytes(password));
						byte[] hash = hmac.ComputeHash(challenge);
						string hex = BitConverter.ToString(hash).Replace("-", "").ToLower(CultureInfo.InvariantCulture);
						// The CRAM-MD5 reply is "user hexdigest", base64-encoded as a whole. The
						// hex digest of the 16-byte HMAC is 32 lowercase characters.
						byte[] data = encoding.GetBytes(user + " " + hex);
						string encoded = Convert.ToBase64String(data, 0, data.Length);
						SendCommandReadResponse(encoded, false);
						break;
					}

				case Pop3Authentication.ClearText:
					// USER and PASS carry their arguments raw, so CR or LF inside them would start
					// a new command. They are rejected before sending.
					CheckCommandArgument(user, "userName");
					CheckCommandArgument(password, "password");

					SendCommandReadResponse("USER " + user, false);
					// Only the PASS argument is masked in the log. The masked text keeps the
					// length of the password.
					SendCommandReadResponse("PASS " + password, "PASS " + "".PadRight(password.Length, '*'), false);
					break;

				case Pop3Authentication.Ntlm:
				case Pop3Authentication.GssApi:
					{
						if (PlatformHelper.IsNonWindows)
							throw new Pop3Exception("SSPI authentication is not supported on non-Windows systems.", Pop3ExceptionStatus.OperationFailure);

						WriteLog(LogLevel.Debug, "Info", "Attempting {0} authentication.", method.ToString().ToUpper(CultureInfo.InvariantCulture));

						Rebex.Security.Authentication.SspiAuthentication sspi = null;
						try
						{
							string command;
							if (method == Pop3Authentication.Ntlm)
							{
								sspi = new Rebex.Security.Authentication.SspiAuthentication("NTLM", Rebex.Security.Authentication.SspiDataRepresentation.Native, ServerName, Rebex.Security.Authentication.SspiRequirements.None, user, password, null);
								command = "AUTH NTLM";
							}
							else
							{
								// With no provider given, a Negotiate provider is built from the
								// supplied user and password. These are null for the parameterless
								// Login overloads, which selects the current Windows credentials.
								if (provider == null)
									provider = GssApiProvider.GetSspiProvider("Negotiate", null, user, password, null);

								string mechanism = provider.GetParameter(0) as string;
								string targetName = provider.GetParameter(1) as string;
								user = provider.GetParameter(2) as string;
								password = provider.GetParameter(3) as string;
								string domain = provider.GetParameter(4) as string;

								// An explicit target name is kept. Otherwise a name is derived
								// from the greeting, unless the mechanism is NTLM.
								if (targetName == null && mechanism != "NTLM")
								{
									bool isMicrosoftExchange = serverInitialResponse.IndexOf("Microsoft Exchange") >= 0;
									if (isMicrosoftExchange)
										targetName = "smtp/" + ServerName;
									else
										targetName = "pop3/" + ServerName;
								}

								sspi = new Rebex.Security.Authentication.SspiAuthentication(mechanism, Rebex.Security.Authentication.SspiDataRepresentation.Network, targetName, Rebex.Security.Authentication.SspiRequirements.Connection | Rebex.Security.Authentication.SspiRequirements.Integrity, user, password, domain);
								command = "AUTH GSSAPI";
							}

							byte[] input = null;
							bool complete;
							byte[] output;
							string status;
							while (true)
							{
								output = sspi.GetNextMessage(input, out complete);

								// The AUTH command is sent once, right before the first token, and
								// then cleared so that later loop passes send tokens only.
								if (command != null)
								{
									SendCommandReadResponse(command, false);
									command = null;
								}

								// An empty line is sent when SSPI has no output for this step, so
								// the server still gets the reply it waits for.
								if (output != null)
									SendCommandLine(Convert.ToBase64String(output, 0, output.Length), null);
								else
									SendCommandLine("", null);

								response = ReadStatusResponse(false, false, out status);
								// The loop ends once SSPI reports completion. The status of the
								// last reply then decides whether a security-layer exchange
								// follows.
								if (complete)
									break;

								input = Convert.FromBase64String(response);
							}

							// A "+" reply after completion means the server sent a wrapped
							// security-layer message. It is unwrapped and answered with a wrapped
							// 4-byte reply before the login counts as finished.
							if (status != "+OK")
							{
								input = Convert.FromBase64String(response);
								int flags;
								input = sspi.Unwrap(input, out flags);
								output = new byte[4];
								output[0] = 1;
								flags = unchecked((int)0x80000001);
								output = sspi.Wrap(output, flags, out complete);
								SendCommandReadResponse(Convert.ToBase64String(output, 0, output.Length), false);
							}
						}
						finally
						{
							if (sspi != null)
								sspi.Dispose();
						}
						break;
					}

				default:
					throw new Pop3Exception("Unknown authentication method.", Pop3ExceptionStatus.OperationFailure);
			}

			// The user name and authenticated flag are set only after every step of the chosen
			// method succeeded. Any exception leaves isAuthenticated false.
			UserName = userName;
			isAuthenticated = true;
		}

		// gets (cached) list of message lengths (LIST command)
		private ArrayList GetLengthList()
		{
			ArrayList list = messageList;
			if (list != null)
				return list;

			SendCommandReadResponse("LIST", true);
			try
			{
				SetTransferState(Pop3TransferState.Downloading);

				ArrayList result = new ArrayList();
				Pop3Exception error = null;
				long byteCount = 0;
				int bytesRead;
				string line;
				while ((line = ReadDataLine(out bytesRead)) != null)
				{
					if (bytesRead > 0)
					{
						byteCount += bytesRead;
						FireTransferProgress(byteCount, bytesRead);
					}

					// After the first bad line, parsing stops, but the remaining lines are still
					// read up to the terminating dot. The connection stays in step, and the error
					// is thrown only after that.
					if (error == null)
					{
						try
						{
							int sequenceNumber;
							long length;
							Pop3ResponseParser.ParseNumberAndSize(line, out sequenceNumber, out length);
							result.Add(new Pop3MessageInfo(sequenceNumber, null, length));
						}
						catch (Pop3Exception ex)
						{
							error = ex;
						}
					}
				}

				if (error != null)
					throw error;

				// The list is cached only when every line parsed. InternalDelete and
				// InternalUndelete later trim or clear the cache.
				messageList = result;
				return result;
			}
			finally
			{
				SetTransferState(Pop3TransferState.None);
			}
		}

		// gets (cached) list of message unique IDs (UIDL command)
		private ArrayList GetUniqueIdList()
		{
			ArrayList list = uidlList;
			if (list != null)
				return list;

			SendCommandReadResponse("UIDL", true);
			try
			{
				SetTransferState(Pop3TransferState.Downloading);

				ArrayList result = new ArrayList();
				Hashtable table = new Hashtable();
				Pop3Exception error = null;
				long byteCount = 0;
				int bytesRead;
				string line;
				while ((line = ReadDataLine(out bytesRead)) != null)
				{
					if (bytesRead > 0)
					{
						byteCount += bytesRead;
						FireTransferProgress(byteCount, bytesRead);
					}

					if (error == null)
					{
						try
						{
							int sequenceNumber;
							string uniqueId;
							Pop3ResponseParser.ParseNumberAndUid(line, out sequenceNumber, out uniqueId);
							Pop3MessageInfo info = new Pop3MessageInfo(sequenceNumber, uniqueId, 0L);
							result.Add(info);
							// The sequence-number table is filled together with the list.
							// GetUniqueId and InternalDelete rely on it whenever uidlList is
							// non-null.
							table[sequenceNumber] = info;
						}
						catch (Pop3Exception ex)
						{
							error = ex;
						}
					}
				}

				if (error != null)
					throw error;

				uidlList = result;
				messageTable = table;
				return result;
			}
			finally
			{
				SetTransferState(Pop3TransferState.None);
			}
		}

		private string GetUniqueId(int sequenceNumber)
		{
			// Uses the cached UIDL table when present. Otherwise it asks for the single message,
			// and a reply for a different number is a protocol violation.
			if (messageTable != null)
			{
				Pop3MessageInfo info = messageTable[sequenceNumber] as Pop3MessageInfo;
				if (info != null)
					return info.UniqueId;
			}

			string response = SendCommandReadResponse("UIDL " + sequenceNumber, false);
			int number;
			string uniqueId;
			Pop3ResponseParser.ParseNumberAndUid(response, out number, out uniqueId);
			if (number != sequenceNumber)
				throw new Pop3Exception("Message number mismatch.", Pop3ExceptionStatus.ServerProtocolViolation);

			return uniqueId;
		}

		private long GetMessageLength(int sequenceNumber)
		{
			// This is a linear search of the cached LIST result. It falls back to "LIST n" only
			// when no list is cached or the number is not in it.
			if (messageList != null)
			{
				for (int i = 0; i < messageList.Count; i++)
				{
					Pop3MessageInfo info = (Pop3MessageInfo)messageList[i];
					if (info.SequenceNumber == sequenceNumber)
						return info.Length;
				}
			}

			string response = SendCommandReadResponse("LIST " + sequenceNumber, false);
			int number;
			long length;
			Pop3ResponseParser.ParseNumberAndSize(response, out number, out length);
			if (number != sequenceNumber)
				throw new Pop3Exception("Message number mismatch.", Pop3ExceptionStatus.ServerProtocolViolation);

			return length;
		}

		// gets message headers using the TOP command
		private MemoryStream GetMessageTop(int sequenceNumber)
		{
			MemoryStream stream = new MemoryStream();
			// TOP asks for one body line, or none when the server was detected as I&ES by its
			// greeting.
			string lines = isIES ? " 0" : " 1";
			SendCommandReadResponse("TOP " + sequenceNumber + lines, true);
			ReadMessageData(stream);
			// A CRLF is appended so that header parsing always sees a terminating line, even if
			// the server's header block lacks one.
			stream.WriteByte(13);
			stream.WriteByte(10);
			stream.Position = 0;
			return stream;
		}

		private Pop3MessageInfo GetMessageInfoWithHeaders(int sequenceNumber, string uniqueId, long length)
		{
			MemoryStream stream = GetMessageTop(sequenceNumber);
			Rebex.Mime.MimeMessage message = null;
			Exception error = null;
			try
			{
				Rebex.Mime.MimeMessage mime = new Rebex.Mime.MimeMessage();
				// Only headers are parsed, and unparsable ones are skipped, since the TOP data may
				// include a partial body.
				mime.Options = Rebex.Mime.MimeOptions.IgnoreUnparsableHeaders | Rebex.Mime.MimeOptions.OnlyParseHeaders;
				mime.Load(stream);
				message = mime;
			}
			catch (Rebex.Mime.MimeException ex)
			{
				// A header block that does not parse is still returned as an entry. The message
				// carries a placeholder subject, and the parse error is stored with the info.
				error = ex;
				message = new Rebex.Mime.MimeMessage();
				message.Subject = "Unparsable headers.";
			}

			return new Pop3MessageInfo(sequenceNumber, uniqueId, length, message, error);
		}

		private Pop3Exception CreateFileException(string message, Exception innerException)
		{
			return new Pop3Exception(message, innerException, Pop3ExceptionStatus.OperationFailure);
		}

		/// <summary>
		/// Logs client into POP3 server using the current user's credentials.
		/// </summary>
		/// <param name="method">POP3 authentication method (Auto, Ntlm or GssApi).</param>
		[AsyncMethod]
		public void Login(Pop3Authentication method)
		{
			InternalLogin(method);
		}

		private void InternalLogin(Pop3Authentication method)
		{
			// Auto prefers GSSAPI, then NTLM. If neither is advertised, method stays Auto and is
			// rejected below, because credential-free login needs SSPI.
			if (method == Pop3Authentication.Auto)
			{
				if (Array.IndexOf(authMethods, Pop3Authentication.GssApi) >= 0)
					method = Pop3Authentication.GssApi;
				else if (Array.IndexOf(authMethods, Pop3Authentication.Ntlm) >= 0)
					method = Pop3Authentication.Ntlm;
			}

			// This check runs before Lock, so it throws even while another operation is pending.
			if (method != Pop3Authentication.Ntlm && method != Pop3Authentication.GssApi)
				throw new Pop3Exception(string.Format("You have to specify username and password for '{0}' authentication method.", method), Pop3ExceptionStatus.OperationFailure);

			Lock();
			try
			{
				try
				{
					CheckIsConnected();

					if (isAuthenticated)
						throw new InvalidOperationException("Already authenticated.");

					if (Array.IndexOf(authMethods, method) < 0)
						throw new Pop3Exception(string.Format(CultureInfo.InvariantCulture, "Authentication method '{0}' is not supported by the server. Consider using 'Auto' or use another method from the list returned by GetSupportedAuthenticationMethods.", method), Pop3ExceptionStatus.OperationFailure);

					Authenticate(null, null, method, null);
				}
				catch (Exception ex)
				{
					FilterException(ex);
					throw;
				}
			}
			finally
			{
				ReleaseBusyFlag();
			}
		}

		/// <summary>
		/// Logs client into POP3 server using the specified security provider.
		/// </summary>
		/// <param name="provider">Client security provider.</param>
		[AsyncMethod]
		public void Login(GssApiProvider provider)
		{
			InternalLogin(provider);
		}

		private void InternalLogin(GssApiProvider provider)
		{
			Lock();
			try
			{
				try
				{
					CheckIsConnected();

					if (isAuthenticated)
						throw new InvalidOperationException("Already authenticated.");

					if (Array.IndexOf(authMethods, Pop3Authentication.GssApi) < 0)
						throw new Pop3Exception(string.Format(CultureInfo.InvariantCulture, "Authentication method '{0}' is not supported by the server. Consider using 'Auto' or use another method from the list returned by GetSupportedAuthenticationMethods.", Pop3Authentication.GssApi), Pop3ExceptionStatus.OperationFailure);

					Authenticate(null, null, Pop3Authentication.GssApi, provider);
				}
				catch (Exception ex)
				{
					FilterException(ex);
					throw;
				}
			}
			finally
			{
				ReleaseBusyFlag();
			}
		}

		/// <summary>
		/// Logs client into POP3 server.
		/// </summary>
		/// <param name="userName">Account login name.</param>
		/// <param name="password">Account login password.</param>
		/// <param name="method">POP3 authentication method.</param>
		[AsyncMethod]
		public void Login(string userName, string password, Pop3Authentication method)
		{
			// check user name
			if (userName == null)
				throw new ArgumentNullException("userName");
			// A value of only whitespace is rejected, but the untrimmed value is the one sent.
			if (userName.Trim().Length == 0)
				throw new ArgumentException("String cannot have zero length.", "userName");

			// check password
			if (password == null)
				throw new ArgumentNullException("password");
			if (password.Trim().Length == 0)
				throw new ArgumentException("String cannot have zero length.", "password");

			InternalLogin(userName, password, method);
		}

		private void InternalLogin(string userName, string password, Pop3Authentication method)
		{
			Lock();
			try
			{
				try
				{
					CheckIsConnected();

					if (isAuthenticated)
						throw new InvalidOperationException("Already authenticated.");

					// Auto picks the first advertised method from an ordered list. Without TLS,
					// the challenge-response methods CRAM-MD5 and DIGEST-MD5 come first, so the
					// password does not travel in clear. With TLS they come last, after APOP,
					// PLAIN and LOGIN. In FIPS-only mode they are never tried.
					if (method == Pop3Authentication.Auto)
					{
						bool secured = IsSecured;
						bool fipsOnly = Rebex.Security.Cryptography.CryptoHelper.UseFipsAlgorithmsOnly;

						List<Pop3Authentication> candidates = new List<Pop3Authentication>();
						if (!secured && !fipsOnly)
						{
							candidates.Add(Pop3Authentication.CramMD5);
							candidates.Add(Pop3Authentication.DigestMD5);
						}
						candidates.Add(Pop3Authentication.APop);
						candidates.Add(Pop3Authentication.Plain);
						candidates.Add(Pop3Authentication.Login);
						if (secured && !fipsOnly)
						{
							candidates.Add(Pop3Authentication.CramMD5);
							candidates.Add(Pop3Authentication.DigestMD5);
						}

						foreach (Pop3Authentication candidate in candidates)
						{
							if (Array.IndexOf(authMethods, candidate) >= 0)
							{
								Authenticate(userName, password, candidate, null);
								return;
							}
						}

						// When nothing from the candidate list is advertised, USER/PASS is used.
						// It is always possible, because ReadCapabilities always lists ClearText.
						Authenticate(userName, password, Pop3Authentication.ClearText, null);
						return;
					}

					// APOP may be requested explicitly whenever the greeting carried a key, even
					// if ReadCapabilities left it out of authMethods, for example because of a
					// disable setting.
					if (method != Pop3Authentication.APop || apopKey == null)
					{
						if (Array.IndexOf(authMethods, method) < 0)
							throw new Pop3Exception(string.Format(CultureInfo.InvariantCulture, "Authentication method '{0}' is not supported by the server. Consider using 'Auto' or use another method from the list returned by GetSupportedAuthenticationMethods.", method), Pop3ExceptionStatus.OperationFailure);
					}

					Authenticate(userName, password, method, null);
				}
				catch (Exception ex)
				{
					FilterException(ex);
					throw;
				}
			}
			finally
			{
				ReleaseBusyFlag();
			}
		}

		// downloads the message into the output stream
		private long RetrieveMessage(int sequenceNumber, Stream output)
		{
			if (output == null)
				throw new ArgumentNullException("output");
			if (!output.CanWrite)
				throw new IOException("Stream is not writable.");
			// Sequence numbers start at 1, so zero or a negative number is rejected before the
			// connection is used.
			if (sequenceNumber <= 0)
				throw Utils.CreateOutOfRangeException("sequenceNumber", sequenceNumber, "Specified sequence number is out of range. Must be greater than 0 and less than Int32.MaxValue.");

			Lock();
			try
			{
				CheckConnectedAndLoggedIn();

				// For servers whose greeting starts with "Gpop ", messages are fetched with "TOP n
				// 99999999" instead of RETR, unless the setting disables this.
				bool isGmail = serverInitialResponse.StartsWith("Gpop ", StringComparison.InvariantCultureIgnoreCase);
				if (isGmail & Settings.DisableGmailRetrieveWorkaround)
					isGmail = false;

				string command;
				if (isGmail)
					command = "TOP " + sequenceNumber + " 99999999";
				else
					command = "RETR " + sequenceNumber;

				SendCommandReadResponse(command, true);
				// Returns the number of bytes read from the connection, which can differ from the
				// number written to output after dot-unstuffing.
				return ReadMessageData(output);
			}
			catch (Exception ex)
			{
				FilterException(ex);
				throw;
			}
			finally
			{
				ReleaseBusyFlag();
			}
		}

		// gets (cached) message count and mailbox size (STAT command)
		private void GetStatus(out int messageCount, out long mailboxSize)
		{
			Lock();
			try
			{
				try
				{
					CheckConnectedAndLoggedIn();

					// STAT is sent only when either cached value is unset (-1). Delete and
					// Undelete reset both values, so the next call queries again.
					if (listedMessageCount < 0 || listedMailboxSize < 0)
					{
						CheckConnectedAndLoggedIn();
						string response = SendCommandReadResponse("STAT", false);
						Pop3ResponseParser.ParseNumberAndSize(response, out listedMessageCount, out listedMailboxSize);
					}

					messageCount = listedMessageCount;
					mailboxSize = listedMailboxSize;
				}
				catch (Exception ex)
				{
					FilterException(ex);
					throw;
				}
			}
			finally
			{
				ReleaseBusyFlag();
			}
		}

		/// <summary>
		/// Undeletes (un-marks) all messages marked as deleted.
		/// </summary>
		[AsyncMethod]
		public void Undelete()
		{
			InternalUndelete();
		}

		private void InternalUndelete()
		{
			Lock();
			try
			{
				try
				{
					CheckConnectedAndLoggedIn();
					SendCommandReadResponse("RSET", false);

					// RSET restores messages marked for deletion, so every cached count, size and
					// list is dropped and rebuilt on the next request.
					listedMessageCount = -1;
					listedMailboxSize = -1;
					uidlList = null;
					messageTable = null;
					messageList = null;
				}
				catch (Exception ex)
				{
					FilterException(ex);
					throw;
				}
			}
			finally
			{
				ReleaseBusyFlag();
			}
		}

		/// <summary>
		/// Marks the specified message as deleted.
		/// </summary>
		/// <param name="sequenceNumber">The sequence number of the message to delete.</param>
		[AsyncMethod]
		public void Delete(int sequenceNumber)
		{
			// check input parameter
			if (sequenceNumber <= 0)
				throw Utils.CreateOutOfRangeException("sequenceNumber", sequenceNumber, "Specified sequence number is out of range. Must be greater than 0 and less than Int32.MaxValue.");

			InternalDelete(sequenceNumber);
		}

		private void InternalDelete(int sequenceNumber)
		{
			Lock();
			try
			{
				try
				{
					CheckConnectedAndLoggedIn();
					SendCommandReadResponse("DELE " + sequenceNumber, false);

					// After DELE the count and size caches are reset. The cached lists have only
					// the deleted entry removed, so the remaining sequence numbers stay valid.
					listedMessageCount = -1;
					listedMailboxSize = -1;

					// messageTable is tested through uidlList, because the two are assigned
					// together in GetUniqueIdList.
					if (uidlList != null)
					{
						Pop3MessageInfo info = messageTable[sequenceNumber] as Pop3MessageInfo;
						if (info != null)
						{
							messageTable.Remove(sequenceNumber);
							uidlList.Remove(info);
						}
					}

					if (messageList != null)
					{
						for (int i = 0; i < messageList.Count; i++)
						{
							Pop3MessageInfo info = (Pop3MessageInfo)messageList[i];
							if (info.SequenceNumber == sequenceNumber)
							{
								messageList.RemoveAt(i);
								// Stepping back after RemoveAt keeps the next element from being
								// skipped if the same number appears more than once.
								i--;
							}
						}
					}
				}
				catch (Exception ex)
				{
					FilterException(ex);
					throw;
				}
			}
			finally
			{
				ReleaseBusyFlag();
			}
		}

		/// <summary>
		/// Gets list of messages available on the server.
		/// </summary>
		/// <param name="fields">Fields to include in list.</param>
		/// <returns>Collection of messages.</returns>
		[AsyncMethod]
		public Pop3MessageCollection GetMessageList(Pop3ListFields fields)
		{
			// check input parameter
			if (fields == Pop3ListFields.None)
				throw new ArgumentException("No fields specified.", "fields");

			return InternalGetMessageList(fields);
		}

		private Pop3MessageCollection InternalGetMessageList(Pop3ListFields fields)
		{
			Lock();
			try
			{
				CheckConnectedAndLoggedIn();

				ArrayList uniqueIdList = null;
				ArrayList lengthList = null;

				if ((fields & Pop3ListFields.UniqueId) == Pop3ListFields.UniqueId)
					uniqueIdList = GetUniqueIdList();

				lock (syncRoot)
				{
					if (abortRequested)
						throw new Pop3Exception("The operation was aborted.", Pop3ExceptionStatus.OperationAborted);
				}

				// LIST is also fetched when UIDL was not requested, because the lengths list then
				// provides the sequence numbers.
				if (uniqueIdList == null || (fields & Pop3ListFields.Length) == Pop3ListFields.Length)
					lengthList = GetLengthList();

				lock (syncRoot)
				{
					if (abortRequested)
						throw new Pop3Exception("The operation was aborted.", Pop3ExceptionStatus.OperationAborted);
				}

				Pop3MessageCollection collection = new Pop3MessageCollection();

				// With only one list, it takes the place of uniqueIdList, and the merge below is
				// skipped.
				if (uniqueIdList == null)
				{
					uniqueIdList = lengthList;
					lengthList = null;
				}

				// When DoNotAllowDuplicateUniqueIds is set, the collection receives the flag that
				// forbids a repeated unique id.
				bool allowDuplicates = !Settings.DoNotAllowDuplicateUniqueIds;

				if (lengthList == null)
				{
					for (int i = 0; i < uniqueIdList.Count; i++)
					{
						Pop3MessageInfo info = (Pop3MessageInfo)uniqueIdList[i];
						// Each entry is copied before VerifyCollected, so the cached Pop3MessageInfo
						// objects are not changed by this caller's field choice.
						info = new Pop3MessageInfo(info.SequenceNumber, info.UniqueId, info.Length);
						info.VerifyCollected(fields);
						collection.AddFromServer(info, allowDuplicates);
					}

					return collection;
				}

				// This merge walks both lists by sequence number, assuming both are in ascending
				// order. A number present in only one list is dropped. For UIDL {1,2,4} and LIST
				// {1,3,4}, the result holds 1 and 4.
				int uniqueIdIndex = 0;
				int lengthIndex = 0;
				while (uniqueIdIndex < uniqueIdList.Count && lengthIndex < lengthList.Count)
				{
					// Abort is checked before every entry, because FullHeaders issues one TOP per
					// message and can take long.
					lock (syncRoot)
					{
						if (abortRequested)
							throw new Pop3Exception("The operation was aborted.", Pop3ExceptionStatus.OperationAborted);
					}

					Pop3MessageInfo uniqueIdInfo = (Pop3MessageInfo)uniqueIdList[uniqueIdIndex];
					Pop3MessageInfo lengthInfo = (Pop3MessageInfo)lengthList[lengthIndex];
					int uniqueIdNumber = uniqueIdInfo.SequenceNumber;
					int lengthNumber = lengthInfo.SequenceNumber;

					if (uniqueIdNumber == lengthNumber)
					{
						Pop3MessageInfo info;
						if ((fields & Pop3ListFields.FullHeaders) == Pop3ListFields.FullHeaders)
						{
							lock (syncRoot)
							{
								if (abortRequested)
									throw new Pop3Exception("The operation was aborted.", Pop3ExceptionStatus.OperationAborted);
							}

							info = GetMessageInfoWithHeaders(uniqueIdNumber, uniqueIdInfo.UniqueId, lengthInfo.Length);
						}
						else
						{
							info = new Pop3MessageInfo(uniqueIdNumber, uniqueIdInfo.UniqueId, lengthInfo.Length);
						}

						info.VerifyCollected(fields);
						collection.AddFromServer(info, allowDuplicates);
						uniqueIdIndex++;
						lengthIndex++;
					}
					else if (uniqueIdNumber < lengthNumber)
					{
						uniqueIdIndex++;
					}
					else
					{
						lengthIndex++;
					}
				}

				return collection;
			}
			catch (Exception ex)
			{
				FilterException(ex);
				throw;
			}
			finally
			{
				ReleaseBusyFlag();
			}
		}

		/// <summary>
		/// Gets message headers and writes them into specified stream.
		/// </summary>
		/// <param name="sequenceNumber">Number of message in range 1 .. N.</param>
		/// <param name="output">Output stream. Stream must be writable.</param>
		/// <returns>Number of bytes written.</returns>
		[AsyncMethod]
		public long GetMessageHeaders(int sequenceNumber, Stream output)
		{
			// check input parameter
			if (sequenceNumber <= 0)
				throw Utils.CreateOutOfRangeException("sequenceNumber", sequenceNumber, "Specified sequence number is out of range. Must be greater than 0 and less than Int32.MaxValue.");

			// check input streams
			if (output == null)
				throw new ArgumentNullException("output");
			if (!output.CanWrite)
				throw new IOException("Stream is not writable.");

			return InternalGetMessageHeaders(sequenceNumber, output);
		}

		private long InternalGetMessageHeaders(int sequenceNumber, Stream output)
		{
			Lock();
			try
			{
				CheckConnectedAndLoggedIn();

				MemoryStream stream = GetMessageTop(sequenceNumber);
				// GetBuffer returns the internal array, which may be longer than the data. Only
				// the first Length bytes are meaningful.
				int length = (int)stream.Length;
				byte[] buffer = stream.GetBuffer();

				// find the end of headers (empty line)
				for (int i = 0; i < length - 4; i++)
				{
					// The first CRLF CRLF marks the end of the headers. The length is cut to keep
					// the first CRLF, so the output ends with the last header line and its line
					// break.
					if (buffer[i] == 13 && buffer[i + 1] == 10 && buffer[i + 2] == 13 && buffer[i + 3] == 10)
					{
						length = i + 2;
						break;
					}
				}

				output.Write(buffer, 0, length);
				stream.Close();
				return length;
			}
			catch (Exception ex)
			{
				FilterException(ex);
				throw;
			}
			finally
			{
				ReleaseBusyFlag();
			}
		}

		/// <summary>
		/// Gets information about the specified message.
		/// </summary>
		/// <param name="sequenceNumber">Number of message.</param>
		/// <param name="fields">Fields to include.</param>
		/// <returns>Message information.</returns>
		[AsyncMethod]
		public Pop3MessageInfo GetMessageInfo(int sequenceNumber, Pop3ListFields fields)
		{
			// check input parameter
			if (sequenceNumber <= 0)
				throw Utils.CreateOutOfRangeException("sequenceNumber", sequenceNumber, "Specified sequence number is out of range. Must be greater than 0 and less than Int32.MaxValue.");
			if (fields == Pop3ListFields.None)
				throw new ArgumentException("No fields specified.", "fields");

			return InternalGetMessageInfo(sequenceNumber, fields);
		}

		private Pop3MessageInfo InternalGetMessageInfo(int sequenceNumber, Pop3ListFields fields)
		{
			Lock();
			try
			{
				CheckConnectedAndLoggedIn();

				string uniqueId = null;
				long length = 0;

				// A length is fetched for the Length or SequenceNumber fields. LIST confirms that
				// the message number exists on the server.
				if ((fields & Pop3ListFields.Length) == Pop3ListFields.Length || (fields & Pop3ListFields.SequenceNumber) == Pop3ListFields.SequenceNumber)
					length = GetMessageLength(sequenceNumber);

				if ((fields & Pop3ListFields.UniqueId) == Pop3ListFields.UniqueId || length == -1)
					uniqueId = GetUniqueId(sequenceNumber);

				Pop3MessageInfo info;
				if ((fields & Pop3ListFields.FullHeaders) == Pop3ListFields.FullHeaders)
					info = GetMessageInfoWithHeaders(sequenceNumber, uniqueId, length);
				else
					info = new Pop3MessageInfo(sequenceNumber, uniqueId, length);

				info.VerifyCollected(fields);
				return info;
			}
			catch (Exception ex)
			{
				FilterException(ex);
				throw;
			}
			finally
			{
				ReleaseBusyFlag();
			}
		}

		/// <summary>
		/// Sends a custom command to POP3 server. Use <see cref="ReadResponse()"/> to read the response.
		/// </summary>
		/// <param name="command">POP3 command.</param>
		/// <param name="multiline">True if server response is multiline, false otherwise.</param>
		[AsyncMethod]
		public void SendCommand(string command, bool multiline)
		{
			// check input parameter
			if (command == null)
				throw new ArgumentNullException("command");

			// check input parameter
			if (command.Length == 0)
				throw new ArgumentException("Command has zero length.", "command");

			InternalSendCommand(command, multiline);
		}

		private void InternalSendCommand(string command, bool multiline)
		{
			Lock();
			try
			{
				try
				{
					CheckIsConnected();
					SendCommandLine(command, null);

					// Response modes for ReadResponse are: 0 for a single line, 1 for the first
					// line of a multiline reply, 2 for data lines, 3 for an error already returned
					// that still needs a final null, and -1 for no reply expected.
					responseMode = multiline ? 1 : 0;
					responseBytes = 0;
				}
				catch (Exception ex)
				{
					FilterException(ex);
					throw;
				}
			}
			finally
			{
				ReleaseBusyFlag();
			}
		}

		/// <summary>
		/// Reads a line of the response to the command sent by <see cref="SendCommand"/>.
		/// </summary>
		/// <returns>Response line or null when the response has been read completely.</returns>
		[AsyncMethod]
		public string ReadResponse()
		{
			return InternalReadResponse();
		}

		private string InternalReadResponse()
		{
			Lock();
			try
			{
				CheckIsConnected();

				if (responseMode < 0)
					throw new InvalidOperationException("Not awaiting response.");

				// After a multiline command got an error line, the next call returns null without
				// reading, so the caller's read-until-null loop ends.
				if (responseMode == 3)
				{
					responseMode = -1;
					SetState(Pop3State.Ready);
					return null;
				}

				string line = ReadLine();

				switch (responseMode)
				{
					case 2:
						// Progress counts each data line plus its two-byte CRLF. A 70-character
						// line adds 72.
						responseBytes += line.Length + 2;
						FireTransferProgress(responseBytes, line.Length + 2);
						break;

					case 1:
						FireResponseRead(line);
						// Only a "+" status switches to data mode. A "-ERR" line is returned as is
						// and followed by a null on the next call.
						if (line.Length > 2 && line[0] == '+')
						{
							SetState(Pop3State.Downloading);
							SetTransferState(Pop3TransferState.Downloading);
							responseMode = 2;
						}
						else
						{
							responseMode = 3;
						}
						return line;

					case 0:
						FireResponseRead(line);
						SetState(Pop3State.Ready);
						responseMode = -1;
						return line;
				}

				// A lone "." ends the data and returns null. A leading dot on other lines is
				// removed, which undoes dot-stuffing.
				if (line.Length > 0 && line[0] == '.')
				{
					if (line.Length == 1)
					{
						SetTransferState(Pop3TransferState.None);
						SetState(Pop3State.Ready);
						responseMode = -1;
						return null;
					}

					line = line.Substring(1);
				}

				return line;
			}
			catch (Exception ex)
			{
				FilterException(ex);
				throw;
			}
			finally
			{
				ReleaseBusyFlag();
			}
		}

		// checks the underlying socket; returns the socket error or null if connected
		private SocketException CheckSocketState()
		{
			Lock();
			try
			{
				CheckIsConnected();

				ISocket socket = session.Socket;
				ProxySocket proxySocket = socket as ProxySocket;
				if (proxySocket != null)
				{
					Socket rawSocket = proxySocket.Socket;
					// When the proxy socket has no raw socket, the connection is reported as
					// alive.
					if (proxySocket.Socket == null)
						return null;

					bool blocking = rawSocket.Blocking;
					try
					{
						// A zero-byte non-blocking send probes the connection without sending
						// data. The original blocking mode is restored afterwards.
						rawSocket.Blocking = false;
						rawSocket.Send(new byte[1], 0, SocketFlags.None);
					}
					catch (SocketException ex)
					{
						// 10035 = WSAEWOULDBLOCK (still connected)
						if (ex.NativeErrorCode != 10035)
						{
							ReleaseResources();
							return ex;
						}
					}

					rawSocket.Blocking = blocking;
					return null;
				}

				// Socket types other than ProxySocket report a disconnect as error 10054, which
				// CheckConnectionState maps to ConnectionClosed.
				if (socket != null && socket.GetConnectionState() != SocketState.Connected)
					return new SocketException(10054);

				return null;
			}
			catch (Exception ex)
			{
				FilterException(ex);
				throw;
			}
			finally
			{
				ReleaseBusyFlag();
			}
		}

		/// <summary>
		/// Checks whether the connection is still alive; throws an exception if it is not.
		/// </summary>
		public void CheckConnectionState()
		{
			SocketException ex = CheckSocketState();
			if (ex == null)
				return;

			Pop3ExceptionStatus status;
			if (ex.NativeErrorCode == 10054)
				status = Pop3ExceptionStatus.ConnectionClosed;
			else
				status = Pop3ExceptionStatus.SocketError;

			throw new Pop3Exception(ex, status);
		}

		/// <summary>
		/// Gets the state of the connection.
		/// </summary>
		public Pop3ConnectionState GetConnectionState()
		{
			if (state == Pop3State.Disposed)
				throw new ObjectDisposedException(ClassName);

			// When not connected, the socket is not probed, and the state carries error code 0.
			if (!isConnected)
				return new Pop3ConnectionState(false, 0);

			SocketException ex = CheckSocketState();
			if (ex == null)
				return Pop3ConnectionState.Closed;

			return new Pop3ConnectionState(false, ex.NativeErrorCode);
		}

		/// <summary>
		/// Returns the name of the class and the instance identifier.
		/// </summary>
		public override string ToString()
		{
			return string.Format("{0}({1})", ClassName, InstanceId);
		}

		/// <summary>
		/// Logs client into POP3 server using the <see cref="Pop3Authentication.Auto"/> method.
		/// </summary>
		/// <param name="userName">Account login name.</param>
		/// <param name="password">Account login password.</param>
		[AsyncMethod]
		public void Login(string userName, string password)
		{
			Login(userName, password, Pop3Authentication.Auto);
		}

		/// <summary>
		/// Terminates connection with POP3 server without sending 'RSET'.
		/// </summary>
		public string Disconnect()
		{
			return Disconnect(false);
		}

		/// <summary>
		/// Gets a message from the server and writes it to the specified stream.
		/// </summary>
		/// <param name="sequenceNumber">Number of message in range 1 .. N.</param>
		/// <param name="output">Output stream. Stream must be writable.</param>
		/// <returns>Number of bytes read.</returns>
		[AsyncMethod]
		public long GetMessage(int sequenceNumber, Stream output)
		{
			return InternalGetMessage(sequenceNumber, output);
		}

		private long InternalGetMessage(int sequenceNumber, Stream output)
		{
			return RetrieveMessage(sequenceNumber, output);
		}

		/// <summary>
		/// Gets list of messages available on the server with <see cref="Pop3ListFields.Fast"/> fields.
		/// </summary>
		public Pop3MessageCollection GetMessageList()
		{
			return GetMessageList(Pop3ListFields.Fast);
		}

		/// <summary>
		/// Gets a message from the server and writes it to the specified file.
		/// </summary>
		/// <param name="sequenceNumber">Number of message in range 1 .. N.</param>
		/// <param name="fileName">Name of file to write data to.</param>
		/// <returns>Number of bytes read.</returns>
		[AsyncMethod]
		public long GetMessage(int sequenceNumber, string fileName)
		{
			// check input parameter
			if (sequenceNumber <= 0)
				throw Utils.CreateOutOfRangeException("sequenceNumber", sequenceNumber, "Specified sequence number is out of range. Must be greater than 0 and less than Int32.MaxValue.");
			if (fileName == null)
				throw new ArgumentNullException("fileName");
			if (fileName.Length == 0)
				throw new ArgumentException("Path cannot be empty.", "fileName");

			return InternalGetMessage(sequenceNumber, fileName);
		}

		private long InternalGetMessage(int sequenceNumber, string fileName)
		{
			// The file is created before the download and closed by the using block, even if
			// retrieval fails.
			using (Stream stream = FileHelper.CreateFile(fileName, CreateFileException))
			{
				return RetrieveMessage(sequenceNumber, stream);
			}
		}

		/// <summary>
		/// Gets number of messages available on the connected POP3 server.
		/// </summary>
		[AsyncMethod]
		public int GetMessageCount()
		{
			return InternalGetMessageCount();
		}

		private int InternalGetMessageCount()
		{
			int count = listedMessageCount;
			if (count < 0)
			{
				long size;
				GetStatus(out count, out size);
			}
			return count;
		}

		/// <summary>
		/// Gets total size of all mail on the POP3 server.
		/// </summary>
		[AsyncMethod]
		public long GetMailboxSize()
		{
			return InternalGetMailboxSize();
		}

		private long InternalGetMailboxSize()
		{
			long size = listedMailboxSize;
			if (size < 0)
			{
				int count;
				GetStatus(out count, out size);
			}
			return size;
		}

		/// <summary>
		/// Gets a MIME message from the server.
		/// </summary>
		/// <param name="sequenceNumber">Number of message in range 1 .. N.</param>
		[AsyncMethod]
		public Rebex.Mime.MimeMessage GetMimeMessage(int sequenceNumber)
		{
			return InternalGetMimeMessage(sequenceNumber);
		}

		private Rebex.Mime.MimeMessage InternalGetMimeMessage(int sequenceNumber)
		{
			MemoryStream stream = new MemoryStream();
			RetrieveMessage(sequenceNumber, stream);
			// The stream is rewound, because MIME parsing starts at the current position.
			stream.Position = 0;

			Rebex.Mime.MimeMessage message = new Rebex.Mime.MimeMessage();
			if (Settings.IgnoreUnparsableHeaders)
				message.Options |= Rebex.Mime.MimeOptions.IgnoreUnparsableHeaders;
			if (Settings.IgnoreUnparsableSignatures)
				message.Options |= Rebex.Mime.MimeOptions.IgnoreUnparsableSignatures;

			message.Load(stream);
			return message;
		}

		/// <summary>
		/// Gets a mail message from the server.
		/// </summary>
		/// <param name="sequenceNumber">Number of message in range 1 .. N.</param>
		[AsyncMethod]
		public Rebex.Mail.MailMessage GetMailMessage(int sequenceNumber)
		{
			return InternalGetMailMessage(sequenceNumber);
		}

		private Rebex.Mail.MailMessage InternalGetMailMessage(int sequenceNumber)
		{
			Rebex.Mime.MimeMessage mime = GetMimeMessage(sequenceNumber);
			return new Rebex.Mail.MailMessage(mime);
		}

		/// <summary>
		/// Gets sequence number of the message with the specified unique ID, or null if not found.
		/// </summary>
		/// <param name="uniqueId">Unique identifier of the message to find.</param>
		[AsyncMethod]
		public int? GetMessageSequenceNumber(string uniqueId)
		{
			return InternalGetMessageSequenceNumber(uniqueId);
		}

		private int? InternalGetMessageSequenceNumber(string uniqueId)
		{
			// The lookup uses the cached UIDL list when present. Comparison is exact and
			// case-sensitive. An id that is not present returns null.
			ArrayList list = GetUniqueIdList();
			for (int i = 0; i < list.Count; i++)
			{
				Pop3MessageInfo info = (Pop3MessageInfo)list[i];
				if (info.UniqueId == uniqueId)
					return info.SequenceNumber;
			}

			return null;
		}


		// synchronous/asynchronous operation dispatcher
		static object DoOperation(object pop3, Enum operation, object[] args)
		{
			var p = (Pop3)pop3;

			switch ((OPERATION)operation)
			{
				case OPERATION.Connect:
					var serverName = (string)args[0];
					var serverPort = (int)args[1];
					var parameters = (TlsParameters)args[2];
					var security = (SslMode)args[3];
					return p.InternalConnect(serverName, serverPort, parameters, security);

				case OPERATION.Disconnect:
					var reset = (bool)args[0];
					return p.InternalDisconnect(reset);

				case OPERATION.Secure:
					var tlsParameters = (TlsParameters)args[0];
					p.InternalSecure(tlsParameters);
					return null;

				case OPERATION.Login1:
					var method = (Pop3Authentication)args[0];
					p.InternalLogin(method);
					return null;

				case OPERATION.Login2:
					GssApiProvider provider = (GssApiProvider)args[0];
					p.InternalLogin(provider);
					return null;

				case OPERATION.Login3:
					var user = (string)args[0];
					var pass = (string)args[1];
					var authMethod = (Pop3Authentication)args[2];
					p.InternalLogin(user, pass, authMethod);
					return null;

				case OPERATION.Undelete:
					p.InternalUndelete();
					return null;

				case OPERATION.Delete:
					p.InternalDelete((int)args[0]);
					return null;

				case OPERATION.GetMessageList:
					return p.InternalGetMessageList((Pop3ListFields)args[0]);

				case OPERATION.GetMessageHeaders:
					return p.InternalGetMessageHeaders((int)args[0], (Stream)args[1]);

				case OPERATION.GetMessageInfo:
					return p.InternalGetMessageInfo((int)args[0], (Pop3ListFields)args[1]);

				case OPERATION.SendCommand:
					p.InternalSendCommand((string)args[0], (bool)args[1]);
					return null;

				case OPERATION.ReadResponse:
					return p.InternalReadResponse();

				case OPERATION.GetMessage1:
					return p.InternalGetMessage((int)args[0], (Stream)args[1]);

				case OPERATION.GetMessage2:
					return p.InternalGetMessage((int)args[0], (string)args[1]);

				case OPERATION.GetMessageCount:
					return p.InternalGetMessageCount();

				case OPERATION.GetMailboxSize:
					return p.InternalGetMailboxSize();

				case OPERATION.GetMimeMessage:
					return p.InternalGetMimeMessage((int)args[0]);

				case OPERATION.GetMailMessage:
					return p.InternalGetMailMessage((int)args[0]);

				case OPERATION.GetMessageSequenceNumber:
					return p.InternalGetMessageSequenceNumber((string)args[0]);

				default:
					throw new InvalidOperationException("Invalid asynchronous method.");
			}
		}



		// begin helper for async methods
		static Task<TResult> BeginTask<TResult, TInput>(Pop3 pop3, OPERATION operation, Transformation<TResult, TInput> transformation, object state, params object[] args)
		{
			var beginTaskArgs = new BeginTaskArgs<TResult, TInput>();
			beginTaskArgs.pop3 = pop3;
			beginTaskArgs.operation = operation;
			beginTaskArgs.transformation = transformation;
			beginTaskArgs.tcs = new TaskCompletionSource<TResult>(state);
			// Always false here, so the task continuations run inline.
			beginTaskArgs.runContinuationsAsynchronously = IsRunContinuationsAsynchronously(beginTaskArgs.pop3, beginTaskArgs.operation);

			AsyncCallback callback = beginTaskArgs.BeginTaskCallback;
			// The task operation is marked internal, and its callback ends the call, so the task
			// completes without the caller calling End.
			BeginInvokeCore(true, beginTaskArgs.pop3, beginTaskArgs.operation, callback, state, args);

			return beginTaskArgs.tcs.Task;
		}

		static Task<T0> BeginTask<T0>(Pop3 pop3, OPERATION operation, object state, params object[] args)
		{
			return BeginTask<T0, T0>(pop3, operation, null, state, args);
		}



		internal IAsyncResult BeginConnect(string serverName, AsyncCallback callback, object state)
		{
			return BeginConnect(serverName, DefaultPort, null, SslMode.None, callback, state);
		}

		/// <summary>
		///  Establishes the session with the intended POP3 server (TAP model). 
		/// </summary>
		/// <param name="serverName">POP3 (Post Office Protocol Version 3) server name.</param>
		/// <param name="state">(optional) User state.</param>
		/// <returns><see cref="Task">Task</see>[<see cref="string">string</see>]: The task object representing the asynchronous operation.
		/// Server greeting will be contained in the Result property of the task.</returns>
		/// <seealso cref="Connect(string)"/>
		/// <seealso cref="StateChanged"/>
		/// <seealso cref="State"/>
		public Task<string> ConnectAsync(string serverName, object state = null)
		{
			return ConnectAsync(serverName, DefaultPort, null, SslMode.None, state);
		}

		internal IAsyncResult BeginConnect(string serverName, int serverPort, AsyncCallback callback, object state)
		{
			return BeginConnect(serverName, serverPort, null, SslMode.None, callback, state);
		}

		/// <summary>
		///  Establishes the session with the intended POP3 server (TAP model). 
		/// </summary>
		/// <param name="serverName">POP3 (Post Office Protocol Version 3) server name.</param>
		/// <param name="serverPort">POP3 server listening port.</param>
		/// <param name="state">(optional) User state.</param>
		/// <returns><see cref="Task">Task</see>[<see cref="string">string</see>]: The task object representing the asynchronous operation.
		/// Server reply will be contained in the Result property of the task.</returns>
		/// <remarks>
		/// <para>Port number 110 is POP3 default, 995 is POP3-over-SecureSockets default.</para>
		/// </remarks>
		/// <seealso cref="Connect(string,int)"/>
		/// <seealso cref="StateChanged"/>
		/// <seealso cref="State"/>
		public Task<string> ConnectAsync(string serverName, int serverPort, object state = null)
		{
			return ConnectAsync(serverName, serverPort, null, SslMode.None, state);
		}

		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		[System.ComponentModel.Browsable(false)]
		[System.Obsolete("This overload of the Connect method is deprecated. Please use another variant and specify parameters using Settings object instead.", false)]
		internal IAsyncResult BeginConnect(string serverName, int serverPort, TlsParameters parameters, Pop3Security security, AsyncCallback callback, object state)
		{
			return BeginConnect(serverName, serverPort, parameters, (SslMode)security, callback, state);
		}

		internal IAsyncResult BeginConnect(string serverName, SslMode security, AsyncCallback callback, object state)
		{
			return BeginConnect(serverName, 0, null, security, callback, state);
		}

		/// <summary>
		///  Establishes the session with the intended POP3 server (TAP model). 
		/// </summary>
		/// <param name="serverName">POP3 server name.</param>
		/// <param name="security"><see cref="SslMode"/> to use.</param>
		/// <param name="state">(optional) User state.</param>
		/// <returns><see cref="Task">Task</see>[<see cref="string">string</see>]: The task object representing the asynchronous operation.
		/// Server reply will be contained in the Result property of the task.</returns>
		/// <seealso cref="Connect(string,SslMode)"/>
		/// <seealso cref="StateChanged"/>
		/// <seealso cref="State"/>
		public Task<string> ConnectAsync(string serverName, SslMode security, object state = null)
		{
			return ConnectAsync(serverName, 0, null, security, state);
		}

		internal IAsyncResult BeginConnect(string serverName, int serverPort, SslMode security, AsyncCallback callback, object state)
		{
			return BeginConnect(serverName, serverPort, null, security, callback, state);
		}

		/// <summary>
		///  Establishes the session with the intended POP3 server (TAP model). 
		/// </summary>
		/// <param name="serverName">POP3 (Post Office Protocol Version 3) server name.</param>
		/// <param name="serverPort">POP3 server listening port.</param>
		/// <param name="security"><see cref="SslMode"/> to use.</param>
		/// <param name="state">(optional) User state.</param>
		/// <returns><see cref="Task">Task</see>[<see cref="string">string</see>]: The task object representing the asynchronous operation.
		/// Server reply will be contained in the Result property of the task.</returns>
		/// <remarks>
		/// <para>Port number 110 is POP3 default, 995 is POP3-over-SecureSockets default.</para>
		/// </remarks>
		/// <seealso cref="Connect(string,int,SslMode)"/>
		/// <seealso cref="StateChanged"/>
		/// <seealso cref="State"/>
		public Task<string> ConnectAsync(string serverName, int serverPort, SslMode security, object state = null)
		{
			return ConnectAsync(serverName, serverPort, null, security, state);
		}

		internal string EndConnect(IAsyncResult ar)
		{
			return EndConnect(ar, "Connect");
		}

		internal IAsyncResult BeginConnect(string serverName, int serverPort, TlsParameters parameters, SslMode security, AsyncCallback callback, object state)
		{
			// check serverName parameter
			if (serverName == null)
				throw new ArgumentNullException("serverName");

			// check serverName string
			serverName = serverName.Trim();
			if (serverName.Length == 0)
				throw new ArgumentException("Hostname cannot be empty.", "serverName");

			// use default port if not specified
			if (serverPort == 0)
				serverPort = security != SslMode.Implicit ? DefaultPort : DefaultImplicitSslPort;

			// check serverName string validity
			if (!ProxySocket.IsValidHost(serverName))
				throw new ArgumentException("Hostname is invalid.", "serverName");

			// check serverPort parameter
			if (serverPort < IPEndPoint.MinPort + 1 || serverPort > IPEndPoint.MaxPort)
				throw Utils.CreateOutOfRangeException("serverPort", serverPort, "Port is out of range of valid values.");

			// Arguments are validated synchronously, so bad input throws from this call, before
			// any asynchronous work starts.
			return BeginInvokeCore(false, this, OPERATION.Connect, callback, state, serverName, serverPort, parameters, security);
		}

		internal Task<string> ConnectAsync(string serverName, int serverPort, TlsParameters parameters, SslMode security, object state = null)
		{
			// check serverName parameter
			if (serverName == null)
				throw new ArgumentNullException("serverName");

			// check serverName string
			serverName = serverName.Trim();
			if (serverName.Length == 0)
				throw new ArgumentException("Hostname cannot be empty.", "serverName");

			// use default port if not specified
			if (serverPort == 0)
				serverPort = security != SslMode.Implicit ? DefaultPort : DefaultImplicitSslPort;

			// check serverName string validity
			if (!ProxySocket.IsValidHost(serverName))
				throw new ArgumentException("Hostname is invalid.", "serverName");

			// check serverPort parameter
			if (serverPort < IPEndPoint.MinPort + 1 || serverPort > IPEndPoint.MaxPort)
				throw Utils.CreateOutOfRangeException("serverPort", serverPort, "Port is out of range of valid values.");

			// Same validation as BeginConnect. The task is created only after the arguments have
			// passed.
			return BeginTask<string, string>(this, OPERATION.Connect, null, state, serverName, serverPort, parameters, security);
		}

		[System.ComponentModel.Browsable(false)]
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		string EndConnect(IAsyncResult ar, string functionName)
		{
			return (string)EndInvokeCore(ar, this, functionName, OPERATION.Connect);
		}


		internal IAsyncResult BeginDisconnect(bool rollbackChanges, AsyncCallback callback, object state)
		{
			return BeginInvokeCore(false, OPERATION.Disconnect, callback, state, rollbackChanges);
		}

		/// <summary>
		/// Terminates connection with POP3 server (TAP model). 
		/// </summary>
		/// <param name="rollbackChanges">Parameter indicates whether to send 'RSET' command before 'QUIT' command. Different POP3 servers
		/// react differently to <b>RSET</b>. <b>RSET</b> results in unmarking messages marked for deletion. Some servers automatically
		/// rollback changes when connection is terminated. On those servers <b>RSET</b> cannot do any harm. Since 'Undelete' method
		/// exists, it is recommended to use <b>rollbackChanges</b> parameter to <b>false</b>.</param>
		/// <param name="state">(optional) User state.</param>
		/// <returns><see cref="Task">Task</see>[<see cref="string">string</see>]: The task object representing the asynchronous operation.
		/// Server reply will be contained in the Result property of the task.</returns>
		/// <seealso cref="Disconnect(bool)"/>
		public Task<string> DisconnectAsync(bool rollbackChanges, object state = null)
		{
			return BeginTask<string, string>(this, OPERATION.Disconnect, null, state, rollbackChanges);
		}

		internal string EndDisconnect(IAsyncResult ar)
		{
			return (string)EndInvokeCore(ar, this, "Disconnect", OPERATION.Disconnect);
		}

		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		[System.ComponentModel.Browsable(false)]
		[Obsolete("This overload of the Secure method is deprecated. Please use another variant and specify parameters using Settings object instead.", false)]
		internal IAsyncResult BeginSecure(TlsParameters parameters, AsyncCallback callback, object state)
		{
			return BeginInvokeCore(false, OPERATION.Secure, callback, state, parameters);
		}

		internal IAsyncResult BeginSecure(AsyncCallback callback, object state)
		{
			return BeginInvokeCore(false, OPERATION.Secure, callback, state, (TlsParameters)null);
		}

		/// <summary>
		/// Switches existing connection to secure connection by using TLS (if server supports it) (TAP model).
		/// </summary>
		/// <param name="state">(optional) User state.</param>
		/// <returns><see cref="Task"/>: The task object representing the asynchronous operation.</returns>
		/// <seealso cref="Secure()"/>
		public Task SecureAsync(object state = null)
		{
			return BeginTask<object, object>(this, OPERATION.Secure, null, state, (TlsParameters)null);
		}

		[Obsolete("This overload of the Secure method is deprecated. Please use another variant and specify parameters using Settings object instead.", false)]
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		[System.ComponentModel.Browsable(false)]
		internal void EndSecure(IAsyncResult ar)
		{
			EndInvokeCore(ar, this, "Secure", OPERATION.Secure);
		}

		internal IAsyncResult BeginLogin(Pop3Authentication method, AsyncCallback callback, object state)
		{
			return BeginInvokeCore(false, OPERATION.Login1, callback, state, method);
		}

		/// <summary>
		/// Logs client into POP3 server (TAP model).
		/// </summary>
		/// <param name="method">POP3 authentication method.</param>
		/// <param name="state">(optional) User state.</param>
		/// <returns><see cref="Task"/>: The task object representing the asynchronous operation.</returns>
		/// <seealso cref="Login(Pop3Authentication)"/>
		public Task LoginAsync(Pop3Authentication method, object state = null)
		{
			return BeginTask<object, object>(this, OPERATION.Login1, null, state, method);
		}

		internal IAsyncResult BeginLogin(GssApiProvider provider, AsyncCallback callback, object state)
		{
			return BeginInvokeCore(false, OPERATION.Login2, callback, state, provider);
		}

		/// <summary>
		/// Logs client into POP3 server (TAP model).
		/// </summary>
		/// <param name="provider">Client security provider.</param>
		/// <param name="state">(optional) User state.</param>
		/// <returns><see cref="Task"/>: The task object representing the asynchronous operation.</returns>
		/// <seealso cref="Login(GssApiProvider)"/>
		public Task LoginAsync(GssApiProvider provider, object state = null)
		{
			return BeginTask<object, object>(this, OPERATION.Login2, null, state, provider);
		}

		internal IAsyncResult BeginLogin(string userName, string password, Pop3Authentication method, AsyncCallback callback, object state)
		{
			// check user name
			if (userName == null)
				throw new ArgumentNullException("userName");
			if (userName.Trim().Length == 0)
				throw new ArgumentException("String cannot have zero length.", "userName");

			// check password
			if (password == null)
				throw new ArgumentNullException("password");
			if (password.Trim().Length == 0)
				throw new ArgumentException("String cannot have zero length.", "password");

			return BeginInvokeCore(false, OPERATION.Login3, callback, state, userName, password, method);
		}

		/// <summary>
		/// Logs client into POP3 server (TAP model).
		/// </summary>
		/// <param name="userName">Account login name.</param>
		/// <param name="password">Account login password.</param>
		/// <param name="method">POP3 authentication method.</param>
		/// <param name="state">(optional) User state.</param>
		/// <returns><see cref="Task"/>: The task object representing the asynchronous operation.</returns>
		/// <seealso cref="Login(string,string)"/>
		/// <seealso cref="Login(string,string, Pop3Authentication)"/>
		public Task LoginAsync(string userName, string password, Pop3Authentication method, object state = null)
		{
			// check user name
			if (userName == null)
				throw new ArgumentNullException("userName");
			if (userName.Trim().Length == 0)
				throw new ArgumentException("String cannot have zero length.", "userName");

			// check password
			if (password == null)
				throw new ArgumentNullException("password");
			if (password.Trim().Length == 0)
				throw new ArgumentException("String cannot have zero length.", "password");

			return BeginTask<object, object>(this, OPERATION.Login3, null, state, userName, password, method);
		}

		internal IAsyncResult BeginLogin(string userName, string password, AsyncCallback callback, object state)
		{
			return BeginLogin(userName, password, Pop3Authentication.Auto, callback, state);
		}

		/// <summary>
		/// Logs client into POP3 server (TAP model).
		/// </summary>
		/// <param name="userName">Account login name.</param>
		/// <param name="password">Account login password.</param>
		/// <param name="state">(optional) User state.</param>
		/// <returns><see cref="Task"/>: The task object representing the asynchronous operation.</returns>
		/// <remarks>
		/// <see cref="Pop3Authentication.Auto"/> authentication method is used.
		/// </remarks>
		/// <seealso cref="Login(string,string)"/>
		public Task LoginAsync(string userName, string password, object state = null)
		{
			return LoginAsync(userName, password, Pop3Authentication.Auto, state);
		}

		internal void EndLogin(IAsyncResult ar)
		{
			EndInvokeCore(ar, this, "Login", OPERATION.Login1, OPERATION.Login2, OPERATION.Login3);
		}


		internal IAsyncResult BeginUndelete(AsyncCallback callback, object state)
		{
			return BeginInvokeCore(false, OPERATION.Undelete, callback, state);
		}

		/// <summary>
		/// Undeletes (un-marks) all messages marked as deleted (TAP model). 
		/// </summary>
		/// <param name="state">(optional) User state.</param>
		/// <returns><see cref="Task"/>: The task object representing the asynchronous operation.</returns>
		/// <seealso cref="Undelete"/>
		public Task UndeleteAsync(object state = null)
		{
			return BeginTask<object, object>(this, OPERATION.Undelete, null, state);
		}

		internal void EndUndelete(IAsyncResult ar)
		{
			EndInvokeCore(ar, this, "Undelete", OPERATION.Undelete);
		}


		internal IAsyncResult BeginDelete(int sequenceNumber, AsyncCallback callback, object state)
		{
			// check input parameter
			if (sequenceNumber <= 0)
				throw Utils.CreateOutOfRangeException("sequenceNumber", sequenceNumber, "Specified sequence number is out of range. Must be greater than 0 and less than Int32.MaxValue.");

			return BeginInvokeCore(false, OPERATION.Delete, callback, state, sequenceNumber);
		}

		/// <summary>
		/// Marks the message specified by <paramref name="sequenceNumber"/> as deleted (TAP model). 
		/// </summary>
		/// <param name="sequenceNumber">The index of the message to delete.</param>
		/// <param name="state">(optional) User state.</param>
		/// <returns><see cref="Task"/>: The task object representing the asynchronous operation.</returns>
		/// <seealso cref="Delete"/>
		public Task DeleteAsync(int sequenceNumber, object state = null)
		{
			// check input parameter
			if (sequenceNumber <= 0)
				throw Utils.CreateOutOfRangeException("sequenceNumber", sequenceNumber, "Specified sequence number is out of range. Must be greater than 0 and less than Int32.MaxValue.");

			return BeginTask<object, object>(this, OPERATION.Delete, null, state, sequenceNumber);
		}

		internal void EndDelete(IAsyncResult ar)
		{
			EndInvokeCore(ar, this, "Delete", OPERATION.Delete);
		}



		internal IAsyncResult BeginGetMessageList(Pop3ListFields fields, AsyncCallback callback, object state)
		{
			// check input parameter
			if (fields == Pop3ListFields.None)
				throw new ArgumentException("No fields specified.", "fields");

			return BeginInvokeCore(false, OPERATION.GetMessageList, callback, state, fields);
		}

		/// <summary>
		/// Gets list of messages available on the server (TAP model). 
		/// </summary>
		/// <param name="fields">Fields to include in list.</param>
		/// <param name="state">(optional) User state.</param>
		/// <returns><see cref="Task">Task</see>[<see cref="Pop3MessageCollection">Pop3MessageCollection</see>]: The task object representing the asynchronous operation.
		/// The result of the operation will be contained in the Result property of the task.</returns>
		/// <example>
		/// <code>
		/// class Sample
		/// {
		///     static void Main()
		///     {
		///         // prepare Pop3 object for GetMessageList demo
		///         Pop3 pop3 = new Pop3();
		///         pop3.Connect("demo.rebex.net");
		///         pop3.Login("demo", "password");
		/// 
		///         // get list of messages - request headers too
		///         Task&lt;Pop3MessageCollection&gt; getListTask = pop3.GetMessageListAsync(Pop3ListFields.FullHeaders);
		/// 
		///         // get the result
		///         Pop3MessageCollection messages = getListTask.Result;
		/// 
		///         // print subject of all messages
		///         foreach (Pop3MessageInfo message in messages)
		///             Console.WriteLine(message.Subject);
		/// 
		///         // disconnect
		///         pop3.Disconnect();
		///         Console.WriteLine("DONE");
		///     }
		/// }
		/// </code>
		/// </example>
		/// <seealso cref="GetMessageList(Pop3ListFields)"/>
		/// <seealso cref="Pop3ListFields"/>
		/// <seealso cref="Pop3MessageCollection"/>
		public Task<Pop3MessageCollection> GetMessageListAsync(Pop3ListFields fields, object state = null)
		{
			// check input parameter
			if (fields == Pop3ListFields.None)
				throw new ArgumentException("No fields specified.", "fields");

			return BeginTask<Pop3MessageCollection, Pop3MessageCollection>(this, OPERATION.GetMessageList, null, state, fields);
		}

		internal Pop3MessageCollection EndGetMessageList(IAsyncResult ar)
		{
			return (Pop3MessageCollection)EndInvokeCore(ar, this, "GetMessageList", OPERATION.GetMessageList);
		}


		internal IAsyncResult BeginGetMessageHeaders(int sequenceNumber, Stream output, AsyncCallback callback, object state)
		{
			// check input parameter
			if (sequenceNumber <= 0)
				throw Utils.CreateOutOfRangeException("sequenceNumber", sequenceNumber, "Specified sequence number is out of range. Must be greater than 0 and less than Int32.MaxValue.");

			// check input streams
			if (output == null)
				throw new ArgumentNullException("output");
			if (!output.CanWrite)
				throw new IOException("Stream is not writable.");

			return BeginInvokeCore(false, OPERATION.GetMessageHeaders, callback, state, sequenceNumber, output);
		}

		/// <summary>
		/// Gets message headers and writes them into specified stream (TAP model).
		/// </summary>
		/// <param name="sequenceNumber">Number of message (message index) in range 1 .. N, where N = is the
		/// value returned by <see cref="GetMessageCount()"/> method.</param>
		/// <param name="output">Output stream that gets written down message headers. Stream must be writable.</param>
		/// <param name="state">(optional) User state.</param>
		/// <returns><see cref="Task">Task</see>[<see cref="long">long</see>]: The task object representing the asynchronous operation.
		/// Number of bytes received stored in Result property of the task.</returns>
		/// <seealso cref="GetMessageHeaders"/>
		public Task<long> GetMessageHeadersAsync(int sequenceNumber, Stream output, object state = null)
		{
			// check input parameter
			if (sequenceNumber <= 0)
				throw Utils.CreateOutOfRangeException("sequenceNumber", sequenceNumber, "Specified sequence number is out of range. Must be greater than 0 and less than Int32.MaxValue.");

			// check input streams
			if (output == null)
				throw new ArgumentNullException("output");
			if (!output.CanWrite)
				throw new IOException("Stream is not writable.");

			return BeginTask<long, long>(this, OPERATION.GetMessageHeaders, null, state, sequenceNumber, output);
		}

		internal long EndGetMessageHeaders(IAsyncResult ar)
		{
			return (long)EndInvokeCore(ar, this, "GetMessageHeaders", OPERATION.GetMessageHeaders);
		}


		internal IAsyncResult BeginGetMessageInfo(int sequenceNumber, Pop3ListFields fields, AsyncCallback callback, object state)
		{
			// check input parameter
			if (sequenceNumber <= 0)
				throw Utils.CreateOutOfRangeException("sequenceNumber", sequenceNumber, "Specified sequence number is out of range. Must be greater than 0 and less than Int32.MaxValue.");
			if (fields == Pop3ListFields.None)
				throw new ArgumentException("No fields specified.", "fields");

			return BeginInvokeCore(false, OPERATION.GetMessageInfo, callback, state, sequenceNumber, fields);
		}

		/// <summary>
		/// Gets information about the specified message on the server (TAP model). 
		/// </summary>
		/// <param name="sequenceNumber">Number of message (index of message).</param>
		/// <param name="fields">Fields to include.</param>
		/// <param name="state">(optional) User state.</param>
		/// <returns><see cref="Task">Task</see>[<see cref="Pop3MessageInfo">Pop3MessageInfo</see>]: The task object representing the asynchronous operation.
		/// The message info will be contained in the Result property of the task.</returns>
		/// <remarks>
		/// <note type="caution">Getting the whole list from <see cref="GetMessageList(Pop3ListFields)"/> method is preferred for multiple messages.</note>
		/// </remarks>
		/// <seealso cref="GetMessageInfo">GetMessageInfo Method</seealso>
		/// <seealso cref="Pop3ListFields">Pop3ListFields Enumeration</seealso>
		/// <seealso cref="Pop3MessageInfo">Pop3MessageInfo Class</seealso>
		public Task<Pop3MessageInfo> GetMessageInfoAsync(int sequenceNumber, Pop3ListFields fields, object state = null)
		{
			// check input parameter
			if (sequenceNumber <= 0)
				throw Utils.CreateOutOfRangeException("sequenceNumber", sequenceNumber, "Specified sequence number is out of range. Must be greater than 0 and less than Int32.MaxValue.");
			if (fields == Pop3ListFields.None)
				throw new ArgumentException("No fields specified.", "fields");

			return BeginTask<Pop3MessageInfo, Pop3MessageInfo>(this, OPERATION.GetMessageInfo, null, state, sequenceNumber, fields);
		}

		internal Pop3MessageInfo EndGetMessageInfo(IAsyncResult ar)
		{
			return (Pop3MessageInfo)EndInvokeCore(ar, this, "GetMessageInfo", OPERATION.GetMessageInfo);
		}


		internal IAsyncResult BeginSendCommand(string command, bool multiline, AsyncCallback callback, object state)
		{
			// check input parameter
			if (command == null)
				throw new ArgumentNullException("command");

			// check input parameter
			if (command.Length == 0)
				throw new ArgumentException("Command has zero length.", "command");

			return BeginInvokeCore(false, OPERATION.SendCommand, callback, state, command, multiline);
		}

		/// <summary>
		/// Sends a custom command to POP3 server (TAP model).
		/// </summary>
		/// <param name="command">POP3 command.</param>
		/// <param name="multiline">True if server response is multiline, false otherwise.</param>
		/// <param name="state">(optional) User state.</param>
		/// <returns><see cref="Task"/>: The task object representing the asynchronous operation.</returns>
		/// <remarks>
		/// <para>This method sends the specified command to POP3 server (such as RETR 1 for example). This method
		/// does not wait for the server to respond to your command, the specified command is sent and method
		/// immediately returns. Use <see cref="ReadResponse()"/> method to read server response.</para>
		/// <para>This method is very useful for implementing extensions to POP3 protocol or customized authentication schemas.</para>
		/// </remarks>
		/// <seealso cref="SendCommand(string,bool)"/>
		public Task SendCommandAsync(string command, bool multiline, object state = null)
		{
			// check input parameter
			if (command == null)
				throw new ArgumentNullException("command");

			// check input parameter
			if (command.Length == 0)
				throw new ArgumentException("Command has zero length.", "command");

			return BeginTask<object, object>(this, OPERATION.SendCommand, null, state, command, multiline);
		}

		internal void EndSendCommand(IAsyncResult ar)
		{
			EndInvokeCore(ar, this, "SendCommand", OPERATION.SendCommand);
		}


		internal IAsyncResult BeginReadResponse(AsyncCallback callback, object state)
		{
			return BeginInvokeCore(false, OPERATION.ReadResponse, callback, state);
		}

		/// <summary>
		/// Reads a POP3 command response line (TAP model).
		/// </summary>
		/// <remarks>
		/// <para>This method waits to receive the POP3 response from connected server. To prevent long delays, set <see cref="Timeout"/> appropriately.</para>
		/// <para>For multiline responses, call this method repeatedly until it returns null.</para>
		/// </remarks>
		/// <seealso cref="ReadResponse()"/>
		public Task<string> ReadResponseAsync(object state = null)
		{
			return BeginTask<string, string>(this, OPERATION.ReadResponse, null, state);
		}

		internal string EndReadResponse(IAsyncResult ar)
		{
			return (string)EndInvokeCore(ar, this, "ReadResponse", OPERATION.ReadResponse);
		}


		internal IAsyncResult BeginGetMessage(int sequenceNumber, Stream output, AsyncCallback callback, object state)
		{
			return BeginInvokeCore(false, OPERATION.GetMessage1, callback, state, sequenceNumber, output);
		}

		/// <summary>
		/// Gets a message from the server and writes it to the specified stream (TAP model).
		/// </summary>
		/// <param name="sequenceNumber">Number of message (message index) in range 1 .. N, where N = is the
		/// value returned by <see cref="GetMessageCount()"/> method.</param>
		/// <param name="output">Output stream that gets message contents. Stream must be writable.</param>
		/// <param name="state">(optional) User state.</param>
		/// <returns><see cref="Task">Task</see>[<see cref="long">long</see>]: The task object representing the asynchronous operation.
		/// The number of bytes read stored in Result property of the task.</returns>
		/// <seealso cref="GetMessage(int,Stream)"/>
		public Task<long> GetMessageAsync(int sequenceNumber, Stream output, object state = null)
		{
			return BeginTask<long, long>(this, OPERATION.GetMessage1, null, state, sequenceNumber, output);
		}

		internal IAsyncResult BeginGetMessage(int sequenceNumber, string fileName, AsyncCallback callback, object state)
		{
			// check input parameter
			if (sequenceNumber <= 0)
				throw Utils.CreateOutOfRangeException("sequenceNumber", sequenceNumber, "Specified sequence number is out of range. Must be greater than 0 and less than Int32.MaxValue.");
			if (fileName == null)
				throw new ArgumentNullException("fileName");
			if (fileName.Length == 0)
				throw new ArgumentException("Path cannot be empty.", "fileName");

			return BeginInvokeCore(false, OPERATION.GetMessage2, callback, state, sequenceNumber, fileName);
		}

		/// <summary>
		/// Gets a message from the server and writes it to the specified file (TAP model).
		/// </summary>
		/// <param name="sequenceNumber">Number of message (message index) in range 1 .. N, where N = is the
		/// value returned by <see cref="GetMessageCount()"/> method.</param>
		/// <param name="fileName">Name of file (location) to write data to.</param>
		/// <param name="state">(optional) User state.</param>
		/// <returns><see cref="Task">Task</see>[<see cref="long">long</see>]: The task object representing the asynchronous operation.
		/// The number of bytes read stored in Result property of the task.</returns>
		/// <seealso cref="GetMessage(int,String)"/>
		public Task<long> GetMessageAsync(int sequenceNumber, string fileName, object state = null)
		{
			// check input parameter
			if (sequenceNumber <= 0)
				throw Utils.CreateOutOfRangeException("sequenceNumber", sequenceNumber, "Specified sequence number is out of range. Must be greater than 0 and less than Int32.MaxValue.");
			if (fileName == null)
				throw new ArgumentNullException("fileName");
			if (fileName.Length == 0)
				throw new ArgumentException("Path cannot be empty.", "fileName");

			return BeginTask<long, long>(this, OPERATION.GetMessage2, null, state, sequenceNumber, fileName);
		}

		internal long EndGetMessage(IAsyncResult ar)
		{
			return (long)EndInvokeCore(ar, this, "GetMessage", OPERATION.GetMessage1, OPERATION.GetMessage2);
		}


		internal IAsyncResult BeginGetMessageCount(AsyncCallback callback, object state)
		{
			return BeginInvokeCore(false, OPERATION.GetMessageCount, callback, state);
		}

		/// <summary>
		/// Gets number of messages available on the connected POP3 server (TAP model).
		/// </summary>
		/// <param name="state">(optional) User state.</param>
		/// <returns><see cref="Task">Task</see>[<see cref="int">int</see>]: The task object representing the asynchronous operation.
		/// Number of messages will be contained in the Result property of the task.</returns>
		/// <seealso cref="GetMessageCount()"/>
		public Task<int> GetMessageCountAsync(object state = null)
		{
			return BeginTask<int, int>(this, OPERATION.GetMessageCount, null, state);
		}

		internal int EndGetMessageCount(IAsyncResult ar)
		{
			return (int)EndInvokeCore(ar, this, "GetMessageCount", OPERATION.GetMessageCount);
		}


		internal IAsyncResult BeginGetMailboxSize(AsyncCallback callback, object state)
		{
			return BeginInvokeCore(false, OPERATION.GetMailboxSize, callback, state);
		}

		/// <summary>
		/// Gets total size of all mail on the POP3 server (TAP model).
		/// </summary>
		/// <param name="state">(optional) User state.</param>
		/// <returns><see cref="Task">Task</see>[<see cref="long">long</see>]: The task object representing the asynchronous operation.
		/// Mailbox size will be contained in the Result property of the task.</returns>
		/// <seealso cref="GetMailboxSize()"/>
		public Task<long> GetMailboxSizeAsync(object state = null)
		{
			return BeginTask<long, long>(this, OPERATION.GetMailboxSize, null, state);
		}

		internal long EndGetMailboxSize(IAsyncResult ar)
		{
			return (long)EndInvokeCore(ar, this, "GetMailboxSize", OPERATION.GetMailboxSize);
		}


		internal IAsyncResult BeginGetMimeMessage(int sequenceNumber, AsyncCallback callback, object state)
		{
			return BeginInvokeCore(false, OPERATION.GetMimeMessage, callback, state, sequenceNumber);
		}

		/// <summary>
		/// Gets a MIME message from the server (TAP model).
		/// </summary>
		/// <param name="sequenceNumber">Number of message (message index) in range 1 .. N, where N = is the
		/// value returned by <see cref="GetMessageCount()"/> method.</param>
		/// <param name="state">(optional) User state.</param>
		/// <returns><see cref="Task">Task</see>[<see cref="Rebex.Mime.MimeMessage">Rebex.Mime.MimeMessage</see>]: The task object representing the asynchronous operation.
		/// Received MIME message will be contained in the Result property of the task.</returns>
		/// <seealso cref="GetMimeMessage(int)"/>
		public Task<Rebex.Mime.MimeMessage> GetMimeMessageAsync(int sequenceNumber, object state = null)
		{
			return BeginTask<Rebex.Mime.MimeMessage, Rebex.Mime.MimeMessage>(this, OPERATION.GetMimeMessage, null, state, sequenceNumber);
		}

		internal Rebex.Mime.MimeMessage EndGetMimeMessage(IAsyncResult ar)
		{
			return (Rebex.Mime.MimeMessage)EndInvokeCore(ar, this, "GetMimeMessage", OPERATION.GetMimeMessage);
		}


		internal IAsyncResult BeginGetMailMessage(int sequenceNumber, AsyncCallback callback, object state)
		{
			return BeginInvokeCore(false, OPERATION.GetMailMessage, callback, state, sequenceNumber);
		}

		/// <summary>
		/// Gets a Mail message from the server (TAP model).
		/// </summary>
		/// <param name="sequenceNumber">Number of message (message index) in range 1 .. N, where N = is the
		/// value returned by <see cref="GetMessageCount()"/> method.</param>
		/// <param name="state">(optional) User state.</param>
		/// <returns><see cref="Task">Task</see>[<see cref="Rebex.Mail.MailMessage">Rebex.Mail.MailMessage</see>]: The task object representing the asynchronous operation.
		/// Received mail message will be contained in the Result property of the task.</returns>
		/// <seealso cref="GetMailMessage(int)"/>
		public Task<Rebex.Mail.MailMessage> GetMailMessageAsync(int sequenceNumber, object state = null)
		{
			return BeginTask<Rebex.Mail.MailMessage, Rebex.Mail.MailMessage>(this, OPERATION.GetMailMessage, null, state, sequenceNumber);
		}

		internal Rebex.Mail.MailMessage EndGetMailMessage(IAsyncResult ar)
		{
			return (Rebex.Mail.MailMessage)EndInvokeCore(ar, this, "GetMailMessage", OPERATION.GetMailMessage);
		}

		internal IAsyncResult BeginGetMessageSequenceNumber(string uniqueId, AsyncCallback callback, object state)
		{
			return BeginInvokeCore(false, OPERATION.GetMessageSequenceNumber, callback, state, uniqueId);
		}

		/// <summary>
		/// Gets sequence number of the message specified by <paramref name="uniqueId"/> (TAP model).
		/// </summary>
		/// <param name="uniqueId">Unique identifier of the message to find.</param>
		/// <param name="state">(optional) User state.</param>
		/// <returns><see cref="Task">Task</see>[<see cref="System.Nullable{int}">Nullable&lt;int&gt;</see>]: The task object representing the asynchronous operation.
		/// Sequence number will be contained in the Result property of the task.</returns>
		/// <seealso cref="GetMessageSequenceNumber"/>
		public Task<int?> GetMessageSequenceNumberAsync(string uniqueId, object state = null)
		{
			return BeginTask<int?, int?>(this, OPERATION.GetMessageSequenceNumber, null, state, uniqueId);
		}

		internal int? EndGetMessageSequenceNumber(IAsyncResult ar)
		{
			return (int?)EndInvokeCore(ar, this, "GetMessageSequenceNumber", OPERATION.GetMessageSequenceNumber);
		}



		/// <summary>
		/// Proxy settings for the session.
		/// </summary>
		/// <value>
		/// <see cref="Proxy"/> object that specifies proxy server, port, username and other proxy settings.
		/// </value>
		/// <remarks>
		/// <para>
		/// Use this property to specify proxy server for the session. If a custom socket factory
		/// that is not a <see cref="Proxy"/> was set, this property returns null.</para>
		/// </remarks>
		/// <example>
		/// <para>The following example illustrates how to setup strongly-typed proxy server:</para>
		/// <code lang="C#">
		/// 	Pop3 pop3 = new Pop3();
		/// 	pop3.Proxy = new Proxy(ProxyType.Socks4, "proxy.contoso.com");
		/// 	// pop3.Proxy now returns Proxy
		/// 	((Proxy)pop3.Proxy).Port = 1080;
		/// </code>
		/// </example>
		public Proxy Proxy
		{
			get
			{
				lock (syncRoot)
				{
					// When no factory is set, reading this property creates a Proxy. A custom
					// factory that is not a Proxy yields null.
					if (socketFactory == null)
						socketFactory = new Proxy();
					return socketFactory as Proxy;
				}
			}
			set
			{
				if (value == null)
					throw new ArgumentNullException("value");

				lock (syncRoot)
				{
					socketFactory = value;
				}
			}
		}


		/// <summary>
		/// Allows to specify custom socket factory (proxy). Advanced property - use <see cref="Proxy"/> instead.
		/// </summary>
		/// <param name="factory">Socket factory to use to create all underlying sockets. Can be null, resulting in the reset of a custom factory.</param>
		public void SetSocketFactory(ISocketFactory factory)
		{
			// Lock makes replacing the factory fail while an operation is pending.
			Lock(); socketFactory = factory; ReleaseBusyFlag();
		}


		/// <summary>
		/// Gets or sets character encoding (UTF-8 by default).
		/// </summary>
		/// <value><see cref="Encoding"/> (must not be <b>null</b>).</value>
		/// <seealso cref="Encoding"/>
		/// <remarks>Used to send commands, user name and password.</remarks>
		public Encoding Encoding
		{
			get { return encoding; }
			set
			{
				if (value == null)
					throw new ArgumentNullException("value");

				lock (syncRoot)
				{
					encoding = value;
				}
			}
		}

		/// <summary>
		/// Gets or sets <see cref="Rebex.Net.Pop3"/> session settings.
		/// </summary>
		/// <value><see cref="Rebex.Net.Pop3Options"/> enumeration value that specifies session settings.</value>
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		[Obsolete("Options property is obsolete. Please use Settings property instead.", false)]
		[System.ComponentModel.Browsable(false)]
		public Pop3Options Options
		{
			get { return this.settings.GetOptions(); }
			set
			{
				// The old options API is refused once Settings has been replaced after
				// construction. The constructor's assignment alone counts as version 1.
				if (this.settings.version > 1)
					throw new InvalidOperationException("Invalid call of old API. Use the Settings properties instead.");

				lock (syncRoot)
				{
					this.settings.SetOptions(value);
				}
			}
		}

		/// <summary>
		/// Gets or sets <see cref="Rebex.Net.Pop3"/> object settings (advanced).
		/// </summary>
		/// <value><see cref="Rebex.Net.Pop3Settings"/> object that contains client settings.</value>
		public Pop3Settings Settings
		{
			get { return settings; }
			set
			{
				if (value == null)
					throw new ArgumentNullException("value", "Value cannot be null.");

				lock (syncRoot)
				{
					settings = value;
					// The version counts assignments, which lets Options tell whether Settings was
					// replaced.
					settings.version++;
				}
			}
		}

		SslSettings ISslNetworkSession.Settings
		{
			get { return Settings; }
		}

		/// <summary>
		/// Gets the POP3 extensions supported by the server (<see cref="Pop3Extensions"/> enumeration)
		/// </summary>
		/// <value>Combination of server supported extensions as a flag.</value>
		/// <remarks>
		/// <para>Flags can be combined to hold all supported extensions.</para>
		/// </remarks>
		/// <example>
		/// <code lang="C#">
		/// 	if( (pop3.SupportedExtensions &amp; Pop3Extensions.ExplicitSecurity) == Pop3Extensions.ExplicitSecurity) {
		/// 		pop3.Secure();
		/// 	}
		/// </code>
		/// </example>
		/// <exception cref="InvalidOperationException"><see cref="Pop3"/> object is not connected.</exception>
		/// <seealso cref="Pop3Extensions">Pop3Extensions Enumeration</seealso>
		public Pop3Extensions SupportedExtensions
		{
			get
			{
				lock (syncRoot)
				{
					CheckIsConnected();
					return extensions;
				}
			}
		}


		/// <summary>
		/// Gets possible authentication methods supported by the server.
		/// </summary>
		/// <returns>Array of all possible authentication methods supported by the server.</returns>
		/// <remarks>
		/// <para>Use these values as an argument of
		/// <see cref="Login(string,string,Pop3Authentication)">Login(string,string,Pop3Authentication)</see> method.</para>
		/// </remarks>
		/// <example>
		/// <para>The following example illustrates filling combobox with list of supported authentication methods:</para>
		/// <code lang="C#">
		/// 	comboBox.Items.Clear();
		/// 	comboBox.Items.Add(Pop3Authentication.Auto);
		/// 	comboBox.Items.AddRange( pop3.GetSupportedAuthenticationMethods() );
		/// </code>
		/// </example>
		/// <exception cref="InvalidOperationException"><see cref="Pop3"/> object is not connected.</exception>
		/// <seealso cref="Login(string,string,Pop3Authentication)">Login(string,string,Pop3Authentication) Method</seealso>
		/// <seealso cref="Login(string,string)">Login(string,string) Method</seealso>
		/// <seealso cref="Login(Pop3Authentication)">Login(Pop3Authentication) Method</seealso>
		/// <seealso cref="Pop3Authentication">Pop3Authentication Enumeration</seealso>
		public Pop3Authentication[] GetSupportedAuthenticationMethods()
		{
			lock (syncRoot)
			{
				CheckIsConnected();
				// Returns the array cloned in ReadCapabilities, which is separate from the one
				// login decisions use.
				return clientAuthMethods;
			}
		}


		/// <summary>
		/// Gets a value that indicates whether the session is secured by TLS.
		/// </summary>
		/// <value>true if session is secured, false otherwise.</value>
		/// <exception cref="InvalidOperationException"><see cref="Pop3"/> object is not connected.</exception>
		/// <seealso cref="TlsSocket"/>
		/// <seealso cref="Secure()">Secure Method</seealso>
		/// <seealso cref="Connect(string)">Connect(string) Method</seealso>
		public bool IsSecured
		{
			get
			{
				lock (syncRoot)
				{
					CheckIsConnected();
					return isSecured;
				}
			}
		}

		/// <summary>
		/// Gets the TLS socket used by the connection.
		/// </summary>
		/// <value>TLS socket that is used by the connection.</value>
		/// <exception cref="InvalidOperationException"><see cref="Pop3"/> object is not connected.</exception>
		/// <remarks>
		/// <para>This property allows access to internal socket object (e.g. retrieval of session information).
		/// Never invoke its methods that perform actual communication; use Pop3 methods instead.</para>
		/// </remarks>
		/// <seealso cref="IsSecured">IsSecured Property</seealso>
		/// <seealso cref="Connect(string)">Connect(string) Method</seealso>
		public TlsSocket TlsSocket
		{
			get
			{
				lock (this)
				{
					CheckIsConnected();
					return session.SecureSocket;
				}
			}
		}


		/// <summary>
		/// Gets or sets blocking calls communication timeout.
		/// </summary>
		/// <value>Communication timeout in milliseconds, set to zero or -1 for infinite timeout.</value>
		/// <exception cref="ArgumentOutOfRangeException"><paramref name="value"/> is less than -1</exception>
		/// <remarks>
		/// <para>Setting timeout to a value between 1 and 999 results in the value of 1000 ms (1 second).
		/// Set timeout to zero or -1 for infinite timeout. Default is 60000 ms.</para>
		/// </remarks>
		public int Timeout
		{
			get { return timeout; }
			set
			{
				if (value < -1)
					throw Utils.CreateOutOfRangeException("value", value, "Timeout is out of range of valid values.");

				// Timeout values: 0 and -1 are stored as -1 (infinite). Values from 1 to 999 are
				// raised to 1000. For example, 250 becomes 1000.
				if (value < 1)
					value = -1;
				else if (value < 1000)
					value = 1000;

				lock (syncRoot)
				{
					timeout = value;
				}
			}
		}

		/// <summary>
		/// Gets or sets timeout for aborting pending operation, in milliseconds.
		/// </summary>
		/// <value>Abort timeout in milliseconds.</value>
		/// <remarks>
		/// <para>
		/// Setting abort timeout to values less than 1000 results in the value of 1000 ms (1 second).
		/// </para>
		/// </remarks>
		public int AbortTimeout
		{
			get { return this.abortTimeout; }
			set
			{
				// The abort timeout is at least 1000 ms, so 0 or a negative value also becomes
				// 1000.
				if (value < 1000)
					value = 1000;

				lock (syncRoot)
				{
					this.abortTimeout = value;
				}
			}
		}

		/// <summary>
		/// Gets the POP3 session state (<see cref="Pop3State"/>).
		/// </summary>
		/// <value><see cref="Pop3State"/> value that specifies state of the <see cref="Pop3"/> object.</value>
		/// <seealso cref="Pop3State">Pop3State Enumeration</seealso>
		[System.ComponentModel.Browsable(false)]
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		public Pop3State State { get { return state; } }

		/// <summary>
		/// Gets local <see cref="EndPoint"/> object associated with the client.
		/// </summary>
		/// <value><see cref="EndPoint"/> object that represents current
		/// endpoint of this <see cref="Pop3"/> object.</value>
		/// <exception cref="InvalidOperationException"><see cref="Pop3"/> is not connected.</exception>
		/// <seealso cref="RemoteEndPoint"/>
		/// <seealso cref="CheckConnectionState">CheckConnectionState Method</seealso>
		public EndPoint LocalEndPoint
		{
			get
			{
				lock (syncRoot)
				{
					CheckIsConnected();
					return session.LocalEndPoint;
				}
			}
		}

		/// <summary>
		/// Gets remote <see cref="EndPoint"/> object associated with a POP3 server.
		/// </summary>
		/// <value><see cref="EndPoint"/> object that represents remote
		/// endpoint of the POP3 server.</value>
		/// <exception cref="InvalidOperationException"><see cref="Pop3"/> object is not connected.</exception>
		/// <seealso cref="LocalEndPoint">LocalEndPoint Property</seealso>
		/// <seealso cref="CheckConnectionState">CheckConnectionState Method</seealso>
		public EndPoint RemoteEndPoint
		{
			get
			{
				lock (syncRoot)
				{
					CheckIsConnected();
					return session.RemoteEndPoint;
				}
			}
		}


		/// <summary>
		/// Gets a value that determines whether client is connected to a server.
		/// </summary>
		/// <value>Returns true when session is connected to a remote host, false otherwise.</value>
		/// <seealso cref="IsAuthenticated"/>
		public override bool IsConnected { get { return isConnected; } }

		/// <summary>
		/// Gets a value that determines whether client is logged into POP3 server.
		/// </summary>
		/// <value>Returns true when user is authenticated to server, false otherwise.</value>
		/// <seealso cref="IsConnected"/>
		public override bool IsAuthenticated { get { return isAuthenticated; } }


		/// <summary>
		/// Gets a value that determines whether client is busy sending or receiving data.
		/// </summary>
		/// <value>Returns true when an operation is in progress, false otherwise.</value>
		public bool IsBusy { get { return busy; } }


		/// <summary>
		/// Gets <see cref="Version"/> of this assembly.
		/// </summary>
		public static Version Version
		{
			get
			{
				return ComponentInfo.GetVersion(typeof(Pop3));
			}
		}


		// state of a task-based operation
		private sealed class BeginTaskArgs<TResult, TInput>
		{
			public TaskCompletionSource<TResult> tcs;
			public bool runContinuationsAsynchronously;
			public Pop3 pop3;
			public OPERATION operation;
			public Transformation<TResult, TInput> transformation;

			public void BeginTaskCallback(IAsyncResult ar)
			{
				try
				{
					Exception asyncEx;
					// No function name is passed. The operation id alone is used to check that the
					// result belongs to this call.
					object result = Pop3.EndInvokeCore(ar, pop3, null, out asyncEx, operation);

					if (asyncEx == null)
					{
						TResult value;
						if (transformation != null)
							value = transformation((TInput)result);
						else
							value = (TResult)result;

						tcs.TrySetResult(value);
					}
					else if (asyncEx is OperationCanceledException)
					{
						tcs.TrySetCanceled();
					}
					else
					{
						tcs.TrySetException(asyncEx);
					}
				}
				catch (OperationCanceledException)
				{
					tcs.TrySetCanceled();
				}
				catch (Exception ex)
				{
					tcs.TrySetException(ex);
				}

				if (runContinuationsAsynchronously)
				{
					Exception observed = tcs.Task.Exception;
				}
			}
		}

		private delegate TResult Transformation<out TResult, TInput>(TInput source);

		/// <summary>
		/// The numeric values are the dispatch keys for DoOperation, and the End methods check
		/// their results against them, so the Begin, Task and End methods must use matching
		/// members.
		/// </summary>
		private enum OPERATION
		{
			Connect = 0,
			Disconnect = 1,
			Secure = 2,
			Login1 = 3,
			Login2 = 4,
			Login3 = 5,
			Undelete = 6,
			Delete = 7,
			GetMessageList = 8,
			GetMessageHeaders = 9,
			GetMessageInfo = 10,
			SendCommand = 11,
			ReadResponse = 12,
			GetMessage1 = 13,
			GetMessage2 = 14,
			GetMessageCount = 15,
			GetMailboxSize = 16,
			GetMimeMessage = 17,
			GetMailMessage = 18,
			GetMessageSequenceNumber = 19,
		}
	}
}
