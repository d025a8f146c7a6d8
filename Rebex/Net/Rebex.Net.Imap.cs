/*
 * Provides the core of an IMAP client session: bookkeeping that lets one operation run at a time,
 * connection state changes with their events, timeout and abort checks, and the turning of server
 * response lines into queued notifications and folder updates. A synchronous command goes through
 * Write, which claims the session with BeginCall, checks connection and login, sends the command,
 * reads its tagged response and scans it in EmitNotifications; EndCall then raises the queued
 * notifications and releases the session. Asynchronous operations claim the session in
 * BeginOperation, which also creates the dispatcher used to raise events, and release it in
 * EndOperation. The pending, aborting, call and dispatcher fields are shared between threads and
 * guarded by callLock. Reset returns the connection, capability, tag and call fields to their
 * starting values.
 */
namespace Rebex.Net
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Globalization;
    using System.Runtime.InteropServices;
    using System.Text;
    using System.Threading;


    /// <summary>
    /// Implements an IMAP4 and IMAP4rev1 client.
    /// </summary>
    [ComVisible(false)]
    public partial class Imap : NetworkSession, ISslNetworkSession, IDisposable
    {
        /// <summary>
        /// Default IMAP port.
        /// </summary>
        public const int DefaultPort = 143;

        /// <summary>
        ///  Default implicit SSL IMAP port.
        /// </summary>
        public const int DefaultImplicitSslPort = 993;

        /// <summary>
        /// Passed as the object name to every ObjectDisposedException thrown in this class.
        /// </summary>
        internal const string FormatDebugId = "Imap";
        private const string QuoteRequiringChars = "(){%*\"\\]";
        private const string TagPrefix = "R";
        private const int ReadBufferSize = 256 * 1024 * 1024;
        private const int WriteBufferSize = 512 * 1024 * 1024;
        private static readonly char[] ListMailbox_WildCards = new char[] {'*', '%'};
        private static readonly string[] ImapVersions = new string[] { "IMAP4", "IMAP4rev1" };

        private Encoding encoding;
        private ImapSettings settings;
        private ISocketFactory socketFactory;
        private ImapConnection writer;
        private ImapState state;
        private ImapTransferState transferState;
        /// <summary>
        /// The asynchronous operation in progress. It is set by BeginOperation and cleared by
        /// EndOperation or Reset. While it is non-null, BeginCall and EndCall leave the call flags
        /// alone.
        /// </summary>
        private IAsyncResultNoResult call;
        private Rebex.Threading.ActionDispatcher dispatcher;
        /// <summary>
        /// True while a synchronous or asynchronous operation holds the session. It is cleared by
        /// EndCall, EndOperation or Reset, and Abort does nothing unless it is set.
        /// </summary>
        private bool pending;
        /// <summary>
        /// Set by Abort. While it is set, MakeTimeStamp keeps the abort's start time, and
        /// CheckTimeout throws once abortTimeout has passed.
        /// </summary>
        private bool aborting;
        /// <summary>
        /// An Environment.TickCount reading taken by MakeTimeStamp, against which CheckTimeout
        /// measures elapsed milliseconds.
        /// </summary>
        private int startTime;
        /// <summary>
        /// Only chooses which message CheckTimeout throws; Reset clears it.
        /// </summary>
        private bool abortTimeoutExceeded;
        private bool connected;
        /// <summary>
        /// Operation timeout in milliseconds; CheckTimeout ignores it when it is zero or negative.
        /// </summary>
        private int timeout = 60000;
        /// <summary>
        /// Time in milliseconds, counted from Abort, after which CheckTimeout throws; zero or
        /// negative disables that check.
        /// </summary>
        private int abortTimeout = 3000;
        private object callLock = new object(); // used for pending/aborting/dispatcher/call inside callLock's critical section
        /// <summary>
        /// Set only after login; CheckAuthenticationAndConnection refuses commands while it is
        /// false.
        /// </summary>
        private bool loginDone;
        private string imapVersion;
        private ImapAuthentication[] supportedAuthentication;
        private ImapAuthentication[] infoSupportedAuthentication;
        private ImapExtensions extensions;
        private ImapExtensions enabledExtensions = (ImapExtensions.UniqueIdPlus | ImapExtensions.LiteralPlus | ImapExtensions.Idle | ImapExtensions.ExplicitSecurity); // these are enabled by default
        private bool idleDone;
        private ImapFolder currentFolder;

        /// <summary>
        /// Filled while EmitNotifications(command, response) scans responses, and drained by
        /// EmitNotifications() at the end of each synchronous call.
        /// </summary>
        private Queue<ImapNotificationEventArgs> notifications;
        /// <summary>
        /// Reset sets this back to 1 on every reset.
        /// </summary>
        private int currentTag;

        private string uidValidityChangedOldValue;
        private string uidValidityChangedNewValue;
        private string uidValidityChangedMailbox;
        private TlsDebugLevel tlsDebugLevel = Rebex.Net.TlsDebugLevel.Important;
        private TlsDebugEventHandler tlsDebugEvent;
        /// <summary>
        /// In Loose mode, EmitNotifications accepts an EXPUNGE line inside a continuation response
        /// instead of throwing.
        /// </summary>
        private ImapProtocolMode commandMode;
        private bool parserWarning;

        /// <summary>
        /// Initializes a new instance of the <see cref="Imap" /> class.
        /// </summary>
        public Imap()
        {
            ComponentInfo.EnsureInitialized();

            string charset;
            // Maps the system default code page to a charset name. For example, code page 1250
            // gives "iso-8859-2", and both 1256 and 1258 give "utf-8". Any other code page leaves
            // charset null, so the default encoding itself is used.
            switch (EncodingTools.Default.CodePage)
            {
                case 874:
                    charset = "iso-8859-11";
                    break;
                case 1250:
                    charset = "iso-8859-2";
                    break;
                case 1251:
                    charset = "windows-1251";
                    break;
                case 1252:
                    charset = "iso-8859-1";
                    break;
                case 1253:
                    charset = "iso-8859-7";
                    break;
                case 1254:
                    charset = "iso-8859-9";
                    break;
                case 1255:
                    charset = "iso-8859-8";
                    break;
                case 1256:
                    charset = "utf-8";
                    break;
                case 1257:
                    charset = "iso-8859-13";
                    break;
                case 1258:
                    charset = "utf-8";
                    break;
                default:
                    charset = null;
                    break;
            }

            if (charset != null)
                encoding = EncodingTools.GetEncoding(charset);
            else
                encoding = EncodingTools.Default;

            // Reset creates the notification queue and sets the tag counter and call flags, which
            // later methods expect to be initialised.
            Reset();
            Settings = new ImapSettings();
        }

        internal int Identifier
        {
            get { return this.InstanceId; }
        }

        #region Events

        /// <summary>
        /// Occurs after IMAP response is received from the server.
        /// </summary>
        public event ImapResponseReadEventHandler ResponseRead;

        /// <summary>
        /// Occurs after IMAP command is sent to the server.
        /// </summary>
        public event ImapCommandSentEventHandler CommandSent;

        /// <summary>
        /// Occurs after state of the IMAP connection changes.
        /// </summary>
        public event ImapStateChangedEventHandler StateChanged;

        /// <summary>
        /// Occurs after amount of sent or received bytes changes.
        /// </summary>
        public event ImapTransferProgressEventHandler TransferProgress;

        /// <summary>
        /// Occurs when untagged notification is received from the server.
        /// </summary>
        public event ImapNotificationEventHandler Notification;

        /// <summary>
        /// Occurs when a remote certificate has to be validated.
        /// </summary>
        public event EventHandler<SslCertificateValidationEventArgs> ValidatingCertificate;

        /// <summary>
        /// Runs the handler inline when no dispatcher exists, meaning no asynchronous operation is
        /// running, or when settings ask for events on the current thread. Otherwise it passes the
        /// handler to the dispatcher's Invoke, where OnAsyncEvent uses BeginInvoke instead.
        /// </summary>
        private void OnSyncEvent<D>(Rebex.Threading.EventHandler<D> handler, D e)
        {
            if (dispatcher == null || Settings.RaiseEventsFromCurrentThread)
                handler(e);
            else
                dispatcher.Invoke(handler, e);
        }

        /// <summary>
        /// Makes the same choice as OnSyncEvent but uses BeginInvoke on the dispatcher. Every Emit
        /// helper in this class raises its event through this method.
        /// </summary>
        private void OnAsyncEvent<D>(Rebex.Threading.EventHandler<D> handler, D e)
        {
            if (dispatcher == null || Settings.RaiseEventsFromCurrentThread)
                handler(e);
            else
                dispatcher.BeginInvoke(handler, e);
        }

        /// <summary>
        /// Raises the <see cref="ResponseRead" /> event.
        /// </summary>
        /// <param name="e">A <see cref="ImapResponseReadEventArgs" /> that contains the event data.</param>
        protected virtual void OnResponseRead(ImapResponseReadEventArgs e)
        {
            if (ResponseRead != null)
                ResponseRead(this, e);
        }

        /// <summary>
        /// Raises the <see cref="CommandSent" /> event.
        /// </summary>
        /// <param name="e">A <see cref="ImapCommandSentEventArgs" /> that contains the event data.</param>
        protected virtual void OnCommandSent(ImapCommandSentEventArgs e)
        {
            if (CommandSent != null)
                CommandSent(this, e);
        }

        /// <summary>
        /// Raises the <see cref="StateChanged" /> event.
        /// </summary>
        /// <param name="e">A <see cref="ImapStateChangedEventArgs" /> that contains the event data.</param>
        protected virtual void OnStateChanged(ImapStateChangedEventArgs e)
        {
            if (StateChanged != null)
                StateChanged(this, e);
        }

        /// <summary>
        /// Raises the <see cref="TransferProgress" /> event.
        /// </summary>
        /// <param name="e">A <see cref="ImapTransferProgressEventArgs" /> that contains the event data.</param>
        protected virtual void OnTransferProgress(ImapTransferProgressEventArgs e)
        {
            if (TransferProgress != null)
                TransferProgress(this, e);
        }

        /// <summary>
        /// Raises the <see cref="Notification" /> event.
        /// </summary>
        /// <param name="e">A <see cref="ImapNotificationEventArgs" /> that contains the event data.</param>
        protected virtual void OnNotification(ImapNotificationEventArgs e)
        {
            if (Notification != null)
                Notification(this, e);
        }

        /// <summary>
        /// Builds the event arguments only when a handler is attached, so progress reporting costs
        /// nothing when no one is listening.
        /// </summary>
        private void EmitTransferProgress(int bytesWritten, int bytesRead, int transferStringLength)
        {
            if (TransferProgress != null)
                OnAsyncEvent(OnTransferProgress, new ImapTransferProgressEventArgs(transferState, bytesWritten, bytesRead, transferStringLength));
        }

        /// <summary>
        /// Logs the raw response at Info level before raising ResponseRead; each step checks on its
        /// own whether it has a target.
        /// </summary>
        private void EmitResponseRead(string rawText)
        {
            if (this.LogWriter != null)
                LogInternal(LogLevel.Info, "Response", rawText);

            if (ResponseRead != null)
                OnAsyncEvent(OnResponseRead, new ImapResponseReadEventArgs(rawText));
        }

        /// <summary>
        /// Overload for a count of skipped bytes. ImapUtil.CookSkippedBytes turns the count into
        /// text, which is used for both the log and the event.
        /// </summary>
        private void EmitResponseRead(int rawData)
        {
            if (this.LogWriter != null)
                LogInternal(LogLevel.Info, "Response", ImapUtil.CookSkippedBytes(rawData));

            if (ResponseRead != null)
                OnAsyncEvent(OnResponseRead, new ImapResponseReadEventArgs(ImapUtil.CookSkippedBytes(rawData)));
        }

        /// <summary>
        /// Mirrors EmitResponseRead for the outgoing direction, logging under the "Command" area.
        /// </summary>
        private void EmitCommandSent(string rawText)
        {
            if (this.LogWriter != null)
                LogInternal(LogLevel.Info, "Command", rawText);

            if (CommandSent != null)
                OnAsyncEvent(OnCommandSent, new ImapCommandSentEventArgs(rawText));
        }

        private void EmitCommandSent(int rawData)
        {
            if (this.LogWriter != null)
                LogInternal(LogLevel.Info, "Command", ImapUtil.CookSkippedBytes(rawData));

            if (CommandSent != null)
                OnAsyncEvent(OnCommandSent, new ImapCommandSentEventArgs(ImapUtil.CookSkippedBytes(rawData)));
        }

        /// <summary>
        /// Logs the transition before raising StateChanged asynchronously.
        /// </summary>
        private void EmitStateChanged(ImapState oldState, ImapState newState)
        {
            if (this.LogWriter != null)
                LogInternal(LogLevel.Info, "Info", "State changed from '{0}' to '{1}'.", oldState, newState);

            if (StateChanged != null)
                OnAsyncEvent(OnStateChanged, new ImapStateChangedEventArgs(oldState, newState));
        }

        /// <summary>
        /// Raises one Notification event per queued entry, in arrival order. The finally block
        /// empties the queue even when no handler is attached or raising throws, so entries from
        /// one call never carry into the next.
        /// </summary>
        private void EmitNotifications()
        {
            try
            {
                if (Notification != null)
                {
                    while (notifications.Count > 0)
                    {
                        ImapNotificationEventArgs e = notifications.Dequeue();
                        OnAsyncEvent(OnNotification, e);
                    }
                }
            }
            finally
            {
                notifications.Clear();
            }
        }

        /// <summary>
        /// Gets a value indicating whether an event handler is attached to the <see cref="ValidatingCertificate" /> event.
        /// </summary>
        bool ISslNetworkSession.HasValidationHandler
        {
            get { return this.ValidatingCertificate != null; }
        }

        /// <summary>
        /// Copies the delegate to a local before the null check, so a concurrent unsubscribe cannot
        /// leave it null between the check and the call.
        /// </summary>
        private void FireValidatingCertificate(SslCertificateValidationEventArgs e)
        {
            EventHandler<SslCertificateValidationEventArgs> handler = ValidatingCertificate;
            if (handler != null)
                handler(this, e);
        }

        /// <summary>
        /// Raises the <see cref="ValidatingCertificate" /> event.
        /// </summary>
        void ISslNetworkSession.FireValidatingCertificate(SslCertificateValidationEventArgs e)
        {
            // Goes through OnSyncEvent rather than OnAsyncEvent, so validation is not handed to
            // BeginInvoke.
            if (((ISslNetworkSession)this).HasValidationHandler)
                OnSyncEvent(FireValidatingCertificate, e);
        }

        #endregion

        /// <summary>
        /// Returns early when there is no log writer or when the writer's level is above the
        /// requested level, so buffers are only passed on when they will be logged.
        /// </summary>
        internal void LogInternal(LogLevel level, string area, string text, byte[] buffer, int offset, int length)
        {
            if (LogWriter == null) return;
            if (LogWriter.Level > level) return;

            LogWriter.Write(level, GetType(), InstanceId, area, text, buffer, offset, length);
        }

        /// <summary>
        /// Formats text only when arguments are given, so a message containing braces but no
        /// arguments is logged unchanged instead of failing in string.Format.
        /// </summary>
        internal void LogInternal(LogLevel level, string area, string text, params object[] args)
        {
            if (LogWriter == null) return;
            if (LogWriter.Level > level) return;

            string message;
            if (args == null || args.Length == 0)
                message = text;
            else
                message = string.Format(text, args);

            LogWriter.Write(level, GetType(), InstanceId, area, message);
        }

        #region Tls debug

        /// <summary>
        /// Gets or sets the level of TLS-related events reporting.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public TlsDebugLevel TlsDebugLevel
        {
            get
            {
                return tlsDebugLevel;
            }
            // Stores the level and, if a connection exists, subscribes it again with the new level
            // and current handler so the change takes effect at once.
            set
            {
                lock (this)
                {
                    tlsDebugLevel = value;
                    if (writer != null)
                        writer.SubscribeDebug(value, tlsDebugEvent);
                }
            }
        }

        /// <summary>
        /// Occurs when TLS-related events happen.
        /// </summary>
        [ObsoleteAttribute("This event is deprecated. Use LogWriter instead.", false), Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public event TlsDebugEventHandler TlsDebug
        {
            // Each add or remove subscribes the live connection again with the combined handler,
            // so it always holds the current delegate list.
            add
            {
                lock (this)
                {
                    tlsDebugEvent += value;
                    if (writer != null)
                        writer.SubscribeDebug(tlsDebugLevel, tlsDebugEvent);
                }
            }
            remove
            {
                lock (this)
                {
                    tlsDebugEvent -= value;
                    if (writer != null)
                        writer.SubscribeDebug(tlsDebugLevel, tlsDebugEvent);
                }
            }
        }

        /// <summary>
        /// Raises the <see cref="TlsDebug" /> event.
        /// </summary>
        /// <param name="e">A <see cref="TlsDebugEventArgs" /> that contains the event data.</param>
        [ObsoleteAttribute("This method is deprecated and never called. Use LogWriter instead.", false), Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        protected virtual void OnTlsDebug(TlsDebugEventArgs e)
        {
            // Copies the delegate to a local before checking and invoking it.
            TlsDebugEventHandler handler = tlsDebugEvent;
            if (handler != null)
                handler(this, e);
        }
        #endregion

        /// <summary>
        /// Claims the session for a synchronous operation. If an asynchronous call exists and
        /// belongs to this thread, the sync method is running inside that call, which already set
        /// pending, so it returns without changes. A call from any other thread, or a second call
        /// while pending is set, throws Pending. A disposed object throws ObjectDisposedException.
        /// </summary>
        private void BeginCall()
        {
            lock (callLock)
            {
                if (this.call != null)
                {
                    if (this.call.CallerThreadId != Thread.CurrentThread.ManagedThreadId)
                    {
                        this.LogInternal(LogLevel.Error, "Info", "Another operation is pending.");
                        throw new ImapException("Another operation is pending.", ImapExceptionStatus.Pending);
                    }
                    // an asynchronous call has already set things up
                    return;
                }

                if (this.pending)
                {
                    this.LogInternal(LogLevel.Error, "Info", "Another operation is pending.");
                    throw new ImapException("Another operation is pending.", ImapExceptionStatus.Pending);
                }

                if (this.state == ImapState.Disposed)
                    throw new ObjectDisposedException(Imap.FormatDebugId, "Imap object was disposed.");

                this.pending = true; // turn on "pending" flag
            }
        }

        /// <summary>
        /// Raises the queued notifications first, outside the lock. When an asynchronous call owns
        /// the session, it leaves the flags for EndOperation to clear. Otherwise it clears pending
        /// and aborting, and throws if pending was not set, unless the state is Disconnected.
        /// </summary>
        private void EndCall()
        {
            this.EmitNotifications();

            lock (callLock)
            {
                if (this.call == null)
                {
                    if (!this.pending && this.state != ImapState.Disconnected)
                    {
                        this.LogInternal(LogLevel.Error, "Info", "Imap object is not locked.");
                        throw new InvalidOperationException("Imap object is not locked.");
                    }

                    pending = false;
                    aborting = false;
                }
            }
        }

        /// <summary>
        /// Returns early when the state is unchanged, so the progress event fires only on a real
        /// transition. The field is written under callLock and the event is raised outside it.
        /// </summary>
        private void SetTransferState(ImapTransferState state, int lengthResponse)
        {
            if (transferState == state) return;

            lock (callLock)
            {
                transferState = state;
            }

            // emit transfer progress event
            EmitTransferProgress(0, 0, lengthResponse);
        }

        /// <summary>
        /// Allowed transitions: from Disposed every change throws; from Disconnected only
        /// Connecting or Disposed are allowed; from any other state anything but Connecting is
        /// allowed. Asking for the current state returns at once, even when Disposed. For example,
        /// Disconnected to Connecting succeeds and raises StateChanged, while asking for Connecting
        /// from a connected state throws "Already connected".
        /// </summary>
        private void SetState(ImapState state)
        {
            if (this.state == state)
                return;

            ImapState oldState = this.state;

            // check conditions
            switch (this.state)
            {
                case ImapState.Disposed:
                    throw new ObjectDisposedException(Imap.FormatDebugId);
                case ImapState.Disconnected:
                    if (state != ImapState.Connecting && state != ImapState.Disposed)
                        throw new InvalidOperationException("Not connected to the server.");

                    this.state = state;
                    EmitStateChanged(oldState, state);
                    break;
                default:
                    if (state == ImapState.Connecting)
                        throw new InvalidOperationException("Already connected to the server.");

                    // switch the state
                    this.state = state;
                    EmitStateChanged(oldState, state);
                    break;
            }
        }

        /// <summary>
        /// Checks only the connected flag, not login; CheckAuthenticationAndConnection adds the
        /// login check.
        /// </summary>
        private void CheckConnection()
        {
            if (!this.connected)
                throw new InvalidOperationException("Not connected to the server.");
        }

        private void CheckAuthenticationAndConnection()
        {
            this.CheckConnection();
            if (!this.loginDone)
                throw new ImapException("The operation cannot be performed before a successful login.", ImapExceptionStatus.LoginRequired);
        }

        #region Dispose(), ~Imap(), Reset()

        /// <summary>
        /// Releases all resources used by this <see cref="Imap" />.
        /// </summary>
        public void Dispose()
        {
            // Suppressing finalization keeps the finalizer from running Dispose(false) again after
            // a full dispose.
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Releases the resources used by this <see cref="Imap" />, and optionally disposes the managed resources.
        /// </summary>
        /// <param name="disposing">
        /// <b>true</b> to release both managed and unmanaged resources;
        /// <b>false</b> to release only unmanaged resources.
        /// </param>
        protected virtual void Dispose(bool disposing)
        {
            // Marks the object Disposed under callLock, so concurrent BeginCall or BeginOperation
            // calls see it and throw ObjectDisposedException. StateChanged is raised only on
            // explicit disposal, not from the finalizer.
            lock (callLock)
            {
                if (state != ImapState.Disposed)
                {
                    ImapState oldState = state;
                    state = ImapState.Disposed;
                    if (disposing)
                        EmitStateChanged(oldState, state);
                }
            }

            // An explicit dispose closes the connection through ResetInternal. Because the state
            // is already Disposed, ResetInternal skips SetState and Reset. The finalizer path
            // calls only Reset, which drops the connection reference without closing it.
            if (disposing)
                ResetInternal();
            else
                Reset();
        }

        /// <summary>
        /// Closes the connection before clearing the flags, then resets the transfer state, which
        /// raises a progress event only if it was not already None. For a live object, the state
        /// moves to Disconnected and Reset clears the rest.
        /// </summary>
        private void ResetInternal()
        {
            ImapConnection oldWriter = this.writer;
            if (oldWriter != null)
                oldWriter.Close();

            connected = false;
            SetTransferState(ImapTransferState.None, 0);

            if (state != ImapState.Disposed)
            {
                this.SetState(ImapState.Disconnected);
                this.Reset();
            }
        }

        /// <summary>
        /// Disposes the dispatcher and drops the connection, call and dispatcher references, then
        /// clears all per-connection data. It runs under callLock so another thread never sees a
        /// half-reset session.
        /// </summary>
        private void Reset()
        {
            lock (callLock)
            {
                if (dispatcher != null)
                    dispatcher.Dispose();
                writer = null;
                call = null;
                dispatcher = null;

                pending = false;
                aborting = false;
                abortTimeoutExceeded = false;
                startTime = 0;

                connected = false;
                loginDone = false;
                imapVersion = null;

                // reset server capabilities
                supportedAuthentication = new ImapAuthentication[0];
                // Both fields point to the same empty array until capabilities are read again.
                infoSupportedAuthentication = supportedAuthentication;
                extensions = ImapExtensions.None;
                idleDone = false;
                currentFolder = null;
                notifications = new Queue<ImapNotificationEventArgs>();

                // reset tag counter to 1
                currentTag = 1;

                uidValidityChangedOldValue = null;
                uidValidityChangedNewValue = null;

                // reset connection
                ServerName = null;
                ServerPort = 0;
                UserName = null;
                uidValidityChangedMailbox = null;
                commandMode = ImapProtocolMode.Unknown;
                parserWarning = false;
            }
        }

        /// <summary>
        /// Finalizer.
        /// </summary>
        ~Imap()
        {
            // Passes false so only Reset runs from the finalizer, and no StateChanged event or
            // connection close is attempted.
            Dispose(false);
        }
        #endregion

        #region Timeouts and asynchronous calls

        /// <summary>
        /// Once an abort is under way, the start time stays frozen, so the abort timeout is counted
        /// from the Abort call and not from later activity.
        /// </summary>
        private void MakeTimeStamp()
        {
            if (!aborting)
                startTime = Environment.TickCount;
        }

        /// <summary>
        /// Both checks use one elapsed value. The int subtraction of TickCount readings still gives
        /// the right difference when TickCount wraps. Example: with timeout 60000, an elapsed time
        /// of 60001 throws Timeout. After Abort with abortTimeout 3000, any check more than 3000 ms
        /// later throws OperationAborted.
        /// </summary>
        internal void CheckTimeout()
        {
            lock (callLock)
            {
                int elapsed = Environment.TickCount - startTime;
                if (timeout > 0 && elapsed > timeout)
                    throw new ImapException("Timeout exceeded.", ImapExceptionStatus.Timeout);

                if (aborting && abortTimeout > 0 && elapsed > abortTimeout)
                {
                    if (abortTimeoutExceeded)
                        throw new ImapException("Abort timeout exceeded.", ImapExceptionStatus.Timeout);

                    throw new ImapException("The operation was aborted.", ImapExceptionStatus.OperationAborted);
                }
            }
        }

        /// <summary>
        /// Polls in 50 ms slices and calls CheckTimeout between waits, so a timeout or abort is
        /// noticed within about 50 ms even while the wait handle is not signalled.
        /// </summary>
        internal void WaitForAsyncResult(IAsyncResult asyncResult)
        {
            while (!asyncResult.AsyncWaitHandle.WaitOne(50, true))
            {
                CheckTimeout();
            }
        }

        /// <summary>
        /// Logs every error. If the object was disposed while the operation ran, it throws an
        /// ImapException of status OperationFailure wrapping the error. Otherwise it returns, and
        /// the caller rethrows the original exception.
        /// </summary>
        private void CheckException(Exception error)
        {
            if (LogWriter != null)
                LogInternal(LogLevel.Error, "Info", error.ToString());

            if (state == ImapState.Disposed && !(error is ObjectDisposedException))
                throw new ImapException("Imap object was disposed while an operation was in progress.", error, ImapExceptionStatus.OperationFailure);
        }

        /// <summary>
        /// With no Imap instance, it runs the method without claiming any session, so no pending
        /// check or dispatcher is involved.
        /// </summary>
        private static IAsyncResult BeginOperation(bool flag, Imap imap, AsyncMethod method, AsyncCallback callback, object userState, params object[] arguments)
        {
            if (imap != null)
                return imap.BeginOperation(flag, method, callback, userState, arguments);

            IAsyncResultNoResult newCall = new IAsyncResultNoResult(flag, ExecuteCall, null, method, null, callback, userState, arguments);
            newCall.Execute();
            return newCall;
        }

        /// <summary>
        /// Claims the session under callLock, refusing if a synchronous or asynchronous operation
        /// already holds it. It creates the dispatcher through which events raised during the call
        /// are delivered, and starts execution while still holding the lock.
        /// </summary>
        private IAsyncResult BeginOperation(bool flag, AsyncMethod method, AsyncCallback callback, object userState, params object[] arguments)
        {
            lock (callLock)
            {
                if (pending || call != null)
                    throw new ImapException("Another operation is pending.", ImapExceptionStatus.Pending);

                if (state == ImapState.Disposed)
                    throw new ObjectDisposedException(Imap.FormatDebugId, "Imap object was disposed.");

                IAsyncResultNoResult newCall = new IAsyncResultNoResult(flag, ExecuteCall, this, method, null, callback, userState, arguments);
                pending = true;
                call = newCall;
                dispatcher = new Rebex.Threading.ActionDispatcher();
                newCall.Execute();
                return newCall;
            }
        }

        /// <summary>
        /// Unwrap checks that the result belongs to this object and method. The session is then
        /// released and the dispatcher disposed whether or not the operation failed, and the
        /// failure is returned through the out parameter.
        /// </summary>
        private static object EndOperation(IAsyncResult asyncResult, Imap imap, string methodName, out Exception error, params Enum[] methods)
        {
            IAsyncResultNoResult finishedCall = IAsyncResultNoResult.Unwrap(asyncResult, imap, methodName, methods);

            if (imap != null)
            {
                lock (imap.callLock)
                {
                    if (imap.dispatcher != null)
                        imap.dispatcher.Dispose();
                    imap.call = null;
                    imap.dispatcher = null;
                    imap.pending = false;
                    imap.aborting = false;
                }
            }

            error = finishedCall.AsyncException;
            return finishedCall.AsyncResult;
        }

        /// <summary>
        /// Rethrows a failed operation: an ImapException is copied into a new ImapException, and
        /// any other error is wrapped with status AsyncError.
        /// </summary>
        private static object EndOperationChecked(IAsyncResult asyncResult, Imap imap, string methodName, params Enum[] methods)
        {
            Exception error;
            object result = EndOperation(asyncResult, imap, methodName, out error, methods);
            if (error != null)
            {
                ImapException imapError = error as ImapException;
                if (imapError != null)
                    throw new ImapException(imapError);

                throw new ImapException("Asynchronous call exception.", error, ImapExceptionStatus.AsyncError);
            }
            return result;
        }

        private static bool ShouldSkipResult(object data, AsyncMethod method)
        {
            return false;
        }

        #endregion

        #region Abort()

        /// <summary>
        /// Closes the connection without logging out properly.
        /// </summary>
        /// <remarks>
        /// This method is a safe way to disconnect from the server without logging out properly.
        /// It terminates the current operation, if any, closes the network connection, and releases all associated resources.
        /// Unlike the <see cref="NetworkSession.Disconnect()" /> method, this method can be called even
        /// when an operation is in progress, thus allowing the session to be terminated by another thread.
        /// </remarks>
        public void Abort()
        {
            // Only marks the running operation as aborting; the operation ends when its own
            // CheckTimeout call throws OperationAborted after abortTimeout. MakeTimeStamp runs
            // before aborting is set because it skips updating once aborting is true.
            lock (callLock)
            {
                if (!pending)
                {
                    LogInternal(LogLevel.Info, "Info", "Not aborting operation, nothing to abort.");
                    return;
                }

                if (aborting)
                {
                    LogInternal(LogLevel.Info, "Info", "Already aborting operation.");
                    return;
                }

                LogInternal(LogLevel.Info, "Info", "Aborting operation.");
                MakeTimeStamp();
                aborting = true;
            }
        }
        #endregion

        #region StartWrite

        /// <summary>
        /// Uses the default of throwing on NO or BAD completions.
        /// </summary>
        private void EmitNotifications(string command, ImapResponse response)
        {
            EmitNotifications(command, response, true /* default behavior */);
        }

        /// <summary>
        /// Scans every line of a response, queueing notifications and updating the selected folder.
        /// It then decides from the response's overall code whether to return or throw.
        /// Notifications from lines are queued before any throw, so EndCall still raises them.
        /// </summary>
        private void EmitNotifications(string command, ImapResponse response, bool throwOnError)
        {
            if (response == null)
                throw new ArgumentNullException("response");

            ImapResponseLine[] lines = response.GetLines();
            for (int i = 0; i < lines.Length; i++)
            {
                ImapResponseLine line = lines[i];
                string code = line.Code;
                if (code == "OK")
                {
                    // An OK line carrying one of these optional codes is handled as that code. For
                    // example, "* OK [UIDVALIDITY 42]" takes the UIDVALIDITY branch and updates
                    // the current folder instead of raising a Success notification.
                    if (line.OptionalCode == "PERMANENTFLAGS"
                        || line.OptionalCode == "UNSEEN"
                        || line.OptionalCode == "UIDVALIDITY"
                        || line.OptionalCode == "UIDNEXT")
                        code = line.OptionalCode;
                }

                switch (code)
                {
                    case "EXPUNGE":
                        // EXPUNGE is refused when there is no command or during FETCH, STORE or
                        // SEARCH. Outside Loose mode it is also refused inside a continuation
                        // response. The last argument marks whether the line answers an EXPUNGE
                        // command.
                        if (command == null || command == "FETCH" || command == "STORE" || command == "SEARCH")
                        {
                            throw new ImapException("Unexpected IMAP EXPUNGE response.", ImapExceptionStatus.ServerProtocolViolation);
                        }
                        else if (commandMode != ImapProtocolMode.Loose && response.Kind == ImapResponseKind.Continuation)
                        {
                            throw new ImapException("Unexpected IMAP EXPUNGE response.", ImapExceptionStatus.ServerProtocolViolation);
                        }
                        notifications.Enqueue(new ImapNotificationEventArgs(ImapNotification.MessageRemoved, response, i, command == "EXPUNGE"));
                        UpdateCurrentFolder(code, line, command);
                        break;
                    case "FLAGS":
                    case "PERMANENTFLAGS":
                        // resync per-folder state
                        if (currentFolder != null)
                        {
                            // Expects exactly one parsed item that is itself a list; anything else
                            // leaves the folder's flags unchanged. The Recent flag is stripped
                            // before storing.
                            string paramsFlags = line.Parameters;
                            ImapResponses parseFlags = ImapResponses.Parse(paramsFlags, response, encoding);
                            if (parseFlags.Count != 1)
                                break;

                            ImapResponses parseFlagsList = parseFlags.GetValue(0) as ImapResponses;
                            if (parseFlagsList == null)
                                break;

                            ImapMessageFlags flags = ImapUtil.GetFlags(parseFlagsList) & ~ImapMessageFlags.Recent;
                            currentFolder.UpdateFlags(code, flags);
                        }
                        break;
                    case "EXISTS":
                        // The final flag marks counts that arrived as part of SELECT or EXAMINE
                        // rather than as a later change.
                        notifications.Enqueue(new ImapNotificationEventArgs(ImapNotification.MessageCount, response, i, command == "SELECT" || command == "EXAMINE"));
                        UpdateCurrentFolder(code, line, command);
                        break;
                    case "RECENT":
                        notifications.Enqueue(new ImapNotificationEventArgs(ImapNotification.RecentMessages, response, i, command == "SELECT" || command == "EXAMINE"));
                        UpdateCurrentFolder(code, line, command);
                        break;
                    case "UNSEEN":
                    case "UIDVALIDITY":
                    case "UIDNEXT":
                        UpdateCurrentFolder(code, line, command);
                        break;
                    case "FETCH":
                        // FETCH lines that answer a FETCH or UID FETCH command produce no
                        // notification; any other FETCH line is reported as MessageInfo.
                        if (command != "FETCH")
                        {
                            if (command != "UID FETCH")
                                notifications.Enqueue(new ImapNotificationEventArgs(ImapNotification.MessageInfo, response, i, false));
                        }
                        break;
                    case "BYE":
                        notifications.Enqueue(new ImapNotificationEventArgs(ImapNotification.ClosingConnection, response, i, command == "LOGOUT"));
                        break;
                    case "ALERT":
                        notifications.Enqueue(new ImapNotificationEventArgs(ImapNotification.Alert, response, i, false));
                        break;
                    case "NO":
                        notifications.Enqueue(new ImapNotificationEventArgs(ImapNotification.Failure, response, i, false));
                        break;
                    case "BAD":
                        notifications.Enqueue(new ImapNotificationEventArgs(ImapNotification.ProtocolError, response, i, false));
                        break;
                    case "OK":
                        // the last line gets a notification only for unsolicited or generated responses
                        if (i < lines.Length - 1 || response.Kind == ImapResponseKind.Unsolicited || response.Kind == ImapResponseKind.Generated)
                        {
                            notifications.Enqueue(new ImapNotificationEventArgs(ImapNotification.Success, response, i, false));
                        }
                        break;
                }
            }

            // Ok returns. A continuation request is valid only in a Continuation response. NO and
            // BAD throw unless throwOnError is false. An Unsolicited code on a post-command
            // response means the tagged completion never arrived. Any other code throws
            // ProtocolError.
            switch (response.Code)
            {
                case ImapResponseCode.Ok:
                    return;
                case ImapResponseCode.ContinuationRequest:
                    if (response.Kind != ImapResponseKind.Continuation)
                        throw new ImapException("Unexpected continuation request received from the server.", ImapExceptionStatus.ServerProtocolViolation);
                    return;
                case ImapResponseCode.No:
                case ImapResponseCode.Bad:
                    if (throwOnError)
                        throw new ImapException(response);
                    return;
                case ImapResponseCode.Unsolicited:
                    // A post-command response without a status line means the tagged completion
                    // never arrived.
                    if (response.Kind == ImapResponseKind.PostCommand)
                        throw new ImapException("Server response ended prematurely.", ImapExceptionStatus.ServerProtocolViolation);
                    return;
            }

            // internal error
            throw new ImapException(string.Format(CultureInfo.InvariantCulture, "IMAP response code '{0}' is unknown.", response.RawCode), ImapExceptionStatus.ProtocolError);
        }

        /// <summary>
        /// Does nothing when no folder is selected, so status lines received outside a selected
        /// folder are ignored here.
        /// </summary>
        private void UpdateCurrentFolder(string code, ImapResponseLine line, string command)
        {
            if (currentFolder != null)
            {
                string paramsComment = line.Parameters;
                currentFolder.UpdateStatus(code, paramsComment, command);
            }
        }

        #endregion

        #region Write, Write methods

        /// <summary>
        /// The full synchronous command path. CheckException may replace an error with a disposal
        /// error, and EndCall always releases the session and raises the queued notifications.
        /// </summary>
        private ImapResponse Write(string command, params object[] arguments)
        {
            this.BeginCall();
            try
            {
                // check connection
                this.CheckAuthenticationAndConnection();

                // write command, parse response
                return WriteInternal(command, arguments);
            }
            catch (Exception e)
            {
                this.CheckException(e);
                throw;
            }
            finally
            {
                this.EndCall();
            }
        }

        /// <summary>
        /// Sends a command without claiming the session, for use within an operation that already
        /// holds it. The tag returned by WriteCommand lets ReceiveResponse find the matching
        /// completion, and NO or BAD completions throw.
        /// </summary>
        private ImapResponse WriteInternal(string command, params object[] arguments)
        {
            string tag = this.WriteCommand(command, arguments);
            ImapResponse response = this.ReceiveResponse(command, ImapResponseKind.PostCommand, tag, false);
            this.EmitNotifications(command, response);
            return response;
        }

        /// <summary>
        /// Passing false for throwOnError lets the caller inspect a NO or BAD completion instead of
        /// catching an exception.
        /// </summary>
        private ImapResponse WriteInternal(bool throwOnError, string command, params object[] arguments)
        {
            string tag = this.WriteCommand(command, arguments);
            ImapResponse response = this.ReceiveResponse(command, ImapResponseKind.PostCommand, tag, false);
            this.EmitNotifications(command, response, throwOnError);
            return response;
        }

        /// <summary>
        /// Returns the tag that SendCommand attached to the command, which callers need to match
        /// the server's completion.
        /// </summary>
        private string WriteCommand(string command, params object[] arguments)
        {
            return SendCommand(command, null, arguments);
        }
        #endregion
    }
}
