/*
 * Reads bytes from an underlying stream and, when stuffDots is set, doubles each '.' that directly
 * follows a line feed. Bytes pushed off the end of a chunk by an inserted dot wait in a pushback
 * buffer and are served first on the next pass, a one-byte lookahead lets IsEndOfStream turn true
 * as soon as the last byte is delivered, and lastBytes tracks the final two bytes returned.
 */
using System;
using System.IO;

namespace Rebex.Net
{
	internal class DotStuffingReader
	{
		/// <summary>
		/// The pushback array fills downward from its end; a position equal to its length means it
		/// is empty.
		/// </summary>
		private int pushbackPosition;

		private readonly byte[] pushback;

		private readonly Stream stream;

		private bool endOfStream;

		private bool atLineStart;

		private int lookahead;

		private bool stuffDots;

		/// <summary>
		/// Last two bytes returned, older in the high byte; after returning 'A' then 'B' it holds
		/// ('A' &lt;&lt; 8) + 'B'.
		/// </summary>
		private int lastBytes;

		public bool IsEndOfStream
		{
			get
			{
				if (this.pushbackPosition < this.pushback.Length)
				{
					return false;
				}
				return this.endOfStream;
			}
		}

		public bool EndsWithoutLineBreak
		{
			get
			{
				return this.IsEndOfStream && this.lastBytes != 3338;
			}
		}

		public DotStuffingReader(Stream stream, bool stuffDots)
		{
			this.stream = stream;
			this.pushback = new byte[4096];
			this.pushbackPosition = this.pushback.Length;
			this.lookahead = -1;
			this.stuffDots = stuffDots;
		}

		public int Read(byte[] buffer, int offset, int count)
		{
			int num = 0;
			try
			{
				while (count > 0)
				{
					int num2 = 0;
					if (this.pushbackPosition < this.pushback.Length)
					{
						num2 = Math.Min(this.pushback.Length - this.pushbackPosition, count);
						Array.Copy(this.pushback, this.pushbackPosition, buffer, offset, num2);
						this.pushbackPosition += num2;
					}
					if (num2 < count && this.lookahead >= 0)
					{
						buffer[offset + num2] = (byte)this.lookahead;
						this.lookahead = -1;
						num2++;
					}
					if (num2 < count)
					{
						// Stream reads are capped by pushbackPosition, the free space left in the
						// pushback array.
						int num5 = Math.Min(count - num2, this.pushbackPosition);
						num5 = this.stream.Read(buffer, offset + num2, num5);
						if (num2 == 0 && num5 == 0)
						{
							this.endOfStream = true;
							return num;
						}
						num2 += num5;
					}
					if (this.stuffDots)
					{
						for (int i = 0; i < num2; i++)
						{
							byte b = buffer[offset + i];
							if (b == 10)
							{
								this.atLineStart = true;
							}
							else if (b == 46)
							{
								// The chunk is shifted right by one from i so the dot appears
								// twice, and the displaced last byte is pushed back. Later pushes
								// land in front of earlier ones, which keeps displaced bytes in
								// stream order. The copied dot at i+1 is then seen with
								// atLineStart false, so it is not doubled again.
								if (this.atLineStart)
								{
									byte b2 = buffer[offset + num2 - 1];
									Array.Copy(buffer, offset + i, buffer, offset + i + 1, num2 - i - 1);
									this.pushbackPosition--;
									this.pushback[this.pushbackPosition] = b2;
								}
								this.atLineStart = false;
							}
							else
							{
								this.atLineStart = false;
							}
						}
					}
					num += num2;
					offset += num2;
					count -= num2;
				}
				// Once the caller's buffer is full, one byte is read ahead so end of stream is
				// known without another call.
				if (this.lookahead < 0)
				{
					this.lookahead = this.stream.ReadByte();
				}
				if (this.lookahead < 0)
				{
					this.endOfStream = true;
				}
				return num;
			}
			finally
			{
				// The pair spans calls: when only one byte was returned, the previous call's last
				// byte moves into the high byte.
				if (num > 1)
				{
					this.lastBytes = ((this.lastBytes & 255) << 8) + buffer[offset - 2];
				}
				if (num > 0)
				{
					this.lastBytes = ((this.lastBytes & 255) << 8) + buffer[offset - 1];
				}
			}
		}
	}
}
