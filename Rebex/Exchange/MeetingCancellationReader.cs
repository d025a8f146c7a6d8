using System.Xml;
using System;
using System.Xml.Serialization;
using System.Collections.Generic;
namespace Rebex.Exchange
{
    internal partial class MeetingCancellationReader : XmlObjectReader<MeetingCancellation>
    {
        /// <summary>
        /// MeetingCancellationReader chains to MeetingMessageReader, which chains to MessageReader, so a meeting request fills fields from all three
        /// levels.
        /// </summary>
        MeetingMessageReader _orgMeetingMsgFactory;
        RecurrenceReader _recurrenceFactory;
        AnnotatedPostalAddressReader _locationFactory;

        public MeetingCancellationReader(string virtualTag) : base(virtualTag) {
            _orgMeetingMsgFactory	= MeetingMessageReader.GetReader(null);
        }

        public static MeetingCancellationReader GetReader(string virtualTag) {
            MeetingCancellationReader ret = XmlReaderCache.Find<MeetingCancellationReader>(virtualTag);
            if (ret == null) {
                ret = new MeetingCancellationReader(virtualTag);
                XmlReaderCache.Add(ret);
            }
            return ret;
        }

        /// <summary>
        /// Reads meeting request fields such as times, location, recurrence and item type, and
        /// hands everything else to MeetingMessageReader.
        /// </summary>
        public override void Read(XmlReader r, MeetingCancellation xmlResponse) {
            if (IsAtStart (r)) {
                Advance(r);
            }
            bool more;
            do {
                if ((r.NodeType == XmlNodeType.Element || r.NodeType == XmlNodeType.Attribute)) {
                    string localName;
                    if ((localName = r.LocalName) != null) {
                        // The table is built lazily into the static StringSwitchTables.MeetingCancellationElements. Six names fill indexes
                        // 0 to 5, matching the cases below.
                        if (StringSwitchTables.MeetingCancellationElements == null) {
                            Dictionary<string, int> indexes = new Dictionary<string, int> (6);
                            indexes.Add ("Start", 0);
                            indexes.Add ("End", 1);
                            indexes.Add ("Location", 2);
                            indexes.Add ("Recurrence", 3);
                            indexes.Add ("CalendarItemType", 4);
                            indexes.Add ("EnhancedLocation", 5);
                            StringSwitchTables.MeetingCancellationElements = indexes;
                        }
                        int index;
                        if (StringSwitchTables.MeetingCancellationElements.TryGetValue (localName, out index)) {
                            switch (index) {
                                case 0:
                                    // An empty Start element leaves both Start and StartSpecified unset.
                                    if (!r.IsEmptyElement) {
                                        r.Read ();
                                        string value = r.Value;
                                        xmlResponse.Start = System.Convert.ToDateTime (value);
                                        // StartSpecified marks that Start was present. Start, a date and time,
                                        // cannot itself show absence.
                                        xmlResponse.StartSpecified = true;
                                    }
                                    break;
                                case 1:
                                    if (!r.IsEmptyElement) {
                                        r.Read ();
                                        string value = r.Value;
                                        xmlResponse.End = System.Convert.ToDateTime (value);
                                        xmlResponse.EndSpecified = true;
                                    }
                                    break;
                                case 2:
                                    if (!r.IsEmptyElement) {
                                        r.Read ();
                                        string value = r.Value;
                                        xmlResponse.Location = value;
                                    }
                                    break;
                                case 3:
                                    // Recurrence is read as a subtree by its own reader, and SkipToEndElement is
                                    // called with the same tag afterwards.
                                    this._recurrenceFactory = RecurrenceReader.GetReader ("Recurrence");
                                    xmlResponse.Recurrence = this._recurrenceFactory.Read (r.ReadSubtree ());
                                    SkipToEndElement (r, "Recurrence");
                                    break;
                                case 4:
                                    if (!r.IsEmptyElement) {
                                        r.Read ();
                                        string value = r.Value;
                                        xmlResponse.CalendarItemType = value;
                                    }
                                    break;
                                case 5:
                                    // EnhancedLocation is structured and goes to EnhancedLocation, while the
                                    // plain Location text goes to Location, so both can be set.
                                    this._locationFactory = AnnotatedPostalAddressReader.GetReader ("EnhancedLocation");
                                    xmlResponse.EnhancedLocation = this._locationFactory.Read (r.ReadSubtree ());
                                    SkipToEndElement (r, "EnhancedLocation");
                                    break;
                            }
                        } else {
                            // Unmapped names go to MeetingMessageReader with the same target object.
                            this._orgMeetingMsgFactory.Read (r, xmlResponse);
                        }
                    }
                }
                if (NeedsAdvance) {
                    Advance(r);
                }
                more = HasMoreNodes(r);
            } while (more);
        }
    }
}
