/*
 * Fills an AbsoluteMonthlyRecurrence from XML in one pass over the shared XmlReader. The
 * DayOfMonth element is converted to an integer here. Every other element node goes to the
 * IntervalRecurrencePatternReader, which handles Interval and passes anything else further down.
 * Instances are obtained through GetReader, which reuses whatever XmlReaderCache already holds.
 */
using System;
using System.Xml;

namespace Rebex.Exchange
{
	internal class AbsoluteMonthlyRecurrenceReader : XmlObjectReader<AbsoluteMonthlyRecurrence>
	{
		private IntervalRecurrencePatternReader baseReader;

		public AbsoluteMonthlyRecurrenceReader(string name)
			: base(name)
		{
			// The base reader is fetched with a null name because here it is called in place on
			// this reader's XmlReader, not through a named subtree.
			baseReader = IntervalRecurrencePatternReader.GetReader(null);
		}

		public static AbsoluteMonthlyRecurrenceReader GetReader(string name)
		{
			AbsoluteMonthlyRecurrenceReader instance = XmlReaderCache.Find<AbsoluteMonthlyRecurrenceReader>(name);
			if (instance == null)
			{
				instance = new AbsoluteMonthlyRecurrenceReader(name);
				XmlReaderCache.Add(instance);
			}
			return instance;
		}

		public override void Read(XmlReader reader, AbsoluteMonthlyRecurrence pattern)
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
					if (localName != null && localName == "DayOfMonth")
					{
						if (!reader.IsEmptyElement)
						{
							// Read moves from the start tag onto its text node. For example, "15"
							// gives 15. If the element has a start and end tag but no text, Value
							// is empty and Convert.ToInt32 throws FormatException.
							reader.Read();
							string text = reader.Value;
							pattern.DayOfMonth = Convert.ToInt32(text);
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
