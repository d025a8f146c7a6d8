using System.IO;
namespace Rebex.Mime.Util
{
	/// <summary>
	/// Quoted-printable encoder. Every line, hard or soft, stays within 76 characters, counting a
	/// soft-break '='.
	/// </summary>
	internal class QuotedPrintableEncoder : LineStream
	{
		/// <summary>
		/// Element 0 stays '='. Only the two hex digits are overwritten for each byte.
		/// </summary>
		private readonly byte[] hexBuffer = new byte[]
		{
			61,
			0,
			0
		};
		private readonly Stream output;
		private readonly bool binaryMode;
		private int lineLength;
		private bool closing;
		private bool escapeLineStart;
		private static readonly byte[] SoftBreak = new byte[]
		{
			61,
			13,
			10
		};
		private static readonly byte[] LineBreak = new byte[]
		{
			13,
			10
		};
		public QuotedPrintableEncoder(Stream D, bool C, bool O)
		{
			this.output = D;
			this.binaryMode = C;
			this.escapeLineStart = O;
		}
		public override void Close()
		{
			this.closing = true;
			base.Close();
			this.output.Close();
		}
		public override void Flush()
		{
			this.output.Flush();
		}
		protected override void ProcessLine(byte[] D, int C, int O, bool A)
		{
			for (int i = 0; i < O; i++)
			{
				byte b = D[C];
				C++;
				bool plain = QuotedPrintableEncoder.IsPlainChar(b);
				// Tab and space stay literal unless they are the last byte of a finished line or
				// come at close, because decoders drop trailing whitespace.
				if ((b == 32 || b == 9) && ((!A && !this.closing) || i < O - 1))
				{
					plain = true;
				}
				this.WriteEncoded(b, plain);
			}
			if (A)
			{
				this.output.Write(QuotedPrintableEncoder.LineBreak, 0, QuotedPrintableEncoder.LineBreak.Length);
				this.lineLength = 0;
			}
		}
		public override void Write(byte[] buffer, int offset, int count)
		{
			// Binary mode bypasses line handling, so CR and LF are escaped as =0D and =0A.
			if (!this.binaryMode)
			{
				base.Write(buffer, offset, count);
				return;
			}
			for (int i = 0; i < count; i++)
			{
				byte b = buffer[offset];
				offset++;
				this.WriteEncoded(b, QuotedPrintableEncoder.IsPlainChar(b));
			}
		}
		private void WriteEncoded(byte D, bool C)
		{
			if (C)
			{
				if (this.lineLength >= 75)
				{
					this.output.Write(QuotedPrintableEncoder.SoftBreak, 0, QuotedPrintableEncoder.SoftBreak.Length);
					this.lineLength = 1;
				}
				else
				{
					this.lineLength++;
				}
				// When a line opens with 'F', '.' or '-', the byte is written as =46, =2E or =2D,
				// and lineLength becomes 3.
				if (this.escapeLineStart && this.lineLength == 1 && (D == 70 || D == 46 || D == 45))
				{
					this.hexBuffer[1] = QuotedPrintableEncoder.ToHexDigit(D >> 4);
					this.hexBuffer[2] = QuotedPrintableEncoder.ToHexDigit(D & 15);
					this.output.Write(this.hexBuffer, 0, 3);
					this.lineLength += 2;
					return;
				}
				this.output.WriteByte(D);
				return;
			}
			else
			{
				// From 72 an escape reaches 75, which leaves room for the soft-break '='. From 73
				// on, the break comes first.
				if (this.lineLength >= 73)
				{
					this.output.Write(QuotedPrintableEncoder.SoftBreak, 0, QuotedPrintableEncoder.SoftBreak.Length);
					this.lineLength = 3;
				}
				else
				{
					this.lineLength += 3;
				}
				this.hexBuffer[1] = QuotedPrintableEncoder.ToHexDigit(D >> 4);
				this.hexBuffer[2] = QuotedPrintableEncoder.ToHexDigit(D & 15);
				this.output.Write(this.hexBuffer, 0, 3);
				return;
			}
		}
		private static bool IsPlainChar(byte D)
		{
			return (33 <= D && D <= 60) || (62 <= D && D <= 126);
		}
		private static byte ToHexDigit(int D)
		{
			// Uppercase hex, so 0xE9 is written as "=E9".
			if (D >= 10)
			{
				return (byte)(65 + D - 10);
			}
			return (byte)(48 + D);
		}
	}
}
