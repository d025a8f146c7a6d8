/*
 * Runs an interactive command-line session over a shell channel. Commands are written to the
 * remote side, their echo is consumed, and received text collects in a buffer until the end of
 * each response is recognised. That end is found in one of three ways: an exit marker that
 * DetectKnownShell arranges for the shell to print after each command, the Prompt pattern in
 * Prompt mode, or caller-supplied question prompts. Receive fills the buffer, and FindResponseEnd
 * stores the end position in responseEnd. TakeChar, TakeText and SkipPrompt then consume from the
 * front of the buffer and keep that position in step. A response must be read to its end before
 * the next SendCommand, and BeginOperation/EndOperation reject overlapping public operations.
 */
using System.Globalization;
using System.Text.RegularExpressions;
using System.Threading;
using System.Runtime.InteropServices;
using System.Text;
using System;

namespace Rebex.TerminalEmulation
{
    /// <summary>
    /// Represents a command line interface.
    /// </summary>
    [ComVisible(false)]
    public abstract class Shell
    {
        /// <summary>
        /// Holds received text not yet handed to the caller; responseEnd and promptLength are
        /// offsets into it, so every removal from its front must shift them.
        /// </summary>
        private readonly StringBuilder buffer = new StringBuilder();
        /// <summary>
        /// Staging area for newly received data that has to pass through responseFilter before
        /// being appended to buffer; emptied after each receive.
        /// </summary>
        private readonly StringBuilder rawBuffer = new StringBuilder();
        /// <summary>
        /// Receives the on-screen text that ParseEcho rebuilds from one echoed line, which
        /// SendCommand compares with the part of the command not yet echoed.
        /// </summary>
        private readonly StringBuilder echoBuffer = new StringBuilder();
        /// <summary>
        /// Only the last 1024 characters of buffer are copied into promptSearchCache and searched
        /// for a prompt or question prompt.
        /// </summary>
        private const int PromptSearchLength = 1024;

        /// <summary>
        /// After an end is found, ReadCore polls once more with this value times 1000 and keeps
        /// reading if data arrives; this value applies when the end is a shell prompt or exit
        /// marker.
        /// </summary>
        private const int ExitMarkerWait = 50;

        /// <summary>
        /// Poll factor used instead of ExitMarkerWait when the end came from a question prompt, so
        /// such an end is accepted only after a longer quiet period.
        /// </summary>
        private const int PromptWait = 100;

        /// <summary>
        /// Milliseconds, compared with the Environment.TickCount difference since data last
        /// arrived; within this window ReadChar withholds text that could still become the exit
        /// marker.
        /// </summary>
        private const int MarkerHoldTime = 500;

        /// <summary>
        /// Milliseconds ReadChar sleeps in Prompt mode after a newline when fewer than 32
        /// characters are buffered and no end is known yet.
        /// </summary>
        private const int LineWait = 200;

        /// <summary>
        /// A character indicating the end of pending response data; the
        /// <see cref="M:Rebex.TerminalEmulation.Shell.ReadChar"/> method returns <b>'\uFFFF'</b> if there is no more data to read.
        /// </summary>
        public const char EndOfResponse = '\uFFFF';

        /// <summary>
        /// Read timeout in milliseconds; -1 means infinite, and the read loops test timeout &gt; 0,
        /// so -1 disables the check.
        /// </summary>
        private int timeout = 60000;

        private bool connected;

        private readonly ShellChannelAdapter channel;

        private readonly TerminalOptions options;

        /// <summary>
        /// Can hold -1 when the channel was opened for remote execution; that value matches neither
        /// WellKnownShell nor Prompt in the internal checks, although the Mode getter reports it as
        /// WellKnownShell.
        /// </summary>
        private ShellMode mode;

        /// <summary>
        /// Strips or skips escape sequences in response data; its InSequence state carries across
        /// Receive calls, so a sequence split between two receives is still handled.
        /// </summary>
        private readonly EscapeSequenceRecognizer responseFilter;

        /// <summary>
        /// Separate recognizer for echoed command text, reset at the start of each ParseEcho so it
        /// never shares state with responseFilter.
        /// </summary>
        private readonly EscapeSequenceRecognizer echoFilter;

        /// <summary>
        /// Environment.TickCount when data last arrived or a read began; both the timeout and the
        /// marker hold window are measured from it.
        /// </summary>
        private int lastDataTick;

        /// <summary>
        /// Copy of the tail of buffer used for prompt searching; set to null whenever Receive or
        /// StripBuffer changes buffer, and rebuilt when null or longer than buffer.
        /// </summary>
        private string promptSearchCache;

        /// <summary>
        /// Response end state. A value of 0 or more is the buffer index where the prompt or marker
        /// begins. -1 means searched with no result since the last data, -2 means a search is
        /// needed, and -3 means the initial prompt is still awaited. Receive turns any negative
        /// value into -2 when data arrives.
        /// </summary>
        private int responseEnd;

        /// <summary>
        /// Number of characters starting at responseEnd that belong to the prompt or marker line;
        /// SendCommand and SkipPrompt remove them before the next command.
        /// </summary>
        private int promptLength;

        /// <summary>
        /// True when the end was a shell prompt or exit marker; false when it was a question prompt
        /// or none has been found yet. TakeChar and TakeText treat the two cases differently.
        /// </summary>
        private bool promptFound;

        /// <summary>
        /// Set only in Prompt mode, from the buffer span that GetPromptLength counted as prompt.
        /// </summary>
        private string lastMatchedPrompt;

        /// <summary>
        /// Parsed from the marker line or from echo %ERRORLEVEL%; SendCommand resets it to 0 before
        /// each command.
        /// </summary>
        private int exitCode;

        /// <summary>
        /// "qz-", eight hex digits of the tick count, "-:"; while null, both the marker search and
        /// the character hold in ReadChar are off.
        /// </summary>
        private string exitMarker;

        private string prompt;

        /// <summary>
        /// Pattern anchored with '$' by the Build*Pattern helpers; null when Prompt is null.
        /// </summary>
        private Regex promptRegex;

        /// <summary>
        /// Set by DetectKnownShell when the shell echoes typed commands; SendCommand then reads
        /// past the echo before returning.
        /// </summary>
        private bool echoEnabled;

        /// <summary>
        /// Set for a DOS-style interpreter; its prompt is the marker itself and exit codes come
        /// from echo %ERRORLEVEL%.
        /// </summary>
        private bool isDosShell;

        /// <summary>
        /// Put before every command when echo is on, so each command first prints a marker line
        /// that gives SendCommand's echo read an end to stop at.
        /// </summary>
        private string commandPrefix;

        /// <summary>
        /// Appended to every command so the shell prints the marker and the status variable after
        /// it finishes, optionally preceded by stderr redirection.
        /// </summary>
        private string commandSuffix;

        /// <summary>
        /// Redirection for csh-style shells, added only to commands containing no '&gt;' of their
        /// own.
        /// </summary>
        private string redirectSuffix;

        private bool stripEscapeSequences;

        /// <summary>
        /// One-character lookahead for ReadChar; EndOfResponse means empty, and '\r' means a
        /// carriage return waiting to see whether '\n' follows.
        /// </summary>
        private char pendingChar;

        /// <summary>
        /// Set by BeginOperation and cleared by EndOperation under syncRoot.
        /// </summary>
        private bool operationPending;

        /// <summary>
        /// Lock object for operationPending and for the state read by IsRunning.
        /// </summary>
        private object syncRoot;

        /// <summary>
        /// Gets or sets a time in milliseconds how long to wait for data during read operations
        /// before throwing an exception; use <see cref="F:System.Threading.Timeout.Infinite"/> for infinite
        /// timeout. Default is 60 seconds.
        /// </summary>
        /// <value>A time in milliseconds how long to wait for data during read operations
        /// before throwing an exception, or <see cref="F:System.Threading.Timeout.Infinite"/>.</value>
        /// <exception cref="T:System.ArgumentOutOfRangeException">The specified value is out of range of valid values.</exception>
        public int Timeout
        {
            get
            {
                // A stored int.MaxValue is reported as -1; the read loops can never exceed it, so
                // it waits just like infinite.
                if (timeout == int.MaxValue)
                {
                    return -1;
                }
                return timeout;
            }
            set
            {
                // Values below -1 are rejected, -1 and 0 become -1 (infinite), and 1 to 999 are
                // raised to 1000; for example 250 becomes 1000 while 5000 stays 5000.
                if (value < -1)
                {
                    throw Tools.CreateOutOfRangeException("value", value, "Timeout is out of range of valid values.");
                }
                if (value < 1)
                {
                    timeout = -1;
                }
                else if (value < 1000)
                {
                    timeout = 1000;
                }
                else
                {
                    timeout = value;
                }
            }
        }

        /// <summary>
        /// Gets the shell channel connection state.
        /// </summary>
        /// <value><b>true</b> if the shell channel is connected;
        /// otherwise, <b>false</b>.</value>
        public bool Connected => connected;

        /// <summary>
        /// Gets or sets a value indicating whether escape sequences (used on POSIX systems,
        /// especially for turning on/off terminal features and text formatting) should be stripped
        /// from data received from the shell.
        /// </summary>
        /// <value><b>true</b> if the escape sequences should be stripped;
        /// otherwise, <b>false</b>. Default is <b>true</b>.</value>
        /// <remarks>
        /// <para>
        /// This property affects data received through
        /// the <see cref="M:Rebex.TerminalEmulation.Shell.ReadAll"/>, <see cref="M:Rebex.TerminalEmulation.Shell.ReadLine"/> and
        /// <see cref="M:Rebex.TerminalEmulation.Shell.ReadChar"/> methods.
        /// </para>
        /// </remarks>
        public bool StripEscapeSequences
        {
            get
            {
                return stripEscapeSequences;
            }
            set
            {
                stripEscapeSequences = value;
            }
        }

        /// <summary>
        /// Gets or sets the character encoding used to convert string forwarded to shell
        /// to bytes.
        /// </summary>
        /// <value>The character encoding used.</value>
        public Encoding Encoding
        {
            get
            {
                return options.Encoding;
            }
            set
            {
                options.Encoding = value;
            }
        }

        /// <summary>
        /// Gets the shell mode.
        /// </summary>
        /// <value>Current shell mode.</value>
        public ShellMode Mode
        {
            get
            {
                // The raw field can hold -1 for remote execution, which callers see as
                // WellKnownShell.
                if (mode < 0)
                {
                    return ShellMode.WellKnownShell;
                }
                return mode;
            }
        }

        /// <summary>
        /// Gets or sets the expected prompt for shell.
        /// </summary>
        /// <value>Expected prompt as a literal string.
        /// The value can be prefixed with a label "mask:", "regex:" or "string:" to specify the
        /// interpretation of the string's content. Default is null.</value>
        /// <remarks>
        /// The mask may contain the following wildcards:
        /// <list type="table">
        /// <listheader><term>Mask</term><description>Description</description></listheader>
        /// <item><term>?</term><description>Any character. (Maps to '.')</description></item>
        /// <item><term>*</term><description>Any character, 0 or more times. (Maps to '.*')</description></item>
        /// </list>
        /// </remarks>
        public string Prompt
        {
            get
            {
                return prompt;
            }
            set
            {
                // The text is kept as given, prefix included; only promptRegex receives the
                // converted pattern.
                prompt = value;
                if (value == null)
                {
                    promptRegex = null;
                    return;
                }
                // The prefix selects the conversion, and text without a known prefix is taken
                // literally, as with "string:"; for example "mask:*$ " yields the pattern ".*\$
                // $".
                if (value.StartsWith("regex:"))
                {
                    value = value.Substring(6);
                    value = Shell.BuildRegexPattern(value);
                }
                else if (value.StartsWith("mask:"))
                {
                    value = value.Substring(5);
                    value = Shell.BuildMaskPattern(value);
                }
                else if (value.StartsWith("string:"))
                {
                    value = value.Substring(7);
                    value = Shell.BuildLiteralPattern(value);
                }
                else
                {
                    value = Shell.BuildLiteralPattern(value);
                }
                // Multiline lets '$' match before any '\n' as well as at the end of the searched
                // text.
                promptRegex = new Regex(value, RegexOptions.Multiline);
            }
        }

        /// <summary>
        /// Gets a value indicating whether the shell is actively running a command.
        /// </summary>
        /// <value><b>true</b> if the shell is performing a command;
        /// otherwise, <b>false</b>.</value>
        public bool IsRunning
        {
            get
            {
                bool lockTaken = false;
                try
                {
                    // Takes syncRoot, the same lock that BeginOperation and EndOperation use.
                    Monitor.Enter(syncRoot, ref lockTaken);
                    // A closed channel with an empty buffer has nothing running.
                    if (!connected && buffer.Length == 0)
                    {
                        return false;
                    }
                    // Still waiting for the initial prompt counts as idle.
                    if (responseEnd == -3)
                    {
                        return false;
                    }
                    // With no shell prompt found, the end is unknown or was only a question
                    // prompt, so the command counts as running.
                    if (!promptFound)
                    {
                        return true;
                    }
                    // A prompt was found but unread response text still lies before it.
                    if (responseEnd != 0)
                    {
                        return true;
                    }
                    return false;
                }
                finally
                {
                    if (lockTaken)
                    {
                        Monitor.Exit(syncRoot);
                    }
                }
            }
        }

        /// <summary>
        /// Returns the value of the last matched prompt.
        /// </summary>
        /// <value>Value of the last matched prompt as a string.</value>
        public string LastMatchedPrompt => lastMatchedPrompt;

        /// <summary>
        /// Closes the terminal connection and releases all resources.
        /// </summary>
        public void Close()
        {
            // Marks the shell disconnected after closing the channel; the buffer is left as it is.
            channel.Close();
            connected = false;
        }

        /// <summary>
        /// Gets exit code of last-executed command.
        /// </summary>
        /// <returns>Exit code. If exit code is not available, returns 0.</returns>
        /// <remarks>
        /// Because the last executed command may not have been the one from user (e.g. the response contains
        /// welcome text that is not retrieved using ReadAll) so we cannot save the exit code during the
        /// one command only. Furthermore, if user executes multiple commands without using 
        /// the ReadAll and ReadLine methods the exit code may be invalid => we will use session to get
        /// exit code whenever possible.
        /// </remarks>
        public int GetExitCode()
        {
            // For DOS-style shells the code is queried only when the previous response has been
            // read up to its prompt; otherwise the stored value is used.
            if (isDosShell)
            {
                if (responseEnd == 0)
                {
                    // The number is the first line of the reply, so "1\n..." gives 1; a reply with
                    // no newline, or one starting with a newline, leaves exitCode unchanged.
                    SendCommand("echo %ERRORLEVEL%");
                    string s = ReadResponse(false, true, null);
                    int num = s.IndexOf('\n');
                    if (num > 0)
                    {
                        s = s.Substring(0, num).TrimEnd();
                        exitCode = Shell.ParseExitCode(s);
                    }
                }
            }
            // The locally known code is handed to the channel adapter, and its result is what the
            // caller receives.
            return channel.GetExitCode(exitCode);
        }

        /// <summary>
        /// Detects a well-known shell and prepares it for command execution.
        /// </summary>
        protected void DetectKnownShell()
        {
            // Starts with no prompt pattern and a response already at its end, so the first
            // SendCommand is accepted.
            responseEnd = 0;
            promptRegex = null;
            prompt = null;
            mode = ShellMode.WellKnownShell;
            // Tick count 0x1A2B, for example, gives "qz-00001A2B-" and an exitMarker of
            // "qz-00001A2B-:".
            string marker = "qz-" + Environment.TickCount.ToString("X8", CultureInfo.InvariantCulture) + "-";
            exitMarker = marker + ":";
            // The output is "y" directly followed by the marker, and the read stops at the first
            // marker. A non-echoing shell therefore yields "y", while an echoing shell yields
            // "echo y", because the marker first appears inside the echoed command line.
            SendCommand("echo y" + marker + ":0");
            string response = ReadResponse(false, null);
            // null here means the channel closed before any data arrived.
            if (response == null)
            {
                throw new TerminalException(TerminalExceptionStatus.OperationFailure, "Unsupported shell - echo command not supported.");
            }
            if (response.EndsWith("echo y"))
            {
                echoEnabled = true;
                // Drops the echoed line up to and including its marker, then reads the real
                // output, which must be exactly "y".
                SkipPrompt();
                response = ReadResponse(false, null);
                if (response != "y")
                {
                    throw new TerminalException(TerminalExceptionStatus.OperationFailure, "Unsupported shell - unexpected echo command output.");
                }
            }
            // Stays on only while probing for the two error messages below; every branch except
            // the csh-style one turns it off again.
            channel.TreatExtendedDataAsNormal = true;
            SendCommand("echo $? ; echo " + marker + ":0");
            response = ReadResponse(false, "Illegal variable name.", "Variable syntax");
            // A DOS-style echo prints "$? ; echo " literally, followed by the marker, so the read
            // stops right after that text.
            if (response == "$? ; echo ")
            {
                channel.TreatExtendedDataAsNormal = false;
                // With the marker as the prompt, every command's output ends at the marker without
                // any suffix.
                SendCommand("set PROMPT=" + exitMarker);
                isDosShell = true;
                response = ReadResponse(false, null);
                // A fresh DOS prompt must report ERRORLEVEL 0, so the response has to start with
                // "0\n".
                SendCommand("echo %ERRORLEVEL%");
                response = ReadResponse(false, null);
                if (!response.StartsWith("0\n"))
                {
                    throw new TerminalException(TerminalExceptionStatus.OperationFailure, "Unsupported shell - looks DOS-like but does not report exit code.");
                }
                // Only stderr redirection is appended, because the marker already comes from the
                // prompt.
                commandSuffix = " 2>&1";
                return;
            }
            string shellName = null;
            string statusVariable = "?";
            // These texts end the read as question prompts and mark a csh-style shell whose status
            // variable is "status". promptFound is forced to true because the question-prompt path
            // leaves it false.
            if (response == "Variable syntax\n" || response == "Illegal variable name.\n")
            {
                promptFound = true;
                shellName = "-csh";
                statusVariable = "status";
            }
            else
            {
                channel.TreatExtendedDataAsNormal = false;
                // An empty line means "$?" expanded to nothing, so "$status" is tried; in either
                // case the shell must report 0.
                if (response == "\n")
                {
                    SendCommand("echo $status ; echo " + marker + ":0");
                    response = ReadResponse(false, null);
                    statusVariable = "status";
                }
                if (response != "0\n")
                {
                    throw new TerminalException(TerminalExceptionStatus.OperationFailure, "Unsupported shell - unable to determine exit code.");
                }
            }
            // With status variable "?", for example, the suffix is " ; echo <marker>:$?", whose
            // output is exitMarker followed by the exit code.
            commandSuffix = " ; echo " + marker + ":$" + statusVariable;
            if (echoEnabled)
            {
                commandPrefix = "echo " + exitMarker + ":$" + statusVariable + " ; ";
            }
            else if (shellName == null)
            {
                // $0 of a login shell starts with '-'; only the names listed below are accepted.
                SendCommand("echo $0");
                response = ReadResponse(false, null);
                shellName = response.TrimEnd('\n', '\r');
                switch (shellName)
                {
                    case "-csh":
                    case "-tcsh":
                        // csh-style ">&" sends both output streams to stdout; SendCommand adds it
                        // only when the command has no redirection of its own.
                        redirectSuffix = " >& /dev/stdout";
                        break;
                    case "-sh":
                    case "-ksh":
                    case "-bash":
                    case "-zsh":
                        // If "echo 0 >&2" shows nothing, stderr is not being read, so " 2>&1" goes
                        // before the marker suffix; any reply other than empty or "0\n" is
                        // rejected.
                        SendCommand("echo 0 >&2");
                        response = ReadResponse(false, null);
                        if (response.Length == 0)
                        {
                            commandSuffix = " 2>&1" + commandSuffix;
                        }
                        else if (response != "0\n")
                        {
                            throw new TerminalException(TerminalExceptionStatus.OperationFailure, "Unsupported shell - unable read response.");
                        }
                        break;
                    default:
                        throw new TerminalException(TerminalExceptionStatus.OperationFailure, string.Format("Unsupported shell '{0}'.", response));
                }
            }
            // Its response is read so that the session is left at a marker, ready for the next
            // command.
            SendCommand("unset TERM");
            response = ReadResponse(false, null);
        }

        /// <summary>
        /// Sends a command to the shell.
        /// </summary>
        /// <param name="command">Command to send.</param>
        public void SendCommand(string command)
        {
            SendCommand(command, false);
        }

        /// <summary>
        /// Sends a command to the shell.
        /// </summary>
        /// <param name="command">Command to send.</param>
        /// <param name="password"><b>true</b> if the command is a password that is not echoed back;
        /// otherwise, <b>false</b>.</param>
        public void SendCommand(string command, bool password)
        {
            // Characters below 0x20 and from 0x7F to 0x9F are rejected; for example, a tab at
            // position 3 reports "0x09 at position 3".
            if (command == null)
            {
                throw new ArgumentNullException("command");
            }
            for (int i = 0; i < command.Length; i++)
            {
                char c = command[i];
                if ((c >= 127 && c <= 159) || c < ' ')
                {
                    throw new ArgumentException(string.Format(CultureInfo.InvariantCulture, "Command contains invalid character 0x{0:X2} at position {1}.", (int)command[i], i), "command");
                }
            }
            // A trailing backslash is rejected the same way, since the shell would take it as a
            // line continuation.
            if (command.EndsWith("\\"))
            {
                int last = command.Length - 1;
                throw new ArgumentException(string.Format(CultureInfo.InvariantCulture, "Command contains invalid character 0x{0:X2} at position {1}.", (int)command[last], last), "command");
            }
            BeginOperation();
            try
            {
                exitCode = 0;
                // Marker-based and remote-execution modes take this branch; Prompt mode uses the
                // else branch.
                if (mode != ShellMode.Prompt)
                {
                    // The previous response must have been read up to its prompt or marker.
                    if (responseEnd != 0)
                    {
                        throw new TerminalException(TerminalExceptionStatus.OperationFailure, "Cannot send command while running (response of previous command or welcome message has not been read - call ReadAll method first).");
                    }
                    // Removes the prompt or marker line that ended the previous response, then
                    // marks the end as unknown.
                    buffer.Remove(0, promptLength);
                    responseEnd = -2;
                    // Before any prompt or marker has been found, as during detection, the command
                    // is sent unmodified.
                    if (!promptFound)
                    {
                        Write(command + "\n", true);
                        if (echoEnabled)
                        {
                            ReadResponse(true, null);
                        }
                        return;
                    }
                    // A '#' would comment out the appended suffix, so everything from it onward is
                    // dropped; "ls # x" becomes "ls ".
                    if (redirectSuffix != null || commandSuffix != null)
                    {
                        int hash = command.IndexOf('#');
                        if (hash >= 0)
                        {
                            command = command.Substring(0, hash);
                        }
                    }
                    if (commandPrefix != null)
                    {
                        command = commandPrefix + command;
                    }
                    if (redirectSuffix != null && command.IndexOf('>') < 0)
                    {
                        command += redirectSuffix;
                    }
                    if (commandSuffix != null)
                    {
                        command += commandSuffix;
                    }
                    // strip is false only for an echoing DOS-style shell, whose echo is read
                    // unstripped and parsed by the loop below.
                    bool strip = !echoEnabled || !isDosShell;
                    Write(command + "\n", strip);
                    if (strip)
                    {
                        // A non-echoing shell leaves all output for the caller to read.
                        if (!echoEnabled)
                        {
                            return;
                        }
                        if (!isDosShell)
                        {
                            // Reads the echoed command up to the first marker. If the read stopped
                            // short of one and the channel is still open, the command counts as
                            // unprocessed; otherwise the marker line is dropped.
                            ReadResponse(false, null);
                            if (responseEnd != 0)
                            {
                                if (channel.Poll(1000) >= 0)
                                {
                                    throw new TerminalException(TerminalExceptionStatus.ProcessingError, "Unable to process command.");
                                }
                            }
                            else
                            {
                                buffer.Remove(0, promptLength);
                                responseEnd = -2;
                            }
                            return;
                        }
                    }
                }
                else
                {
                    // In Prompt mode a pending initial prompt is read and discarded first, so the
                    // welcome text does not block the command.
                    if (responseEnd == -3)
                    {
                        responseEnd = -2;
                        ReadResponse(false, null);
                    }
                    if (responseEnd != 0)
                    {
                        throw new TerminalException(TerminalExceptionStatus.OperationFailure, "Cannot send command while running (response of previous command or welcome message has not been read - call ReadAll method first).");
                    }
                    buffer.Remove(0, promptLength);
                    responseEnd = -2;
                    // Prompt mode ends the line with a carriage return and keeps escape sequences,
                    // so the echo can be parsed.
                    Write(command + "\r", false);
                }
                try
                {
                    // Each pass reads one echoed line unstripped and without prompt search, then
                    // removes the matching part from command; a long command may be echoed over
                    // several lines.
                    while (command.Length > 0)
                    {
                        string echo = ReadResponse(true, false, false, true, null);
                        // A password is not echoed, so reading a single line is enough.
                        if (password)
                        {
                            break;
                        }
                        if (echo == string.Empty)
                        {
                            continue;
                        }
                        ParseEcho(echoFilter, echoBuffer, echo);
                        // Partial echo: the matched prefix is removed and the next line is
                        // awaited.
                        if (echoBuffer.Length > 0 && command.StartsWith(echoBuffer.ToString()))
                        {
                            command = command.Substring(echoBuffer.Length);
                            continue;
                        }
                        if (command + "\r" == echoBuffer.ToString())
                        {
                            command = string.Empty;
                        }
                        else
                        {
                            // A mismatch is an error while data or a connection remains; after a
                            // disconnect, only "exit" ends the loop quietly.
                            if (echo != null || connected)
                            {
                                throw new TerminalException(TerminalExceptionStatus.OperationFailure, "Unable to process command.");
                            }
                            if (command.Equals("exit", StringComparison.OrdinalIgnoreCase))
                            {
                                break;
                            }
                            throw new TerminalException(TerminalExceptionStatus.ReceivingError, "Connection closed.");
                        }
                    }
                    responseEnd = -2;
                }
                finally
                {
                    // The echo was read unstripped, so the whole buffer is stripped afterwards,
                    // even when an exception is thrown.
                    StripBuffer();
                }
            }
            finally
            {
                EndOperation();
            }
        }

        /// <summary>
        /// Creates a shell object.
        /// </summary>
        /// <param name="channel">Active shell channel.</param>
        protected Shell(ShellChannel channel)
        {
            syncRoot = new object();
            connected = true;
            // The adapter receives the same TerminalOptions instance that the Encoding property
            // reads and writes.
            this.channel = new ShellChannelAdapter();
            this.channel.Bind(channel);
            options = new TerminalOptions();
            this.channel.SetOptions(options);
            responseFilter = new EscapeSequenceRecognizer(options);
            echoFilter = new EscapeSequenceRecognizer(options);
            // A channel that reports a pending prompt starts at -3, so the initial prompt is
            // awaited; otherwise the end is simply unknown.
            if ((channel.Options & ShellChannelOptions.AwaitingPrompt) != 0)
            {
                responseEnd = -3;
            }
            else
            {
                responseEnd = -2;
            }
            if ((channel.Options & ShellChannelOptions.RemoteExecute) != 0)
            {
                // Remote execution stores -1, which the Mode getter reports as WellKnownShell.
                mode = (ShellMode)(-1);
            }
            // Going through the setter also clears promptRegex.
            Prompt = null;
            stripEscapeSequences = true;
            // EndOfResponse marks the lookahead as empty.
            pendingChar = EndOfResponse;
        }

        /// <summary>
        /// Escapes regex metacharacters, turns '*' into ".*" and '?' into '.', rejects control
        /// characters, and anchors the result at the end; for example "?&gt; " becomes ".&gt; $".
        /// </summary>
        private static string BuildMaskPattern(string mask)
        {
            StringBuilder stringBuilder = new StringBuilder();
            for (int i = 0; i < mask.Length; i++)
            {
                char c = mask[i];
                if (c < ' ')
                {
                    throw new ArgumentException(string.Format(CultureInfo.InvariantCulture, "Prompt contains invalid character 0x{0:X2} at position {1}.", (int)c, i), "value");
                }
                if ("$()+.[\\^{}|".IndexOf(c) >= 0)
                {
                    stringBuilder.Append('\\');
                }
                else if (c == '*')
                {
                    stringBuilder.Append('.');
                }
                else if (c == '?')
                {
                    c = '.';
                }
                stringBuilder.Append(c);
            }
            stringBuilder.Append('$');
            return stringBuilder.ToString();
        }

        /// <summary>
        /// Escapes every listed metacharacter, including '*' and '?', so the text matches literally
        /// at the end; for example "a$ " becomes "a\$ $".
        /// </summary>
        private static string BuildLiteralPattern(string text)
        {
            StringBuilder stringBuilder = new StringBuilder();
            for (int i = 0; i < text.Length; i++)
            {
                char c = text[i];
                if (c < ' ')
                {
                    throw new ArgumentException(string.Format(CultureInfo.InvariantCulture, "Prompt contains invalid character 0x{0:X2} at position {1}.", (int)c, i), "value");
                }
                if ("$()+.[\\^{}|*?".IndexOf(c) >= 0)
                {
                    stringBuilder.Append('\\');
                }
                stringBuilder.Append(c);
            }
            stringBuilder.Append('$');
            return stringBuilder.ToString();
        }

        /// <summary>
        /// Appends '$' unless the pattern already ends with an unescaped '$', which is judged by
        /// counting the backslashes before it.
        /// </summary>
        private static string BuildRegexPattern(string pattern)
        {
            if (!pattern.EndsWith("$"))
            {
                return pattern + "$";
            }
            // Take "a\$": one backslash gives Length - i = 3, which is odd, so '$' is appended.
            // "a\\$" has two backslashes, giving 4, which is even, so the pattern is kept.
            int i = pattern.Length - 2;
            while (i >= 0 && pattern[i] == '\\')
            {
                i--;
            }
            if (((pattern.Length - i) & 1) != 0)
            {
                return pattern + "$";
            }
            return pattern;
        }

        private static int ParseExitCode(string text)
        {
            // NumberStyles.None accepts digits only, so "-1" or " 3" fail and yield 0.
            int.TryParse(text, NumberStyles.None, CultureInfo.InvariantCulture, out var result);
            return result;
        }

        /// <summary>
        /// Throws while another send or exclusive read is active; always paired with EndOperation
        /// in a finally block.
        /// </summary>
        private void BeginOperation()
        {
            bool lockTaken = false;
            try
            {
                Monitor.Enter(syncRoot, ref lockTaken);
                if (operationPending)
                {
                    throw new TerminalException(TerminalExceptionStatus.OperationFailure, "Another operation is pending.");
                }
                operationPending = true;
            }
            finally
            {
                if (lockTaken)
                {
                    Monitor.Exit(syncRoot);
                }
            }
        }

        private void EndOperation()
        {
            bool lockTaken = false;
            try
            {
                Monitor.Enter(syncRoot, ref lockTaken);
                operationPending = false;
            }
            finally
            {
                if (lockTaken)
                {
                    Monitor.Exit(syncRoot);
                }
            }
        }

        /// <summary>
        /// When stripping is enabled, rebuilds the whole buffer without escape sequences and drops
        /// the search cache, since positions change.
        /// </summary>
        private void StripBuffer()
        {
            if (!stripEscapeSequences)
            {
                return;
            }
            string stripped = responseFilter.Strip(buffer);
            buffer.Length = 0;
            buffer.Append(stripped);
            promptSearchCache = null;
        }

        /// <summary>
        /// Rebuilds the text a terminal would show for one echoed line, following carriage returns,
        /// space-plus-CR and space-plus-backspace pairs, and cursor movement sequences.
        /// </summary>
        private void ParseEcho(EscapeSequenceRecognizer filter, StringBuilder output, string data)
        {
            filter.Reset();
            output.Length = 0;
            if (data == null)
            {
                return;
            }
            // Number of following characters to drop after a cursor-up move: terminal width times
            // lines moved.
            int skip = 0;
            for (int i = 0; i < data.Length; i++)
            {
                // A space followed by '\r' or '\b' is dropped together with that character.
                if (data[i] == ' ' && i + 1 < data.Length && (data[i + 1] == '\r' || data[i + 1] == '\b'))
                {
                    i++;
                    continue;
                }
                // A trailing '\r' ends parsing, and the first of two consecutive ones is ignored.
                if (data[i] == '\r')
                {
                    if (i + 1 == data.Length)
                    {
                        return;
                    }
                    if (data[i + 1] == '\r')
                    {
                        continue;
                    }
                    // A carriage return after visible text restarts from the following text. If
                    // that text ends with what was already rebuilt, and the part before it ends
                    // with a prompt match, the current output is kept.
                    if (output.Length > 0)
                    {
                        data = data.Substring(i + 1).Replace(" \r", "").Replace(" \b", "");
                        i = -1;
                        string echoed = output.ToString();
                        if (data.EndsWith(echoed, StringComparison.Ordinal))
                        {
                            string rest = data.Remove(data.Length - echoed.Length, echoed.Length);
                            Match match = FindLastMatch(promptRegex, rest);
                            if (match != null && match.Index + match.Length == rest.Length)
                            {
                                return;
                            }
                        }
                        output.Length = 0;
                        continue;
                    }
                }
                // Characters the recognizer takes as part of an escape sequence are not appended;
                // completed cursor moves are applied instead.
                if (filter.ProcessChar(data[i]))
                {
                    if (filter.CursorUp)
                    {
                        // Width 80 and two lines up, for example, gives a skip of 160.
                        skip = channel.TerminalWidth * filter.CursorUpCount;
                        if (i + 1 < data.Length && (data[i + 1] == '\r' || data[i + 1] == '\b'))
                        {
                            i++;
                        }
                    }
                    else if (filter.CursorForward)
                    {
                        // Forward moves emit spaces, after first cancelling against skip; with
                        // skip 5 and a move of 8, three spaces are emitted.
                        int spaces = filter.CursorForwardCount;
                        if (skip > 0)
                        {
                            if (spaces < skip)
                            {
                                skip -= spaces;
                                spaces = 0;
                            }
                            else
                            {
                                spaces -= skip;
                                skip = 0;
                            }
                        }
                        if (spaces > 0)
                        {
                            output.Append(' ', spaces);
                        }
                    }
                    else if (filter.CursorBack)
                    {
                        // Backward moves remove characters, but never past the start.
                        int count = filter.CursorBackCount;
                        if (count > output.Length)
                        {
                            output.Length = 0;
                        }
                        else
                        {
                            output.Length -= count;
                        }
                    }
                }
                else if (skip > 0)
                {
                    skip--;
                }
                else
                {
                    output.Append(data[i]);
                }
            }
        }

        private void Write(string text, bool strip)
        {
            // Sends the text, then performs one receive so the echo starts arriving in the buffer.
            channel.Send(text);
            Receive(strip);
        }

        private int Receive(bool strip)
        {
            // Waits through Poll(1000) and appends any data to buffer. It returns the amount
            // received, 0 when nothing arrived, or -1 after the channel closed, which also clears
            // connected.
            bool stripNow = stripEscapeSequences && strip;
            ((IShellChannelReader)channel).UpdateEncoding();
            int received = channel.Poll(1000);
            if (received > 0)
            {
                // Without stripping and with no sequence left open, data goes straight into
                // buffer.
                if (!stripNow && !responseFilter.InSequence)
                {
                    received = channel.Receive(buffer);
                }
                else
                {
                    received = channel.Receive(rawBuffer);
                    string text;
                    if (!stripNow)
                    {
                        // Stripping is off, but a sequence begun during a stripped receive is
                        // still open, so its remainder is skipped.
                        int start = responseFilter.SkipPendingSequence(rawBuffer);
                        text = rawBuffer.ToString(start, rawBuffer.Length - start);
                    }
                    else
                    {
                        text = responseFilter.Strip(rawBuffer);
                    }
                    buffer.Append(text);
                    rawBuffer.Length = 0;
                }
                lastDataTick = Environment.TickCount;
                promptSearchCache = null;
                // New data turns a negative end state into -2 so the search runs again; an end
                // already found is kept.
                if (responseEnd < 0)
                {
                    responseEnd = -2;
                }
                return received;
            }
            if (received == 0)
            {
                return 0;
            }
            connected = false;
            return -1;
        }

        private bool FindResponseEnd(PromptMatcher questionPrompts)
        {
            // Stores where the current response stops in responseEnd and promptLength, and returns
            // whether an end exists. In WellKnownShell mode the marker is searched first; then the
            // Prompt pattern in Prompt mode, then question prompts. A -1 short-circuits until
            // Receive resets it.
            if (responseEnd >= 0)
            {
                return true;
            }
            if (responseEnd == -1)
            {
                return false;
            }
            if (mode == ShellMode.WellKnownShell)
            {
                if (exitMarker != null)
                {
                    int start = -1;
                    // Candidate marker starts run from 0 to limit - 1; a 20-character buffer and a
                    // 15-character marker allow starts 0 through 5.
                    int limit = buffer.Length + 1 - exitMarker.Length;
                    int lineBreaks = 0;
                    for (int d = 0; d < limit; d++)
                    {
                        if (buffer[d] == exitMarker[0])
                        {
                            start = d;
                            lineBreaks = 0;
                            for (int e = 1; e < exitMarker.Length; e++)
                            {
                                char ch = buffer[d + e];
                                // A DOS console may wrap the marker line, so CR and LF inside it
                                // are skipped and counted.
                                if (isDosShell && (ch == '\r' || ch == '\n'))
                                {
                                    lineBreaks++;
                                    continue;
                                }
                                if (ch != exitMarker[e - lineBreaks])
                                {
                                    start = -1;
                                    break;
                                }
                            }
                            if (start >= 0)
                            {
                                // In an echoing POSIX shell, a marker followed by '$' is the
                                // unexpanded suffix inside the echoed command line, so scanning
                                // continues past it.
                                if (!echoEnabled || isDosShell || lineBreaks != 0)
                                {
                                    break;
                                }
                                if (start + exitMarker.Length >= buffer.Length || buffer[start + exitMarker.Length] != '$')
                                {
                                    break;
                                }
                                start = -1;
                            }
                        }
                    }
                    if (start >= 0)
                    {
                        if (isDosShell)
                        {
                            // For DOS shells the marker is the prompt itself, with no code after
                            // it.
                            responseEnd = start;
                            promptLength = exitMarker.Length + lineBreaks;
                            promptFound = true;
                            return true;
                        }
                        // The characters after the marker up to '\n' form the exit code, and
                        // promptLength covers the marker, code and newline. For example
                        // "out\n<marker>2\n" gives responseEnd 4 and exitCode 2. Without a newline
                        // yet, the search falls through.
                        StringBuilder code = new StringBuilder();
                        for (int i = start + exitMarker.Length; i < buffer.Length; i++)
                        {
                            char ch = buffer[i];
                            if (ch != '\n')
                            {
                                code.Append(ch);
                            }
                            else
                            {
                                responseEnd = start;
                                promptLength = i + 1 - start;
                                promptFound = true;
                                if (code.Length > 0)
                                {
                                    exitCode = ParseExitCode(code.ToString());
                                }
                                return true;
                            }
                        }
                    }
                }
                // Without question prompts, the marker is the only possible end in this mode.
                if (questionPrompts == null)
                {
                    responseEnd = -1;
                    return false;
                }
            }
            // Rebuilt from the last PromptSearchLength characters; a 1500-character buffer, for
            // example, yields characters 476 to 1499.
            if (promptSearchCache == null || promptSearchCache.Length > buffer.Length)
            {
                int length = buffer.Length;
                promptSearchCache = buffer.ToString(Math.Max(length - PromptSearchLength, 0), Math.Min(length, PromptSearchLength));
            }
            if (mode == ShellMode.Prompt && promptRegex != null)
            {
                Match match = FindLastMatch(promptRegex, promptSearchCache);
                if (match != null)
                {
                    // The prompt is taken to run from the match to the end of the buffer.
                    promptLength = GetPromptLength(promptSearchCache, match.Index);
                    responseEnd = buffer.Length - promptLength;
                    lastMatchedPrompt = buffer.ToString(responseEnd, promptLength);
                    promptFound = true;
                    return true;
                }
            }
            // Line breaks are removed before question prompts are tested against the end of the
            // tail.
            promptSearchCache = promptSearchCache.Replace("\r", "");
            promptSearchCache = promptSearchCache.Replace("\n", "");
            if (questionPrompts != null && questionPrompts.EndsWithPrompt(promptSearchCache))
            {
                // A question prompt ends the response after all buffered text, with nothing to
                // skip and promptFound false.
                responseEnd = buffer.Length;
                promptLength = 0;
                promptFound = false;
                return true;
            }
            responseEnd = -1;
            return false;
        }

        private Match FindLastMatch(Regex regex, string text)
        {
            // Returns the last non-empty match, restarting one character after each match's start;
            // a zero-length match stops the scan, and empty text gives null.
            if (text.Length == 0)
            {
                return null;
            }
            Match last = null;
            Match match = regex.Match(text);
            while (match.Success && match.Length > 0)
            {
                last = match;
                match = regex.Match(text, match.Index + 1);
            }
            return last;
        }

        private int GetPromptLength(string text, int index)
        {
            // Measures from index to the end of the text. When the prompt follows a '\r', sits in
            // the later half of the text, and an identical copy ends just before it with only
            // whitespace between, the copy is included. For "xyz\n> \r> " with index 7, the copy
            // at 4 is found and 5 is returned.
            int length = text.Length - index;
            if (index > length && text[index - 1] == '\r')
            {
                string promptText = text.Substring(index);
                int previous = text.LastIndexOf(promptText, index - 1);
                if (previous >= 0)
                {
                    int end = previous + length;
                    string between = text.Substring(end, index - 1 - end);
                    if (between.Trim().Length == 0)
                    {
                        return text.Length - previous;
                    }
                }
            }
            return length;
        }

        private int TakeChar(bool holdMarker)
        {
            // An end at 0 that was only a question prompt is cleared, so reading continues past
            // it. TakeChar returns -1 at a shell prompt and -3 when the caller should wait.
            if (responseEnd == 0)
            {
                if (promptFound)
                {
                    return -1;
                }
                responseEnd = -2;
            }
            // holdMarker is passed as true only while data arrived within MarkerHoldTime, when a
            // partial marker in the buffer may still complete.
            if (holdMarker)
            {
                // Held back when the buffer is a prefix of the marker, such as "qz-0", or starts
                // with the complete marker.
                bool isMarker = true;
                for (int i = 0; i < buffer.Length; i++)
                {
                    if (i >= exitMarker.Length)
                    {
                        return -3;
                    }
                    if (buffer[i] != exitMarker[i])
                    {
                        isMarker = false;
                        break;
                    }
                }
                if (isMarker)
                {
                    return -3;
                }
            }
            // Takes the first character and shifts responseEnd to match.
            char c = buffer[0];
            buffer.Remove(0, 1);
            if (responseEnd > 0)
            {
                responseEnd--;
            }
            return c;
        }

        private string TakeText(int length)
        {
            // Reading past a shell prompt is an error; reading past a question prompt clears the
            // end instead.
            if (responseEnd >= 0 && responseEnd < length)
            {
                if (promptFound)
                {
                    throw new TerminalException(TerminalExceptionStatus.ProcessingError, "Unable to process response.");
                }
                responseEnd = -2;
            }
            string text = buffer.ToString(0, length);
            buffer.Remove(0, length);
            if (responseEnd > 0)
            {
                responseEnd -= length;
            }
            return text;
        }

        private void SkipPrompt()
        {
            // Valid only when the response has been consumed up to its end; drops the prompt or
            // marker line.
            if (responseEnd != 0)
            {
                throw new TerminalException(TerminalExceptionStatus.ProcessingError, "Unable to process response.");
            }
            buffer.Remove(0, promptLength);
            responseEnd = -2;
        }

        /// <summary>
        /// Reads a single character of the response.
        /// </summary>
        /// <returns>The character read, or <see cref="F:Rebex.TerminalEmulation.Shell.EndOfResponse"/> if there is no more data to read.</returns>
        public char ReadChar()
        {
            BeginOperation();
            try
            {
                // Returns one character at a time, collapsing "\r\n" into '\n' through
                // pendingChar, and returns EndOfResponse at the prompt or after a disconnect with
                // an empty buffer.
                lastDataTick = Environment.TickCount;
                while (true)
                {
                    // A character held behind a lone '\r' is returned now.
                    if (pendingChar != EndOfResponse && pendingChar != '\r')
                    {
                        char pending = pendingChar;
                        pendingChar = EndOfResponse;
                        return pending;
                    }
                    int received = Receive(true);
                    if (received < 0 && buffer.Length == 0)
                    {
                        return EndOfResponse;
                    }
                    if (received > 0)
                    {
                        lastDataTick = Environment.TickCount;
                    }
                    FindResponseEnd(null);
                    if (buffer.Length > 0)
                    {
                        int c;
                        if (mode != ShellMode.Prompt)
                        {
                            // In marker modes, text that may still become the marker is held while
                            // data arrived within MarkerHoldTime; -3 means sleep briefly and
                            // retry.
                            c = TakeChar(exitMarker != null && Environment.TickCount - lastDataTick <= MarkerHoldTime);
                            if (c == -3)
                            {
                                Thread.Sleep(1);
                                continue;
                            }
                        }
                        else
                        {
                            c = TakeChar(false);
                            if (c == '\n' && buffer.Length < 32 && responseEnd < 0)
                            {
                                Thread.Sleep(LineWait);
                            }
                        }
                        // A '\r' is held to see whether '\n' follows.
                        if (c == '\r')
                        {
                            pendingChar = '\r';
                            continue;
                        }
                        // A held '\r' resolves as follows: "\r\n", or '\r' at the response end,
                        // yields '\n'; any other character yields '\r' and is itself held for the
                        // next call.
                        if (pendingChar == '\r')
                        {
                            if (c == -1)
                            {
                                pendingChar = EndOfResponse;
                                c = '\n';
                            }
                            else if (c == '\n')
                            {
                                pendingChar = EndOfResponse;
                            }
                            else
                            {
                                pendingChar = (char)c;
                                c = '\r';
                            }
                        }
                        return (char)c;
                    }
                    // The timeout applies only when nothing was received and no character was
                    // available.
                    if (received == 0 && timeout > 0 && Environment.TickCount - lastDataTick > timeout)
                    {
                        throw new TerminalException(TerminalExceptionStatus.Timeout, "Response reading timed out.");
                    }
                    Thread.Sleep(0);
                }
            }
            finally
            {
                EndOperation();
            }
        }

        private string ReadResponse(bool line, params string[] questionPrompts)
        {
            // Non-exclusive, so it can run inside an operation already begun, such as SendCommand;
            // stripping and prompt search stay on.
            string response = ReadCore(line, false, true, false, questionPrompts);
            return NormalizeResponse(response, line);
        }

        private string ReadResponse(bool line, bool exclusive, params string[] questionPrompts)
        {
            string response = ReadCore(line, exclusive, true, false, questionPrompts);
            return NormalizeResponse(response, line);
        }

        private string ReadResponse(bool line, bool exclusive, bool strip, bool skipPromptSearch, params string[] questionPrompts)
        {
            string response = ReadCore(line, exclusive, strip, skipPromptSearch, questionPrompts);
            return NormalizeResponse(response, line);
        }

        private string ReadCore(bool line, bool exclusive, bool strip, bool skipPromptSearch, params string[] questionPrompts)
        {
            // Prompt mode needs a pattern or question prompts to find an end, unless the search is
            // skipped.
            if (mode == ShellMode.Prompt && prompt == null && (questionPrompts == null || questionPrompts.Length == 0) && !skipPromptSearch)
            {
                throw new InvalidOperationException("Cannot perform operation, please specify the Prompt property first.");
            }
            if (exclusive)
            {
                BeginOperation();
            }
            try
            {
                // The response was already read up to its end.
                if (responseEnd == 0)
                {
                    return null;
                }
                PromptMatcher matcher = PromptMatcher.Create(options, questionPrompts);
                lastDataTick = Environment.TickCount;
                // Kept across loop passes, so each buffered character is checked for a newline
                // only once.
                int position = 0;
                while (true)
                {
                    int received = Receive(strip);
                    if (received < 0 && buffer.Length == 0)
                    {
                        return null;
                    }
                    // With skipPromptSearch no end is ever found, so only a newline, a disconnect
                    // or the timeout finishes the read.
                    bool found = !skipPromptSearch && FindResponseEnd(matcher);
                    if (found)
                    {
                        int wait = promptFound ? ExitMarkerWait : PromptWait;
                        // An apparent end is accepted only if no data follows within the wait;
                        // otherwise it was part of the output and the search restarts.
                        if (channel.Poll(wait * 1000) > 0)
                        {
                            responseEnd = -2;
                            continue;
                        }
                    }
                    if (!line)
                    {
                        if (found)
                        {
                            return TakeText(responseEnd);
                        }
                    }
                    else
                    {
                        // The end lies before the scan position; an end at 0 means no text is left
                        // before the prompt.
                        if (found && responseEnd < position)
                        {
                            if (responseEnd == 0)
                            {
                                return null;
                            }
                            return TakeText(responseEnd);
                        }
                        // Returns up to and including the first '\n', or up to the end if that
                        // comes first.
                        for (; position < buffer.Length; position++)
                        {
                            if (position == responseEnd)
                            {
                                if (position == 0)
                                {
                                    return null;
                                }
                                return TakeText(position);
                            }
                            if (buffer[position] == '\n')
                            {
                                return TakeText(position + 1);
                            }
                        }
                        // A question prompt without a newline is returned as the last line.
                        if (found && !promptFound && responseEnd == buffer.Length)
                        {
                            return TakeText(responseEnd);
                        }
                    }
                    // After a disconnect, everything left is returned.
                    if (received < 0)
                    {
                        return TakeText(buffer.Length);
                    }
                    if (received == 0)
                    {
                        if (timeout > 0 && Environment.TickCount - lastDataTick > timeout)
                        {
                            throw new TerminalException(TerminalExceptionStatus.Timeout, "Response reading timed out.");
                        }
                        Thread.Sleep(0);
                    }
                }
            }
            finally
            {
                if (exclusive)
                {
                    EndOperation();
                }
            }
        }

        /// <summary>
        /// Reads the whole response until a prompt or one of the question prompts is found.
        /// </summary>
        /// <param name="questionPrompts">Additional prompts that end the response.</param>
        /// <returns>The response, or null if there is no more data.</returns>
        public string ReadAll(params string[] questionPrompt)
        {
            // Exclusive read up to the prompt or marker; any of the given question prompts also
            // ends it.
            return ReadResponse(false, true, questionPrompt);
        }

        /// <summary>
        /// Reads a single line of the response.
        /// </summary>
        /// <param name="questionPrompts">Additional prompts that end the response.</param>
        /// <returns>The line read, or null if there is no more data.</returns>
        public string ReadLine(params string[] questionPrompt)
        {
            // Exclusive read of one line, which also stops at the prompt or a question prompt.
            return ReadResponse(true, true, questionPrompt);
        }

        /// <summary>
        /// Reads the whole response until a prompt is found.
        /// </summary>
        /// <returns>The response, or null if there is no more data.</returns>
        public string ReadAll()
        {
            return ReadResponse(false, true, null);
        }

        /// <summary>
        /// Reads a single line of the response.
        /// </summary>
        /// <returns>The line read, or null if there is no more data.</returns>
        public string ReadLine()
        {
            return ReadResponse(true, true, null);
        }

        /// <summary>
        /// Sends a break signal to the shell.
        /// </summary>
        /// <param name="breakLength">Length of the break.</param>
        public void SendBreak(int breakLength)
        {
            // Passed to the channel unchanged.
            channel.SendBreak(breakLength);
        }

        private string NormalizeResponse(string response, bool line)
        {
            if (response == null)
            {
                return null;
            }
            // CRLF becomes LF. Line reads drop one trailing '\n', and whole responses lose
            // trailing '\r'; for example "a\r\nb\r" becomes "a\nb".
            response = response.Replace("\r\n", "\n");
            if (line)
            {
                if (response[response.Length - 1] == '\n')
                {
                    response = response.Substring(0, response.Length - 1);
                }
            }
            else
            {
                response = response.TrimEnd('\r');
            }
            return response;
        }
    }
}
