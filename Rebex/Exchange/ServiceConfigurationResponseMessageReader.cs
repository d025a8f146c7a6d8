using System.Xml;
using System.Xml.Serialization;

namespace Rebex.Exchange
{
    /// <summary>
    /// Reads a service configuration response message: each of the four known settings sections is
    /// handed to its own reader, and anything else goes to the shared base reader.
    /// </summary>
    internal class ServiceConfigurationResponseMessageReader : XmlObjectReader<ServiceConfigurationResponseMessage>
    {
        private ResponseMessageReader baseReader;
        private MailTipsConfigurationReader mailTipsReader;
        private UnifiedMessagingConfigurationReader unifiedMessagingReader;
        private ProtectionRulesConfigurationReader protectionRulesReader;
        private PolicyNudgeRulesConfigurationReader policyNudgeRulesReader;

        public ServiceConfigurationResponseMessageReader(string elementName)
            : base(elementName)
        {
            // The base reader is fetched with a null element name, so one shared instance handles
            // the elements this reader does not know.
            baseReader = ResponseMessageReader.GetReader(null);
        }

        /// <summary>
        /// Returns the cached reader for this element name from XmlReaderCache, creating and registering one on
        /// first use so later calls reuse it.
        /// </summary>
        public static ServiceConfigurationResponseMessageReader GetReader(string elementName)
        {
            ServiceConfigurationResponseMessageReader instance = XmlReaderCache.Find<ServiceConfigurationResponseMessageReader>(elementName);
            if (instance == null)
            {
                instance = new ServiceConfigurationResponseMessageReader(elementName);
                XmlReaderCache.Add(instance);
            }
            return instance;
        }

        public override void Read(XmlReader reader, ServiceConfigurationResponseMessage target)
        {
            if (IsAtStart(reader))
            {
                Advance(reader);
            }
            do
            {
                if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute)
                {
                    switch (reader.LocalName)
                    {
                    case "MailTipsConfiguration":
                        // The sub-reader gets a subtree reader, so it cannot read past the end of
                        // this section; SkipToEndElement then moves the outer reader to match.
                        mailTipsReader = MailTipsConfigurationReader.GetReader("MailTipsConfiguration");
                        target.MailTipsConfiguration = mailTipsReader.Read(reader.ReadSubtree());
                        SkipToEndElement(reader, "MailTipsConfiguration");
                        break;
                    case "UnifiedMessagingConfiguration":
                        unifiedMessagingReader = UnifiedMessagingConfigurationReader.GetReader("UnifiedMessagingConfiguration");
                        target.UnifiedMessagingConfiguration = unifiedMessagingReader.Read(reader.ReadSubtree());
                        SkipToEndElement(reader, "UnifiedMessagingConfiguration");
                        break;
                    case "ProtectionRulesConfiguration":
                        protectionRulesReader = ProtectionRulesConfigurationReader.GetReader("ProtectionRulesConfiguration");
                        target.ProtectionRulesConfiguration = protectionRulesReader.Read(reader.ReadSubtree());
                        SkipToEndElement(reader, "ProtectionRulesConfiguration");
                        break;
                    case "PolicyNudgeRulesConfiguration":
                        policyNudgeRulesReader = PolicyNudgeRulesConfigurationReader.GetReader("PolicyNudgeRulesConfiguration");
                        target.PolicyNudgeRulesConfiguration = policyNudgeRulesReader.Read(reader.ReadSubtree());
                        SkipToEndElement(reader, "PolicyNudgeRulesConfiguration");
                        break;
                    default:
                        // Unknown elements are passed on with the same target, so fields common to
                        // response messages are filled by the base reader.
                        baseReader.Read(reader, target);
                        break;
                    }
                }
                // NeedsAdvance is checked after every node, so advancing stays with the base class whether
                // or not a case consumed content.
                if (NeedsAdvance)
                {
                    Advance(reader);
                }
            }
            while (HasMoreNodes(reader));
        }
    }
}
