using System;
using System.Globalization;
using System.Xml;

namespace Rebex.Exchange
{
	/// <summary>
	/// Fills one calendar entry: its start and end times, busy status and nested details.
	/// </summary>
	internal class KAC : BE<MLY>
	{
		private QAC detailsParser;

		public KAC(string name)
			: base(name)
		{
		}

		public static KAC UE(string name)
		{
			KAC parser = ZE.R<KAC>(name);
			if (parser == null)
			{
				parser = new KAC(name);
				ZE.Q(parser);
			}
			return parser;
		}

		public override void WE(XmlReader reader, MLY calendarEvent)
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
						if (localName == "StartTime")
						{
							if (!reader.IsEmptyElement)
							{
								reader.Read();
								// Convert.ToDateTime parses with the invariant culture. Any offset
								// in the text is shifted into local time.
								calendarEvent.D = Convert.ToDateTime(reader.Value, CultureInfo.InvariantCulture);
							}
						}
						else if (localName == "EndTime")
						{
							if (!reader.IsEmptyElement)
							{
								reader.Read();
								calendarEvent.C = Convert.ToDateTime(reader.Value, CultureInfo.InvariantCulture);
							}
						}
						else if (localName == "BusyType")
						{
							if (!reader.IsEmptyElement)
							{
								reader.Read();
								calendarEvent.O = DSC.D(reader.Value);
							}
						}
						else if (localName == "CalendarEventDetails")
						{
							this.detailsParser = QAC.UE("CalendarEventDetails");
							// The details are read through a subtree reader, so the nested parser
							// cannot move past the closing CalendarEventDetails tag.
							calendarEvent.A = this.detailsParser.WE(reader.ReadSubtree());
							TE(reader, "CalendarEventDetails");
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
