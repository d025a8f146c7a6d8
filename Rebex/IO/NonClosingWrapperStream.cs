#if !DOTNETCORE

using System;
using System.IO;

namespace Rebex.IO
{
	/// <summary>
	/// A stream wrapper that never closes the underlying stream.
	/// </summary>
	internal class NonClosingWrapperStream : WrapperStream
	{
		/// <summary>
		///  Initializes a new instance of the <see cref="T:Rebex.IO.NonClosingWrapperStream"/> class over an existing stream.
		/// </summary>
		public NonClosingWrapperStream(Stream inner)
			: base(inner)
		{
		}

		/// <summary>
		/// Releases resources held by the stream.
		/// </summary>
		/// <param name="disposing">false: the object is being destroyed by GC and should release only unmanaged resources. true: normal dispose</param>
		protected override void Dispose(bool disposing)
		{
			// leave the underlying stream untouched
		}
	}
}
#endif
