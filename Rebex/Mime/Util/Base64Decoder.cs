/*
 * Write-only stream that keeps only base64 alphabet characters from the bytes written to it. It
 * buffers them in a 1024-character array and decodes each full buffer into the inner stream.
 * Padding '=' and every other non-alphabet byte are dropped on input, and DecodeBuffer re-pads the
 * last partial group when Close runs. Close must be called to emit the final bytes.
 */
using System;
using System.IO;

namespace Rebex.Mime.Util
{
	/// <summary>
	/// Decodes base64 data written to it into an inner stream.
	/// </summary>
	/// <exclude />
	internal class Base64Decoder : System.IO.Stream
	{
        private readonly System.IO.Stream inner;
        private readonly bool closeInner;

        /// <summary>
        /// Count of characters waiting in buffer. 1024 is a multiple of 4, so a full buffer decodes
        /// with no padding.
        /// </summary>
        private int length;
        private readonly char[] buffer = new char[1024];

        public Base64Decoder(System.IO.Stream inner, bool closeInner)
        {
            if (inner == null)
            {
                throw new System.ArgumentNullException("inner");
            }
            this.inner = inner;
            this.closeInner = closeInner;
        }
        public override void Flush()
        {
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
                return true;
            }
        }
        public override long Length
        {
            get
            {
                throw new System.NotSupportedException();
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
        /// Decodes what is left, then closes the inner stream if closeInner was given; otherwise it
        /// only flushes it.
        /// </summary>
        public override void Close()
        {
            this.DecodeBuffer();
            if (this.closeInner)
            {
                this.inner.Close();
                return;
            }
            this.inner.Flush();
        }
        /// <summary>
        /// Works byte by byte: whitespace, byte 33 and '=' (61) are skipped, as is anything outside
        /// the base64 alphabet.
        /// </summary>
        public override void Write(byte[] buffer, int offset, int count)
        {
            while (count > 0)
            {
                byte value = buffer[offset];
                offset++;
                count--;
                if (!IsIgnored(value) && value != 61 && IsBase64Char(value))
                {
                    this.buffer[this.length] = (char)value;
                    this.length++;
                    if (this.length >= this.buffer.Length)
                    {
                        this.DecodeBuffer();
                    }
                }
            }
        }
        /// <summary>
        /// Pads the pending characters to a multiple of 4 before decoding. With 7 left, one '=' is
        /// added, giving 5 bytes. With 6 left, two are added, giving 4 bytes. With 5 left, num is
        /// 3, so one 'M' and two '=' are added; the 8 characters decode to 4 bytes. A
        /// FormatException becomes a MimeException with status MessageParserError.
        /// </summary>
        private void DecodeBuffer()
        {
            if (this.length == 0)
            {
                return;
            }
            int num = 4 - this.length % 4;
            if (num < 4)
            {
                if (num == 3)
                {
                    this.buffer[this.length] = 'M';
                    this.length++;
                    num = 2;
                }
                for (int i = 0; i < num; i++)
                {
                    this.buffer[this.length + i] = '=';
                }
                this.length += num;
            }
            byte[] array;
            try
            {
                array = System.Convert.FromBase64CharArray(this.buffer, 0, this.length);
            }
            catch (System.FormatException innerException)
            {
                throw new MimeException("Base64 decoding error.", MimeExceptionStatus.MessageParserError, innerException);
            }
            this.inner.Write(array, 0, array.Length);
            this.length = 0;
        }
        private static bool IsIgnored(byte value)
        {
            byte b = value;
            switch (b)
            {
                case 9:
                case 10:
                case 13:
                case 32:
                case 33:
                    return true;
                default:
                    return false;
            }
        }
        /// <summary>
        /// The standard base64 alphabet: '+', '/', lower and upper case letters, and digits.
        /// </summary>
        private static bool IsBase64Char(byte value)
        {
            return value == 43 || value == 47 || (value >= 97 && value <= 122) || (value >= 65 && value <= 90) || (value >= 48 && value <= 57);
        }
	}
}
