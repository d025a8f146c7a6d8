using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;

namespace Rebex.Exchange
{
    /// <summary>
    /// Reads a rule action: its name, parsed through UVC.D, and its list of arguments.
    /// </summary>
    internal class VM : BE<ARY>
    {
        private ZM argumentReader;

        public VM(string elementName)
            : base(elementName)
        {
        }

        public static VM UE(string elementName)
        {
            VM instance = ZE.R<VM>(elementName);
            if (instance == null)
            {
                instance = new VM(elementName);
                ZE.Q(instance);
            }
            return instance;
        }

        public override void WE(XmlReader reader, ARY target)
        {
            if (OE(reader))
            {
                AE(reader);
            }
            // Arguments already on the target are kept, and new ones are added in document order.
            List<TRY> list = ((target.D == null) ? new List<TRY>() : new List<TRY>(target.D));
            do
            {
                if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute)
                {
                    string localName;
                    if ((localName = reader.LocalName) != null)
                    {
                        if (localName == "Argument")
                        {
                            argumentReader = ZM.UE("Argument");
                            list.Add(argumentReader.WE(reader.ReadSubtree()));
                            TE(reader, "Argument");
                        }
                        else if (localName == "Name")
                        {
                            string s = reader.ReadContentAsString();
                            // The name text is passed to UVC.D, so an unrecognised action name is
                            // handled there.
                            target.C = UVC.D(s);
                        }
                    }
                }
                if (YE)
                {
                    AE(reader);
                }
            }
            while (RE(reader));
            // An action with no Argument children gets an empty array.
            target.D = list.ToArray();
        }
    }
}
