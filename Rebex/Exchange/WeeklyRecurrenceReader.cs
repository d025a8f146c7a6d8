/*
 * Fills a WeeklyRecurrence from XML. DaysOfWeek and FirstDayOfWeek are both stored as raw text.
 * Every other element node goes to IntervalRecurrencePatternReader, which sets Interval.
 */
using System.Xml;

namespace Rebex.Exchange
{
	internal class WeeklyRecurrenceReader : XmlObjectReader<WeeklyRecurrence>
	{
		private IntervalRecurrencePatternReader baseReader;

		public WeeklyRecurrenceReader(string name)
			: base(name)
		{
			baseReader = IntervalRecurrencePatternReader.GetReader(null);
		}

		public static WeeklyRecurrenceReader GetReader(string name)
		{
			WeeklyRecurrenceReader instance = XmlReaderCache.Find<WeeklyRecurrenceReader>(name);
			if (instance == null)
			{
				instance = new WeeklyRecurrenceReader(name);
				XmlReaderCache.Add(instance);
			}
			return instance;
		}

		public override void Read(XmlReader reader, WeeklyRecurrence pattern)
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
							// Read steps onto the text node. An element with a start and end tag
							// but no text stores an empty string.
							reader.Read();
							text = reader.Value;
							pattern.DaysOfWeek = text;
						}
					}
					else if (localName == "FirstDayOfWeek")
					{
						if (!reader.IsEmptyElement)
						{
							reader.Read();
							text = reader.Value;
							// FirstDayOfWeek is also stored unparsed, exactly as received.
							pattern.FirstDayOfWeek = text;
						}
					}
					else
					{
						// The interval reader runs its own loop on the shared XmlReader before
						// control returns to this loop.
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
