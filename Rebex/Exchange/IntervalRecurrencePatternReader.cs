/*
 * Shared helper for interval-based patterns. It converts the Interval element to an integer and
 * hands every other element node to RecurrencePatternBaseReader. The daily, weekly, monthly and
 * regenerating pattern readers call it in place after fetching it with a null name.
 */
using System;
using System.Xml;

namespace Rebex.Exchange
{
	internal class IntervalRecurrencePatternReader : XmlObjectReader
	{
		private RecurrencePatternBaseReader baseReader;

		public IntervalRecurrencePatternReader(string name)
			: base(name)
		{
			baseReader = RecurrencePatternBaseReader.GetReader(null);
		}

		public static IntervalRecurrencePatternReader GetReader(string name)
		{
			IntervalRecurrencePatternReader instance = XmlReaderCache.Find<IntervalRecurrencePatternReader>(name);
			if (instance == null)
			{
				instance = new IntervalRecurrencePatternReader(name);
				XmlReaderCache.Add(instance);
			}
			return instance;
		}

		public void Read(XmlReader reader, IntervalRecurrencePatternBase pattern)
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
					if (localName != null && localName == "Interval")
					{
						// An empty Interval element leaves the pattern's Interval at its prior
						// value.
						if (!reader.IsEmptyElement)
						{
							reader.Read();
							string text = reader.Value;
							// For example, "2" gives 2. A non-empty element with no text gives an
							// empty Value, and Convert.ToInt32 then throws FormatException.
							pattern.Interval = Convert.ToInt32(text);
						}
					}
					else
					{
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
