using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;

namespace Rebex.Exchange
{
    /// <summary>
    /// Reads the service configuration response: a list of response messages, with everything else
    /// going to the shared base reader.
    /// </summary>
    internal class GetServiceConfigurationResponseReader : XmlObjectReader<GetServiceConfigurationResponse>
    {
        private ResponseMessageReader baseReader;
        private ServiceConfigurationResponseMessageReader responseMessageReader;

        public GetServiceConfigurationResponseReader(string elementName)
            : base(elementName)
        {
            baseReader = ResponseMessageReader.GetReader(null);
        }

        public static GetServiceConfigurationResponseReader GetReader(string elementName)
        {
            GetServiceConfigurationResponseReader instance = XmlReaderCache.Find<GetServiceConfigurationResponseReader>(elementName);
            if (instance == null)
            {
                instance = new GetServiceConfigurationResponseReader(elementName);
                XmlReaderCache.Add(instance);
            }
            return instance;
        }

        public override void Read(XmlReader reader, GetServiceConfigurationResponse target)
        {
            if (IsAtStart(reader))
            {
                Advance(reader);
            }
            do
            {
                if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute)
                {
                    if (reader.LocalName == "ResponseMessages")
                    {
                        // Only ServiceConfigurationResponseMessageType children are collected;
                        // other children are skipped by Advance.
                        XmlReader messagesReader = reader.ReadSubtree();
                        List<ServiceConfigurationResponseMessage> messages = new List<ServiceConfigurationResponseMessage>();
                        while (HasSubtreeNodes(messagesReader))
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
                                        responseMessageReader = ServiceConfigurationResponseMessageReader.GetReader("ServiceConfigurationResponseMessageType");
                                        messages.Add(responseMessageReader.Read(messagesReader.ReadSubtree()));
                                        SkipToEndElement(reader, "ServiceConfigurationResponseMessageType");
                                    }
                                }
                            }
                            Advance(messagesReader);
                        }
                        // A ResponseMessages element with no matching children yields an empty
                        // array.
                        target.ResponseMessages = messages.ToArray();
                    }
                    else
                    {
                        // Non-message elements are passed on with the same target so the base
                        // reader can fill the common response fields.
                        baseReader.Read(reader, target);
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
