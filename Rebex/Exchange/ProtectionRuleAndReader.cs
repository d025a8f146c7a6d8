using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;

namespace Rebex.Exchange
{
    /// <summary>
    /// Reads an And group: parallel lists of values and their choice kinds, where index i of ItemsElementName
    /// describes index i of Items.
    /// </summary>
    internal class ProtectionRuleAndReader : XmlObjectReader<ProtectionRuleAnd>
    {
        private ProtectionRuleAndReader andReader;
        private ProtectionRuleRecipientIsReader recipientIsReader;
        private ProtectionRuleSenderDepartmentsReader senderDepartmentsReader;

        public ProtectionRuleAndReader(string elementName)
            : base(elementName)
        {
        }

        public static ProtectionRuleAndReader GetReader(string elementName)
        {
            ProtectionRuleAndReader instance = XmlReaderCache.Find<ProtectionRuleAndReader>(elementName);
            if (instance == null)
            {
                instance = new ProtectionRuleAndReader(elementName);
                XmlReaderCache.Add(instance);
            }
            return instance;
        }

        public override void Read(XmlReader reader, ProtectionRuleAnd target)
        {
            if (IsAtStart(reader))
            {
                Advance(reader);
            }
            // Existing arrays are copied in, so reading appends to any items the target already
            // has.
            List<object> list = ((target.Items == null) ? new List<object>() : new List<object>(target.Items));
            List<ItemsChoiceType3> list2 = ((target.ItemsElementName == null) ? new List<ItemsChoiceType3>() : new List<ItemsChoiceType3>(target.ItemsElementName));
            do
            {
                if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute)
                {
                    string localName;
                    if ((localName = reader.LocalName) != null)
                    {
                        if (localName == "AllInternal")
                        {
                            // Unlike the single condition reader, there is no empty-element check
                            // here, so an empty element adds whatever node comes next.
                            reader.Read();
                            string value = reader.Value;
                            list.Add(value);
                            list2.Add(ItemsChoiceType3.AllInternal);
                        }
                        else if (localName == "And")
                        {
                            // Nested And elements are read by a reader from the same cache, so
                            // groups can nest to any depth.
                            andReader = GetReader("And");
                            list.Add(andReader.Read(reader.ReadSubtree()));
                            SkipToEndElement(reader, "And");
                            list2.Add(ItemsChoiceType3.And);
                        }
                        else if (localName == "RecipientIs")
                        {
                            recipientIsReader = ProtectionRuleRecipientIsReader.GetReader("RecipientIs");
                            list.Add(recipientIsReader.Read(reader.ReadSubtree()));
                            SkipToEndElement(reader, "RecipientIs");
                            list2.Add(ItemsChoiceType3.RecipientIs);
                        }
                        else if (localName == "SenderDepartments")
                        {
                            senderDepartmentsReader = ProtectionRuleSenderDepartmentsReader.GetReader("SenderDepartments");
                            list.Add(senderDepartmentsReader.Read(reader.ReadSubtree()));
                            SkipToEndElement(reader, "SenderDepartments");
                            list2.Add(ItemsChoiceType3.SenderDepartments);
                        }
                        else if (localName == "True")
                        {
                            reader.Read();
                            string value2 = reader.Value;
                            list.Add(value2);
                            list2.Add(ItemsChoiceType3.True);
                        }
                    }
                }
                if (NeedsAdvance)
                {
                    Advance(reader);
                }
            }
            while (HasMoreNodes(reader));
            // Both arrays are written together at the end so they stay the same length.
            target.Items = list.ToArray();
            target.ItemsElementName = list2.ToArray();
        }
    }
}
