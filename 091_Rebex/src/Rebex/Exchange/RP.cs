using System;
using System.Xml;

namespace Rebex.Exchange {

	/// <summary>
	/// Reads an item attachment: the embedded item of whichever kind appears, otherwise common
	/// attachment fields via AP.
	/// </summary>
	internal class RP : BE<BWY> {
		private  AP baseParser;
		private  XI meetingMessageParser;
		private  MI meetingCancellationParser;
		private  CalendarItemReader calendarItemParser;
		private  ZI contactParser;
		private  VH itemParser;
		private  DB meetingResponseParser;
		private  CB meetingRequestParser;
		private  ZH messageParser;
		private  YB postItemParser;
		private  OB taskParser;

		// Constructor

		public RP(string name) : base(name) {
			this.baseParser = AP.UE(null);
		}
		
		// Static factory method

		public static RP UE(string name) {
			RP parser = (RP)ZE.R<RP>(name);
			if (parser == null) {
				parser = new RP(name);
				ZE.Q(parser);
			}
			return parser;
		}

		// Attribute mapping

		public override void WE(XmlReader reader, BWY target) {

			if (OE(reader)) AE(reader);
			do {
				if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute) {
					// Every item kind writes the same field M, so if several appear the last one
					// read wins.
					switch (reader.LocalName) {
					case "MeetingMessage":
						meetingMessageParser = XI.UE("MeetingMessage");
					    // Each kind is read from its own subtree by the cached reader for that
					    // element name; TE then moves past the end tag so sibling elements are
					    // still seen.
					    target.M = meetingMessageParser.WE(reader.ReadSubtree());
                        TE(reader, "MeetingMessage");						
						break;
					case "MeetingCancellation":
						meetingCancellationParser = MI.UE("MeetingCancellation");
					    target.M = meetingCancellationParser.WE(reader.ReadSubtree());
                        TE(reader, "MeetingCancellation");						
						break;
					case "CalendarItem":
						calendarItemParser = CalendarItemReader.UE("CalendarItem");
					    target.M = calendarItemParser.WE(reader.ReadSubtree());
                        TE(reader, "CalendarItem");						
						break;
					case "Contact":
						this.contactParser = ZI.UE("Contact");
					    target.M = this.contactParser.WE(reader.ReadSubtree());
                        TE(reader, "Contact");						
						break;
					case "Item":
						itemParser = VH.UE("Item");
					    target.M = itemParser.WE(reader.ReadSubtree());
                        TE(reader, "Item");						
						break;
					case "MeetingResponse":
						meetingResponseParser = DB.UE("MeetingResponse");
					    target.M = meetingResponseParser.WE(reader.ReadSubtree());
                        TE(reader, "MeetingResponse");						
						break;
					case "MeetingRequest":
						meetingRequestParser = CB.UE("MeetingRequest");
					    target.M = meetingRequestParser.WE(reader.ReadSubtree());
                        TE(reader, "MeetingRequest");						
						break;
					case "Message":
						messageParser = ZH.UE("Message");
					    target.M = messageParser.WE(reader.ReadSubtree());
                        TE(reader, "Message");						
						break;
					case "PostItem":
						postItemParser = YB.UE("PostItem");
					    target.M = postItemParser.WE(reader.ReadSubtree());
                        TE(reader, "PostItem");						
						break;
					case "Task":
						taskParser = OB.UE("Task");
					    target.M = taskParser.WE(reader.ReadSubtree());
                        TE(reader, "Task");						
						break;
					// Names not listed as item kinds are treated as common attachment fields such
					// as Name or Size.
					default:
						baseParser.WE(reader, target);
						break;
					}
				}
				if (YE) AE(reader);
			} while (RE(reader));
		}
	}
}
