using System;
using System.IO;
using System.Threading;

namespace Rebex.TerminalEmulation
{
    [System.Runtime.InteropServices.ComVisible(false)]
    public class FileTransfers
    {
        internal const int D = 100;

        private readonly VMO terminal;

        private readonly IShellChannelWriter output;

        private readonly IShellChannelReader input;

        private readonly IShellChannelSettings settings;

        /// <summary>
        /// Last transfer started; nothing here clears it, so IsTransferInProgress depends on its
        /// IsFinished flag and a finished transfer does not block a new one.
        /// </summary>
        private PXO currentTransfer;

        private int timeout;

        /// <summary>
        /// Environment.TickCount value stored by YC; OC measures elapsed time from it.
        /// </summary>
        private int lastActivityTick;

        private bool enableStreaming;

        private FileTransferBlockSize blockSize;

        internal IShellChannelSettings V
        {
            get
            {
                return this.settings;
            }
        }

        /// <devdoc>
        /// Occurs when the progress of a file transfer has changed.
        /// </devdoc>
        public event EventHandler<FileTransferProgressChangedEventArgs> TransferProgressChanged;

        internal bool Z
        {
            get
            {
                // True when at least one handler is subscribed, so callers can skip building
                // progress arguments.
                return this.TransferProgressChanged != null;
            }
        }

        internal void I(object sender, FileTransferProgressChangedEventArgs e)
        {
            // The delegate is copied first so an unsubscribe on another thread between the null
            // check and the call cannot lead to invoking null.
            EventHandler<FileTransferProgressChangedEventArgs> transferProgressChanged = this.TransferProgressChanged;
            if (transferProgressChanged != null)
            {
                transferProgressChanged(sender, e);
            }
        }

        /// <devdoc>
        /// Gets the terminal host.
        /// </devdoc>
        public ITerminal Terminal
        {
            get
            {
                return this.terminal;
            }
        }

        /// <devdoc>
        /// Gets or sets the amount of time to wait for a response, in milliseconds.
        /// </devdoc>
        public int Timeout
        {
            get
            {
                return this.timeout;
            }

            set
            {
                // Accepted input is -1 or greater; anything lower throws.
                if (value < -1)
                {
                    throw ArgumentExceptionHelper.CY("value", (object)value, "Timeout is out of range of valid values.");
                }

                // Zero and -1 both mean no limit and are stored as -1, which OC ignores because it
                // only checks positive values. Positive values under one second are raised, so 500
                // becomes 1000 while 60000 stays 60000.
                if (value < 1)
                {
                    value = -1;
                }
                else if (value < 1000)
                {
                    value = 1000;
                }

                this.timeout = value;
            }
        }

        public bool EnableStreaming
        {
            get
            {
                return this.enableStreaming;
            }

            set
            {
                this.enableStreaming = value;
            }
        }

        /// <devdoc>
        /// File transfer block size
        /// </devdoc>
        public FileTransferBlockSize BlockSize
        {
            get
            {
                return this.blockSize;
            }

            set
            {
                this.blockSize = value;
            }
        }

        private bool IsTransferInProgress
        {
            get
            {
                if (this.currentTransfer != null)
                {
                    return !this.currentTransfer.IsFinished;
                }

                return false;
            }
        }

        internal bool M(ConsoleKeyInfo keyInfo)
        {
            // With no active transfer every key passes through.
            if (!this.IsTransferInProgress)
            {
                return true;
            }

            // During a transfer only Ctrl+X with no other modifier is accepted; Ctrl+Shift+X fails
            // this equality test and is rejected like every other key.
            if (keyInfo.Modifiers == ConsoleModifiers.Control)
            {
                return keyInfo.Key == ConsoleKey.X;
            }

            return false;
        }

        internal FileTransfers(VMO terminal, IShellChannelWriter output, IShellChannelReader input, IShellChannelSettings settings)
        {
            this.terminal = terminal;
            this.output = output;
            this.input = input;
            this.settings = settings;
            // Default of 60 seconds, assigned directly instead of through the setter.
            this.timeout = 60000;
        }

        /// <devdoc>
        /// Starts a file download and returns the receiver that performs it.
        /// </devdoc>
        public FileReceiver StartReceiver()
        {
            return this.CreateReceiver(LCA.D);
        }

        private FileReceiver CreateReceiver(LCA protocol)
        {
            switch (protocol)
            {
                case LCA.D:
                    if (this.IsTransferInProgress)
                    {
                        throw new TerminalException(TerminalExceptionStatus.OperationFailure, "Cannot start file transfer while another file transfer is still in progress.");
                    }
                    this.terminal.Scripting.OW();
                    // On success the receiver takes ownership of this disposable; every failure
                    // path below disposes it before rethrowing.
                    IDisposable disposable = this.terminal.Scripting.IC(true);
                    try
                    {
                        // Any unread data still buffered in the reader blocks the start; the
                        // caller must consume it first.
                        if (this.input.OC > 0)
                        {
                            throw new TerminalException(TerminalExceptionStatus.OperationFailure, "Cannot start file transfer, make sure you processed all incoming data first.");
                        }
                        this.AC(LogLevel.Information, "StartReceiver({0}) [StreamMode={1}]", ZCA.D(protocol), this.EnableStreaming);
                        FileReceiver receiver = new FileReceiver(this, this.output, this.input, disposable);
                        this.currentTransfer = receiver;
                        return receiver;
                    }
                    catch
                    {
                        disposable.Dispose();
                        throw;
                    }
                // LCA.D is the only protocol value handled; any other throws.
                default:
                    throw ArgumentExceptionHelper.CY("protocol", (object)protocol, "Argument is out of range of valid values.");
            }
        }

        /// <devdoc>
        /// Starts a file upload and returns the sender that performs it.
        /// </devdoc>
        public FileSender StartSender()
        {
            return this.WC(LCA.D);
        }

        /// <summary>
        /// Same order as CreateReceiver: busy check, OW, IC(true), pending-input check, then the
        /// disposable passes to the sender.
        /// </summary>
        internal FileSender WC(LCA protocol)
        {
            if (this.IsTransferInProgress)
            {
                throw new TerminalException(TerminalExceptionStatus.OperationFailure, "Cannot start file transfer while another file transfer is still in progress.");
            }
            this.terminal.Scripting.OW();
            IDisposable disposable = this.terminal.Scripting.IC(true);
            try
            {
                if (this.input.OC > 0)
                {
                    throw new TerminalException(TerminalExceptionStatus.OperationFailure, "Cannot start file transfer, make sure you processed all incoming data first.");
                }
                this.AC(LogLevel.Information, "StartSender({0}) [BlockSize={1}]", ZCA.D(protocol), this.BlockSize);
                FileSender sender = new FileSender(this, this.output, this.input, disposable);
                this.currentTransfer = sender;
                return sender;
            }
            catch
            {
                disposable.Dispose();
                throw;
            }
        }

        internal void YC()
        {
            this.lastActivityTick = System.Environment.TickCount;
        }

        internal void OC()
        {
            // With Timeout 1000 and a stamp of 5000, a tick of 6001 gives 1001 elapsed and throws,
            // while 6000 does not. Unchecked int subtraction keeps the difference right across a
            // TickCount wraparound.
            if (this.Timeout > 0 && System.Environment.TickCount - this.lastActivityTick > this.Timeout)
            {
                throw new TerminalException(TerminalExceptionStatus.Timeout, "Response reading timed out.");
            }
        }

        internal void AC(LogLevel level, string format, params object[] args)
        {
            ILogWriterProvider eR = this.terminal.ER;
            ILogWriter writer = (eR == null) ? null : eR.LogWriter;
            if (writer != null)
            {
                // Logs only when a provider and writer exist and the requested level is
                // numerically at or above the writer's level.
                if ((int)writer.Level <= (int)level)
                {
                    this.terminal.SR(level, "FileTransferring", format, args);
                }
            }
        }

        /// <summary>
        /// Wraps an Action as an IDisposable; each Dispose call runs the action again, since
        /// nothing records an earlier call.
        /// </summary>
        internal class IXO : IDisposable
        {
            private readonly Action D;

            public IXO(Action action)
            {
                this.D = action;
            }

            void IDisposable.Dispose()
            {
                this.D();
            }
        }
    }
}
