using System;
using System.IO;
using System.Text;

namespace Rebex.TerminalEmulation
{
    /// <summary>
    /// Links the emulator to a ShellChannel. It buffers received bytes, decodes them into a
    /// character queue, and sends text or bytes back. syncRoot guards the receive state, while
    /// sendBuffer is the lock for outgoing calls.
    /// </summary>
    internal class ShellChannelAdapter : IShellChannelWriter, IShellChannelReader, IShellChannelSettings
    {
        private readonly object syncRoot;
        private readonly byte[] byteBuffer;
        private readonly char[] charBuffer;
        private int byteCount;
        private bool hasPutBack;
        private readonly MemoryStream sendBuffer;
        private readonly StringBuilder charQueue;
        private int charIndex;
        private ShellChannel channel;
        private TerminalOptions options;
        private DecodingMode decodingMode;
        private Encoding encoding;
        private System.Text.Decoder decoder;
        private int? exitCode;

        public ShellChannelAdapter()
        {
            this.syncRoot = new object();
            // The first byteCount bytes of this buffer are pending input. These are put-back bytes
            // or the start of an incomplete multi-byte sequence.
            this.byteBuffer = new byte[32768];
            // 256 entries, so the single-byte mode can index it by any byte value.
            this.charBuffer = new char[256];
            this.sendBuffer = new MemoryStream(4);
            this.charQueue = new StringBuilder();
            ((IShellChannelReader)this).UpdateEncoding();
        }

        public bool IsBound
        {
            get
            {
                return this.channel != null;
            }
        }

        public ShellChannel Channel
        {
            get
            {
                return this.channel;
            }
        }

        public bool Connected
        {
            get
            {
                ShellChannel shellChannel = this.channel;
                if (shellChannel != null)
                {
                    return shellChannel.Connected;
                }

                return false;
            }
        }

        bool IShellChannelSettings.ForceTelnetSendEscapeCr
        {
            get
            {
                ShellChannel shellChannel = this.channel;
                if (shellChannel != null)
                {
                    return shellChannel.ForceTelnetSendEscapeCr;
                }

                return false;
            }

            set
            {
                ShellChannel shellChannel = this.channel;
                if (shellChannel != null)
                {
                    shellChannel.ForceTelnetSendEscapeCr = value;
                }
            }
        }

        /// <summary>
        /// Attaching a channel drops any pending bytes, queued characters and an earlier exit code.
        /// </summary>
        public void Bind(ShellChannel channel)
        {
            lock (this.syncRoot)
            {
                this.byteCount = 0;
                this.charQueue.Length = 0;
                this.charIndex = 0;
                this.channel = channel;
                this.exitCode = null;
            }
        }

        public TerminalOptions Options
        {
            get
            {
                return this.options;
            }
        }

        public void SetOptions(TerminalOptions options)
        {
            this.options = options;
            ((IShellChannelReader)this).UpdateEncoding();
        }

        int IShellChannelReader.PendingCount
        {
            get
            {
                // Counts undecoded work as queued characters plus one if any bytes are pending.
                // For example, a queue of 10 with index 7 and pending bytes gives 4. The raw
                // receive and put-back methods require this to be 0.
                return this.charQueue.Length - this.charIndex + ((this.byteCount != 0) ? 1 : 0);
            }
        }

        /// <summary>
        /// Returns -1 when there is no channel or the channel is closed, 0 when there is no data,
        /// and 1 when data is ready. Any other poll result closes the channel.
        /// </summary>
        public int Poll(int timeout)
        {
            lock (this.syncRoot)
            {
                if (this.channel == null)
                {
                    return -1;
                }

                switch (this.channel.Poll(timeout))
                {
                    case PollResult.NoData:
                        return 0;
                    case PollResult.DataAvailable:
                        return 1;
                    default:
                        Close();
                        return -1;
                }
            }
        }

        bool IShellChannelReader.Connected
        {
            get
            {
                lock (this.syncRoot)
                {
                    // Put-back bytes are decoded first, so they count as available characters.
                    if (this.hasPutBack)
                    {
                        int num = Receive(this.charQueue);
                    }

                    if (this.charQueue.Length > this.charIndex)
                    {
                        return true;
                    }

                    return this.Connected;
                }
            }
        }

        int IShellChannelReader.Poll(int timeout)
        {
            lock (this.syncRoot)
            {
                if (this.hasPutBack)
                {
                    int num = Receive(this.charQueue);
                }

                if (this.charQueue.Length > this.charIndex)
                {
                    return 1;
                }

                return this.Poll(timeout);
            }
        }

        public int TerminalWidth
        {
            get
            {
                ShellChannel shellChannel = this.channel;
                if (shellChannel != null)
                {
                    return shellChannel.TerminalWidth;
                }

                return 0;
            }
        }

        public int TerminalHeight
        {
            get
            {
                ShellChannel shellChannel = this.channel;
                if (shellChannel != null)
                {
                    return shellChannel.TerminalHeight;
                }

                return 0;
            }
        }

        Encoding IShellChannelReader.Encoding
        {
            get
            {
                return this.encoding;
            }
        }

        bool IShellChannelReader.UpdateEncoding()
        {
            // ASCII is used when no options are set. The comparison is by reference, so a new
            // decoder is made only when the Encoding instance changes.
            Encoding newEncoding = (this.options == null) ? EncodingTools.ASCII : this.options.Encoding;
            if (this.encoding == newEncoding)
            {
                return false;
            }

            this.encoding = newEncoding;
            this.decoder = this.encoding.GetDecoder();
            this.decodingMode = DecodingModeHelper.GetDecodingMode(this.encoding, this.charBuffer);
            return true;
        }

        bool IShellChannelReader.ReadChar(out char character, out int remaining)
        {
            lock (this.syncRoot)
            {
                // Returns the next decoded character. When the queue is empty it is reset and
                // refilled with one receive, and false means no more data.
                int num = this.charQueue.Length - this.charIndex;
                if (num == 0)
                {
                    this.charIndex = 0;
                    this.charQueue.Length = 0;
                    if (this.Receive(this.charQueue) == 0)
                    {
                        character = '\0';
                        remaining = 0;
                        return false;
                    }
                }
                else if (num < 32 && this.channel.Poll(0) == PollResult.DataAvailable)
                {
                    // Fewer than 32 characters are left and more data is ready, so consumed
                    // characters are removed and new ones appended. The queue does not shrink to
                    // one character at a time.
                    this.charQueue.Remove(0, this.charIndex);
                    this.charIndex = 0;
                    int num2 = this.Receive(this.charQueue);
                }

                character = this.charQueue[this.charIndex];
                this.charIndex++;
                remaining = this.charQueue.Length - this.charIndex;
                return true;
            }
        }

        /// <summary>
        /// Appends decoded characters to target and returns how many were appended. Pending
        /// put-back bytes are decoded without receiving from the channel.
        /// </summary>
        public int Receive(StringBuilder target)
        {
            lock (this.syncRoot)
            {
                int num;
                if (this.hasPutBack)
                {
                    this.hasPutBack = false;
                }
                else
                {
                    if (this.channel == null)
                    {
                        return 0;
                    }

                    // New data is appended after any leftover bytes from an incomplete sequence.
                    num = this.channel.Receive(this.byteBuffer, this.byteCount, this.byteBuffer.Length - this.byteCount);
                    // A zero-byte receive means the remote side has finished, so the channel is
                    // closed.
                    if (num == 0)
                    {
                        this.Close();
                        return 0;
                    }

                    this.byteCount = this.byteCount + num;
                }

                int num2 = 0;
                int i = 0;
                while (i < this.byteCount)
                {
                    switch (this.decodingMode)
                    {
                        default:
                            {
                                // Single-byte mode maps each byte through the 256-entry charBuffer
                                // table.
                                char value = this.charBuffer[this.byteBuffer[i]];
                                i++;
                                target.Append(value);
                                num2++;
                                break;
                            }
                        case DecodingMode.EncodingDecoder:
                            {
                                // Decodes in chunks of at most 256 bytes. The Decoder keeps
                                // partial sequences between calls, so nothing is held back in
                                // byteBuffer.
                                int num3 = Math.Min(this.byteCount - i, this.charBuffer.Length);
                                num = this.decoder.GetChars(this.byteBuffer, i, num3, this.charBuffer, 0);
                                target.Append(this.charBuffer, 0, num);
                                num2 += num;
                                i += num3;
                                break;
                            }
                        case DecodingMode.Utf8:
                            {
                                int num3 = this.byteBuffer[i];
                                char value;
                                if (num3 < 128)
                                {
                                    value = (char)num3;
                                    i++;
                                }
                                else
                                {
                                    // The UTF-8 lead byte sets the sequence length: 110xxxxx gives
                                    // 2, 1110xxxx gives 3, and 11110xxx gives 4. A continuation
                                    // byte or invalid lead becomes U+FFFD and consumes one byte.
                                    if ((num3 & 0xE0) == 192)
                                    {
                                        num3 = 2;
                                    }
                                    else if ((num3 & 0xF0) == 224)
                                    {
                                        num3 = 3;
                                    }
                                    else
                                    {
                                        if ((num3 & 0xF8) != 240)
                                        {
                                            value = '\ufffd';
                                            i++;
                                            target.Append(value);
                                            num2++;
                                            break;
                                        }

                                        num3 = 4;
                                    }

                                    // For an incomplete sequence, the tail bytes are moved to the
                                    // front and kept for the next receive. For example, byteCount
                                    // 10, i 8 and length 3 keeps 2 bytes.
                                    if (i + num3 - 1 >= this.byteCount)
                                    {
                                        int num4 = this.byteCount - i;
                                        Array.Copy(this.byteBuffer, i, this.byteBuffer, 0, num4);
                                        this.byteCount = num4;
                                        return num2;
                                    }

                                    num = this.encoding.GetChars(this.byteBuffer, i, num3, this.charBuffer, 0);
                                    target.Append(this.charBuffer, 0, num);
                                    num2 += num;
                                    i += num3;
                                    continue;
                                }

                                target.Append(value);
                                num2++;
                                break;
                            }
                    }
                }

                // Every byte was consumed, so nothing remains pending.
                this.byteCount = 0;
                return num2;
            }
        }

        int IShellChannelReader.Receive(byte[] buffer, int offset, int count)
        {
            lock (this.syncRoot)
            {
                // Raw bytes may be read only when nothing decoded or pending remains. Otherwise
                // data would be delivered out of order.
                if (((IShellChannelReader)this).PendingCount > 0)
                {
                    throw new InvalidOperationException("Receive method called in invalid state of the channel.");
                }

                if (this.channel == null)
                {
                    return 0;
                }

                int num = this.channel.Receive(buffer, offset, count);
                if (num == 0)
                {
                    this.Close();
                }

                return num;
            }
        }

        void IShellChannelReader.PutBack(byte[] buffer, int offset, int count)
        {
            lock (this.syncRoot)
            {
                if (((IShellChannelReader)this).PendingCount > 0)
                {
                    throw new InvalidOperationException("PutBack method called in invalid state of the channel.");
                }

                if (this.channel == null)
                {
                    return;
                }

                // Put-back data has to fit in the 32768-byte receive buffer together with bytes
                // already pending.
                if (this.byteCount + count > this.byteBuffer.Length)
                {
                    throw new InvalidOperationException("Not enough space in buffer.");
                }

                Array.Copy(buffer, offset, this.byteBuffer, this.byteCount, count);
                this.byteCount += count;
                this.hasPutBack = true;
            }
        }

        public void Send(string data)
        {
            if (data == null)
            {
                throw new ArgumentNullException("data");
            }

            ShellChannel shellChannel = this.channel;
            if (shellChannel == null)
            {
                return;
            }

            lock (this.sendBuffer)
            {
                // In Pick mode, characters U+E000 to U+E0FF are sent as their low byte, so U+E01B
                // becomes 0x1B. All other characters are encoded one at a time.
                if (this.options.FunctionKeysMode == FunctionKeysMode.Pick)
                {
                    // The stream is reused, so it is emptied before each message.
                    this.sendBuffer.SetLength(0L);
                    byte[] array = new byte[4];
                    for (int i = 0; i < data.Length; i++)
                    {
                        if (data[i] >= 57344 && data[i] <= 57599)
                        {
                            this.sendBuffer.WriteByte((byte)(data[i] & 0xFF));
                            continue;
                        }

                        int count = this.options.Encoding.GetBytes(data, i, 1, array, 0);
                        this.sendBuffer.Write(array, 0, count);
                    }

                    int num = shellChannel.Send(this.sendBuffer.GetBuffer(), 0, (int)this.sendBuffer.Length);
                }
                else
                {
                    byte[] bytes = this.options.Encoding.GetBytes(data);
                    shellChannel.Send(bytes, 0, bytes.Length);
                }
            }
        }

        public void Send(byte[] data)
        {
            if (data == null)
            {
                throw new ArgumentNullException("data");
            }

            ShellChannel shellChannel = this.channel;
            if (shellChannel == null)
            {
                return;
            }

            lock (this.sendBuffer)
            {
                int num = shellChannel.Send(data, 0, data.Length);
            }
        }

        public void Send(byte[] data, int offset, int count)
        {
            if (data == null)
            {
                throw new ArgumentNullException("data");
            }

            ShellChannel shellChannel = this.channel;
            if (shellChannel == null)
            {
                return;
            }

            lock (this.sendBuffer)
            {
                int num = shellChannel.Send(data, offset, count);
            }
        }

        /// <summary>
        /// Empty input is skipped before the public overload, which would throw on null.
        /// </summary>
        void IShellChannelWriter.Send(string data)
        {
            if (data != null && data.Length != 0)
            {
                this.Send(data);
            }
        }

        void IShellChannelWriter.Send(byte[] data, int offset, int count)
        {
            if (count != 0)
            {
                this.Send(data, offset, count);
            }
        }

        /// <summary>
        /// Closes the channel and drops buffered input. The exit code is kept only for
        /// remote-execute channels.
        /// </summary>
        public void Close()
        {
            lock (this.syncRoot)
            {
                if (this.channel == null)
                {
                    return;
                }

                this.channel.Close();
                if ((this.channel.Options & ShellChannelOptions.RemoteExecute) != 0)
                {
                    this.exitCode = this.channel.ExitCode;
                }

                this.byteCount = 0;
                this.charQueue.Length = 0;
                this.charIndex = 0;
                this.channel = null;
            }
        }

        /// <summary>
        /// Disposes the channel without reading an exit code.
        /// </summary>
        public void DisposeChannel()
        {
            lock (this.syncRoot)
            {
                if (this.channel == null)
                {
                    return;
                }

                this.channel.Dispose();
                this.byteCount = 0;
                this.charQueue.Length = 0;
                this.charIndex = 0;
                this.channel = null;
            }
        }

        public void SetTerminalSize(int width, int height)
        {
            ShellChannel shellChannel = this.channel;
            if (shellChannel != null)
            {
                lock (this.sendBuffer)
                {
                    // Runs under the send lock so that resize, break and keep-alive messages do
                    // not interleave with data sends.
                    shellChannel.SetTerminalSize(width, height);
                }
            }
        }

        public void SendBreak(int duration)
        {
            ShellChannel shellChannel = this.channel;
            if (shellChannel != null)
            {
                lock (this.sendBuffer)
                {
                    shellChannel.SendBreak(duration);
                }
            }
        }

        public void KeepAlive()
        {
            ShellChannel shellChannel = this.channel;
            if (shellChannel != null)
            {
                lock (this.sendBuffer)
                {
                    shellChannel.KeepAlive();
                }
            }
        }

        public int? ExitCode
        {
            get
            {
                return this.exitCode;
            }
        }

        public int GetExitCode(int defaultValue)
        {
            if (this.exitCode.HasValue)
            {
                return this.exitCode.Value;
            }

            return defaultValue;
        }

        public bool TreatExtendedDataAsNormal
        {
            get
            {
                ShellChannel shellChannel = this.channel;
                if (shellChannel != null)
                {
                    return shellChannel.TreatExtendedDataAsNormal;
                }

                return false;
            }

            set
            {
                ShellChannel shellChannel = this.channel;
                if (shellChannel != null)
                {
                    shellChannel.TreatExtendedDataAsNormal = value;
                }
            }
        }
    }
}
