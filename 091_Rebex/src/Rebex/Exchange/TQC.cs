using System;
using System.Xml;
namespace Rebex.Exchange
{
	/// <summary>
	/// Reads an append update: the field reference, plus one item payload whose element name picks
	/// the reader.
	/// </summary>
	internal class TQC : BE<IVY>
	{
		private AQC baseReader;
		private OB taskReader;
		private YB postItemReader;
		private VH itemReader;
		private MI meetingCancellationReader;
		private ZH messageReader;
		private CalendarItemReader calendarItemReader;
		private ZI contactReader;
		private GF distributionListReader;
		private XI meetingMessageReader;
		private CB meetingRequestReader;
		private DB meetingResponseReader;
		public TQC(string name) : base(name)
		{
			this.baseReader = AQC.UE(null);
		}
		public static TQC UE(string name)
		{
			TQC a = ZE.R<TQC>(name);
			if (a == null)
			{
				a = new TQC(name);
				ZE.Q(a);
			}
			return a;
		}
		public override void WE(System.Xml.XmlReader reader, IVY target)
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
					// Every item type writes target.C; if more than one appears, the last one read
					// is kept.
					switch (reader.LocalName)
					{
					case "Task":
						taskReader = OB.UE("Task");
						target.C = taskReader.WE(reader.ReadSubtree());
						TE(reader, "Task");
						break;
					case "PostItem":
						postItemReader = YB.UE("PostItem");
						target.C = postItemReader.WE(reader.ReadSubtree());
						TE(reader, "PostItem");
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
					// Anything that is not an item payload is treated as part of the field
					// reference and passed to the base reader as PVY.
					default:
						// The cast needs IVY to derive from PVY, because the shared update reader
						// works on that base type.
						this.baseReader.WE(reader, (PVY)target);
						break;
					}
				}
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
