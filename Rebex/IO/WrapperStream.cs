#if !DOTNETCORE

using System;
using System.IO;

namespace Rebex.IO
{
	/// <summary>
	/// Wraps a stream
	/// </summary>
	internal class WrapperStream : StreamBase
	{
		private Stream _inner;

		/// <summary>
		/// Creates a new instance stream over an existing one.
		/// </summary>
		public WrapperStream(Stream inner)
		{
			if (inner == null)
				throw new ArgumentNullException("inner");

			_inner = inner;
		}

		/// <summary>
		/// Gets the underlying stream.
		/// </summary>
		/// <value>The underlying stream.</value>
		protected Stream InnerStream
		{
			get { return _inner; }
		}

		internal void CheckDisposed()
		{
			if (_inner == null)
				throw new ObjectDisposedException("WrapperStream");
		}

		// Stream override properties, methods

		/// <summary>
		/// Returns a value indicating whether the underlying stream supports reading.
		/// </summary>
		/// <value>true if the stream supports reading; otherwise, false. </value>
		public override bool CanRead
		{
			get { CheckDisposed(); return _inner.CanRead; }
		}

		/// <summary>
		/// Returns a value indicating whether the underlying stream supports seeking.
		/// </summary>
		/// <value>true if the underlying stream supports seeking; otherwise, false.</value>
		public override bool CanSeek
		{
			get { CheckDisposed(); return _inner.CanSeek; }
		}

		/// <summary>
		/// Returns a value indicating whether the underlying stream supports writing.
		/// </summary>
		/// <value>true if the underlying stream supports writing; otherwise, false.</value>
		public override bool CanWrite
		{
			get { CheckDisposed(); return _inner.CanWrite; }
		}

		/// <summary>
		/// Clears all buffers for this stream and causes any buffered data to be written to the underlying device. 
		/// Calls this method on underlying stream.
		/// </summary>
		public override void Flush()
		{
			CheckDisposed(); _inner.Flush();
		}

		/// <summary>
		/// When overridden in a derived class, gets the length in bytes of the stream. 
		/// Calls this method on underlying stream.
		/// </summary>
		/// <value>A long value representing the length of the stream in bytes.</value>
		/// <exception cref="T:System.NotSupportedException">A class derived from Stream does not support seeking. </exception>
		public override long Length
		{
			get { CheckDisposed(); return _inner.Length; }
		}

		/// <summary>
		/// When overridden in a derived class, gets or sets the position within the underlying stream.
		/// Underlying stream must be seekable.
		/// </summary>
		/// <value>On get: Returns the position of the current stream. Calls this method on underlying stream.</value>
		public override long Position
		{
			get { CheckDisposed(); return _inner.Position; }
			set { CheckDisposed(); _inner.Position = value; }
		}

		/// <summary>
		/// When overridden in a derived class, reads a sequence of bytes from the current stream 
		/// and advances the position within the stream by the number of bytes read.
		/// Calls this method on underlying stream.
		/// </summary>
		/// <param name="buffer">An array of bytes. When this method returns, the buffer contains the specified byte array 
		/// with the values between <paramref name="offset"/> and (<paramref name="offset"/> + <paramref name="count"/> - 1) 
		/// replaced by the bytes read from the current source.</param>
		/// <param name="offset">The zero-based byte offset in buffer at which to begin storing the data read from the current stream.</param>
		/// <param name="count">The maximum number of bytes to be read from the current stream.</param>
		/// <returns>
		/// The total number of bytes read into the buffer. This can be less than the number of bytes requested 
		/// if that number of bytes are not currently available, or zero if the end of the stream is reached.
		/// </returns>
		/// <exception cref="T:System.ArgumentException">The sum of <paramref name="offset"/> and <paramref name="count"/> is larger than the buffer length. - or -<paramref name="buffer"/> is null. - or -<paramref name="offset"/>
		/// or <paramref name="count"/> is negative. </exception>
		/// <exception cref="T:System.ArgumentNullException"><paramref name="buffer"/> is null. </exception>
		/// <exception cref="T:System.ArgumentOutOfRangeException"><paramref name="offset"/> or <paramref name="count"/> is negative. </exception>
		/// <exception cref="T:System.IO.IOException">An I/O error occurs. </exception>
		/// <exception cref="T:System.NotSupportedException">The stream does not support reading. </exception>
		/// <exception cref="T:System.ObjectDisposedException">Methods were called after the stream was closed. </exception>
		public override int Read(byte[] buffer, int offset, int count)
		{
			CheckDisposed(); return _inner.Read(buffer, offset, count);
		}

		/// <summary>
		/// When overridden in a derived class, sets the position within the current stream. Calls this method on underlying stream.
		/// </summary>
		/// <param name="offset">A byte offset relative to the origin parameter.</param>
		/// <param name="origin">A value of type SeekOrigin indicating the reference point used to obtain the new position.</param>
		/// <returns>The new position within the current stream.</returns>
		/// <exception cref="T:System.IO.IOException">An I/O error occurs. </exception>
		/// <exception cref="T:System.NotSupportedException">The stream does not support seeking, such as if the stream is constructed from a pipe or console output.</exception>
		/// <exception cref="T:System.ObjectDisposedException">Methods were called after the stream was closed. </exception>
		public override long Seek(long offset, SeekOrigin origin)
		{
			CheckDisposed(); return _inner.Seek(offset, origin);
		}

		/// <summary>
		/// When overridden in a derived class, sets the length of the current stream. Calls this method on underlying stream.
		/// The stream must be resizable.
		/// </summary>
		/// <param name="value">The desired length of the current stream in bytes.</param>
		/// <exception cref="T:System.IO.IOException">An I/O error occurs. </exception>
		/// <exception cref="T:System.NotSupportedException">The stream does not support both writing and seeking, such as if the stream is constructed from a pipe or console output. </exception>
		/// <exception cref="T:System.ObjectDisposedException">Methods were called after the stream was closed. </exception>
		public override void SetLength(long value)
		{
			CheckDisposed(); _inner.SetLength(value);
		}

		/// <summary>
		/// When overridden in a derived class, writes a sequence of bytes to the current stream 
		/// and advances the current position within this stream by the number of bytes written. 
		/// Calls this method on underlying stream.
		/// </summary>
		/// <param name="buffer">An array of bytes. This method copies count bytes from buffer to 
		/// the current stream.</param>
		/// <param name="offset">The zero-based byte offset in buffer at which to begin copying 
		/// bytes to the current stream.</param>
		/// <param name="count">The number of bytes to be written to the current stream.</param>
		/// <exception cref="T:System.ArgumentException">The sum of offset and count is greater than the buffer length. - or -buffer is null.</exception>
		/// <exception cref="T:System.ArgumentNullException">buffer is null.</exception>
		/// <exception cref="T:System.ArgumentOutOfRangeException">offset or count is negative.</exception>
		/// <exception cref="T:System.IO.IOException">An I/O error occurs.</exception>
		/// <exception cref="T:System.NotSupportedException">The stream does not support writing. - or - The current position is closer to the end of the stream than the capacity of the internal buffer.</exception>
		/// <exception cref="T:System.ObjectDisposedException">Methods were called after the stream was closed. </exception>
		public override void Write(byte[] buffer, int offset, int count)
		{
			CheckDisposed(); _inner.Write(buffer, offset, count);
		}

		/// <summary>
		/// Reads a byte from the stream and advances the position within the stream by one byte, 
		/// or returns -1 if at the end of the stream. Calls underlying stream's ReadByte.
		/// </summary>
		/// <returns>The unsigned byte cast to an Int32, or -1 if at the end of the stream.</returns>
		/// <exception cref="T:System.NotSupportedException">The stream does not support reading. </exception>
		/// <exception cref="T:System.ObjectDisposedException">Methods were called after the stream was closed.</exception>
		public override int ReadByte()
		{
			CheckDisposed();
			return _inner.ReadByte();
		}

		/// <summary>
		/// Writes a byte to the current position in the stream and advances the position within the stream by one byte. 
		/// Calls this method on underlying stream.
		/// </summary>
		/// <param name="value">The byte to write to the stream.</param>
		/// <exception cref="T:System.ArgumentOutOfRangeException">The position is at the end of the stream, and the underlying stream does not support 
		/// writing because increasing the size of the underlying stream is not possible, for example, when it is constructed from a pipe or console output.</exception>
		/// <exception cref="T:System.IO.IOException">An I/O error occurs. </exception>
		/// <exception cref="T:System.NotSupportedException">The stream does not support writing.</exception>
		/// <exception cref="T:System.ObjectDisposedException">Methods were called after the stream was closed.</exception>
		public override void WriteByte(byte value)
		{
			CheckDisposed();
			_inner.WriteByte(value);
		}

		/// <summary>
		/// Releases resources held by the stream.
		/// </summary>
		/// <filterpriority>2</filterpriority>
		protected override void ReleaseResources()
		{
			if (_inner != null)
			{
				_inner.Close();
				_inner = null;
			}
		}

		/// <summary>
		/// Clean-up hook for derived classes.
		/// </summary>
		/// <filterpriority>2</filterpriority>
		protected virtual void OnClosed()
		{
			_inner = null;
		}
	}
}
#endif
