using System.Xml;

namespace Rebex.Exchange
{
	/// <summary>
	/// Base of all pattern readers; it reads no fields itself and only steps the reader past the
	/// node it is given.
	/// </summary>
	internal class RecurrencePatternBaseReader : HE
	{
		public RecurrencePatternBaseReader(string name)
			: base(name)
		{
		}

		public static RecurrencePatternBaseReader UE(string name)
		{
			RecurrencePatternBaseReader instance = ZE.R<RecurrencePatternBaseReader>(name);
			if (instance == null)
			{
				instance = new RecurrencePatternBaseReader(name);
				ZE.Q(instance);
			}
			return instance;
		}

		public void WE(XmlReader reader, DYY pattern)
		{
			if (OE(reader))
			{
				AE(reader);
			}
			bool more;
			do
			{
				// Consumes the node so the caller's loop keeps moving forward.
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
