using System;
using System.Drawing;
using System.Globalization;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Security;

namespace Rebex.TerminalEmulation
{
	/// <summary>
	/// Represents a font used to draw terminal characters, either bitmapped or based on a font family.
	/// </summary>
	[ComVisible(false)]
	public sealed class TerminalFont : IDisposable
	{
		private static readonly TerminalFont Font437 = new TerminalFont(true);

		private Rectangle fontRectangle;
		private bool fontIsShared;
		private int[] fontStripesX;  // boundaries of the three vertical stripes used for line drawing
		private int[] fontStripesY;  // boundaries of the three horizontal stripes used for line drawing
		private bool fontIsBitmap;
		// regular, bold, italic and bold italic fonts
		private System.Drawing.Font[] fontDrawingFonts;
		private System.Drawing.Point fontOriginGDI;
		private IntPtr[] fontHandles;
		private string[] charStrings;
		private PMO[] glyphPatterns;
		private System.Drawing.Bitmap fontGlyphs;
		private IntPtr glyphPaintInfoPtr;
		private IntPtr glyphPaintInfoData;
		private int fontLastGlyphBrush;
		private int fontLastGlyphBackground;
		private static FieldInfo glyphPaintInfo;
		private int glyphMaskerJump;
		private System.Text.Encoding encoding437;
		private char[] charToEncodeChar;
		private byte[] charToEncodeByte;
		private static PMO[] shadePatterns;
		private int lastFontStyle;
		private int lastForeground;
		private int lastBackground;

		[SecuritySafeCritical]
		private TerminalFont(byte[] font, bool spacing)
		{
			if (font == null)
			{
				throw new ArgumentNullException("font");
			}

			if (font.Length != 0x1000 && font.Length != 0x800)
			{
				throw new ArgumentException("Unrecognized font format.", "font");
			}

			this.fontIsBitmap = true;
			this.fontRectangle = new Rectangle(0, 0, spacing ? 9 : 8, font.Length / 256);

			if (HMO.AC)
			{
				this.glyphPatterns = new PMO[256];
				byte[] glyphBits = new byte[32];

				for (int glyph = 0; glyph < 256; glyph++)
				{
					for (int line = 0; line < this.fontRectangle.Height; line++)
					{
						byte bits = font[glyph * this.fontRectangle.Height + line];
						glyphBits[line * 2] = (byte)~bits;

						if (this.fontRectangle.Width == 9)
						{
							// line drawing glyphs repeat their last column in the ninth one
							if ((glyph & 0xE0) == 0xC0)
							{
								glyphBits[line * 2 + 1] = (byte)~(bits << 7);
							}
							else
							{
								glyphBits[line * 2 + 1] = 0xFF;
							}
						}
					}

					this.glyphPatterns[glyph] = new IMO(this.fontRectangle.Width, this.fontRectangle.Height, glyphBits);
				}
			}
			else
			{
				System.Drawing.Imaging.PixelFormat fontPixelFormat = System.Drawing.Imaging.PixelFormat.Format1bppIndexed;
				System.Drawing.Rectangle scanLines = new System.Drawing.Rectangle(0, 0, spacing ? 256 : 128, this.fontRectangle.Height * 16);
				this.fontGlyphs = new System.Drawing.Bitmap(scanLines.Width, scanLines.Height, fontPixelFormat);

				System.Drawing.Imaging.BitmapData scanData = this.fontGlyphs.LockBits(scanLines,
					System.Drawing.Imaging.ImageLockMode.WriteOnly, fontPixelFormat);
				IntPtr scan0 = scanData.Scan0;

				int dIndex = 0;
				int dIndexJump = spacing ? 2 : 1;
				int dScanJump = scanData.Stride - (scanData.Width / 8);
				int fontHeight = this.fontRectangle.Height;
				int fontHeightMinusOne = fontHeight - 1;
				int fontHeightShift = fontHeight == 16 ? 4 : 3;

				this.glyphMaskerJump = spacing ? 16 : 8;

				for (int scanY = 0; scanY < scanLines.Height; scanY++)
				{
					int fIndex = (scanY >> fontHeightShift) * 16;	// Row of glyphs
					fIndex *= fontHeight;	// Bottom of glyphs
					fIndex += scanY & fontHeightMinusOne;	// Addjust for glyph line

					for (int scanX = 0; scanX < scanLines.Width; scanX += this.glyphMaskerJump)
					{
						// Pixelize
						Marshal.WriteByte(scan0, dIndex, font[fIndex]);

						dIndex += dIndexJump;
						fIndex += fontHeight;
					}

					dIndex += dScanJump;
				}

				this.fontGlyphs.UnlockBits(scanData);

				glyphPaintInfo = typeof (System.Drawing.Image).GetField("nativeObject", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
				if (glyphPaintInfo == null)
				{
					glyphPaintInfo = typeof (System.Drawing.Image).GetField("nativeImage", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
				}

				if (glyphPaintInfo != null)
				{
					object glyphPaintInfoObject = glyphPaintInfo.GetValue(this.fontGlyphs);
					if (glyphPaintInfoObject is IntPtr)
					{
						glyphPaintInfoPtr = (IntPtr) glyphPaintInfoObject;
					}

					glyphPaintInfoData = Marshal.AllocHGlobal(16);

					Marshal.WriteInt32(glyphPaintInfoData, 0, 0);
					Marshal.WriteInt32(glyphPaintInfoData, 4, 2);
				}

				this.fontLastGlyphBackground = -1;
				this.fontLastGlyphBrush = -1;
			}

			this.encoding437 = EncodingTools.GetEncoding("IBM437");
			this.charToEncodeChar = new char[1];
			this.charToEncodeByte = new byte[1];
		}

		private TerminalFont(bool isShared) : this(FontFamily.GenericMonospace, 10f)
		{
			this.fontIsShared = isShared;
		}

		internal TerminalFont(Font font)
		{
			this.Initialize(new TerminalFontInfo(font.FontFamily, font.Size));
		}

		public TerminalFont(string familyName, float emSize)
		{
			FontFamily family = FindFontFamily(familyName);
			if (family == null)
			{
				throw new ArgumentException("Font family not found.", "familyName");
			}

			if (!IsSupportedFamily(family))
			{
				throw new ArgumentException("Unsupported font family.", "familyName");
			}

			this.Initialize(new TerminalFontInfo(family, emSize));
		}

		public TerminalFont(FontFamily family, float emSize)
		{
			if (!IsSupportedFamily(family))
			{
				throw new ArgumentException("Unsupported font family.", "family");
			}

			this.Initialize(new TerminalFontInfo(family, emSize));
		}

		public TerminalFont(TerminalFontInfo info)
		{
			if (info == null)
			{
				info = new TerminalFontInfo();
			}

			this.Initialize(info);
		}

		// quadrant masks of U+2596..U+259F (1 = upper left, 2 = upper right, 4 = lower left, 8 = lower right)
		private static readonly byte[] BoxDrawingSG = new byte[]
		{
			4, 8, 1, 13,
			9, 7, 11, 2,
			6, 14
		};

		private static byte[] BoxDrawingSM = new byte[]
		{
			0x05, 0x05, 0x0A, 0x0A, 0x05, 0x05, 0x0A, 0x0A, 0x05, 0x05, 0x0A, 0x0A, 0x09, 0x09, 0x09, 0x09,
			0x0C, 0x0C, 0x0C, 0x0C, 0x03, 0x03, 0x03, 0x03, 0x06, 0x06, 0x06, 0x06, 0x0B, 0x0B, 0x0B, 0x0B,
			0x0B, 0x0B, 0x0B, 0x0B, 0x0E, 0x0E, 0x0E, 0x0E, 0x0E, 0x0E, 0x0E, 0x0E, 0x0D, 0x0D, 0x0D, 0x0D,
			0x0D, 0x0D, 0x0D, 0x0D, 0x07, 0x07, 0x07, 0x07, 0x07, 0x07, 0x07, 0x07, 0x0F, 0x0F, 0x0F, 0x0F,
			0x0F, 0x0F, 0x0F, 0x0F, 0x0F, 0x0F, 0x0F, 0x0F, 0x0F, 0x0F, 0x0F, 0x0F, 0x05, 0x05, 0x0A, 0x0A,
			0x55, 0xaa, 0x19, 0x89, 0x99, 0x4c, 0x8C, 0xCC, 0x13, 0x23, 0x33, 0x46, 0x26, 0x56, 0x1B, 0xAB,
			0xBB, 0x4E, 0xAE, 0xEE, 0x5D, 0x8D, 0xDD, 0x57, 0x27, 0x77, 0x5F, 0xAF, 0xFF, 0x09, 0x0C, 0x06,
			0x03, 0x00, 0x00, 0x00, 0x04, 0x02, 0x01, 0x08, 0x04, 0x02, 0x01, 0x08, 0x05, 0x0A, 0x05, 0x0A
		};

		private static byte[] BoxDrawingDM = new byte[9]
		{
			 0, 4, 0,
			 2, 15, 8,
			 0, 1, 0
		};

		public int Width
		{
			get { return this.fontRectangle.Width; }
		}

		public int Height
		{
			get { return this.fontRectangle.Height; }
		}

		internal static TerminalFont DefaultFont
		{
			get { return Font437; }
		}

		internal Font RegularFont
		{
			get
			{
				if (this.fontDrawingFonts == null)
				{
					return null;
				}

				if (this.fontDrawingFonts.Length > 0)
				{
					return this.fontDrawingFonts[0];
				}

				return null;
			}
		}

		private static PMO CreatePattern(byte evenRows, byte oddRows)
		{
			byte[] bits = new byte[16];
			for (int row = 0; row < 8; row++)
			{
				bits[row * 2] = (row & 1) == 0 ? evenRows : oddRows;
			}

			return new IMO(8, 8, bits);
		}

		public static TerminalFont FromDosFont(byte[] font)
		{
			return new TerminalFont(font, true);
		}

		public static TerminalFont FromDosFont(byte[] font, bool spacing)
		{
			return new TerminalFont(font, spacing);
		}

		internal static FontFamily FindFontFamily(string familyName)
		{
			if (familyName == null)
			{
				throw new ArgumentNullException("familyName");
			}

			foreach (FontFamily family in FontFamily.Families)
			{
				if (string.Compare(familyName, family.Name, true, CultureInfo.InvariantCulture) == 0)
				{
					return family;
				}
			}

			return null;
		}

		public static bool IsSupportedFamily(string familyName)
		{
			FontFamily family = FindFontFamily(familyName);
			if (family == null)
			{
				return false;
			}

			return IsSupportedFamily(family);
		}

		public static bool IsSupportedFamily(FontFamily family)
		{
			if (family == null)
			{
				throw new ArgumentNullException("family");
			}

			return family.IsStyleAvailable(FontStyle.Regular);
		}

		private void Initialize(TerminalFontInfo info)
		{
			FontFamily family = info.Family;
			float size = info.FontSize;
			SizeF padding, scale;
			info.J(out padding, out scale, out this.fontOriginGDI);

			bool bold = (info.Styles & TerminalFontStyles.Bold) != 0;
			bool italic = (info.Styles & TerminalFontStyles.Italic) != 0;

			this.fontDrawingFonts = new Font[4];
			this.fontDrawingFonts[0] = new Font(family, size, FontStyle.Regular);
			this.fontDrawingFonts[1] = bold ? new Font(family, size, FontStyle.Bold) : this.fontDrawingFonts[0];
			this.fontDrawingFonts[2] = italic ? new Font(family, size, FontStyle.Italic) : this.fontDrawingFonts[0];

			if (bold && italic)
			{
				this.fontDrawingFonts[3] = new Font(family, size, FontStyle.Bold | FontStyle.Italic);
			}
			else if (bold)
			{
				this.fontDrawingFonts[3] = this.fontDrawingFonts[1];
			}
			else
			{
				this.fontDrawingFonts[3] = this.fontDrawingFonts[2];
			}

			if (HMO.AC)
			{
				this.fontHandles = new IntPtr[4];
				for (int index = 0; index < 4; index++)
				{
					this.fontHandles[index] = this.fontDrawingFonts[index].ToHfont();
				}
			}
			else
			{
				this.charStrings = new string[256];
				for (int index = 0; index < this.charStrings.Length; index++)
				{
					this.charStrings[index] = ((char)index).ToString();
				}
			}

			if (shadePatterns == null)
			{
				shadePatterns = new PMO[3];
				shadePatterns[0] = CreatePattern(0xEE, 0xBB);
				shadePatterns[1] = CreatePattern(0x55, 0xAA);
				shadePatterns[2] = CreatePattern(0x11, 0x44);
			}

			int width, height;
			using (Bitmap bitmap = new Bitmap(32, 32))
			using (Graphics graphics = Graphics.FromImage(bitmap))
			{
				string sample = "WMH";
				SizeF sampleSize = graphics.MeasureString(sample, this.fontDrawingFonts[3]);
				width = (int)((sampleSize.Width / sample.Length + padding.Width) * scale.Width);
				height = (int)((sampleSize.Height + padding.Height) * scale.Height);
				width = Math.Max(width, 4);
				height = Math.Max(height, 4);
			}

			this.SetCellSize(width, height);
		}

		private void SetCellSize(int width, int height)
		{
			this.fontRectangle = new Rectangle(0, 0, width, height);

			int thickness = Math.Max(1, Math.Min(width, height) / 7);
			int before = thickness / 2 + (thickness & 1);
			int after = thickness / 2;

			int middle = width / 2;
			this.fontStripesX = new int[] { 0, middle - before, middle + after, width };

			middle = height / 2;
			this.fontStripesY = new int[] { 0, middle - before, middle + after, height };
		}

		internal void ResetCachedState()
		{
			this.lastFontStyle = -1;
			this.lastForeground = -1;
			this.lastBackground = -1;
		}

		[SecuritySafeCritical]
		private void SelectColors(IntPtr hdc, int foreground, int background)
		{
			if (this.lastForeground != foreground)
			{
				HMO.EC(hdc, foreground);
				this.lastForeground = foreground;
			}

			if (this.lastBackground != background)
			{
				HMO.SC(hdc, background);
				this.lastBackground = background;
			}
		}

		[SecuritySafeCritical]
		private static void FillCell(IntPtr hdc, int x, int y, int left, int top, int width, int height, IntPtr brush)
		{
			HMO.ZMO rect = new HMO.ZMO(left, top, width, height);
			rect.T(x, y);
			HMO.RC(hdc, ref rect, brush);
		}

		[SecuritySafeCritical]
		internal void DrawCharacter(Graphics graphics, IntPtr hdc, char c, int x, int y, FontStyle style, BMO foreground, BMO background)
		{
			if (foreground == null)
			{
				throw new InvalidOperationException("Foreground brush cannot be null.");
			}

			if (background == null)
			{
				throw new InvalidOperationException("Background brush cannot be null.");
			}

			byte code = 0;
			if (this.fontIsBitmap)
			{
				if (c >= ' ' && c < 127)
				{
					code = (byte)c;
				}
				else
				{
					this.charToEncodeByte[0] = 0;
					this.charToEncodeChar[0] = c;
					this.encoding437.GetBytes(this.charToEncodeChar, 0, 1, this.charToEncodeByte, 0);
					code = this.charToEncodeByte[0];
				}
			}

			int cellWidth = this.fontRectangle.Width;
			int cellHeight = this.fontRectangle.Height;

			if (hdc == IntPtr.Zero)
			{
				if (this.fontIsBitmap)
				{
					int backgroundArgb = background.Z.ToArgb();
					int foregroundArgb = foreground.Z.ToArgb();

					if (this.fontLastGlyphBackground != backgroundArgb || this.fontLastGlyphBrush != foregroundArgb)
					{
						this.fontLastGlyphBackground = backgroundArgb;
						this.fontLastGlyphBrush = foregroundArgb;

						if (this.glyphPaintInfoPtr != IntPtr.Zero)
						{
							Marshal.WriteInt32(this.glyphPaintInfoData, 8, backgroundArgb);
							Marshal.WriteInt32(this.glyphPaintInfoData, 12, foregroundArgb);
							HMO.BC(this.glyphPaintInfoPtr, this.glyphPaintInfoData);
						}
						else
						{
							System.Drawing.Imaging.ColorPalette palette = this.fontGlyphs.Palette;
							palette.Entries[0] = background.Z;
							palette.Entries[1] = foreground.Z;
							this.fontGlyphs.Palette = palette;
						}
					}

					Rectangle source = new Rectangle((code & 15) * this.glyphMaskerJump, (code >> 4) * cellHeight, cellWidth, cellHeight);
					graphics.DrawImage(this.fontGlyphs, x, y, source, GraphicsUnit.Pixel);
					return;
				}

				Font font = this.fontDrawingFonts[(int)style & 3];
				RectangleF cell = new RectangleF(x, y, cellWidth, cellHeight);
				graphics.SetClip(cell);
				graphics.Clear(background.Z);
				graphics.ResetClip();

				if (c != ' ')
				{
					string text = c <= 255 ? this.charStrings[c] : c.ToString();
					graphics.DrawString(text, font, foreground.Q, cell, StringFormat.GenericTypographic);
				}

				return;
			}

			HMO.ZMO rect = new HMO.ZMO(x, y, cellWidth, cellHeight);

			if (this.fontIsBitmap && c != ' ' && c != '\u2588')
			{
				this.SelectColors(hdc, foreground.V, background.V);
				HMO.RC(hdc, ref rect, this.glyphPatterns[code].R);

				if ((style & FontStyle.Underline) != 0)
				{
					rect = new HMO.ZMO(x, y + cellHeight * 14 / 16, cellWidth, 1);
					HMO.RC(hdc, ref rect, foreground.R);
				}

				return;
			}

			switch (c)
			{
				case ' ':
					HMO.RC(hdc, ref rect, background.R);
					if (this.fontIsBitmap)
					{
						if ((style & FontStyle.Underline) != 0)
						{
							rect = new HMO.ZMO(x, y + cellHeight * 14 / 16, cellWidth, 1);
							HMO.RC(hdc, ref rect, foreground.R);
						}
					}
					else if ((style & (FontStyle.Underline | FontStyle.Strikeout)) != 0)
					{
						this.DrawText(hdc, c, x, y, style, foreground, background, rect);
					}
					return;

				case '_':
					if (cellHeight >= 16)
					{
						this.DrawText(hdc, c, x, y, style, foreground, background, rect);
						return;
					}
					HMO.RC(hdc, ref rect, background.R);
					FillCell(hdc, x, y, 0, cellHeight - 1, cellWidth - 1, 1, foreground.R);
					return;

				case '\u2580':
					FillCell(hdc, x, y, 0, 0, cellWidth, cellHeight / 2, foreground.R);
					FillCell(hdc, x, y, 0, cellHeight / 2, cellWidth, cellHeight - cellHeight / 2, background.R);
					return;

				case '\u2581':
				case '\u2582':
				case '\u2583':
				case '\u2584':
				case '\u2585':
				case '\u2586':
				case '\u2587':
				{
					int top = ('\u2588' - c) * cellHeight / 8;
					FillCell(hdc, x, y, 0, 0, cellWidth, top, background.R);
					FillCell(hdc, x, y, 0, top, cellWidth, cellHeight - top, foreground.R);
					return;
				}

				case '\u2588':
					HMO.RC(hdc, ref rect, foreground.R);
					return;

				case '\u2589':
				case '\u258A':
				case '\u258B':
				case '\u258C':
				case '\u258D':
				case '\u258E':
				case '\u258F':
				{
					int left = ('\u2590' - c) * cellWidth / 8;
					FillCell(hdc, x, y, 0, 0, left, cellHeight, foreground.R);
					FillCell(hdc, x, y, left, 0, cellWidth - left, cellHeight, background.R);
					return;
				}

				case '\u2590':
					FillCell(hdc, x, y, 0, 0, cellWidth / 2, cellHeight, background.R);
					FillCell(hdc, x, y, cellWidth / 2, 0, cellWidth - cellWidth / 2, cellHeight, foreground.R);
					return;

				case '\u2591':
				case '\u2592':
				case '\u2593':
					this.SelectColors(hdc, foreground.V, background.V);
					HMO.RC(hdc, ref rect, shadePatterns[c - '\u2591'].R);
					return;

				case '\u2594':
				{
					int top = 1 * cellHeight / 8;
					FillCell(hdc, x, y, 0, 0, cellWidth, top, foreground.R);
					FillCell(hdc, x, y, 0, top, cellWidth, cellHeight - top, background.R);
					return;
				}

				case '\u2595':
				{
					int left = 7 * cellWidth / 8;
					FillCell(hdc, x, y, 0, 0, left, cellHeight, background.R);
					FillCell(hdc, x, y, left, 0, cellWidth - left, cellHeight, foreground.R);
					return;
				}

				case '\u2596':
				case '\u2597':
				case '\u2598':
				case '\u2599':
				case '\u259A':
				case '\u259B':
				case '\u259C':
				case '\u259D':
				case '\u259E':
				case '\u259F':
				{
					int mask = BoxDrawingSG[c - '\u2596'];
					int halfWidth = cellWidth / 2;
					int halfHeight = cellHeight / 2;
					FillCell(hdc, x, y, 0, 0, halfWidth, halfHeight, (mask & 1) != 0 ? foreground.R : background.R);
					FillCell(hdc, x, y, halfWidth, 0, cellWidth - halfWidth, halfHeight, (mask & 2) != 0 ? foreground.R : background.R);
					FillCell(hdc, x, y, 0, halfHeight, halfWidth, cellHeight - halfHeight, (mask & 4) != 0 ? foreground.R : background.R);
					FillCell(hdc, x, y, halfWidth, halfHeight, cellWidth - halfWidth, cellHeight - halfHeight, (mask & 8) != 0 ? foreground.R : background.R);
					return;
				}

				case '\u25A0':
					HMO.RC(hdc, ref rect, background.R);
					FillCell(hdc, x, y, cellWidth / 4, cellHeight / 4, cellWidth / 2, cellHeight / 2, foreground.R);
					return;

				default:
					if (c >= '\u2500' && c <= '\u257F')
					{
						int segments = BoxDrawingSM[c - '\u2500'];
						int index = 0;
						for (int column = 0; column < 3; column++)
						{
							for (int row = 0; row < 3; row++)
							{
								IntPtr brush = (BoxDrawingDM[index] & segments) != 0 ? foreground.R : background.R;
								FillCell(hdc, x, y,
									this.fontStripesX[column], this.fontStripesY[row],
									this.fontStripesX[column + 1] - this.fontStripesX[column],
									this.fontStripesY[row + 1] - this.fontStripesY[row],
									brush);
								index++;
							}
						}
						return;
					}

					this.DrawText(hdc, c, x, y, style, foreground, background, rect);
					return;
			}
		}

		[SecuritySafeCritical]
		private void DrawText(IntPtr hdc, char c, int x, int y, FontStyle style, BMO foreground, BMO background, HMO.ZMO rect)
		{
			this.SelectColors(hdc, foreground.V, background.V);

			int textX = x + this.fontOriginGDI.X + this.fontRectangle.Width / 2;
			int textY = y + this.fontOriginGDI.Y;
			int styleBits = (int)style;
			int fontIndex = styleBits & 3;

			if (c != ' ')
			{
				if (this.lastFontStyle != styleBits)
				{
					this.lastFontStyle = styleBits;
					HMO.QC(hdc, this.fontHandles[fontIndex]);
				}

				HMO.UC(hdc, textX, textY, 6, ref rect, ref c, 1, IntPtr.Zero);
			}

			if ((style & FontStyle.Underline) != 0)
			{
				if (this.fontRectangle.Height >= 16)
				{
					this.lastFontStyle = styleBits;
					HMO.QC(hdc, this.fontHandles[0]);
					HMO.VC(hdc, 1);

					c = '_';
					int offset = this.fontRectangle.Width / 5;
					textX -= offset;
					HMO.UC(hdc, textX, textY, 4, ref rect, ref c, 1, IntPtr.Zero);
					textX += offset * 2;
					HMO.UC(hdc, textX, textY, 4, ref rect, ref c, 1, IntPtr.Zero);

					HMO.VC(hdc, 2);
					HMO.QC(hdc, this.fontHandles[fontIndex]);
				}
				else
				{
					FillCell(hdc, x, y, 0, this.fontRectangle.Height - 1, this.fontRectangle.Width, 1, foreground.R);
				}
			}
		}

		[SecuritySafeCritical]
		private void Dispose(bool disposing)
		{
			for (int index = 0; index < 4; index++)
			{
				if (disposing && this.fontDrawingFonts != null && this.fontDrawingFonts[index] != null)
				{
					this.fontDrawingFonts[index].Dispose();
					this.fontDrawingFonts[index] = null;
				}

				if (this.fontHandles != null && this.fontHandles[index] != IntPtr.Zero)
				{
					HMO.KC(this.fontHandles[index]);
					this.fontHandles[index] = IntPtr.Zero;
				}
			}

			if (this.glyphPatterns != null)
			{
				for (int index = 0; index < this.glyphPatterns.Length; index++)
				{
					this.glyphPatterns[index].Dispose();
				}

				this.glyphPatterns = null;
			}

			if (disposing && this.fontGlyphs != null)
			{
				this.fontGlyphs.Dispose();
				this.fontGlyphs = null;
				this.glyphPaintInfoPtr = IntPtr.Zero;
			}

			if (this.glyphPaintInfoData != IntPtr.Zero)
			{
				Marshal.FreeHGlobal(this.glyphPaintInfoData);
				this.glyphPaintInfoData = IntPtr.Zero;
			}
		}

		internal bool FillBlockCharacter(CCA canvas, char c, int x, int y, BMO foreground, BMO background)
		{
			int foregroundArgb = foreground.N();
			int backgroundArgb = background.N();
			int cellWidth = this.fontRectangle.Width;
			int cellHeight = this.fontRectangle.Height;

			switch (c)
			{
				case ' ':
					canvas.D(x, y, cellWidth, cellHeight, backgroundArgb);
					return true;

				case '\u2580':
					canvas.D(x, y, cellWidth, cellHeight / 2, foregroundArgb);
					canvas.D(x, y + cellHeight / 2, cellWidth, cellHeight - cellHeight / 2, backgroundArgb);
					return true;

				case '\u2581':
				case '\u2582':
				case '\u2583':
				case '\u2584':
				case '\u2585':
				case '\u2586':
				case '\u2587':
				{
					int top = ('\u2588' - c) * cellHeight / 8;
					canvas.D(x, y, cellWidth, top, backgroundArgb);
					canvas.D(x, y + top, cellWidth, cellHeight - top, foregroundArgb);
					return true;
				}

				case '\u2588':
					canvas.D(x, y, cellWidth, cellHeight, foregroundArgb);
					return true;

				case '\u2589':
				case '\u258A':
				case '\u258B':
				case '\u258C':
				case '\u258D':
				case '\u258E':
				case '\u258F':
				{
					int left = ('\u2590' - c) * cellWidth / 8;
					canvas.D(x, y, left, cellHeight, foregroundArgb);
					canvas.D(x + left, y, cellWidth - left, cellHeight, backgroundArgb);
					return true;
				}

				case '\u2590':
					canvas.D(x, y, cellWidth / 2, cellHeight, backgroundArgb);
					canvas.D(x + cellWidth / 2, y, cellWidth - cellWidth / 2, cellHeight, foregroundArgb);
					return true;

				case '\u2591':
				case '\u2592':
				case '\u2593':
				{
					canvas.D(x, y, cellWidth, cellHeight, backgroundArgb);
					int density = c - '\u2590';
					Color color = foreground.Z;
					int alpha = density * color.A >> 2;
					int shade = (alpha << 24) + (color.R << 16) + (color.G << 8) + color.B;
					canvas.D(x, y, cellWidth, cellHeight, shade);
					return true;
				}

				case '\u2594':
				{
					int top = 1 * cellHeight / 8;
					canvas.D(x, y, cellWidth, top, foregroundArgb);
					canvas.D(x, y + top, cellWidth, cellHeight - top, backgroundArgb);
					return true;
				}

				case '\u2595':
				{
					int left = 7 * cellWidth / 8;
					canvas.D(x, y, left, cellHeight, backgroundArgb);
					canvas.D(x + left, y, cellWidth - left, cellHeight, foregroundArgb);
					return true;
				}

				case '\u2596':
				case '\u2597':
				case '\u2598':
				case '\u2599':
				case '\u259A':
				case '\u259B':
				case '\u259C':
				case '\u259D':
				case '\u259E':
				case '\u259F':
				{
					int mask = BoxDrawingSG[c - '\u2596'];
					int halfWidth = cellWidth / 2;
					int halfHeight = cellHeight / 2;
					canvas.D(x, y, halfWidth, halfHeight, (mask & 1) != 0 ? foregroundArgb : backgroundArgb);
					canvas.D(x + halfWidth, y, cellWidth - halfWidth, halfHeight, (mask & 2) != 0 ? foregroundArgb : backgroundArgb);
					canvas.D(x, y + halfHeight, halfWidth, cellHeight - halfHeight, (mask & 4) != 0 ? foregroundArgb : backgroundArgb);
					canvas.D(x + halfWidth, y + halfHeight, cellWidth - halfWidth, cellHeight - halfHeight, (mask & 8) != 0 ? foregroundArgb : backgroundArgb);
					return true;
				}

				case '\u25A0':
					canvas.D(x, y, cellWidth, cellHeight, backgroundArgb);
					canvas.D(x + cellWidth / 4, y + cellHeight / 4, cellWidth / 2, cellHeight / 2, foregroundArgb);
					return true;

				default:
					if (c >= '\u2500' && c <= '\u257F')
					{
						int segments = BoxDrawingSM[c - '\u2500'];
						int index = 0;
						for (int column = 0; column < 3; column++)
						{
							for (int row = 0; row < 3; row++)
							{
								int color = (BoxDrawingDM[index] & segments) != 0 ? foregroundArgb : backgroundArgb;
								canvas.D(x + this.fontStripesX[column], y + this.fontStripesY[row],
									this.fontStripesX[column + 1] - this.fontStripesX[column],
									this.fontStripesY[row + 1] - this.fontStripesY[row],
									color);
								index++;
							}
						}
						return true;
					}

					return false;
			}
		}

		private void ApplySize(WCA measurer)
		{
			SizeF size = measurer.D();
			int width = Math.Max((int)size.Width, 4);
			int height = Math.Max((int)size.Height, 4);
			this.SetCellSize(width, height);
		}

		public void Dispose()
		{
			if (this.fontIsShared)
			{
				return;
			}

			this.Dispose(true);
			GC.SuppressFinalize(this);
		}

		~TerminalFont()
		{
			this.Dispose(false);
		}
	}
}
