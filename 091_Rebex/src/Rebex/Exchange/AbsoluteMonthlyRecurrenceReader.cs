using System;
using System.Xml;

namespace Rebex.Exchange
{
	/// <summary>
	/// Monthly pattern on a fixed day; Interval and shared fields are read by the interval reader.
	/// </summary>
	internal class AbsoluteMonthlyRecurrenceReader : BE<WYY>
	{
		private IntervalRecurrencePatternReader baseReader;

		public AbsoluteMonthlyRecurrenceReader(string name)
			: base(name)
		{
			baseReader = IntervalRecurrencePatternReader.UE(null);
		}

		public static AbsoluteMonthlyRecurrenceReader UE(string name)
		{
			AbsoluteMonthlyRecurrenceReader instance = ZE.R<AbsoluteMonthlyRecurrenceReader>(name);
			if (instance == null)
			{
				instance = new AbsoluteMonthlyRecurrenceReader(name);
				ZE.Q(instance);
			}
			return instance;
		}

		public override void WE(XmlReader reader, WYY pattern)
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
					if (localName != null && localName == "DayOfMonth")
					{
						if (!reader.IsEmptyElement)
						{
							reader.Read();
							string text = reader.Value;
							// The day number is stored as parsed; nothing here checks it against
							// the length of a month.
							pattern.C = Convert.ToInt32(text);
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
