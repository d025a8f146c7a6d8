using System;
using System.IO;

namespace Rebex.Net
{
	/// <summary>
	/// Receives the multi-line data of a POP3 response (RFC 1939, 3): removes the dot-stuffing and
	/// stops at the terminating "CRLF.CRLF", writing the message bytes to the output stream.
	/// </summary>
	internal sealed class Pop3DataStream : Stream
	{
		private readonly Stream _output;
		private bool _lineStart = true;   // the next byte starts a line
		private bool _lastCr;             // the last byte written was CR
		private int _dotState;            // 1 = a dot at line start was read, 2 = dot and CR were read
		private bool _finished;
		private bool _forced;
		private long _processed;

		public Pop3DataStream(Stream output)
		{
			_output = output;
		}

		/// <summary>
		/// Exchange 2000 may put the terminating dot after a bare LF; such a dot also ends the data.
		/// </summary>
		public bool IsExchange2000 { get; set; }

		/// <summary>
		/// Bytes taken from the server so far, the terminator included and data after it excluded.
		/// </summary>
		public long ProcessedLength { get { return _processed; } }

		/// <summary>
		/// The terminator was read.
		/// </summary>
		public bool IsFinished { get { return _finished && !_forced; } }

		/// <summary>
		/// No more data is to be read (the terminator was read or the end was forced).
		/// </summary>
		public bool IsComplete { get { return _finished; } }

		/// <summary>
		/// The data read so far ends with a whole line, so it could be a complete message.
		/// </summary>
		public bool EndPossible { get { return _lineStart && _dotState == 0; } }

		/// <summary>
		/// Ends the data where it is (for servers that omit or garble the terminator).
		/// </summary>
		public void ForceEnd()
		{
			_finished = true;
			_forced = true;
		}

		public override void Write(byte[] buffer, int offset, int count)
		{
			var data = new byte[count + 2];
			int n = 0;
			int i = offset;
			int end = offset + count;
			for (; i < end && !_finished; i++)
			{
				byte b = buffer[i];
				if (_dotState == 1)
				{
					if (b == (byte)'\r') { _dotState = 2; continue; }
					if (b == (byte)'\n' && IsExchange2000) { _finished = true; continue; }
					_dotState = 0; // a stuffed dot: dropped
				}
				else if (_dotState == 2)
				{
					if (b == (byte)'\n') { _finished = true; continue; }
					_dotState = 0;
					data[n++] = (byte)'\r';
					_lastCr = true;
					_lineStart = false;
				}
				else if (_lineStart && b == (byte)'.')
				{
					_dotState = 1;
					continue;
				}

				data[n++] = b;
				_lineStart = b == (byte)'\n' && (_lastCr || IsExchange2000);
				_lastCr = b == (byte)'\r';
			}
			_processed += i - offset;
			if (n > 0)
				_output.Write(data, 0, n);
		}

		/// <summary>
		/// Called once all data is read.
		/// </summary>
		public void Finish()
		{
			_output.Flush();
		}

		public override void Flush() { _output.Flush(); }

		public override bool CanRead { get { return false; } }
		public override bool CanSeek { get { return false; } }
		public override bool CanWrite { get { return true; } }
		public override long Length { get { return _processed; } }
		public override long Position { get { return _processed; } set { throw new NotSupportedException(); } }
		public override int Read(byte[] buffer, int offset, int count) { throw new NotSupportedException(); }
		public override long Seek(long offset, SeekOrigin origin) { throw new NotSupportedException(); }
		public override void SetLength(long value) { throw new NotSupportedException(); }
	}
}
