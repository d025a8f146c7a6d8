/*
 * Reads a RegeneratingPatternBase by passing each element node to IntervalRecurrencePatternReader.
 * Its Read is a plain method rather than a typed override, so it is used in place by other readers
 * such as IntervalPatternReader.
 */
using System.Xml;

namespace Rebex.Exchange
{
	internal class IntervalPatternBaseReader : XmlObjectReader
	{
		private IntervalRecurrencePatternReader baseReader;

		public IntervalPatternBaseReader(string name)
			: base(name)
		{
			baseReader = IntervalRecurrencePatternReader.GetReader(null);
		}

		public static IntervalPatternBaseReader GetReader(string name)
		{
			IntervalPatternBaseReader instance = XmlReaderCache.Find<IntervalPatternBaseReader>(name);
			if (instance == null)
			{
				instance = new IntervalPatternBaseReader(name);
				XmlReaderCache.Add(instance);
			}
			return instance;
		}

		/// <summary>
		/// The pattern is passed on where an IntervalRecurrencePatternBase is expected, so
		/// RegeneratingPatternBase must derive from it.
		/// </summary>
		public void Read(XmlReader reader, RegeneratingPatternBase pattern)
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
