using System.Xml;
using System.Xml.Serialization;

namespace Rebex.Exchange
{
    /// <summary>
    /// Reads a service configuration response message: each of the four known settings sections is
    /// handed to its own reader, and anything else goes to the shared base reader.
    /// </summary>
    internal class JM : BE<IJY>
    {
        private CS baseReader;
        private QM mailTipsReader;
        private HM unifiedMessagingReader;
        private UM protectionRulesReader;
        private PM policyNudgeRulesReader;

        public JM(string elementName)
            : base(elementName)
        {
            // The base reader is fetched with a null element name, so one shared instance handles
            // the elements this reader does not know.
            baseReader = CS.UE(null);
        }

        /// <summary>
        /// Returns the cached reader for this element name from ZE, creating and registering one on
        /// first use so later calls reuse it.
        /// </summary>
        public static JM UE(string elementName)
        {
            JM instance = ZE.R<JM>(elementName);
            if (instance == null)
            {
                instance = new JM(elementName);
                ZE.Q(instance);
            }
            return instance;
        }

        public override void WE(XmlReader reader, IJY target)
        {
            if (OE(reader))
            {
                AE(reader);
            }
            do
            {
                if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute)
                {
                    switch (reader.LocalName)
                    {
                    case "MailTipsConfiguration":
                        // The sub-reader gets a subtree reader, so it cannot read past the end of
                        // this section; TE then moves the outer reader to match.
                        mailTipsReader = QM.UE("MailTipsConfiguration");
                        target.GW = mailTipsReader.WE(reader.ReadSubtree());
                        TE(reader, "MailTipsConfiguration");
                        break;
                    case "UnifiedMessagingConfiguration":
                        unifiedMessagingReader = HM.UE("UnifiedMessagingConfiguration");
                        target.LW = unifiedMessagingReader.WE(reader.ReadSubtree());
                        TE(reader, "UnifiedMessagingConfiguration");
                        break;
                    case "ProtectionRulesConfiguration":
                        protectionRulesReader = UM.UE("ProtectionRulesConfiguration");
                        target.NW = protectionRulesReader.WE(reader.ReadSubtree());
                        TE(reader, "ProtectionRulesConfiguration");
                        break;
                    case "PolicyNudgeRulesConfiguration":
                        policyNudgeRulesReader = PM.UE("PolicyNudgeRulesConfiguration");
                        target.EW = policyNudgeRulesReader.WE(reader.ReadSubtree());
                        TE(reader, "PolicyNudgeRulesConfiguration");
                        break;
                    default:
                        // Unknown elements are passed on with the same target, so fields common to
                        // response messages are filled by the base reader.
                        baseReader.WE(reader, target);
                        break;
                    }
                }
                // YE is checked after every node, so advancing stays with the base class whether
                // or not a case consumed content.
                if (YE)
                {
                    AE(reader);
                }
            }
            while (RE(reader));
        }
    }
}
