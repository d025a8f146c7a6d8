using System;
using System.Xml;
namespace Rebex.Exchange
{
	/// <summary>
	/// Reads an item field set: the field reference and one item payload, as in the append reader
	/// but filling CZY.
	/// </summary>
	internal class GQC : BE<CZY>
	{
		private AQC baseReader;
		private ZH messageReader;
		private CalendarItemReader calendarItemReader;
		private ZI contactReader;
		private GF distributionListReader;
		private VH itemReader;
		private MI meetingCancellationReader;
		private XI meetingMessageReader;
		private CB meetingRequestReader;
		private DB meetingResponseReader;
		private YB postItemReader;
		private OB taskReader;
		public GQC(string name) : base(name)
		{
			this.baseReader = AQC.UE(null);
		}
		public static GQC UE(string name)
		{
			GQC a = ZE.R<GQC>(name);
			if (a == null)
			{
				a = new GQC(name);
				ZE.Q(a);
			}
			return a;
		}
		public override void WE(System.Xml.XmlReader reader, CZY target)
		{
			if (OE(reader))
			{
				AE(reader);
			}
			bool more;
			do
			{
				if (reader.NodeType == System.Xml.XmlNodeType.Element || reader.NodeType == System.Xml.XmlNodeType.Attribute)
				{
					// Each item type sets target.C; several payloads in one update leave only the
					// last.
					switch (reader.LocalName)
					{
					case "Message":
						messageReader = ZH.UE("Message");
						target.C = messageReader.WE(reader.ReadSubtree());
						TE(reader, "Message");
						break;
					case "CalendarItem":
						calendarItemReader = CalendarItemReader.UE("CalendarItem");
						target.C = calendarItemReader.WE(reader.ReadSubtree());
						TE(reader, "CalendarItem");
						break;
					case "Contact":
						this.contactReader = ZI.UE("Contact");
						target.C = this.contactReader.WE(reader.ReadSubtree());
						TE(reader, "Contact");
						break;
					case "DistributionList":
						distributionListReader = GF.UE("DistributionList");
						target.C = distributionListReader.WE(reader.ReadSubtree());
						TE(reader, "DistributionList");
						break;
					case "Item":
						itemReader = VH.UE("Item");
						target.C = itemReader.WE(reader.ReadSubtree());
						TE(reader, "Item");
						break;
					case "MeetingCancellation":
						meetingCancellationReader = MI.UE("MeetingCancellation");
						target.C = meetingCancellationReader.WE(reader.ReadSubtree());
						TE(reader, "MeetingCancellation");
						break;
					case "MeetingMessage":
						meetingMessageReader = XI.UE("MeetingMessage");
						target.C = meetingMessageReader.WE(reader.ReadSubtree());
						TE(reader, "MeetingMessage");
						break;
					case "MeetingRequest":
						meetingRequestReader = CB.UE("MeetingRequest");
						target.C = meetingRequestReader.WE(reader.ReadSubtree());
						TE(reader, "MeetingRequest");
						break;
					case "MeetingResponse":
						meetingResponseReader = DB.UE("MeetingResponse");
						target.C = meetingResponseReader.WE(reader.ReadSubtree());
						TE(reader, "MeetingResponse");
						break;
					case "PostItem":
						postItemReader = YB.UE("PostItem");
						target.C = postItemReader.WE(reader.ReadSubtree());
						TE(reader, "PostItem");
						break;
					case "Task":
						taskReader = OB.UE("Task");
						target.C = taskReader.WE(reader.ReadSubtree());
						TE(reader, "Task");
						break;
					// Elements that are not item payloads are taken as field references by the
					// base reader.
					default:
						this.baseReader.WE(reader, (PVY)target);
						break;
					}
				}
				if (YE)
				{
					AE(reader);
				}
				// RE decides whether another sibling follows; the loop runs at least once, even
				// for an element with no children.
				more = RE(reader);
			}
			while (more);
		}
	}
}
