/*
 * Fills a RelativeYearlyRecurrence from XML. DaysOfWeek is kept as raw text, while DayOfWeekIndex
 * and Month go through their text parsers. Other element nodes go straight to
 * RecurrencePatternBaseReader, so no Interval is read for this pattern.
 */
using System;
using System.Xml;

namespace Rebex.Exchange
{
	internal class RelativeYearlyRecurrenceReader : XmlObjectReader<RelativeYearlyRecurrence>
	{
		private RecurrencePatternBaseReader baseReader;

		public RelativeYearlyRecurrenceReader(string name)
			: base(name)
		{
			baseReader = RecurrencePatternBaseReader.GetReader(null);
		}

		public static RelativeYearlyRecurrenceReader GetReader(string name)
		{
			RelativeYearlyRecurrenceReader instance = XmlReaderCache.Find<RelativeYearlyRecurrenceReader>(name);
			if (instance == null)
			{
				instance = new RelativeYearlyRecurrenceReader(name);
				XmlReaderCache.Add(instance);
			}
			return instance;
		}

		public override void Read(XmlReader reader, RelativeYearlyRecurrence pattern)
		{
			if (IsAtStart(reader))
			{
				Advance(reader);
			}
			bool more;
			do
			{
				if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute)
				{
					string localName = reader.LocalName;
					string text;
					if (localName == "DaysOfWeek")
					{
						if (!reader.IsEmptyElement)
						{
							reader.Read();
							text = reader.Value;
							// The text is stored exactly as received, with no parsing.
							pattern.DaysOfWeek = text;
						}
					}
					else if (localName == "DayOfWeekIndex")
					{
						// An empty DayOfWeekIndex element leaves the pattern's value unchanged.
						if (!reader.IsEmptyElement)
						{
							reader.Read();
							text = reader.Value;
							pattern.DayOfWeekIndex = DayOfWeekIndexTypeTextParser.Parse(text);
						}
					}
					else if (localName == "Month")
					{
						if (!reader.IsEmptyElement)
						{
							reader.Read();
							text = reader.Value;
							// Month uses the same MonthNamesTypeTextParser as the absolute yearly
							// reader.
							pattern.Month = MonthNamesTypeTextParser.Parse(text);
						}
					}
					else
					{
						// Unmatched elements reach the innermost reader, which assigns nothing on
						// the pattern.
						baseReader.Read(reader, pattern);
					}
				}
				if (NeedsAdvance)
				{
					Advance(reader);
				}
				more = HasMoreNodes(reader);
			}
			while (more);
		}
	}
}
