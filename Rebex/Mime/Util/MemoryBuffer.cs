using System;
using System.IO;

namespace Rebex.Mime.Util
{
	/// <summary>Content of an entity as the MIME code stores it.</summary>
	internal interface IEntityContent
	{
		void WriteTo(Stream target);
		byte GetByte(int index);
		void SetView(int offset, int length);
		byte[] ToArray();
		int Length { get; }
	}

	/// <summary>Growable in-memory buffer of entity content.</summary>
	internal class MemoryBuffer : MemoryStream
	{
		public byte GetByte(int index)
		{
			if (index < 0 || index >= Length) throw new ArgumentOutOfRangeException(nameof(index));
			return GetBuffer()[index];
		}

		/// <summary>A read-only window on a part of the buffer.</summary>
		public BufferView CreateView(long startIndex, long length)
		{
			if (startIndex < 0 || length < 0 || startIndex + length > Length) throw new ArgumentOutOfRangeException(nameof(length));
			return new BufferView(this, (int)startIndex, (int)length);
		}
	}

	/// <summary>Read-only stream over a part of a <see cref="MemoryBuffer"/>.</summary>
	internal class BufferView : Stream
	{
		private readonly MemoryBuffer _buffer;
		private readonly int _start;
		private readonly int _length;
		private int _position;

		public BufferView(MemoryBuffer buffer, int start, int length)
		{
			_buffer = buffer;
			_start = start;
			_length = length;
		}

		public int StartIndex => _start;
		public int ViewLength => _length;

		public byte GetByte(int index)
		{
			if (index < 0 || index >= _length) throw new ArgumentOutOfRangeException(nameof(index));
			return _buffer.GetBuffer()[_start + index];
		}

		public byte[] ToArray()
		{
			var data = new byte[_length];
			Buffer.BlockCopy(_buffer.GetBuffer(), _start, data, 0, _length);
			return data;
		}

		public void WriteTo(Stream target)
		{
			target.Write(_buffer.GetBuffer(), _start, _length);
		}

		public override bool CanRead => true;
		public override bool CanSeek => true;
		public override bool CanWrite => false;
		public override long Length => _length;
		public override long Position
		{
			get => _position;
			set
			{
				if (value < 0 || value > _length) throw new ArgumentOutOfRangeException(nameof(value));
				_position = (int)value;
			}
		}

		public override int Read(byte[] buffer, int offset, int count)
		{
			int n = Math.Min(count, _length - _position);
			if (n <= 0) return 0;
			Buffer.BlockCopy(_buffer.GetBuffer(), _start + _position, buffer, offset, n);
			_position += n;
			return n;
		}

		public override long Seek(long offset, SeekOrigin origin)
		{
			long basePos = origin == SeekOrigin.Begin ? 0 : origin == SeekOrigin.Current ? _position : _length;
			Position = basePos + offset;
			return _position;
		}

		public override void Flush() { }
		public override void SetLength(long value) => throw new NotSupportedException();
		public override void Write(byte[] buffer, int offset, int count) => throw new NotSupportedException();
	}

	/// <summary>
	/// Stream that passes everything to an inner stream and lets a subclass act when it is closed.
	/// </summary>
	internal abstract class StreamWrapperBase : Stream
	{
		private readonly Stream _inner;
		private bool _closed;

		protected StreamWrapperBase(Stream inner)
		{
			_inner = inner;
		}

		protected Stream Inner => _inner;

		public override bool CanRead => !_closed && _inner.CanRead;
		public override bool CanSeek => !_closed && _inner.CanSeek;
		public override bool CanWrite => !_closed && _inner.CanWrite;
		public override long Length => _inner.Length;
		public override long Position { get => _inner.Position; set => _inner.Position = value; }
		public override void Flush() => _inner.Flush();
		public override int Read(byte[] buffer, int offset, int count) => _inner.Read(buffer, offset, count);
		public override long Seek(long offset, SeekOrigin origin) => _inner.Seek(offset, origin);
		public override void SetLength(long value) => _inner.SetLength(value);
		public override void Write(byte[] buffer, int offset, int count) => _inner.Write(buffer, offset, count);

		/// <summary>Called once when the stream is closed; the default closes the inner stream.</summary>
		protected virtual void OnClose()
		{
			CloseCore();
		}

		/// <summary>Closes the inner stream.</summary>
		protected virtual void CloseCore()
		{
			_inner.Close();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && !_closed)
			{
				_closed = true;
				OnClose();
			}
			base.Dispose(disposing);
		}
	}

	/// <summary>Writable wrapper of a content buffer; closing it does not dispose the buffer.</summary>
	internal abstract class WriteStreamWrapper : StreamWrapperBase
	{
		protected WriteStreamWrapper(Stream inner) : base(inner)
		{
		}

		public override bool CanRead => false;
		public override int Read(byte[] buffer, int offset, int count) => throw new NotSupportedException();

		/// <summary>The content buffer stays open: it is read after writing.</summary>
		protected override void CloseCore()
		{
			Inner.Flush();
		}
	}

	/// <summary>Read-only wrapper of a stream.</summary>
	internal abstract class ReadOnlyStreamWrapper : StreamWrapperBase
	{
		protected ReadOnlyStreamWrapper(Stream inner) : base(inner)
		{
		}

		public override bool CanWrite => false;
		public override void Write(byte[] buffer, int offset, int count) => throw new NotSupportedException();
		public override void SetLength(long value) => throw new NotSupportedException();
	}

	internal static class StreamHelper
	{
		public static long Copy(Stream source, Stream target)
		{
			long before = target.CanSeek ? target.Position : 0;
			source.CopyTo(target);
			return target.CanSeek ? target.Position - before : 0;
		}
	}
}

namespace Rebex.Mime.Util
{
	/// <summary>Passes writes to the inner stream and leaves it open when closed.</summary>
	internal sealed class NonClosingStream : WriteStreamWrapper
	{
		public NonClosingStream(System.IO.Stream inner) : base(inner)
		{
		}
	}
}
