using System.Xml;
using System;
using System.Xml.Serialization;
namespace Rebex.Exchange
{
    internal partial class MeetingMessageReader : XmlObjectReader<MeetingMessage>
    {
        /// <summary>
        /// The fallback reader is created once with a null tag. The calendar-item-id reader is
        /// fetched by tag for each use.
        /// </summary>
        MessageReader _orgMeetingMsgFactory;
        ItemIdReader _calendarItemIdFactory;

        public MeetingMessageReader(string virtualTag) : base(virtualTag) {
            _orgMeetingMsgFactory	= MessageReader.GetReader(null);
        }

        public static MeetingMessageReader GetReader(string virtualTag) {
            MeetingMessageReader ret = XmlReaderCache.Find<MeetingMessageReader>(virtualTag);
            if (ret == null) {
                ret = new MeetingMessageReader(virtualTag);
                XmlReaderCache.Add(ret);
            }
            return ret;
        }

        /// <summary>
        /// Reads meeting message fields. Names not handled here go to the fallback, which writes
        /// into the same object.
        /// </summary>
        public override void Read(XmlReader r, MeetingMessage xmlResponse) {
            if (IsAtStart (r)) {
                Advance(r);
            }
            bool more;
            do {
                if ((r.NodeType == XmlNodeType.Element || r.NodeType == XmlNodeType.Attribute)) {
                    string localName = r.LocalName;
                    switch (localName) {
                        case "AssociatedCalendarItemId":
                            this._calendarItemIdFactory = ItemIdReader.GetReader ("AssociatedCalendarItemId");
                            xmlResponse.AssociatedCalendarItemId = this._calendarItemIdFactory.Read (r.ReadSubtree ());
                            SkipToEndElement (r, "AssociatedCalendarItemId");
                            break;
                        case "IsDelegated":
                            // An empty element is skipped, leaving both the value and its presence
                            // flag unset.
                            if (r.IsEmptyElement) {
                                break;
                            }
                            r.Read ();
                            string delegated = r.Value;
                            // Convert.ToBoolean throws on anything other than "true" or "false",
                            // in any letter case, leaving IsDelegatedSpecified false.
                            xmlResponse.IsDelegated = System.Convert.ToBoolean (delegated);
                            xmlResponse.IsDelegatedSpecified = true;
                            break;
                        case "IsOutOfDate":
                            if (r.IsEmptyElement) {
                                break;
                            }
                            r.Read ();
                            string outOfDate = r.Value;
                            xmlResponse.IsOutOfDate = System.Convert.ToBoolean (outOfDate);
                            xmlResponse.IsOutOfDateSpecified = true;
                            break;
                        case "HasBeenProcessed":
                            if (r.IsEmptyElement) {
                                break;
                            }
                            r.Read ();
                            string processed = r.Value;
                            xmlResponse.HasBeenProcessed = System.Convert.ToBoolean (processed);
                            xmlResponse.HasBeenProcessedSpecified = true;
                            break;
                        case "ResponseType":
                            if (r.IsEmptyElement) {
                                break;
                            }
                            r.Read ();
                            string responseType = r.Value;
                            // ResponseType is converted through ResponseTypeTypeTextParser.Parse, and ResponseTypeSpecified records that it was
                            // present.
                            xmlResponse.ResponseType = ResponseTypeTypeTextParser.Parse (responseType);
                            xmlResponse.ResponseTypeSpecified = true;
                            break;
                        case "UID":
                            if (r.IsEmptyElement) {
                                break;
                            }
                            r.Read ();
                            string uid = r.Value;
                            // UID is kept as raw text, so no presence flag is needed.
                            xmlResponse.UID = uid;
                            break;
                        case "RecurrenceId":
                            if (r.IsEmptyElement) {
                                break;
                            }
                            r.Read ();
                            string recurrenceId = r.Value;
                            // Convert.ToDateTime uses the current culture. A parse failure throws
                            // before RecurrenceIdSpecified is set.
                            xmlResponse.RecurrenceId = System.Convert.ToDateTime (recurrenceId);
                            xmlResponse.RecurrenceIdSpecified = true;
                            break;
                        case "DateTimeStamp":
                            if (r.IsEmptyElement) {
                                break;
                            }
                            r.Read ();
                            string timeStamp = r.Value;
                            xmlResponse.DateTimeStamp = System.Convert.ToDateTime (timeStamp);
                            xmlResponse.DateTimeStampSpecified = true;
                            break;
                        case "IsOrganizer":
                            if (r.IsEmptyElement) {
                                break;
                            }

                            r.Read ();
                            string organizer = r.Value;
                            xmlResponse.IsOrganizer = System.Convert.ToBoolean(organizer);
                            xmlResponse.IsOrganizerSpecified = true;
                            break;
                        default:
                            // This default branch is the only route by which unknown names reach
                            // MessageReader's fields.
                            this._orgMeetingMsgFactory.Read (r, xmlResponse);
                            break;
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
