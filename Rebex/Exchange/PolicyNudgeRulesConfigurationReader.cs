using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;

namespace Rebex.Exchange
{
    /// <summary>
    /// Reads the policy nudge rules configuration by keeping each node as a raw XmlElement instead
    /// of parsing it.
    /// </summary>
    internal class PolicyNudgeRulesConfigurationReader : XmlObjectReader<PolicyNudgeRulesConfiguration>
    {
        private XmlElementReader elementReader;

        public PolicyNudgeRulesConfigurationReader(string elementName)
            : base(elementName)
        {
            // A shared element reader with a null name turns each node it is given into an
            // XmlElement.
            elementReader = XmlElementReader.GetReader(null);
        }

        public static PolicyNudgeRulesConfigurationReader GetReader(string elementName)
        {
            PolicyNudgeRulesConfigurationReader instance = XmlReaderCache.Find<PolicyNudgeRulesConfigurationReader>(elementName);
            if (instance == null)
            {
                instance = new PolicyNudgeRulesConfigurationReader(elementName);
                XmlReaderCache.Add(instance);
            }
            return instance;
        }

        public override void Read(XmlReader reader, PolicyNudgeRulesConfiguration target)
        {
            if (IsAtStart(reader))
            {
                Advance(reader);
            }
            // Elements already on the target are kept, and new ones are added after them.
            List<XmlElement> xmlElementList = ((target.Any == null) ? new List<XmlElement>() : new List<XmlElement>(target.Any));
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
                    xmlElementList.Add(elementReader.Read(subtree));
                    subtree.Close();
                }
                if (NeedsAdvance)
                {
                    Advance(reader);
                }
            }
            while (HasMoreNodes(reader));
            target.Any = xmlElementList.ToArray();
        }
    }
}
