using System;
using System.IO;
using System.IO.Compression;

namespace Rebex.IO.Compression
{
	/// <summary>
	/// Deflate compressor of a continuous stream (raw deflate, the zlib header is written by the
	/// caller): input is pushed with PushInput, a flush mode other than None ends the block with a sync
	/// flush, and TakeOutput takes the compressed output. State is NeedsInput once all output has been taken.
	/// </summary>
	internal class DeflateCompressor : ICompressionTransform
	{
		private readonly MemoryStream _output = new MemoryStream();
		private readonly DeflateStream _deflate;
		private int _taken;

		public DeflateCompressor()
		{
			_deflate = new DeflateStream(_output, CompressionLevel.Optimal, true);
		}

		public CompressionState State { get { return _taken < _output.Length ? CompressionState.HasOutput : CompressionState.NeedsInput; } }

		public void PushInput(byte[] data, int offset, int count, CompressionFlush flush)
		{
			if (_taken == _output.Length)
			{
				_output.SetLength(0);
				_taken = 0;
			}
			_deflate.Write(data, offset, count);
			if (flush != CompressionFlush.None)
				_deflate.Flush();
		}

		public int TakeOutput(byte[] buffer, int offset, int count)
		{
			int n = (int)Math.Min(count, _output.Length - _taken);
			Array.Copy(_output.GetBuffer(), _taken, buffer, offset, n);
			_taken += n;
			return n;
		}

		public int PendingOutput() { return (int)(_output.Length - _taken); }
	}

	/// <summary>
	/// Inflater of a continuous raw deflate stream: compressed input is pushed with PushInput and the
	/// output read with TakeOutput; State is NeedsInput when no more output is available for the input so far.
	/// </summary>
	internal class DeflateDecompressor : ICompressionTransform
	{
		private readonly InputQueue _input = new InputQueue();
		private readonly DeflateStream _inflate;
		private readonly byte[] _pending = new byte[8192];
		private int _pendingStart, _pendingEnd;

		public DeflateDecompressor()
		{
			_inflate = new DeflateStream(_input, CompressionMode.Decompress);
		}

		public CompressionState State
		{
			get
			{
				Fill();
				return _pendingStart < _pendingEnd ? CompressionState.HasOutput : CompressionState.NeedsInput;
			}
		}

		public void PushInput(byte[] data, int offset, int count, CompressionFlush flush)
		{
			_input.Append(data, offset, count);
		}

		private void Fill()
		{
			if (_pendingStart < _pendingEnd)
				return;
			_pendingStart = 0;
			_pendingEnd = _input.Available > 0 || _pendingEnd > 0 ? _inflate.Read(_pending, 0, _pending.Length) : 0;
		}

		public int TakeOutput(byte[] buffer, int offset, int count)
		{
			int total = 0;
			while (total < count)
			{
				Fill();
				int n = Math.Min(count - total, _pendingEnd - _pendingStart);
				if (n <= 0)
					break;
				Array.Copy(_pending, _pendingStart, buffer, offset + total, n);
				_pendingStart += n;
				total += n;
			}
			return total;
		}

		public int PendingOutput() { return _pendingEnd - _pendingStart; }

		/// <summary>
		/// A read-only stream of the bytes appended so far; it reads 0 when they are used up.
		/// </summary>
		private sealed class InputQueue : Stream
		{
			private byte[] _data = new byte[0];
			private int _pos;

			public int Available { get { return _data.Length - _pos; } }

			public void Append(byte[] data, int offset, int count)
			{
				byte[] joined = new byte[Available + count];
				Array.Copy(_data, _pos, joined, 0, Available);
				Array.Copy(data, offset, joined, Available, count);
				_data = joined;
				_pos = 0;
			}

			public override int Read(byte[] buffer, int offset, int count)
			{
				int n = Math.Min(count, Available);
				Array.Copy(_data, _pos, buffer, offset, n);
				_pos += n;
				return n;
			}

			public override bool CanRead { get { return true; } }
			public override bool CanSeek { get { return false; } }
			public override bool CanWrite { get { return false; } }
			public override long Length { get { return _data.Length; } }
			public override long Position { get { return _pos; } set { throw new NotSupportedException(); } }
			public override void Flush() { }
			public override long Seek(long offset, SeekOrigin origin) { throw new NotSupportedException(); }
			public override void SetLength(long value) { throw new NotSupportedException(); }
			public override void Write(byte[] buffer, int offset, int count) { throw new NotSupportedException(); }
		}
	}
}
