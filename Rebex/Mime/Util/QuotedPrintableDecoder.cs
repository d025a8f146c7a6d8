using System.IO;
namespace Rebex.Mime.Util
{
	/// <summary>
	/// Decodes quoted-printable text. A '=' not followed by two hex digits is passed through
	/// unchanged.
	/// </summary>
	internal class QuotedPrintableDecoder : LineStream
	{
		private readonly Stream output;
		private readonly bool closeOutput;
		private bool closing;
		public QuotedPrintableDecoder(Stream D, bool C)
		{
			this.output = D;
			this.closeOutput = C;
		}
		public override void Close()
		{
			// Set before base.Close so that a last line reaching ProcessLine during closing is trimmed like
			// a finished line.
			this.closing = true;
			base.Close();
			if (this.closeOutput)
			{
				this.output.Close();
				return;
			}
			this.output.Flush();
		}
		public override void Flush()
		{
			this.output.Flush();
		}
		protected override void ProcessLine(byte[] D, int C, int O, bool A)
		{
			if (A || this.closing)
			{
				while (O > 0)
				{
					byte last = D[C + O - 1];
					if (last == 61)
					{
						O--;
						A = false;
						break;
					}
					if (last != 9 && last != 32)
					{
						break;
					}
					O--;
				}
			}
			int start = C;
			// Stops two bytes short so that D[j + 2] stays inside the line.
			int end = C + O - 2;
			for (int j = C; j < end; j++)
			{
				if (D[j] == 61)
				{
					int high = HeaderCharHelper.HexValue(D[j + 1]);
					int low = HeaderCharHelper.HexValue(D[j + 2]);
					if (high >= 0 && low >= 0)
					{
						if (j > start)
						{
							this.output.Write(D, start, j - start);
						}
						this.output.WriteByte((byte)(16 * high + low));
						start = j + 3;
						j += 2;
					}
				}
			}
			this.output.Write(D, start, C + O - start);
			if (A)
			{
				this.output.WriteByte(13);
				this.output.WriteByte(10);
			}
		}
	}
}
