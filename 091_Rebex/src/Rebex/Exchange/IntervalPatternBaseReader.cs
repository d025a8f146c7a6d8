using System.Xml;

namespace Rebex.Exchange
{
	/// <summary>
	/// Adds no fields of its own; each element is forwarded to the interval reader.
	/// </summary>
	internal class IntervalPatternBaseReader : HE
	{
		private IntervalRecurrencePatternReader baseReader;

		public IntervalPatternBaseReader(string name)
			: base(name)
		{
			baseReader = IntervalRecurrencePatternReader.UE(null);
		}

		public static IntervalPatternBaseReader UE(string name)
		{
			IntervalPatternBaseReader instance = ZE.R<IntervalPatternBaseReader>(name);
			if (instance == null)
			{
				instance = new IntervalPatternBaseReader(name);
				ZE.Q(instance);
			}
			return instance;
		}

		public void WE(XmlReader reader, RYY pattern)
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
