/*
 * Builds a document tree from parsed RTF and renders it through ToXml. RtfSource holds the shared
 * parsing state: a character-formatting stack and a paragraph-formatting stack that are pushed and
 * popped together for each group, plus the color and font tables and the current Destination part.
 * It merges text into the destination's last TextRun when the formatting matches. MainDocument is
 * a body or div part that reacts to paragraph and table commands, moves Source.Destination between
 * table parts, and joins neighbouring runs that have equal formatting when normalized.
 */
using System.Collections.Generic;

namespace Rebex.Mail.Rtf
{
	internal class RtfSource
	{
		//
		// fields
		//

		// top-level contents
		private AbstractPart mContents;
		// current destination
		private AbstractPart mDestination;

		// Stack of character formatting values.
		private readonly Stack<TextFormatting> mFonts;

		// Stack of paragraph formatting values.
		private readonly Stack<FormattingProperties> mFormatting;

		//
		// public
		// 
		public readonly Dictionary<int, RtfColor> mColors;
		public readonly Dictionary<int, RtfFont> mFonts2;
		public string xml;
		//
		// non-public
		//

		// index of the font set by the last 'f' command with argument
		private int mLastFontIndex = -1;

		//
		// construction/initialization
		//

		// -- public --

		internal RtfSource()
		{
			mColors = new Dictionary<int, RtfColor>();
			mFonts2 = new Dictionary<int, RtfFont>();
			// Both stacks must hold an entry before a MainDocument is built, because its
			// constructor reads CurrentTextFormatting through Peek, which throws on an empty
			// stack.
			mFonts = new Stack<TextFormatting>();
			mFonts.Push(new TextFormatting(this));
			mFormatting = new Stack<FormattingProperties>();
			mFormatting.Push(new FormattingProperties(this));
			mContents = new MainDocument(this, mFormatting.Peek());
			mDestination = new MainDocument(this, mFormatting.Peek());

			// The destination starts as a child of the top-level contents, so text written to it
			// appears in GetXml output.
			mContents.AddElement(mDestination);
		}

		//
		// properties
		//

		// -- internal --

		internal TextFormatting CurrentTextFormatting
		{
			get { return mFonts.Peek(); }
		}
		internal FormattingProperties CurrentFormatting
		{
			get { return mFormatting.Peek(); }
		}

		// -- public --

		public AbstractPart Destination
		{
			get { return mDestination; }
			set { mDestination = value; }
		}

		//
		// constructing the final representation
		//

		// -- internal --

		internal void ParseText(string value, bool preserveWhitespaces)
		{
			// Input that holds only line breaks is dropped here, before any run is created.
			value = Rtf2Html.RemoveLineBreaks(value);
			if (value.Length == 0)
				return;

			if (!preserveWhitespaces)
				value = Rtf2Html.ReplaceMultpleSpaces2NonBreakingSpaces(value);

			RtfTable table = Destination as RtfTable;
			if (table != null)
				table.PrepareForText();

			MainDocument par = Destination.GetMainDocument();
			if (par == null)
				return;

			// MainDocument adds an empty run in its constructor, so a freshly created part already
			// has a last run to compare against.
			TextRun blast = par.LastTextRun;
			if (blast != null)
			{
				if (blast.Formatting.Equals(CurrentTextFormatting))
				{
					blast.Append(value);
					return;
				}
			}
			// In a style sheet group, a last run whose string form is empty is removed, so the new
			// run takes its place.
			if (Destination is StyleSheetGroup)
			{
				if (blast.ToString() == string.Empty)
					par.RemoveAt(par.Count - 1);
			}
				
			TextRun addedBlast = new TextRun(value, this, CurrentTextFormatting);
			par.AddElement(addedBlast);
		}
		

		//
		// operations
		//

		// -- public --
		
		public string GetXml()
		{
			return mContents.ToXml();
		}

		// -- internal --

		internal void OpenNewFontGroup()
		{
			// Clones let a nested group change formatting without changing the enclosing group's
			// values; each call must be matched by one CloseFontGroup.
			mFonts.Push((TextFormatting)CurrentTextFormatting.Clone());
			mFormatting.Push((FormattingProperties)CurrentFormatting.Clone());
		}

		internal void CloseFontGroup()
		{
			// Popping the bottom entries would leave the stacks empty, and the Current properties
			// would then throw.
			this.mFonts.Pop();
			this.mFormatting.Pop();
		}

		public void ResetParagraphFormatting()
		{
			// Only the top paragraph entry is replaced with defaults; the outer groups' saved
			// values stay as they were.
			mFormatting.Pop();
			mFormatting.Push(new FormattingProperties(this));
		}

		public void Normalize()
		{
			mContents.Normalize();
		}

		internal void RedefineCurrentFont(int value)
		{
			mLastFontIndex = value;

			// define it as currently active font
			var formatting = new TextFormatting(this);
			formatting.Font = new RtfFontReference(string.Concat("f", value), value, this);
			mFonts.Push(formatting);
		}

		// returns the font name for the font index
		public string GetFontNameForIndex(int index)
		{
			RtfFont txt;
			// When the index is unknown, the name of the last font set is returned. For example,
			// index 5 is missing and the last index is 2, so font 2's name comes back. If both are
			// missing, the result is an empty string.
			if (mFonts2.TryGetValue(index, out txt))
			{
				return txt.Name;
			}
			else
			{
				txt = null;
				if (mLastFontIndex != -1)
				{
					if (mFonts2.TryGetValue(mLastFontIndex, out txt))
					{
						return txt.Name;
					}
				}
				return "";
			}
		}

		// converts foreground color index to the appropriate CSS style
		public string GetFontForegroundColor(int index)
		{
			RtfColor color;

			if (mColors.TryGetValue(index, out color))
			{
				// Gives "color:#" followed by the color's value; an unknown index gives an empty
				// string, so no style is emitted.
				return string.Concat("color:#", color.ToColorValue());
			}

			return string.Empty;
		}

		// converts background color index to the appropriate CSS style
		public string GetFontBackgroundColor(int index)
		{
			RtfColor color;

			if (mColors.TryGetValue(index, out color))
			{
				return string.Concat("background-color:#", color.ToColorValue());
			}

			return string.Empty;
		}
	}

	internal class MainDocument : AbstractPart
	{
		//
		// construction / initialization
		//

		// -- public --
		public MainDocument(RtfSource source, FormattingProperties formatting)
			: base(source, formatting)
		{
			// The empty run gives ParseText a LastTextRun to compare against or to append to.
			this.AddElement(new TextRun("", source, source.CurrentTextFormatting));
		}

		//
		// AbstractPart implementation
		//

		// -- public --
		public override string Discriminator
		{
			// Only the root part, the one without a parent, renders as body; nested parts render
			// as div.
			get { return this.Parent == null ? "body" : "div"; }
		}

		public override bool EscapeEntityReferences
		{
			get 
			{ 
				return Discriminator != "div";
			}
		}

		//
		// properties
		//

		// -- public --

		public FormattingProperties ParagraphFormatting
		{
			get { return (FormattingProperties) Formatting; }
		}

		public override MainDocument GetMainDocument()
		{
			return this;
		}

		//
		// operations overrides
		//

		// -- internal --

		internal override bool ProcessRtfCommand(string opt)
		{
			switch (opt)
			{
				case "intbl":
				case "trowd":
					// The paragraph being built and the source's current paragraph formatting are
					// both updated, so paragraphs that follow inherit the flag.
					if (opt == "intbl")
					{
						ParagraphFormatting.InTable = true;
						Source.CurrentFormatting.InTable = true;
					}

					// A table is created only when this part is not already inside a cell group.
					// Text that follows then goes to the table's first cell.
					if (!(this.Parent is RtfTableCellGroup))
					{
						// still in the main document: create a table and make its cell the destination
						var table = new RtfTable(Source, this.Parent);
						this.Parent.AddElement(table);
						Source.Destination = table.InnerPart as RtfTableCell;
					}
					return true;
				case "row":
					RtfTableCellGroup rowGroup = this.Parent as RtfTableCellGroup;
					if (rowGroup != null)
					{
						// A new cell is appended to the current row, and the row becomes the
						// destination.
						rowGroup.Table.CurrentRow.AddElement(new RtfTableCell(Source, rowGroup.Table.CellFormatting));
						Source.Destination = rowGroup.Table.CurrentRow;
					}
					return true;
				case "cell":
					RtfTableCellGroup cellGroup = this.Parent as RtfTableCellGroup;
					if (cellGroup != null)
					{
						cellGroup.Table.NextCell();
					}
					return true;
				case "qc":
					ParagraphFormatting.Align = ParagraphAlignment.Center;
					Source.CurrentFormatting.Align = ParagraphAlignment.Center;
					return true;
				case "ql":
					ParagraphFormatting.Align = ParagraphAlignment.Left;
					Source.CurrentFormatting.Align = ParagraphAlignment.Left;
					return true;
				case "qr":
					ParagraphFormatting.Align = ParagraphAlignment.Right;
					Source.CurrentFormatting.Align = ParagraphAlignment.Right;
					return true;
				case "qd":
					ParagraphFormatting.Align = ParagraphAlignment.Distributed;
					Source.CurrentFormatting.Align = ParagraphAlignment.Distributed;
					return true;
				case "qj":
					ParagraphFormatting.Align = ParagraphAlignment.Justify;
					Source.CurrentFormatting.Align = ParagraphAlignment.Justify;
					return true;
				case "pard":
					Source.ResetParagraphFormatting();
					Formatting = new FormattingProperties(Source);
					// Unlike the commands above, pard does not return. It falls through, so the
					// base class and the inner part also see it.
					break;
				default:
					int value;
					// For example, "sb240" sets SpaceBefore to 240 when TryGetCommandValue yields
					// a value for the "sb" prefix.
					if (opt.StartsWith("sb") && Rtf2Html.TryGetCommandValue(opt, "sb", out value))
						ParagraphFormatting.SpaceBefore = value;
					else if (opt.StartsWith("sa") && Rtf2Html.TryGetCommandValue(opt, "sa", out value))
						ParagraphFormatting.SpaceAfter = value;
					break;
			}
			
			// Commands not handled here go first to the base class and then to the inner part.
			if (base.ProcessRtfCommand(opt))
				return true;

			return InnerPart.ProcessRtfCommand(opt);
		}

		public override void Normalize()
		{
			for (int i = 0; i < Count; i++)
			{
				TextRun blast = this[i] as TextRun;

				if (blast == null)
				{
					this[i].Normalize();
				}
				else
				{
					//
					// join
					//
					if (i == Count - 1)
						return;

					TextRun next = this[i + 1] as TextRun;
					if (next != null)
					{
						// comparing formattings by value
						if (blast.Formatting.Equals(next.Formatting))
						{
							blast.Append(next.GetText());
							RemoveAt(i + 1);
							// Stepping back makes the merged run be compared with its new
							// neighbour. For example, runs A, A and B, where both A runs share a
							// formatting, become one A run next to B.
							i--;
						}
					}
				}
			}
		}
	}
}
