using System.Xml;

namespace Rebex.Exchange
{
	/// <summary>
	/// Weekly pattern: days of the week and first day of week, plus Interval via the interval
	/// reader.
	/// </summary>
	internal class WeeklyRecurrenceReader : BE<TYY>
	{
		private IntervalRecurrencePatternReader baseReader;

		public WeeklyRecurrenceReader(string name)
			: base(name)
		{
			baseReader = IntervalRecurrencePatternReader.UE(null);
		}

		public static WeeklyRecurrenceReader UE(string name)
		{
			WeeklyRecurrenceReader instance = ZE.R<WeeklyRecurrenceReader>(name);
			if (instance == null)
			{
				instance = new WeeklyRecurrenceReader(name);
				ZE.Q(instance);
			}
			return instance;
		}

		public override void WE(XmlReader reader, TYY pattern)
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
							// Both weekday values are stored as raw text without checking.
							pattern.A = text;
						}
					}
					else if (localName == "FirstDayOfWeek")
					{
						if (!reader.IsEmptyElement)
						{
							reader.Read();
							text = reader.Value;
							pattern.J = text;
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
