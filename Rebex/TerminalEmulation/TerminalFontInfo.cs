using System;
using System.Drawing;
using System.Globalization;
using System.Runtime.InteropServices;

namespace Rebex.TerminalEmulation
{
	/// <summary>
	/// Representation of font.
	/// </summary>
	[ComVisible(false)]
	public class TerminalFontInfo
	{
		private FontFamily _family;
		private float _fontSize;
		private Size _extraSize;
		private Point _characterPosition;
		private TerminalFontStyles _styles;

		/// <summary>
		/// Creates the instance of <see cref="TerminalFontInfo"/> with default monospaced font.
		/// </summary>
		public TerminalFontInfo()
		{
			// Family is set directly so the constructor never runs the family validation.
			_family = FontFamily.GenericMonospace;
			this.FontSize = 10;
			// New fonts start with both bold and italic allowed.
			this.Styles = TerminalFontStyles.Bold | TerminalFontStyles.Italic;
		}

		internal TerminalFontInfo(FontFamily family, float fontSize)
			: this()
		{
			// Assigned directly, bypassing the Family setter, so the supported-family check is not
			// applied here.
			_family = family;
			this.FontSize = fontSize;
		}

		/// <summary>
		/// Gets or sets the font family name.
		/// </summary>
		public string FamilyName
		{
			get { return this._family.Name; }
			set
			{
				// Null falls back to the generic monospace family instead of throwing.
				if (value == null)
				{
					_family = FontFamily.GenericMonospace;
				}
				else
				{
					FontFamily newFamily = TerminalFont.GetSystemFontFamily(value);
					if (newFamily == null)
						throw new ArgumentException("Font family not found.", "value");
					_family = newFamily;
				}
			}
		}

		/// <summary>
		/// Gets or sets the font family.
		/// </summary>
		public FontFamily Family
		{
			get { return _family; }
			set
			{
				if (value == null)
				{
					_family = FontFamily.GenericMonospace;
				}
				else
				{
					// Families that fail the support check are rejected with an exception; the
					// current family stays as it was.
					if (!TerminalFont.IsSupportedFamily(value))
						throw new ArgumentException("Unsupported font family.", "value");
					_family = value;
				}
			}
		}

		/// <summary>
		/// Gets or sets the font size.
		/// </summary>
		public float FontSize
		{
			get { return _fontSize; }
			set { _fontSize = value; }
		}

		/// <summary>
		/// Gets or sets the extra size.
		/// </summary>
		public Size ExtraSize
		{
			get { return _extraSize; }
			set { _extraSize = value; }
		}

		/// <summary>
		/// Gets or sets the character position.
		/// </summary>
		public Point CharacterPosition
		{
			get { return _characterPosition; }
			set { _characterPosition = value; }
		}

		/// <summary>
		/// Gets or sets the font styles.
		/// </summary>
		public TerminalFontStyles Styles
		{
			get { return _styles; }
			set { _styles = value; }
		}

		/// <summary>
		/// Gets the font metric factor.
		/// </summary>
		/// <param name="extraSize">Extra size.</param>
		/// <param name="widthRatio">The ratio to adjust width of font.</param>
		/// <param name="characterPosition">Character position.</param>
		internal void GetMetricFactor(out SizeF extraSize, out SizeF widthRatio, out Point characterPosition)
		{
			extraSize = new SizeF(ExtraSize.Width, ExtraSize.Height);

			characterPosition = this.CharacterPosition;
			widthRatio = new SizeF(1f, 1f);
			if (Helper.IsMono)
			{
				// in mono, these fonts look bad under certain sizes so let's compensate in our calculation
				switch (this.FamilyName.ToLower(CultureInfo.InvariantCulture))
				{
					case "lucida console":
						// Bold Lucida Console gets no width or position adjustment, only the
						// half-pixel reduction below.
						if ((Styles & TerminalFontStyles.Bold) == TerminalFontStyles.Bold)
							break;
						if (this.FontSize < 10)
							characterPosition.X++;
						// zf ramps linearly from 0 at size 4 to 1 at size 19 and is clamped to [0,
						// 1]; at size 10, zf = 0.4.
						float zf = Math.Max(0, Math.Min(1f, (FontSize - 4f) / 15f));
						// Width ratio shrinks from 1.0 toward 0.8 as zf grows; at size 10 it is
						// 0.6 + 0.32 = 0.92.
						widthRatio.Width = (1 - zf) + (0.8f * zf);
						break;
					case "consolas":
						if (this.FontSize < 10)
							characterPosition.X++;
						break;
				}

				// Applies to every family under Mono, so the extra size can go negative when
				// ExtraSize is zero.
				extraSize.Width -= 0.5f;
				extraSize.Height -= 0.5f;
			}
		}
	}
}
