using System;
using System.Xml;
using System.Xml.Serialization;

namespace Rebex.Exchange
{
    /// <summary>
    /// Reads one reminder: its texts, dates, item ids, group and UID.
    /// </summary>
    internal class ReminderReader : XmlObjectReader<Reminder>
    {
        private ItemIdReader itemIdReader;

        public ReminderReader(string elementName)
            : base(elementName)
        {
        }

        public static ReminderReader GetReader(string elementName)
        {
            ReminderReader instance = XmlReaderCache.Find<ReminderReader>(elementName);
            if (instance == null)
            {
                instance = new ReminderReader(elementName);
                XmlReaderCache.Add(instance);
            }
            return instance;
        }

        public override void Read(XmlReader reader, Reminder target)
        {
            if (IsAtStart(reader))
            {
                Advance(reader);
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
                            target.Subject = value;
                        }
                        break;
                    case "Location":
                        if (!reader.IsEmptyElement)
                        {
                            reader.Read();
                            string value2 = reader.Value;
                            target.Location = value2;
                        }
                        break;
                    case "ReminderTime":
                        if (!reader.IsEmptyElement)
                        {
                            reader.Read();
                            string value3 = reader.Value;
                            // Convert.ToDateTime parses with the invariant culture and throws
                            // FormatException on text it cannot parse.
                            target.ReminderTime = Convert.ToDateTime(value3, System.Globalization.CultureInfo.InvariantCulture);
                        }
                        break;
                    case "StartDate":
                        if (!reader.IsEmptyElement)
                        {
                            reader.Read();
                            string value4 = reader.Value;
                            target.StartDate = Convert.ToDateTime(value4, System.Globalization.CultureInfo.InvariantCulture);
                        }
                        break;
                    case "EndDate":
                        if (!reader.IsEmptyElement)
                        {
                            reader.Read();
                            string value5 = reader.Value;
                            target.EndDate = Convert.ToDateTime(value5, System.Globalization.CultureInfo.InvariantCulture);
                        }
                        break;
                    case "ItemId":
                        itemIdReader = ItemIdReader.GetReader("ItemId");
                        target.ItemId = itemIdReader.Read(reader.ReadSubtree());
                        SkipToEndElement(reader, "ItemId");
                        break;
                    case "RecurringMasterItemId":
                        // The same ItemIdReader type reads both id elements; the cache returns a separate
                        // instance for each element name.
                        itemIdReader = ItemIdReader.GetReader("RecurringMasterItemId");
                        target.RecurringMasterItemId = itemIdReader.Read(reader.ReadSubtree());
                        SkipToEndElement(reader, "RecurringMasterItemId");
                        break;
                    case "ReminderGroup":
                        if (!reader.IsEmptyElement)
                        {
                            reader.Read();
                            string value6 = reader.Value;
                            // The group text is passed to ReminderGroupTypeParser.Parse, and ReminderGroupSpecified records that a group was
                            // present.
                            target.ReminderGroup = ReminderGroupTypeParser.Parse(value6);
                            target.ReminderGroupSpecified = true;
                        }
                        break;
                    case "UID":
                        if (!reader.IsEmptyElement)
                        {
                            reader.Read();
                            string value7 = reader.Value;
                            // The UID text is stored exactly as read.
                            target.UID = value7;
                        }
                        break;
                    }
                }
                if (NeedsAdvance)
                {
                    Advance(reader);
                }
            }
            while (HasMoreNodes(reader));
        }
    }
}
