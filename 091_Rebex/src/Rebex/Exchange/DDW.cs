using System;
using System.Xml;
using System.Xml.XPath;

namespace Rebex.Exchange
{
    /// <summary>
    /// Writes a contact. It first writes the shared item fields through itemWriter, then the
    /// contact-specific fields, following the order of the server's contact schema.
    /// </summary>
    internal class DDW : XmlObjectWriter<TOY>
    {
        private ItemXmlWriter itemWriter;
        private CDW completeNameWriter;
        private WDW emailAddressWriter;
        private YDW physicalAddressWriter;
        private ODW phoneNumberWriter;
        private ADW imAddressWriter;
        private SingleRecipientXmlWriter managerMailboxWriter;
        private EmailAddressXmlWriter directReportWriter;

        public DDW(string name, string ns) : base(name, ns)
        {
            // The item writer is created with a null name, so its fields are written inside this
            // contact's element rather than inside a nested element of their own.
            itemWriter = ItemXmlWriter.GetWriter(null, ns);
        }

        public static DDW YE(string name, string ns)
        {
            var writer = XmlWriterCache.Find<DDW>(ns + "/" + name);
            if (writer == null)
            {
                writer = new DDW(name, ns);
                XmlWriterCache.Add(writer);
            }
            return writer;
        }

        /// <summary>
        /// Value-type fields are guarded by a bool flag so that an unset value is not sent as its
        /// default. Reference fields and lists are skipped when they are null.
        /// </summary>
        public override void Write(XmlWriter writer, TOY contact)
        {
            if (ElementName != null)
            {
                writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
            }
            // The base item fields have to come before every contact field. Moving this call would
            // break the schema sequence the server expects.
            itemWriter.Write(writer, contact);
            ValueWriter.Write(writer, contact.SJ, "FileAs", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            // ZJ decides whether FileAsMapping is sent at all. Without it, the enum's default
            // value would be written for every contact.
            if (contact.ZJ)
            {
                ValueWriter.Write(writer, contact.VJ, "FileAsMapping", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            }
            ValueWriter.Write(writer, contact.HJ, "DisplayName", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            ValueWriter.Write(writer, contact.PJ, "GivenName", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            ValueWriter.Write(writer, contact.IJ, "Initials", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            ValueWriter.Write(writer, contact.BJ, "MiddleName", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            ValueWriter.Write(writer, contact.FJ, "Nickname", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            if (contact.XJ != null)
            {
                // The writer is fetched again on every call and stored in a field. The field only
                // holds the last writer used and carries no state between calls.
                completeNameWriter = CDW.YE("CompleteName", "http://schemas.microsoft.com/exchange/services/2006/types");
                completeNameWriter.Write(writer, contact.XJ);
            }
            ValueWriter.Write(writer, contact.MJ, "CompanyName", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            // A null list leaves out the whole EmailAddresses element. An empty list still writes
            // an empty EmailAddresses wrapper.
            if (contact.DR != null)
            {
                writer.WriteStartElement("t", "EmailAddresses", "http://schemas.microsoft.com/exchange/services/2006/types");
                // Every entry goes through the writer registered under "Entry". That same key is
                // also used for physical addresses, phone numbers and IM addresses, but each one
                // uses a different writer class, so the lookups do not collide.
                foreach (ROY emailAddress in contact.DR)
                {
                    emailAddressWriter = WDW.YE("Entry", "http://schemas.microsoft.com/exchange/services/2006/types");
                    emailAddressWriter.Write(writer, emailAddress);
                }
                writer.WriteEndElement();
            }
            if (contact.WR != null)
            {
                writer.WriteStartElement("t", "PhysicalAddresses", "http://schemas.microsoft.com/exchange/services/2006/types");
                foreach (QOY physicalAddress in contact.WR)
                {
                    physicalAddressWriter = YDW.YE("Entry", "http://schemas.microsoft.com/exchange/services/2006/types");
                    physicalAddressWriter.Write(writer, physicalAddress);
                }
                writer.WriteEndElement();
            }
            if (contact.YR != null)
            {
                writer.WriteStartElement("t", "PhoneNumbers", "http://schemas.microsoft.com/exchange/services/2006/types");
                foreach (KOY phoneNumber in contact.YR)
                {
                    phoneNumberWriter = ODW.YE("Entry", "http://schemas.microsoft.com/exchange/services/2006/types");
                    phoneNumberWriter.Write(writer, phoneNumber);
                }
                writer.WriteEndElement();
            }
            ValueWriter.Write(writer, contact.OR, "AssistantName", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            // Birthday is written only when TR is set. Without the flag, an unset date would go
            // out as its default value.
            if (contact.TR)
            {
                ValueWriter.Write(writer, contact.AR, "Birthday", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            }
            ValueWriter.Write(writer, contact.JR, "BusinessHomePage", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            if (contact.RR != null)
            {
                writer.WriteStartElement("t", "Children", "http://schemas.microsoft.com/exchange/services/2006/types");
                // Each child becomes its own String element inside Children. Duplicates are
                // written as they are.
                foreach (string child in contact.RR)
                {
                    ValueWriter.Write(writer, child, "String", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
                }
                writer.WriteEndElement();
            }
            if (contact.QR != null)
            {
                writer.WriteStartElement("t", "Companies", "http://schemas.microsoft.com/exchange/services/2006/types");
                foreach (string company in contact.QR)
                {
                    ValueWriter.Write(writer, company, "String", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
                }
                writer.WriteEndElement();
            }
            // ContactSource is written only when UR is set. The same flag-then-value pattern
            // applies to PostalAddressIndex (PR), WeddingAnniversary (MR) and HasPicture (CQ).
            if (contact.UR)
            {
                ValueWriter.Write(writer, contact.KR, "ContactSource", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            }
            ValueWriter.Write(writer, contact.GR, "Department", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            ValueWriter.Write(writer, contact.LR, "Generation", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            if (contact.NR != null)
            {
                writer.WriteStartElement("t", "ImAddresses", "http://schemas.microsoft.com/exchange/services/2006/types");
                foreach (UOY imAddress in contact.NR)
                {
                    imAddressWriter = ADW.YE("Entry", "http://schemas.microsoft.com/exchange/services/2006/types");
                    imAddressWriter.Write(writer, imAddress);
                }
                writer.WriteEndElement();
            }
            ValueWriter.Write(writer, contact.ER, "JobTitle", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            ValueWriter.Write(writer, contact.SR, "Manager", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            ValueWriter.Write(writer, contact.VR, "Mileage", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            ValueWriter.Write(writer, contact.ZR, "OfficeLocation", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            if (contact.PR)
            {
                ValueWriter.Write(writer, contact.HR, "PostalAddressIndex", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            }
            ValueWriter.Write(writer, contact.IR, "Profession", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            ValueWriter.Write(writer, contact.BR, "SpouseName", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            ValueWriter.Write(writer, contact.FR, "Surname", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            if (contact.MR)
            {
                ValueWriter.Write(writer, contact.XR, "WeddingAnniversary", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            }
            if (contact.CQ)
            {
                ValueWriter.Write(writer, contact.DQ, "HasPicture", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            }
            ValueWriter.Write(writer, contact.WQ, "PhoneticFullName", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            ValueWriter.Write(writer, contact.YQ, "PhoneticFirstName", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            ValueWriter.Write(writer, contact.OQ, "PhoneticLastName", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            ValueWriter.Write(writer, contact.AQ, "Alias", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            ValueWriter.Write(writer, contact.TQ, "Notes", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            ValueWriter.Write(writer, contact.JQ, "Photo", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            if (contact.RQ != null)
            {
                writer.WriteStartElement("t", "UserSMIMECertificate", "http://schemas.microsoft.com/exchange/services/2006/types");
                // Each certificate is written as a separate Base64Binary element. A null list
                // leaves out the wrapper element, but an empty list still writes it.
                foreach (byte[] certificate in contact.RQ)
                {
                    ValueWriter.Write(writer, certificate, "Base64Binary", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
                }
                writer.WriteEndElement();
            }
            if (contact.QQ != null)
            {
                writer.WriteStartElement("t", "MSExchangeCertificate", "http://schemas.microsoft.com/exchange/services/2006/types");
                foreach (byte[] certificate in contact.QQ)
                {
                    ValueWriter.Write(writer, certificate, "Base64Binary", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
                }
                writer.WriteEndElement();
            }
            ValueWriter.Write(writer, contact.KQ, "DirectoryId", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            if (contact.UQ != null)
            {
                // ManagerMailbox and each DirectReports Mailbox use different writer classes, SingleRecipientXmlWriter
                // and SBC, even though both describe a mailbox.
                managerMailboxWriter = SingleRecipientXmlWriter.GetObjectXmlWriter("ManagerMailbox", "http://schemas.microsoft.com/exchange/services/2006/types");
                managerMailboxWriter.WE(writer, contact.UQ);
            }
            if (contact.GQ != null)
            {
                writer.WriteStartElement("t", "DirectReports", "http://schemas.microsoft.com/exchange/services/2006/types");
                foreach (BDY directReport in contact.GQ)
                {
                    directReportWriter = EmailAddressXmlWriter.GetWriter("Mailbox", "http://schemas.microsoft.com/exchange/services/2006/types");
                    directReportWriter.Write(writer, directReport);
                }
                writer.WriteEndElement();
            }
            if (ElementName != null)
            {
                writer.WriteEndElement();
            }
        }
    }
}
