using System.Xml;
using System.Xml.Serialization;

namespace Rebex.Exchange
{
    /// <summary>
    /// Reads a rule condition as a single choice: D holds the value and C records which element it
    /// came from.
    /// </summary>
    internal class LM : BE<CRY>
    {
        private SM senderDepartmentsReader;
        private NM andReader;
        private EM recipientIsReader;

        public LM(string elementName)
            : base(elementName)
        {
        }

        public static LM UE(string elementName)
        {
            LM instance = ZE.R<LM>(elementName);
            if (instance == null)
            {
                instance = new LM(elementName);
                ZE.Q(instance);
            }
            return instance;
        }

        public override void WE(XmlReader reader, CRY target)
        {
            if (OE(reader))
            {
                AE(reader);
            }
            do
            {
                if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute)
                {
                    string localName;
                    if ((localName = reader.LocalName) != null)
                    {
                        // If several choice elements appear, the last one wins, because each
                        // branch overwrites both D and C.
                        if (localName == "True")
                        {
                            // An empty True or AllInternal element leaves both D and C unchanged,
                            // so the choice stays unset.
                            if (!reader.IsEmptyElement)
                            {
                                reader.Read();
                                string value = reader.Value;
                                target.D = value;
                                target.C = ItemChoiceType.True;
                            }
                        }
                        else if (localName == "SenderDepartments")
                        {
                            senderDepartmentsReader = SM.UE("SenderDepartments");
                            target.D = senderDepartmentsReader.WE(reader.ReadSubtree());
                            TE(reader, "SenderDepartments");
                            // The choice kind is set only after the sub-reader has returned.
                            target.C = ItemChoiceType.SenderDepartments;
                        }
                        else if (localName == "AllInternal")
                        {
                            if (!reader.IsEmptyElement)
                            {
                                reader.Read();
                                string value2 = reader.Value;
                                target.D = value2;
                                target.C = ItemChoiceType.AllInternal;
                            }
                        }
                        else if (localName == "And")
                        {
                            andReader = NM.UE("And");
                            target.D = andReader.WE(reader.ReadSubtree());
                            TE(reader, "And");
                            target.C = ItemChoiceType.And;
                        }
                        else if (localName == "RecipientIs")
                        {
                            recipientIsReader = EM.UE("RecipientIs");
                            target.D = recipientIsReader.WE(reader.ReadSubtree());
                            TE(reader, "RecipientIs");
                            target.C = ItemChoiceType.RecipientIs;
                        }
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
