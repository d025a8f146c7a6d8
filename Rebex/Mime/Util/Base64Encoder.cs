/*
 * Write-only stream that base64-encodes data into the inner stream as lines of at most 76
 * characters, each followed by CRLF. Input is cut into 57-byte groups, which encode to exactly 76
 * characters without padding. A shorter leftover waits in buffer until more data fills it, or
 * until Close encodes it as a final, padded line.
 */
using System;
using System.IO;
using System.Text;

namespace Rebex.Mime.Util
{
	/// <summary>
	/// Encodes data written to it to base64 lines.
	/// </summary>
	/// <exclude />
	internal class Base64Encoder : System.IO.Stream
	{
        private const int LineLength = 76;
        private readonly System.IO.Stream inner;
        private readonly byte[] buffer;
        /// <summary>
        /// Bytes waiting in buffer, from 0 to 56 between calls.
        /// </summary>
        private int buffered;
        public static readonly byte[] LineBreak = new byte[]
        {
            13,
            10
        };
        public Base64Encoder(System.IO.Stream inner)
        {
            if (inner == null)
            {
                throw new System.ArgumentNullException("inner");
            }
            this.inner = inner;
            this.buffer = new byte[57];
        }
        public override bool CanRead
        {
            get
            {
                return false;
            }
        }
        public override bool CanSeek
        {
            get
            {
                return false;
            }
        }
        public override bool CanWrite
        {
            get
            {
                return this.inner.CanWrite;
            }
        }
        /// <summary>
        /// Reports the inner stream's length, which leaves out bytes still buffered here.
        /// </summary>
        public override long Length
        {
            get
            {
                return this.inner.Length;
            }
        }
        public override long Position
        {
            get
            {
                throw new System.NotSupportedException();
            }
            set
            {
                throw new System.NotSupportedException();
            }
        }
        /// <summary>
        /// Close is the only place a partial group is encoded; the inner stream is closed
        /// afterwards.
        /// </summary>
        public override void Close()
        {
            if (this.buffered > 0)
            {
                this.FlushBuffer();
            }
            this.inner.Close();
        }
        /// <summary>
        /// Passes through to the inner stream; bytes still buffered are not encoded here.
        /// </summary>
        public override void Flush()
        {
            this.inner.Flush();
        }
        public override int Read(byte[] buffer, int offset, int count)
        {
            throw new System.NotSupportedException();
        }
        public override long Seek(long offset, System.IO.SeekOrigin origin)
        {
            throw new System.NotSupportedException();
        }
        public override void SetLength(long v)
        {
            throw new System.NotSupportedException();
        }
        /// <summary>
        /// Tops up a partial buffer first and returns if it is still short. It then encodes whole
        /// 57-byte groups straight from the caller's array and keeps the remainder. For example,
        /// with 50 bytes buffered, writing 100 bytes uses 7 to finish one line and encodes one more
        /// group of 57 from the array, leaving 36 buffered.
        /// </summary>
        public override void Write(byte[] buffer, int offset, int count)
        {
            if (this.buffered > 0)
            {
                int num = this.buffer.Length - this.buffered;
                if (count < num)
                {
                    num = count;
                }
                System.Array.Copy(buffer, offset, this.buffer, this.buffered, num);
                this.buffered += num;
                offset += num;
                count -= num;
                if (this.buffered == this.buffer.Length)
                {
                    this.FlushBuffer();
                }
                else
                {
                    return;
                }
            }
            while (count >= this.buffer.Length)
            {
                this.EncodeLine(buffer, offset, this.buffer.Length);
                offset += this.buffer.Length;
                count -= this.buffer.Length;
            }
            if (count > 0)
            {
                System.Array.Copy(buffer, offset, this.buffer, 0, count);
                this.buffered = count;
            }
        }
        private void FlushBuffer()
        {
            int count = this.buffered;
            this.buffered = 0;
            this.EncodeLine(this.buffer, 0, count);
        }
        /// <summary>
        /// Each call writes one line. A 57-byte group gives 76 characters; a shorter final group
        /// gives fewer characters, with '=' padding from Convert.ToBase64String.
        /// </summary>
        private void EncodeLine(byte[] data, int offset, int count)
        {
            string s = System.Convert.ToBase64String(data, offset, count);
            byte[] bytes = EncodingTools.ASCII.GetBytes(s);
            this.inner.Write(bytes, 0, bytes.Length);
            this.inner.Write(Base64Encoder.LineBreak, 0, Base64Encoder.LineBreak.Length);
        }
	}
}
