/*
 * DailyRecurrence has no elements of its own here. Every element node is handed to
 * IntervalRecurrencePatternReader, which sets Interval and sends anything else on to
 * RecurrencePatternBaseReader. Instances come from XmlReaderCache through GetReader.
 */
using System.Xml;

namespace Rebex.Exchange
{
	internal class DailyRecurrenceReader : XmlObjectReader<DailyRecurrence>
	{
		private IntervalRecurrencePatternReader baseReader;

		public DailyRecurrenceReader(string name)
			: base(name)
		{
			baseReader = IntervalRecurrencePatternReader.GetReader(null);
		}

		public static DailyRecurrenceReader GetReader(string name)
		{
			DailyRecurrenceReader instance = XmlReaderCache.Find<DailyRecurrenceReader>(name);
			if (instance == null)
			{
				instance = new DailyRecurrenceReader(name);
				XmlReaderCache.Add(instance);
			}
			return instance;
		}

		public override void Read(XmlReader reader, DailyRecurrence pattern)
		{
			if (IsAtStart(reader))
			{
				Advance(reader);
			}
			bool more;
			do
			{
				if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute)
				{
					// The base reader runs its own loop on the same XmlReader. This loop resumes
					// only after that loop stops.
					baseReader.Read(reader, pattern);
				}
				if (NeedsAdvance)
				{
					Advance(reader);
				}
				more = HasMoreNodes(reader);
			}
			while (more);
		}
	}
}
