/*
 * Populates a CalendarItem from its XML element in one pass over the reader. Scalar children are
 * read from their text node and converted. Complex children are delegated to cached typed readers
 * working on a ReadSubtree view, and list children are gathered into arrays. Elements not named in
 * the switch go to ItemReader with the same object, so inherited item properties are filled on it.
 * The nested reader fields only keep the instance last fetched from XmlReaderCache, and each case
 * fetches its reader again by element name before use.
 */
using System;
using System.Collections.Generic;
using System.Xml;

namespace Rebex.Exchange
{
	internal class CalendarItemReader : XmlObjectReader<CalendarItem>
	{
		/// <summary>
		/// The only reader fetched in the constructor. It is called in place with a null name for
		/// every element the switch does not recognise.
		/// </summary>
		private ItemReader itemReader;

		/// <summary>
		/// These fields are overwritten by GetReader in the case that uses them, so none carries
		/// data from one element to the next.
		/// </summary>
		private SingleRecipientReader organizerReader;

		private AttendeeReader attendeeReader;

		/// <summary>
		/// Shared by ConflictingMeetings and AdjacentMeetings, each fetched under its own cache
		/// name.
		/// </summary>
		private ArrayOfItemsReader meetingsReader;

		private RecurrenceReader recurrenceReader;

		/// <summary>
		/// Serves FirstOccurrence, LastOccurrence and each Occurrence child of ModifiedOccurrences,
		/// each under its own name.
		/// </summary>
		private OccurrenceInfoReader occurrenceReader;

		private DeletedOccurrenceReader deletedOccurrenceReader;

		private MeetingTimeZoneReader meetingTimeZoneReader;

		/// <summary>
		/// Serves both StartTimeZone and EndTimeZone.
		/// </summary>
		private TimeZoneDefinitionReader timeZoneReader;

		private AnnotatedPostalAddressReader enhancedLocationReader;

		private OnlineMeetingSettingsReader onlineMeetingSettingsReader;

		public CalendarItemReader(string name)
			: base(name)
		{
			itemReader = ItemReader.GetReader(null);
		}

		public static CalendarItemReader GetReader(string name)
		{
			CalendarItemReader instance = XmlReaderCache.Find<CalendarItemReader>(name);
			if (instance == null)
			{
				instance = new CalendarItemReader(name);
				XmlReaderCache.Add(instance);
			}
			return instance;
		}

		public override void Read(XmlReader reader, CalendarItem item)
		{
			// When IsAtStart reports the starting position, one Advance runs before the loop so
			// that the first NodeType test looks at a node.
			if (IsAtStart(reader))
			{
				Advance(reader);
			}
			do
			{
				// Only element and attribute nodes are matched. Text, whitespace and end tags fall
				// straight through to the advance step.
				if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute)
				{
					string localName = reader.LocalName;
					string text;
					switch (localName)
					{
					case "UID":
					{
						// This is the pattern for every scalar case. An empty element leaves the
						// property, and any Specified flag, at its prior value. Otherwise Read
						// steps onto the text node and its Value is used.
						if (reader.IsEmptyElement)
						{
							break;
						}
						reader.Read();
						text = reader.Value;
						item.UID = text;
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
						// Convert.ToDateTime uses the current culture, and text with Z or an
						// offset becomes local time. A parse failure throws before
						// RecurrenceIdSpecified is set.
						item.RecurrenceId = Convert.ToDateTime(text);
						item.RecurrenceIdSpecified = true;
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
						item.DateTimeStamp = Convert.ToDateTime(text);
						item.DateTimeStampSpecified = true;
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
						item.Start = Convert.ToDateTime(text);
						// The Specified flag records that Start was present, because a DateTime
						// property always holds some value even when the element was absent.
						item.StartSpecified = true;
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
						item.End = Convert.ToDateTime(text);
						item.EndSpecified = true;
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
						item.OriginalStart = Convert.ToDateTime(text);
						item.OriginalStartSpecified = true;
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
						// Convert.ToBoolean accepts "true" or "false" in any letter case. Text
						// such as "1" throws FormatException.
						item.IsAllDayEvent = Convert.ToBoolean(text);
						item.IsAllDayEventSpecified = true;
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
						// The parser maps the text to the free/busy enum. IntendedFreeBusyStatus
						// further down uses the same parser.
						item.LegacyFreeBusyStatus = LegacyFreeBusyTypeTextParser.Parse(text);
						item.LegacyFreeBusyStatusSpecified = true;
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
						// Location is stored as received, with no conversion and no Specified
						// flag, so absence shows as the property's prior value.
						item.Location = text;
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
						item.When = text;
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
						item.IsMeeting = Convert.ToBoolean(text);
						item.IsMeetingSpecified = true;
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
						item.IsCancelled = Convert.ToBoolean(text);
						item.IsCancelledSpecified = true;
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
						item.IsRecurring = Convert.ToBoolean(text);
						item.IsRecurringSpecified = true;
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
						item.MeetingRequestWasSent = Convert.ToBoolean(text);
						item.MeetingRequestWasSentSpecified = true;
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
						item.IsResponseRequested = Convert.ToBoolean(text);
						item.IsResponseRequestedSpecified = true;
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
						// The parser turns the text into the calendar item type enum. Only after
						// that succeeds is CalendarItemTypeSpecified set.
						item.CalendarItemType = CalendarItemTypeTypeTextParser.Parse(text);
						item.CalendarItemTypeSpecified = true;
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
						item.MyResponseType = ResponseTypeTypeTextParser.Parse(text);
						item.MyResponseTypeSpecified = true;
						break;
					}
					case "Organizer":
					{
						// The name given to GetReader matches this element. The organizer is read
						// from a subtree view, and SkipToEndElement must receive the same name.
						organizerReader = SingleRecipientReader.GetReader("Organizer");
						item.Organizer = organizerReader.Read(reader.ReadSubtree());
						SkipToEndElement(reader, "Organizer");
						break;
					}
					case "RequiredAttendees":
					{
						// The children of RequiredAttendees are walked through a subtree view.
						// Each child named Attendee is read from its own nested subtree. For
						// example, three Attendee children give an array of three in document
						// order.
						XmlReader requiredReader = reader.ReadSubtree();
						List<Attendee> requiredAttendees = new List<Attendee>();
						while (HasSubtreeNodes(requiredReader))
						{
							if (reader.NodeType == XmlNodeType.Element)
							{
								string childName = requiredReader.LocalName;
								if (childName != null && childName == "Attendee")
								{
									// Fetched inside the loop for each child. The cache hands back
									// the existing instance after the first lookup.
									attendeeReader = AttendeeReader.GetReader("Attendee");
									requiredAttendees.Add(attendeeReader.Read(requiredReader.ReadSubtree()));
									SkipToEndElement(reader, "Attendee");
								}
							}
							// Advance moves the subtree view on after every node, matched or not,
							// so children with other names are passed over.
							Advance(requiredReader);
						}
						// An element with no Attendee children yields an empty array rather than
						// null. A repeated RequiredAttendees element replaces the earlier array.
						item.RequiredAttendees = requiredAttendees.ToArray();
						break;
					}
					case "OptionalAttendees":
					{
						// Same walk as RequiredAttendees, producing the OptionalAttendees array.
						XmlReader optionalReader = reader.ReadSubtree();
						List<Attendee> optionalAttendees = new List<Attendee>();
						while (HasSubtreeNodes(optionalReader))
						{
							if (reader.NodeType == XmlNodeType.Element)
							{
								string childName = optionalReader.LocalName;
								if (childName != null && childName == "Attendee")
								{
									attendeeReader = AttendeeReader.GetReader("Attendee");
									optionalAttendees.Add(attendeeReader.Read(optionalReader.ReadSubtree()));
									SkipToEndElement(reader, "Attendee");
								}
							}
							Advance(optionalReader);
						}
						item.OptionalAttendees = optionalAttendees.ToArray();
						break;
					}
					case "Resources":
					{
						// Resource entries are also Attendee elements and are collected into a
						// third, separate array.
						XmlReader resourcesReader = reader.ReadSubtree();
						List<Attendee> resources = new List<Attendee>();
						while (HasSubtreeNodes(resourcesReader))
						{
							if (reader.NodeType == XmlNodeType.Element)
							{
								string childName = resourcesReader.LocalName;
								if (childName == "Attendee")
								{
									attendeeReader = AttendeeReader.GetReader("Attendee");
									resources.Add(attendeeReader.Read(resourcesReader.ReadSubtree()));
									SkipToEndElement(reader, "Attendee");
								}
							}
							Advance(resourcesReader);
						}
						item.Resources = resources.ToArray();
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
						// For example, "2" gives 2. Non-numeric text throws FormatException before
						// ConflictingMeetingCountSpecified is set.
						item.ConflictingMeetingCount = Convert.ToInt32(text);
						item.ConflictingMeetingCountSpecified = true;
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
						item.AdjacentMeetingCount = Convert.ToInt32(text);
						item.AdjacentMeetingCountSpecified = true;
						break;
					}
					case "ConflictingMeetings":
					{
						// Both meeting lists use ArrayOfItemsReader, but under different cache
						// names. The field ends up holding whichever was fetched last.
						meetingsReader = ArrayOfItemsReader.GetReader("ConflictingMeetings");
						item.ConflictingMeetings = meetingsReader.Read(reader.ReadSubtree());
						SkipToEndElement(reader, "ConflictingMeetings");
						break;
					}
					case "AdjacentMeetings":
					{
						meetingsReader = ArrayOfItemsReader.GetReader("AdjacentMeetings");
						item.AdjacentMeetings = meetingsReader.Read(reader.ReadSubtree());
						SkipToEndElement(reader, "AdjacentMeetings");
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
						// Duration is kept as the raw text and is not converted to a TimeSpan.
						item.Duration = text;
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
						// The legacy TimeZone value is kept as text. The structured time zones are
						// read from the StartTimeZone and EndTimeZone elements below.
						item.TimeZone = text;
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
						item.AppointmentReplyTime = Convert.ToDateTime(text);
						item.AppointmentReplyTimeSpecified = true;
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
						item.AppointmentSequenceNumber = Convert.ToInt32(text);
						item.AppointmentSequenceNumberSpecified = true;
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
						// AppointmentState is stored as a plain integer, without going through an
						// enum parser.
						item.AppointmentState = Convert.ToInt32(text);
						item.AppointmentStateSpecified = true;
						break;
					}
					case "Recurrence":
					{
						// RecurrenceReader splits the content into a pattern and a range, based on
						// the child element names.
						recurrenceReader = RecurrenceReader.GetReader("Recurrence");
						item.Recurrence = recurrenceReader.Read(reader.ReadSubtree());
						SkipToEndElement(reader, "Recurrence");
						break;
					}
					case "FirstOccurrence":
					{
						// FirstOccurrence and LastOccurrence use the same reader type under two
						// cache names.
						occurrenceReader = OccurrenceInfoReader.GetReader("FirstOccurrence");
						item.FirstOccurrence = occurrenceReader.Read(reader.ReadSubtree());
						SkipToEndElement(reader, "FirstOccurrence");
						break;
					}
					case "LastOccurrence":
					{
						occurrenceReader = OccurrenceInfoReader.GetReader("LastOccurrence");
						item.LastOccurrence = occurrenceReader.Read(reader.ReadSubtree());
						SkipToEndElement(reader, "LastOccurrence");
						break;
					}
					case "ModifiedOccurrences":
					{
						// Children named Occurrence are collected into ModifiedOccurrences. An
						// element without them gives an empty array.
						XmlReader modifiedReader = reader.ReadSubtree();
						List<OccurrenceInfo> modifiedOccurrences = new List<OccurrenceInfo>();
						while (HasSubtreeNodes(modifiedReader))
						{
							if (reader.NodeType == XmlNodeType.Element)
							{
								string childName = modifiedReader.LocalName;
								if (childName != null && childName == "Occurrence")
								{
									occurrenceReader = OccurrenceInfoReader.GetReader("Occurrence");
									modifiedOccurrences.Add(occurrenceReader.Read(modifiedReader.ReadSubtree()));
									SkipToEndElement(reader, "Occurrence");
								}
							}
							Advance(modifiedReader);
						}
						item.ModifiedOccurrences = modifiedOccurrences.ToArray();
						break;
					}
					case "DeletedOccurrences":
					{
						// Children named DeletedOccurrence are read by their own reader. An
						// element without them gives an empty array.
						XmlReader deletedReader = reader.ReadSubtree();
						List<DeletedOccurrence> deletedOccurrences = new List<DeletedOccurrence>();
						while (HasSubtreeNodes(deletedReader))
						{
							if (reader.NodeType == XmlNodeType.Element)
							{
								string childName = deletedReader.LocalName;
								if (childName != null && childName == "DeletedOccurrence")
								{
									deletedOccurrenceReader = DeletedOccurrenceReader.GetReader("DeletedOccurrence");
									deletedOccurrences.Add(deletedOccurrenceReader.Read(deletedReader.ReadSubtree()));
									SkipToEndElement(reader, "DeletedOccurrence");
								}
							}
							Advance(deletedReader);
						}
						item.DeletedOccurrences = deletedOccurrences.ToArray();
						break;
					}
					case "MeetingTimeZone":
					{
						meetingTimeZoneReader = MeetingTimeZoneReader.GetReader("MeetingTimeZone");
						item.MeetingTimeZone = meetingTimeZoneReader.Read(reader.ReadSubtree());
						SkipToEndElement(reader, "MeetingTimeZone");
						break;
					}
					case "StartTimeZone":
					{
						// Start and end time zones share TimeZoneDefinitionReader, fetched under
						// the element's own name each time.
						timeZoneReader = TimeZoneDefinitionReader.GetReader("StartTimeZone");
						item.StartTimeZone = timeZoneReader.Read(reader.ReadSubtree());
						SkipToEndElement(reader, "StartTimeZone");
						break;
					}
					case "EndTimeZone":
					{
						timeZoneReader = TimeZoneDefinitionReader.GetReader("EndTimeZone");
						item.EndTimeZone = timeZoneReader.Read(reader.ReadSubtree());
						SkipToEndElement(reader, "EndTimeZone");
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
						// ConferenceType is stored as a plain integer with its Specified flag.
						item.ConferenceType = Convert.ToInt32(text);
						item.ConferenceTypeSpecified = true;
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
						item.AllowNewTimeProposal = Convert.ToBoolean(text);
						item.AllowNewTimeProposalSpecified = true;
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
						item.IsOnlineMeeting = Convert.ToBoolean(text);
						item.IsOnlineMeetingSpecified = true;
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
						item.MeetingWorkspaceUrl = text;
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
						item.NetShowUrl = text;
						break;
					}
					case "EnhancedLocation":
					{
						enhancedLocationReader = AnnotatedPostalAddressReader.GetReader("EnhancedLocation");
						// The annotated address reader builds EnhancedLocation from a subtree,
						// separately from the plain Location text.
						item.EnhancedLocation = enhancedLocationReader.Read(reader.ReadSubtree());
						SkipToEndElement(reader, "EnhancedLocation");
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
						// The wall-clock times go through the same Convert.ToDateTime path as
						// Start and End, each with its own Specified flag.
						item.StartWallClock = Convert.ToDateTime(text);
						item.StartWallClockSpecified = true;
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
						item.EndWallClock = Convert.ToDateTime(text);
						item.EndWallClockSpecified = true;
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
						// The time zone ids are stored as raw text with no lookup.
						item.StartTimeZoneId = text;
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
						item.EndTimeZoneId = text;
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
						// Uses the same free/busy parser as LegacyFreeBusyStatus, with a separate
						// Specified flag.
						item.IntendedFreeBusyStatus = LegacyFreeBusyTypeTextParser.Parse(text);
						item.IntendedFreeBusyStatusSpecified = true;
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
						item.JoinOnlineMeetingUrl = text;
						break;
					}
					case "OnlineMeetingSettings":
					{
						onlineMeetingSettingsReader = OnlineMeetingSettingsReader.GetReader("OnlineMeetingSettings");
						// Online meeting settings are read from a subtree view by their own cached
						// reader.
						item.OnlineMeetingSettings = onlineMeetingSettingsReader.Read(reader.ReadSubtree());
						SkipToEndElement(reader, "OnlineMeetingSettings");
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
						item.IsOrganizer = Convert.ToBoolean(text);
						item.IsOrganizerSpecified = true;
						break;
					}
					default:
						// The same CalendarItem is passed on, so elements shared with other item
						// types are assigned on this object by ItemReader.
						itemReader.Read(reader, item);
						break;
					}
				}
				// Advance runs only when the base class's NeedsAdvance flag asks for it.
				// HasMoreNodes is tested after the body, so the body runs at least once per call.
				if (NeedsAdvance)
				{
					Advance(reader);
				}
			}
			while (HasMoreNodes(reader));
		}
	}
}
