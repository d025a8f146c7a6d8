using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;

namespace Rebex.Exchange
{
    /// <summary>
    /// Reads a reminders reply: the Reminder list, with all other elements going to the shared base
    /// reader.
    /// </summary>
    internal class GetRemindersResponseReader : XmlObjectReader<GetRemindersResponse>
    {
        private ResponseMessageReader baseReader;
        private ReminderReader reminderReader;

        public GetRemindersResponseReader(string elementName)
            : base(elementName)
        {
            baseReader = ResponseMessageReader.GetReader(null);
        }

        public static GetRemindersResponseReader GetReader(string elementName)
        {
            GetRemindersResponseReader instance = XmlReaderCache.Find<GetRemindersResponseReader>(elementName);
            if (instance == null)
            {
                instance = new GetRemindersResponseReader(elementName);
                XmlReaderCache.Add(instance);
            }
            return instance;
        }

        public override void Read(XmlReader reader, GetRemindersResponse target)
        {
            if (IsAtStart(reader))
            {
                Advance(reader);
            }
            do
            {
                if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute)
                {
                    if (reader.LocalName == "Reminders")
                    {
                        // The reminder list is read through a subtree, so the loop ends at the
                        // closing Reminders tag.
                        XmlReader remindersReader = reader.ReadSubtree();
                        List<Reminder> reminders = new List<Reminder>();
                        while (HasSubtreeNodes(remindersReader))
                        {
                            // The node type is taken from the outer reader while the name comes
                            // from the subtree reader.
                            if (reader.NodeType == XmlNodeType.Element)
                            {
                                string childName = remindersReader.LocalName;

                                if (childName != null && childName == "Reminder")
                                {
                                    reminderReader = ReminderReader.GetReader("Reminder");
                                    reminders.Add(reminderReader.Read(remindersReader.ReadSubtree()));
                                    SkipToEndElement(reader, "Reminder");
                                }
                            }
                            Advance(remindersReader);
                        }
                        // Reminders are kept in document order; an empty Reminders element gives
                        // an empty array.
                        target.Reminders = reminders.ToArray();
                    }
                    else
                    {
                        // Other elements are passed on with the same target so the common response
                        // fields are filled.
                        baseReader.Read(reader, target);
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
