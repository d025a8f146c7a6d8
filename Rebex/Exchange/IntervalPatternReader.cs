/*
 * Fills a YearlyRegeneratingPattern by passing element nodes down the chain
 * IntervalPatternBaseReader, then IntervalRecurrencePatternReader, then
 * RecurrencePatternBaseReader. Along that chain only Interval is assigned.
 */
using System.Xml;

namespace Rebex.Exchange
{
	internal class IntervalPatternReader : XmlObjectReader<YearlyRegeneratingPattern>
	{
		private IntervalPatternBaseReader baseReader;

		public IntervalPatternReader(string name)
			: base(name)
		{
			baseReader = IntervalPatternBaseReader.GetReader(null);
		}

		public static IntervalPatternReader GetReader(string name)
		{
			IntervalPatternReader instance = XmlReaderCache.Find<IntervalPatternReader>(name);
			if (instance == null)
			{
				instance = new IntervalPatternReader(name);
				XmlReaderCache.Add(instance);
			}
			return instance;
		}

		public override void Read(XmlReader reader, YearlyRegeneratingPattern pattern)
		{
			if (IsAtStart(reader))
			{
				Advance(reader);
			}
			// This do-while tests HasMoreNodes after the body, so a reader positioned on its last
			// node still gets one pass.
			do
			{
				if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute)
				{
					baseReader.Read(reader, pattern);
				}
				if (NeedsAdvance)
				{
					Advance(reader);
				}
			}
			while (HasMoreNodes(reader));
		}
	}
}
