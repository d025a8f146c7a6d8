using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;

namespace Rebex.Exchange
{
    /// <summary>
    /// Reads the policy nudge rules configuration by keeping each node as a raw XmlElement instead
    /// of parsing it.
    /// </summary>
    internal class PM : BE<RRY>
    {
        private XE elementReader;

        public PM(string elementName)
            : base(elementName)
        {
            // A shared element reader with a null name turns each node it is given into an
            // XmlElement.
            elementReader = XE.UE(null);
        }

        public static PM UE(string elementName)
        {
            PM instance = ZE.R<PM>(elementName);
            if (instance == null)
            {
                instance = new PM(elementName);
                ZE.Q(instance);
            }
            return instance;
        }

        public override void WE(XmlReader reader, RRY target)
        {
            if (OE(reader))
            {
                AE(reader);
            }
            // Elements already on the target are kept, and new ones are added after them.
            List<XmlElement> xmlElementList = ((target.D == null) ? new List<XmlElement>() : new List<XmlElement>(target.D));
            do
            {
                // Every element visited at this level is added; other nodes such as whitespace
                // are passed over.
                if (reader.NodeType == XmlNodeType.Element)
                {
                    // Reading through a subtree leaves the reader on the element's end, so the
                    // advance below moves to the next sibling without skipping it.
                    XmlReader subtree = reader.ReadSubtree();
                    subtree.MoveToContent();
                    xmlElementList.Add(elementReader.WE(subtree));
                    subtree.Close();
                }
                if (YE)
                {
                    AE(reader);
                }
            }
            while (RE(reader));
            target.D = xmlElementList.ToArray();
        }
    }
}
