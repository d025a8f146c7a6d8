using System.Xml;
using System.Xml.Serialization;

namespace Rebex.Exchange
{
    /// <summary>
    /// Reads a rule condition as a single choice: Item holds the value and ItemElementName records which element it
    /// came from.
    /// </summary>
    internal class ProtectionRuleConditionReader : XmlObjectReader<ProtectionRuleCondition>
    {
        private ProtectionRuleSenderDepartmentsReader senderDepartmentsReader;
        private ProtectionRuleAndReader andReader;
        private ProtectionRuleRecipientIsReader recipientIsReader;

        public ProtectionRuleConditionReader(string elementName)
            : base(elementName)
        {
        }

        public static ProtectionRuleConditionReader GetReader(string elementName)
        {
            ProtectionRuleConditionReader instance = XmlReaderCache.Find<ProtectionRuleConditionReader>(elementName);
            if (instance == null)
            {
                instance = new ProtectionRuleConditionReader(elementName);
                XmlReaderCache.Add(instance);
            }
            return instance;
        }

        public override void Read(XmlReader reader, ProtectionRuleCondition target)
        {
            if (IsAtStart(reader))
            {
                Advance(reader);
            }
            do
            {
                if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute)
                {
                    string localName;
                    if ((localName = reader.LocalName) != null)
                    {
                        // If several choice elements appear, the last one wins, because each
                        // branch overwrites both Item and ItemElementName.
                        if (localName == "True")
                        {
                            // An empty True or AllInternal element leaves both Item and ItemElementName unchanged,
                            // so the choice stays unset.
                            if (!reader.IsEmptyElement)
                            {
                                reader.Read();
                                string value = reader.Value;
                                target.Item = value;
                                target.ItemElementName = ItemChoiceType.True;
                            }
                        }
                        else if (localName == "SenderDepartments")
                        {
                            senderDepartmentsReader = ProtectionRuleSenderDepartmentsReader.GetReader("SenderDepartments");
                            target.Item = senderDepartmentsReader.Read(reader.ReadSubtree());
                            SkipToEndElement(reader, "SenderDepartments");
                            // The choice kind is set only after the sub-reader has returned.
                            target.ItemElementName = ItemChoiceType.SenderDepartments;
                        }
                        else if (localName == "AllInternal")
                        {
                            if (!reader.IsEmptyElement)
                            {
                                reader.Read();
                                string value2 = reader.Value;
                                target.Item = value2;
                                target.ItemElementName = ItemChoiceType.AllInternal;
                            }
                        }
                        else if (localName == "And")
                        {
                            andReader = ProtectionRuleAndReader.GetReader("And");
                            target.Item = andReader.Read(reader.ReadSubtree());
                            SkipToEndElement(reader, "And");
                            target.ItemElementName = ItemChoiceType.And;
                        }
                        else if (localName == "RecipientIs")
                        {
                            recipientIsReader = ProtectionRuleRecipientIsReader.GetReader("RecipientIs");
                            target.Item = recipientIsReader.Read(reader.ReadSubtree());
                            SkipToEndElement(reader, "RecipientIs");
                            target.ItemElementName = ItemChoiceType.RecipientIs;
                        }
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
