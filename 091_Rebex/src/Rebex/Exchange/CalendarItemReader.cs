using System;
using System.Collections.Generic;
using System.Xml;

namespace Rebex.Exchange
{
	/// <summary>
	/// Maps the XML of one calendar item onto its object, field by field; element names it does not
	/// know go to the shared item reader, so only calendar-specific fields are read here.
	/// </summary>
	internal class CalendarItemReader : BE<FWY>
	{
		private VH itemReader;

		private XH organizerReader;

		private AttendeeReader attendeeReader;

		private SH meetingsReader;

		private RecurrenceReader recurrenceReader;

		private YI occurrenceReader;

		private OI deletedOccurrenceReader;

		private AI meetingTimeZoneReader;

		private JI timeZoneReader;

		private SI enhancedLocationReader;

		private VI onlineMeetingSettingsReader;

		public CalendarItemReader(string name)
			: base(name)
		{
			// Built once with a null name and shared, because it is used only as a fallback for
			// elements of the general item and never looked up by name.
			itemReader = VH.UE(null);
		}

		/// <summary>
		/// Returns the reader cached under this name, creating and registering one on first use so
		/// later calls with the same name share one instance.
		/// </summary>
		public static CalendarItemReader UE(string name)
		{
			CalendarItemReader instance = ZE.R<CalendarItemReader>(name);
			if (instance == null)
			{
				instance = new CalendarItemReader(name);
				ZE.Q(instance);
			}
			return instance;
		}

		/// <summary>
		/// Walks the elements of one calendar item in a single pass; order of elements does not
		/// matter, and when an element repeats, the last one read wins.
		/// </summary>
		public override void WE(XmlReader reader, FWY item)
		{
			// Moves off the starting node first, so the loop begins on the first node to be read.
			if (OE(reader))
			{
				AE(reader);
			}
			do
			{
				// Only elements and attributes carry values; text, whitespace and end tags fall
				// through to the advance step below.
				if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute)
				{
					string localName = reader.LocalName;
					string text;
					switch (localName)
					{
					case "UID":
					{
						// An empty element has no text node, so reading ahead would consume the
						// next sibling; skipping leaves the field and its flag untouched.
						if (reader.IsEmptyElement)
						{
							break;
						}
						reader.Read();
						text = reader.Value;
						item.VO = text;
						break;
					}
					case "RecurrenceId":
					{
						if (reader.IsEmptyElement)
						{
							break;
						}
						reader.Read();
						text = reader.Value;
						// Convert.ToDateTime follows the current culture and throws
						// FormatException on text it cannot parse, which stops the whole item.
						item.ZO = Convert.ToDateTime(text);
						// Each value type field is paired with a flag set only when the element
						// was present, so a default value can be told apart from one the server
						// sent.
						item.HO = true;
						break;
					}
					case "DateTimeStamp":
					{
						if (reader.IsEmptyElement)
						{
							break;
						}
						reader.Read();
						text = reader.Value;
						item.PO = Convert.ToDateTime(text);
						item.IO = true;
						break;
					}
					case "Start":
					{
						if (reader.IsEmptyElement)
						{
							break;
						}
						reader.Read();
						text = reader.Value;
						item.BO = Convert.ToDateTime(text);
						item.FO = true;
						break;
					}
					case "End":
					{
						if (reader.IsEmptyElement)
						{
							break;
						}
						reader.Read();
						text = reader.Value;
						item.XO = Convert.ToDateTime(text);
						item.MO = true;
						break;
					}
					case "OriginalStart":
					{
						if (reader.IsEmptyElement)
						{
							break;
						}
						reader.Read();
						text = reader.Value;
						item.DA = Convert.ToDateTime(text);
						item.WA = true;
						break;
					}
					case "IsAllDayEvent":
					{
						if (reader.IsEmptyElement)
						{
							break;
						}
						reader.Read();
						text = reader.Value;
						item.YA = Convert.ToBoolean(text);
						item.OA = true;
						break;
					}
					case "LegacyFreeBusyStatus":
					{
						if (reader.IsEmptyElement)
						{
							break;
						}
						reader.Read();
						text = reader.Value;
						// Free/busy text is turned into its enum here; the intended status further
						// down goes through the same converter.
						item.AA = DSC.D(text);
						item.TA = true;
						break;
					}
					case "Location":
					{
						if (reader.IsEmptyElement)
						{
							break;
						}
						reader.Read();
						text = reader.Value;
						item.JA = text;
						break;
					}
					case "When":
					{
						if (reader.IsEmptyElement)
						{
							break;
						}
						reader.Read();
						text = reader.Value;
						item.RA = text;
						break;
					}
					case "IsMeeting":
					{
						if (reader.IsEmptyElement)
						{
							break;
						}
						reader.Read();
						text = reader.Value;
						item.QA = Convert.ToBoolean(text);
						item.KA = true;
						break;
					}
					case "IsCancelled":
					{
						if (reader.IsEmptyElement)
						{
							break;
						}
						reader.Read();
						text = reader.Value;
						item.UA = Convert.ToBoolean(text);
						item.GA = true;
						break;
					}
					case "IsRecurring":
					{
						if (reader.IsEmptyElement)
						{
							break;
						}
						reader.Read();
						text = reader.Value;
						item.LA = Convert.ToBoolean(text);
						item.NA = true;
						break;
					}
					case "MeetingRequestWasSent":
					{
						if (reader.IsEmptyElement)
						{
							break;
						}
						reader.Read();
						text = reader.Value;
						item.EA = Convert.ToBoolean(text);
						item.SA = true;
						break;
					}
					case "IsResponseRequested":
					{
						if (reader.IsEmptyElement)
						{
							break;
						}
						reader.Read();
						text = reader.Value;
						item.WO = Convert.ToBoolean(text);
						item.YO = true;
						break;
					}
					case "CalendarItemType":
					{
						if (reader.IsEmptyElement)
						{
							break;
						}
						reader.Read();
						text = reader.Value;
						item.VA = CSC.D(text);
						item.ZA = true;
						break;
					}
					case "MyResponseType":
					{
						if (reader.IsEmptyElement)
						{
							break;
						}
						reader.Read();
						text = reader.Value;
						item.HA = WSC.D(text);
						item.PA = true;
						break;
					}
					case "Organizer":
					{
						// Nested elements get a reader on a subtree, so the nested reader cannot
						// move past the element's end tag.
						organizerReader = XH.UE("Organizer");
						item.IA = organizerReader.WE(reader.ReadSubtree());
						// Brings the outer reader onto the closing tag of the element the subtree
						// covered, so the loop resumes at the next sibling.
						TE(reader, "Organizer");
						break;
					}
					case "RequiredAttendees":
					{
						// The three attendee lists are read alike: each Attendee child becomes one
						// entry, in document order, and other children are skipped.
						XmlReader requiredReader = reader.ReadSubtree();
						List<XWY> requiredAttendees = new List<XWY>();
						while (JE(requiredReader))
						{
							// This tests the outer reader's node type while the name comes from
							// the subtree reader; both sit on the same node while the subtree is
							// read.
							if (reader.NodeType == XmlNodeType.Element)
							{
								string childName = requiredReader.LocalName;
								if (childName != null && childName == "Attendee")
								{
									attendeeReader = AttendeeReader.UE("Attendee");
									requiredAttendees.Add(attendeeReader.WE(requiredReader.ReadSubtree()));
									TE(reader, "Attendee");
								}
							}
							AE(requiredReader);
						}
						// Present but empty lists give an empty array, not null; an absent list
						// leaves the field as it was.
						item.BA = requiredAttendees.ToArray();
						break;
					}
					case "OptionalAttendees":
					{
						XmlReader optionalReader = reader.ReadSubtree();
						List<XWY> optionalAttendees = new List<XWY>();
						while (JE(optionalReader))
						{
							if (reader.NodeType == XmlNodeType.Element)
							{
								string childName = optionalReader.LocalName;
								if (childName != null && childName == "Attendee")
								{
									attendeeReader = AttendeeReader.UE("Attendee");
									optionalAttendees.Add(attendeeReader.WE(optionalReader.ReadSubtree()));
									TE(reader, "Attendee");
								}
							}
							AE(optionalReader);
						}
						item.FA = optionalAttendees.ToArray();
						break;
					}
					case "Resources":
					{
						XmlReader resourcesReader = reader.ReadSubtree();
						List<XWY> resources = new List<XWY>();
						while (JE(resourcesReader))
						{
							if (reader.NodeType == XmlNodeType.Element)
							{
								string childName = resourcesReader.LocalName;
								if (childName == "Attendee")
								{
									attendeeReader = AttendeeReader.UE("Attendee");
									resources.Add(attendeeReader.WE(resourcesReader.ReadSubtree()));
									TE(reader, "Attendee");
								}
							}
							AE(resourcesReader);
						}
						item.XA = resources.ToArray();
						break;
					}
					case "ConflictingMeetingCount":
					{
						if (reader.IsEmptyElement)
						{
							break;
						}
						reader.Read();
						text = reader.Value;
						// Convert.ToInt32 throws on text that is not a whole number or does not
						// fit in 32 bits.
						item.MA = Convert.ToInt32(text);
						item.DT = true;
						break;
					}
					case "AdjacentMeetingCount":
					{
						if (reader.IsEmptyElement)
						{
							break;
						}
						reader.Read();
						text = reader.Value;
						item.CT = Convert.ToInt32(text);
						item.WT = true;
						break;
					}
					case "ConflictingMeetings":
					{
						meetingsReader = SH.UE("ConflictingMeetings");
						item.YT = meetingsReader.WE(reader.ReadSubtree());
						TE(reader, "ConflictingMeetings");
						break;
					}
					case "AdjacentMeetings":
					{
						meetingsReader = SH.UE("AdjacentMeetings");
						item.OT = meetingsReader.WE(reader.ReadSubtree());
						TE(reader, "AdjacentMeetings");
						break;
					}
					case "Duration":
					{
						if (reader.IsEmptyElement)
						{
							break;
						}
						reader.Read();
						text = reader.Value;
						// Duration and the time zone name are kept as raw text, without parsing.
						item.AT = text;
						break;
					}
					case "TimeZone":
					{
						if (reader.IsEmptyElement)
						{
							break;
						}
						reader.Read();
						text = reader.Value;
						item.TT = text;
						break;
					}
					case "AppointmentReplyTime":
					{
						if (reader.IsEmptyElement)
						{
							break;
						}
						reader.Read();
						text = reader.Value;
						item.JT = Convert.ToDateTime(text);
						item.RT = true;
						break;
					}
					case "AppointmentSequenceNumber":
					{
						if (reader.IsEmptyElement)
						{
							break;
						}
						reader.Read();
						text = reader.Value;
						item.QT = Convert.ToInt32(text);
						item.KT = true;
						break;
					}
					case "AppointmentState":
					{
						if (reader.IsEmptyElement)
						{
							break;
						}
						reader.Read();
						text = reader.Value;
						item.UT = Convert.ToInt32(text);
						item.GT = true;
						break;
					}
					case "Recurrence":
					{
						recurrenceReader = RecurrenceReader.UE("Recurrence");
						item.LT = recurrenceReader.WE(reader.ReadSubtree());
						TE(reader, "Recurrence");
						break;
					}
					case "FirstOccurrence":
					{
						occurrenceReader = YI.UE("FirstOccurrence");
						item.NT = occurrenceReader.WE(reader.ReadSubtree());
						TE(reader, "FirstOccurrence");
						break;
					}
					case "LastOccurrence":
					{
						occurrenceReader = YI.UE("LastOccurrence");
						item.ET = occurrenceReader.WE(reader.ReadSubtree());
						TE(reader, "LastOccurrence");
						break;
					}
					case "ModifiedOccurrences":
					{
						XmlReader modifiedReader = reader.ReadSubtree();
						// Modified occurrences keep server order; children other than Occurrence
						// are ignored.
						List<VYY> modifiedOccurrences = new List<VYY>();
						while (JE(modifiedReader))
						{
							if (reader.NodeType == XmlNodeType.Element)
							{
								string childName = modifiedReader.LocalName;
								if (childName != null && childName == "Occurrence")
								{
									occurrenceReader = YI.UE("Occurrence");
									modifiedOccurrences.Add(occurrenceReader.WE(modifiedReader.ReadSubtree()));
									TE(reader, "Occurrence");
								}
							}
							AE(modifiedReader);
						}
						item.ST = modifiedOccurrences.ToArray();
						break;
					}
					case "DeletedOccurrences":
					{
						XmlReader deletedReader = reader.ReadSubtree();
						// Deleted occurrences are read by their own reader type, not the one used
						// for modified occurrences.
						List<ZYY> deletedOccurrences = new List<ZYY>();
						while (JE(deletedReader))
						{
							if (reader.NodeType == XmlNodeType.Element)
							{
								string childName = deletedReader.LocalName;
								if (childName != null && childName == "DeletedOccurrence")
								{
									deletedOccurrenceReader = OI.UE("DeletedOccurrence");
									deletedOccurrences.Add(deletedOccurrenceReader.WE(deletedReader.ReadSubtree()));
									TE(reader, "DeletedOccurrence");
								}
							}
							AE(deletedReader);
						}
						item.VT = deletedOccurrences.ToArray();
						break;
					}
					case "MeetingTimeZone":
					{
						meetingTimeZoneReader = AI.UE("MeetingTimeZone");
						item.ZT = meetingTimeZoneReader.WE(reader.ReadSubtree());
						TE(reader, "MeetingTimeZone");
						break;
					}
					case "StartTimeZone":
					{
						timeZoneReader = JI.UE("StartTimeZone");
						item.HT = timeZoneReader.WE(reader.ReadSubtree());
						TE(reader, "StartTimeZone");
						break;
					}
					case "EndTimeZone":
					{
						timeZoneReader = JI.UE("EndTimeZone");
						item.PT = timeZoneReader.WE(reader.ReadSubtree());
						TE(reader, "EndTimeZone");
						break;
					}
					case "ConferenceType":
					{
						if (reader.IsEmptyElement)
						{
							break;
						}
						reader.Read();
						text = reader.Value;
						item.IT = Convert.ToInt32(text);
						item.BT = true;
						break;
					}
					case "AllowNewTimeProposal":
					{
						if (reader.IsEmptyElement)
						{
							break;
						}
						reader.Read();
						text = reader.Value;
						item.FT = Convert.ToBoolean(text);
						item.XT = true;
						break;
					}
					case "IsOnlineMeeting":
					{
						if (reader.IsEmptyElement)
						{
							break;
						}
						reader.Read();
						text = reader.Value;
						item.MT = Convert.ToBoolean(text);
						item.DJ = true;
						break;
					}
					case "MeetingWorkspaceUrl":
					{
						if (reader.IsEmptyElement)
						{
							break;
						}
						reader.Read();
						text = reader.Value;
						item.CJ = text;
						break;
					}
					case "NetShowUrl":
					{
						if (reader.IsEmptyElement)
						{
							break;
						}
						reader.Read();
						text = reader.Value;
						item.WJ = text;
						break;
					}
					case "EnhancedLocation":
					{
						enhancedLocationReader = SI.UE("EnhancedLocation");
						item.YJ = enhancedLocationReader.WE(reader.ReadSubtree());
						TE(reader, "EnhancedLocation");
						break;
					}
					case "StartWallClock":
					{
						if (reader.IsEmptyElement)
						{
							break;
						}
						reader.Read();
						text = reader.Value;
						item.OJ = Convert.ToDateTime(text);
						item.AJ = true;
						break;
					}
					case "EndWallClock":
					{
						if (reader.IsEmptyElement)
						{
							break;
						}
						reader.Read();
						text = reader.Value;
						item.TJ = Convert.ToDateTime(text);
						item.JJ = true;
						break;
					}
					case "StartTimeZoneId":
					{
						if (reader.IsEmptyElement)
						{
							break;
						}
						reader.Read();
						text = reader.Value;
						item.RJ = text;
						break;
					}
					case "EndTimeZoneId":
					{
						if (reader.IsEmptyElement)
						{
							break;
						}
						reader.Read();
						text = reader.Value;
						item.QJ = text;
						break;
					}
					case "IntendedFreeBusyStatus":
					{
						if (reader.IsEmptyElement)
						{
							break;
						}
						reader.Read();
						text = reader.Value;
						item.KJ = DSC.D(text);
						item.UJ = true;
						break;
					}
					case "JoinOnlineMeetingUrl":
					{
						if (reader.IsEmptyElement)
						{
							break;
						}
						reader.Read();
						text = reader.Value;
						item.GJ = text;
						break;
					}
					case "OnlineMeetingSettings":
					{
						onlineMeetingSettingsReader = VI.UE("OnlineMeetingSettings");
						item.LJ = onlineMeetingSettingsReader.WE(reader.ReadSubtree());
						TE(reader, "OnlineMeetingSettings");
						break;
					}
					case "IsOrganizer":
					{
						if (reader.IsEmptyElement)
						{
							break;
						}
						reader.Read();
						text = reader.Value;
						item.NJ = Convert.ToBoolean(text);
						item.EJ = true;
						break;
					}
					// Any other element, including those of the general item, is passed to the
					// shared item reader, which fills the same object viewed as its base type.
					default:
						itemReader.WE(reader, (AWY)item);
						break;
					}
				}
				// When the last step left the reader on a node that has not been consumed, it is
				// moved on before the loop test, so no node is visited twice.
				if (YE)
				{
					AE(reader);
				}
			}
			while (RE(reader));
		}
	}
}
