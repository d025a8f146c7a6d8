using System.Xml;
using System.Xml.Serialization;

namespace Rebex.Exchange
{
    /// <summary>
    /// Reads one domain entry: its name and whether subdomains are included.
    /// </summary>
    internal class KM : BE<XJY>
    {
        public KM(string elementName)
            : base(elementName)
        {
        }

        public static KM UE(string elementName)
        {
            KM instance = ZE.R<KM>(elementName);
            if (instance == null)
            {
                instance = new KM(elementName);
                ZE.Q(instance);
            }
            return instance;
        }

        public override void WE(XmlReader reader, XJY target)
        {
            if (OE(reader))
            {
                AE(reader);
            }
            do
            {
                if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute)
                {
                    string localName;
                    if ((localName = reader.LocalName) != null)
                    {
                        if (localName == "Name")
                        {
                            target.D = reader.ReadContentAsString();
                        }
                        else if (localName == "IncludeSubdomains")
                        {
                            target.C = reader.ReadContentAsBoolean();
                            // Marks that IncludeSubdomains was present, so a false read from the
                            // XML can be told apart from a missing element.
                            target.O = true;
                        }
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
