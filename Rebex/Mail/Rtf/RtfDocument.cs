// The RTF document model that RtfSource and MainDocument (RtfSourceAndMainDocument.cs) read and write: the parts (AbstractPart, TextRun, tables, style sheet), the character and paragraph formatting and the
// reader Rtf2Html that feeds an RTF text through RtfSource into XHTML.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace Rebex.Mail.Rtf
{
	internal enum ParagraphAlignment
	{
		Left,
		Center,
		Right,
		Justify,
		Distributed
	}

	/// <summary>A font named by its number in the font table ("f1").</summary>
	internal class RtfFontReference : RtfFont
	{
		internal RtfFontReference(string name, int number, RtfSource owner) : base(name, number, owner) { }
	}

	/// <summary>Character formatting: font, size, style and the color table indexes (-1 = none).</summary>
	internal class TextFormatting : RtfCharacterFormat
	{
		public RtfFont Font;
		public RtfFontSize FontSize;
		public RtfTextStyle Style;
		public int ForegroundColor = -1;
		public int BackgroundColor = -1;

		public TextFormatting(RtfSource owner) : base(owner)
		{
			FontSize = new RtfFontSize(owner);
			Style = new RtfTextStyle(owner);
		}

		public override RtfFormat Clone()
		{
			TextFormatting copy = (TextFormatting)MemberwiseClone();
			copy.FontSize = new RtfFontSize(FontSize.Size, Owner);
			copy.Style = new RtfTextStyle(Owner)
			{
				Bold = Style.Bold, Italic = Style.Italic, Underline = Style.Underline, Strike = Style.Strike,
				Superscript = Style.Superscript, Subscript = Style.Subscript, SmallCaps = Style.SmallCaps,
				AllCaps = Style.AllCaps, Hidden = Style.Hidden, Outline = Style.Outline
			};
			return copy;
		}

		internal override string ToHtml()
		{
			StringBuilder css = new StringBuilder();
			if (Font != null)
			{
				string name = Owner.GetFontNameForIndex(Font.Number);
				if (name.Length != 0)
					css.Append("font-family:").Append(name).Append(';');
			}
			css.Append(FontSize.ToCss());
			if (Style.Bold) css.Append("font-weight:bold;");
			if (Style.Italic) css.Append("font-style:italic;");
			if (Style.Underline || Style.Strike)
				css.Append("text-decoration:").Append(Style.Underline && Style.Strike ? "underline line-through" : Style.Underline ? "underline" : "line-through").Append(';');
			if (Style.Superscript) css.Append("vertical-align:super;");
			if (Style.Subscript) css.Append("vertical-align:sub;");
			if (Style.SmallCaps) css.Append("font-variant:small-caps;");
			if (Style.AllCaps) css.Append("text-transform:uppercase;");
			if (Style.Hidden) css.Append("display:none;");
			if (ForegroundColor >= 0) css.Append(Owner.GetFontForegroundColor(ForegroundColor));
			if (BackgroundColor >= 0) css.Append(Owner.GetFontBackgroundColor(BackgroundColor));
			return css.ToString();
		}

		public override bool Equals(object o)
		{
			TextFormatting other = o as TextFormatting;
			return other != null && Equals(Font, other.Font) && FontSize.Equals(other.FontSize) && Style.Equals(other.Style)
				&& ForegroundColor == other.ForegroundColor && BackgroundColor == other.BackgroundColor;
		}

		public override int GetHashCode()
		{
			return Style.GetHashCode() ^ FontSize.GetHashCode() ^ ForegroundColor ^ (BackgroundColor << 8);
		}
	}

	/// <summary>Paragraph formatting; SpaceBefore/SpaceAfter in twips.</summary>
	internal class FormattingProperties : RtfFormat
	{
		public bool InTable;
		public ParagraphAlignment Align;
		public int SpaceBefore;
		public int SpaceAfter;

		public FormattingProperties(RtfSource owner) : base(owner) { }

		internal override string ToHtml()
		{
			StringBuilder css = new StringBuilder();
			if (Align != ParagraphAlignment.Left)
				css.Append("text-align:").Append(Align == ParagraphAlignment.Distributed ? "justify" : Align.ToString().ToLowerInvariant()).Append(';');
			if (SpaceBefore != 0)
				css.AppendFormat(CultureInfo.InvariantCulture, "margin-top:{0}pt;", SpaceBefore / 20.0);
			if (SpaceAfter != 0)
				css.AppendFormat(CultureInfo.InvariantCulture, "margin-bottom:{0}pt;", SpaceAfter / 20.0);
			return css.ToString();
		}
	}

	/// <summary>
	/// A node of the document: an XHTML element (Discriminator) with its formatting as style and its child parts.
	/// The character formatting commands are handled here, on the source's current formatting.
	/// </summary>
	internal abstract class AbstractPart
	{
		private readonly List<AbstractPart> mElements = new List<AbstractPart>();

		protected AbstractPart(RtfSource source, RtfFormat formatting)
		{
			Source = source;
			Formatting = formatting;
		}

		public RtfSource Source { get; private set; }

		public RtfFormat Formatting { get; set; }

		public AbstractPart Parent { get; private set; }

		public abstract string Discriminator { get; }

		public virtual bool EscapeEntityReferences
		{
			get { return Parent == null || Parent.EscapeEntityReferences; }
		}

		public int Count
		{
			get { return mElements.Count; }
		}

		public AbstractPart this[int index]
		{
			get { return mElements[index]; }
		}

		/// <summary>The part that takes the commands this one leaves: its last child.</summary>
		public virtual AbstractPart InnerPart
		{
			get { return mElements.Count == 0 ? null : mElements[mElements.Count - 1]; }
		}

		public TextRun LastTextRun
		{
			get { return InnerPart as TextRun; }
		}

		public void AddElement(AbstractPart part)
		{
			part.Parent = this;
			mElements.Add(part);
		}

		public void RemoveAt(int index)
		{
			mElements.RemoveAt(index);
		}

		public virtual MainDocument GetMainDocument()
		{
			return InnerPart == null ? null : InnerPart.GetMainDocument();
		}

		internal virtual bool ProcessRtfCommand(string opt)
		{
			TextFormatting f = Source.CurrentTextFormatting;
			int value;
			switch (opt)
			{
				case "plain": f.Style = new RtfTextStyle(Source); f.FontSize = new RtfFontSize(Source); f.ForegroundColor = f.BackgroundColor = -1; return true;
				case "b": f.Style.Bold = true; return true;
				case "b0": f.Style.Bold = false; return true;
				case "i": f.Style.Italic = true; return true;
				case "i0": f.Style.Italic = false; return true;
				case "ul": f.Style.Underline = true; return true;
				case "ul0":
				case "ulnone": f.Style.Underline = false; return true;
				case "strike": f.Style.Strike = true; return true;
				case "strike0": f.Style.Strike = false; return true;
				case "super": f.Style.Superscript = true; f.Style.Subscript = false; return true;
				case "sub": f.Style.Subscript = true; f.Style.Superscript = false; return true;
				case "nosupersub": f.Style.Superscript = f.Style.Subscript = false; return true;
				case "scaps": f.Style.SmallCaps = true; return true;
				case "caps": f.Style.AllCaps = true; return true;
				case "v": f.Style.Hidden = true; return true;
				case "v0": f.Style.Hidden = false; return true;
				case "outl": f.Style.Outline = true; return true;
				case "par":
				case "line":
					MainDocument doc = GetMainDocument();
					if (doc != null)
						doc.AddElement(new LineBreak(Source));
					return true;
			}
			if (Rtf2Html.TryGetCommandValue(opt, "fs", out value)) { f.FontSize = new RtfFontSize(value / 2, Source); return true; }
			if (Rtf2Html.TryGetCommandValue(opt, "cf", out value)) { f.ForegroundColor = value; return true; }
			if (Rtf2Html.TryGetCommandValue(opt, "cb", out value) || Rtf2Html.TryGetCommandValue(opt, "highlight", out value)) { f.BackgroundColor = value; return true; }
			if (Rtf2Html.TryGetCommandValue(opt, "f", out value)) { Source.RedefineCurrentFont(value); return true; }
			return false;
		}

		public virtual void Normalize()
		{
			foreach (AbstractPart part in mElements)
				part.Normalize();
		}

		public virtual string ToXml()
		{
			StringBuilder xml = new StringBuilder();
			xml.Append('<').Append(Discriminator);
			string style = Formatting == null ? "" : Formatting.ToHtml();
			if (style.Length != 0)
				xml.Append(" style=\"").Append(style).Append('"');
			xml.Append('>');
			foreach (AbstractPart part in mElements)
				xml.Append(part.ToXml());
			return xml.Append("</").Append(Discriminator).Append('>').ToString();
		}
	}

	/// <summary>A run of text in one character formatting (a span).</summary>
	internal class TextRun : AbstractPart
	{
		private readonly StringBuilder mText;

		public TextRun(string text, RtfSource source, TextFormatting formatting)
			: base(source, formatting.Clone())
		{
			mText = new StringBuilder(text);
		}

		public override string Discriminator
		{
			get { return "span"; }
		}

		public void Append(string text)
		{
			mText.Append(text);
		}

		public string GetText()
		{
			return mText.ToString();
		}

		public override string ToString()
		{
			return GetText();
		}

		public override MainDocument GetMainDocument()
		{
			return Parent == null ? null : Parent.GetMainDocument();
		}

		public override string ToXml()
		{
			if (mText.Length == 0)
				return string.Empty;
			StringBuilder text = new StringBuilder();
			foreach (char c in mText.ToString())
			{
				switch (c)
				{
					case '<': text.Append("&lt;"); break;
					case '>': text.Append("&gt;"); break;
					case '&': text.Append("&amp;"); break;
					case '"': text.Append("&quot;"); break;
					default:
						// outside the body's own text the characters stand as they are
						if (c > 127 && EscapeEntityReferences)
							text.Append("&#").Append((int)c).Append(';');
						else
							text.Append(c);
						break;
				}
			}
			string style = Formatting.ToHtml();
			return style.Length == 0 ? text.ToString() : "<span style=\"" + style + "\">" + text + "</span>";
		}
	}

	/// <summary>A \par or \line.</summary>
	internal class LineBreak : AbstractPart
	{
		public LineBreak(RtfSource source) : base(source, null) { }

		public override string Discriminator
		{
			get { return "br"; }
		}

		public override string ToXml()
		{
			return "<br/>";
		}
	}

	/// <summary>
	/// A destination whose text is not part of the document (style sheet, document info, pictures, unknown
	/// \* groups): it takes the text into a document of its own that is never written.
	/// </summary>
	internal class StyleSheetGroup : AbstractPart
	{
		public StyleSheetGroup(RtfSource source) : base(source, null)
		{
			AddElement(new MainDocument(source, source.CurrentFormatting));
		}

		public override string Discriminator
		{
			get { return "style"; }
		}

		internal override bool ProcessRtfCommand(string opt)
		{
			return true;
		}

		public override string ToXml()
		{
			return string.Empty;
		}
	}

	/// <summary>A part inside a table (a cell); Table is the table it stands in.</summary>
	internal abstract class RtfTableCellGroup : AbstractPart
	{
		protected RtfTableCellGroup(RtfSource source, RtfFormat formatting) : base(source, formatting) { }

		public RtfTable Table
		{
			get
			{
				AbstractPart part = Parent;
				while (part != null && !(part is RtfTable))
					part = part.Parent;
				return (RtfTable)part;
			}
		}
	}

	/// <summary>A table cell: a document of its own (td).</summary>
	internal class RtfTableCell : RtfTableCellGroup
	{
		public RtfTableCell(RtfSource source, FormattingProperties formatting) : base(source, null)
		{
			AddElement(new MainDocument(source, formatting));
		}

		public override string Discriminator
		{
			get { return "td"; }
		}

		public bool IsEmpty
		{
			get
			{
				MainDocument doc = (MainDocument)this[0];
				for (int i = 0; i < doc.Count; i++)
				{
					TextRun run = doc[i] as TextRun;
					if (run == null || run.GetText().Length != 0)
						return false;
				}
				return true;
			}
		}

		internal override bool ProcessRtfCommand(string opt)
		{
			return InnerPart.ProcessRtfCommand(opt);
		}
	}

	internal class RtfTableRow : AbstractPart
	{
		public RtfTableRow(RtfSource source) : base(source, null) { }

		public override string Discriminator
		{
			get { return "tr"; }
		}

		internal override bool ProcessRtfCommand(string opt)
		{
			return InnerPart != null && InnerPart.ProcessRtfCommand(opt);
		}

		/// <summary>The cell a closing \cell or \row opened and no text reached is dropped.</summary>
		public override void Normalize()
		{
			while (Count > 1 && ((RtfTableCell)this[Count - 1]).IsEmpty)
				RemoveAt(Count - 1);
			base.Normalize();
		}
	}

	/// <summary>A table: rows of cells; the text goes to the current cell of the current row.</summary>
	internal class RtfTable : AbstractPart
	{
		private bool mCellEnded;

		public RtfTable(RtfSource source, AbstractPart parent) : base(source, null)
		{
			RtfTableRow row = new RtfTableRow(source);
			row.AddElement(new RtfTableCell(source, CellFormatting));
			AddElement(row);
		}

		public override string Discriminator
		{
			get { return "table"; }
		}

		public RtfTableRow CurrentRow
		{
			get { return (RtfTableRow)this[Count - 1]; }
		}

		public FormattingProperties CellFormatting
		{
			get { return (FormattingProperties)Source.CurrentFormatting.Clone(); }
		}

		public override AbstractPart InnerPart
		{
			get { return CurrentRow.InnerPart; }
		}

		internal override bool ProcessRtfCommand(string opt)
		{
			return InnerPart.ProcessRtfCommand(opt);
		}

		/// <summary>Makes the current cell (a new one after \cell) the destination of the text.</summary>
		public void PrepareForText()
		{
			if (mCellEnded)
			{
				mCellEnded = false;
				CurrentRow.AddElement(new RtfTableCell(Source, CellFormatting));
			}
			Source.Destination = InnerPart;
		}

		/// <summary>Ends the current cell: the table is the destination until text opens the next one.</summary>
		public void NextCell()
		{
			mCellEnded = true;
			Source.Destination = this;
		}
	}

	/// <summary>Reads an RTF text through RtfSource and gives its XHTML.</summary>
	internal static class Rtf2Html
	{
		public static string RemoveLineBreaks(string value)
		{
			return value.Replace("\r", "").Replace("\n", "");
		}

		/// <summary>Every space after the first of a run becomes a no-break space, so the run keeps its width.</summary>
		public static string ReplaceMultpleSpaces2NonBreakingSpaces(string value)
		{
			StringBuilder result = new StringBuilder(value.Length);
			for (int i = 0; i < value.Length; i++)
				result.Append(value[i] == ' ' && i > 0 && value[i - 1] == ' ' ? '\u00A0' : value[i]);
			return result.ToString();
		}

		/// <summary>The number of a command word "name[-]digits".</summary>
		public static bool TryGetCommandValue(string opt, string name, out int value)
		{
			value = 0;
			return opt.Length > name.Length && opt.StartsWith(name, StringComparison.Ordinal)
				&& int.TryParse(opt.Substring(name.Length), NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture, out value);
		}

		private enum Mode { Document, Fonts, Colors }

		public static string Convert(string rtf)
		{
			RtfSource source = new RtfSource();
			Stack<KeyValuePair<AbstractPart, Mode>> groups = new Stack<KeyValuePair<AbstractPart, Mode>>();
			Mode mode = Mode.Document;
			StringBuilder text = new StringBuilder();
			int fontNumber = 0, red = 0, green = 0, blue = 0, colorIndex = 0, skip = 0, unicodeSkip = 1;
			bool ignorable = false, colorSet = false;
			Encoding ansi = Encoding.Latin1;

			Action flush = delegate
			{
				if (text.Length == 0)
					return;
				string s = text.ToString();
				text.Length = 0;
				if (mode == Mode.Document)
				{
					source.ParseText(s, false);
					return;
				}
				foreach (char c in s)
				{
					if (c != ';')
						text.Append(c);
					else if (mode == Mode.Fonts)
					{
						source.mFonts2[fontNumber] = new RtfFont(text.ToString().Trim(), fontNumber, source);
						text.Length = 0;
					}
					else
					{
						// an entry without components is the automatic color: its index stays unset
						if (colorSet)
							source.mColors[colorIndex] = new RtfColor("c" + colorIndex, red, green, blue, 0, 0);
						colorIndex++;
						red = green = blue = 0;
						colorSet = false;
					}
				}
				if (mode == Mode.Colors)
					text.Length = 0;
			};

			for (int i = 0; i < rtf.Length; i++)
			{
				char c = rtf[i];
				if (c == '{' || c == '}')
				{
					flush();
					if (c == '{')
					{
						groups.Push(new KeyValuePair<AbstractPart, Mode>(source.Destination, mode));
						source.OpenNewFontGroup();
					}
					else if (groups.Count > 0)
					{
						KeyValuePair<AbstractPart, Mode> outer = groups.Pop();
						source.CloseFontGroup();
						source.Destination = outer.Key;
						mode = outer.Value;
					}
					ignorable = false;
					continue;
				}
				if (c == '\r' || c == '\n')
					continue;
				if (c != '\\')
				{
					if (skip > 0) skip--;
					else text.Append(c);
					continue;
				}
				if (++i >= rtf.Length)
					break;
				c = rtf[i];
				if (!char.IsLetter(c))
				{
					switch (c)
					{
						case '\'':
							if (i + 2 < rtf.Length && int.TryParse(rtf.Substring(i + 1, 2), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out int code))
							{
								if (skip > 0) skip--;
								else text.Append(ansi.GetString(new[] { (byte)code }));
							}
							i += 2;
							break;
						case '~': text.Append('\u00A0'); break;
						case '_': text.Append('-'); break;
						case '*': ignorable = true; break;
						case '\\':
						case '{':
						case '}': text.Append(c); break;
					}
					continue;
				}
				int start = i;
				while (i < rtf.Length && char.IsLetter(rtf[i])) i++;
				string word = rtf.Substring(start, i - start);
				int numberStart = i;
				if (i < rtf.Length && rtf[i] == '-') i++;
				while (i < rtf.Length && char.IsDigit(rtf[i])) i++;
				string opt = rtf.Substring(start, i - start);
				int number;
				bool hasNumber = int.TryParse(rtf.Substring(numberStart, i - numberStart), NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture, out number);
				if (i >= rtf.Length || rtf[i] != ' ')
					i--;

				if (word == "u" && hasNumber)
				{
					text.Append((char)(number < 0 ? number + 65536 : number));
					skip = unicodeSkip;
					continue;
				}
				if (word == "uc" && hasNumber) { unicodeSkip = number; continue; }
				if (mode != Mode.Document)
					flush();
				if (mode == Mode.Fonts)
				{
					if (word == "f" && hasNumber) fontNumber = number;
					continue;
				}
				if (mode == Mode.Colors)
				{
					if (word == "red") red = number;
					else if (word == "green") green = number;
					else if (word == "blue") blue = number;
					colorSet = true;
					continue;
				}
				flush();
				switch (word)
				{
					case "fonttbl": mode = Mode.Fonts; break;
					case "colortbl": mode = Mode.Colors; break;
					case "stylesheet":
					case "info":
					case "pict":
					case "header":
					case "footer":
					case "object":
						source.Destination = new StyleSheetGroup(source);
						break;
					case "tab": text.Append('\t'); break;
					default:
						if (ignorable)
							source.Destination = new StyleSheetGroup(source);
						else
							source.Destination.ProcessRtfCommand(opt);
						break;
				}
				ignorable = false;
			}
			flush();
			source.Normalize();
			return source.GetXml();
		}
	}
}
