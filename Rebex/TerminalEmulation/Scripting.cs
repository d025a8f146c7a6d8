namespace Rebex.TerminalEmulation
{
    using System;
    using System.IO;
    using System.Text;
    using System.Text.RegularExpressions;
    using System.Threading;


    /// <summary>
    ///    Provides basic (linear) scripting capability on top of terminal emulation (VT100+, ANSI).
    /// </summary>
    /// <remarks>
    ///    <b>Scripting</b> class provides basic (linear) scripting capability on top of terminal emulation (VT100+, ANSI).
    ///    It could be used to easily and quickly automate interaction with such intearctive systems as telnet or SSH shell.
    /// </remarks>
    [System.Runtime.InteropServices.ComVisible(false)]
    public class Scripting : IScriptingDataSink
    {
        /// <summary>
        /// Upper bound on DetectPrompt iterations. The loop runs while retryCount is 0 through 20,
        /// so it waits at most 21 times before giving up.
        /// </summary>
        private const int MaxRetryCount = 20;

        /// <summary>
        /// Set while a ReadUntil or DetectPrompt is in progress. It makes the receive callbacks
        /// collect data even when HoldReceivedData is false, because those callers return or
        /// inspect the collected text.
        /// </summary>
        private bool _readingData;
        private StringBuilder _collectedReceivedData;
        /// <summary>
        /// Snapshot of _collectedReceivedData, built on first read. ClearReceivedData and each
        /// append set it back to null.
        /// </summary>
        private string _cachedReceivedData;

        private Regex _promptRegex;
        private TerminalOptions _options;

        private readonly TerminalCore _terminal;

        private readonly DataProcessor _dataProcessor;
        private readonly InputEncoder _inputEncoder;
        private readonly object _dataSendLock = new object();
        private readonly DataSender _dataSender;
        private readonly ProcessingLock _dataProcessingLock;

        private Thread _autoProcessingThread;
        /// <summary>
        /// Signals the background loop to stop. It is volatile because one thread sets it in
        /// StopAutoProcessing and another reads it without holding the lock.
        /// </summary>
        private volatile bool _autoProcessingDone;

        internal Scripting(ScriptingChannel channel, TerminalCore terminal, DataProcessingContext context)
            : this((DataSender)channel, (DataReceiver)channel, terminal, context)
        {
        }

        private Scripting(DataSender sender, DataReceiver receiver, TerminalCore terminal, DataProcessingContext context)
        {
            _dataProcessor = new DataProcessor(sender, receiver, context, this);
            _inputEncoder = new DefaultInputEncoder();
            _dataSender = sender;
            _terminal = terminal;
            // Defaults: replies are trimmed, data is held, and the timeout is 60000 ms (one
            // minute).
            this.TrimReadUntilResponse = true;
            this.HoldReceivedData = true;

            this.Timeout = 60000;
            _readingData = false;
            _collectedReceivedData = new StringBuilder();
            _dataProcessingLock = new ProcessingLock();
        }

        internal DataProcessor DataProcessor
        {
            get { return _dataProcessor; }
        }

        /// <summary>
        ///    Gets the terminal this scripting object works with.
        /// </summary>
        public ITerminal Terminal
        {
            get { return _terminal; }
        }

        /// <summary>
        ///    Gets the received data (accumulated in case of automatic processing mode).
        /// </summary>
        public string ReceivedData
        {
            get
            {
                // Returns null rather than an empty string when holding is off, so callers can
                // tell "not collected" apart from "nothing received".
                if (!this.HoldReceivedData) return null;

                return ReceivedDataCore;
            }
        }

        internal string ReceivedDataCore
        {
            get
            {
                // The string is built lazily so that repeated reads after a wait do not copy the
                // builder again.
                if (_cachedReceivedData == null)
                {
                    _cachedReceivedData = _collectedReceivedData.ToString();
                }
                return _cachedReceivedData;
            }
        }

        private string _prompt;

        /// <summary>
        ///    Gets or sets the prompt shown by the shell.
        /// </summary>
        /// <remarks>
        ///    <b>Prompt</b> property identifies command-line prompt shown by the shell. This property could either be
        ///    set by user (when divice prompts are known) or inferred automatically using the <see cref="DetectPrompt"/>
        ///    method. If set to <b>null</b>, the actual content of the prompt is not know and some of the <b>WaitFor</b>
        ///    methods related to prompt matching (or their respective script events) cannot be used (<b>ScriptEvent.Prompt</b>,
        ///    <b>ScriptEvent.PromptAt</b>, or <b>ScriptEvent.PromptLike</b>).
        /// </remarks>
        public string Prompt
        {
            get { return _prompt; }
            set
            {
                // The raw value is kept for Prompt and for logging. Only the derived regex is used
                // for matching.
                _prompt = value;

                // A null prompt clears the regex. Prompt-based events and ReadUntilPrompt then
                // cannot match, and ReadUntilPrompt throws.
                if (value == null)
                {
                    _promptRegex = null;
                    return;
                }

                // Prefix selects the interpretation. "mask:" builds a wildcard pattern, "regex:"
                // is used as given, and "string:" or no prefix is matched literally. For example,
                // "$ " and "string:$ " both become the escaped regex "\$\ ".
                if (value.StartsWith("mask:"))
                {
                    // Strips the 5-character "mask:" prefix.
                    value = value.Substring(5);
                    _promptRegex = RegexBuilder.BuildFromMask(value, true, false, false);
                    return;
                }

                if (value.StartsWith("regex:"))
                {
                    // Strips the 6-character "regex:" prefix. The remainder is used unescaped, so
                    // an invalid pattern throws from the Regex constructor below.
                    value = value.Substring(6);
                }
                else if (value.StartsWith("string:"))
                {
                    // Strips the 7-character "string:" prefix, then escapes the remainder so that
                    // regex metacharacters in the prompt match literally.
                    value = value.Substring(7);
                    value = Regex.Escape(value);
                }
                else
                {
                    // Plain text without a prefix is also escaped. A prompt such as "host>"
                    // therefore never acts as a pattern.
                    value = Regex.Escape(value);
                }

                _promptRegex = new Regex(value);
            }
        }

        private bool _autoMatchPrompt;

        /// <summary>
        ///    Gets or sets the value indicating whether automatch prompt matching is used.
        /// </summary>
        public bool AutoMatchPrompt
        {
            get { return _autoMatchPrompt; }
            set { _autoMatchPrompt = value; }
        }

        /// <summary>
        /// Applies only to the text returned by ReadUntil and its wrappers. ReceivedData stays
        /// untrimmed.
        /// </summary>
        private bool _trimReadUntilResponse;

        /// <summary>
        ///    Gets or sets the value indicating whether the results of <see cref="ReadUntil(ScriptEvent)"/> are trimmed from terminal-specific trailing prompt and/or additional new lines.
        /// </summary>
        /// <remarks>
        ///    The <b>TrimReadUntilResponse</b> property indicates whether the results of <see cref="ReadUntil(ScriptEvent)"/>
        ///    are trimmed from terminal-specific trailing prompt and/or additional new lines (<b>true</b>, the default) or not (<b>false</b>).
        /// </remarks>
        public bool TrimReadUntilResponse
        {
            get { return _trimReadUntilResponse; }
            set { _trimReadUntilResponse = value; }
        }

        private bool _holdReceivedData;

        /// <summary>
        ///    Gets or sets the value indicating whether incoming data is accumulated and inspectable via
        ///    <see cref="ReceivedData">ReceivedData</see> property even in automatic processing mode.
        /// </summary>
        /// <remarks>
        ///    The <b>HoldReceivedData</b> property indicates whether incoming data is accumulated and inspectable
        ///    via the <see cref="ReceivedData">ReceivedData</see> property. If <b>true</b>, all incoming data is
        ///    accumulated and property <b>ReceivedData</b> returns its contents. If <b>false</b>, the incoming data
        ///    is not accumulated by the <b>Scripting</b> class (data accumulation done via TerminalScreen), no extra memory
        ///    is sacrificed and the <b>ReceivedData</b> property returns the <b>null</b> value.
        ///
        ///    The default value of this property is <b>true</b>.
        ///
        ///    This property has no effect in the manual processing mode (neither in <b>Suspended</b>
        ///    nor <b>Polled</b>), the incoming data is accessible via the methods <see cref="ReadUntil(ScriptEvent)">ReadUntil</see>,
        ///    <see cref="ReadLine"/>, or <see cref="ReadChar"/> regardless of the value of this property.
        /// </remarks>
        public bool HoldReceivedData
        {
            get { return _holdReceivedData; }
            set { _holdReceivedData = value; }
        }

        /// <summary>
        /// Set by ReadUntilCore after each wait. ClearReceivedData resets it to null, so it is null
        /// again at the start of every wait or process call.
        /// </summary>
        private ScriptMatch _lastResult;

        /// <summary>
        ///    Gets result of the last evaluation of the script.
        /// </summary>
        public ScriptMatch LastResult
        {
            get { return _lastResult; }
            private set { _lastResult = value; }
        }


        /// <summary>
        /// Milliseconds of silence allowed before WaitFor fails with a timeout. The counter
        /// restarts whenever data arrives, so this is not a total time limit.
        /// </summary>
        private int _timeout;

        /// <summary>
        ///    Gets or sets the maximum time in milliseconds to wait for data.
        /// </summary>
        public int Timeout
        {
            get { return _timeout; }
            set { _timeout = value; }
        }

        /// <summary>
        /// Filled in by PollAndProcessDataCore when the poll reports the channel as closed.
        /// </summary>
        private int? _finalExitCode;

        /// <summary>
        ///    Gets the exit code of the process attached to the terminal.
        /// </summary>
        /// <value>
        ///    Exit code of the process or null if the process has not exited yet.
        /// </value>
        public int? FinalExitCode
        {
            get { return _finalExitCode; }
            private set { _finalExitCode = value; }
        }

        internal event DataReceivedEventHandler DataReceived;

        /// <summary>
        /// Options are passed on to the input encoder and the data processor, so all three share
        /// the same settings. SendLocalEcho and SendCommandInternal read _options, so this must be
        /// called before sending.
        /// </summary>
        internal void SetOptions(TerminalOptions options)
        {
            _options = options;
            _inputEncoder.Options = options;
            _dataProcessor.SetOptions(options);
        }

        internal void SetAliasTable(TextWriter outputHandler)
        {
            _dataProcessor.SetAliasTable(outputHandler);
        }

        /// <summary>
        /// Resets everything a new wait should not see: the collected text, its cached snapshot,
        /// the processor buffer that script events match against, and the last result.
        /// </summary>
        private void ClearReceivedData()
        {
            _cachedReceivedData = null;
            _collectedReceivedData.Length = 0;
            _dataProcessor.Buffer.Clear();
            LastResult = null;
        }

        #region Opening/closing/connection state

        /// <summary>
        ///    Disconnects the underlying transport stream.
        /// </summary>
        public void Close()
        {
            // Fast exit without taking the lock. The check is repeated inside the lock because
            // another thread may close the channel between the two checks.
            if (!_dataProcessor.Opened) return;

            using (_dataProcessingLock.Enter())
            {
                if (!_dataProcessor.Opened) return;

                // Buffers are cleared before closing so that no stale data remains for a later
                // ReceivedData read.
                ClearReceivedData();
                _dataProcessor.Close();
                _terminal.NotifyClosedInternal();
            }
        }
        #endregion

        #region Script events matching

        /// <summary>
        /// With AutoMatchPrompt on, every check or wait also ends when the prompt appears. This
        /// requires Prompt to be set for the extra branch to match.
        /// </summary>
        private ScriptEvent ModifyScriptEvent(ScriptEvent scriptEvent)
        {
            return AutoMatchPrompt ? ScriptEvent.Or(scriptEvent, ScriptEvent.Prompt) : scriptEvent;
        }

        /// <summary>
        ///    Evaluates the provided script event on data collected so far.
        /// </summary>
        /// <param name="scriptEvent">Script event to evaluate.</param>
        /// <returns>
        ///    The result of the expression evaluation.
        /// </returns>
        /// <remarks>
        ///    This method evaluates the provided <paramref name="scriptEvent"/> on data collected so
        ///    far.
        ///
        ///    This method does not perform any blocking read operations, it effectively only
        ///    evaluates the data already available (from the receive buffer/screen or internal
        ///    buffered data) and the provided script event.
        ///
        ///    Note that the provided <paramref name="scriptEvent"/> can be even as simple as
        ///    <b>ScriptEvent.Received</b>, which simply tests whether any data was received
        ///    since the last invocation of the <see cref="WaitFor(ScriptEvent)"/> method
        ///    (or the receive buffer was cleared).
        /// </remarks>
        /// <seealso cref="Scripting.WaitFor(ScriptEvent)"/>
        /// <seealso cref="ScriptEvent"/>
        public ScriptMatch CheckFor(ScriptEvent scriptEvent)
        {
            // Only evaluates data already buffered. It takes no lock and does not poll, so it can
            // be called while the background thread is running.
            if (scriptEvent == null)
                throw new ArgumentNullException("scriptEvent", "Value cannot be null.");

            LogWriteDebug("CheckFor", scriptEvent);

            scriptEvent = ModifyScriptEvent(scriptEvent);
            var context = new ScriptContext(scriptEvent, _promptRegex, _dataProcessor.Buffer);
            // The boolean result is not used. The caller gets the match object, which describes
            // success or failure.
            var matched = context.Evaluate();

            return context.Match;
        }

        /// <summary>
        ///    Evaluates one of the provided script events on data collected so far.
        /// </summary>
        /// <param name="events">Script events to evaluate.</param>
        /// <returns>
        ///    The result of the expression evaluation.
        /// </returns>
        /// <remarks>
        ///    This is a convenience wrapper around <see cref="CheckFor(ScriptEvent)"/>.
        ///    See <see cref="ScriptEvent"/> structure for an overview of supported script events.
        /// </remarks>
        /// <seealso cref="Scripting.WaitFor(ScriptEvent[])"/>
        /// <seealso cref="ScriptEvent"/>
        public ScriptMatch CheckFor(params ScriptEvent[] events)
        {
            return CheckFor(ScriptEvent.Or(events));
        }

        /// <summary>
        /// Rule for every scripting entry point: the lock is refused while automatic processing
        /// owns the channel, and the connection is optionally required. Callers must dispose the
        /// returned handle to release the lock.
        /// </summary>
        internal IDisposable EnterScripting(bool requireConnected = true)
        {
            // A plain Monitor lock on the same object guards the checks and the enter as one step,
            // so that StartAutoProcessing, which locks that object too, cannot set
            // _autoProcessingThread in between.
            lock (_dataProcessingLock)
            {
                if (requireConnected && !_dataProcessor.Opened)
                {
                    throw new TerminalException(TerminalExceptionStatus.OperationFailure,
                                                "The underlying channel is not connected.");
                }

                if (_autoProcessingThread != null)
                {
                    throw new TerminalException(TerminalExceptionStatus.OperationFailure,
                                                "Cannot receive and process data while in 'automatic' processing mode. Use TerminalControl.SetDataProcessingMode method to disable automatic processing first.");
                }

                return _dataProcessingLock.Enter();
            }
        }

        /// <summary>
        ///    Waits for the specified event (pattern/condition matching or data receipts).
        /// </summary>
        /// <param name="scriptEvent">Specification of event to be waited for.</param>
        /// <returns>
        ///    The result of the script evaluation.
        /// </returns>
        /// <remarks>
        ///    This method reads incoming data until a specified pattern occurs or a specified time
        ///    interval passes without any received data (partial timeout) or absolute timeout
        ///    elapses.
        ///
        ///    See <see cref="ScriptEvent"/> structure for an overview of supported script events.
        /// </remarks>
        /// <seealso cref="Scripting.CheckFor(ScriptEvent)"/>
        /// <seealso cref="ScriptEvent"/>
        [ScriptingMethod]
        public ScriptMatch WaitFor(ScriptEvent scriptEvent)
        {
            if (scriptEvent == null)
                throw new ArgumentNullException("scriptEvent", "Value cannot be null.");

            return WaitForCallback(scriptEvent);
        }

        private ScriptMatch WaitForCallback(ScriptEvent scriptEvent)
        {
            // Timing state: startTick anchors ScriptEvent.Duration, and lastReceivedTick anchors
            // both ScriptEvent.Delay and the Timeout silence limit.
            var startTick = Environment.TickCount;
            var lastReceivedTick = Environment.TickCount;
            var notReceivedTime = 0;

            LogWriteDebug("WaitFor", scriptEvent);

            ScriptContext state;
            int timeoutDelta;
            int pollingTimeout;
            int receivedCount;
            int remainingTimeout;

            // Does not require a connection, so a wait on a closed channel still runs and reports
            // Closed through the event or an exception.
            using (EnterScripting(requireConnected: false))
            {
                scriptEvent = ModifyScriptEvent(scriptEvent);
                state = new ScriptContext(scriptEvent, _promptRegex, _dataProcessor.Buffer);
                state.ProcessStartedAt = startTick;
                // Each wait starts from an empty buffer, so a match can never come from data read
                // by an earlier call.
                ClearReceivedData();

                while (true)
                {
                    // Remaining time until a Delay event and until a Duration event could fire, as
                    // reported by the context.
                    var receivedTimeout = state.GetDelayTimeout(notReceivedTime);
                    var durationTimeout = state.GetDurationTimeout(Environment.TickCount - startTick);

                    // Silence time left before Timeout. It is clamped at 0 so that the poll never
                    // gets a negative wait.
                    timeoutDelta = Timeout - notReceivedTime;
                    if (timeoutDelta < 0) timeoutDelta = 0;

                    // Polls for the shortest of the three limits, so that the loop wakes exactly
                    // when one of them can decide the outcome. For example, with Delay 400,
                    // Duration 5000 and Timeout 60000 after 100 ms of silence, the poll lasts 300
                    // ms.
                    pollingTimeout = receivedTimeout;
                    if (durationTimeout < pollingTimeout) pollingTimeout = durationTimeout;
                    if (timeoutDelta < pollingTimeout) pollingTimeout = timeoutDelta;

                    LogWrite(LogLevel.Verbose, "WaitFor: polling data for max {0} ms.", pollingTimeout);

                    // A positive result means data arrived, 0 means the poll timed out, and a
                    // negative value means the channel closed.
                    receivedCount = PollAndProcessDataCore(pollingTimeout);
                    if (receivedCount > 0)
                    {
                        // received fresh new data
                        lastReceivedTick = Environment.TickCount;
                        // Fresh data restarts both the Delay and the Timeout silence counters.
                        notReceivedTime = 0;

                        LogWrite(LogLevel.Verbose, "WaitFor: data received, reset last data received time stamp.", null);
                    }
                    else
                    {
                        // Silence is measured from the last data, not from this poll, so it builds
                        // up across several empty polls.
                        notReceivedTime = Environment.TickCount - lastReceivedTick;

                        LogWrite(LogLevel.Verbose, "WaitFor: no data received in {0} ms.", pollingTimeout);
                        LogWrite(LogLevel.Verbose, "WaitFor: last data received {0} ms ago.", notReceivedTime);

                        // when not receive anything the terminal might be closed
                        remainingTimeout = receivedCount < 0 ? 0 : -1;
                        // The poll ended because the Delay or Duration limit was reached rather
                        // than the Timeout limit. Those events are evaluated, and if they cannot
                        // yet satisfy the expression the loop keeps waiting.
                        var matchingDataTimeout = pollingTimeout == receivedTimeout && remainingTimeout != 0;
                        // If Delay, Duration and Timeout limits are equal, this comparison wins.
                        // The Delay or Duration path is taken first, and Timeout is reached on a
                        // later loop pass.
                        var matchingNodataTimeout = pollingTimeout == durationTimeout && remainingTimeout != 0;
                        if (matchingDataTimeout || matchingNodataTimeout)
                        {
                            LogWrite(LogLevel.Verbose, "WaitFor: evaluating ScriptEvent.Delay and/or ScriptEvent.Duration.", null);

                            // Tells the context how long the line has been silent, so that Delay
                            // events can compare against it.
                            state.ElapsedDelay = notReceivedTime;
                            if (state.Evaluate())
                            {
                                LogWrite(LogLevel.Verbose, "WaitFor: ScriptEvent.Delay and/or ScriptEvent.Duration successfuly evaluated.", null);
                                break;
                            }

                            LogWrite(LogLevel.Verbose, "WaitFor: ScriptEvent.Delay and/or ScriptEvent.Duration is not enough to complete all script events. Continue wait for other data.", null);
                            continue;
                        }
                        else
                        {
                            // On timeout or close, the expression gets one last chance to match a
                            // Timeout or Closed event. Only if that fails does the wait throw.
                            var failureCause = remainingTimeout != 0 ? ScriptEventId.Timeout : ScriptEventId.Closed;
                            LogWrite(LogLevel.Verbose, "WaitFor: ScriptEvent.{0} successfuly evaluated.", remainingTimeout != 0 ? "Timeout" : "Closed");
                            if (state.EvaluateEnd(failureCause))
                            {
                                break;
                            }

                            // no data received although closed event or maximum total time waiting for events
                            if (remainingTimeout == 0) throw new TerminalException(TerminalExceptionStatus.ReceivingError, "Connection closed.");
                            throw new TerminalException(TerminalExceptionStatus.Timeout, "Response reading timed out.");
                        }
                    }

                    LogWrite(LogLevel.Verbose, "WaitFor: processing received data.", null);
                    // Feeds the new data to the matcher. ReceiveDataCallback copies it into the
                    // collected text when holding or reading is active.
                    var done = _dataProcessor.ProcessData(state, ReceiveDataCallback);
                    if (done) break;
                }
            }

            return state.Match;
        }

        /// <summary>
        ///    Waits for the specified event.
        /// </summary>
        /// <param name="events">Specification of events to be waited for.</param>
        /// <returns>
        ///    The result of the script evaluation.
        /// </returns>
        /// <remarks>
        ///    This method reads incoming data until a specified pattern occurs or a specified time
        ///    interval passes without any received data (partial timeout) or absolute timeout
        ///    elapses. This method waits until one of the specified
        ///    <paramref name="events"/> occurs.
        ///
        ///    See <see cref="ScriptEvent"/> structure for an overview of supported script events.
        /// </remarks>
        /// <seealso cref="Scripting.CheckFor(ScriptEvent[])"/>
        [ScriptingMethod]
        public ScriptMatch WaitFor(params ScriptEvent[] events)
        {
            return WaitFor(ScriptEvent.Or(events));
        }

        /// <summary>
        /// Holds the scripting lock for a single poll, so it fails while automatic processing is
        /// running.
        /// </summary>
        internal int PollAndProcessData(int pollingTimeout)
        {
            var releaser = EnterScripting(false);
            try
            {
                return PollAndProcessDataCore(pollingTimeout);
            }
            finally
            {
                if (releaser != null)
                {
                    releaser.Dispose();
                }
            }
        }

        private int PollAndProcessDataCore(int pollingTimeout)
        {
            // Every poll goes through here so that a close is noticed in one place: the exit code
            // is stored and the terminal is notified before the result is returned.
            var localLocalReceivedCount = _dataProcessor.Poll(pollingTimeout);
            if (localLocalReceivedCount < 0)
            {
                FinalExitCode = _dataProcessor.ExitCode;
                _terminal.NotifyClosedInternal();
            }
            return localLocalReceivedCount;
        }
        #endregion

        #region Background processing
        /// <summary>
        /// Starts the background receive loop and blocks until the thread has taken the scripting
        /// lock or failed to take it. A start error is rethrown on the calling thread.
        /// </summary>
        internal void StartAutoProcessing()
        {
            ManualResetEvent started = null;
            Exception startError = null;
            ThreadStart threadStart = () =>
            {
                IDisposable entered;
                // Registers the thread under the same lock that EnterScripting uses, so that no
                // foreground call can slip in between the check and the enter.
                lock (_dataProcessingLock)
                {
                    try
                    {
                        try
                        {
                            // The connection is not required here. The caller already checked it
                            // with EnterScripting(true) before starting the thread.
                            entered = EnterScripting(false);
                            _autoProcessingThread = Thread.CurrentThread;
                        }
                        catch (Exception ex)
                        {
                            startError = ex;
                            return;
                        }
                    }
                    finally
                    {
                        // The event is signalled in every case, including failure, so the starter
                        // never waits the full 10 seconds for a thread that has already failed.
                        started.Set();
                    }
                }

                try
                {
                    try
                    {
                        TerminalState processingState;
                        do
                        {
                            // Checked once per iteration. The 100 ms poll below bounds how long a
                            // stop request can go unnoticed while the line is idle.
                            if (_autoProcessingDone)
                            {
                                break;
                            }
                            // Calls from this thread do not clear the received data, so
                            // ReceivedData accumulates in this mode.
                            processingState = ProcessObjectInternal(100, null);
                        }
                        while (processingState != TerminalState.Disconnected);
                    }
                    catch (ObjectDisposedException)
                    {
                    }
                    catch (Exception ex)
                    {
                        _terminal.HandleException(ex);
                    }
                }
                finally
                {
                    // Reset under the lock, so that a new StartAutoProcessing or a foreground
                    // EnterScripting sees a consistent idle state. Clearing _autoProcessingDone
                    // lets the processing be started again later.
                    lock (_dataProcessingLock)
                    {
                        _autoProcessingThread = null;
                        _autoProcessingDone = false;
                        entered.Dispose();
                    }
                }
            };

            lock (_dataProcessingLock)
            {
                // A second start while running is ignored.
                if (_autoProcessingThread != null)
                {
                    // there is already automatic processing going on
                    return;
                }

                // A stop is still pending: the old thread has not finished its cleanup, so no new
                // thread is started.
                if (_autoProcessingDone)
                {
                    return;
                }

                // The handle is taken only to check connection and mode, and is released at once.
                // The new thread takes its own handle, because the lock is held per thread.
                using (EnterScripting(true))
                {
                    started = new ManualResetEvent(false);
                    var thread = new Thread(threadStart);
                    thread.IsBackground = true;
                    thread.Name = "Background data receiving thread";
                    thread.Start();
                }
            }

            try
            {
                // The 10-second limit covers thread startup only, up to the point where the handle
                // is taken or refused.
                if (!started.WaitOne(10000, false))
                {
                    throw new TerminalException(TerminalExceptionStatus.ProcessingError,
                                                "Unable to start background data processing.");
                }
            }
            finally
            {
                started.Close();
            }

            if (startError != null)
            {
                throw startError;
            }
        }

        /// <summary>
        /// Asks the background loop to stop and waits up to about 10 seconds, joining in 10 ms
        /// steps. onFailed runs on every step and once more at the end, so the caller can pump or
        /// release whatever the thread may be blocked on.
        /// </summary>
        internal void StopAutoProcessing(Action onFailed)
        {
            // Make sure no processing is in progress
            // (In automatic processing mode, we need to release the lock sometimes...)
            Thread thread;
            try
            {
                // The thread is read and the stop flag is set under the lock, so a thread that is
                // finishing at the same time cannot clear the flag in between.
                lock (_dataProcessingLock)
                {
                    thread = _autoProcessingThread;
                    if (thread == null)
                    {
                        return;
                    }
                    _autoProcessingDone = true;
                }

                var startTicks = Environment.TickCount;
                // Short join steps keep onFailed running often. A single long join could deadlock
                // if the thread needs the caller to act.
                while (!thread.Join(10))
                {
                    if (onFailed != null) onFailed();

                    // Elapsed time is measured from TickCount. For example, after 1001 steps of 10
                    // ms it exceeds 10000 and the stop fails with an exception.
                    var inttimeout = Environment.TickCount - startTicks;
                    if (inttimeout > 10000)
                    {
                        throw new TerminalException(TerminalExceptionStatus.ProcessingError,
                                                    "Unable to stop background data processing.");
                    }
                }
            }
            finally
            {
                if (onFailed != null) onFailed();
            }
        }
        #endregion

        #region Processing incoming data

        /// <summary>
        ///    Waits up to the specified time for incoming data and processes it.
        /// </summary>
        /// <param name="timeout">Waiting timeout in milliseconds.</param>
        /// <returns>
        ///    See the value of the <see cref="TerminalState"/> enumeration (its fields
        ///    <b>DataReceived</b>, <b>NoDataAvailable</b>, and <b>Disconnected</b>) for
        ///    description of possible return values of this method.
        /// </returns>
        /// <remarks>
        ///    This method blocks up to the specified time waiting for data. If the data
        ///    becomes available, it processes it (if some data are available even before
        ///    the invocation, processes them). This way user can check wheter the control
        ///    is connected (and alive) or was already disconnected or no data has been received
        ///    lately.
        /// </remarks>
        /// <seealso cref="Scripting.Timeout"/>
        [ScriptingMethod]
        public TerminalState Process(int timeout)
        {
            return ProcessCore(timeout, null);
        }

        /// <summary>
        ///    Waits for the time specified by the <see cref="Scripting.Timeout"/> property
        ///    for incoming data and processes it.
        /// </summary>
        /// <returns>
        ///    See the value of the <see cref="TerminalState"/> enumeration (its fields
        ///    <b>DataReceived</b>, <b>NoDataAvailable</b>, and <b>Disconnected</b>) for
        ///    description of possible return values of this method.
        /// </returns>
        /// <remarks>
        ///    This method blocks up to 'Timeout' milliseconds waiting for data. If the data
        ///    becomes available, it processes it (if some data are available even before
        ///    the invocation, processes them). This way user can check wheter the control
        ///    is connected (and alive) or was already disconnected or no data has been received
        ///    lately.
        /// </remarks>
        /// <seealso cref="Scripting.Timeout"/>
        [ScriptingMethod]
        public TerminalState Process()
        {
            return ProcessCore(Timeout, null);
        }

        internal TerminalState ProcessCore(int timeout, StringBuilder collected)
        {
            var recoveryState = EnterScripting(false);
            try
            {
                return ProcessObjectInternal(timeout, collected);
            }
            finally
            {
                if (recoveryState != null)
                {
                    recoveryState.Dispose();
                }
            }
        }

        /// <summary>
        /// Shared by Process and the background loop. On a Process call the received data is
        /// cleared first, so it reports only what arrived during that call. The background loop
        /// keeps accumulating it and clears only the processor buffer.
        /// </summary>
        private TerminalState ProcessObjectInternal(int timeout, StringBuilder collected)
        {
            if (Thread.CurrentThread != _autoProcessingThread) ClearReceivedData();
            else _dataProcessor.Buffer.Clear();

            // A disposed terminal counts as disconnected without touching the channel.
            if (_terminal.IsDisposed)
            {
                return TerminalState.Disconnected;
            }

            var rl = PollAndProcessDataCore(timeout);

            // rl < 0 - control has been disconnected
            if (rl < 0) return TerminalState.Disconnected;

            // rl == 0 - timeout
            if (rl == 0) return TerminalState.NoDataAvailable;

            // rl > 0 - processed some data
            var done = _dataProcessor.ProcessData(null, received =>
            {
                // The text is copied from the builder only when somebody will use it: the hold
                // buffer, an active read, or the caller's collector.
                if (HoldReceivedData || _readingData || collected != null)
                {
                    string text = received.ToString();
                    if (HoldReceivedData || _readingData)
                    {
                        _collectedReceivedData.Append(text);
                        _cachedReceivedData = null;
                    }
                    if (collected != null)
                    {
                        collected.Append(text);
                    }
                }
            });

            return TerminalState.DataReceived;
        }
        #endregion

        #region Sending data

        /// <summary>
        /// A non-throwing form of AssertConnection.
        /// </summary>
        internal bool CanSendData
        {
            get
            {
                return _dataSender.IsBound && _dataSender.IsConnected;
            }
        }

        /// <summary>
        /// The two failures give separate messages: no channel bound at all, or a channel that is
        /// bound but disconnected.
        /// </summary>
        internal void AssertConnection()
        {
            if (!_dataSender.IsBound)
            {
                throw new TerminalException(TerminalExceptionStatus.OperationFailure,
                                            "Cannot send data because the terminal is not bound to a channel.");
            }

            if (!_dataSender.IsConnected)
            {
                throw new TerminalException(TerminalExceptionStatus.OperationFailure,
                                            "Cannot send data because the underlying channel is not connected.");
            }
        }

        /// <summary>
        ///    Sends binary raw octets of any data to the remote system.
        /// </summary>
        /// <param name="data">
        ///    Octets to send to the remote system.
        /// </param>
        /// <param name="offset">
        ///    The zero-based byte offset in the <paramref name="data"/> array at which to begin sending.
        /// </param>
        /// <param name="count">
        ///    The number of bytes to be sent.
        /// </param>
        /// <remarks>
        ///    This method is intended for sending of raw data to the remote system. No local echo is
        ///    performed by this method.
        /// </remarks>
        /// <exception cref="TerminalException">
        ///    The terminal is not bound to a channel or the channel is not connected.
        /// </exception>
        /// <exception cref="IOException">
        ///    IO exception has occured.
        /// </exception>
        /// <seealso cref="Scripting.Send(string)"/>
        /// <seealso cref="Scripting.Send(System.ConsoleKeyInfo)"/>
        /// <seealso cref="Scripting.Send(FunctionKey)"/>
        /// <seealso cref="Scripting.Send(FunctionKey,System.ConsoleModifiers)"/>
        /// <seealso cref="Scripting.Send(System.ConsoleKey,System.ConsoleModifiers)"/>
        [ScriptingMethod]
        public void SendData(byte[] data, int offset, int count)
        {
            if (data == null)
                throw new System.ArgumentNullException("data");

            if (offset < 0)
                throw new System.ArgumentOutOfRangeException("offset");

            if (count < 0)
                throw new System.ArgumentOutOfRangeException("count");

            // Range check for the slice. For example, offset 4 and count 8 on a 10-byte array is
            // rejected.
            if (offset + count > data.Length)
                throw new System.ArgumentException("The sum of offset and count is larger than the buffer length.");

            AssertConnection();
            SendDataInternal(data, offset, count);
        }

        private void SendDataInternal(byte[] data, int offset, int count)
        {
            _dataSender.Send(data, offset, count);
        }

        /// <summary>
        /// Local echo writes to the local screen only. The same text is always sent to the remote
        /// side afterwards.
        /// </summary>
        private void SendLocalEcho(string text)
        {
            if (_options.LocalEcho)
            {
                AssertConnection();
                _terminal.Screen.Write(text);
            }

            AssertConnection();
            _dataSender.Send(text);
        }

        /// <summary>
        ///    Sends a string to the remote system.
        /// </summary>
        /// <param name="text">
        ///    Data to send to the remote system.
        /// </param>
        /// <remarks>
        ///    This method is intended for sending of string data to the remote system.
        ///    If the <see cref="TerminalOptions.LocalEcho"/> option is set to <b>true</b>,
        ///    the sent string is locally echoed (shown on user's terminal).
        ///
        ///    If the string contains terminal ESC commands (e.g. cursor movement),
        ///    the command is not processed and executed by the local echo mechanism
        ///    (as opposed to the method <see cref="Send(ConsoleKeyInfo)"/> where
        ///    the process is initiated via the keyboard (and therefore the character
        ///    has no special meaning as opposed to when used in the string).
        /// </remarks>
        [ScriptingMethod]
        public void Send(string text)
        {
            if (text == null)
                throw new System.ArgumentNullException("text");

            SendKeyInternal(text);
        }

        /// <summary>
        /// Only encoding is serialized, because the encoder may keep state between keys. Sending
        /// happens outside the lock.
        /// </summary>
        private void SendKeyInternal(string text)
        {
            bool lockTaken = false;
            object localLocalDataSendLock = null;
            string localTextToLocalEcho;
            try
            {
                Monitor.Enter(localLocalDataSendLock = _dataSendLock, ref lockTaken);
                localTextToLocalEcho = _inputEncoder.Encode(text);
            }
            finally
            {
                if (lockTaken)
                {
                    Monitor.Exit(localLocalDataSendLock);
                }
            }
            SendLocalEcho(localTextToLocalEcho);
        }

        /// <summary>
        ///    Sends a console key to the remote system.
        /// </summary>
        /// <param name="key">
        ///    Console key to send to the remote system.
        /// </param>
        /// <remarks>
        ///    This method is intended for sending of console key data to the remote system (only).
        ///    If the <see cref="TerminalOptions.LocalEcho"/> option is set to <b>true</b>,
        ///    the pressed key is locally echoed (shown on user's terminal).
        ///
        ///    If the pressed key corresponds to a terminal ESC command (e.g. cursor movement),
        ///    the command is not sent but directly processed and executed by the local echo mechanism.
        /// </remarks>
        /// <seealso cref="Send(FunctionKey)"/>
        /// <seealso cref="Send(FunctionKey,ConsoleModifiers)"/>
        /// <seealso cref="Send(ConsoleKey,ConsoleModifiers)"/>
        [ScriptingMethod]
        public void Send(ConsoleKeyInfo key)
        {
            SendKeyInternal(key);
        }

        private void SendKeyInternal(ConsoleKeyInfo key)
        {
            bool lockTaken = false;
            object localLocalDataSendLock = null;
            string localTextToLocalEcho;
            try
            {
                Monitor.Enter(localLocalDataSendLock = _dataSendLock, ref lockTaken);
                localTextToLocalEcho = _inputEncoder.Encode(key);
            }
            finally
            {
                if (lockTaken)
                {
                    Monitor.Exit(localLocalDataSendLock);
                }
            }
            SendLocalEcho(localTextToLocalEcho);
        }

        /// <summary>
        ///    Sends a console function key to the remote system.
        /// </summary>
        /// <param name="key">
        ///    Console function key to send to the remote system.
        /// </param>
        /// <remarks>
        ///    This method is intended for sending of console key data to the remote system (only).
        ///    If the <see cref="TerminalOptions.LocalEcho"/> option is set to <b>true</b>,
        ///    the pressed key is locally echoed (shown on user's terminal).
        ///
        ///    If the pressed key corresponds to a terminal ESC command (e.g. <b>Enter</b> or <b>Backspace</b>),
        ///    the command is not sent but directly processed and executed by the local echo mechanism.
        /// </remarks>
        /// <seealso cref="Send(ConsoleKeyInfo)"/>
        /// <seealso cref="Send(FunctionKey,ConsoleModifiers)"/>
        /// <seealso cref="Send(ConsoleKey,ConsoleModifiers)"/>
        [ScriptingMethod]
        public void Send(FunctionKey key)
        {
            Send(key, default(ConsoleModifiers));
        }

        /// <summary>
        ///    Sends a console function key to the remote system.
        /// </summary>
        /// <param name="key">
        ///    Console function key to send to the remote system.
        /// </param>
        /// <param name="modifiers">
        ///    One or more <see cref="ConsoleModifiers"/> values combined with bitwise OR to specify
        ///    which combination of modifier keys was pressed next to the primary key.
        /// </param>
        /// <remarks>
        ///    This method is intended for sending of console key data to the remote system (only).
        ///    If the <see cref="TerminalOptions.LocalEcho"/> option is set to <b>true</b>,
        ///    the pressed key is locally echoed (shown on user's terminal).
        ///
        ///    If the pressed key corresponds to a terminal ESC command (e.g. <b>Enter</b> or <b>Backspace</b>),
        ///    the command is not sent but directly processed and executed by the local echo mechanism.
        /// </remarks>
        /// <seealso cref="Send(ConsoleKeyInfo)"/>
        /// <seealso cref="Send(FunctionKey)"/>
        /// <seealso cref="Send(ConsoleKey,ConsoleModifiers)"/>
        [ScriptingMethod]
        public void Send(FunctionKey key, ConsoleModifiers modifiers)
        {
            SendKeyInternal(
                new ConsoleKeyInfo('\uFFFF',
                                   (ConsoleKey)key,
                                   ((modifiers & ConsoleModifiers.Shift) == ConsoleModifiers.Shift),
                                   ((modifiers & ConsoleModifiers.Alt) == ConsoleModifiers.Alt),
                                   ((modifiers & ConsoleModifiers.Control) == ConsoleModifiers.Control)));
        }

        /// <summary>
        ///    Sends a console key to the remote system.
        /// </summary>
        /// <param name="key">
        ///    Console key to send to the remote system.
        /// </param>
        /// <param name="modifiers">
        ///    One or more <see cref="ConsoleModifiers"/> values combined with bitwise OR to specify
        ///    which combination of modifier keys was pressed next to the primary key.
        /// </param>
        /// <remarks>
        ///    This method is intended for sending of console key data to the remote system (only).
        ///    If the <see cref="TerminalOptions.LocalEcho"/> option is set to <b>true</b>,
        ///    the pressed key is locally echoed (shown on user's terminal).
        ///
        ///    If the pressed key corresponds to a terminal ESC command (e.g. cursor movement),
        ///    the command is not sent but directly processed and executed by the local echo mechanism.
        /// </remarks>
        /// <seealso cref="Send(ConsoleKeyInfo)"/>
        /// <seealso cref="Send(FunctionKey)"/>
        /// <seealso cref="Send(FunctionKey,ConsoleModifiers)"/>
        [ScriptingMethod]
        public void Send(ConsoleKey key, ConsoleModifiers modifiers)
        {
            SendKeyInternal(
                new ConsoleKeyInfo('\uFFFF',
                                   key,
                                   ((modifiers & ConsoleModifiers.Shift) == ConsoleModifiers.Shift),
                                   ((modifiers & ConsoleModifiers.Alt) == ConsoleModifiers.Alt),
                                   ((modifiers & ConsoleModifiers.Control) == ConsoleModifiers.Control)));
        }

        /// <summary>
        ///    Sends a break signal for the specified duration.
        /// </summary>
        /// <param name="breakLength">
        ///     Length of the break (unit depends on the underlying channel protocol,
        ///     for telnet communication, this is 100 ms).
        /// </param>
        /// <remarks>
        ///     <para>
        ///         This method is intended to send a break signal to the remote system.
        ///         The meaning of this depends on the channel protocol. For telnet communication
        ///         this sends the IAC BRK telnet command (introduced by RFC 854).
        ///     </para>
        /// </remarks>
        /// <exception cref="TerminalException">
        ///    The terminal is not bound to a channel or the channel is not connected.
        /// </exception>
        /// <exception cref="IOException">
        ///    IO exception has occured.
        /// </exception>
        public void SendBreak(int breakLength)
        {
            AssertConnection();
            _dataSender.SendBreak(breakLength);
        }

        /// <summary>
        ///    Sends a keep alive message to the remote system.
        /// </summary>
        /// <remarks>
        ///     <para>
        ///         This method is intended to send a keep alive message to the remote system.
        ///         The meaning of this depends on the channel protocol. For telnet communication
        ///         this sends the IAC NOP telnet command (introduced by RFC 854).
        ///     </para>
        /// </remarks>
        /// <exception cref="TerminalException">
        ///    The terminal is not bound to a channel or the channel is not connected.
        /// </exception>
        /// <exception cref="IOException">
        ///    IO exception has occured.
        /// </exception>
        public void KeepAlive()
        {
            AssertConnection();
            _dataSender.SendKeepAlive();
        }
        #endregion

        #region Prompt/Command send/Command

        /// <summary>
        ///    Sends a command to the remote system (value of the <see cref="TerminalOptions.Append"/> is appended to the command).
        /// </summary>
        /// <param name="command">
        ///    Command to be sent to the remote system.
        /// </param>
        /// <remarks>
        ///    <para>
        ///        This methid allows sending of arbitrary string to the remote system.
        ///        The value of the <see cref="TerminalOptions.Append"/> option is appended
        ///        to the end of the command (CR LF by default) and the command
        ///        is sent to the remote system.
        ///    </para>
        /// </remarks>
        public void SendCommand(string command)
        {
            // Rejects C0 controls (0 to 31) and C1 controls (127 to 159), except ESC, CR and LF.
            // For example, "ls\t" throws because tab is 9, while a command containing ESC
            // sequences passes.
            char[] chars = command.ToCharArray();
            for (var i = 0; i < chars.Length; i++)
            {
                if (chars[i] != 27 && chars[i] != '\r' && chars[i] != '\n')
                {
                    if (chars[i] < 32 || (chars[i] >= 127 && chars[i] <= 159))
                    {
                        throw new TerminalException(TerminalExceptionStatus.UnclassifiableError,
                                                    "The command contains some invalid characters. Please try to use SendData method instead.");
                    }
                }
            }

            SendCommandInternal(command);
        }

        private void SendCommandInternal(string command)
        {
            LogWrite(LogLevel.Debug, "SendCommand({0})", command);

            // The connection is required here, unlike in reads, because the command is sent before
            // any wait.
            var recoveryState = EnterScripting(true);
            try
            {
                // The appended terminator, CR LF by default, is added here. Callers pass the bare
                // command.
                SendKeyInternal(command + _options.GetAppend());
                // Waits for the echoed line of the command, so that a following read starts with
                // the command's output rather than its echo. If the remote side does not echo,
                // this waits for the first output line instead, or times out.
                var result = WaitForCallback(ScriptEvent.Line); // consumes the Enter command we just sent
            }
            finally
            {
                if (recoveryState != null)
                {
                    recoveryState.Dispose();
                }
            }
        }
        #endregion

        #region Reading response

        /// <summary>
        ///    Reads and returns the next character from a received data stream.
        /// </summary>
        /// <returns>
        ///    The next character from the received data stream.
        /// </returns>
        /// <remarks>
        ///    This method reads a character from the received data stream or, in the
        ///    case of automatic processing, from the buffered data. It blocks up until
        ///    a character is read or a timeout of <see cref="Scripting.Timeout"/> milliseconds elapses.
        /// </remarks>
        /// <seealso cref="Scripting.Timeout"/>
        /// <seealso cref="Scripting.ReadUntil(ScriptEvent)"/>
        [ScriptingMethod]
        public char ReadChar()
        {
            return ReadCharImpl();
        }

        private char ReadCharImpl()
        {
            var committed = EnterScripting(false);
            try
            {
                // ScriptEvent.Char ends the wait after at least one character. Only the first
                // character is returned, and the rest of the buffer is cleared by the next wait.
                return ReadUntil(ScriptEvent.Char)[0];
            }
            finally
            {
                if (committed != null)
                {
                    committed.Dispose();
                }
            }
        }

        /// <summary>
        ///    Reads a line of data from a received data stream.
        /// </summary>
        /// <returns>
        ///    The next line from the received data stream.
        /// </returns>
        /// <remarks>
        ///    This method reads a line from the received data stream or, in the
        ///    case of automatic processing, from the buffered data. It blocks up until
        ///    a line is read or a timeout of <see cref="Scripting.Timeout"/> milliseconds elapses.
        /// </remarks>
        /// <seealso cref="Scripting.Timeout"/>
        /// <seealso cref="Scripting.ReadUntil(ScriptEvent)"/>
        [ScriptingMethod]
        public string ReadLine()
        {
            return ReadLineImpl();
        }

        private string ReadLineImpl()
        {
            var challengedState = EnterScripting(false);
            try
            {
                return ReadUntilCore(ScriptEvent.Line);
            }
            finally
            {
                if (challengedState != null)
                {
                    challengedState.Dispose();
                }
            }
        }

        /// <summary>
        ///    Reads a data until data received matches the prompt.
        /// </summary>
        /// <returns>
        ///    Returns the data read including the prompt.
        /// </returns>
        /// <remarks>
        ///    This is a convenience wrapper around <see cref="Scripting.ReadUntil(ScriptEvent)"/>.
        ///    It uses the <b>string</b> set in <see cref="Scripting.Prompt">Prompt</see> property
        ///    to recognize the end of the data. If the prompt is not set prior to invoking this
        ///    method, an <see cref="TerminalException"/> is thrown.
        /// </remarks>
        /// <seealso cref="Scripting.Timeout"/>
        /// <seealso cref="Scripting.Prompt"/>
        /// <seealso cref="Scripting.ReadUntil(ScriptEvent)"/>
        [ScriptingMethod]
        public string ReadUntilPrompt()
        {
            // Checked before taking any lock, so a missing prompt fails fast even in automatic
            // mode.
            if (_promptRegex == null)
                throw new TerminalException(TerminalExceptionStatus.OperationFailure, "Cannot perform operation, please specify the Prompt property first.");

            return ReadUntilPromptImpl();
        }

        private string ReadUntilPromptImpl()
        {
            var completedState = EnterScripting(false);
            try
            {
                return ReadUntilCore(ScriptEvent.Prompt);
            }
            finally
            {
                if (completedState != null)
                {
                    completedState.Dispose();
                }
            }
        }

        /// <summary>
        ///    Reads a data until the specified <paramref name="scriptEvent"/> occurs.
        /// </summary>
        /// <param name="scriptEvent">
        ///    The event to evaluate for successful read.
        /// </param>
        /// <returns>
        ///    Returns the data read until the <paramref name="scriptEvent"/> occured.
        ///    The parameter specified can combine several script event conditions into one.
        ///    See <see cref="ScriptEvent"/> for more details.
        /// </returns>
        /// <remarks>
        ///    This method is the base routine for all other reading methods (<see cref="Scripting.ReadChar"/>,
        ///    <see cref="Scripting.ReadLine"/>, and <see cref="Scripting.ReadUntilPrompt"/>). By invoking
        ///    this method with different <paramref name="scriptEvent"/> instances, different scenarios
        ///    can be covered. The <paramref name="scriptEvent"/> can either be <see cref="ScriptEvent.Prompt"/>,
        ///    <see cref="ScriptEvent.Line"/>, <see cref="ScriptEvent.Char"/>, any of other conditions available
        ///    in the <see cref="ScriptEvent"/> structure, or any combination of those.
        /// </remarks>
        /// <seealso cref="Scripting.Timeout"/>
        /// <seealso cref="Scripting.ReadChar"/>
        /// <seealso cref="Scripting.ReadLine"/>
        /// <seealso cref="Scripting.ReadUntilPrompt"/>
        [ScriptingMethod]
        public string ReadUntil(ScriptEvent scriptEvent)
        {
            if (scriptEvent == null)
                throw new System.ArgumentNullException("scriptEvent", "Value cannot be null.");

            return ReadUntilCore(scriptEvent);
        }

        private string ReadUntilCore(ScriptEvent scriptEvent)
        {
            LogWriteDebug("ReadUntil", scriptEvent);

            using (EnterScripting(false))
            {
                try
                {
                    // Forces collection during the read even when HoldReceivedData is false. The
                    // finally block restores it, even when the wait throws.
                    _readingData = true;
                    ClearReceivedData();

                    // LastResult is set only when the wait succeeds. If the wait throws, it stays
                    // null because the clear above reset it.
                    LastResult = WaitForCallback(scriptEvent);
                    // The result is taken from the collected text, not from the match, so it
                    // contains everything received up to and including the matched part.
                    var value = this.ReceivedDataCore;
                    if (TrimReadUntilResponse)
                    {
                        value = TrimResponse(value, scriptEvent);
                    }

                    return value;
                }
                finally
                {
                    _readingData = false;
                }
            }
        }

        private string TrimResponse(string data, ScriptEvent scriptEvent)
        {
            // ScriptEvent.Prompt may be a compound event, so its first part is used as the single
            // prompt case to trim.
            if (scriptEvent.Equals(ScriptEvent.Prompt))
            {
                scriptEvent = scriptEvent.First; // single prompt
            }

            switch (scriptEvent.Id)
            {
                // Both sides are trimmed in turn. For example, with Or(Line, Prompt) a trailing
                // prompt is cut, then trailing CR and LF characters.
                case ScriptEventId.Or:
                case ScriptEventId.And:
                    data = TrimResponse(data, scriptEvent.First);
                    data = TrimResponse(data, scriptEvent.Second);
                    break;

                case ScriptEventId.Matched:
                    data = TrimResponse(data, scriptEvent.First);
                    break;

                case ScriptEventId.Prompt:
                    // The prompt is cut only when the match found ends exactly at the end of the
                    // data, so a prompt-like text in the middle of the output is kept. Regex.Match
                    // returns the first match, so when an earlier text also matches, nothing is
                    // cut.
                    var match = _promptRegex.Match(data);
                    if (match.Success)
                        if (match.Index + match.Length == data.Length)
                            data = data.Substring(0, match.Index);
                    break;

                case ScriptEventId.Line:
                    // Removes every trailing CR and LF, so "a\r\n\r\n" becomes "a".
                    data = data.TrimEnd('\r', '\n');
                    break;
            }
            return data;
        }

        /// <summary>
        ///    Reads a data until any event specified by given events
        ///    occurs.
        /// </summary>
        /// <param name="events">
        ///    One or more events that are evaluated sequentially, if some of
        ///    them matches, the method returns.
        /// </param>
        /// <returns>
        ///    Returns the data read until of the specified <paramref name="events"/> occured.
        /// </returns>
        /// <remarks>
        ///    This is a convenience method for
        ///    <code>ReadUntil(ScriptEvent.Or(events))</code> and
        ///    can be used whenever multiple events should be checked.
        ///    See <see cref="ScriptEvent"/> for more details.
        /// </remarks>
        /// <seealso cref="Scripting.Timeout"/>
        /// <seealso cref="Scripting.ReadUntil(ScriptEvent)"/>
        [ScriptingMethod]
        public string ReadUntil(params ScriptEvent[] events)
        {
            return ReadUntil(ScriptEvent.Or(events));
        }
        #endregion

        #region Recognizing prompt

        /// <summary>
        ///    Automatically detects the prompt.
        /// </summary>
        /// <remarks>
        ///   <para>
        ///        This method tries to detect the prompt displayed on the underlying
        ///        channel. If the prompt is already available on the screen, it is
        ///        detected immediately. If the prompt is not
        ///        located in the currently visible screen region, an additional <b>ENTER</b> is sent after data is
        ///        received to push the prompt into visible region.
        ///    </para>
        ///    <para>
        ///        The detection method is based on axiom that on any terminal, the prompt
        ///        is identical for each subsequent lines. Therefore, the prompt is recognized
        ///        as the identical beginning of two subsequent lines.
        ///    </para>
        /// </remarks>
        [ScriptingMethod]
        public void DetectPrompt()
        {
            LogWriteDebug("DetectPrompt", null);

            using (EnterScripting(true))
            {
                TerminalScreen screen = this.Terminal.Screen;
                // At least two rows are needed to compare two lines.
                if (screen.Rows < 2)
                {
                    throw new TerminalException("Terminal is too small to automatically detect prompt.");
                }

                try
                {
                    _readingData = true;
                    // The wait grows by 15 percent each round, truncated to an integer: 400, 460,
                    // 529, 608 ms and so on. Slow devices get longer quiet periods without making
                    // fast ones wait long at first.
                    int sleepTimeout = 400;
                    ScriptEvent sc = ScriptEvent.Delay(sleepTimeout);
                    int retryCount = 0;
                    // Empty until two matching lines are found. The loop either sets it or throws,
                    // so it is never used empty.
                    string prompt = "";
                    bool sentEnter = false;

                    // Remembers where the cursor was before the last ENTER. A change of row shows
                    // that the remote side has printed a new line.
                    int currentRow = screen.CursorTop;
                    LogWrite(LogLevel.Verbose, "DetectPrompt: starting detection loop.", null);

                    while (retryCount <= MaxRetryCount)
                    {
                        // Detection needs text left of the cursor on a row that has at least one
                        // row above it.
                        if (screen.CursorLeft > 0 && screen.CursorTop > 0)
                        {
                            string[] lines;
                            // Lines are compared only after the cursor has moved to a new row, or
                            // when it sits on the bottom row, where scrolling keeps the row number
                            // fixed.
                            if (currentRow != screen.CursorTop ||
                                currentRow == screen.Rows - 1)
                            {
                                // On row 1 only two lines are available: row 0 and the current
                                // row, each cut at the cursor column.
                                if (screen.CursorTop == 1)
                                {
                                    lines = screen.GetRegionText(0, screen.CursorTop - 1,
                                                                 screen.CursorLeft, 2);
                                }
                                else
                                {
                                    // Three rows are read so that one blank line between two
                                    // prompts can be skipped. The current line is compared with
                                    // the nearest line above it that has text.
                                    lines = screen.GetRegionText(0, screen.CursorTop - 2,
                                                                 screen.CursorLeft, 3);

                                    if (lines[1].Trim().Length == 0)
                                    {
                                        lines = new string[] { lines[0], lines[2] };
                                    }
                                    else
                                    {
                                        lines = new string[] { lines[1], lines[2] };
                                    }
                                }

                                // The lines are cut at the cursor column, so two equal non-empty
                                // prefixes are taken as the prompt. For example, "host# " on two
                                // rows in a row gives "host# ".
                                if ((lines[0].Length > 0) &&
                                    (String.CompareOrdinal(lines[0], lines[1]) == 0))
                                {
                                    LogWrite(LogLevel.Verbose, "DetectPrompt: found a prompt.", null);
                                    prompt = lines[0];
                                    break;
                                }
                            }
                        }

                        if (screen.CursorLeft > 0)
                        {
                            // send ENTER to force communication box to write some data and push
                            // the prompt into visible region - ignore for the first time when
                            // data already accumulated
                            if (_collectedReceivedData.Length > 0 || !sentEnter)
                            {
                                LogWrite(LogLevel.Verbose, "DetectPrompt: another line is needed. Sending ENTER.", null);
                                currentRow = screen.CursorTop;
                                Send(FunctionKey.Enter);
                                sentEnter = true;
                            }
                        }

                        LogWrite(LogLevel.Verbose, "DetectPrompt: reading data for prompt detection.", null);

                        // Waits until the line has been quiet for the current delay, then reads
                        // the screen again. Data arrives on the screen while this wait runs.
                        ScriptMatch scriptMatch = WaitForCallback(sc);
                        retryCount++;
                        sleepTimeout = (int)(sleepTimeout * 1.15);
                        sc = ScriptEvent.Delay(sleepTimeout);
                    }

                    if (retryCount > MaxRetryCount)
                    {
                        throw new TerminalException(TerminalExceptionStatus.OperationFailure,
                                                    "Unable to detect prompt.");
                    }

                    // The detected text is turned into a pattern string and goes through the
                    // Prompt setter, so it builds _promptRegex as well.
                    Prompt = PromptPattern.FromText(prompt);
                    LogWrite(LogLevel.Verbose, "DetectPrompt: Prompt resolved as {0}.", Prompt);
                }
                finally
                {
                    _readingData = false;
                }
            }
        }
        #endregion

        #region Logging

        private void LogWriteDebug(string who, ScriptEvent scriptEvent)
        {
            var writeProvider = _terminal.LogProvider;
            ILogWriter logWriter = null;
            if (writeProvider != null)
            {
                logWriter = writeProvider.LogWriter;
            }

            if (logWriter != null)
            {
                // The level is checked first, so that Describe, which formats the event, runs only
                // when debug output will actually be written.
                if (logWriter.Level <= LogLevel.Debug)
                {
                    _terminal.LogWrite(LogLevel.Debug, "Scripting", "{0}({1})", who, scriptEvent != null ? scriptEvent.Describe(_prompt, Timeout) : "");
                }
            }
        }

        private void LogWrite(LogLevel level, string message, params object[] parameters)
        {
            var writeProvider = _terminal.LogProvider;
            ILogWriter logWriter = null;
            if (writeProvider != null)
            {
                logWriter = writeProvider.LogWriter;
            }

            if (logWriter != null)
            {
                if (logWriter.Level <= level)
                {
                    _terminal.LogWrite(level, "Scripting", message, parameters);
                }
            }
        }
        #endregion

        #region Mouse reporting

        private readonly byte[] _mouseReport = new byte[6];
        private int _lastMouseRow = -1;
        private int _lastMouseColumn = -1;
        private MouseButtonFlags _pressedButtons;

        private void SendMouseReport()
        {
            AssertConnection();
            _dataSender.Send(_mouseReport, 0, _mouseReport.Length);
        }

        /// <summary>
        /// Builds an X10-style report: ESC, '[', 'M', then a button byte, then the column and the
        /// row, each offset by 33. Nothing is sent when no button is given, when tracking is
        /// off, or in X10-compatible mode.
        /// </summary>
        internal void SendMouseStatus(int row, int col, MouseTrackingMode mode, MouseButtonFlags buttons,
                                        MouseEventKind eventKind, bool shiftKey, bool altKey, bool ctrlKey)
        {
            if ((buttons & MouseButtonFlags.All) == 0 || mode == MouseTrackingMode.None || mode == MouseTrackingMode.X10Compatible) return;

            if ((eventKind & MouseEventKind.Motion) != 0)
            {
                // Motion is reported only in button-event or any-event tracking, and only when the
                // cell changes, so moving within one cell sends nothing.
                if ((mode & (MouseTrackingMode.ButtonEvent | MouseTrackingMode.AnyEvent)) == 0) return;
                if (_lastMouseRow == row && _lastMouseColumn == col) return;

                _lastMouseRow = row;
                _lastMouseColumn = col;
            }

            // A single byte holds each coordinate: 0 becomes 33, and values above 222 are capped
            // at 255.
            row = System.Math.Min(255, 33 + row);
            col = System.Math.Min(255, 33 + col);

            _mouseReport[0] = (byte)'\x1b';
            _mouseReport[1] = (byte)'\x5b';
            _mouseReport[2] = (byte)'M';
            // The column goes into byte 4 and the row into byte 5.
            _mouseReport[4] = (byte)col;
            _mouseReport[5] = (byte)row;

            // Button byte base is 32. Shift adds 4, Alt adds 8 and Ctrl adds 16, and a drag adds
            // another 32. For example, a Ctrl-drag with the left button gives 32 + 16 + 32 = 80.
            int flags = 32;
            if (shiftKey) flags |= 4;
            if (altKey) flags |= 8;
            if (ctrlKey) flags |= 16;

            // Addition is used here rather than OR. The base 32 bit is already set, so a drag sets
            // the 64 bit.
            if (eventKind == MouseEventKind.Drag) flags += 32;

            if (eventKind == MouseEventKind.Release)
            {
                // always report button release from all buttons
                _mouseReport[3] = (byte)(flags | 3);
                SendMouseReport();
                _pressedButtons &= ~buttons;
                _lastMouseRow = _lastMouseColumn = -1;
                return;
            }

            // Only one button is reported per call, in the order left, middle, right, with codes
            // 0, 1 and 2.
            if (Contains(eventKind, buttons, MouseButtonFlags.Left))
            {
                _mouseReport[3] = (byte)flags;
                SendMouseReport();
            }
            else if (Contains(eventKind, buttons, MouseButtonFlags.Middle))
            {
                _mouseReport[3] = (byte)(flags | 1);
                SendMouseReport();
            }
            else if (Contains(eventKind, buttons, MouseButtonFlags.Right))
            {
                _mouseReport[3] = (byte)(flags | 2);
                SendMouseReport();
            }
            // All given buttons are recorded as pressed, so a repeated press of a button that is
            // still held is not reported again.
            _pressedButtons |= buttons;
        }

        /// <summary>
        /// A drag reports any button that is held. A press reports only a button that is not
        /// already in the pressed set.
        /// </summary>
        private bool Contains(MouseEventKind eventKind, MouseButtonFlags buttons, MouseButtonFlags flag)
        {
            if (eventKind == MouseEventKind.Drag)
            {
                return (buttons & flag) != 0;
            }

            return (buttons & flag) != 0 && (_pressedButtons & flag) == 0;
        }
        #endregion

        #region Implementation of IScriptingDataSink

        /// <summary>
        /// Reports whether anyone subscribes, so the processor can skip building event data when
        /// nobody listens.
        /// </summary>
        bool IScriptingDataSink.IsPresent { get { return DataReceived != null; } }

        void IScriptingDataSink.OnDataReceived(StringBuilder data, StringBuilder controlCodes)
        {
            if (DataReceived != null)
            {
                DataReceived(this, new DataReceivedEventArgs(data.ToString(), controlCodes.ToString()));
            }
        }

        /// <summary>
        /// Collects received text only when it will be read, either because holding is on or
        /// because a ReadUntil or DetectPrompt is active.
        /// </summary>
        private void ReceiveDataCallback(StringBuilder receivedData)
        {
            if (HoldReceivedData || _readingData)
            {
                string received = receivedData.ToString();

                _collectedReceivedData.Append(received);
                _cachedReceivedData = null;
            }
        }
        #endregion
    }
}
