using System;
using System.IO;

namespace Rebex.IO
{
	/// <summary>
	/// A memory stream that refuses to grow past a limit (CngEllipticCurveAlgorithm caps a repacked key with it).
	/// </summary>
	internal class BoundedMemoryStream : MemoryStream
	{
		private readonly int maxLength;

		public BoundedMemoryStream(int maxLength)
		{
			this.maxLength = maxLength;
		}

		public override void Write(byte[] buffer, int offset, int count)
		{
			if (Position + count > maxLength)
				throw new InvalidOperationException("The data exceeds the stream's limit of " + maxLength + " bytes.");
			base.Write(buffer, offset, count);
		}

		public override void WriteByte(byte value)
		{
			if (Position + 1 > maxLength)
				throw new InvalidOperationException("The data exceeds the stream's limit of " + maxLength + " bytes.");
			base.WriteByte(value);
		}

		/// <summary>
		/// The bytes written.
		/// </summary>
		public byte[] ToBytes()
		{
			return ToArray();
		}
	}
}
