using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;

namespace Rebex.Exchange
{
    /// <summary>
    /// Reads a reply that carries updated item ids; other elements go to the shared base reader.
    /// </summary>
    internal class BM : BE<KRY>
    {
        private CS baseReader;
        private JS itemIdReader;

        public BM(string elementName)
            : base(elementName)
        {
            baseReader = CS.UE(null);
        }

        public static BM UE(string elementName)
        {
            BM instance = ZE.R<BM>(elementName);
            if (instance == null)
            {
                instance = new BM(elementName);
                ZE.Q(instance);
            }
            return instance;
        }

        public override void WE(XmlReader reader, KRY target)
        {
            if (OE(reader))
            {
                AE(reader);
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
                        List<MXW> itemIds = new List<MXW>();
                        while (JE(idsReader))
                        {
                            if (reader.NodeType == XmlNodeType.Element)
                            {
                                string childName;
                                if ((childName = idsReader.LocalName) != null)
                                {
                                    if (childName == "ItemId")
                                    {
                                        // Each ItemId is handed to JS with its own subtree, and TE
                                        // then lines the outer reader up again.
                                        itemIdReader = JS.UE("ItemId");
                                        itemIds.Add(itemIdReader.WE(idsReader.ReadSubtree()));
                                        TE(reader, "ItemId");
                                    }
                                }
                            }
                            AE(idsReader);
                        }
                        // Ids are kept in document order; with no ItemId children the array is
                        // empty.
                        target.VW = itemIds.ToArray();
                    }
                    else
                    {
                        // Other elements get the same target so the base reader can fill the
                        // common response fields.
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
