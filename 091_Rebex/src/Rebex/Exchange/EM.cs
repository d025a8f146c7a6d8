using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;

namespace Rebex.Exchange
{
    /// <summary>
    /// Reads a RecipientIs condition: every Value child is added to the string list in document
    /// order.
    /// </summary>
    internal class EM : BE<YRY>
    {
        public EM(string elementName)
            : base(elementName)
        {
        }

        public static EM UE(string elementName)
        {
            EM instance = ZE.R<EM>(elementName);
            if (instance == null)
            {
                instance = new EM(elementName);
                ZE.Q(instance);
            }
            return instance;
        }

        public override void WE(XmlReader reader, YRY target)
        {
            if (OE(reader))
            {
                AE(reader);
            }
            // Existing values are kept and the new ones are added after them.
            List<string> list = ((target.D == null) ? new List<string>() : new List<string>(target.D));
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
                if (YE)
                {
                    AE(reader);
                }
            }
            while (RE(reader));
            // With no Value children the result is the existing values, or an empty array if there
            // were none.
            target.D = list.ToArray();
        }
    }
}
