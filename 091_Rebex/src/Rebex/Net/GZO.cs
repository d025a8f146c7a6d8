namespace Rebex.Net
{
	/// <summary>
	/// Server-done message, which is only the 4-byte header with an empty body.
	/// </summary>
	internal class GZO : YZO
	{
		/// <summary>
		/// The body is empty, so the buffer is not read.
		/// </summary>
		public GZO(byte[] buffer, int offset, int length)
			: base(BVO.R)
		{
		}

		public GZO()
			: base(BVO.R)
		{
		}

		public override int Length
		{
			get
			{
				return 4;
			}
		}

		public override void BC(byte[] buffer, int offset)
		{
			base.BC(buffer, offset);
		}
	}
}
