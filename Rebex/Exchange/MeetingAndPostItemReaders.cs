/*
 * Parses XML for meeting responses, meeting requests, change highlights and posted items into
 * their object models. Each reader class is obtained through a static GetReader that reuses a
 * cached instance per name. Its Read loop examines nodes until HasMoreNodes reports none,
 * switching on the local name. Simple elements are read as the text node after the start tag and
 * converted with Convert or a text parser. Complex children go to another cached reader over a
 * ReadSubtree view, followed by SkipToEndElement, and list elements collect child results into
 * arrays. Unrecognized elements go to a general reader that fills the inherited fields of the same
 * item, except in ChangeHighlightsReader, which ignores them.
 */
using System;
using System.Collections.Generic;
using System.Xml;

namespace Rebex.Exchange
{
    // *****MeetingResponseReader.cs*****

    internal class MeetingResponseReader : XmlObjectReader<MeetingResponse>
    {

        /// <summary>
        /// Set once in the constructor and used only by the default case. Every element this class
        /// does not name is handed to the message-level reader together with the same item.
        /// </summary>
        private MeetingMessageReader itemReader;


        /// <summary>
        /// Reassigned from the cache each time a Recurrence element is met. No branch relies on a
        /// value left in it by an earlier call.
        /// </summary>
        private RecurrenceReader recurrenceReader;


        /// <summary>
        /// Like recurrenceReader, this is fetched again under the name EnhancedLocation before each
        /// use.
        /// </summary>
        private AnnotatedPostalAddressReader enhancedLocationReader;

        /// <summary>
        /// The name goes only to the base class. The fallback reader is fetched once here rather
        /// than once per unknown element.
        /// </summary>
        public MeetingResponseReader(string name)
            : base(name)
        {

            // A null name gets the general reader that is shared across all calls; see GetReader.
            itemReader = MeetingMessageReader.GetReader(null);
        }

        /// <summary>
        /// Looks up the reader for this name in the XmlReaderCache, creating and registering one on the
        /// first request. Repeated calls with the same name return the same instance, so a reader
        /// must keep no per-document state that another caller could see.
        /// </summary>
        public new static MeetingResponseReader GetReader(string name)
        {
            // Find returns null on a miss, and that is the only case in which a new reader is
            // built.
            MeetingResponseReader cached = XmlReaderCache.Find<MeetingResponseReader>(name);
            if (cached == null)
            {
                cached = new MeetingResponseReader(name);
                XmlReaderCache.Add(cached);
            }
            return cached;
        }

        /// <summary>
        /// Fills item in place rather than returning a new object. Values already set on item
        /// survive unless an element read here overwrites them.
        /// </summary>
        public override void Read(XmlReader reader, MeetingResponse item)
        {
            // The reader may be positioned before the first content node. IsAtStart decides whether one
            // advance is needed before the loop inspects NodeType.
            if (base.IsAtStart(reader))
            {
                base.Advance(reader);
            }
            // The do form processes the current node before HasMoreNodes is consulted, so the
            // first node after the start check is always examined.
            do
            {
                // Only element and attribute nodes are dispatched. Text, whitespace and end tags
                // fall straight through to the advance check at the bottom of the loop.
                if ((reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute))
                {
                    // Matching uses LocalName, so neither a namespace prefix nor the namespace URI
                    // affects which branch runs.
                    string localName = reader.LocalName;

                    switch (localName)
                    {

                        // For a self-closing <Start/>, nothing is read and StartSpecified keeps
                        // its earlier value. Otherwise Read moves onto the child text node and its
                        // Value is parsed with the current culture. Text that Convert.ToDateTime
                        // cannot parse throws FormatException before the flag is set, so the flag
                        // becomes true only after a successful conversion.
                        case "Start":
                            {
                                if (reader.IsEmptyElement)
                                {
                                    break;
                                }
                                // After this Read the outer reader rests on the text node rather
                                // than on the element, and the loop continues from that position.
                                var read = reader.Read();
                                string text = reader.Value;
                                item.Start = Convert.ToDateTime(text);
                                item.StartSpecified = true;
                                break;
                            }

                        // Same steps as Start. An open and close tag with nothing between them is
                        // not empty by IsEmptyElement. Read then lands on the end tag, Value is an
                        // empty string, and Convert.ToDateTime throws FormatException.
                        case "End":
                            {
                                if (reader.IsEmptyElement)
                                {
                                    break;
                                }
                                var read = reader.Read();
                                string text = reader.Value;
                                item.End = Convert.ToDateTime(text);
                                item.EndSpecified = true;
                                break;
                            }

                        // Stored as raw text with no Specified flag. A <Location></Location> pair
                        // yields an empty string, while <Location/> leaves item.Location as it
                        // was.
                        case "Location":
                            {
                                if (reader.IsEmptyElement)
                                {
                                    break;
                                }
                                var read = reader.Read();
                                string text = reader.Value;
                                item.Location = text;
                                break;
                            }

                        case "Recurrence":
                            {
                                // GetReader returns the cached instance for this name from XmlReaderCache. The field
                                // therefore ends up holding a shared reader, not a new one per
                                // call.
                                recurrenceReader = RecurrenceReader.GetReader("Recurrence");
                                // The child reader gets a ReadSubtree view, so it cannot read past
                                // the Recurrence end tag. SkipToEndElement then moves the outer reader past that
                                // element, keeping the outer loop in step. Both steps must stay in
                                // this order.
                                item.Recurrence = recurrenceReader.Read(reader.ReadSubtree());
                                base.SkipToEndElement(reader, "Recurrence");
                                break;
                            }

                        case "CalendarItemType":
                            {
                                if (reader.IsEmptyElement)
                                {
                                    break;
                                }
                                reader.Read();
                                string text = reader.Value;
                                // Unlike MeetingRequestReader, this class stores CalendarItemType as raw text and
                                // sets no flag.
                                item.CalendarItemType = text;
                                break;
                            }

                        // Read the same way as Start but into the separate ProposedStart pair, so
                        // a response can carry both the meeting's times and the times it proposes.
                        case "ProposedStart":
                            {
                                if (reader.IsEmptyElement)
                                {
                                    break;
                                }
                                var read = reader.Read();
                                string text = reader.Value;
                                item.ProposedStart = Convert.ToDateTime(text);
                                item.ProposedStartSpecified = true;
                                break;
                            }

                        // Mirrors ProposedStart. The two flags are set independently, so one can
                        // be present without the other.
                        case "ProposedEnd":
                            {
                                if (reader.IsEmptyElement)
                                {
                                    break;
                                }
                                var read = reader.Read();
                                string text = reader.Value;
                                item.ProposedEnd = Convert.ToDateTime(text);
                                item.ProposedEndSpecified = true;
                                break;
                            }

                        // The nested reader builds a whole object through the one-argument Read
                        // over a subtree reader. Its result replaces any earlier EnhancedLocation
                        // on item.
                        case "EnhancedLocation":
                            {
                                enhancedLocationReader = AnnotatedPostalAddressReader.GetReader("EnhancedLocation");
                                item.EnhancedLocation = enhancedLocationReader.Read(reader.ReadSubtree());
                                base.SkipToEndElement(reader, "EnhancedLocation");
                                break;
                            }

                        // Any other element is passed with the live reader and the same item, so
                        // MeetingResponse must be accepted as that reader's item type. Wherever
                        // the delegate leaves the reader is where this loop continues.
                        default:
                            {
                                itemReader.Read(reader, item);
                                break;
                            }
                    }
                }
                // NeedsAdvance is checked after each node, and the reader is advanced only when it is set.
                // Handlers that already consumed their element are expected to leave it unset so
                // that no sibling is skipped.
                if (base.NeedsAdvance)
                {
                    base.Advance(reader);
                }
            } while (base.HasMoreNodes(reader));
        }




    }


    // *****MeetingRequestReader.cs*****

    internal class MeetingRequestReader : XmlObjectReader<MeetingRequest>
    {

        /// <summary>
        /// Fallback for elements not named in the switch, fetched once from the cache by the
        /// constructor.
        /// </summary>
        private MeetingMessageReader itemReader;


        /// <summary>
        /// Used only for the Organizer element and fetched under that name each time.
        /// </summary>
        private SingleRecipientReader mailboxReader;


        /// <summary>
        /// Fetched under the name Attendee for each entry of RequiredAttendees, OptionalAttendees
        /// and Resources, so all three lists share one cached reader.
        /// </summary>
        private AttendeeReader attendeeReader;


        /// <summary>
        /// Holds whichever of the ConflictingMeetings or AdjacentMeetings readers was fetched last.
        /// Each branch fetches its reader again before use, so a value left from an earlier element
        /// never matters.
        /// </summary>
        private ArrayOfItemsReader meetingsReader;


        /// <summary>
        /// Fetched again under the name Recurrence whenever that element appears.
        /// </summary>
        private RecurrenceReader recurrenceReader;


        /// <summary>
        /// Serves three names: FirstOccurrence, LastOccurrence and each Occurrence inside
        /// ModifiedOccurrences. It is fetched under the matching name every time.
        /// </summary>
        private OccurrenceInfoReader occurrenceReader;


        /// <summary>
        /// Used for each DeletedOccurrence child inside DeletedOccurrences.
        /// </summary>
        private DeletedOccurrenceReader deletedOccurrenceReader;


        /// <summary>
        /// Fetched under the name MeetingTimeZone for that single element.
        /// </summary>
        private MeetingTimeZoneReader meetingTimeZoneReader;


        /// <summary>
        /// Shared by StartTimeZone and EndTimeZone, which are told apart by the name given to
        /// GetReader.
        /// </summary>
        private TimeZoneDefinitionReader timeZoneReader;


        /// <summary>
        /// Fetched under the name EnhancedLocation whenever that element appears.
        /// </summary>
        private AnnotatedPostalAddressReader enhancedLocationReader;


        /// <summary>
        /// Fetched under the name ChangeHighlights whenever that element appears.
        /// </summary>
        private ChangeHighlightsReader changeHighlightsReader;

        /// <summary>
        /// Only the fallback reader is set up here. Every other child reader is taken from the
        /// cache at the point of use.
        /// </summary>
        public MeetingRequestReader(string name)
            : base(name)
        {

            itemReader = MeetingMessageReader.GetReader(null);
        }

        /// <summary>
        /// Same cache lookup as in the response reader. A miss builds and registers an instance
        /// under name, so later calls with that name get the same object.
        /// </summary>
        public new static MeetingRequestReader GetReader(string name)
        {
            MeetingRequestReader cached = XmlReaderCache.Find<MeetingRequestReader>(name);
            if (cached == null)
            {
                cached = new MeetingRequestReader(name);
                XmlReaderCache.Add(cached);
            }
            return cached;
        }

        /// <summary>
        /// Handles request-specific elements with one branch per name and hands all others to
        /// itemReader with the same item. Scalar branches convert the text after the start tag, and
        /// object branches read a subtree with a cached child reader. The attendee and occurrence
        /// lists gather child results into arrays.
        /// </summary>
        public override void Read(XmlReader reader, MeetingRequest item)
        {
            if (base.IsAtStart(reader))
            {
                base.Advance(reader);
            }
            do
            {
                if ((reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute))
                {
                    string localName = reader.LocalName;

                    switch (localName)
                    {

                        case "MeetingRequestType":
                            {
                                // A self-closing element is skipped without touching the value or
                                // its Specified flag, so any earlier value on item survives.
                                if (reader.IsEmptyElement)
                                {
                                    break;
                                }
                                var read = reader.Read();
                                string text = reader.Value;
                                // The text goes through MeetingRequestTypeTypeTextParser.Parse into an enumerated value, and XQ
                                // records that it was present. The same pattern holds for the LegacyFreeBusyTypeTextParser,
                                // CalendarItemTypeTypeTextParser and ResponseTypeTypeTextParser conversions below.
                                item.MeetingRequestType = MeetingRequestTypeTypeTextParser.Parse(text);
                                item.MeetingRequestTypeSpecified = true;
                                break;
                            }

                        // Uses the same LegacyFreeBusyTypeTextParser as LegacyFreeBusyStatus
                        // below, so both fields accept the same set of texts.
                        case "IntendedFreeBusyStatus":
                            {
                                if (reader.IsEmptyElement)
                                {
                                    break;
                                }
                                reader.Read();
                                string text = reader.Value;
                                item.IntendedFreeBusyStatus = LegacyFreeBusyTypeTextParser.Parse(text);
                                item.IntendedFreeBusyStatusSpecified = true;
                                break;
                            }

                        // Converted like the response's Start. Text that cannot be parsed throws
                        // before StartSpecified is set, which ends the whole Read call.
                        case "Start":
                            {
                                if (reader.IsEmptyElement)
                                {
                                    break;
                                }
                                var read = reader.Read();
                                string text = reader.Value;
                                item.Start = Convert.ToDateTime(text);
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
                                string text = reader.Value;
                                item.End = Convert.ToDateTime(text);
                                item.EndSpecified = true;
                                break;
                            }

                        // Parsed like Start but stored in its own pair, so the original time of an
                        // occurrence is kept apart from its current Start.
                        case "OriginalStart":
                            {
                                if (reader.IsEmptyElement)
                                {
                                    break;
                                }
                                var read = reader.Read();
                                string text = reader.Value;
                                item.OriginalStart = Convert.ToDateTime(text);
                                item.OriginalStartSpecified = true;
                                break;
                            }

                        // Convert.ToBoolean accepts only true or false in any letter case and
                        // ignores surrounding white space. Text such as 1 or 0 throws
                        // FormatException and leaves IsAllDayEventSpecified unset.
                        case "IsAllDayEvent":
                            {
                                if (reader.IsEmptyElement)
                                {
                                    break;
                                }
                                var read = reader.Read();
                                string text = reader.Value;
                                item.IsAllDayEvent = Convert.ToBoolean(text);
                                item.IsAllDayEventSpecified = true;
                                break;
                            }

                        // Parsed to an enumerated value, and the flag is set only if the parser
                        // returns normally.
                        case "LegacyFreeBusyStatus":
                            {
                                if (reader.IsEmptyElement)
                                {
                                    break;
                                }
                                var read = reader.Read();
                                string text = reader.Value;
                                item.LegacyFreeBusyStatus = LegacyFreeBusyTypeTextParser.Parse(text);
                                item.LegacyFreeBusyStatusSpecified = true;
                                break;
                            }

                        // Raw text with no flag, exactly as in the response reader.
                        case "Location":
                            {
                                if (reader.IsEmptyElement)
                                {
                                    break;
                                }
                                var read = reader.Read();
                                string text = reader.Value;
                                item.Location = text;
                                break;
                            }

                        // Kept as free text. It is neither parsed nor flagged.
                        case "When":
                            {
                                if (reader.IsEmptyElement)
                                {
                                    break;
                                }
                                var read = reader.Read();
                                string text = reader.Value;
                                item.When = text;
                                break;
                            }

                        // This and the following IsCancelled, IsRecurring and
                        // MeetingRequestWasSent branches share the Convert.ToBoolean rules
                        // described for IsAllDayEvent.
                        case "IsMeeting":
                            {
                                if (reader.IsEmptyElement)
                                {
                                    break;
                                }
                                var read = reader.Read();
                                string text = reader.Value;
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
                                string text = reader.Value;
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
                                var read = reader.Read();
                                string text = reader.Value;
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
                                var read = reader.Read();
                                string text = reader.Value;
                                item.MeetingRequestWasSent = Convert.ToBoolean(text);
                                item.MeetingRequestWasSentSpecified = true;
                                break;
                            }

                        // Parsed by CalendarItemTypeTypeTextParser. How an unknown text is treated
                        // is up to that parser; the flag is set only after it returns.
                        case "CalendarItemType":
                            {
                                if (reader.IsEmptyElement)
                                {
                                    break;
                                }
                                var read = reader.Read();
                                string text = reader.Value;
                                item.CalendarItemType = CalendarItemTypeTypeTextParser.Parse(text);
                                item.CalendarItemTypeSpecified = true;
                                break;
                            }

                        // Parsed into a response value by ResponseTypeTypeTextParser and flagged
                        // once parsing succeeds.
                        case "MyResponseType":
                            {
                                if (reader.IsEmptyElement)
                                {
                                    break;
                                }
                                var read = reader.Read();
                                string text = reader.Value;
                                item.MyResponseType = ResponseTypeTypeTextParser.Parse(text);
                                item.MyResponseTypeSpecified = true;
                                break;
                            }

                        // The recipient object comes from the cached SingleRecipientReader named
                        // Organizer. PostItemReader uses the same class under the names From and
                        // Sender.
                        case "Organizer":
                            {
                                mailboxReader = SingleRecipientReader.GetReader("Organizer");
                                item.Organizer = mailboxReader.Read(reader.ReadSubtree());
                                base.SkipToEndElement(reader, "Organizer");
                                break;
                            }

                        // The list starts empty and grows only in the Attendee case. An element
                        // with no Attendee children therefore sets RequiredAttendees to an empty
                        // array, not null, replacing any earlier value.
                        case "RequiredAttendees":
                            {
                                // The subtree reader confines the collection loop to this
                                // element's descendants.
                                XmlReader subtree = reader.ReadSubtree();
                                List<Attendee> list = new List<Attendee>();
                                // HasSubtreeNodes advances the subtree reader and returns false at the end of
                                // the subtree, which ends the collection.
                                while (base.HasSubtreeNodes(subtree))
                                {
                                    if (reader.NodeType == XmlNodeType.Element)
                                    {
                                        string childName = subtree.LocalName;
                                        switch (childName)
                                        {

                                            case "Attendee":
                                                {
                                                    attendeeReader = AttendeeReader.GetReader("Attendee");
                                                    // Entries are appended in document order, so the
                                                    // resulting array keeps the order in which the
                                                    // attendees appear.
                                                    list.Add(attendeeReader.Read(subtree.ReadSubtree()));
                                                    base.SkipToEndElement(reader, "Attendee");
                                                    break;
                                                }
                                        }
                                    }
                                    // Advance runs on every pass whether or not the node was an
                                    // Attendee, so non-matching nodes are passed over.
                                    base.Advance(subtree);
                                }
                                // ToArray copies the collected entries into a new array; the list
                                // is not kept.
                                item.RequiredAttendees = list.ToArray();
                                break;
                            }

                        // Same collection loop as RequiredAttendees, storing into
                        // OptionalAttendees. The two lists are filled independently and never
                        // merged.
                        case "OptionalAttendees":
                            {
                                XmlReader subtree = reader.ReadSubtree();
                                List<Attendee> list = new List<Attendee>();
                                while (base.HasSubtreeNodes(subtree))
                                {
                                    if (reader.NodeType == XmlNodeType.Element)
                                    {
                                        string childName = subtree.LocalName;
                                        switch (childName)
                                        {

                                            case "Attendee":
                                                {
                                                    attendeeReader = AttendeeReader.GetReader("Attendee");
                                                    list.Add(attendeeReader.Read(subtree.ReadSubtree()));
                                                    base.SkipToEndElement(reader, "Attendee");
                                                    break;
                                                }
                                        }
                                    }
                                    base.Advance(subtree);
                                }
                                item.OptionalAttendees = list.ToArray();
                                break;
                            }

                        // Resources are read with the attendee reader too, so each resource entry
                        // becomes an Attendee object.
                        case "Resources":
                            {
                                XmlReader subtree = reader.ReadSubtree();
                                List<Attendee> list = new List<Attendee>();
                                while (base.HasSubtreeNodes(subtree))
                                {
                                    if (reader.NodeType == XmlNodeType.Element)
                                    {
                                        string childName = subtree.LocalName;
                                        switch (childName)
                                        {

                                            case "Attendee":
                                                {
                                                    attendeeReader = AttendeeReader.GetReader("Attendee");
                                                    list.Add(attendeeReader.Read(subtree.ReadSubtree()));
                                                    base.SkipToEndElement(reader, "Attendee");
                                                    break;
                                                }
                                        }
                                    }
                                    base.Advance(subtree);
                                }
                                item.Resources = list.ToArray();
                                break;
                            }

                        // Convert.ToInt32 parses the text with the current culture. A value
                        // outside the Int32 range throws OverflowException and non-numeric text
                        // throws FormatException, both before the flag is set.
                        case "ConflictingMeetingCount":
                            {
                                if (reader.IsEmptyElement)
                                {
                                    break;
                                }
                                var read = reader.Read();
                                string text = reader.Value;
                                item.ConflictingMeetingCount = Convert.ToInt32(text);
                                item.ConflictingMeetingCountSpecified = true;
                                break;
                            }

                        // Stored independently of the AdjacentMeetings list below. Nothing here
                        // checks that the count matches the number of items read.
                        case "AdjacentMeetingCount":
                            {
                                if (reader.IsEmptyElement)
                                {
                                    break;
                                }
                                var read = reader.Read();
                                string text = reader.Value;
                                item.AdjacentMeetingCount = Convert.ToInt32(text);
                                item.AdjacentMeetingCountSpecified = true;
                                break;
                            }

                        case "ConflictingMeetings":
                            {
                                meetingsReader = ArrayOfItemsReader.GetReader("ConflictingMeetings");
                                // The conflicting and adjacent sets share one reader type. They
                                // are told apart by the element name passed to GetReader.
                                item.ConflictingMeetings = meetingsReader.Read(reader.ReadSubtree());
                                base.SkipToEndElement(reader, "ConflictingMeetings");
                                break;
                            }

                        case "AdjacentMeetings":
                            {
                                // Same reader class as ConflictingMeetings, but fetched under the
                                // AdjacentMeetings name, and the result goes to its own property.
                                meetingsReader = ArrayOfItemsReader.GetReader("AdjacentMeetings");
                                item.AdjacentMeetings = meetingsReader.Read(reader.ReadSubtree());
                                base.SkipToEndElement(reader, "AdjacentMeetings");
                                break;
                            }

                        // Kept as the raw text. It is not converted to a TimeSpan here.
                        case "Duration":
                            {
                                if (reader.IsEmptyElement)
                                {
                                    break;
                                }
                                reader.Read();
                                string text = reader.Value;
                                item.Duration = text;
                                break;
                            }

                        // A plain string, separate from the structured MeetingTimeZone,
                        // StartTimeZone and EndTimeZone objects read below.
                        case "TimeZone":
                            {
                                if (reader.IsEmptyElement)
                                {
                                    break;
                                }
                                var read = reader.Read();
                                string text = reader.Value;
                                item.TimeZone = text;
                                break;
                            }

                        // Parsed with Convert.ToDateTime and flagged only on success, like Start.
                        case "AppointmentReplyTime":
                            {
                                if (reader.IsEmptyElement)
                                {
                                    break;
                                }
                                var read = reader.Read();
                                string text = reader.Value;
                                item.AppointmentReplyTime = Convert.ToDateTime(text);
                                item.AppointmentReplyTimeSpecified = true;
                                break;
                            }

                        // Integer parsed with Convert.ToInt32. Overflowing or non-numeric text
                        // throws before the flag is set.
                        case "AppointmentSequenceNumber":
                            {
                                if (reader.IsEmptyElement)
                                {
                                    break;
                                }
                                var read = reader.Read();
                                string text = reader.Value;
                                item.AppointmentSequenceNumber = Convert.ToInt32(text);
                                item.AppointmentSequenceNumberSpecified = true;
                                break;
                            }

                        // Stored as the parsed integer. No mapping to named states happens here.
                        case "AppointmentState":
                            {
                                if (reader.IsEmptyElement)
                                {
                                    break;
                                }
                                var read = reader.Read();
                                string text = reader.Value;
                                item.AppointmentState = Convert.ToInt32(text);
                                item.AppointmentStateSpecified = true;
                                break;
                            }

                        case "Recurrence":
                            {
                                // Same recurrence handling as in the response reader, with the
                                // cached reader named Recurrence.
                                recurrenceReader = RecurrenceReader.GetReader("Recurrence");
                                item.Recurrence = recurrenceReader.Read(reader.ReadSubtree());
                                base.SkipToEndElement(reader, "Recurrence");
                                break;
                            }

                        case "FirstOccurrence":
                            {
                                // FirstOccurrence and LastOccurrence each produce one object,
                                // while ModifiedOccurrences below builds an array from the same
                                // reader class.
                                occurrenceReader = OccurrenceInfoReader.GetReader("FirstOccurrence");
                                item.FirstOccurrence = occurrenceReader.Read(reader.ReadSubtree());
                                base.SkipToEndElement(reader, "FirstOccurrence");
                                break;
                            }

                        case "LastOccurrence":
                            {
                                occurrenceReader = OccurrenceInfoReader.GetReader("LastOccurrence");
                                item.LastOccurrence = occurrenceReader.Read(reader.ReadSubtree());
                                base.SkipToEndElement(reader, "LastOccurrence");
                                break;
                            }

                        case "ModifiedOccurrences":
                            {
                                // Only children named Occurrence are collected, and an element
                                // with none gives an empty array.
                                XmlReader subtree = reader.ReadSubtree();
                                List<OccurrenceInfo> list = new List<OccurrenceInfo>();
                                while (base.HasSubtreeNodes(subtree))
                                {
                                    if (reader.NodeType == XmlNodeType.Element)
                                    {
                                        string childName = subtree.LocalName;
                                        switch (childName)
                                        {

                                            case "Occurrence":
                                                {
                                                    occurrenceReader = OccurrenceInfoReader.GetReader("Occurrence");
                                                    list.Add(occurrenceReader.Read(subtree.ReadSubtree()));
                                                    base.SkipToEndElement(reader, "Occurrence");
                                                    break;
                                                }
                                        }
                                    }
                                    base.Advance(subtree);
                                }
                                item.ModifiedOccurrences = list.ToArray();
                                break;
                            }

                        case "DeletedOccurrences":
                            {
                                XmlReader subtree = reader.ReadSubtree();
                                // Only children named DeletedOccurrence are collected. Any other
                                // child is skipped by Advance.
                                List<DeletedOccurrence> list = new List<DeletedOccurrence>();
                                while (base.HasSubtreeNodes(subtree))
                                {
                                    if (reader.NodeType == XmlNodeType.Element)
                                    {
                                        string childName = subtree.LocalName;
                                        switch (childName)
                                        {
                                            case "DeletedOccurrence":
                                                {
                                                    deletedOccurrenceReader = DeletedOccurrenceReader.GetReader("DeletedOccurrence");
                                                    list.Add(deletedOccurrenceReader.Read(subtree.ReadSubtree()));
                                                    base.SkipToEndElement(reader, "DeletedOccurrence");
                                                    break;
                                                }
                                        }
                                    }
                                    base.Advance(subtree);
                                }
                                // As with the other lists, the array replaces any earlier value
                                // even when it is empty.
                                item.DeletedOccurrences = list.ToArray();
                                break;
                            }

                        case "MeetingTimeZone":
                            {
                                // The legacy meeting time zone object is read whole by its own
                                // reader and replaces any earlier value.
                                meetingTimeZoneReader = MeetingTimeZoneReader.GetReader("MeetingTimeZone");
                                item.MeetingTimeZone = meetingTimeZoneReader.Read(reader.ReadSubtree());
                                base.SkipToEndElement(reader, "MeetingTimeZone");
                                break;
                            }

                        case "StartTimeZone":
                            {
                                // Start and end time zones are full definitions read by
                                // TimeZoneDefinitionReader. They are distinct from the
                                // StartTimeZoneId and EndTimeZoneId strings near the end.
                                timeZoneReader = TimeZoneDefinitionReader.GetReader("StartTimeZone");
                                item.StartTimeZone = timeZoneReader.Read(reader.ReadSubtree());
                                base.SkipToEndElement(reader, "StartTimeZone");
                                break;
                            }

                        case "EndTimeZone":
                            {
                                timeZoneReader = TimeZoneDefinitionReader.GetReader("EndTimeZone");
                                item.EndTimeZone = timeZoneReader.Read(reader.ReadSubtree());
                                base.SkipToEndElement(reader, "EndTimeZone");
                                break;
                            }

                        case "ConferenceType":
                            {
                                if (reader.IsEmptyElement)
                                {
                                    break;
                                }
                                var read = reader.Read();
                                string text = reader.Value;
                                // Stored as an integer with a Specified flag. The number is not
                                // mapped to named conference kinds here.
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
                                string text = reader.Value;
                                // Parsed with Convert.ToBoolean, so only true or false in any
                                // letter case is accepted.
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
                                var read = reader.Read();
                                string text = reader.Value;
                                // Same Boolean conversion and flag pattern as IsMeeting.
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
                                string text = reader.Value;
                                // URLs are stored as raw text. Nothing here checks their form.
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
                                string text = reader.Value;
                                // Raw text with no flag, handled like MeetingWorkspaceUrl.
                                item.NetShowUrl = text;
                                break;
                            }

                        case "EnhancedLocation":
                            {
                                // Read with the cached AnnotatedPostalAddressReader exactly as in
                                // the response reader.
                                enhancedLocationReader = AnnotatedPostalAddressReader.GetReader("EnhancedLocation");
                                item.EnhancedLocation = enhancedLocationReader.Read(reader.ReadSubtree());
                                base.SkipToEndElement(reader, "EnhancedLocation");
                                break;
                            }

                        case "ChangeHighlights":
                            {
                                changeHighlightsReader = ChangeHighlightsReader.GetReader("ChangeHighlights");
                                // Change highlights are parsed by ChangeHighlightsReader into a separate object held
                                // in DK.
                                item.ChangeHighlights = changeHighlightsReader.Read(reader.ReadSubtree());
                                base.SkipToEndElement(reader, "ChangeHighlights");
                                break;
                            }

                        case "StartWallClock":
                            {
                                if (reader.IsEmptyElement)
                                {
                                    break;
                                }
                                var read = reader.Read();
                                string text = reader.Value;
                                // Parsed like Start but stored in its own pair, so a request can
                                // carry both the regular and the wall-clock times.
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
                                var read = reader.Read();
                                string text = reader.Value;
                                // Mirrors StartWallClock for the end time, with an independent
                                // flag.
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
                                var read = reader.Read();
                                string text = reader.Value;
                                // Kept as an identifier string with no lookup or validation.
                                item.StartTimeZoneId = text;
                                break;
                            }

                        case "EndTimeZoneId":
                            {
                                if (reader.IsEmptyElement)
                                {
                                    break;
                                }
                                var read = reader.Read();
                                string text = reader.Value;
                                // Same as StartTimeZoneId, for the end time.
                                item.EndTimeZoneId = text;
                                break;
                            }

                        default:
                            {
                                // Elements not handled above go to the meeting message reader with
                                // the same reader and item, so MeetingRequest must be accepted as
                                // that reader's item type.
                                itemReader.Read(reader, item);
                                break;
                            }
                    }
                }
                // Same advance rule as the response reader. Advance runs only when the base class
                // reports NeedsAdvance, and the loop stops when HasMoreNodes returns false.
                if (base.NeedsAdvance)
                {
                    base.Advance(reader);
                }
            } while (base.HasMoreNodes(reader));
        }




    }


    // *****ChangeHighlightsReader.cs*****

    internal class ChangeHighlightsReader : XmlObjectReader<ChangeHighlights>
    {

        /// <summary>
        /// Needs no fallback reader because the switch in Read has no default branch.
        /// </summary>
        public ChangeHighlightsReader(string name)
            : base(name)
        {
        }

        public new static ChangeHighlightsReader GetReader(string name)
        {
            // Looks up a ChangeHighlightsReader under name. Only a miss builds and registers a new
            // one.
            ChangeHighlightsReader cached = XmlReaderCache.Find<ChangeHighlightsReader>(name);
            if (cached == null)
            {
                cached = new ChangeHighlightsReader(name);
                XmlReaderCache.Add(cached);
            }
            return cached;
        }

        /// <summary>
        /// Reads the change flags and the new values into item. An element not listed in the switch
        /// is ignored, because no default branch hands it anywhere.
        /// </summary>
        public override void Read(XmlReader reader, ChangeHighlights item)
        {
            if (base.IsAtStart(reader))
            {
                base.Advance(reader);
            }
            do
            {
                if ((reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute))
                {
                    string localName = reader.LocalName;

                    switch (localName)
                    {

                        // Each Has...Changed flag and its value are separate elements and are set
                        // independently. A true flag without a matching value element leaves that
                        // value as it was.
                        case "HasLocationChanged":
                            {
                                if (reader.IsEmptyElement)
                                {
                                    break;
                                }
                                var read = reader.Read();
                                string text = reader.Value;
                                item.HasLocationChanged = Convert.ToBoolean(text);
                                item.HasLocationChangedSpecified = true;
                                break;
                            }

                        // The new location is kept as raw text with no flag of its own;
                        // HasLocationChanged carries the flag.
                        case "Location":
                            {
                                if (reader.IsEmptyElement)
                                {
                                    break;
                                }
                                var read = reader.Read();
                                string text = reader.Value;
                                item.Location = text;
                                break;
                            }

                        // Boolean flag for the start time, parsed with Convert.ToBoolean and
                        // marked Specified only on success.
                        case "HasStartTimeChanged":
                            {
                                if (reader.IsEmptyElement)
                                {
                                    break;
                                }
                                var read = reader.Read();
                                string text = reader.Value;
                                item.HasStartTimeChanged = Convert.ToBoolean(text);
                                item.HasStartTimeChangedSpecified = true;
                                break;
                            }

                        // Parsed with Convert.ToDateTime under the current culture. Unparsable
                        // text throws and ends the whole Read.
                        case "Start":
                            {
                                if (reader.IsEmptyElement)
                                {
                                    break;
                                }
                                reader.Read();
                                string text = reader.Value;
                                item.Start = Convert.ToDateTime(text);
                                item.StartSpecified = true;
                                break;
                            }

                        // Boolean flag for the end time, handled like HasStartTimeChanged.
                        case "HasEndTimeChanged":
                            {
                                if (reader.IsEmptyElement)
                                {
                                    break;
                                }
                                var read = reader.Read();
                                string text = reader.Value;
                                item.HasEndTimeChanged = Convert.ToBoolean(text);
                                item.HasEndTimeChangedSpecified = true;
                                break;
                            }

                        // Mirrors Start for the new end time, with its own flag.
                        case "End":
                            {
                                if (reader.IsEmptyElement)
                                {
                                    break;
                                }
                                var read = reader.Read();
                                string text = reader.Value;
                                item.End = Convert.ToDateTime(text);
                                item.EndSpecified = true;
                                break;
                            }
                    }
                }
                // Without a default branch, unknown elements reach this check untouched, and only
                // NeedsAdvance decides whether the reader moves on.
                if (base.NeedsAdvance)
                {
                    base.Advance(reader);
                }
            } while (base.HasMoreNodes(reader));
        }




    }


    // *****PostItemReader.cs*****

    internal class PostItemReader : XmlObjectReader<PostItem>
    {

        /// <summary>
        /// Fallback for all elements not named in the switch. Unlike the meeting readers, this is
        /// ItemReader, not MeetingMessageReader.
        /// </summary>
        private ItemReader itemReader;


        /// <summary>
        /// Fetched again under From or Sender before each use, so it holds whichever was needed
        /// last.
        /// </summary>
        private SingleRecipientReader mailboxReader;

        public PostItemReader(string name)
            : base(name)
        {

            // A null name is passed to ItemReader.GetReader, matching how the meeting readers
            // obtain their fallback.
            itemReader = ItemReader.GetReader(null);
        }

        public new static PostItemReader GetReader(string name)
        {
            // A miss builds a PostItemReader with this name and registers it, so later calls with
            // the same name return that instance.
            PostItemReader cached = XmlReaderCache.Find<PostItemReader>(name);
            if (cached == null)
            {
                cached = new PostItemReader(name);
                XmlReaderCache.Add(cached);
            }
            return cached;
        }

        /// <summary>
        /// Reads a posted item's own elements into item. All other elements go to the ItemReader for
        /// the shared message fields.
        /// </summary>
        public override void Read(XmlReader reader, PostItem item)
        {
            // IsAtStart and the single Advance put the reader on the first content node before the
            // loop examines NodeType.
            if (base.IsAtStart(reader))
            {
                base.Advance(reader);
            }
            do
            {
                if ((reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute))
                {
                    string localName = reader.LocalName;

                    switch (localName)
                    {

                        // The text is decoded from base64 into bytes, and text that is not valid
                        // base64 throws FormatException. A pair of tags with nothing between them
                        // gives an empty string, which decodes to an empty array.
                        case "ConversationIndex":
                            {
                                if (reader.IsEmptyElement)
                                {
                                    break;
                                }
                                reader.Read();
                                string text = reader.Value;
                                item.ConversationIndex = Convert.FromBase64String(text);
                                break;
                            }

                        // Stored as raw text with no flag.
                        case "ConversationTopic":
                            {
                                if (reader.IsEmptyElement)
                                {
                                    break;
                                }
                                reader.Read();
                                string text = reader.Value;
                                item.ConversationTopic = text;
                                break;
                            }

                        case "From":
                            {
                                // The same SingleRecipientReader class reads both From and Sender,
                                // fetched under the element's own name.
                                mailboxReader = SingleRecipientReader.GetReader("From");
                                item.From = mailboxReader.Read(reader.ReadSubtree());
                                base.SkipToEndElement(reader, "From");
                                break;
                            }

                        case "InternetMessageId":
                            {
                                if (reader.IsEmptyElement)
                                {
                                    break;
                                }
                                var read = reader.Read();
                                string text = reader.Value;
                                // Kept as the raw identifier text. It is not parsed or validated.
                                item.InternetMessageId = text;
                                break;
                            }

                        case "IsRead":
                            {
                                if (reader.IsEmptyElement)
                                {
                                    break;
                                }
                                reader.Read();
                                string text = reader.Value;
                                // Convert.ToBoolean accepts only true or false in any letter case.
                                // Anything else throws before IsReadSpecified is set.
                                item.IsRead = Convert.ToBoolean(text);
                                item.IsReadSpecified = true;
                                break;
                            }

                        case "PostedTime":
                            {
                                if (reader.IsEmptyElement)
                                {
                                    break;
                                }
                                var read = reader.Read();
                                string text = reader.Value;
                                // Parsed with the current culture and flagged only when the
                                // conversion succeeds.
                                item.PostedTime = Convert.ToDateTime(text);
                                item.PostedTimeSpecified = true;
                                break;
                            }

                        case "References":
                            {
                                if (reader.IsEmptyElement)
                                {
                                    break;
                                }
                                var read = reader.Read();
                                string text = reader.Value;
                                // Stored as one string. It is not split into separate identifiers
                                // here.
                                item.References = text;
                                break;
                            }

                        case "Sender":
                            {
                                mailboxReader = SingleRecipientReader.GetReader("Sender");
                                // Read whole by the cached reader named Sender, replacing any
                                // earlier Sender on item.
                                item.Sender = mailboxReader.Read(reader.ReadSubtree());
                                base.SkipToEndElement(reader, "Sender");
                                break;
                            }

                        default:
                            {
                                // Any other element is passed with the live reader and the same
                                // item, so PostItem must be accepted as ItemReader's item type.
                                itemReader.Read(reader, item);
                                break;
                            }
                    }
                }
                // The loop advances only when the base class reports NeedsAdvance, and it ends
                // when HasMoreNodes returns false.
                if (base.NeedsAdvance)
                {
                    base.Advance(reader);
                }
            } while (base.HasMoreNodes(reader));
        }




    }

}
