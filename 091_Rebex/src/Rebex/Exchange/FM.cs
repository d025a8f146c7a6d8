using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;

namespace Rebex.Exchange
{
    /// <summary>
    /// Reads a reminders reply: the Reminder list, with all other elements going to the shared base
    /// reader.
    /// </summary>
    internal class FM : BE<URY>
    {
        private CS baseReader;
        private XM reminderReader;

        public FM(string elementName)
            : base(elementName)
        {
            baseReader = CS.UE(null);
        }

        public static FM UE(string elementName)
        {
            FM instance = ZE.R<FM>(elementName);
            if (instance == null)
            {
                instance = new FM(elementName);
                ZE.Q(instance);
            }
            return instance;
        }

        public override void WE(XmlReader reader, URY target)
        {
            if (OE(reader))
            {
                AE(reader);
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
                        List<GRY> reminders = new List<GRY>();
                        while (JE(remindersReader))
                        {
                            // The node type is taken from the outer reader while the name comes
                            // from the subtree reader.
                            if (reader.NodeType == XmlNodeType.Element)
                            {
                                string childName = remindersReader.LocalName;

                                if (childName != null && childName == "Reminder")
                                {
                                    reminderReader = XM.UE("Reminder");
                                    reminders.Add(reminderReader.WE(remindersReader.ReadSubtree()));
                                    TE(reader, "Reminder");
                                }
                            }
                            AE(remindersReader);
                        }
                        // Reminders are kept in document order; an empty Reminders element gives
                        // an empty array.
                        target.ZW = reminders.ToArray();
                    }
                    else
                    {
                        // Other elements are passed on with the same target so the common response
                        // fields are filled.
                        baseReader.WE(reader, target);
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
