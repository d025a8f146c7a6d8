/*
 * Fills a RelativeMonthlyRecurrence from XML. DaysOfWeek goes through DayOfWeekTypeTextParser, and
 * DayOfWeekIndex through DayOfWeekIndexTypeTextParser. Every other element node is handed to
 * IntervalRecurrencePatternReader, which covers Interval.
 */
using System.Xml;

namespace Rebex.Exchange
{
	internal class RelativeMonthlyRecurrenceReader : XmlObjectReader<RelativeMonthlyRecurrence>
	{
		private IntervalRecurrencePatternReader baseReader;

		public RelativeMonthlyRecurrenceReader(string name)
			: base(name)
		{
			baseReader = IntervalRecurrencePatternReader.GetReader(null);
		}

		public static RelativeMonthlyRecurrenceReader GetReader(string name)
		{
			RelativeMonthlyRecurrenceReader instance = XmlReaderCache.Find<RelativeMonthlyRecurrenceReader>(name);
			if (instance == null)
			{
				instance = new RelativeMonthlyRecurrenceReader(name);
				XmlReaderCache.Add(instance);
			}
			return instance;
		}

		public override void Read(XmlReader reader, RelativeMonthlyRecurrence pattern)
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
						// An empty element leaves DaysOfWeek at its prior value.
						if (!reader.IsEmptyElement)
						{
							reader.Read();
							text = reader.Value;
							// Here DaysOfWeek is parsed into a typed value. The weekly and
							// relative yearly readers keep the same element as raw text.
							pattern.DaysOfWeek = DayOfWeekTypeTextParser.Parse(text);
						}
					}
					else if (localName == "DayOfWeekIndex")
					{
						if (!reader.IsEmptyElement)
						{
							reader.Read();
							text = reader.Value;
							// The index text is mapped by its parser onto the pattern's
							// DayOfWeekIndex.
							pattern.DayOfWeekIndex = DayOfWeekIndexTypeTextParser.Parse(text);
						}
					}
					else
					{
						// The base reader continues with its own loop on the same XmlReader before
						// this loop resumes.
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
