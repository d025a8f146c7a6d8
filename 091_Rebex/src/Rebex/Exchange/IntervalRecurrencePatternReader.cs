using System;
using System.Xml;

namespace Rebex.Exchange
{
	/// <summary>
	/// Reads Interval and hands every other element to the base pattern reader.
	/// </summary>
	internal class IntervalRecurrencePatternReader : HE
	{
		private RecurrencePatternBaseReader baseReader;

		public IntervalRecurrencePatternReader(string name)
			: base(name)
		{
			baseReader = RecurrencePatternBaseReader.UE(null);
		}

		public static IntervalRecurrencePatternReader UE(string name)
		{
			IntervalRecurrencePatternReader instance = ZE.R<IntervalRecurrencePatternReader>(name);
			if (instance == null)
			{
				instance = new IntervalRecurrencePatternReader(name);
				ZE.Q(instance);
			}
			return instance;
		}

		public void WE(XmlReader reader, CYY pattern)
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
					if (localName != null && localName == "Interval")
					{
						if (!reader.IsEmptyElement)
						{
							reader.Read();
							string text = reader.Value;
							// Throws on text that is not a 32-bit integer; when the element is
							// empty the interval stays at its previous value.
							pattern.D = Convert.ToInt32(text);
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
