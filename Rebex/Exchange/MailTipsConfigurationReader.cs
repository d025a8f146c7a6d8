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
    internal class MailTipsConfigurationReader : XmlObjectReader<MailTipsConfiguration>
    {
        private ServiceConfigurationReader baseReader;
        private SmtpDomainReader domainReader;

        public MailTipsConfigurationReader(string elementName)
            : base(elementName)
        {
            // Unrecognised elements go to the empty base reader, so they are skipped rather than
            // rejected.
            baseReader = ServiceConfigurationReader.GetReader(null);
        }

        public static MailTipsConfigurationReader GetReader(string elementName)
        {
            MailTipsConfigurationReader instance = XmlReaderCache.Find<MailTipsConfigurationReader>(elementName);
            if (instance == null)
            {
                instance = new MailTipsConfigurationReader(elementName);
                XmlReaderCache.Add(instance);
            }
            return instance;
        }

        public override void Read(XmlReader reader, MailTipsConfiguration target)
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
                            target.MailTipsEnabled = Convert.ToBoolean(s);
                        }
                        break;
                    case "MaxRecipientsPerGetMailTipsRequest":
                        if (!reader.IsEmptyElement)
                        {
                            reader.Read();
                            string s2 = reader.Value;
                            // Convert.ToInt32 throws FormatException on non-numeric text and
                            // OverflowException above Int32.MaxValue.
                            target.MaxRecipientsPerGetMailTipsRequest = Convert.ToInt32(s2);
                        }
                        break;
                    case "MaxMessageSize":
                        if (!reader.IsEmptyElement)
                        {
                            reader.Read();
                            string s3 = reader.Value;
                            target.MaxMessageSize = Convert.ToInt32(s3);
                        }
                        break;
                    case "LargeAudienceThreshold":
                        if (!reader.IsEmptyElement)
                        {
                            reader.Read();
                            string s4 = reader.Value;
                            target.LargeAudienceThreshold = Convert.ToInt32(s4);
                        }
                        break;
                    case "ShowExternalRecipientCount":
                        if (!reader.IsEmptyElement)
                        {
                            reader.Read();
                            string s5 = reader.Value;
                            target.ShowExternalRecipientCount = Convert.ToBoolean(s5);
                        }
                        break;
                    case "InternalDomains":
                    {
                        // The domain list is read through a subtree reader, so the loop ends at
                        // the closing InternalDomains tag.
                        XmlReader subtreeReader = reader.ReadSubtree();
                        List<SmtpDomain> list = new List<SmtpDomain>();
                        while (HasSubtreeNodes(subtreeReader))
                        {
                            // This checks the node type of the outer reader, while the name is
                            // taken from the subtree reader.
                            if (reader.NodeType == XmlNodeType.Element)
                            {
                                string childName;
                                if ((childName = subtreeReader.LocalName) != null && childName == "Domain")
                                {
                                    domainReader = SmtpDomainReader.GetReader("Domain");
                                    list.Add(domainReader.Read(subtreeReader.ReadSubtree()));
                                    SkipToEndElement(reader, "Domain");
                                }
                            }
                            Advance(subtreeReader);
                        }
                        // An InternalDomains element with no Domain children yields an empty
                        // array, not null.
                        target.InternalDomains = list.ToArray();
                        break;
                    }
                    case "PolicyTipsEnabled":
                        if (!reader.IsEmptyElement)
                        {
                            reader.Read();
                            string s6 = reader.Value;
                            target.PolicyTipsEnabled = Convert.ToBoolean(s6);
                        }
                        break;
                    case "LargeAudienceCap":
                        if (!reader.IsEmptyElement)
                        {
                            reader.Read();
                            string s7 = reader.Value;
                            target.LargeAudienceCap = Convert.ToInt32(s7);
                        }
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
