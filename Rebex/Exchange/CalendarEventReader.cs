using System;
using System.Globalization;
using System.Xml;

namespace Rebex.Exchange
{
	/// <summary>
	/// Fills one calendar entry: its start and end times, busy status and nested details.
	/// </summary>
	internal class CalendarEventReader : XmlObjectReader<CalendarEvent>
	{
		private CalendarEventDetailsReader detailsParser;

		public CalendarEventReader(string name)
			: base(name)
		{
		}

		public static CalendarEventReader GetReader(string name)
		{
			CalendarEventReader parser = XmlReaderCache.Find<CalendarEventReader>(name);
			if (parser == null)
			{
				parser = new CalendarEventReader(name);
				XmlReaderCache.Add(parser);
			}
			return parser;
		}

		public override void Read(XmlReader reader, CalendarEvent calendarEvent)
		{
			if (IsAtStart(reader))
			{
				Advance(reader);
			}

			do
			{
				if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute)
				{
					string localName = reader.LocalName;
					if (localName != null)
					{
						if (localName == "StartTime")
						{
							if (!reader.IsEmptyElement)
							{
								reader.Read();
								// Convert.ToDateTime parses with the invariant culture. Any offset
								// in the text is shifted into local time.
								calendarEvent.StartTime = Convert.ToDateTime(reader.Value, CultureInfo.InvariantCulture);
							}
						}
						else if (localName == "EndTime")
						{
							if (!reader.IsEmptyElement)
							{
								reader.Read();
								calendarEvent.EndTime = Convert.ToDateTime(reader.Value, CultureInfo.InvariantCulture);
							}
						}
						else if (localName == "BusyType")
						{
							if (!reader.IsEmptyElement)
							{
								reader.Read();
								calendarEvent.BusyType = LegacyFreeBusyTypeTextParser.Parse(reader.Value);
							}
						}
						else if (localName == "CalendarEventDetails")
						{
							this.detailsParser = CalendarEventDetailsReader.GetReader("CalendarEventDetails");
							// The details are read through a subtree reader, so the nested parser
							// cannot move past the closing CalendarEventDetails tag.
							calendarEvent.CalendarEventDetails = this.detailsParser.Read(reader.ReadSubtree());
							SkipToEndElement(reader, "CalendarEventDetails");
						}
					}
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
