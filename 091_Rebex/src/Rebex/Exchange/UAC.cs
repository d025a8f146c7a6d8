using System;
using System.Xml;
using System.Collections.Generic;

namespace Rebex.Exchange
{
	/// <summary>
	/// Fills one free/busy view: the view type, merged busy string, calendar entries and working
	/// hours.
	/// </summary>
	internal class UAC : BE<DNY>
	{
		private KAC calendarEventParser;
		private TAC workingHoursParser;

		public UAC(string name)
			: base(name)
		{
		}

		public static UAC UE(string name)
		{
			UAC parser = ZE.R<UAC>(name);
			if (parser == null)
			{
				parser = new UAC(name);
				ZE.Q(parser);
			}
			return parser;
		}

		public override void WE(XmlReader reader, DNY view)
		{
			if (OE(reader))
			{
				AE(reader);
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
								view.D = FreeBusyViewTypeParser.Parse(reader.Value);
							}
						}
						else if (localName == "MergedFreeBusy")
						{
							if (!reader.IsEmptyElement)
							{
								reader.Read();
								// Stored as the raw string with no decoding.
								view.C = reader.Value;
							}
						}
						else if (localName == "CalendarEventArray")
						{
							// Each CalendarEvent child becomes one entry, kept in document order.
							// Siblings with any other name are skipped.
							XmlReader xmlReader = reader.ReadSubtree();
							List<MLY> list = new List<MLY>();
							while (JE(xmlReader))
							{
								if (xmlReader.NodeType == XmlNodeType.Element)
								{
									string localName2 = xmlReader.LocalName;
									if (localName2 != null)
									{
										if (localName2 == "CalendarEvent")
										{
											this.calendarEventParser = KAC.UE("CalendarEvent");
											list.Add(this.calendarEventParser.WE(xmlReader.ReadSubtree()));
											TE(xmlReader, "CalendarEvent");
										}
									}
								}
								AE(xmlReader);
							}
							// A present but empty array gives a zero-length array. When the
							// element is missing, the field is never assigned.
							view.O = list.ToArray();
						}
						else if (localName == "WorkingHours")
						{
							this.workingHoursParser = TAC.UE("WorkingHours");
							view.A = this.workingHoursParser.WE(reader.ReadSubtree());
							TE(reader, "WorkingHours");
						}
					}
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
