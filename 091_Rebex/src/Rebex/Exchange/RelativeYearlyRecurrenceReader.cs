using System;
using System.Xml;

namespace Rebex.Exchange
{
	/// <summary>
	/// Yearly pattern such as a numbered weekday of a given month; it has no Interval.
	/// </summary>
	internal class RelativeYearlyRecurrenceReader : BE<OYY>
	{
		private RecurrencePatternBaseReader baseReader;

		public RelativeYearlyRecurrenceReader(string name)
			: base(name)
		{
			baseReader = RecurrencePatternBaseReader.UE(null);
		}

		public static RelativeYearlyRecurrenceReader UE(string name)
		{
			RelativeYearlyRecurrenceReader instance = ZE.R<RelativeYearlyRecurrenceReader>(name);
			if (instance == null)
			{
				instance = new RelativeYearlyRecurrenceReader(name);
				ZE.Q(instance);
			}
			return instance;
		}

		public override void WE(XmlReader reader, OYY pattern)
		{
			if (OE(reader))
			{
				AE(reader);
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
							// Days of week are kept as raw text here, whereas the relative monthly
							// reader converts them.
							pattern.A = text;
						}
					}
					else if (localName == "DayOfWeekIndex")
					{
						if (!reader.IsEmptyElement)
						{
							reader.Read();
							text = reader.Value;
							// The week index text is converted by the same converter the relative
							// monthly reader uses.
							pattern.T = ASC.D(text);
						}
					}
					else if (localName == "Month")
					{
						if (!reader.IsEmptyElement)
						{
							reader.Read();
							text = reader.Value;
							pattern.O = YSC.D(text);
						}
					}
					else
					{
						baseReader.WE(reader, pattern);
					}
				}
				if (YE)
				{
					AE(reader);
				}
				more = RE(reader);
			}
			while (more);
		}
	}
}
