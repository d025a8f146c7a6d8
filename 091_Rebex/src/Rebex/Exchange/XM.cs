using System;
using System.Xml;
using System.Xml.Serialization;

namespace Rebex.Exchange
{
    /// <summary>
    /// Reads one reminder: its texts, dates, item ids, group and UID.
    /// </summary>
    internal class XM : BE<GRY>
    {
        private JS itemIdReader;

        public XM(string elementName)
            : base(elementName)
        {
        }

        public static XM UE(string elementName)
        {
            XM instance = ZE.R<XM>(elementName);
            if (instance == null)
            {
                instance = new XM(elementName);
                ZE.Q(instance);
            }
            return instance;
        }

        public override void WE(XmlReader reader, GRY target)
        {
            if (OE(reader))
            {
                AE(reader);
            }
            do
            {
                if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute)
                {
                    // There is no default branch, so unknown elements are ignored.
                    switch (reader.LocalName)
                    {
                    case "Subject":
                        // Empty elements leave the target value unchanged, so empty text never
                        // reaches Convert.
                        if (!reader.IsEmptyElement)
                        {
                            reader.Read();
                            string value = reader.Value;
                            target.D = value;
                        }
                        break;
                    case "Location":
                        if (!reader.IsEmptyElement)
                        {
                            reader.Read();
                            string value2 = reader.Value;
                            target.C = value2;
                        }
                        break;
                    case "ReminderTime":
                        if (!reader.IsEmptyElement)
                        {
                            reader.Read();
                            string value3 = reader.Value;
                            // Convert.ToDateTime parses with the invariant culture and throws
                            // FormatException on text it cannot parse.
                            target.O = Convert.ToDateTime(value3, System.Globalization.CultureInfo.InvariantCulture);
                        }
                        break;
                    case "StartDate":
                        if (!reader.IsEmptyElement)
                        {
                            reader.Read();
                            string value4 = reader.Value;
                            target.A = Convert.ToDateTime(value4, System.Globalization.CultureInfo.InvariantCulture);
                        }
                        break;
                    case "EndDate":
                        if (!reader.IsEmptyElement)
                        {
                            reader.Read();
                            string value5 = reader.Value;
                            target.T = Convert.ToDateTime(value5, System.Globalization.CultureInfo.InvariantCulture);
                        }
                        break;
                    case "ItemId":
                        itemIdReader = JS.UE("ItemId");
                        target.J = itemIdReader.WE(reader.ReadSubtree());
                        TE(reader, "ItemId");
                        break;
                    case "RecurringMasterItemId":
                        // The same JS type reads both id elements; the cache returns a separate
                        // instance for each element name.
                        itemIdReader = JS.UE("RecurringMasterItemId");
                        target.R = itemIdReader.WE(reader.ReadSubtree());
                        TE(reader, "RecurringMasterItemId");
                        break;
                    case "ReminderGroup":
                        if (!reader.IsEmptyElement)
                        {
                            reader.Read();
                            string value6 = reader.Value;
                            // The group text is passed to GVC.D, and U records that a group was
                            // present.
                            target.Q = GVC.D(value6);
                            target.U = true;
                        }
                        break;
                    case "UID":
                        if (!reader.IsEmptyElement)
                        {
                            reader.Read();
                            string value7 = reader.Value;
                            // The UID text is stored exactly as read.
                            target.L = value7;
                        }
                        break;
                    }
                }
                if (YE)
                {
                    AE(reader);
                }
            }
            while (RE(reader));
        }
    }
}
