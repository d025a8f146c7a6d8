using System;
using System.Xml;

namespace Rebex.Exchange
{
	/// <summary>
	/// Yearly pattern on a fixed day of a named month; it has no Interval and so uses the base
	/// reader directly.
	/// </summary>
	internal class AbsoluteYearlyRecurrenceReader : BE<YYY>
	{
		private RecurrencePatternBaseReader baseReader;

		public AbsoluteYearlyRecurrenceReader(string name)
			: base(name)
		{
			baseReader = RecurrencePatternBaseReader.UE(null);
		}

		public static AbsoluteYearlyRecurrenceReader UE(string name)
		{
			AbsoluteYearlyRecurrenceReader instance = ZE.R<AbsoluteYearlyRecurrenceReader>(name);
			if (instance == null)
			{
				instance = new AbsoluteYearlyRecurrenceReader(name);
				ZE.Q(instance);
			}
			return instance;
		}

		public override void WE(XmlReader reader, YYY pattern)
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
					if (localName == "DayOfMonth")
					{
						if (!reader.IsEmptyElement)
						{
							reader.Read();
							text = reader.Value;
							// The day is not checked against the month, so 31 with a short month
							// is stored as given.
							pattern.C = Convert.ToInt32(text);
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
