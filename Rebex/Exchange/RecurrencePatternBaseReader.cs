/*
 * The innermost reader of the recurrence pattern chain. It assigns nothing on the pattern and only
 * steps the shared XmlReader forward while NeedsAdvance and HasMoreNodes allow, so elements that
 * reach it are consumed without effect.
 */
using System.Xml;

namespace Rebex.Exchange
{
	internal class RecurrencePatternBaseReader : XmlObjectReader
	{
		public RecurrencePatternBaseReader(string name)
			: base(name)
		{
		}

		public static RecurrencePatternBaseReader GetReader(string name)
		{
			RecurrencePatternBaseReader instance = XmlReaderCache.Find<RecurrencePatternBaseReader>(name);
			if (instance == null)
			{
				instance = new RecurrencePatternBaseReader(name);
				XmlReaderCache.Add(instance);
			}
			return instance;
		}

		public void Read(XmlReader reader, RecurrencePatternBase pattern)
		{
			if (IsAtStart(reader))
			{
				Advance(reader);
			}
			bool more;
			do
			{
				// There is no node-type test here, so every node reached, whatever its kind, just
				// goes through the advance step.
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
