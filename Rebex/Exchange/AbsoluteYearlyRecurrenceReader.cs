/*
 * Fills an AbsoluteYearlyRecurrence from XML. DayOfMonth is converted to an integer, and Month
 * goes through MonthNamesTypeTextParser. Other element nodes go straight to
 * RecurrencePatternBaseReader rather than the interval reader, so an Interval element is not read
 * on this path.
 */
using System;
using System.Xml;

namespace Rebex.Exchange
{
	internal class AbsoluteYearlyRecurrenceReader : XmlObjectReader<AbsoluteYearlyRecurrence>
	{
		private RecurrencePatternBaseReader baseReader;

		public AbsoluteYearlyRecurrenceReader(string name)
			: base(name)
		{
			baseReader = RecurrencePatternBaseReader.GetReader(null);
		}

		public static AbsoluteYearlyRecurrenceReader GetReader(string name)
		{
			AbsoluteYearlyRecurrenceReader instance = XmlReaderCache.Find<AbsoluteYearlyRecurrenceReader>(name);
			if (instance == null)
			{
				instance = new AbsoluteYearlyRecurrenceReader(name);
				XmlReaderCache.Add(instance);
			}
			return instance;
		}

		public override void Read(XmlReader reader, AbsoluteYearlyRecurrence pattern)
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
					if (localName == "DayOfMonth")
					{
						// An empty element leaves DayOfMonth at its prior value. Otherwise Read
						// steps onto the text node, whose Value is converted.
						if (!reader.IsEmptyElement)
						{
							reader.Read();
							text = reader.Value;
							pattern.DayOfMonth = Convert.ToInt32(text);
						}
					}
					else if (localName == "Month")
					{
						if (!reader.IsEmptyElement)
						{
							reader.Read();
							text = reader.Value;
							// The month name text is mapped by the parser. For a DayOfMonth and
							// Month pair, both end up on the same pattern object whatever their
							// order.
							pattern.Month = MonthNamesTypeTextParser.Parse(text);
						}
					}
					else
					{
						// The base reader runs its own node loop on the same XmlReader until its
						// HasMoreNodes check fails. Control then returns here for this loop's
						// advance step.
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
