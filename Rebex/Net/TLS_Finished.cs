using System;
using System.Collections.Generic;

namespace Rebex.Net
{
	// Finished
	internal class TLS_Finished : TLS_Handshake
	{
		private byte[] verifyData;

		/// <summary>
		/// length includes the 4-byte header.
		/// </summary>
		public TLS_Finished(byte[] buffer, int offset, int length)
			: base(Handshake.Finished)
		{
			// At least one byte of verify data is required. For example, a length of 16 gives 12
			// bytes.
			if (length < 5)
			{
				throw new TlsException(AlertDescription.DecodeError, "Invalid Finished verify data.");
			}
			verifyData = new byte[length - 4];
			Array.Copy(buffer, offset + 4, verifyData, 0, length - 4);
		}

		public TLS_Finished(byte[] data)
			: base(Handshake.Finished)
		{
			verifyData = data;
		}

		public override int Length
		{
			get
			{
				return 4 + verifyData.Length;
			}
		}

		public override void Write(byte[] buffer, int offset)
		{
			base.Write(buffer, offset);
			verifyData.CopyTo(buffer, offset + 4);
		}

		/// <summary>
		/// Returns the stored array itself.
		/// </summary>
		public byte[] VerifyData
		{
			get
			{
				return verifyData;
			}
		}
	}
}
