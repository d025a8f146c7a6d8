using System.Xml;

namespace Rebex.Exchange
{
	/// <summary>
	/// Monthly pattern on a numbered weekday, e.g. index and day together, plus Interval.
	/// </summary>
	internal class RelativeMonthlyRecurrenceReader : BE<JYY>
	{
		private IntervalRecurrencePatternReader baseReader;

		public RelativeMonthlyRecurrenceReader(string name)
			: base(name)
		{
			baseReader = IntervalRecurrencePatternReader.UE(null);
		}

		public static RelativeMonthlyRecurrenceReader UE(string name)
		{
			RelativeMonthlyRecurrenceReader instance = ZE.R<RelativeMonthlyRecurrenceReader>(name);
			if (instance == null)
			{
				instance = new RelativeMonthlyRecurrenceReader(name);
				ZE.Q(instance);
			}
			return instance;
		}

		public override void WE(XmlReader reader, JYY pattern)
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
							// Unlike the weekly and relative yearly readers, the days of week are
							// converted rather than kept as text.
							pattern.A = TSC.D(text);
						}
					}
					else if (localName == "DayOfWeekIndex")
					{
						if (!reader.IsEmptyElement)
						{
							reader.Read();
							text = reader.Value;
							pattern.T = ASC.D(text);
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
