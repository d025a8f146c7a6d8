namespace Rebex.Net
{
	/// <summary>
	/// Server-done message, which is only the 4-byte header with an empty body.
	/// </summary>
	internal class TLS_ServerHelloDone : TLS_Handshake
	{
		/// <summary>
		/// The body is empty, so the buffer is not read.
		/// </summary>
		public TLS_ServerHelloDone(byte[] buffer, int offset, int length)
			: base(Handshake.ServerHelloDone)
		{
		}

		public TLS_ServerHelloDone()
			: base(Handshake.ServerHelloDone)
		{
		}

		public override int Length
		{
			get
			{
				return 4;
			}
		}

		public override void Write(byte[] buffer, int offset)
		{
			base.Write(buffer, offset);
		}
	}
}
