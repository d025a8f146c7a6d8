using System;
using System.IO;

namespace Rebex.IO
{
	/// <summary>
	/// Data that can be read byte by byte: its Length and the byte at a position (GetByteAt).
	/// </summary>
	internal interface IByteReadable
	{
		int Length { get; }

		byte GetByteAt(int position);
	}

	/// <summary>
	/// A window from..to of a SmartMemoryStream, read (WindowMode.Read) or written (WindowMode.Write) through its own position.
	/// </summary>
	internal class MemoryWindowStream : Stream
	{
		internal enum WindowMode
		{
			Read,
			Write,
		}

		private readonly SmartMemoryStream _owner;
		private readonly long _from;
		private readonly long _to;
		private readonly WindowMode _mode;
		private long _position;

		public MemoryWindowStream(SmartMemoryStream owner, long from, long to, WindowMode mode)
		{
			if (owner == null)
				throw new ArgumentNullException("owner");
			if (from < 0 || to < from)
				throw new ArgumentOutOfRangeException("to");
			_owner = owner;
			_from = from;
			_to = to;
			_mode = mode;
		}

		public override bool CanRead { get { return _mode == WindowMode.Read; } }
		public override bool CanSeek { get { return true; } }
		public override bool CanWrite { get { return _mode == WindowMode.Write; } }
		public override long Length { get { return _to - _from; } }

		public override long Position
		{
			get { return _position; }
			set
			{
				if (value < 0 || value > Length)
					throw new ArgumentOutOfRangeException("value");
				_position = value;
			}
		}

		public override int Read(byte[] buffer, int offset, int count)
		{
			if (!CanRead)
				throw new NotSupportedException("The stream is not readable.");
			count = (int)Math.Min(count, Length - _position);
			if (count <= 0)
				return 0;
			_owner.Position = _from + _position;
			int read = _owner.Read(buffer, offset, count);
			_position += read;
			return read;
		}

		public override void Write(byte[] buffer, int offset, int count)
		{
			if (!CanWrite)
				throw new NotSupportedException("The stream is not writable.");
			if (_position + count > Length)
				throw new IOException("Writing beyond the end of the stream window.");
			_owner.Position = _from + _position;
			_owner.Write(buffer, offset, count);
			_position += count;
		}

		public override long Seek(long offset, SeekOrigin origin)
		{
			switch (origin)
			{
				case SeekOrigin.Current:
					offset += _position;
					break;
				case SeekOrigin.End:
					offset += Length;
					break;
			}
			Position = offset;
			return _position;
		}

		public override void SetLength(long value)
		{
			throw new NotSupportedException("The length of a stream window is fixed.");
		}

		public override void Flush()
		{
		}
	}
}
