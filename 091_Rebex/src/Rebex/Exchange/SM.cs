using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;

namespace Rebex.Exchange
{
    /// <summary>
    /// Reads a SenderDepartments condition: every Value child is added in document order.
    /// </summary>
    internal class SM : BE<ORY>
    {
        public SM(string elementName)
            : base(elementName)
        {
        }

        public static SM UE(string elementName)
        {
            SM instance = ZE.R<SM>(elementName);
            if (instance == null)
            {
                instance = new SM(elementName);
                ZE.Q(instance);
            }
            return instance;
        }

        public override void WE(XmlReader reader, ORY target)
        {
            if (OE(reader))
            {
                AE(reader);
            }
            // Values already on the target are kept, and the new ones are added after them.
            List<string> list = ((target.D == null) ? new List<string>() : new List<string>(target.D));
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
                if (YE)
                {
                    AE(reader);
                }
            }
            while (RE(reader));
            // The array is always replaced, and it is empty when there were no values at all.
            target.D = list.ToArray();
        }
    }
}
