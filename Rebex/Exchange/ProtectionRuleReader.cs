using System.Xml;
using System.Xml.Serialization;

namespace Rebex.Exchange
{
    /// <summary>
    /// Reads one rule: its condition, action, name, user override flag and priority.
    /// </summary>
    internal class ProtectionRuleReader : XmlObjectReader<ProtectionRule>
    {
        private ProtectionRuleConditionReader conditionReader;
        private ProtectionRuleActionReader actionReader;

        public ProtectionRuleReader(string elementName)
            : base(elementName)
        {
        }

        public static ProtectionRuleReader GetReader(string elementName)
        {
            ProtectionRuleReader instance = XmlReaderCache.Find<ProtectionRuleReader>(elementName);
            if (instance == null)
            {
                instance = new ProtectionRuleReader(elementName);
                XmlReaderCache.Add(instance);
            }
            return instance;
        }

        public override void Read(XmlReader reader, ProtectionRule target)
        {
            if (IsAtStart(reader))
            {
                Advance(reader);
            }
            do
            {
                if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute)
                {
                    // There is no default branch, so unknown elements inside a rule are ignored
                    // and not passed to any base reader.
                    switch (reader.LocalName)
                    {
                    case "Condition":
                        conditionReader = ProtectionRuleConditionReader.GetReader("Condition");
                        target.Condition = conditionReader.Read(reader.ReadSubtree());
                        SkipToEndElement(reader, "Condition");
                        break;
                    case "Action":
                        actionReader = ProtectionRuleActionReader.GetReader("Action");
                        target.Action = actionReader.Read(reader.ReadSubtree());
                        SkipToEndElement(reader, "Action");
                        break;
                    case "Name":
                        target.Name = reader.ReadContentAsString();
                        break;
                    case "UserOverridable":
                        target.UserOverridable = reader.ReadContentAsBoolean();
                        break;
                    case "Priority":
                        // ReadContentAsInt throws if Priority is not a valid xs:int.
                        target.Priority = reader.ReadContentAsInt();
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
