using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;

namespace Rebex.Exchange
{
    /// <summary>
    /// Reads a RecipientIs condition: every Value child is added to the string list in document
    /// order.
    /// </summary>
    internal class ProtectionRuleRecipientIsReader : XmlObjectReader<ProtectionRuleRecipientIs>
    {
        public ProtectionRuleRecipientIsReader(string elementName)
            : base(elementName)
        {
        }

        public static ProtectionRuleRecipientIsReader GetReader(string elementName)
        {
            ProtectionRuleRecipientIsReader instance = XmlReaderCache.Find<ProtectionRuleRecipientIsReader>(elementName);
            if (instance == null)
            {
                instance = new ProtectionRuleRecipientIsReader(elementName);
                XmlReaderCache.Add(instance);
            }
            return instance;
        }

        public override void Read(XmlReader reader, ProtectionRuleRecipientIs target)
        {
            if (IsAtStart(reader))
            {
                Advance(reader);
            }
            // Existing values are kept and the new ones are added after them.
            List<string> list = ((target.Value == null) ? new List<string>() : new List<string>(target.Value));
            do
            {
                if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute)
                {
                    string localName;
                    if ((localName = reader.LocalName) != null && localName == "Value")
                    {
                        // Read moves onto the text node; Value is its text. An empty Value adds an
                        // empty string.
                        string value = string.Empty;
                        if (!reader.IsEmptyElement)
                        {
                            reader.Read();
                            value = reader.Value;
                        }
                        list.Add(value);
                    }
                }
                if (NeedsAdvance)
                {
                    Advance(reader);
                }
            }
            while (HasMoreNodes(reader));
            // With no Value children the result is the existing values, or an empty array if there
            // were none.
            target.Value = list.ToArray();
        }
    }
}
