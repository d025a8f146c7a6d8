using System;
using System.IO;

namespace Rebex.Mime.Util
{
	/// <summary>
	/// Write-only stream that cuts the written bytes into lines and hands each line (without its
	/// line break) to <see cref="ProcessLine"/>. A line longer than the buffer is handed over in pieces,
	/// with lineEnded false; the last unterminated piece is handed over on Close.
	/// </summary>
	internal abstract class LineStream : Stream
	{
		/// <summary>Size of the line buffer.</summary>
		protected const int LineBufferSize = 0x10000;

		private readonly byte[] _line = new byte[LineBufferSize];
		private int _count;
		private bool _closed;

		/// <summary>
		/// Binary mode: only CR LF ends a line, a lone LF is data.
		/// </summary>
		protected bool BinaryMode { get; set; }

		protected abstract void ProcessLine(byte[] bytes, int index, int count, bool lineEnded);

		public override bool CanRead => false;
		public override bool CanSeek => false;
		public override bool CanWrite => !_closed;
		public override long Length => throw new NotSupportedException();
		public override long Position { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }
		public override void Flush() { }
		public override int Read(byte[] buffer, int offset, int count) => throw new NotSupportedException();
		public override long Seek(long offset, SeekOrigin origin) => throw new NotSupportedException();
		public override void SetLength(long value) => throw new NotSupportedException();

		public override void Write(byte[] buffer, int offset, int count)
		{
			if (buffer == null) throw new ArgumentNullException(nameof(buffer));
			if (_closed) throw new ObjectDisposedException(GetType().Name);
			int end = offset + count;
			for (int i = offset; i < end; i++)
			{
				byte b = buffer[i];
				if (b == 10 && (!BinaryMode || (_count > 0 && _line[_count - 1] == 13)))
				{
					int len = _count;
					if (len > 0 && _line[len - 1] == 13) len--;
					_count = 0;
					ProcessLine(_line, 0, len, true);
					continue;
				}
				if (_count == _line.Length)
				{
					// A CR at the buffer end may belong to a CR LF of the next write: it stays.
					int len = _line[_count - 1] == 13 ? _count - 1 : _count;
					ProcessLine(_line, 0, len, false);
					Buffer.BlockCopy(_line, len, _line, 0, _count - len);
					_count -= len;
				}
				_line[_count++] = b;
			}
		}

		public override void Close()
		{
			if (!_closed)
			{
				_closed = true;
				if (_count > 0)
				{
					int len = _count;
					_count = 0;
					ProcessLine(_line, 0, len, false);
				}
			}
			base.Close();
		}
	}
}
