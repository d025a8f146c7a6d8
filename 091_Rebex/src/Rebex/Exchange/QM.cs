using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;

namespace Rebex.Exchange
{
    /// <summary>
    /// Reads the mail tips configuration: flags, size and audience limits, and the list of internal
    /// domains.
    /// </summary>
    internal class QM : BE<FJY>
    {
        private RM baseReader;
        private KM domainReader;

        public QM(string elementName)
            : base(elementName)
        {
            // Unrecognised elements go to the empty base reader, so they are skipped rather than
            // rejected.
            baseReader = RM.UE(null);
        }

        public static QM UE(string elementName)
        {
            QM instance = ZE.R<QM>(elementName);
            if (instance == null)
            {
                instance = new QM(elementName);
                ZE.Q(instance);
            }
            return instance;
        }

        public override void WE(XmlReader reader, FJY target)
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
                    case "MailTipsEnabled":
                        // Empty elements such as <MailTipsEnabled/> are skipped, so the target
                        // keeps its earlier value and no empty string reaches Convert.
                        if (!reader.IsEmptyElement)
                        {
                            // Read moves onto the text node; its Value is the element's content.
                            reader.Read();
                            string s = reader.Value;
                            // Convert.ToBoolean accepts only "True" or "False" in any case; the
                            // XML forms "1" and "0" throw FormatException.
                            target.D = Convert.ToBoolean(s);
                        }
                        break;
                    case "MaxRecipientsPerGetMailTipsRequest":
                        if (!reader.IsEmptyElement)
                        {
                            reader.Read();
                            string s2 = reader.Value;
                            // Convert.ToInt32 throws FormatException on non-numeric text and
                            // OverflowException above Int32.MaxValue.
                            target.C = Convert.ToInt32(s2);
                        }
                        break;
                    case "MaxMessageSize":
                        if (!reader.IsEmptyElement)
                        {
                            reader.Read();
                            string s3 = reader.Value;
                            target.O = Convert.ToInt32(s3);
                        }
                        break;
                    case "LargeAudienceThreshold":
                        if (!reader.IsEmptyElement)
                        {
                            reader.Read();
                            string s4 = reader.Value;
                            target.A = Convert.ToInt32(s4);
                        }
                        break;
                    case "ShowExternalRecipientCount":
                        if (!reader.IsEmptyElement)
                        {
                            reader.Read();
                            string s5 = reader.Value;
                            target.T = Convert.ToBoolean(s5);
                        }
                        break;
                    case "InternalDomains":
                    {
                        // The domain list is read through a subtree reader, so the loop ends at
                        // the closing InternalDomains tag.
                        XmlReader subtreeReader = reader.ReadSubtree();
                        List<XJY> list = new List<XJY>();
                        while (JE(subtreeReader))
                        {
                            // This checks the node type of the outer reader, while the name is
                            // taken from the subtree reader.
                            if (reader.NodeType == XmlNodeType.Element)
                            {
                                string childName;
                                if ((childName = subtreeReader.LocalName) != null && childName == "Domain")
                                {
                                    domainReader = KM.UE("Domain");
                                    list.Add(domainReader.WE(subtreeReader.ReadSubtree()));
                                    TE(reader, "Domain");
                                }
                            }
                            AE(subtreeReader);
                        }
                        // An InternalDomains element with no Domain children yields an empty
                        // array, not null.
                        target.J = list.ToArray();
                        break;
                    }
                    case "PolicyTipsEnabled":
                        if (!reader.IsEmptyElement)
                        {
                            reader.Read();
                            string s6 = reader.Value;
                            target.R = Convert.ToBoolean(s6);
                        }
                        break;
                    case "LargeAudienceCap":
                        if (!reader.IsEmptyElement)
                        {
                            reader.Read();
                            string s7 = reader.Value;
                            target.Q = Convert.ToInt32(s7);
                        }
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
