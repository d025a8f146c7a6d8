using System;
using System.Xml;
using System.Collections.Generic;

namespace Rebex.Exchange
{
	/// <summary>
	/// Fills one free/busy view: the view type, merged busy string, calendar entries and working
	/// hours.
	/// </summary>
	internal class FreeBusyViewReader : XmlObjectReader<FreeBusyView>
	{
		private CalendarEventReader calendarEventParser;
		private WorkingHoursReader workingHoursParser;

		public FreeBusyViewReader(string name)
			: base(name)
		{
		}

		public static FreeBusyViewReader GetReader(string name)
		{
			FreeBusyViewReader parser = XmlReaderCache.Find<FreeBusyViewReader>(name);
			if (parser == null)
			{
				parser = new FreeBusyViewReader(name);
				XmlReaderCache.Add(parser);
			}
			return parser;
		}

		public override void Read(XmlReader reader, FreeBusyView view)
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
						if (localName == "FreeBusyViewType")
						{
							if (!reader.IsEmptyElement)
							{
								reader.Read();
								view.FreeBusyViewType = FreeBusyViewTypeParser.Parse(reader.Value);
							}
						}
						else if (localName == "MergedFreeBusy")
						{
							if (!reader.IsEmptyElement)
							{
								reader.Read();
								// Stored as the raw string with no decoding.
								view.MergedFreeBusy = reader.Value;
							}
						}
						else if (localName == "CalendarEventArray")
						{
							// Each CalendarEvent child becomes one entry, kept in document order.
							// Siblings with any other name are skipped.
							XmlReader xmlReader = reader.ReadSubtree();
							List<CalendarEvent> list = new List<CalendarEvent>();
							while (HasSubtreeNodes(xmlReader))
							{
								if (xmlReader.NodeType == XmlNodeType.Element)
								{
									string localName2 = xmlReader.LocalName;
									if (localName2 != null)
									{
										if (localName2 == "CalendarEvent")
										{
											this.calendarEventParser = CalendarEventReader.GetReader("CalendarEvent");
											list.Add(this.calendarEventParser.Read(xmlReader.ReadSubtree()));
											SkipToEndElement(xmlReader, "CalendarEvent");
										}
									}
								}
								Advance(xmlReader);
							}
							// A present but empty array gives a zero-length array. When the
							// element is missing, the field is never assigned.
							view.CalendarEventArray = list.ToArray();
						}
						else if (localName == "WorkingHours")
						{
							this.workingHoursParser = WorkingHoursReader.GetReader("WorkingHours");
							view.WorkingHours = this.workingHoursParser.Read(reader.ReadSubtree());
							SkipToEndElement(reader, "WorkingHours");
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
