using System.Xml;

namespace Rebex.Exchange
{
	/// <summary>
	/// Daily pattern; every element, Interval included, goes to the interval reader.
	/// </summary>
	internal class DailyRecurrenceReader : BE<AYY>
	{
		private IntervalRecurrencePatternReader baseReader;

		public DailyRecurrenceReader(string name)
			: base(name)
		{
			baseReader = IntervalRecurrencePatternReader.UE(null);
		}

		public static DailyRecurrenceReader UE(string name)
		{
			DailyRecurrenceReader instance = ZE.R<DailyRecurrenceReader>(name);
			if (instance == null)
			{
				instance = new DailyRecurrenceReader(name);
				ZE.Q(instance);
			}
			return instance;
		}

		public override void WE(XmlReader reader, AYY pattern)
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
					baseReader.WE(reader, pattern);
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
