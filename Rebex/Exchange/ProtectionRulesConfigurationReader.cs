using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;

namespace Rebex.Exchange
{
    /// <summary>
    /// Reads the protection rules configuration: the rules, the internal domains and the refresh
    /// interval.
    /// </summary>
    internal class ProtectionRulesConfigurationReader : XmlObjectReader<ProtectionRulesConfiguration>
    {
        private ServiceConfigurationReader baseReader;
        private ProtectionRuleReader ruleReader;
        private SmtpDomainReader domainReader;

        public ProtectionRulesConfigurationReader(string elementName)
            : base(elementName)
        {
            // Unknown elements go to the empty base reader and are skipped.
            baseReader = ServiceConfigurationReader.GetReader(null);
        }

        public static ProtectionRulesConfigurationReader GetReader(string elementName)
        {
            ProtectionRulesConfigurationReader instance = XmlReaderCache.Find<ProtectionRulesConfigurationReader>(elementName);
            if (instance == null)
            {
                instance = new ProtectionRulesConfigurationReader(elementName);
                XmlReaderCache.Add(instance);
            }
            return instance;
        }

        public override void Read(XmlReader reader, ProtectionRulesConfiguration target)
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
                    case "Rules":
                    {
                        // Each Rule child is handed to its own reader through a subtree, so a rule
                        // cannot read into the next one.
                        XmlReader rulesReader = reader.ReadSubtree();
                        List<ProtectionRule> rules = new List<ProtectionRule>();
                        string childName;
                        while (HasSubtreeNodes(rulesReader))
                        {
                            // The node type is taken from the outer reader but the name from the
                            // subtree reader, the same pattern as the domain list.
                            if (reader.NodeType == XmlNodeType.Element)
                            {
                                if ((childName = rulesReader.LocalName) != null)
                                {
                                    if (childName == "Rule")
                                    {
                                        ruleReader = ProtectionRuleReader.GetReader("Rule");
                                        rules.Add(ruleReader.Read(rulesReader.ReadSubtree()));
                                        SkipToEndElement(reader, "Rule");
                                    }
                                }
                            }
                            Advance(rulesReader);
                        }
                        // Rules are kept in document order; with no Rule children the array is
                        // empty.
                        target.Rules = rules.ToArray();
                        break;
                    }
                    case "InternalDomains":
                    {
                        XmlReader domainsReader = reader.ReadSubtree();
                        List<SmtpDomain> domains = new List<SmtpDomain>();
                        while (HasSubtreeNodes(domainsReader))
                        {
                            if (reader.NodeType == XmlNodeType.Element)
                            {
                                string str;
                                if ((str = domainsReader.LocalName) != null && str == "Domain")
                                {
                                    domainReader = SmtpDomainReader.GetReader("Domain");
                                    domains.Add(domainReader.Read(domainsReader.ReadSubtree()));
                                    SkipToEndElement(reader, "Domain");
                                }
                            }
                            Advance(domainsReader);
                        }
                        target.InternalDomains = domains.ToArray();
                        break;
                    }
                    case "RefreshInterval":
                        // ReadContentAsInt throws if the content is not a valid xs:int.
                        target.RefreshInterval = reader.ReadContentAsInt();
                        break;
                    default:
                        baseReader.Read(reader, target);
                        break;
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
