using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;

namespace Rebex.Exchange
{
    /// <summary>
    /// Reads a reply that carries updated item ids; other elements go to the shared base reader.
    /// </summary>
    internal class PerformReminderActionResponseReader : XmlObjectReader<PerformReminderActionResponse>
    {
        private ResponseMessageReader baseReader;
        private ItemIdReader itemIdReader;

        public PerformReminderActionResponseReader(string elementName)
            : base(elementName)
        {
            baseReader = ResponseMessageReader.GetReader(null);
        }

        public static PerformReminderActionResponseReader GetReader(string elementName)
        {
            PerformReminderActionResponseReader instance = XmlReaderCache.Find<PerformReminderActionResponseReader>(elementName);
            if (instance == null)
            {
                instance = new PerformReminderActionResponseReader(elementName);
                XmlReaderCache.Add(instance);
            }
            return instance;
        }

        public override void Read(XmlReader reader, PerformReminderActionResponse target)
        {
            if (IsAtStart(reader))
            {
                Advance(reader);
            }
            do
            {
                if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute)
                {
                    if (reader.LocalName == "UpdatedItemIds")
                    {
                        // The ids are read through a subtree, so the loop stops at the closing
                        // UpdatedItemIds tag.
                        XmlReader idsReader = reader.ReadSubtree();
                        List<ItemId> itemIds = new List<ItemId>();
                        while (HasSubtreeNodes(idsReader))
                        {
                            if (reader.NodeType == XmlNodeType.Element)
                            {
                                string childName;
                                if ((childName = idsReader.LocalName) != null)
                                {
                                    if (childName == "ItemId")
                                    {
                                        // Each ItemId is handed to ItemIdReader with its own subtree, and SkipToEndElement
                                        // then lines the outer reader up again.
                                        itemIdReader = ItemIdReader.GetReader("ItemId");
                                        itemIds.Add(itemIdReader.Read(idsReader.ReadSubtree()));
                                        SkipToEndElement(reader, "ItemId");
                                    }
                                }
                            }
                            Advance(idsReader);
                        }
                        // Ids are kept in document order; with no ItemId children the array is
                        // empty.
                        target.UpdatedItemIds = itemIds.ToArray();
                    }
                    else
                    {
                        // Other elements get the same target so the base reader can fill the
                        // common response fields.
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
