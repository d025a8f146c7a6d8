using System.Xml;

namespace Rebex.Exchange
{
	/// <summary>
	/// Entry reader for an interval pattern; it forwards every element through the intermediate
	/// base reader.
	/// </summary>
	internal class IntervalPatternReader : BE<QYY>
	{
		private IntervalPatternBaseReader baseReader;

		public IntervalPatternReader(string name)
			: base(name)
		{
			baseReader = IntervalPatternBaseReader.UE(null);
		}

		public static IntervalPatternReader UE(string name)
		{
			IntervalPatternReader instance = ZE.R<IntervalPatternReader>(name);
			if (instance == null)
			{
				instance = new IntervalPatternReader(name);
				ZE.Q(instance);
			}
			return instance;
		}

		public override void WE(XmlReader reader, QYY pattern)
		{
			if (OE(reader))
			{
				AE(reader);
			}
			do
			{
				if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute)
				{
					// Both layers keep the same reader, so elements are read in one pass.
					baseReader.WE(reader, pattern);
				}
				if (YE)
				{
					AE(reader);
				}
			}
			while (RE(reader));
		}
	}
}
