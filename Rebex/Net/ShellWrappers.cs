/*
 * Adapts an SSH channel to the terminal-emulation Shell and ShellChannel types. ShellWrapped
 * builds a ShellChannelWrapped around the channel and hands it to the Shell base, which then reads
 * and writes through it. ShellChannelWrapped forwards data, polling, terminal size and break
 * requests to the channel, and logs each send and receive through the Ssh object. It keeps its own
 * closed flag, so only the first of Close or Dispose acts on the channel.
 */
using Rebex.TerminalEmulation;

namespace Rebex.Net
{
    internal class ShellWrapped : Shell
    {
        /// <summary>
        /// Uses the three-argument ShellChannelWrapped constructor, which passes null terminal
        /// options, so SendBreak on these shells always takes its default branch.
        /// </summary>
        internal ShellWrapped(Ssh ssh, SshChannel channel, ShellChannelOptions options)
            : base(new ShellChannelWrapped(ssh, channel, options))
        {
        }

        /// <summary>
        /// Gives code in this assembly access to the base class's DetectKnownShell.
        /// </summary>
        internal void DetectKnownShellInternal()
        {
            DetectKnownShell();
        }
    }

    internal class ShellChannelWrapped : ShellChannel
    {
        public const string DefaultTerminalType = "vt100";
        public const int DefaultWidth = 80;
        public const int DefaultHeight = 25;

        private Ssh _ssh;
        private SshSession _session;
        private SshChannel _channel;
        private bool _closed;
        private readonly ShellChannelOptions _options;
        private readonly TerminalOptions _terminalOptions;

        internal ShellChannelWrapped(Ssh ssh, SshChannel channel, ShellChannelOptions options)
            : this(ssh, channel, options, null)
        {
        }

        /// <summary>
        /// The session is read from ssh.Session once, here; KeepAlive later uses this captured
        /// session rather than reading it again.
        /// </summary>
        internal ShellChannelWrapped(Ssh ssh, SshChannel channel, ShellChannelOptions options, TerminalOptions terminalOptions)
        {
            _ssh = ssh;
            _session = ssh.Session;
            _channel = channel;
            _options = options;
            _terminalOptions = terminalOptions;
        }

        /// <summary>
        /// One-byte sequences that SendBreak writes as ordinary data for the ControlC, ControlX and
        /// ControlZ break settings.
        /// </summary>
        private static readonly byte[] BreakSequenceC = { 0x03 };
        private static readonly byte[] BreakSequenceX = { 0x18 };
        private static readonly byte[] BreakSequenceZ = { 0x1a };

        public override ShellChannelOptions Options
        {
            get { return _options; }
        }

        public override int Available
        {
            get { return _channel.GetAvailable(); }
        }

        public override bool Connected
        {
            get
            {
                // Buffered data counts as connected even after the channel or this wrapper has
                // closed, so a reader can still drain the remaining output.
                if (_channel.GetAvailable() > 0)
                    return true;
                return _channel.State == SshChannelState.Connected && !_closed;
            }
        }

        public override int ExitCode
        {
            get
            {
                var status = _channel.ExitStatus;
                // Reports 0 while the channel holds no exit status, so 0 alone does not tell a
                // finished command from one still running.
                return status == null ? 0 : (int)status.ExitCode;
            }
        }

        public override int TerminalWidth
        {
            get { return _channel.TerminalWidth; }
        }

        public override int TerminalHeight
        {
            get { return _channel.TerminalHeight; }
        }

        public override ShellChannelState GetConnectionState()
        {
            // Poll and this method lock the same channel object, so their checks of buffered count
            // and state do not interleave.
            lock (_channel)
            {
                if (_channel.GetAvailable() > 0)
                    return ShellChannelState.Connected;

                if (_channel.State == SshChannelState.Connected && !_closed)
                    return ShellChannelState.Connected;

                return ShellChannelState.NotConnected;
            }
        }

        public override PollResult Poll(int microSeconds)
        {
            lock (_channel)
            {
                // A readable channel with nothing buffered is reported as Closed; a channel that
                // is not readable within the timeout gives NoData.
                if (!_channel.Poll(microSeconds, SocketSelectMode.SelectRead))
                    return PollResult.NoData;
                if (_channel.Available > 0)
                    return PollResult.DataAvailable;
                return PollResult.Closed;
            }
        }

        public override int Send(byte[] buffer, int offset, int count)
        {
            int sent = _channel.Send(buffer, offset, count);
            // Both log entries use the count actually sent, and the verbose one dumps only those
            // bytes.
            _ssh.WriteLog(LogLevel.Debug, "Info", "Sent {0} bytes of data.", sent);
            _ssh.WriteLog(LogLevel.Verbose, "Info", "Sent data: ", buffer, offset, sent);
            return sent;
        }

        public override int Receive(byte[] buffer, int offset, int count)
        {
            int received = _channel.Receive(buffer, offset, count);
            _ssh.WriteLog(LogLevel.Debug, "Info", "Received {0} bytes of data.", received);
            _ssh.WriteLog(LogLevel.Verbose, "Info", "Received data: ", buffer, offset, received);
            return received;
        }

        public override void SetTerminalSize(int width, int height)
        {
            _channel.SetTerminalSize(width, height);
            _ssh.WriteLog(LogLevel.Debug, "Info", "Set terminal size to {0}x{1}.", width, height);
        }


        public override void SendBreak(int breakLength)
        {
            // With no terminal options, BreakSequence.Default is used, which matches no case and
            // so falls to the channel's own break with breakLength.
            var breakSequence = _terminalOptions == null
                                    ? BreakSequence.Default
                                    : _terminalOptions.BreakSequence;

            switch (breakSequence)
            {
                case BreakSequence.ControlC:
                    Send(BreakSequenceC, 0, BreakSequenceC.Length);
                    break;

                case BreakSequence.ControlX:
                    int sent = Send(BreakSequenceX, 0, BreakSequenceX.Length);
                    break;

                case BreakSequence.ControlZ:
                    int sent2 = Send(BreakSequenceZ, 0, BreakSequenceZ.Length);
                    break;

                default:
                    _channel.SendBreak(breakLength);
                    break;
            }
        }


        public override void KeepAlive()
        {
            _session.KeepAlive();
        }

        public override bool TreatExtendedDataAsNormal
        {
            get { return _channel.ExtendedDataMode == SshChannelExtendedDataMode.TreatAsNormalData; }
            set
            {
                // False selects Discard, so extended data is then dropped; the getter reports true
                // only for TreatAsNormalData.
                if (value)
                    _channel.ExtendedDataMode = SshChannelExtendedDataMode.TreatAsNormalData;
                else
                    _channel.ExtendedDataMode = SshChannelExtendedDataMode.Discard;
            }
        }

        public override void Close()
        {
            // Close closes the channel while Dispose shuts it down; whichever runs first sets
            // _closed and the other then returns without touching the channel.
            if (_closed)
                return;

            if (_channel != null)
                _channel.Close();
            _closed = true;
        }
        public override void Dispose()
        {
            if (_closed)
                return;

            if (_channel != null)
                _channel.Shutdown();
            _closed = true;
        }
    }
}
