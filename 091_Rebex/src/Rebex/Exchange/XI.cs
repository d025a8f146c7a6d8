using System.Xml;
using System;
using System.Xml.Serialization;
namespace Rebex.Exchange
{
    internal partial class XI : BE<GOY>
    {
        /// <summary>
        /// The fallback reader is created once with a null tag. The calendar-item-id reader is
        /// fetched by tag for each use.
        /// </summary>
        ZH _orgMeetingMsgFactory;
        JS _calendarItemIdFactory;

        public XI(string virtualTag) : base(virtualTag) {
            _orgMeetingMsgFactory	= ZH.UE(null);
        }

        public static XI UE(string virtualTag) {
            XI ret = ZE.R<XI>(virtualTag);
            if (ret == null) {
                ret = new XI(virtualTag);
                ZE.Q(ret);
            }
            return ret;
        }

        /// <summary>
        /// Reads meeting message fields. Names not handled here go to the fallback, which writes
        /// into the same object.
        /// </summary>
        public override void WE(XmlReader r, GOY xmlResponse) {
            if (OE (r)) {
                AE(r);
            }
            bool more;
            do {
                if ((r.NodeType == XmlNodeType.Element || r.NodeType == XmlNodeType.Attribute)) {
                    string localName = r.LocalName;
                    switch (localName) {
                        case "AssociatedCalendarItemId":
                            this._calendarItemIdFactory = JS.UE ("AssociatedCalendarItemId");
                            xmlResponse.LQ = this._calendarItemIdFactory.WE (r.ReadSubtree ());
                            TE (r, "AssociatedCalendarItemId");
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
                            // in any letter case, leaving EQ false.
                            xmlResponse.NQ = System.Convert.ToBoolean (delegated);
                            xmlResponse.EQ = true;
                            break;
                        case "IsOutOfDate":
                            if (r.IsEmptyElement) {
                                break;
                            }
                            r.Read ();
                            string outOfDate = r.Value;
                            xmlResponse.SQ = System.Convert.ToBoolean (outOfDate);
                            xmlResponse.VQ = true;
                            break;
                        case "HasBeenProcessed":
                            if (r.IsEmptyElement) {
                                break;
                            }
                            r.Read ();
                            string processed = r.Value;
                            xmlResponse.ZQ = System.Convert.ToBoolean (processed);
                            xmlResponse.HQ = true;
                            break;
                        case "ResponseType":
                            if (r.IsEmptyElement) {
                                break;
                            }
                            r.Read ();
                            string responseType = r.Value;
                            // ResponseType is converted through WSC.D, and IQ records that it was
                            // present.
                            xmlResponse.PQ = WSC.D (responseType);
                            xmlResponse.IQ = true;
                            break;
                        case "UID":
                            if (r.IsEmptyElement) {
                                break;
                            }
                            r.Read ();
                            string uid = r.Value;
                            // UID is kept as raw text, so no presence flag is needed.
                            xmlResponse.VO = uid;
                            break;
                        case "RecurrenceId":
                            if (r.IsEmptyElement) {
                                break;
                            }
                            r.Read ();
                            string recurrenceId = r.Value;
                            // Convert.ToDateTime uses the current culture. A parse failure throws
                            // before HO is set.
                            xmlResponse.ZO = System.Convert.ToDateTime (recurrenceId);
                            xmlResponse.HO = true;
                            break;
                        case "DateTimeStamp":
                            if (r.IsEmptyElement) {
                                break;
                            }
                            r.Read ();
                            string timeStamp = r.Value;
                            xmlResponse.PO = System.Convert.ToDateTime (timeStamp);
                            xmlResponse.IO = true;
                            break;
                        case "IsOrganizer":
                            if (r.IsEmptyElement) {
                                break;
                            }

                            r.Read ();
                            string organizer = r.Value;
                            xmlResponse.NJ = System.Convert.ToBoolean(organizer);
                            xmlResponse.EJ = true;
                            break;
                        default:
                            // This default branch is the only route by which unknown names reach
                            // ZH's fields.
                            this._orgMeetingMsgFactory.WE (r, xmlResponse);
                            break;
                    }
                }
                if (YE) {
                    AE(r);
                }
                more = RE(r);
            } while (more);
        }
    }
}
