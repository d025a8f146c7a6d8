using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;

namespace Rebex.Exchange
{
    /// <summary>
    /// Reads the protection rules configuration: the rules, the internal domains and the refresh
    /// interval.
    /// </summary>
    internal class UM : BE<MJY>
    {
        private RM baseReader;
        private GM ruleReader;
        private KM domainReader;

        public UM(string elementName)
            : base(elementName)
        {
            // Unknown elements go to the empty base reader and are skipped.
            baseReader = RM.UE(null);
        }

        public static UM UE(string elementName)
        {
            UM instance = ZE.R<UM>(elementName);
            if (instance == null)
            {
                instance = new UM(elementName);
                ZE.Q(instance);
            }
            return instance;
        }

        public override void WE(XmlReader reader, MJY target)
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
                    case "Rules":
                    {
                        // Each Rule child is handed to its own reader through a subtree, so a rule
                        // cannot read into the next one.
                        XmlReader rulesReader = reader.ReadSubtree();
                        List<DRY> rules = new List<DRY>();
                        string childName;
                        while (JE(rulesReader))
                        {
                            // The node type is taken from the outer reader but the name from the
                            // subtree reader, the same pattern as the domain list.
                            if (reader.NodeType == XmlNodeType.Element)
                            {
                                if ((childName = rulesReader.LocalName) != null)
                                {
                                    if (childName == "Rule")
                                    {
                                        ruleReader = GM.UE("Rule");
                                        rules.Add(ruleReader.WE(rulesReader.ReadSubtree()));
                                        TE(reader, "Rule");
                                    }
                                }
                            }
                            AE(rulesReader);
                        }
                        // Rules are kept in document order; with no Rule children the array is
                        // empty.
                        target.U = rules.ToArray();
                        break;
                    }
                    case "InternalDomains":
                    {
                        XmlReader domainsReader = reader.ReadSubtree();
                        List<XJY> domains = new List<XJY>();
                        while (JE(domainsReader))
                        {
                            if (reader.NodeType == XmlNodeType.Element)
                            {
                                string str;
                                if ((str = domainsReader.LocalName) != null && str == "Domain")
                                {
                                    domainReader = KM.UE("Domain");
                                    domains.Add(domainReader.WE(domainsReader.ReadSubtree()));
                                    TE(reader, "Domain");
                                }
                            }
                            AE(domainsReader);
                        }
                        target.J = domains.ToArray();
                        break;
                    }
                    case "RefreshInterval":
                        // ReadContentAsInt throws if the content is not a valid xs:int.
                        target.L = reader.ReadContentAsInt();
                        break;
                    default:
                        baseReader.WE(reader, target);
                        break;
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
