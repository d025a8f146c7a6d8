namespace Rebex.Net
{
    using System;
    using System.IO;
    using Rebex.Mime.Util;

    internal class DotUnstuffingStream : LineStream
    {
        private readonly Stream output;
        private long transferredBytes;
        private bool transferredTerminatingSequence;
        private bool terminateWithoutLoop;
        private bool convertLineEndings;
        private bool checkStart = true;

        public DotUnstuffingStream(Stream output)
        {
            this.output = output;
        }

        public bool ConvertLineEndings
        {
            get { return this.convertLineEndings; }
            set { this.convertLineEndings = value; }
        }

        public long TransferredBytes
        {
            get { return this.transferredBytes; }
        }

        public bool TransferredTerminatingSequence
        {
            get { return this.transferredTerminatingSequence; }
        }

        public bool MaxBytesTransferred
        {
            get { return this.terminateWithoutLoop; }
        }

        public override void Close()
        {
            base.Close();
            // The wrapped output is closed as well, so it must not be reused afterwards.
            this.output.Close();
        }

        public void UnsetEndOfData()
        {
            this.transferredTerminatingSequence = false;
        }

        protected override void ProcessLine(byte[] buffer, int offset, int count, Boolean end)
        {
            // Any data arriving after the end marker raises the flag MaxBytesTransferred reports.
            if (this.transferredTerminatingSequence)
            {
                this.terminateWithoutLoop = true;
            }

            // Each CR ends a line: earlier bytes are written with CRLF appended, the CR is
            // dropped, and the rest is rescanned. "ab\rcd" writes "ab\r\n", then handles "cd".
            if (this.convertLineEndings)
            {
                for (var i = 0; i < count; i++)
                {
                    if (buffer[offset + i] == 13)
                    {
                        ProcessLine(buffer, offset, i, true);
                        i++;
                        offset += i;
                        count -= i;

                        if (count == 0)
                        {
                            return;
                        }

                        // -1 so the loop increment restarts the scan at the new offset.
                        i = -1;
                    }
                }
            }

            // At a line start a lone dot marks end of data and writes nothing; any other leading
            // dot is dropped. "..x" with end set writes ".x\r\n", adding 4 to TransferredBytes.
            if (this.checkStart && count > 0 && buffer[offset] == 46)
            {
                if (count == 1)
                {
                    this.transferredTerminatingSequence = true;
                    this.terminateWithoutLoop = false;
                    
                    this.checkStart = end;
                    
                    return;
                }
                
                offset++;
                count--;
            }

            // The next chunk starts a line only if this one ended one.
            this.checkStart = end;
            this.output.Write(buffer, offset, count);
            this.transferredBytes += count;

            if (end)
            {
                this.output.WriteByte(13);
                this.output.WriteByte(10);
                this.transferredBytes += 2;
            }
        }
    }
}
