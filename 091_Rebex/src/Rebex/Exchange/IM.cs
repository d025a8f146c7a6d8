using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;

namespace Rebex.Exchange
{
    /// <summary>
    /// Reads the service configuration response: a list of response messages, with everything else
    /// going to the shared base reader.
    /// </summary>
    internal class IM : BE<QRY>
    {
        private CS baseReader;
        private JM responseMessageReader;

        public IM(string elementName)
            : base(elementName)
        {
            baseReader = CS.UE(null);
        }

        public static IM UE(string elementName)
        {
            IM instance = ZE.R<IM>(elementName);
            if (instance == null)
            {
                instance = new IM(elementName);
                ZE.Q(instance);
            }
            return instance;
        }

        public override void WE(XmlReader reader, QRY target)
        {
            if (OE(reader))
            {
                AE(reader);
            }
            do
            {
                if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute)
                {
                    if (reader.LocalName == "ResponseMessages")
                    {
                        // Only ServiceConfigurationResponseMessageType children are collected;
                        // other children are skipped by AE.
                        XmlReader messagesReader = reader.ReadSubtree();
                        List<IJY> messages = new List<IJY>();
                        while (JE(messagesReader))
                        {
                            // This checks the outer reader's node type while the name comes from
                            // the subtree reader.
                            if (reader.NodeType == XmlNodeType.Element)
                            {
                                string childName;
                                if ((childName = messagesReader.LocalName) != null)
                                {
                                    if (childName == "ServiceConfigurationResponseMessageType")
                                    {
                                        responseMessageReader = JM.UE("ServiceConfigurationResponseMessageType");
                                        messages.Add(responseMessageReader.WE(messagesReader.ReadSubtree()));
                                        TE(reader, "ServiceConfigurationResponseMessageType");
                                    }
                                }
                            }
                            AE(messagesReader);
                        }
                        // A ResponseMessages element with no matching children yields an empty
                        // array.
                        target.SW = messages.ToArray();
                    }
                    else
                    {
                        // Non-message elements are passed on with the same target so the base
                        // reader can fill the common response fields.
                        baseReader.WE(reader, target);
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
