using System;
using System.Collections.Generic;
using System.Xml;

namespace Rebex.Exchange
{
    // *****DB.cs*****

    internal class DB : BE<NOY>
    {

        private XI itemReader;


        private RecurrenceReader recurrenceReader;


        private SI enhancedLocationReader;

        public DB(string name)
            : base(name)
        {

            // A null name gets the general reader that is shared across all calls; see UE.
            itemReader = XI.UE(null);
        }

        /// <summary>
        /// Looks up the reader for this name in the ZE cache, creating and registering one on the
        /// first request. Repeated calls with the same name return the same instance, so a reader
        /// must keep no per-document state that another caller could see.
        /// </summary>
        public new static DB UE(string name)
        {
            // A null result means no reader is registered for this name yet.
            DB cached = ZE.R<DB>(name);
            if (cached == null)
            {
                cached = new DB(name);
                ZE.Q(cached);
            }
            return cached;
        }

        public override void WE(XmlReader reader, NOY item)
        {
            // The reader may be positioned before the first content node. OE decides whether one
            // advance is needed before the loop inspects NodeType.
            if (base.OE(reader))
            {
                base.AE(reader);
            }
            do
            {
                // Attribute nodes go through the same switch as elements, so an attribute can fill
                // a field that has the same local name.
                if ((reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute))
                {
                    string localName = reader.LocalName;

                    // Matching is on LocalName only, so elements from any namespace with these
                    // names are handled alike.
                    switch (localName)
                    {

                        case "Start":
                            {
                                // An empty element such as <Start/> leaves both the field and its
                                // flag untouched. Calling Read here would step onto the next
                                // sibling instead of a text node.
                                if (reader.IsEmptyElement)
                                {
                                    break;
                                }
                                // Moves from the start tag to its text node, so the Value read
                                // next is the element's text. An empty element has no text node,
                                // which is why the IsEmptyElement check comes first.
                                var read = reader.Read();
                                string text = reader.Value;
                                // Convert.ToDateTime parses with the current culture and throws
                                // FormatException on text it cannot parse. The exception leaves
                                // this reader mid-element.
                                item.BO = Convert.ToDateTime(text);
                                // This flag marks BO as actually received. Without it a default
                                // DateTime cannot be told apart from a value sent by the server.
                                // Every converted value-type field here is paired with such a flag
                                // in the same way.
                                item.FO = true;
                                break;
                            }

                        case "End":
                            {
                                if (reader.IsEmptyElement)
                                {
                                    break;
                                }
                                var read = reader.Read();
                                string text = reader.Value;
                                item.XO = Convert.ToDateTime(text);
                                item.MO = true;
                                break;
                            }

                        case "Location":
                            {
                                if (reader.IsEmptyElement)
                                {
                                    break;
                                }
                                var read = reader.Read();
                                string text = reader.Value;
                                // Location is kept as raw text and gets no flag. Here a null field
                                // stands for "not received".
                                item.JA = text;
                                break;
                            }

                        case "Recurrence":
                            {
                                // UE returns the cached instance for this name from ZE. The field
                                // therefore ends up holding a shared reader, not a new one per
                                // call.
                                recurrenceReader = RecurrenceReader.UE("Recurrence");
                                // The child reader gets a ReadSubtree view, so it cannot read past
                                // the Recurrence end tag. TE then moves the outer reader past that
                                // element, keeping the outer loop in step. Both steps must stay in
                                // this order.
                                item.LT = recurrenceReader.WE(reader.ReadSubtree());
                                base.TE(reader, "Recurrence");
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
                                // Unlike CB, this class stores CalendarItemType as raw text and
                                // sets no flag.
                                item.BQ = text;
                                break;
                            }

                        case "ProposedStart":
                            {
                                if (reader.IsEmptyElement)
                                {
                                    break;
                                }
                                var read = reader.Read();
                                string text = reader.Value;
                                item.LO = Convert.ToDateTime(text);
                                item.NO = true;
                                break;
                            }

                        case "ProposedEnd":
                            {
                                if (reader.IsEmptyElement)
                                {
                                    break;
                                }
                                var read = reader.Read();
                                string text = reader.Value;
                                item.EO = Convert.ToDateTime(text);
                                item.SO = true;
                                break;
                            }

                        case "EnhancedLocation":
                            {
                                enhancedLocationReader = SI.UE("EnhancedLocation");
                                item.YJ = enhancedLocationReader.WE(reader.ReadSubtree());
                                base.TE(reader, "EnhancedLocation");
                                break;
                            }

                        default:
                            {
                                // Any element this class does not know goes to the general item
                                // reader, which fills the item's common fields on the same reader
                                // position.
                                itemReader.WE(reader, item);
                                break;
                            }
                    }
                }
                // YE is checked after each node, and the reader is advanced only when it is set.
                // Handlers that already consumed their element are expected to leave it unset so
                // that no sibling is skipped.
                if (base.YE)
                {
                    base.AE(reader);
                }
            } while (base.RE(reader));
        }




    }


    // *****CB.cs*****

    internal class CB : BE<EOY>
    {

        private XI itemReader;


        private XH mailboxReader;


        private AttendeeReader attendeeReader;


        private SH meetingsReader;


        private RecurrenceReader recurrenceReader;


        private YI occurrenceReader;


        private OI deletedOccurrenceReader;


        private AI meetingTimeZoneReader;


        private JI timeZoneReader;


        private SI enhancedLocationReader;


        private WB changeHighlightsReader;

        public CB(string name)
            : base(name)
        {

            itemReader = XI.UE(null);
        }

        public new static CB UE(string name)
        {
            CB cached = ZE.R<CB>(name);
            if (cached == null)
            {
                cached = new CB(name);
                ZE.Q(cached);
            }
            return cached;
        }

        /// <summary>
        /// Reads every known child of a calendar item or meeting element into item. Simple values
        /// are parsed from their text node, nested objects are read by cached child readers, and
        /// anything else falls through to the general item reader.
        /// </summary>
        public override void WE(XmlReader reader, EOY item)
        {
            if (base.OE(reader))
            {
                base.AE(reader);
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
                                if (reader.IsEmptyElement)
                                {
                                    break;
                                }
                                var read = reader.Read();
                                string text = reader.Value;
                                // The text goes through ZSC.D into an enumerated value, and XQ
                                // records that it was present. The same pattern holds for the DSC,
                                // CSC and WSC conversions below.
                                item.FQ = ZSC.D(text);
                                item.XQ = true;
                                break;
                            }

                        case "IntendedFreeBusyStatus":
                            {
                                if (reader.IsEmptyElement)
                                {
                                    break;
                                }
                                reader.Read();
                                string text = reader.Value;
                                item.KJ = DSC.D(text);
                                item.UJ = true;
                                break;
                            }

                        case "Start":
                            {
                                if (reader.IsEmptyElement)
                                {
                                    break;
                                }
                                var read = reader.Read();
                                string text = reader.Value;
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
                                string text = reader.Value;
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
                                var read = reader.Read();
                                string text = reader.Value;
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
                                var read = reader.Read();
                                string text = reader.Value;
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
                                var read = reader.Read();
                                string text = reader.Value;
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
                                var read = reader.Read();
                                string text = reader.Value;
                                item.JA = text;
                                break;
                            }

                        case "When":
                            {
                                if (reader.IsEmptyElement)
                                {
                                    break;
                                }
                                var read = reader.Read();
                                string text = reader.Value;
                                item.RA = text;
                                break;
                            }

                        case "IsMeeting":
                            {
                                if (reader.IsEmptyElement)
                                {
                                    break;
                                }
                                var read = reader.Read();
                                string text = reader.Value;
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
                                string text = reader.Value;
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
                                var read = reader.Read();
                                string text = reader.Value;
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
                                var read = reader.Read();
                                string text = reader.Value;
                                item.EA = Convert.ToBoolean(text);
                                item.SA = true;
                                break;
                            }

                        case "CalendarItemType":
                            {
                                if (reader.IsEmptyElement)
                                {
                                    break;
                                }
                                var read = reader.Read();
                                string text = reader.Value;
                                item.BQ = CSC.D(text);
                                item.MQ = true;
                                break;
                            }

                        case "MyResponseType":
                            {
                                if (reader.IsEmptyElement)
                                {
                                    break;
                                }
                                var read = reader.Read();
                                string text = reader.Value;
                                item.HA = WSC.D(text);
                                item.PA = true;
                                break;
                            }

                        case "Organizer":
                            {
                                mailboxReader = XH.UE("Organizer");
                                item.IA = mailboxReader.WE(reader.ReadSubtree());
                                base.TE(reader, "Organizer");
                                break;
                            }

                        case "RequiredAttendees":
                            {
                                // Collects the Attendee children of this element. The list's
                                // ToArray always produces an array, so an element without Attendee
                                // children yields an empty array, never null.
                                XmlReader subtree = reader.ReadSubtree();
                                List<XWY> list = new List<XWY>();
                                // JE advances the subtree reader and returns false at the end of
                                // the subtree, which ends the collection.
                                while (base.JE(subtree))
                                {
                                    // The node-type test is made on the outer reader while the
                                    // name is read from the subtree. Both share one position, so
                                    // this check relies on them staying in step.
                                    if (reader.NodeType == XmlNodeType.Element)
                                    {
                                        string childName = subtree.LocalName;
                                        switch (childName)
                                        {

                                            case "Attendee":
                                                {
                                                    attendeeReader = AttendeeReader.UE("Attendee");
                                                    // Each Attendee gets its own nested subtree so that
                                                    // the attendee reader stops at its end tag.
                                                    list.Add(attendeeReader.WE(subtree.ReadSubtree()));
                                                    base.TE(reader, "Attendee");
                                                    break;
                                                }
                                        }
                                    }
                                    // Advances past the node just handled. Non-Attendee children
                                    // are skipped here without being read.
                                    base.AE(subtree);
                                }
                                // The array replaces whatever BA held before. A second
                                // RequiredAttendees element would overwrite the first one rather
                                // than add to it.
                                item.BA = list.ToArray();
                                break;
                            }

                        case "OptionalAttendees":
                            {
                                XmlReader subtree = reader.ReadSubtree();
                                List<XWY> list = new List<XWY>();
                                while (base.JE(subtree))
                                {
                                    if (reader.NodeType == XmlNodeType.Element)
                                    {
                                        string childName = subtree.LocalName;
                                        switch (childName)
                                        {

                                            case "Attendee":
                                                {
                                                    attendeeReader = AttendeeReader.UE("Attendee");
                                                    list.Add(attendeeReader.WE(subtree.ReadSubtree()));
                                                    base.TE(reader, "Attendee");
                                                    break;
                                                }
                                        }
                                    }
                                    base.AE(subtree);
                                }
                                item.FA = list.ToArray();
                                break;
                            }

                        case "Resources":
                            {
                                XmlReader subtree = reader.ReadSubtree();
                                List<XWY> list = new List<XWY>();
                                while (base.JE(subtree))
                                {
                                    if (reader.NodeType == XmlNodeType.Element)
                                    {
                                        string childName = subtree.LocalName;
                                        switch (childName)
                                        {

                                            case "Attendee":
                                                {
                                                    attendeeReader = AttendeeReader.UE("Attendee");
                                                    list.Add(attendeeReader.WE(subtree.ReadSubtree()));
                                                    base.TE(reader, "Attendee");
                                                    break;
                                                }
                                        }
                                    }
                                    base.AE(subtree);
                                }
                                item.XA = list.ToArray();
                                break;
                            }

                        case "ConflictingMeetingCount":
                            {
                                if (reader.IsEmptyElement)
                                {
                                    break;
                                }
                                var read = reader.Read();
                                string text = reader.Value;
                                // Convert.ToInt32 throws on non-numeric text and on values outside
                                // the Int32 range, roughly ±2.1 billion.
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
                                var read = reader.Read();
                                string text = reader.Value;
                                item.CT = Convert.ToInt32(text);
                                item.WT = true;
                                break;
                            }

                        case "ConflictingMeetings":
                            {
                                meetingsReader = SH.UE("ConflictingMeetings");
                                // The conflicting and adjacent sets share one reader type. They
                                // are told apart by the element name passed to UE.
                                item.YT = meetingsReader.WE(reader.ReadSubtree());
                                base.TE(reader, "ConflictingMeetings");
                                break;
                            }

                        case "AdjacentMeetings":
                            {
                                meetingsReader = SH.UE("AdjacentMeetings");
                                item.OT = meetingsReader.WE(reader.ReadSubtree());
                                base.TE(reader, "AdjacentMeetings");
                                break;
                            }

                        case "Duration":
                            {
                                if (reader.IsEmptyElement)
                                {
                                    break;
                                }
                                reader.Read();
                                string text = reader.Value;
                                // Duration is stored as raw text without conversion to a TimeSpan,
                                // so the text form from the server is kept as it is.
                                item.AT = text;
                                break;
                            }

                        case "TimeZone":
                            {
                                if (reader.IsEmptyElement)
                                {
                                    break;
                                }
                                var read = reader.Read();
                                string text = reader.Value;
                                item.TT = text;
                                break;
                            }

                        case "AppointmentReplyTime":
                            {
                                if (reader.IsEmptyElement)
                                {
                                    break;
                                }
                                var read = reader.Read();
                                string text = reader.Value;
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
                                var read = reader.Read();
                                string text = reader.Value;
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
                                var read = reader.Read();
                                string text = reader.Value;
                                item.UT = Convert.ToInt32(text);
                                item.GT = true;
                                break;
                            }

                        case "Recurrence":
                            {
                                recurrenceReader = RecurrenceReader.UE("Recurrence");
                                item.LT = recurrenceReader.WE(reader.ReadSubtree());
                                base.TE(reader, "Recurrence");
                                break;
                            }

                        case "FirstOccurrence":
                            {
                                occurrenceReader = YI.UE("FirstOccurrence");
                                // First and last occurrence use one reader type, cached separately
                                // under each element name.
                                item.NT = occurrenceReader.WE(reader.ReadSubtree());
                                base.TE(reader, "FirstOccurrence");
                                break;
                            }

                        case "LastOccurrence":
                            {
                                occurrenceReader = YI.UE("LastOccurrence");
                                item.ET = occurrenceReader.WE(reader.ReadSubtree());
                                base.TE(reader, "LastOccurrence");
                                break;
                            }

                        case "ModifiedOccurrences":
                            {
                                XmlReader subtree = reader.ReadSubtree();
                                // Gathers Occurrence children into ST. As with the attendee lists,
                                // an element without such children yields an empty array.
                                List<VYY> list = new List<VYY>();
                                while (base.JE(subtree))
                                {
                                    if (reader.NodeType == XmlNodeType.Element)
                                    {
                                        string childName = subtree.LocalName;
                                        switch (childName)
                                        {

                                            case "Occurrence":
                                                {
                                                    occurrenceReader = YI.UE("Occurrence");
                                                    list.Add(occurrenceReader.WE(subtree.ReadSubtree()));
                                                    base.TE(reader, "Occurrence");
                                                    break;
                                                }
                                        }
                                    }
                                    base.AE(subtree);
                                }
                                item.ST = list.ToArray();
                                break;
                            }

                        case "DeletedOccurrences":
                            {
                                XmlReader subtree = reader.ReadSubtree();
                                // Only children named DeletedOccurrence are collected. Any other
                                // child is skipped by AE.
                                List<ZYY> list = new List<ZYY>();
                                while (base.JE(subtree))
                                {
                                    if (reader.NodeType == XmlNodeType.Element)
                                    {
                                        string childName = subtree.LocalName;
                                        switch (childName)
                                        {
                                            case "DeletedOccurrence":
                                                {
                                                    deletedOccurrenceReader = OI.UE("DeletedOccurrence");
                                                    list.Add(deletedOccurrenceReader.WE(subtree.ReadSubtree()));
                                                    base.TE(reader, "DeletedOccurrence");
                                                    break;
                                                }
                                        }
                                    }
                                    base.AE(subtree);
                                }
                                item.VT = list.ToArray();
                                break;
                            }

                        case "MeetingTimeZone":
                            {
                                meetingTimeZoneReader = AI.UE("MeetingTimeZone");
                                item.ZT = meetingTimeZoneReader.WE(reader.ReadSubtree());
                                base.TE(reader, "MeetingTimeZone");
                                break;
                            }

                        case "StartTimeZone":
                            {
                                timeZoneReader = JI.UE("StartTimeZone");
                                // Start and end time zones share a reader type and are stored in
                                // HT and PT respectively.
                                item.HT = timeZoneReader.WE(reader.ReadSubtree());
                                base.TE(reader, "StartTimeZone");
                                break;
                            }

                        case "EndTimeZone":
                            {
                                timeZoneReader = JI.UE("EndTimeZone");
                                item.PT = timeZoneReader.WE(reader.ReadSubtree());
                                base.TE(reader, "EndTimeZone");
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
                                string text = reader.Value;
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
                                var read = reader.Read();
                                string text = reader.Value;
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
                                string text = reader.Value;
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
                                string text = reader.Value;
                                item.WJ = text;
                                break;
                            }

                        case "EnhancedLocation":
                            {
                                enhancedLocationReader = SI.UE("EnhancedLocation");
                                item.YJ = enhancedLocationReader.WE(reader.ReadSubtree());
                                base.TE(reader, "EnhancedLocation");
                                break;
                            }

                        case "ChangeHighlights":
                            {
                                changeHighlightsReader = WB.UE("ChangeHighlights");
                                // Change highlights are parsed by WB into a separate object held
                                // in DK.
                                item.DK = changeHighlightsReader.WE(reader.ReadSubtree());
                                base.TE(reader, "ChangeHighlights");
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
                                // Wall-clock times are parsed the same way as Start and End and
                                // are flagged separately with AJ and JJ.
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
                                var read = reader.Read();
                                string text = reader.Value;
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
                                var read = reader.Read();
                                string text = reader.Value;
                                item.RJ = text;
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
                                item.QJ = text;
                                break;
                            }

                        default:
                            {
                                itemReader.WE(reader, item);
                                break;
                            }
                    }
                }
                if (base.YE)
                {
                    base.AE(reader);
                }
            } while (base.RE(reader));
        }




    }


    // *****WB.cs*****

    internal class WB : BE<SOY>
    {

        public WB(string name)
            : base(name)
        {
        }

        public new static WB UE(string name)
        {
            WB cached = ZE.R<WB>(name);
            if (cached == null)
            {
                cached = new WB(name);
                ZE.Q(cached);
            }
            return cached;
        }

        /// <summary>
        /// Reads the highlight flags and values of a changed meeting. Unknown elements hit no case
        /// and are skipped by the loop, since this reader has no fallback reader.
        /// </summary>
        public override void WE(XmlReader reader, SOY item)
        {
            if (base.OE(reader))
            {
                base.AE(reader);
            }
            do
            {
                if ((reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute))
                {
                    string localName = reader.LocalName;

                    switch (localName)
                    {

                        case "HasLocationChanged":
                            {
                                if (reader.IsEmptyElement)
                                {
                                    break;
                                }
                                var read = reader.Read();
                                string text = reader.Value;
                                // Each Has…Changed flag is paired with its own presence flag, so
                                // "false" and "not sent" stay distinct.
                                item.D = Convert.ToBoolean(text);
                                item.C = true;
                                break;
                            }

                        case "Location":
                            {
                                if (reader.IsEmptyElement)
                                {
                                    break;
                                }
                                var read = reader.Read();
                                string text = reader.Value;
                                // The location text is stored in O with no presence flag.
                                item.O = text;
                                break;
                            }

                        case "HasStartTimeChanged":
                            {
                                if (reader.IsEmptyElement)
                                {
                                    break;
                                }
                                var read = reader.Read();
                                string text = reader.Value;
                                item.A = Convert.ToBoolean(text);
                                item.T = true;
                                break;
                            }

                        case "Start":
                            {
                                if (reader.IsEmptyElement)
                                {
                                    break;
                                }
                                reader.Read();
                                string text = reader.Value;
                                item.J = Convert.ToDateTime(text);
                                item.R = true;
                                break;
                            }

                        case "HasEndTimeChanged":
                            {
                                if (reader.IsEmptyElement)
                                {
                                    break;
                                }
                                var read = reader.Read();
                                string text = reader.Value;
                                item.Q = Convert.ToBoolean(text);
                                item.U = true;
                                break;
                            }

                        case "End":
                            {
                                if (reader.IsEmptyElement)
                                {
                                    break;
                                }
                                var read = reader.Read();
                                string text = reader.Value;
                                item.L = Convert.ToDateTime(text);
                                item.N = true;
                                break;
                            }
                    }
                }
                if (base.YE)
                {
                    base.AE(reader);
                }
            } while (base.RE(reader));
        }




    }


    // *****YB.cs*****

    internal class YB : BE<VOY>
    {

        private VH itemReader;


        private XH mailboxReader;

        public YB(string name)
            : base(name)
        {

            // The general reader is the shared instance for the null name. It handles every
            // element not listed in the switch.
            itemReader = VH.UE(null);
        }

        public new static YB UE(string name)
        {
            YB cached = ZE.R<YB>(name);
            if (cached == null)
            {
                cached = new YB(name);
                ZE.Q(cached);
            }
            return cached;
        }

        /// <summary>
        /// Reads a posted item's own elements into item. All other elements go to the VH reader for
        /// the shared message fields.
        /// </summary>
        public override void WE(XmlReader reader, VOY item)
        {
            if (base.OE(reader))
            {
                base.AE(reader);
            }
            do
            {
                if ((reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute))
                {
                    string localName = reader.LocalName;

                    switch (localName)
                    {

                        case "ConversationIndex":
                            {
                                if (reader.IsEmptyElement)
                                {
                                    break;
                                }
                                reader.Read();
                                string text = reader.Value;
                                // ConversationIndex arrives as base64. FromBase64String throws
                                // FormatException on malformed input, with the reader still inside
                                // this element.
                                item.BY = Convert.FromBase64String(text);
                                break;
                            }

                        case "ConversationTopic":
                            {
                                if (reader.IsEmptyElement)
                                {
                                    break;
                                }
                                reader.Read();
                                string text = reader.Value;
                                item.FY = text;
                                break;
                            }

                        case "From":
                            {
                                mailboxReader = XH.UE("From");
                                // From and Sender share one reader type, cached under each element
                                // name.
                                item.XY = mailboxReader.WE(reader.ReadSubtree());
                                base.TE(reader, "From");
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
                                item.MY = text;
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
                                // IsRead is stored in DO with CO marking presence.
                                // Convert.ToBoolean accepts only "True" or "False" ignoring case,
                                // so XML forms such as "1" throw.
                                item.DO = Convert.ToBoolean(text);
                                item.CO = true;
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
                                item.CK = Convert.ToDateTime(text);
                                item.WK = true;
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
                                // References is kept as a single raw string and is not split into
                                // separate identifiers.
                                item.OO = text;
                                break;
                            }

                        case "Sender":
                            {
                                mailboxReader = XH.UE("Sender");
                                item.NY = mailboxReader.WE(reader.ReadSubtree());
                                base.TE(reader, "Sender");
                                break;
                            }

                        default:
                            {
                                itemReader.WE(reader, item);
                                break;
                            }
                    }
                }
                if (base.YE)
                {
                    base.AE(reader);
                }
            } while (base.RE(reader));
        }




    }

}
