using System.Xml;
using System.Xml.Serialization;

namespace Rebex.Exchange
{
    /// <summary>
    /// Reads one action argument; only its Value child is used.
    /// </summary>
    internal class ZM : BE<TRY>
    {
        public ZM(string elementName)
            : base(elementName)
        {
        }

        public static ZM UE(string elementName)
        {
            ZM instance = ZE.R<ZM>(elementName);
            if (instance == null)
            {
                instance = new ZM(elementName);
                ZE.Q(instance);
            }
            return instance;
        }

        public override void WE(XmlReader reader, TRY target)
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
                    if ((localName = reader.LocalName) != null && localName == "Value")
                    {
                        // If Value appears more than once, the last one is kept.
                        target.D = reader.ReadContentAsString();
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
