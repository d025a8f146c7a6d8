using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;

namespace Rebex.Exchange
{
    /// <summary>
    /// Reads a SenderDepartments condition: every Value child is added in document order.
    /// </summary>
    internal class ProtectionRuleSenderDepartmentsReader : XmlObjectReader<ProtectionRuleSenderDepartments>
    {
        public ProtectionRuleSenderDepartmentsReader(string elementName)
            : base(elementName)
        {
        }

        public static ProtectionRuleSenderDepartmentsReader GetReader(string elementName)
        {
            ProtectionRuleSenderDepartmentsReader instance = XmlReaderCache.Find<ProtectionRuleSenderDepartmentsReader>(elementName);
            if (instance == null)
            {
                instance = new ProtectionRuleSenderDepartmentsReader(elementName);
                XmlReaderCache.Add(instance);
            }
            return instance;
        }

        public override void Read(XmlReader reader, ProtectionRuleSenderDepartments target)
        {
            if (IsAtStart(reader))
            {
                Advance(reader);
            }
            // Values already on the target are kept, and the new ones are added after them.
            List<string> list = ((target.Value == null) ? new List<string>() : new List<string>(target.Value));
            do
            {
                if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute)
                {
                    string localName;
                    if ((localName = reader.LocalName) != null && localName == "Value")
                    {
                        // An empty Value has no text node and adds an empty string.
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
            // The array is always replaced, and it is empty when there were no values at all.
            target.Value = list.ToArray();
        }
    }
}
