using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;

namespace Rebex.Exchange
{
    /// <summary>
    /// Reads an And group: parallel lists of values and their choice kinds, where index i of C
    /// describes index i of D.
    /// </summary>
    internal class NM : BE<WRY>
    {
        private NM andReader;
        private EM recipientIsReader;
        private SM senderDepartmentsReader;

        public NM(string elementName)
            : base(elementName)
        {
        }

        public static NM UE(string elementName)
        {
            NM instance = ZE.R<NM>(elementName);
            if (instance == null)
            {
                instance = new NM(elementName);
                ZE.Q(instance);
            }
            return instance;
        }

        public override void WE(XmlReader reader, WRY target)
        {
            if (OE(reader))
            {
                AE(reader);
            }
            // Existing arrays are copied in, so reading appends to any items the target already
            // has.
            List<object> list = ((target.D == null) ? new List<object>() : new List<object>(target.D));
            List<ItemsChoiceType3> list2 = ((target.C == null) ? new List<ItemsChoiceType3>() : new List<ItemsChoiceType3>(target.C));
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
                            andReader = UE("And");
                            list.Add(andReader.WE(reader.ReadSubtree()));
                            TE(reader, "And");
                            list2.Add(ItemsChoiceType3.And);
                        }
                        else if (localName == "RecipientIs")
                        {
                            recipientIsReader = EM.UE("RecipientIs");
                            list.Add(recipientIsReader.WE(reader.ReadSubtree()));
                            TE(reader, "RecipientIs");
                            list2.Add(ItemsChoiceType3.RecipientIs);
                        }
                        else if (localName == "SenderDepartments")
                        {
                            senderDepartmentsReader = SM.UE("SenderDepartments");
                            list.Add(senderDepartmentsReader.WE(reader.ReadSubtree()));
                            TE(reader, "SenderDepartments");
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
                if (YE)
                {
                    AE(reader);
                }
            }
            while (RE(reader));
            // Both arrays are written together at the end so they stay the same length.
            target.D = list.ToArray();
            target.C = list2.ToArray();
        }
    }
}
