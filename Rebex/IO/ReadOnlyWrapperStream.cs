#if !DOTNETCORE

using System;
using System.IO;

namespace Rebex.IO
{
	/// <summary>
	/// Wraps a stream and allows reading only.
	/// </summary>
	internal class ReadOnlyWrapperStream : WrapperStream, IDisposable
	{
		/// <summary>
		/// Creates a new instance stream over an existing one.
		/// </summary>
		public ReadOnlyWrapperStream(Stream inner)
			: base(inner)
		{
		}

		// Stream properties, methods

		/// <summary>
		/// Returns a value indicating whether the stream supports writing.
		/// </summary>
		/// <value>Always false.</value>
		public override bool CanWrite
		{
			get { CheckDisposed(); return false; }
		}

		/// <summary>
		/// Does nothing; a read-only stream has nothing to flush.
		/// </summary>
		public override void Flush()
		{
			CheckDisposed();
		}

		/// <summary>
		/// Always fails, the stream is read-only.
		/// </summary>
		/// <param name="value">The desired length of the current stream in bytes.</param>
		/// <exception cref="T:System.IO.IOException">The stream is read-only.</exception>
		/// <exception cref="T:System.ObjectDisposedException">Methods were called after the stream was closed. </exception>
		public override void SetLength(long value)
		{
			CheckDisposed(); throw new IOException("The stream is read-only.");
		}

		/// <summary>
		/// Always fails, the stream is read-only.
		/// </summary>
		/// <param name="buffer">An array of bytes.</param>
		/// <param name="offset">The zero-based byte offset in buffer.</param>
		/// <param name="count">The number of bytes.</param>
		/// <exception cref="T:System.IO.IOException">The stream is read-only.</exception>
		/// <exception cref="T:System.ObjectDisposedException">Methods were called after the stream was closed. </exception>
		public override void Write(byte[] buffer, int offset, int count)
		{
			CheckDisposed(); throw new IOException("The stream is read-only.");
		}

		/// <summary>
		/// Always fails, the stream is read-only.
		/// </summary>
		/// <param name="value">The byte to write to the stream.</param>
		/// <exception cref="T:System.IO.IOException">The stream is read-only.</exception>
		/// <exception cref="T:System.ObjectDisposedException">Methods were called after the stream was closed.</exception>
		public override void WriteByte(byte value)
		{
			CheckDisposed(); throw new IOException("The stream is read-only.");
		}
	}
}
#endif
