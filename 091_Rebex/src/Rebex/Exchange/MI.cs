using System.Xml;
using System;
using System.Xml.Serialization;
using System.Collections.Generic;
namespace Rebex.Exchange
{
    internal partial class MI : BE<LOY>
    {
        /// <summary>
        /// MI chains to XI, which chains to ZH, so a meeting request fills fields from all three
        /// levels.
        /// </summary>
        XI _orgMeetingMsgFactory;
        RecurrenceReader _recurrenceFactory;
        SI _locationFactory;

        public MI(string virtualTag) : base(virtualTag) {
            _orgMeetingMsgFactory	= XI.UE(null);
        }

        public static MI UE(string virtualTag) {
            MI ret = ZE.R<MI>(virtualTag);
            if (ret == null) {
                ret = new MI(virtualTag);
                ZE.Q(ret);
            }
            return ret;
        }

        /// <summary>
        /// Reads meeting request fields such as times, location, recurrence and item type, and
        /// hands everything else to XI.
        /// </summary>
        public override void WE(XmlReader r, LOY xmlResponse) {
            if (OE (r)) {
                AE(r);
            }
            bool more;
            do {
                if ((r.NodeType == XmlNodeType.Element || r.NodeType == XmlNodeType.Attribute)) {
                    string localName;
                    if ((localName = r.LocalName) != null) {
                        // The table is built lazily into the static IFY.QC. Six names fill indexes
                        // 0 to 5, matching the cases below.
                        if (IFY.QC == null) {
                            Dictionary<string, int> indexes = new Dictionary<string, int> (6);
                            indexes.Add ("Start", 0);
                            indexes.Add ("End", 1);
                            indexes.Add ("Location", 2);
                            indexes.Add ("Recurrence", 3);
                            indexes.Add ("CalendarItemType", 4);
                            indexes.Add ("EnhancedLocation", 5);
                            IFY.QC = indexes;
                        }
                        int index;
                        if (IFY.QC.TryGetValue (localName, out index)) {
                            switch (index) {
                                case 0:
                                    // An empty Start element leaves both BO and FO unset.
                                    if (!r.IsEmptyElement) {
                                        r.Read ();
                                        string value = r.Value;
                                        xmlResponse.BO = System.Convert.ToDateTime (value);
                                        // FO marks that Start was present. BO, a date and time,
                                        // cannot itself show absence.
                                        xmlResponse.FO = true;
                                    }
                                    break;
                                case 1:
                                    if (!r.IsEmptyElement) {
                                        r.Read ();
                                        string value = r.Value;
                                        xmlResponse.XO = System.Convert.ToDateTime (value);
                                        xmlResponse.MO = true;
                                    }
                                    break;
                                case 2:
                                    if (!r.IsEmptyElement) {
                                        r.Read ();
                                        string value = r.Value;
                                        xmlResponse.JA = value;
                                    }
                                    break;
                                case 3:
                                    // Recurrence is read as a subtree by its own reader, and TE is
                                    // called with the same tag afterwards.
                                    this._recurrenceFactory = RecurrenceReader.UE ("Recurrence");
                                    xmlResponse.LT = this._recurrenceFactory.WE (r.ReadSubtree ());
                                    TE (r, "Recurrence");
                                    break;
                                case 4:
                                    if (!r.IsEmptyElement) {
                                        r.Read ();
                                        string value = r.Value;
                                        xmlResponse.BQ = value;
                                    }
                                    break;
                                case 5:
                                    // EnhancedLocation is structured and goes to YJ, while the
                                    // plain Location text goes to JA, so both can be set.
                                    this._locationFactory = SI.UE ("EnhancedLocation");
                                    xmlResponse.YJ = this._locationFactory.WE (r.ReadSubtree ());
                                    TE (r, "EnhancedLocation");
                                    break;
                            }
                        } else {
                            // Unmapped names go to XI with the same target object.
                            this._orgMeetingMsgFactory.WE (r, xmlResponse);
                        }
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
