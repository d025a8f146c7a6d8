using System.Xml;
using System.Xml.Serialization;

namespace Rebex.Exchange
{
    /// <summary>
    /// Reads one action argument; only its Value child is used.
    /// </summary>
    internal class ProtectionRuleArgumentReader : XmlObjectReader<ProtectionRuleArgument>
    {
        public ProtectionRuleArgumentReader(string elementName)
            : base(elementName)
        {
        }

        public static ProtectionRuleArgumentReader GetReader(string elementName)
        {
            ProtectionRuleArgumentReader instance = XmlReaderCache.Find<ProtectionRuleArgumentReader>(elementName);
            if (instance == null)
            {
                instance = new ProtectionRuleArgumentReader(elementName);
                XmlReaderCache.Add(instance);
            }
            return instance;
        }

        public override void Read(XmlReader reader, ProtectionRuleArgument target)
        {
            if (IsAtStart(reader))
            {
                Advance(reader);
            }
            do
            {
                if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute)
                {
                    string localName;
                    if ((localName = reader.LocalName) != null && localName == "Value")
                    {
                        // If Value appears more than once, the last one is kept.
                        target.Value = reader.ReadContentAsString();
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
